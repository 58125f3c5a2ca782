// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), design-patterns namespace: the
// pattern manager is implemented by the design-patterns plug-in (031's PatternManager), which the platform
// (048) publishes in PatternManagerAccess; this holds its interfaces, the pattern and its errors, and the
// holder only.
using System.Collections;

namespace Elrevia.Together.OpenAPI3.DesignPatterns
{
	/// <summary>A pattern: its properties ("$container", its parameters, "$out_errors") are set
	/// between Prepare and CanApply; Apply makes its elements.</summary>
	public interface IPattern
	{
		Hashtable GetProperties();
		bool Prepare();
		bool CanApply();
		bool Apply();
	}

	public interface IPatternManager
	{
		IPattern GetPattern(string UniquePatternID);
	}

	public class PatternManagerAccess
	{
		public static IPatternManager Manager { get; set; }
	}

	/// <summary>Where a pattern failed: loading it, preparing (compiling) it, or executing it. The
	/// other names are the same stages under their other versions' names.</summary>
	public enum PatternErrorStage
	{
		Load,
		Prepare,
		Execute,
		Evaluation = Load,
		Compilance = Prepare,
		Builder = Execute,
		STAGE_LOAD = Load,
		STAGE_PREPARE = Prepare,
		STAGE_EXECUTE = Execute,
	}

	public interface IPatternError
	{
		PatternErrorStage Stage { get; }
		string Message { get; }
		string Source { get; }
		string Detail { get; }
	}
}
