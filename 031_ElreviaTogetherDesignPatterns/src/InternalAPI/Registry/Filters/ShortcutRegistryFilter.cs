/*
 * Decides whether a shortcut registry item passes a filter. CanPass forwards to the inherited
 * Check, and CheckCondition evaluates one named condition. Besides the valid and visible flags,
 * the "subroot" condition climbs the item's Parent chain to find its subroot, the ancestor whose
 * parent has no parent. It then compares that ancestor's Name with the condition value.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters {
    #region Interface - IPatternShortcutRegistryFilter

    internal class ShortcutRegistryFilter : AbstractUniversalFilter, IPatternShortcutRegistryFilter {

        public ShortcutRegistryFilter()
        {
        }

        public bool
            CanPass (IPatternShortcutItem objItem)
        {
            return Check (objItem);
        }


        #region PROTECTED

        protected override bool 
            CheckCondition (object objSubject, string sConditionName, object objConditionValue) {

          bool bolAccept = false;
            
          PatternShortcutItem objItem = objSubject as PatternShortcutItem;

          switch (sConditionName)
          {
            case "valid":
              bolAccept = objItem.IsValid == (bool) objConditionValue;
						    break;
						case "visible":
              bolAccept = objItem.Visible == (bool) objConditionValue;
              break;
						// Example: for a chain Root > A > B > C, the subroot of A, B and C is A.
						// Root itself has no subroot, so it is always rejected here.
						case "subroot":
							string sName = (string) objConditionValue;
							IPatternShortcutItem objSub = this.GetSubRootFor(objItem);
							if (objSub != null)
							  bolAccept = sName.Equals(objSub.Name);
							break;
					}
					return bolAccept;
				}

			/// <summary>
			/// Returns the item itself if it is a subroot. Otherwise it returns the nearest
			/// ancestor that is one, or null when the chain ends first.
			/// </summary>
			private IPatternShortcutItem
			GetSubRootFor (IPatternShortcutItem objItem) {
				IPatternShortcutItem objResult = null;
				
				if (this.IsSubRoot(objItem))
				  objResult = objItem;
				else {
				  IPatternShortcutItem objParent = objItem.Parent;
				  while (objResult == null && objParent != null) {
					if (this.IsSubRoot(objParent))
					  objResult = objParent;
					else
					  objParent = objParent.Parent;
				  }
				}
				return objResult;
			    }

			/// <summary>
			/// True only when the item has a parent and that parent has no parent, so the item sits
			/// exactly one level below a root.
			/// </summary>
			private bool 
			IsSubRoot (IPatternShortcutItem objItem) {
				bool bolResult = false;

				if (objItem != null ) {
					IPatternShortcutItem objParent = objItem.Parent;
					if (objParent != null)
						bolResult = objParent.Parent == null;
				}

				return bolResult;
				}
		#endregion
    }

    #endregion
}
