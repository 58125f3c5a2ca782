/*
 * Names integer type codes as constants, so code can refer to a type by name instead of a raw
 * number; the codes mix positive and negative values and are not listed in numeric order.
 */
namespace Elrevia.Data.Db2
{
	internal class DB2Types {
		/// <summary>
		/// Each of the 26 names has a distinct value, so a switch with one case per constant has no
		/// duplicate labels.
		/// </summary>
		public const int fldDB2CHAR = 1;
		public const int fldDB2VARCHAR = 12;
		public const int fldDB2DECIMAL = 3;
		public const int fldDB2NUMERIC = 2;
		public const int fldDB2SMALLINT = 5;
		public const int fldDB2INTEGER = 4;
		public const int fldDB2REAL = 7;
		public const int fldDB2FLOAT = 6;
		public const int fldDB2DOUBLE = 8;
		public const int fldDB2LONGVARCHAR = -1;
		public const int fldDB2BIT = -7;
		public const int fldDB2TINYINT = -6;
		public const int fldDB2BIGINT = -5;
		public const int fldDB2BINARY = -2;
		public const int fldDB2VARBINARY = -3;
		public const int fldDB2LONGVARBINARY = -4;
		public const int fldDB2DATE = 91;
		public const int fldDB2TIME = 92;
		public const int fldDB2TIMESTAMP = 93;
		public const int fldDB2MONEY = -100;
		public const int fldDB2BLOB = -98;
		public const int fldDB2CLOB = -99;		
		public const int fldDB2DBCLOB = -350;
		public const int fldDB2GRAPHIC = -95;
		public const int fldDB2VARGRAPHIC = -96;
		public const int fldDB2LONGVARGRAPHIC = -97;		
	}

	}
