/*
 * Gives each boxed type a nested class holding one static field of that nested class's own type,
 * the shared instance its class-level calls go through. For the date-time, time-span and float
 * types, a static Factory property reads that field, so callers need not name the nested class.
 * Nothing here assigns the fields: as static reference fields they stay null until set, and
 * Factory then returns null too.
 */
namespace Elrevia.Eco.Internal.BoldPortTemp
{
	public partial class TBoxed
	{
		public partial class cj
		{
			/// <summary>
			/// Typed as its own enclosing nested class, so each boxed type's field can only hold an
			/// instance of that one class.
			/// </summary>
			public static cj bew;
		}
	}

	public partial class TBoxedString
	{
		public partial class ck
		{
			public static ck bex;
		}
	}

	public partial class TBoxedCardinal
	{
		public partial class cl
		{
			public static cl bey;
		}
	}

	public partial class TBoxedInteger
	{
		public partial class cm
		{
			public static cm bez;
		}
	}

	public partial class TBoxedBoolean
	{
		public partial class cn
		{
			public static cn bfa;
		}
	}

	public partial class TBoxedDateTime
	{
		public partial class co
		{
			/// <summary>
			/// Factory reads this field on every call without caching it, so an assignment made
			/// later is seen at once.
			/// </summary>
			public static co bfb;
		}

		/// <summary>The class reference that Box, UnBox and MetaType are called through.</summary>
		public static co Factory => co.bfb;
	}

	public partial class TBoxedTimeSpan
	{
		public partial class cp
		{
			public static cp bfc;
		}

		/// <summary>The class reference that Box, UnBox and MetaType are called through.</summary>
		public static cp Factory => cp.bfc;
	}

	public partial class TBoxedGUID
	{
		public partial class cq
		{
			public static cq bfd;
		}
	}

	public partial class TBoxedClass
	{
		public partial class cr
		{
			public static cr bfe;
		}
	}

	public partial class TBoxedInterface
	{
		public partial class cs
		{
			public static cs bff;
		}
	}

	public partial class TBoxedFloat
	{
		public partial class ct
		{
			public static ct bfg;
		}

		/// <summary>The class reference that Box, UnBox and MetaType are called through.</summary>
		public static ct Factory => ct.bfg;
	}

	public partial class TBoxedInt16
	{
		public partial class cu
		{
			public static cu bfh;
		}
	}

	public partial class TBoxedInt64
	{
		public partial class cv
		{
			public static cv bfi;
		}
	}

	public partial class TBoxedSingle
	{
		public partial class cw
		{
			public static cw bfj;
		}
	}

	public partial class TBoxedChar
	{
		public partial class cx
		{
			public static cx bfk;
		}
	}

	public partial class TBoxedDecimal
	{
		public partial class cy
		{
			public static cy bfl;
		}
	}

	public partial class TBoxedByte
	{
		public partial class cz
		{
			public static cz bfm;
		}
	}

	public partial class TBoxedArray
	{
		public partial class da
		{
			public static da bfn;
		}
	}
}
