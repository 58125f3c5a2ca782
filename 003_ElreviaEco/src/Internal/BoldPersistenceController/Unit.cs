/*
 * Declares numeric constants: three fm mode bytes (0 to 2), a block of bpe event codes bracketed
 * by bpeMinReserved and bpeMaxReserved, and an sbyte client id of -1.
 */
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldUpdatePrecondition;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.PersistenceConst;

namespace Elrevia.Eco.Internal.BoldPersistenceController
{
	public class Unit
	{
		public const byte fmNormal = 0;
		public const byte fmDistributable = 1;
		public const byte fmCompare = 2;
		/// <summary>
		/// bpeMinReserved equals bpeStartFetch (1024) and bpeMaxReserved equals bpeProgressEnd
		/// (1037). A Min &lt;= code &lt;= Max test therefore spans all 14 named codes, and a new
		/// code past 1037 needs bpeMaxReserved raised.
		/// </summary>
		public const ushort bpeMinReserved = 1024;
		public const ushort bpeStartFetch = 1024;
		public const ushort bpeEndFetch = 1025;
		public const ushort bpeStartUpdate = 1026;
		public const ushort bpeEndUpdate = 1027;
		public const ushort bpeFetchObject = 1028;
		public const ushort bpeFetchMember = 1029;
		public const ushort bpeUpdateObject = 1030;
		public const ushort bpeDeleteObject = 1031;
		public const ushort bpeCreateObject = 1032;
		public const ushort bpeStartFetchID = 1033;
		public const ushort bpeEndFetchID = 1034;
		public const ushort bpeFetchId = 1035;
		public const ushort bpeProgressStart = 1036;
		public const ushort bpeProgressEnd = 1037;
		public const ushort bpeMaxReserved = 1037;
		/// <summary>
		/// An sbyte of -1, outside the range of the other constants.
		/// </summary>
		public const sbyte NOTVALIDCLIENTID = -1;
	}
}
