using Elrevia.Eco.Internal.BoldDBInterfaces;

namespace Elrevia.Eco.Internal.BoldPSParams
{
	/// <summary>
	/// What a persistent storage is made with; the system mapper makes it, its OnPreparePSParams handler may
	/// change it. Written from the mappers' and the database handle's calls.
	/// </summary>
	public class TBoldPSParams
	{
	}
}

namespace Elrevia.Eco.Internal.BoldPSParamsSQL
{
	/// <summary>A SQL storage's parameters: the database it is made in, and whether tables the model does not know are let be.</summary>
	public class TBoldPSSQLParams : Elrevia.Eco.Internal.BoldPSParams.TBoldPSParams
	{
		public IBoldDataBase Database;
		public bool IgnoreUnknownTables;
	}
}
