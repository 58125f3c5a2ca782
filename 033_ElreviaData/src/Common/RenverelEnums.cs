namespace Elrevia.Data.Common
{
	using System;

	/// <summary>
	/// Logical data types, and the subtypes that go with them. A parameter's RenverelSubType and a
	/// column's subtype hold values of this enum as well.
	/// </summary>
	public enum RenverelType
	{
		Unknown = 0,
		String = 1,
		Int16 = 2,
		Int32 = 3,
		Int64 = 4,
		Single = 5,
		Double = 6,
		Decimal = 7,
		BCD = 8,
		Boolean = 9,
		Date = 10,
		Time = 11,
		DateTime = 12,
		Blob = 13,
		Binary = 14,
		VarBinary = 15,
		Bytes = 16,
		VarBytes = 17,
		FixedBytes = 18,
		VaryingBytes = 19,
		Guid = 20,
		ADT = 21,
		ILChildArray = 22,
		Reference = 23,
		Dataset = 24,
		DatasetRef = 25,
		// subtypes
		AnsiString = 50,
		StringFixed = 51,
		stBinary = 52,
		BlobText = 53,
		BlobTextUnicode = 54,
		OLELongVarBinary = 55,
		OLELongVarBinaryBLOBLocator = 56,
		OLELongVarNChar = 57,
		OLELongVarNCharCLOBLocator = 58,
		OLELongVarNCharFileLocator = 59,
		// The name the persistence mappers give the Unicode long-text subtype
		NText = BlobTextUnicode
	}

	/// <summary>
	/// Column and parameter subtypes; the values match the subtypes in RenverelType.
	/// </summary>
	public enum RenverelSubType
	{
		NotSet = 0,
		FixedChar = 51,
		Binary = 52,
		Memo = 53
	}

	/// <summary>
	/// Subtypes reported in the metadata tables.
	/// </summary>
	public enum RenverelDataSubType
	{
		Char = 51,
		Image = 52,
		Memo = 53
	}

	/// <summary>
	/// Blob subtypes that callers put into a parameter's RenverelSubType.
	/// </summary>
	public enum BlobSubType
	{
		Binary = 52,
		Text = 53
	}

	public enum RenverelParamType
	{
		Unknown = 0,
		Input = 1,
		Output = 2,
		InputOutput = 3,
		ReturnValue = 4,
		Result = 5
	}

	public enum RenverelParamPhyType
	{
		PhyChar = 1,
		PhyFChar,
		PhyLChar,
		PhyLVChar,
		PhyLVCharClobLoc,
		PhyNumber,
		PhyOraNumber,
		PhyDate,
		PhyBinary,
		PhyLVBinary,
		PhyLVBinaryBlobLoc,
		PhyBFile,
		PhyBoolean
	}

	public enum RenverelIsolation
	{
		DirtyRead = 0,
		ReadCommitted = 1,
		RepeatableRead = 2,
		Unspecified = 3,
		None = 4
	}

	public enum ConnectionProps
	{
		Database = 0,
		Locale = 1,
		QuoteObjects = 2
	}

	public enum ConnOption
	{
		MODE = 1,
		PASSWD = 2,
		TXNISOLATION = 3
	}

	/// <summary>
	/// How the WHERE clause of a generated UPDATE or DELETE finds the original row: by every
	/// column, by the key columns, or by the key and the changed columns.
	/// </summary>
	public enum RenverelUpdateMode
	{
		WhereAll = 0,
		WhereKey = 1,
		WhereChanged = 2
	}

	public enum RenverelTypeExtended
	{
		Default = 0,
		VaryingExtended,
		LongText,
		LongBinary,
		NonUnicodeTextLob,
		BinaryLob,
		ExternalFile
	}

	[Flags]
	public enum RenverelTableType
	{
		eTABLE = 1,
		eVIEW = 2,
		eSYSTEM_TABLE = 4,
		eSYNONYM = 8
	}

	public enum RenverelNullable
	{
		eNO_NULLS = 0,
		eNULLABLE = 1
	}

	[Flags]
	public enum RenverelProcType
	{
		ePROCEDURE = 1,
		eFUNCTION = 2
	}
}
