/*
 * Proxies present an object, an attribute or the whole system through value-space interfaces, and
 * each proxy carries a Mode that decides what is exposed or how it is written. An object proxy
 * hands out member values for its Mode, and in bdepPMOut mode it skips members that fail a
 * persistence filter. The system proxy looks objects up through the system's locators. It can copy
 * a whole value space in: it collects the ids of loaded objects, creates any missing object, and
 * then copies states and member contents. Id translations update the locators first, then the undo
 * handler and the SQL old values. The member factory chooses an implementation class from type
 * info and builds it by reflection.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldDomainElement;
using Elrevia.Eco.Internal.BoldElements;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldNetStringList;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.Internal.BoldTaggedValueSupport;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BORepresentationConst;

namespace Elrevia.Eco.Internal.BoldSystem
{
	internal class TBoldObject_Proxy : TBoldDomainElement_Proxy, 
										IBoldObjectContents
	{
        /// <summary>
        /// Checks that Index is below the member count and that the member's boxed content type is
        /// exactly BoxedType; Object.Equals on Type rejects a derived type. The value returned can
        /// still be null, because get_ValueByIndex filters out unloaded and excluded members.
        /// </summary>
        public IBoldValue EnsureMemberByType(int Index, Type BoxedType)
        {
            TBoldMember Member;
            if (Index >= ProxedObject.BoldMemberCount)
            {
                throw new EcoException(BORepresentationConst.Unit.sNotEnoughMembersInObject, new Object[]
	            {
		            this.GetType().Name,
		            Index
	            });
            }
            Member = ProxedObject.get_BoldMembers(Index);
            if (!Object.Equals(BoxedType, Member.BoldMemberRTInfo.BoxedContentType))
            {
                throw new EcoException(BORepresentationConst.Unit.sStreamTypeMismatch, new object[]
	            {
		            this.GetType().Name,
		            Member.DisplayName,
		            BoldUtils.Unit.TypeName(BoxedType),
		            BoldUtils.Unit.TypeName(Member.BoldMemberRTInfo.BoxedContentType)
	             });
            }
            return get_ValueByIndex(Index);
		} 

		public TBoldExistenceState BoldExistenceState
		{
			get
			{
				return ProxedObject.BoldExistenceState;
			}
            set
            {
                ProxedObject.DirectSetExistenceState(value);
            }
		}

		public int BoldMemberCount
		{
			get
			{
                return ProxedObject.BoldMemberCount;
			}
		}

		public TBoldValuePersistenceState BoldPersistenceState
		{
			get
			{
				return ProxedObject.BoldPersistenceState;
            }
            set
            {
                ProxedObject.DirectSetPersistenceState(value);
            }
		}

		public string GlobalId
		{
			get
			{
                return ProxedObject.GlobalId;
			}
            set
            {
                ProxedObject.GlobalId = value;
            }
		}

		public bool IsModified
		{
			get
			{
                return ProxedObject.IsModified;
			}
		}

		public bool IsReadOnly
		{
			get
			{
                return ProxedObject.IsReadOnly;
			}
            set
            {
                ProxedObject.IsReadOnly = value;
            }
		}

		public TBoldObjectId ObjectId
		{
			get
			{
                // The id comes from the object's locator, not from the object itself.
                return ProxedObject.BoldObjectLocator.BoldObjectID;
			}
		}

		public IBoldValue get_ValueByIndex(int I)
		{
				TBoldMember Member;
                Member = (ProxedObject.BoldObjectIsNew ||
                                ProxedObject[I]) ? ProxedObject.get_BoldMembers(I) :
                                                                        null;
				if ((Member != null) && 
                        ((Mode != TBoldDomainElementProxyMode.bdepPMOut) || 
                        DoProcessMember(ref Member)))
                                    return Member[Mode];
				return null;
        }
		/// <summary>
		/// The interface indexer goes through the same filtering as get_ValueByIndex.
		/// </summary>
		IBoldValue IBoldObjectContents.this[int I] { get { return get_ValueByIndex(I); } }

		public int TimeStamp
		{
			get
			{
				return ProxedObject.Timestamp;
			}
            set
            {
                ProxedObject.Timestamp = value;
            }
		}

        protected internal TBoldObject ProxedObject // ProxedElement as TBoldObject
		{
			get
			{
				// Trace.Assert reports a proxied element of the wrong type; the as-cast then
				// yields null.
				Trace.Assert(this.ProxedElement is TBoldObject,
				             "Assertion failure");
				return this.ProxedElement as TBoldObject;
			}
		}
		
		static TBoldObject_Proxy()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		public TBoldObject_Proxy(TBoldDomainElement ProxedElement, 
								TBoldDomainElementProxyMode Mode) :
            base(ProxedElement, Mode)
		{
		}

        /// <summary>
        /// A member qualifies when its persistence state is not bvpsInvalid, it is not derived, and
        /// it is either an attribute or a role whose type is rtRole or rtInnerLinkRole. For
        /// example, a derived attribute is excluded. Member is passed by ref but never reassigned
        /// here.
        /// </summary>
        private static bool DoProcessMember([System.Runtime.InteropServices.InAttribute()] 
												ref TBoldMember Member)
        {
            return ((Member.BoldPersistenceState != TBoldValuePersistenceState.bvpsInvalid)
					&& !Member.Derived
					&& ((Member.BoldMemberRTInfo is TBoldAttributeRTInfo) ||
						((Member.BoldMemberRTInfo as TBoldRoleRTInfo).RoleType == TBoldRoleType.rtRole) ||
						((Member.BoldMemberRTInfo as TBoldRoleRTInfo).RoleType == TBoldRoleType.rtInnerLinkRole)));
		}
	}
}

namespace Elrevia.Eco.Internal.BoldSystem
{
    public partial class TBoldMemberFactory
    {
        /// <summary>
        /// List types use the InstanceType of the list's ListClass, which is null when no list
        /// class is set. Attribute types use TBoldAttribute and class types use
        /// TBoldObjectReference. Any other non-null type raises sInvalidBoldType, and null raises
        /// sInvalidBoldTypeNil. The instance is built with the arguments (BoldType, 0), so the
        /// class needs a constructor that accepts them.
        /// </summary>
        public static TBoldMember CreateMemberFromBoldType(TBoldMemberFactory.rp Self,
                                                          TBoldElementTypeInfo BoldType)
        {
            Type ImplementationClass;
            if (BoldType is TBoldListTypeInfo)
                ImplementationClass = (BoldType as TBoldListTypeInfo).ListClass?.InstanceType;
            else
            {
                if (BoldType is TBoldAttributeTypeInfo)
                    ImplementationClass = typeof(TBoldAttribute);
                else if (BoldType is TBoldClassTypeInfo)
                    ImplementationClass = typeof(TBoldObjectReference);
                else
                {
                    if (BoldType != null)
                        throw new EcoException(BORepresentationConst.Unit.sInvalidBoldType,
                                                new object[]
                                                {
                                                    Self.GetType().Name,
                                                    BoldType.GetType().Name
                                                });
                    else
                        throw new EcoException(BORepresentationConst.Unit.sInvalidBoldTypeNil,
                                                new object[]
                                                {
                                                    Self.GetType().Name
                                                });
                }
            }
            // Only the list branch can leave ImplementationClass null, which leads to
            // sImplementationClassNotInstalled.
            if (ImplementationClass != null)
                return Activator.CreateInstance(ImplementationClass, new object[] { BoldType, 0 }) as TBoldMember;
            else
            {
                throw new EcoException(BORepresentationConst.Unit.sImplementationClassNotInstalled, new object[]
                {
                    Self.GetType().Name,
                    BoldType.ExpressionName
                });
            }
        }

        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }

        public Object FieldAddress([System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref Object Message)
        {
            Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
        }

        static TBoldMemberFactory()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TBoldMemberFactory()
        {
        }
    }

	internal class TBoldAttribute_Proxy : TBoldMember_Proxy
	{
        public override object get_BoxedContent()
		{
			return this.ProxedAttribute.GetBoxedContent();
		}

        /// <summary>
        /// Every mode other than bdepPMIn goes through SetBoxedContent.
        /// </summary>
        public override void set_BoxedContent(object value)
		{
			// Persistence writes the stored value: the attribute is current, not changed.
			if (Mode == TBoldDomainElementProxyMode.bdepPMIn)
				this.ProxedAttribute.SetContentFromStore(value);
			else
				this.ProxedAttribute.SetBoxedContent(value);
		}

        protected internal TBoldAttribute ProxedAttribute
		{
			get
			{
				Trace.Assert(this.ProxedElement is TBoldAttribute,
				             "Assertion failure");
				return this.ProxedElement as TBoldAttribute;
			}
		}
		
		static TBoldAttribute_Proxy()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		public TBoldAttribute_Proxy(TBoldDomainElement ProxedElement, 
									TBoldDomainElementProxyMode Mode) :
			base(ProxedElement, Mode)
		{
		}
	}
}

namespace Elrevia.Eco.Internal.BoldSystem
{
	internal class TBoldSystem_Proxy : TBoldDomainElement_Proxy, 
										IBoldValueSpace
	{
		/// <summary>
		/// Appends to resultList without clearing it first. With OnlyLoaded set, it keeps only
		/// locators that currently hold an object; otherwise it adds every locator's id.
		/// </summary>
		public void AllObjectIds(TBoldObjectIdList resultList, bool OnlyLoaded)
		{
			TBoldLocatorListTraverser T;
			T = ProxedSystem.Locators.CreateTraverser();
			for (; !T.EndOfList; T.Next())
			{
				if (!OnlyLoaded || (T.locator.BoldObject != null))
					resultList.Add(T.locator.BoldObjectID);
			}
			T.Free();
			T.Free();
		}

		/// <summary>
		/// For each pair with an old id, it finds that id's locator and moves it to the new id when
		/// one is given. A pair with no old id only ensures that a locator exists for the new id,
		/// so a pair of null and X just creates a locator for X. The undo handler and the SQL old
		/// values then receive the same list, so they refer to the same ids as the locators.
		/// </summary>
		public void ApplytranslationList(TBoldIDTranslationList IdTranslationList)
		{
			int i;
			
			for (i = 0; i < IdTranslationList.Count; i++)
			{
				if (IdTranslationList.get_OldIds(i) != null) 
				{
					TBoldObjectLocator LocatorToChange = ProxedSystem.Locators[IdTranslationList.get_OldIds(i)];
					if ( IdTranslationList.get_NewIds(i) != null )
					   ProxedSystem.Locators.UpdateID(LocatorToChange, IdTranslationList.get_NewIds(i), false);
				}
				else
				   ProxedSystem.get_EnsuredLocatorByID(IdTranslationList.get_NewIds(i));
			}
			ProxedSystem.UndoHandler.ApplytranslationList(IdTranslationList);
			ProxedSystem.sqlh.OldValues.ApplytranslationList(IdTranslationList);
		}

		/// <summary>
		/// Passing true to AllObjectIds limits the copy to objects that are loaded in the source.
		/// The finally block frees IdList even when copying throws.
		/// </summary>
		public void ApplyValueSpace(IBoldValueSpace ValueSpace, bool IgnorePersistenceState)
		{
			TBoldObjectIdList IdList = new TBoldObjectIdList();
		  try
		  {
			ValueSpace.AllObjectIds(IdList, true);
			for (int ix = 0; ix < IdList.Count; ix++)
			{
				TBoldObjectId Id = IdList.get_ObjectIds(ix);
				TBoldObject BoldObject = ProxedSystem.Locators.get_ObjectByID(Id);
				if (BoldObject == null)
				{
					// An object absent from this system is created as an existing object before
					// its contents are copied in.
					BoldObject = ProxedSystem.CreateExistingObjectByID(Id);
				}
				ApplyObjectContentsToObject(BoldObject, ValueSpace.get_ObjectContentsByObjectId(Id));
			}
		  }
		  finally
		  {
			IdList.Free();
          }
		}

		public void EnsureObjectContents(TBoldObjectId ObjectId)
		{
            if (ProxedSystem.Locators.get_ObjectByID(ObjectId) == null)
                ProxedSystem.CreateExistingObjectByID(ObjectId);
		}

		/// <summary>
		/// Replaces the stored id only when the stored id is not TopSortedIndexExact and the given
		/// id is. A stored inexact id and a given exact id lead to an update; two exact ids leave
		/// the locator as it is.
		/// </summary>
		public void EnsureObjectId(TBoldObjectId ObjectId)
		{
			TBoldObjectLocator Locator = ProxedSystem.LocatorByID(ObjectId);
			if (!Locator.BoldObjectID.TopSortedIndexExact && ObjectId.TopSortedIndexExact)
                ProxedSystem.Locators.UpdateID(Locator, ObjectId, false);
		}

		/// <summary>
		/// Updates every pair directly, without the null-id cases of ApplytranslationList and
		/// without passing the list to the undo handler or the old values.
		/// </summary>
		public void ExactifyIDs(TBoldIDTranslationList TranslationList)
		{
			for (int i = 0; i < TranslationList.Count; i++)
				ProxedSystem.Locators.UpdateID(
                    ProxedSystem.Locators[TranslationList.get_OldIds(i)],
                    TranslationList.get_NewIds(i),
					false);
		}

		bool IBoldValueSpace.this[TBoldObjectId ObjectId] => get_HasContentsForId(ObjectId);

		/// <summary>
		/// True only when the id's locator holds a loaded object; a locator alone does not count.
		/// </summary>
		public bool get_HasContentsForId(TBoldObjectId ObjectId)
		{
				return ProxedSystem.Locators.get_ObjectByID(ObjectId) != null;
		}

		/// <summary>
		/// Returns null when there is no locator or its object is not loaded. The contents are
		/// exposed in this proxy's Mode.
		/// </summary>
		public IBoldObjectContents get_ObjectContentsByObjectId(TBoldObjectId ObjectId)
		{
				TBoldObjectLocator Locator = ProxedSystem.Locators[ObjectId];
				if ((Locator != null) && (Locator.BoldObject != null))
					return Locator.BoldObject.get_AsIBoldObjectContents(Mode);
				else
					return null;
		}

		public IBoldObjectContents get_EnsuredObjectContentsByObjectId(TBoldObjectId ObjectId)
		{
				IBoldObjectContents result;
				
				result = get_ObjectContentsByObjectId(ObjectId);
				if (result == null)
					result = ProxedSystem.CreateExistingObjectByID(ObjectId).get_AsIBoldObjectContents(Mode);
				return result;
		}

        protected internal TBoldSystem ProxedSystem // ProxedElement as TBoldSystem
		{
			get
			{
				Trace.Assert(this.ProxedElement is TBoldSystem,
				             "Assertion failure");
				return this.ProxedElement as TBoldSystem;
			}
		}
		
		static TBoldSystem_Proxy()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		
		public TBoldSystem_Proxy(TBoldDomainElement ProxedElement, 
								TBoldDomainElementProxyMode Mode) :
			base(ProxedElement, Mode)
		{
		}

		/// <summary>
		/// Sets existence and persistence state first, then copies members by position, so the
		/// contents must list members in the same order as BoldObject. A null value, meaning not
		/// loaded or filtered out in bdepPMOut mode, leaves that member unchanged. Content is
		/// assigned through each member's bdepContents view.
		/// </summary>
		private static void ApplyObjectContentsToObject(TBoldObject BoldObject,
			                                           IBoldObjectContents ObjectContents)
		{
			BoldObject.DirectSetExistenceState(ObjectContents.BoldExistenceState);
			BoldObject.DirectSetPersistenceState(ObjectContents.BoldPersistenceState);
			for (int i = 0; i < BoldObject.BoldMemberCount; i++)
			{
				IBoldValue ContentValue = ObjectContents[i];
				if (ContentValue != null)
					BoldObject.get_BoldMembers(i)[TBoldDomainElementProxyMode.bdepContents].AssignContent(ContentValue);
			}
		}

	}//TBoldSystem_Proxy
}
