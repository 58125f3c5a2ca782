// Stand-in for the component library's Dialogs unit: message boxes answered by Unit.OnMessageDlg (which plays the
// user); with no one at the screen, a box is answered with Cancel, else No, else OK. File dialogs keep their
// settings; Execute asks OnExecute the same way and returns false when no one answers.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Dialogs
{
    public enum TMsgDlgType : byte { mtWarning, mtError, mtInformation, mtConfirmation, mtCustom }
    [Flags] public enum TMsgDlgButtons : ushort { mbYes = 1, mbNo = 2, mbOK = 4, mbCancel = 8, mbAbort = 16, mbRetry = 32, mbIgnore = 64, mbAll = 128, mbNoToAll = 256, mbYesToAll = 512, mbHelp = 1024 }
    public enum TMsgDlgBtn : byte { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }
    public delegate int TMessageDlgAnswer(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons);

    public class TCommonDialog : Component
    {
        public TCommonDialog(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public static Func<TCommonDialog, bool> OnExecute;
        public virtual bool Execute() => OnExecute?.Invoke(this) ?? false;
    }

    public class TOpenDialog : TCommonDialog
    {
        public string FileName = "", Filter = "", DefaultExt = "", InitialDir = "", Title = "";
        public int FilterIndex = 1;
        public TOpenDialog(Component AOwner) : base(AOwner) { }
    }

    public class TSaveDialog : TOpenDialog
    {
        public TSaveDialog(Component AOwner) : base(AOwner) { }
    }

    public class Unit
    {
        public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7;
        /// <summary>Plays the user who answers a message box; null when no one is at the screen.</summary>
        public static TMessageDlgAnswer OnMessageDlg;

        public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
        {
            if (OnMessageDlg != null) return OnMessageDlg(Msg, DlgType, Buttons);
            return (Buttons & TMsgDlgButtons.mbCancel) != 0 ? mrCancel : (Buttons & TMsgDlgButtons.mbNo) != 0 ? mrNo : mrOk;
        }
        public static void ShowMessage(string Msg) => MessageDlg(Msg, TMsgDlgType.mtInformation, TMsgDlgButtons.mbOK, 0);
    }
}
