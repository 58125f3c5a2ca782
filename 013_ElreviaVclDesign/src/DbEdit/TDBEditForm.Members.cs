using System.ComponentModel;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.DbEdit
{
	/// <summary>The database editor's layout is the text form file TDBEditForm.dfm.</summary>
	public partial class TDBEditForm
	{
		public TDBEditForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d Kind) : base(AOwner, Dummy, Kind) { }
	}
}
