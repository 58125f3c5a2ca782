namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Order defines the underlying values 0 to 2.
	/// </summary>
	public enum AggregationKind {
		None,
		Aggregate,
		Composite
	};
}
