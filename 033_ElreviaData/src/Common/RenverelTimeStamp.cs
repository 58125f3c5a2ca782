namespace Elrevia.Data.Common
{
	using System;
	using System.Data;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The date and time layout that the native drivers read and write; Fraction is in
	/// milliseconds.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RenverelTimeStamp
	{
		public short Year;
		public ushort Month;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public uint Fraction;

		public RenverelTimeStamp(DateTime d)
		{
			Year = (short)d.Year; Month = (ushort)d.Month; Day = (ushort)d.Day;
			Hour = (ushort)d.Hour; Minute = (ushort)d.Minute; Second = (ushort)d.Second;
			Fraction = (uint)d.Millisecond;
		}

		public DateTime ToDateTime()
		{
			return new DateTime(Year == 0 ? 1 : Year, Month == 0 ? 1 : Month, Day == 0 ? 1 : Day, Hour, Minute, Second, (int)Fraction);
		}
	}

	/// <summary>
	/// One parameter of a stored procedure call, as handed to ISQLCommand.GetStoredProcedureSQL.
	/// </summary>
	public class RenverelSPParam
	{
		public string Name;
		public ParameterDirection Direction;

		public RenverelSPParam(string name, ParameterDirection direction)
		{
			Name = name;
			Direction = direction;
		}
	}
}
