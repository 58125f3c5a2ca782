using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;

namespace Elrevia.Eco.Internal.BoldDbStructureValidator
{
	/// <summary>
	/// Checks that the database has each table and column that the model's mapping describes; for each one it
	/// has not, the statement that would make it is the remedy. Written from the validator it derives from.
	/// </summary>
	public class TBoldDbStructureValidator : Elrevia.Eco.Internal.BoldDbValidator.TBoldDbValidator
	{
		public override void validate()
		{
			TBoldSQLTableDescriptionList tables = SystemSQLMapper.AllTables;
			for (int i = 0; i < tables.Count; i++)
			{
				TBoldSQLTableDescription table = tables[i];
				IBoldQuery query = DataBase.GetQuery();
				try
				{
					// A table is looked for by reading it: the database may report its name in another case.
					query.AssignSQLText("SELECT * FROM " + table.SQLName);
					try
					{
						query.Open();
					}
					catch (System.Exception)
					{
						Remedy.Add(table.SQLForCreateTable());
						continue;
					}
					for (int c = 0; c < table.ColumnsList.Count; c++)
					{
						TBoldSQLColumnDescription column = (TBoldSQLColumnDescription)table.ColumnsList[c];
						if (!HasField(query, column.SQLName))
							Remedy.Add(table.SQLForAddColumn(column));
					}
					query.Close();
				}
				finally
				{
					DataBase.ReleaseQuery(ref query);
				}
			}
		}

		static bool HasField(IBoldQuery Query, string Name)
		{
			try
			{
				return Query.FindField(Name) != null;
			}
			catch (System.IndexOutOfRangeException)
			{
				return false;
			}
		}
	}
}
