/*
 * Data module declaring an action list, client-dataset apply, revert and undo actions, and an
 * image list as public fields. Neither constructor does any work of its own: both pass their
 * arguments straight to the base data module, and nothing in this class assigns the fields.
 */
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.ActnList;
using Elrevia.Vcl.DBClientActns;

namespace Elrevia.Vcl.DBClientActnRes
{
	public partial class TClientDatasetActions : Elrevia.Vcl.Classes.TDataModule
	{
		public Elrevia.Vcl.ActnList.TActionList ActionList1;
		public Elrevia.Vcl.DBClientActns.TClientDataSetApply ClientDataSetApply1;
		public Elrevia.Vcl.DBClientActns.TClientDataSetRevert ClientDataSetRevert1;
		public Elrevia.Vcl.DBClientActns.TClientDataSetUndo ClientDataSetUndo1;
		public Elrevia.Vcl.Controls.TImageList ImageList1;

        public TClientDatasetActions(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        public TClientDatasetActions(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Classes.__n081bc1d260ec6ec8fd98741a Marker = 0)
			: base(AOwner, Dummy, Marker)
        {
        }
	}
}
