/*
 * Gives each of eight exception types a nested partial class with a single static field typed as
 * that nested class. Unlike the class references elsewhere, these fields have no initializer, so
 * each stays null until it is assigned.
 */
namespace Elrevia.Eco.Internal.BoldDefs
{
	public partial class EcoException
	{
		public partial class bz
		{
			public static bz ben;
		}
	}

	public partial class EcoGenerationAborted
	{
		public partial class ca
		{
			public static ca beo;
		}
	}

	public partial class EBoldAccessNullValue
	{
		public partial class cb
		{
			public static cb bep;
		}
	}

	public partial class EBoldBadConvertion
	{
		public partial class cc
		{
			public static cc beq;
		}
	}

	public partial class EBoldInternal
	{
		public partial class cd
		{
			public static cd ber;
		}
	}

	public partial class EBoldFeatureNotImplementedYet
	{
		public partial class ce
		{
			public static ce bes;
		}
	}

	public partial class EBoldBadColumnIndex
	{
		public partial class cf
		{
			public static cf bet;
		}
	}

	public partial class EcoCreateSchemaAborted
	{
		public partial class cg
		{
			public static cg beu;
		}
	}
}
