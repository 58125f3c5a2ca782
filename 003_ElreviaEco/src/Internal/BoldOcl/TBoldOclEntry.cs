using System.Collections.Generic;
using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.Internal.BoldOclError;
using Elrevia.Eco.Ocl.ParserCore;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOcl
{
	/// <summary>
	/// An expression as the evaluator keeps it: its text, its tree, the context it was analysed for and its self
	/// binding. An entry owned by the dictionary is reused by the next evaluation of the same text, unless another
	/// evaluation uses it at the time.
	/// </summary>
	public class TBoldOclEntry
	{
		public string OclString;
		public TBoldOclNode Ocl;
		public IClassifier Context;
		public IEcoTypeSystem Model;
		public TBoldOclVariableBinding SelfVar = new TBoldOclVariableBinding();
		public bool firstSemanticPass = true;
		public bool EvaluatedOnce;
		public bool OwnedByDictionary;
		public bool UsedByOtherEvaluation;

		public void ClearReferencedValues()
		{
			if (Ocl != null) Ocl.ClearReferencedValues();
			SelfVar.ClearReferencedValues();
		}

		public void Free() { }
	}

	/// <summary>The evaluator's cache of entries, by expression text.</summary>
	public class TBoldOClDictionary
	{
		internal readonly Dictionary<string, TBoldOclEntry> entries = new Dictionary<string, TBoldOclEntry>();

		public void Free() => entries.Clear();
	}

	public partial class TBoldOcl
	{
		/// <summary>
		/// Finds the entry of an expression in the dictionary, or parses the expression into a new one through the
		/// parser's actions. An entry that another evaluation is using is not shared: this call gets an entry of its
		/// own. A syntax error is raised with its position.
		/// </summary>
		internal void CreateMeta(string str, bool ReRaise, ref TBoldOclEntry Entry, IClassifier context)
		{
			if (this.dictionary.entries.TryGetValue(str, out TBoldOclEntry cached) && !cached.UsedByOtherEvaluation)
			{
				Entry = cached;
				Entry.UsedByOtherEvaluation = true;
				return;
			}
			var entry = new TBoldOclEntry();
			entry.OclString = str;
			var parser = new SSYacc(Unit.GetLexTable(), Unit.GetYaccTable(), new BoldOclParserCoreBackend.TBoldOclParserCoreBackend(), str);
			try
			{
				entry.Ocl = parser.Parse().Node as TBoldOclNode;
			}
			catch (SSSyntaxError e)
			{
				throw new EBoldOCLAbort(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BoldOclConst.Unit), BoldOclConst.Unit.sOclSyntaxError), new object[] { e.Offset, str });
			}
			if (cached == null)
			{
				entry.OwnedByDictionary = true;
				entry.UsedByOtherEvaluation = true;
				this.dictionary.entries[str] = entry;
			}
			Entry = entry;
		}
	}
}
