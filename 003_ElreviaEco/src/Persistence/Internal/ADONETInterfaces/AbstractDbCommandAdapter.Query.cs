using System.Data;

namespace Elrevia.Eco.Persistence.Internal.ADONETInterfaces
{
	// The names the connection adapter gives the command adapter's command, joined to its field.
	public partial class AbstractDbCommandAdapter
	{
		internal IDbCommand FQuery { get { return dbCommand; } set { dbCommand = value; } }

		bool Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataSet.Eof => get_Eof();
		Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataSet.this[int Index] => get_Fields(Index);

		/// <summary>The command leaves the transaction it was given.</summary>
		internal void ClearTransaction()
		{
			if (dbCommand != null)
				dbCommand.Transaction = null;
		}
	}
}
