/*
 * A design-time component editor with three fixed verbs for an INI-backed database component. Pull
 * reads values from the database into the component. Push writes the component's values to the
 * component's own Database. Write to INI saves the values to the INI file. Verb indices start at
 * zero and are not offset by any base verb count. The base ExecuteVerb is still called with the
 * same index before the editor's own action runs. Only pull and push call Designer.Modified.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabaseINI;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignEditors;

/* Delphi System Unit */
using Elrevia.Delphi.System;
/* Delphi SysUtils Unit */
using Elrevia.Vcl.SysUtils;
/* Delphi Db Unit */
using Elrevia.Vcl.Db;
/* Delphi DBCtrls Unit */
using Elrevia.Vcl.DBCtrls;
/* Delphi Forms Unit */
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBXConst;

namespace Elrevia.Vcl.Design.IBDBReg
{
    public partial class TIBDatabaseINIEditor : DesignEditors.TComponentEditor
    {
        public override void ExecuteVerb(int Index)
        {
            // This runs for every index, including 0 to 2, before this editor's own action.
            base.ExecuteVerb(Index);
            switch (Index)
            {
                // Pull changes the component's values, so the designer is marked modified
                // afterwards.
                case 0:
                    (this.Component as TIBDatabaseINI).ReadFromDatabase();
                    this.Designer.Modified();
                    break;
                case 1:
                    (this.Component as TIBDatabaseINI).WriteToDatabase((this.Component as TIBDatabaseINI).Database);
                    this.Designer.Modified();
                    break;
                case 2:
                    (this.Component as TIBDatabaseINI).SaveToINI();
                    // Saving to the INI file does not touch the designer's modified state.
                    break;
            }
        }

        public override string GetVerb(int Index)
        {
            // An index outside 0 to 2 returns the default null caption.
            string Result = default;
            switch (Index)
            {
                case 0:
                    Result = "Pull values";
                    break;
                case 1:
                    Result = "Push values";
                    break;
                case 2:
                    Result = "Write to INI";
                    break;
            }
            return Result;
        }

        public override int GetVerbCount()
        {
            int Result = default;
            // The count is fixed at 3 and ignores the base editor's verbs, matching the three
            // captions in GetVerb.
            Result = 3;
            return Result;
        }

        static TIBDatabaseINIEditor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TIBDatabaseINIEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }
    }
}
