namespace Elrevia.Vcl.DBCommon
{
	using Elrevia.Vcl.Db;

	public partial class TFilterExpr
	{
		/// <summary>The data set whose fields the expression names.</summary>
		internal TDataSet lv;
	}
}
