/*
 * Defines the table-design actions both as byte ordinals from 0 to 3 and as a flags set in which
 * each flag equals 1 shifted left by that action's ordinal.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.DBTables;

namespace Elrevia.Vcl.Design.TblDsgn
{
    public enum TTableDesignAction : byte
    {
        tdCreate,
        tdDelete,
        tdRename,
        tdUpdate
    }

    [Serializable]
    [TSetElementTypeAttribute(typeof(TTableDesignAction))]
    [Flags]
    public enum TTableDesignActions : byte
    {
        tdCreate = 1,
        tdDelete = 2,
        tdRename = 4,
        tdUpdate = 8
    }
}
