/*
 * Decides, without a dedicated form, which tables a clean of the persistence store deletes, using
 * yes/no prompts from the effective Bold environment. Tables found in knownTables or SQLTables
 * always go into the result. Unknown tables are added wholesale when ignoreUnknownTables is set,
 * or one by one after asking the user. Before clearing a store that holds Eco tables, the user is
 * asked whether to continue unless ForceCleanPS returns true.
 */
using System;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldEnvironment;

namespace Elrevia.Eco.Persistence.DatabaseConfig
{
    public partial class TDefaultConfigureCleanPS : IConfigureCleanPS
    {

        /// <summary>
        /// Formats the sAskDeleteTable resource text with the table name as its only argument.
        /// Returns the user's answer from the environment that BoldEffectiveEnvironment returns;
        /// under the WinForms configuration that is a Yes/No message box.
        /// </summary>
        internal bool AskDeleteTable(string tableName)
        {
            TBoldEnvironmentConfiguration d = Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldEffectiveEnvironment();
            {
                String S1 = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sAskDeleteTable");
                Object[] S2 = new Object[1];
                S2[0] = tableName;
                String S = Elrevia.Vcl.SysUtils.Unit.Format(S1, S2);
                return d.AskUser(S);
            }
        }

        public StringCollection DetermineTablesToDelete(StringCollection allTables, StringCollection knownTables, StringCollection SQLTables, bool ignoreUnknownTables)
        {
            int I;

            StringCollection Result = new StringCollection();

            // The collections are passed directly, so the Contains checks below compare names
            // after the same normalization.
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(allTables);
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(knownTables);
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(SQLTables);
            {
                int _I;
                _I = allTables.Count - 1;
                I = 0;
                if (_I >= I)
                {
                    _I++;
                    do
                    {
                        {
                            String tableName = allTables[I];
                            // The || chain short-circuits: known or SQL tables, and every table
                            // when ignoreUnknownTables is set, are added without a prompt.
                            // AskDeleteTable therefore runs only for unknown tables when ignoring
                            // is off. Example: allTables {A, B} with knownTables {A} adds A at
                            // once, asks about B, and adds B on Yes.
                            if (knownTables.Contains(tableName) || SQLTables.Contains(tableName) || ignoreUnknownTables || AskDeleteTable( tableName))
                                Result.Add(tableName);
                        }
                        I++;
                    }
                    while (I != _I);
                }
            }
            return Result;
        }

        public TDefaultConfigureCleanPS()
        {
        }

        public bool ForceCleanPS()
        {
            // Returning false means ContinueClearPS always depends on the user's answer when Eco
            // tables exist.
            return false;
        }

        public bool ContinueClearPS(bool containsEcoTables)
        {
            bool Result = true;
            if (containsEcoTables)
            {
                int J;
                // J is 0 only when the clean is not forced and the user declines the
                // sAskContinueCreateDB prompt, and 1 otherwise, so the result is false only on
                // that refusal. Without Eco tables no prompt appears and the result stays true.
                if ((!(ForceCleanPS())) && (!(Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldEffectiveEnvironment().AskUser(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sAskContinueCreateDB")))))
                    J = 0;
                else
                    J = 1;
                Result = J != 0;
            }
            return Result;
        }
        /// <summary>
        /// Forwarding members to TObjectHelper, passing this or Self unchanged as in the other
        /// classes.
        /// </summary>
        public void Free() { Elrevia.Delphi.System.TObjectHelper.Free(this); }
        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.__na21253d601aa31a4612b438b ClassType() { return Elrevia.Delphi.System.TObjectHelper.ClassType(this); }
        public static string ClassName(jh Self) { return Elrevia.Delphi.System.TObjectHelper.ClassName(Self); }
        public static bool ClassNameIs(jh Self, [System.Runtime.InteropServices.In()] string Name) { return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name); }
        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.__na21253d601aa31a4612b438b ClassParent(jh Self) { return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self); }
        public static System.Type ClassInfo(jh Self) { return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self); }
        public static bool InheritsFrom(jh Self, Elrevia.Delphi.System.__na21253d601aa31a4612b438b AClass) { return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass); }
        public static System.Reflection.MemberInfo MethodAddress(jh Self, [System.Runtime.InteropServices.In()] string AName) { return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName); }
        public static string MethodName(jh Self, System.Reflection.MemberInfo ACode) { return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode); }
        public Object FieldAddress([System.Runtime.InteropServices.In()] string AName) { return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName); }
        public void Dispatch(ref Object Message) { Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message); }
    }


}
