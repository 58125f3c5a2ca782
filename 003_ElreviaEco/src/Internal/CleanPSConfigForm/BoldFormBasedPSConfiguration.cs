/*
 * Lets the user choose in a dialog which existing database tables to delete when cleaning a
 * persistence store. DetermineTablesToDelete fills a TWinForm4 with the table names and shows it
 * modally. On OK it returns the tables the form reports; on any other result it throws
 * EcoCreateSchemaAborted. TWinForm4 sorts the names into a plain list of known tables, all of
 * which are returned, and a checked list of unknown tables, of which only the checked ones are
 * returned. The other IConfigureCleanPS answers are fixed: no forced clean, and always continue.
 */
using System;
using Elrevia.Eco.Persistence.DatabaseConfig;
using System.Collections.Specialized;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldUtils;
using Elrevia.Eco.Internal.BoldDefs;
using System.Windows.Forms;

namespace Elrevia.Eco.Internal.CleanPSConfigForm
{
    public partial class TFormBasedConfigureCleanPS: IConfigureCleanPS
    {
        /// <summary>
        /// ignoreUnknownTables is not read; unknown tables are always left to the user's
        /// checkboxes.
        /// </summary>
        public StringCollection DetermineTablesToDelete(StringCollection allTables, StringCollection knownTables, StringCollection SQLTables, bool ignoreUnknownTables)
        {
               TWinForm4 DialogWindow;
               StringCollection Result = null;
            DialogWindow = new TWinForm4();
            DialogWindow.AddTableInfo(allTables, knownTables, SQLTables);
            try
            {
                // Any dialog result other than OK, such as closing the window, aborts with an
                // exception, so a normal return always carries the form's collection.
                if (DialogWindow.ShowDialog() == DialogResult.OK)
                    Result = DialogWindow.TablesToDelete();
                else
                    throw new EcoCreateSchemaAborted(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sCleaningPSAborted"));
            }
            finally
            {
                // The form is disposed whether the dialog returned tables or threw.
                DialogWindow.Dispose();
            }
            return Result;
        }

        public bool ForceCleanPS()
        {
            return false;
        }

        public bool ContinueClearPS(bool containsEcoTables)
        {
            // Returns true whatever containsEcoTables says, so existing Eco tables never stop the
            // clean here.
            return true;
        }
        public void Free() { Elrevia.Delphi.System.TObjectHelper.Free(this); }
        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
        public Elrevia.Delphi.System.__na21253d601aa31a4612b438b ClassType() { return Elrevia.Delphi.System.TObjectHelper.ClassType(this); }
        public static string ClassName(ji Self) { return Elrevia.Delphi.System.TObjectHelper.ClassName(Self); }
        public static bool ClassNameIs(ji Self, [System.Runtime.InteropServices.In()] string Name) { return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name); }
        [return: Elrevia.Delphi.System.TAliasType(typeof(Elrevia.Delphi.System.TClass))]
        public static Elrevia.Delphi.System.__na21253d601aa31a4612b438b ClassParent(ji Self) { return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self); }
        public static System.Type ClassInfo(ji Self) { return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self); }
        public static bool InheritsFrom(ji Self, Elrevia.Delphi.System.__na21253d601aa31a4612b438b AClass) { return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass); }
        public static System.Reflection.MemberInfo MethodAddress(ji Self, [System.Runtime.InteropServices.In()] string AName) { return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName); }
        public static string MethodName(ji Self, System.Reflection.MemberInfo ACode) { return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode); }
        public Object FieldAddress([System.Runtime.InteropServices.In()] string AName) { return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName); }
        public void Dispatch(ref Object Message) { Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message); }
    }

    public partial class TWinForm4 : Form
    {
        private System.ComponentModel.Container components;
        private Panel buttonPanel;
        private TabControl tabControl;
        private TabPage unknownTablesPage;
        private TabPage knownTablesPage;
        private CheckedListBox unknownTablesList;
        private Button okButton;
        private Button cancelButton;

        private ListBox knownTablesList;
        /// <summary>
        /// Disposes the components container only on an explicit Dispose, not during finalization,
        /// and then lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(Disposing);
        }


          public  TWinForm4()
        {
            a();
        }

        public void AddTableInfo(StringCollection allTables, StringCollection knownTables, StringCollection SQLTables)
        {
            int I;

            // The three collections are handed to StringCollectionToUpper directly, not as copies,
            // so the Contains checks below compare names after the same normalization.
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(allTables);
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(knownTables);
            Elrevia.Eco.Internal.BoldUtils.Unit.StringCollectionToUpper(SQLTables);

            {
                int _I;
                _I = allTables.Count - 1;
                I = 0;
                // The do-while covers indexes 0 to Count-1 and is skipped when allTables is empty.
                // Example: allTables {A, B, C}, knownTables {A} and SQLTables {C} put A and C in
                // the known list and B in the unknown list.
                if (_I >= I)
                {
                    _I++;
                    do
                    {
                        {
                            String tableName = allTables[I];
                            if (knownTables.Contains(tableName) || SQLTables.Contains(tableName))
                                knownTablesList.Items.Add(tableName);
                            else
                                unknownTablesList.Items.Add(tableName);
                        }
                        I++;
                    }
                    while (I != _I);
                }
            }
            // With no unknown tables, the known tab is selected and the unknown list gets a single
            // sNoTablesToSelectFrom message item. The list is then disabled, so that item cannot
            // be checked and never reaches TablesToDelete.
            if (unknownTablesList.Items.Count == 0)
            {
                tabControl.SelectedTab = knownTablesPage;
                unknownTablesList.Items.Add(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit), "Elrevia.Eco.Internal.BoldPMConsts:sNoTablesToSelectFrom"));
                unknownTablesList.Enabled = false;
            }

        }

        /// <summary>
        /// Returns every known-table entry, followed by the checked unknown entries in list order.
        /// With the example above and B checked, the result is A, C, B.
        /// </summary>
        public StringCollection TablesToDelete()
        {
            int J;
            int K;

            var Result = new StringCollection();
            {
                K = knownTablesList.Items.Count - 1;
                J = 0;
                if (K >= J)
                {
                    K++;
                    do
                    {
                        {
                            Result.Add(knownTablesList.Items[J].ToString());
                        }
                        J++;
                    }
                    while (J != K);
                }
            }
            {
                // Only CheckedItems are read, so unchecked unknown tables are kept in the
                // database.
                K = unknownTablesList.CheckedItems.Count - 1;
                J = 0;
                if (K >= J)
                {
                    K++;
                    do
                    {
                        {
                            Result.Add(unknownTablesList.CheckedItems[J].ToString());
                        }
                        J++;
                    }
                    while (J != K);
                }
            }

            return Result;
        }



    }
}
