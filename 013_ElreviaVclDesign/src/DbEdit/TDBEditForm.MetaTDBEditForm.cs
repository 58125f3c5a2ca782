/*
 * Gives TDBEditForm a metaclass object. Its static constructor stores one shared instance and then
 * forces TDBEditForm's type initializer, and its overrides create the form for an owner.
 */
namespace Elrevia.Vcl.Design.DbEdit {

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

public partial class TDBEditForm : TForm {
	[ComVisible(false)]
	[CLSCompliant(false)]
	public partial class MetaTDBEditForm : TForm.__n5b1e0a34e8ae09a62a0eb5a3 {
		static MetaTDBEditForm () {
			cf = new TDBEditForm.MetaTDBEditForm();
			RuntimeHelpers.RunClassConstructor(typeof(TDBEditForm).TypeHandle);
		}
		public MetaTDBEditForm () { FInstanceTypeHandle = typeof(TDBEditForm).TypeHandle; FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c; }
		public override Object __n44d8890f883820620ec58307 (Component AOwner)
		{ return new TDBEditForm(AOwner); }
		/// <summary>
		/// Passes Dummy and b to the three-argument constructor; when omitted, Dummy defaults to 0
		/// and b to its type's default.
		/// </summary>
		public override Object __n031d950c2947446590b0e203 (Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In] [DefaultParameterValue(default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d))] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d b)
		{ return new TDBEditForm(AOwner, Dummy, b); }
	}
}
}
