/*
 * Builds link descriptors for a class entity: its generalization to the base class, the
 * associations it owns as the first end, and design dependencies found in doc comments. DoGet is
 * the entry point. It collects descriptors through the base AddDescriptor after
 * SetLinkParticipants has filled in both ends. SciChildLinksPerformer holds the dependency scan.
 * After a link element has been performed with a valid id, DoAfterPerform binds the model element
 * back to its Eco object.
 */
using System;
using System.Collections.Specialized;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Utils.FQName;
using Elrevia.Together.OpenAPI3.Model.Utils.UniqueName;

namespace Elrevia.Together.EcoPerformers
{
  public class ClassChildLinksPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassChildLinksPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassChildLinksPerformer();
    }
  }

  public abstract class SciChildLinksPerformer : BasicChildLinksPerformer
  {
    #region Construction and Destruction
    protected SciChildLinksPerformer()
      : base()
    {
    }
    #endregion

    #region Other
    protected void DetectDependenciesInOperation(EcoOperation scmOperation)
		{
		}
    
    /// <summary>
    /// Each string from SciUtils.GetDocCommentLinkedUIN is parsed as a fully qualified name. Only a
    /// name made of exactly two parts is used, and its first part must resolve to a model element,
    /// which becomes the supplier. Each survivor becomes a "Dependency Link" descriptor whose
    /// participants are the entity and that supplier.
    /// </summary>
    protected void DetectDesignDependencies(EcoElement scmElement, Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity)
    {
      StringEnumerator enumerator = SciUtils.GetDocCommentLinkedUIN();
      while (enumerator.MoveNext())
      {
        String un = enumerator.Current;

        IFQName newname = objEntity.getModel().getFQNHelper().FQNParse(un);
        // Strings that fail to parse or that have a part count other than 2 are skipped without
        // error.
        if (newname == null || newname.getPersonalData().getFQNameCount() != 2)
          continue;


        IFQName unin = newname.getPersonalData().getFQName(0); // supplier
        Element oSupplierElement = objEntity.getModel().findElement(unin.getAsText());
        if (oSupplierElement == null)
          continue;

        // This metaclass and name pair matches the one that ClassCreateDependencyLinkPerformer
        // uses when it creates such a link.
        UniqueNameDescriptor desc = new UniqueNameDescriptorAdapter("Dependency Link", "Dependency Link_design", null, null);
        if (SetLinkParticipants(desc, objEntity, oSupplierElement))
        {
          AddDescriptor(desc);
        }
      }
    }
    #endregion
	}

	public class ClassChildLinksPerformer : SciChildLinksPerformer
	{
    #region Construction and Destruction
    public ClassChildLinksPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// The base work runs first. Binding is then skipped for a null unique name or a negative id,
    /// and also when the id or the element maps to nothing.
    /// </summary>
    protected override void DoAfterPerform(Elrevia.Together.OpenAPI3.Model.Elements.UniqueName objUniqueName, int nId)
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

    /// <summary>
    /// Entities whose metaclass is not "EcoClass" are ignored, as are missing or deleted classes.
    /// Links are added in this order: attributes, base class, dependencies, then associations.
    /// </summary>
    protected override void DoGet(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity)
    {
      if (!objEntity.getUniqueName().getMetaclass().Equals("EcoClass"))
        return;

      EcoClass scmClass = EcoHelperImpl.FindEcoElement(objEntity) as EcoClass;
      if ((scmClass == null) || (scmClass.Deleted))
        return;

      AddLinksForAttributes(objEntity, scmClass);
      AddLinksForBaseClass(objEntity, scmClass);
      AddLinksForDependencies(objEntity, scmClass);

      // Both classes of an association list its ends. It is reported only when this class holds
      // end 0, so the link is added once. For example, with A at end 0 and B at end 1, A adds it
      // and B skips it.
      foreach (EcoAssociationEnd objAssociationEnd in scmClass.AssociationEnds)
      {
        EcoAssociation scmAssociation = objAssociationEnd.Association;
        if ((scmAssociation == null) || (scmAssociation.Deleted) || (scmAssociation.GetAssociationEnd(0) != objAssociationEnd))
          continue;

        UniqueNameDescriptor objUNDesc = EcoUtil.CreateUNDescriptor(scmAssociation);
        // Participants keep the end order: the class at end 0 first, then the class at end 1.
        if (SetLinkParticipants(objUNDesc, EcoUtil.FindModelElement(scmAssociation.GetAssociationEnd(0).Class), EcoUtil.FindModelElement(scmAssociation.GetAssociationEnd(1).Class)))
        {
          AddDescriptor(objUNDesc);
        }
      }
    }

    private void AddLinksForAttributes(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity, EcoClass scmClass)
    {
    }

    /// <summary>
    /// A class with no superclass adds nothing. The descriptor comes from the class's
    /// Generalization, and it is added only if the base class has a model element.
    /// </summary>
    private void AddLinksForBaseClass(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity, EcoClass scmClass)
    {
      EcoClass baseClass = scmClass.SuperClass;
      if (baseClass == null)
        return;

      UniqueNameDescriptor desc = EcoUtil.CreateUNDescriptor(scmClass.Generalization);
      Element mBase = EcoUtil.FindModelElement(baseClass);
      if ((mBase != null) && (SetLinkParticipants(desc, objEntity, mBase)))
        AddDescriptor(desc);
    }

    private void AddLinksForDependencies(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity, EcoClass scmClass)
    {
      DetectDesignDependencies(scmClass, objEntity);
    }
    #endregion
	}
} 
