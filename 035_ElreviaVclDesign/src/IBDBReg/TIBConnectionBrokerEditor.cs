/*
 * A design-time component editor that adds two verbs after the verbs the base editor already
 * offers. The first opens a connection-broker editing dialog and marks the designer modified when
 * that dialog reports a change. The second shows a caption built from a version format string.
 * Each method first checks whether the index belongs to the base editor. If it does not, the
 * method subtracts the base count so this editor's own verbs are numbered from zero. GetVerbCount
 * must stay in step with the cases that GetVerb handles.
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
using Elrevia.Vcl.IBConnectionBroker;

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
    public partial class TIBConnectionBrokerEditor : DesignEditors.TComponentEditor
    {
        public override void ExecuteVerb(int Index)
        {
            // Indices below the base count belong to the base editor and are passed through
            // unchanged.
            if (Index < base.GetVerbCount())
                base.ExecuteVerb(Index);
            else
            {
                // Example: if the base editor has 2 verbs, Index 2 becomes 0 (the broker editor)
                // and Index 3 becomes 1. Only own index 0 has an action in this switch.
                Index -= base.GetVerbCount();
                switch (Index)
                {
                    case 0:
                        // Modified is called only when the edit call returns true, so a dialog
                        // that reports no change leaves the designer's state alone.
                        if (Elrevia.Vcl.Design.IBConnectionBrokerEdit.Unit.EditIBConnectionBroker(this.Component as TIBConnectionBroker))
                            Designer.Modified();
                        break;
                }
            }
        }

        public override string GetVerb(int Index)
        {
            string Result = default;
            if (Index < base.GetVerbCount())
                Result = base.GetVerb(Index);
            else
            {
                // The same shift as in ExecuteVerb, so captions and actions line up index for
                // index.
                Index -= base.GetVerbCount();
                switch (Index)
                {
                    case 0:
                        Result = "Connection Broker Editor";
                        break;
                    case 1:
                        // Passes the single argument 8, as a double, into the format string from
                        // the constants unit.
                        Result = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.IBXConst.Unit.SInterbaseExpressVersionEx, new object[] {8d});
                        break;
                }
            }
            return Result;
        }

        public override int GetVerbCount()
        {
            int Result = default;
            // The added 2 matches the two own cases in GetVerb.
            Result = base.GetVerbCount() + 2;
            return Result;
        }

        static TIBConnectionBrokerEditor()
        {
            // Forces the static constructor of this namespace's Unit class to run before the
            // editor is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TIBConnectionBrokerEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }
    }

}
