/*
 * Registers 81 component classes, in eight groups from common dialogs to legacy controls, through
 * Elrevia.Vcl.Classes.Unit.RegisterClasses. All of this starts in the static constructor of Unit.
 * That constructor first makes the framework units, the ITE units and the designer unit
 * initialize. It then passes Finalization on as a _FinalizeHandler and calls ITEDotNetNFMFormType,
 * which reaches RegisterFormClasses through RegisterAllClasses. FormStyleTable forces the same
 * constructor before it fills its two-entry style table.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using ITEFormDesigner;
using ITEFormUtils;
using ITEFormType;

namespace ITEDotNetNFMFormType
{
	/// <summary>
	/// Has no instance fields; Size = 1 gives it a one-byte layout, and its only members are
	/// DefaultFormStyles and its static constructor.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
	internal struct FormStyleTable
	{
		/// <summary>
		/// Two entries, fsNormal at index 0 and fsStayOnTop at index 1; the array is filled only
		/// when the static constructor below runs.
		/// </summary>
		internal static TFormStyle[] DefaultFormStyles;

		static FormStyleTable()
		{
			// typeof(Unit) here resolves to ITEDotNetNFMFormType.Unit, because a type in the
			// enclosing namespace wins over the using directives. The first read of
			// DefaultFormStyles therefore runs the whole unit initialization, class registration
			// included, before the array is filled.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
			DefaultFormStyles = new TFormStyle[2] {TFormStyle.fsNormal, TFormStyle.fsStayOnTop};
		}
	}

	public class Unit
	{
		/// <summary>
		/// Dependencies initialize in the listed order before anything here runs. Every unit whose
		/// classes RegisterFormClasses lists appears below, so each of them is initialized before
		/// registration. A unit shared with other constructors, such as Elrevia.Delphi.System.Unit,
		/// runs only once.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ITEFormType.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Buttons.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ButtonGroup.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CategoryButtons.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.CheckLst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DockTabSet.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtDlgs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.FileCtrl.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Grids.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Mask.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MPlayer.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Outline.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SelectionCtrl.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TabNotBk.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Tabs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ToolWin.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ValEdit.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ITEFormDesigner.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(ITEFormUtils.Unit).TypeHandle);
			// Initializing the designer unit here also runs its own chain, including
			// ITEFormDesigner.Unit, before this unit registers anything.
			RuntimeHelpers.RunClassConstructor(typeof(ITEDotNetNFMDesigner.Unit).TypeHandle);
			// Finalization is wrapped in a _FinalizeHandler and passed to
			// __na72c6c8fc57917a5275fac75 before registration begins, so the handler has already
			// been passed on even if registration then throws.
			Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(new Elrevia.Delphi.System._FinalizeHandler(Finalization));
			// Runs last, so registration sees every unit above already initialized.
			ITEDotNetNFMFormType();
		}
		/// <summary>
		/// Builds eight arrays and passes each one to RegisterClasses in its own call, in a fixed
		/// order. Each element is the __nb235c1e93c71e7796b98d39c member, reached through a member
		/// of one component class. To add a class, put it in the right array and raise that array's
		/// declared length; C# rejects an initializer whose element count differs from the stated
		/// size.
		/// </summary>
		internal static void RegisterFormClasses()
		{
			// 11 dialog classes, from TOpenDialog through TPageSetupDialog, including the two
			// picture dialogs from ExtDlgs.
			__na21253d601aa31a4612b438b[] dialogClasses = new __na21253d601aa31a4612b438b[11] {Elrevia.Vcl.Dialogs.TOpenDialog.__nac3beaadc9793ab5a4ad2a45.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TSaveDialog.__nc0a5dfa1b8ba21630b570b18.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtDlgs.TOpenPictureDialog.__n0904bedfa306854d094baca7.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtDlgs.TSavePictureDialog.__n3f89e825d946db7ea448ae12.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TFontDialog.__nee1ae10f260220411bd5abbe.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TColorDialog.__n0205dc0ac83b75185c06f4cd.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TPrintDialog.__na58a57fa1d197019201bfd7d.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TPrinterSetupDialog.__n6ab94bd491033d1f75160775.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TFindDialog.__n9c88536c8aca5f7f863703e1.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TReplaceDialog.__n6e19b0fc90c0c9170ed71504.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Dialogs.TPageSetupDialog.__n755cca068594411281ff159b.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(dialogClasses);
			// 3 classes: TTimer, TPaintBox and TMediaPlayer.
			__na21253d601aa31a4612b438b[] systemClasses = new __na21253d601aa31a4612b438b[3] {Elrevia.Vcl.ExtCtrls.TTimer.__n1d1129b7f3667fc128046816.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TPaintBox.__n30da007be47f6bd8132ff0e5.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.MPlayer.TMediaPlayer.__n589e75e978871e6b3ab979d0.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(systemClasses);
			// 14 classes: the two menu types, the basic StdCtrls controls, TRadioGroup and TPanel.
			__na21253d601aa31a4612b438b[] standardClasses = new __na21253d601aa31a4612b438b[14] {Elrevia.Vcl.Menus.TMainMenu.__n716c54643490fb1e5464a17f.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Menus.TPopupMenu.__ne245b52842d0394e2aab1438.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TLabel.__n29524f62e61f484d5a4c28e4.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TEdit.__nf879fcaef5ed11a2535ec8ac.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TMemo.__n89bab51e7b029a15624f0e55.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TButton.__n83d918592905676aaf8a239e.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TCheckBox.__n0f88f974a697c0c66d749be4.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TRadioButton.__neeb37b7ea3ee471d7c232c20.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TListBox.__nc9aa52b87b0ed6aa1569e71a.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TComboBox.__nc661df2845af8e87fc34a356.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TScrollBar.__ne1278b032ca4d51d2abd14bd.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TGroupBox.__n65a02d5c92cfb8255811b249.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TRadioGroup.__nb1e9f1d7a87c2891c22d3646.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TPanel.__n861fcff202ffccfb11eab08b.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(standardClasses);
			// 22 classes from many units, running from TBitBtn through TDockTabSet.
			__na21253d601aa31a4612b438b[] additionalClasses = new __na21253d601aa31a4612b438b[22] {Elrevia.Vcl.Buttons.TBitBtn.__n1b5a4640948e13a4e780c698.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Buttons.TSpeedButton.__nb6f97c0e7e9e7df0cf518e23.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Mask.TMaskEdit.__ne96ab9710f6c84ba8dc1bd51.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Grids.TStringGrid.__n97f1551c32173fca2b8d2238.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Grids.TDrawGrid.__nbb7245de1e6f18235579348f.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TImage.__n6286b23cf01703ff235a3721.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TShape.__n3a9c3bd391576e5d3407e733.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TBevel.__n3b1e84a1d84fafa019be5920.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Forms.TScrollBox.__n94a25b5193f8c31ce6b2fe1f.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.CheckLst.TCheckListBox.__nf7a4727297a872cf977386bc.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TSplitter.__n4d647bc90ac5f7f39425edee.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.StdCtrls.TStaticText.__n1e3f350f0d7142581404fb49.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TControlBar.__n5066250e3132403620082af3.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ValEdit.TValueListEditor.__n7fa9f5738170cfc992a67995.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TLabeledEdit.__nf619146c81d12b60f389d4de.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TColorBox.__n16ef67f946db47513c4e801b.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TColorListBox.__ne005522b56d183495f759d7f.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.CategoryButtons.TCategoryButtons.__n02657656dfda051ae6d7ecb6.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ButtonGroup.TButtonGroup.__nd8add4a7991e0fdd203ad8b3.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.SelectionCtrl.TSelectionControl.__na79b2e91f12dd58602d1e11a.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Tabs.TTabSet.__nf4c3dc9316997e486adf364c.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.DockTabSet.TDockTabSet.__nf725bd5d4d1bec5c26d3edd0.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(additionalClasses);
			// 19 classes, all from ComCtrls except TImageList, which comes from Controls.
			__na21253d601aa31a4612b438b[] win32Classes = new __na21253d601aa31a4612b438b[19] {Elrevia.Vcl.ComCtrls.TTabControl.__n29267e02bae3f84100f94a31.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TPageControl.__ne75938d8f0337acbf550edc5.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Controls.TImageList.__n6a3de0c6b26c381257b02469.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TRichEdit.__ne31051555fe33a8dd31d8904.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TTrackBar.__ne86008852ff9c630d9e76906.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TProgressBar.__n891e40ac394cb041b5613b35.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TUpDown.__n64525266f5977d4e9471ca4d.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.THotKey.__ncca3525a755cab40ecb7cd63.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TAnimate.__n7837eacc60306ef97503b412.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TDateTimePicker.__n45fb3f737fa64862473efa7b.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TMonthCalendar.__na4fefdfc58dc13ba6d139133.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TTreeView.__n190e8fae5689e8acbda323b6.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TListView.__n0e1eda7f5ad56f2173dfc869.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.THeaderControl.__neeab75f030a223a16060e309.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TStatusBar.__n654c12621ba63ce09014d0c5.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TToolBar.__nd8e3cdae275639cbc3d2abce.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TCoolBar.__n00eba5f6b25d42abfb1d7555.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TPageScroller.__n1040ec23db0204d359cc9c48.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TComboBoxEx.__n308890d4d3577092500c2128.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(win32Classes);
			// TTabSheet and TToolButton.
			__na21253d601aa31a4612b438b[] childClasses = new __na21253d601aa31a4612b438b[2] {Elrevia.Vcl.ComCtrls.TTabSheet.__n25a50bfd01e7b8d8d1a04b56.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ComCtrls.TToolButton.__n7bbb1d9c8cfd5424f56a1fba.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(childClasses);
			// TCustomDockForm and TToolDockForm.
			__na21253d601aa31a4612b438b[] dockFormClasses = new __na21253d601aa31a4612b438b[2] {Elrevia.Vcl.Forms.TCustomDockForm.__ndbace885b3d44000446a4aac.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ToolWin.TToolDockForm.__n5b9ad1005382f98885b67eff.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(dockFormClasses);
			// 8 classes from Outline, TabNotBk, ExtCtrls and FileCtrl, the last four all from
			// FileCtrl.
			__na21253d601aa31a4612b438b[] legacyClasses = new __na21253d601aa31a4612b438b[8] {Elrevia.Vcl.Outline.TOutline.__nb1b93425f11fde8595522411.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.TabNotBk.TTabbedNotebook.__n99d4afa96ca2fb978749a0db.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.TNotebook.__nf59cde7e8da6c51cae5e2e4d.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.ExtCtrls.THeader.__n9f476caf058ee494cced5c1e.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.FileCtrl.TFileListBox.__n3e916316482ebb1b5db63391.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.FileCtrl.TDirectoryListBox.__n3100c88dc6580e7e1aeb0165.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.FileCtrl.TDriveComboBox.__ne226346a63446468bd305f72.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.FileCtrl.TFilterComboBox.__n56f6dbe1a4cff3fa8629726c.__nb235c1e93c71e7796b98d39c};
			Elrevia.Vcl.Classes.Unit.RegisterClasses(legacyClasses);
		}
		/// <summary>
		/// Only forwards to RegisterFormClasses, so both methods register the same 81 classes.
		/// </summary>
		internal static void RegisterAllClasses()
		{
			RegisterFormClasses();
		}
		/// <summary>
		/// Has no body.
		/// </summary>
		internal static void ReleaseResources()
		{

		}
		/// <summary>
		/// Passed as the _FinalizeHandler in the static constructor; it calls ReleaseResources,
		/// which has no body, so running it has no effect.
		/// </summary>
		public static void Finalization()
		{
			// The finally block is empty, so an exception from ReleaseResources would still reach
			// whoever runs this handler.
			try
			{
				ReleaseResources();
			}
			finally
			{

			}
		}
		/// <summary>
		/// The static constructor calls it last. Because it is public, a direct call runs
		/// RegisterAllClasses again and registers every class a second time.
		/// </summary>
		public static void ITEDotNetNFMFormType()
		{
			RegisterAllClasses();
		}
		//----------------------------------------------------------------------------
	}
}
