// Stand-in for the component library's Dialogs unit: message boxes answered by Unit.OnMessageDlg (which plays the
// user); with no one at the screen, a box is answered with Cancel, else No, else OK. File dialogs keep their
// settings; Execute asks OnExecute the same way and returns false when no one answers.
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;

namespace Elrevia.Vcl.Dialogs
{
    public enum TMsgDlgType : byte { mtWarning, mtError, mtInformation, mtConfirmation }
    /// <summary>
    /// Only four buttons can be asked for, as bit flags, where the real unit takes a set of any
    /// TMsgDlgBtn values.
    /// </summary>
    [Flags] public enum TMsgDlgButtons : ushort { mbYes = 1, mbNo = 2, mbOK = 4, mbCancel = 8 }
    public enum TMsgDlgBtn : byte { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }
    public delegate int TMessageDlgAnswer(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons);

    public partial class TCommonDialog : Component
    {
        public TCommonDialog(Component AOwner) { TComponentHelper.Create(this, AOwner); }
        public static Func<TCommonDialog, bool> OnExecute;
        /// <summary>
        /// No system dialog opens, so FileName and the other settings keep whatever the caller or
        /// the OnExecute hook left in them.
        /// </summary>
        public virtual bool Execute() => OnExecute?.Invoke(this) ?? false;
    }

    public partial class TOpenDialog : TCommonDialog
    {
        public string FileName = "", Filter = "", DefaultExt = "", InitialDir = "", Title = "";
        public int FilterIndex = 1;
        public TOpenDialog(Component AOwner) : base(AOwner) { }
    }

    public partial class TSaveDialog : TOpenDialog
    {
        public TSaveDialog(Component AOwner) : base(AOwner) { }
    }

    public partial class Unit
    {
        public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrYes = 6, mrNo = 7;
        /// <summary>Plays the user who answers a message box; null when no one is at the screen.</summary>
        public static TMessageDlgAnswer OnMessageDlg;

        /// <summary>
        /// HelpCtx is ignored here; in the real unit it names the help topic of the box.
        /// </summary>
        public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
        {
            if (OnMessageDlg != null) return OnMessageDlg(Msg, DlgType, Buttons);
            // With no hook, mbYes|mbNo gives mrNo, but mbYes alone gives mrOk, a result the real
            // box cannot give because it returns the button pressed.
            return (Buttons & TMsgDlgButtons.mbCancel) != 0 ? mrCancel : (Buttons & TMsgDlgButtons.mbNo) != 0 ? mrNo : mrOk;
        }
        public static void ShowMessage(string Msg) => MessageDlg(Msg, TMsgDlgType.mtInformation, TMsgDlgButtons.mbOK, 0);
    }
}

// The other classes of the unit that form files name: windows of their own with no behaviour beyond the base's
// (nothing in the parts calls more of them).
namespace Elrevia.Vcl.Dialogs
{
    public partial class TColorDialog : TCommonDialog
    {
        public TColorDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n0205dc0ac83b75185c06f4cd : TComponentClassRef
        {
            public static __n0205dc0ac83b75185c06f4cd __nb235c1e93c71e7796b98d39c = new __n0205dc0ac83b75185c06f4cd();
            public __n0205dc0ac83b75185c06f4cd() { FInstanceTypeHandle = typeof(TColorDialog).TypeHandle; }
        }
    }

    public partial class TFindDialog : TCommonDialog
    {
        public TFindDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n9c88536c8aca5f7f863703e1 : TComponentClassRef
        {
            public static __n9c88536c8aca5f7f863703e1 __nb235c1e93c71e7796b98d39c = new __n9c88536c8aca5f7f863703e1();
            public __n9c88536c8aca5f7f863703e1() { FInstanceTypeHandle = typeof(TFindDialog).TypeHandle; }
        }
    }

    public partial class TFontDialog : TCommonDialog
    {
        public TFontDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __nee1ae10f260220411bd5abbe : TComponentClassRef
        {
            public static __nee1ae10f260220411bd5abbe __nb235c1e93c71e7796b98d39c = new __nee1ae10f260220411bd5abbe();
            public __nee1ae10f260220411bd5abbe() { FInstanceTypeHandle = typeof(TFontDialog).TypeHandle; }
        }
    }

    public partial class TPageSetupDialog : TCommonDialog
    {
        public TPageSetupDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n755cca068594411281ff159b : TComponentClassRef
        {
            public static __n755cca068594411281ff159b __nb235c1e93c71e7796b98d39c = new __n755cca068594411281ff159b();
            public __n755cca068594411281ff159b() { FInstanceTypeHandle = typeof(TPageSetupDialog).TypeHandle; }
        }
    }

    public partial class TPrintDialog : TCommonDialog
    {
        public TPrintDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __na58a57fa1d197019201bfd7d : TComponentClassRef
        {
            public static __na58a57fa1d197019201bfd7d __nb235c1e93c71e7796b98d39c = new __na58a57fa1d197019201bfd7d();
            public __na58a57fa1d197019201bfd7d() { FInstanceTypeHandle = typeof(TPrintDialog).TypeHandle; }
        }
    }

    public partial class TPrinterSetupDialog : TCommonDialog
    {
        public TPrinterSetupDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n6ab94bd491033d1f75160775 : TComponentClassRef
        {
            public static __n6ab94bd491033d1f75160775 __nb235c1e93c71e7796b98d39c = new __n6ab94bd491033d1f75160775();
            public __n6ab94bd491033d1f75160775() { FInstanceTypeHandle = typeof(TPrinterSetupDialog).TypeHandle; }
        }
    }

    public partial class TReplaceDialog : TCommonDialog
    {
        public TReplaceDialog(System.ComponentModel.Component AOwner) : base(AOwner) { }
        public class __n6e19b0fc90c0c9170ed71504 : TComponentClassRef
        {
            public static __n6e19b0fc90c0c9170ed71504 __nb235c1e93c71e7796b98d39c = new __n6e19b0fc90c0c9170ed71504();
            public __n6e19b0fc90c0c9170ed71504() { FInstanceTypeHandle = typeof(TReplaceDialog).TypeHandle; }
        }
    }
}
