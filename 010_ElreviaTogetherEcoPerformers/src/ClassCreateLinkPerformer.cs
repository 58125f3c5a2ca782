/*
 * Performers that create links and nodes starting from a class in the Eco source model.
 * EcoCreateLinkPerformer and EcoCreateNodePerformer bind a newly performed model element to its
 * Eco object by id. ClassCreateLinkPerformer.DoCreate resolves Parent to the client class, asks
 * the abstract CreateUNDescriptor for a descriptor and stores any non-null result with
 * SetDescriptor. Before returning their descriptors, the generalization, association and
 * dependency subclasses change the source model: they set a superclass, add an association, or
 * write a doc-comment property. Each factory returns a new performer per call.
 */
using System;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.Performers;
using Elrevia.Together.OpenAPI3.Model.Utils.FQName;

namespace Elrevia.Together.EcoPerformers
{
  public abstract class EcoCreateLinkPerformer : Elrevia.Together.ModelBasics.BasicPerformers.BasicCreateLinkPerformer
  {
    #region Construction and Destruction
    protected EcoCreateLinkPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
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

    #region Other
    /// <summary>
    /// Returns false if either Eco element is null or lacks a model element. Client is added before
    /// Supplier, and Supplier is attempted only after Client succeeds. If the Supplier add fails,
    /// the Client entry stays and false is returned.
    /// </summary>
    protected Boolean SetLinkParticipants(UniqueNameDescriptor objUNDesc, EcoElement objClient, EcoElement objSupplier)
    {
      if ((objClient == null) || (objSupplier == null))
        return false;

      Participants objParticipants = objUNDesc.getParticipants();
      Element objModelClient = EcoHelperImpl.FindModelElement(objClient);
      Element objModelSupplier = EcoHelperImpl.FindModelElement(objSupplier);

      // Short-circuiting means Add("Client") runs only when both model elements were found.
      Boolean bRet = ((objModelClient != null) && (objModelSupplier != null) && (objParticipants.Add("Client", objModelClient.getUniqueName().getID())));
      if (bRet)
        bRet = objParticipants.Add("Supplier", objModelSupplier.getUniqueName().getID());

      return bRet;
    }
    #endregion
	}

	public abstract class ClassCreateLinkPerformer : EcoCreateLinkPerformer
	{
    #region Construction and Destruction
    protected ClassCreateLinkPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Nothing is set when Parent does not resolve to an EcoClass or when the subclass returns
    /// null.
    /// </summary>
    protected override void DoCreate()
    {
      EcoClass scmClient = EcoHelperImpl.FindEcoElement(this.Parent) as EcoClass;

      if (scmClient == null)
        return;

      UniqueNameDescriptor objUNDesc = CreateUNDescriptor(scmClient);
      if (objUNDesc != null)
        SetDescriptor(objUNDesc);
    }
    #endregion

    #region Other
    protected abstract UniqueNameDescriptor CreateUNDescriptor(EcoClass clientClass);

    /// <summary>
    /// Maps both Eco elements to their model elements, then defers to the base
    /// CreateLinkUNDescriptor.
    /// </summary>
    protected virtual UniqueNameDescriptor CreateLinkUNDescriptor(String sMetaclass, String sName, EcoElement client, EcoElement supplier)
    {
      return base.CreateLinkUNDescriptor(sMetaclass, sName, EcoUtil.FindModelElement(client), EcoUtil.FindModelElement(supplier));
    }
    #endregion
	}

  /// <summary>
  /// Each call to createPerformer builds a fresh generalization-link performer.
  /// </summary>
  public class ClassCreateGeneralizationLinkPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassCreateGeneralizationLinkPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassCreateGeneralizationLinkPerformer();
    }
  }

	public class ClassCreateGeneralizationLinkPerformer : ClassCreateLinkPerformer
	{
    #region Construction and Destruction
    public ClassCreateGeneralizationLinkPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Returns true while the supplier is still unknown. After that, both ends must be EcoClass,
    /// the client must have no superclass yet, the supplier must not already inherit from the
    /// client, the supplier's Association must be null, and the two must differ. For example, if A
    /// inherits from B, making A the base of B is refused.
    /// </summary>
    protected override bool DoCanCreate()
    {
      if (SupplierMetaInfo == null)
        return true;

      if (("EcoClass" == SupplierMetaInfo.TheMetaclass) && (ClientMetaInfo != null) && ("EcoClass" == ClientMetaInfo.TheMetaclass))
      {
        EcoClass scmSupplier = (EcoClass)EcoHelperImpl.FindEcoElement(Supplier);
        EcoClass scmClient = (EcoClass)EcoHelperImpl.FindEcoElement(Client);

        return ((scmClient != null) && (scmSupplier != null) && (scmClient.SuperClass == null) && !scmSupplier.InheritsFrom(scmClient) && (scmSupplier.Association == null)
          && (scmSupplier != scmClient));
      }

      return false;
    }
    /// <summary>
    /// The client's superclass is assigned before the Generalization is read, so the descriptor
    /// reflects the new link. That assignment stays even when the participants fail and null is
    /// returned.
    /// </summary>
    protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass clientClass)
    {
      UniqueNameDescriptor objUNDesc = null;

      // The supplier is looked up by the "Supplier" template id. If no EcoClass is found, the
      // source model is left unchanged and null is returned.
      EcoClass scmSupplier = EcoUtil.FindCMElementByTemplateID("Supplier", this.Template) as EcoClass;
      if (scmSupplier != null)
      {
        clientClass.SuperClass = scmSupplier;

        UniqueNameDescriptor objGenUNDesc = EcoUtil.CreateUNDescriptor(clientClass.Generalization);

        if (SetLinkParticipants(objGenUNDesc, clientClass, scmSupplier))
        {
          objUNDesc = objGenUNDesc;
        }
      }

      return objUNDesc;
    }
    #endregion
	}

	#region

  public class ClassCreateAssociationLinkPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassCreateAssociationLinkPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassCreateAssociationLinkPerformer();
    }
  }

	public class ClassCreateAssociationLinkPerformer : ClassCreateLinkPerformer
	{
    #region Construction and Destruction
    public ClassCreateAssociationLinkPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass clientClass)
    {
      UniqueNameDescriptor objUNDesc = null;

      EcoClass scmSupplier = EcoUtil.FindCMElementByTemplateID("Supplier", this.Template) as EcoClass;
      if (scmSupplier != null)
      {
        // The new association is owned by the supplier's owner, with the client as its first
        // end; the participants below follow the same order.
        EcoAssociation scmAssociation = scmSupplier.Owner.AddNewAssociation(clientClass, scmSupplier);
        objUNDesc = EcoUtil.CreateUNDescriptor(scmAssociation);

        // The descriptor is returned whether or not the participants could be set.
        SetLinkParticipants(objUNDesc, clientClass, scmSupplier);
      }

      return objUNDesc;
    }
    #endregion
	}

  public class ClassCreateDependencyLinkPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassCreateDependencyLinkPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassCreateDependencyLinkPerformer();
    }
  }

	public class ClassCreateDependencyLinkPerformer : ClassCreateLinkPerformer
	{
    #region Construction and Destruction
    public ClassCreateDependencyLinkPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Builds a "Dependency Link" descriptor between the client and the supplier. It then forms a
    /// qualified name for the new link as a child of Parent and stores its text on the client class
    /// through SciUtils.SetDocCommentProperty, keyed by the child metaclass.
    /// ClassChildLinksPerformer rebuilds dependency links from two-part names that it reads through
    /// SciUtils.GetDocCommentLinkedUIN.
    /// </summary>
    protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass clientClass)
    {
      UniqueNameDescriptor objUNDesc = null;

      EcoClass scmSupplier = EcoUtil.FindCMElementByTemplateID("Supplier", this.Template) as EcoClass;
      if (scmSupplier != null)
      {
        objUNDesc = CreateLinkUNDescriptor("Dependency Link", "Dependency Link_design", clientClass, scmSupplier);
        if (objUNDesc != null)
        {
          IFQName iFQName = ModelAccess.getInstance().getFQNHelper().CreateForChild(this.Parent, 2, objUNDesc);

          SciUtils.SetDocCommentProperty(clientClass,
                ChildMetaInfo.TheMetaclass, iFQName.getAsText());
        }
      }
      return objUNDesc;
    }
    #endregion
	}

	#endregion // Create Link Performers

	#region Create Node Performers

  public abstract class EcoCreateNodePerformer : Elrevia.Together.ModelBasics.BasicPerformers.BasicCreateNodePerformer
  {
    #region Construction and Destruction
    protected EcoCreateNodePerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// This is the same binding step as the link performers, applied to newly created nodes.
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

	public abstract class ClassCreateNodePerformer : EcoCreateNodePerformer
	{
    #region Construction and Destruction
    protected ClassCreateNodePerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Parent must resolve to an EcoClass. A null descriptor from the subclass leaves nothing set.
    /// </summary>
    protected override void DoCreate()
    {
      EcoClass scmParent = EcoHelperImpl.FindEcoElement(this.Parent) as EcoClass;

      if (scmParent == null)
        return;

      UniqueNameDescriptor objUNDesc = CreateUNDescriptor(scmParent);
      if (objUNDesc != null)
        SetDescriptor(objUNDesc);
    }
    #endregion

    #region Other
    protected abstract UniqueNameDescriptor CreateUNDescriptor(EcoClass parentClass);
    #endregion
	}

  public class ClassCreateClassPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassCreateClassPerformerFactory()
    {
    }
    #endregion

    public Performer createPerformer()
    {
      return new ClassCreateClassPerformer();
    }
  }

	public class ClassCreateClassPerformer : ClassCreateNodePerformer
	{
    #region Construction and Destruction
    public ClassCreateClassPerformer()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Every action is declined, so CreateUNDescriptor is never expected to supply a descriptor.
    /// </summary>
    protected override bool DoCanPerform(int nAction)
    {
      return false;
    }
    protected override UniqueNameDescriptor CreateUNDescriptor(EcoClass parentClass)
    {
      return null;
    }
    #endregion
	}

  public class ClassCreateOperationPerformerFactory : PerformerFactory
  {
    #region Construction and Destruction
    public ClassCreateOperationPerformerFactory()
    {
    }
    #endregion

    /// <summary>
    /// Each call returns a fresh performer instance.
    /// </summary>
    public Performer createPerformer()
    {
      return new ClassCreateOperationPerformer();
    }
  }

	#endregion // Create Node Performers
} 
