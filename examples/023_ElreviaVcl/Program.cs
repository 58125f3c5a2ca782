// Example of 023: reads one job a line from the file given on the command line and runs it through the
// part's own classes: "sql <text>" parses the parameters of a statement (TParams.ParseSQL), "table <select>"
// names its table (DBCommon), "bcd <a> <+|-|*|/> <b>" does BCD arithmetic (FMTBcd), "timestamp <text>"
// reads a SQL time stamp and prints it back (SqlTimSt).
using System;
using System.IO;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SqlTimSt;
using BcdUnit = Elrevia.Vcl.FMTBcd.Unit;
using DBCommonUnit = Elrevia.Vcl.DBCommon.Unit;
using TimeStampUnit = Elrevia.Vcl.SqlTimSt.Unit;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1) {
			Console.WriteLine("usage: Elrevia.Vcl.Db.Example.exe <jobs file>");
			return 1;
		}
		foreach (string line in File.ReadAllLines(args[0])) {
			int space = line.IndexOf(' ');
			if (space < 0)
				continue;
			string job = line.Substring(0, space), text = line.Substring(space + 1);
			try {
				Console.WriteLine("{0} {1} => {2}", job, text, Run(job, text));
			}
			catch (Exception e) {
				Console.WriteLine("{0} {1} => {2}: {3}", job, text, e.GetType().Name, e.Message);
			}
		}
		return 0;
	}

	static string Run(string job, string text)
	{
		switch (job) {
			case "sql": {
				var ps = new TParams();
				string sql = ps.ParseSQL(text, true);
				var names = new string[ps.Count];
				for (int i = 0; i < ps.Count; i++)
					names[i] = ps[i].Name;
				return sql + " [" + string.Join(", ", names) + "]";
			}
			case "table":
				return DBCommonUnit.GetTableNameFromSQL(text);
			case "bcd": {
				string[] parts = text.Split(' ');
				TBcd a = BcdUnit.StrToBcd(parts[0]), b = BcdUnit.StrToBcd(parts[2]), r = BcdUnit.NullBcd();
				switch (parts[1]) {
					case "+": BcdUnit.BcdAdd(a, b, ref r); break;
					case "-": BcdUnit.BcdSubtract(a, b, ref r); break;
					case "*": BcdUnit.BcdMultiply(a, b, ref r); break;
					default: BcdUnit.BcdDivide(a, b, ref r); break;
				}
				return BcdUnit.BcdToStr(r);
			}
			case "timestamp": {
				TSQLTimeStamp ts = TimeStampUnit.StrToSQLTimeStamp(text);
				return TimeStampUnit.SQLTimeStampToStr("yyyy-mm-dd hh:nn:ss", ts);
			}
		}
		return "unknown job";
	}
}
