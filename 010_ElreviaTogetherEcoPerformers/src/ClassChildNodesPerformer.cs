/*
 * Lists the child nodes of a class (its attributes, association ends and operations, in that
 * order) as unique-name descriptors. The factory returns a new ClassChildNodesPerformer on each
 * call. EcoChildNodesPerformer binds each performed model element back to its Eco object by id.
 */
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;

namespace Elrevia.Together.EcoPerformers
{
  public class ClassChildNodesPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassChildNodesPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassChildNodesPerformer();
    }
  }

  public abstract class EcoChildNodesPerformer : Elrevia.Together.ModelBasics.BasicPerformers.BasicChildNodesPerformer
  {
    #region Construction and Destruction
    protected EcoChildNodesPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// The base work runs first. Null names, negative ids and ids with no model element or Eco
    /// object are skipped.
    /// </summary>
    protected override void DoAfterPerform(UniqueName objUniqueName, int nId)
    {
      base.DoAfterPerform(objUniqueName, nId);

      if ((objUniqueName == null) || (nId < 0))
        return;

      Element objModelEnt = ModelAccess.getInstance().findElement(nId);

      if (objModelEnt != null)
      {
        EcoElement scmObj = EcoHelperImpl.FindEcoElement(objModelEnt);
        if (scmObj != null)
          EcoHelperImpl.BindEcoObject(scmObj, nId); // bind objects to each other
      }
    }
    #endregion
	}

	public class ClassChildNodesPerformer : EcoChildNodesPerformer
	{
    #region Construction and Destruction
    public ClassChildNodesPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// There is no metaclass check here. A lookup that finds no EcoClass, or finds a deleted one,
    /// yields no children.
    /// </summary>
    protected override void DoGet(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity)
    {
      EcoClass scmClass = EcoHelperImpl.FindEcoElement(objEntity) as EcoClass;

      if ((scmClass == null) || (scmClass.Deleted))
        return;

      foreach (EcoAttribute scmAttribute in scmClass.Attributes)
      {
        AddDescriptor(EcoUtil.CreateUNDescriptor(scmAttribute));
      }

      foreach (EcoAssociationEnd scmAssociationEnd in scmClass.AssociationEnds)
      {
        AddDescriptor(EcoUtil.CreateUNDescriptor(scmAssociationEnd));
      }

      foreach (EcoOperation scmOperation in scmClass.Operations)
      {
        AddDescriptor(EcoUtil.CreateUNDescriptor(scmOperation));
      }
    }
    #endregion
	}
} 
