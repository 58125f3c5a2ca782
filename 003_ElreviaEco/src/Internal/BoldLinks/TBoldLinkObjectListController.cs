/*
 * Serves a read-only list of link objects belonging to an owning object. Every read (count,
 * locator at an index, membership, position) goes to a locator list, fetched on each call. That
 * list comes from the indirect multi-link controller of the owning object's member at the role's
 * IndexOfMainRole. Adding, inserting, moving, removing and replacing all throw EcoException, and
 * direct proxy access and qualifier lookup also throw, so this controller offers no way to change
 * the list. The nested rs class builds controllers for a given owning list and records the
 * controller's type handle and parent.
 */
using System;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldEcoSpaceLists;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;
using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldEnvironment;
using Elrevia.Eco.Internal.BoldSystem;
using System.Windows.Forms;
namespace Elrevia.Eco.Internal.BoldLinks
{
  #region TBoldLinkObjectListController
  public partial class TBoldLinkObjectListController: Elrevia.Eco.Internal.BoldSystem.TBoldAbstractObjectListController
  {
    #region Public implementation

    [CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class rs: Elrevia.Eco.Internal.BoldSystem.TBoldAbstractObjectListController.qn
    {
      /// <summary>
      /// Returns a fresh controller bound to the given owning list; the controller's constructor
      /// only forwards the list to the base class.
      /// </summary>
      public override object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldList OwningList)
      {
        return new Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController(OwningList);
      }

      public rs()
        :base()
      {
        // Records which controller type this instance builds and links it to the parent taken from
        // TBoldAbstractObjectListController.qn.bsu.
        FInstanceTypeHandle = typeof(Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController).TypeHandle;
        FClassParent = TBoldAbstractObjectListController.qn.bsu;
      }

      static rs()
      {
        // Stores one instance in btz, then forces the controller's static constructor, which in
        // turn runs Unit's static constructor.
        btz = new Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldLinkObjectListController).TypeHandle);
      }
    }

    #region Implementation of field-mapped property 'BoldObjectLocators'
    internal Elrevia.Eco.Internal.BoldEcoSpaceLists.TBoldObjectLocatorList GetBoldObjectLocators()
    {
      // Nothing is cached: every access looks up the main-role member and its controller again, so
      // the result follows the current state of the owning object.
      return (GetIndirectMultiLinkController().c());
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal Elrevia.Eco.Internal.BoldEcoSpaceLists.TBoldObjectLocatorList get_BoldObjectLocators()
    {
      return GetBoldObjectLocators();
    }
    #endregion
    #endregion
    #region Private implementation

    internal Elrevia.Eco.Internal.BoldSystem.TBoldObjectList GetMainRoleObjectList()
    {
      // The member is read by IndexOfMainRole from the role runtime info; if it is a TBoldMember
      // but not a TBoldObjectList, the explicit cast throws InvalidCastException.
      return ((Elrevia.Eco.Internal.BoldSystem.TBoldObjectList)(OwningList.OwningObject.get_BoldMembers(OwningObjectList.BoldRoleRTInfo.IndexOfMainRole) as Elrevia.Eco.Internal.BoldSystem.TBoldMember));
    }

    internal TBoldIndirectMultiLinkController GetIndirectMultiLinkController()
    {
      TBoldMember _local_ILink;
      _local_ILink = OwningList.OwningObject.get_BoldMembers(OwningObjectList.BoldRoleRTInfo.IndexOfMainRole);
      // Uses the same main-role member as GetMainRoleObjectList; the hard cast throws if the
      // controller found for that member is not a TBoldIndirectMultiLinkController.
      return ((TBoldIndirectMultiLinkController)TBoldAbstractController.GetControllerForMember(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs, _local_ILink));
    }
    #endregion
    #region Protected implementation
    #region Internal methods
    protected internal override Elrevia.Eco.Internal.BoldSystem.TBoldMember_Proxy GetProxyObject(Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElementProxyMode Mode)
    {
      // Proxy access always fails with EBoldInternal; callers must go through the list operations
      // below.
      throw new Elrevia.Eco.Internal.BoldDefs.EBoldInternal("Can't access Link Object List directly");
    }
    #endregion
    #endregion
    #region Public methods

    public override int GetCount()
    {
      int Result=0;
      Result = this.get_BoldObjectLocators().Count;
      return Result;
    }

    public override TBoldObjectLocator GetLocator(int index)
    {
      TBoldObjectLocator Result=null;
      // Checking that the index is in range is left to the locator list's indexer.
      Result = this.get_BoldObjectLocators()[index];
      return Result;
    }

    public override TBoldObjectLocator GetLocatorByQualifiersAndSubscribe(Elrevia.Eco.ObjectRepresentation.IElement[] MemberList, SubscriberPair SubscriberBlock)
    {
      // The %s in the message is filled with this controller's class name.
      throw new EBoldFeatureNotImplementedYet("%s.GetLocatorByQualifiersAndSubscribe", (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }

    public override bool IncludesLocator(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator)
    {
      bool Result=false;
      // A result of -1 from cpj is the only case treated as absent.
      Result = !(this.get_BoldObjectLocators().cpj(Locator) == -1);
      return Result;
    }

    public override int IndexOfLocator(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator)
    {
      int Result=0;
      // The result of cpj is passed through unchanged, so callers get -1 where IncludesLocator
      // would report false.
      Result = this.get_BoldObjectLocators().cpj(Locator);
      return Result;
    }

    public override void AddLocator(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator)
    {
      // Each mutating override throws with its own message, formatted with the class name; none of
      // them touches the list.
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotAddToLinkObjectList)), (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }

    public override void MakeDbCurrent()
    {
      // The main-role list is brought current first, and only then is this list marked
      // bvpsCurrent, so the locators read afterwards come from an up-to-date main role.
      GetMainRoleObjectList().EnsureContentsCurrent();
      GetObjectList().BoldPersistenceState = TBoldValuePersistenceState.bvpsCurrent;
    }

    public override void InsertLocator(int index, Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator)
    {
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotInsertInLinkObjectList)), (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }

    public override void Move(int CurrentIndex, int NewIndex)
    {
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotMoveInLinkObjectList)), (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }

    public override void RemoveByIndex(int index)
    {
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotRemoveFromLinkObjectList)), (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }

    public override void SetLocator(int index, Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator)
    {
      throw new EcoException(((string)(Elrevia.Eco.Internal.BORepresentationConst.Unit.sCannotModifyLinkObjectListDirectly)), (object[])(new Object[]{TBoldAbstractController.ClassName(Elrevia.Delphi.System.Unit.__nef0726f7190bd53527b35cfc(this) as Elrevia.Eco.Internal.BoldLinks.TBoldLinkObjectListController.rs)}), 0);
    }
    #endregion
    #region Construction and destruction
    static TBoldLinkObjectListController()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    public TBoldLinkObjectListController(TBoldList OwningList)
      : base(OwningList)
    {
    }
    #endregion
  }
  #endregion
}
