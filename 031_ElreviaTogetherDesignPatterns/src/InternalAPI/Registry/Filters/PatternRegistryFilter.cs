/*
 * Decides whether a pattern registry item passes a filter. CanPass hands the item to the inherited
 * Check. CheckCondition is the override that evaluates one named condition. It compares a property
 * of the item, or the result of one of its query methods, with the supplied condition value, after
 * casting that value to the type the condition expects. The "connect" condition also looks in the
 * shortcut registry for a shortcut with the item's UPID.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Registry.Filters {
    #region Interface - IPatternRegistryFilter

    internal class PatternRegistryFilter : AbstractUniversalFilter, IPatternRegistryFilter {
  
        public PatternRegistryFilter ()
            {
            }



        public bool
            CanPass (IPatternRegistryItem objItem)
            {
                return Check (objItem);
            }



                /******
                 * PROTECTED
                 ******/

            protected override bool 
                CheckCondition (object objSubject, string sConditionName, object objConditionValue)
            {
                // Stays false for any condition name the switch does not list, so an unknown name
                // rejects the item.
                bool bolAccept = false;

                PatternRegistryItem objPatternItem = objSubject as PatternRegistryItem;

                switch (sConditionName)
                {
                    case "category":
                        // The condition value must match the type each case unboxes or casts to.
                        // That is the enum type for category, goal and type, bool for the flags,
                        // and string for diagram, language and shapetype. A value of another type
                        // makes the cast throw.
                        bolAccept = objPatternItem.Category == (PatternCategory) objConditionValue;
                        break;
                    case "default":
                        bolAccept = objPatternItem.IsDefault == (bool) objConditionValue;
                        break;
                    case "enabled":
                        bolAccept = objPatternItem.Enabled == (bool) objConditionValue;
                        break;
                    case "diagram":
                        bolAccept = objPatternItem.IsSupportDiagram((string) objConditionValue);
                        break;
                    case "goal":
                        bolAccept = objPatternItem.Goal == (PatternGoal) objConditionValue;
                        break;
                    case "language":
                        // String.Equals here is an ordinal, case-sensitive comparison, so "CSharp"
                        // and "csharp" do not match.
                        bolAccept = objPatternItem.Language.Equals ( (string) objConditionValue );
                        break;
                    case "languagespecific":
                        bolAccept = objPatternItem.IsLanguageSpecific == (bool) objConditionValue;
                        break;
										case "connect":
												// The item counts as connected when Find returns a
												// shortcut for its UPID. A condition value of true
												// keeps connected items and false keeps unconnected
												// ones.
												IPatternShortcutItem objItem = DesignPatterns.InternalAPI.Registry.PatternRegistryAccess.ShortcutRegistry.Find(objPatternItem.UPID);
												bolAccept = (objItem != null) == (bool) objConditionValue;
												break;
                    case "new":
                        // New and removed are status tests, and a condition value of false selects
                        // items that lack that status.
                        bolAccept = objPatternItem.HasStatus(PatternStatus.New) == (bool) objConditionValue;
                        break;
                    case "removed" :
                        bolAccept = objPatternItem.HasStatus(PatternStatus.Removed) == (bool) objConditionValue;
                        break;
                    case "shapetype":
                        bolAccept = objPatternItem.IsSupportShapetype((string) objConditionValue);
                        break;
                    case "type":
                        bolAccept = objPatternItem.Type == (PatternType) objConditionValue;
                        break;
                }

                return bolAccept;
            }
    }

    #endregion

}
