namespace Elrevia.Vcl.Design.CDSEdit
{
	public partial class TClientDataForm
	{
		/// <summary>The client data set whose data the dialog replaces.</summary>
		public Elrevia.Vcl.DBClient.TCustomClientDataSet DataSet
		{
			get => FDataSet;
			set => FDataSet = value;
		}
	}
}
