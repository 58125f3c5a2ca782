using System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
    public delegate void TDataSetNotifyEvent(TDataSet DataSet);

    /// <summary>Action comes in as daFail; the handler may change it to daAbort or daRetry.</summary>
    public delegate void TDataSetErrorEvent(TDataSet DataSet, EDatabaseError E, ref TDataAction Action);

    public delegate void TFilterRecordEvent(TDataSet DataSet, ref bool Accept);

    public delegate void TFieldNotifyEvent(TField Sender);

    public delegate void TFieldGetTextEvent(TField Sender, ref string Text, bool DisplayText);

    public delegate void TFieldSetTextEvent(TField Sender, string Text);

    public delegate void TDataChangeEvent(object Sender, TField Field);

    /// <summary>
    /// The screen as the data layer sees it: the cursor shown while it works and the title.
    /// </summary>
    public interface IDBScreen
    {
        TDBScreenCursor GetCursor();
        void SetCursor(TDBScreenCursor Cursor);
        string GetTitle();
        void SetTitle(string Value);
    }
}
