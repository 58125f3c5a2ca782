namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{
	/// <summary>
	/// Turns the values of the sugiyama options (see <code>SugiyamaOptionsContainer</code>) into
	/// the codes the algorithm works with.
	/// </summary>
	public sealed class Constants
	{
		public const sbyte BARYCENTER = 1;
		public const sbyte MEDIAN = 2;
		public const sbyte HYBRID = 3;

		/// <summary>Vertex alignment codes, as <code>SVertexInfo</code> reads them.</summary>
		public const sbyte ALIGNMENT_TOP = 1;
		public const sbyte ALIGNMENT_CENTER = 2;
		public const sbyte ALIGNMENT_BOTTOM = 4;

		private Constants()
		{
		}

		public static sbyte findLayerOrderingHeuristicsCorrespondence(string value)
		{
			if ("Median".Equals(value))
			{
				return MEDIAN;
			}
			if ("Hybrid".Equals(value))
			{
				return HYBRID;
			}
			return BARYCENTER;
		}

		public static sbyte findVertexAlignCorrespondence(string value)
		{
			if ("Top".Equals(value))
			{
				return ALIGNMENT_TOP;
			}
			if ("Bottom".Equals(value))
			{
				return ALIGNMENT_BOTTOM;
			}
			return ALIGNMENT_CENTER;
		}

		/// <summary>True for a vertical hierarchy, false for a horizontal one.</summary>
		public static bool findHierarchDirectionCorrespondence(string value)
		{
			return !"Horizontal".Equals(value);
		}
	}
}
