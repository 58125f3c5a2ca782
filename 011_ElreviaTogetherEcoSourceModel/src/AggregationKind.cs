namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Order defines the underlying values 0 to 2.
	/// </summary>
	public enum AggregationKind {
		None,
		Aggregate,
		Composite,
		// The names the performers (010) read the kinds by.
		NONE = None,
		AGGREGATE = Aggregate,
		COMPOSITE = Composite
	};
}
