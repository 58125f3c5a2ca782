using System.ComponentModel;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.TblRename
{
	/// <summary>
	/// The rename dialog of a table: the old name shown, the new one typed; OK with a new name that differs gives it.
	/// Its layout is the text form file TTableRenameForm.dfm.
	/// </summary>
	public partial class TTableRenameForm
	{
		public TEdit NewName;
		public TLabel OldNameLabel;
		public TButton OkButton, CancelButton;

		public TTableRenameForm(Component AOwner) : base(AOwner) { }
		public TTableRenameForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind) { }

		/// <summary>Shows a rename dialog of the class AFormClass names for AOldName; true with the new name in ANewName.</summary>
		public static bool Execute(r AFormClass, string AOldName, ref string ANewName)
		{
			var form = (TTableRenameForm)AFormClass.__n44d8890f883820620ec58307(Elrevia.Vcl.Forms.Unit.Application);
			try
			{
				form.OldNameLabel.Caption = AOldName;
				form.NewName.Text = AOldName;
				bool result = form.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk && form.NewName.Text != "" && form.NewName.Text != AOldName;
				if (result) ANewName = form.NewName.Text;
				return result;
			}
			finally { form.Free(); }
		}

		/// <summary>The class reference of the rename dialog; bz is its one instance.</summary>
		public class r : TForm.__n5b1e0a34e8ae09a62a0eb5a3
		{
			public static r bz = new r();
			public r() { FInstanceTypeHandle = typeof(TTableRenameForm).TypeHandle; FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c; }
			public override object __n44d8890f883820620ec58307(Component AOwner) => new TTableRenameForm(AOwner);
		}
	}
}
