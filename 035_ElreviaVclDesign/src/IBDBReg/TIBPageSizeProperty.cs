/*
 * An integer property editor that turns a page-size property into a drop-down list. The list holds
 * four choices, each double the one before it: 1024, 2048, 4096 and 8192. The static constructor
 * forces this namespace's Unit class to initialize first.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabaseINI;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.IBConnectionBrokerEdit;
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
    public partial class TIBPageSizeProperty : TIntegerProperty
    {
        public override TPropertyAttributes GetAttributes()
        {
            TPropertyAttributes Result = default;
            // paValueList makes the designer offer the values from GetValues as a list, and
            // paSortList asks for that list to be sorted.
            Result = TPropertyAttributes.paValueList | TPropertyAttributes.paSortList;
            return Result;
        }

        public override void GetValues(TGetStrProc Proc)
        {
            // Each value is passed as a string through the callback. The designer converts the
            // chosen string back to the integer property.
            Proc.Invoke("1024"); // 1K
            Proc.Invoke("2048"); // 2K
            Proc.Invoke("4096"); // 4K
            Proc.Invoke("8192"); // 8K
        }

        static TIBPageSizeProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TIBPageSizeProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }
}
