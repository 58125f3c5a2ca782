using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using Elrevia.Eco.Internal.BoldRegionDefinitions;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.UmlRt;
using Keys = Elrevia.Eco.Internal.BORepresentationConst.Unit;

namespace Elrevia.Eco.Internal.BoldRegionDefinitionParser
{
	/// <summary>
	/// Reads a model's region definitions into TBoldRegionDefinitions, written from its caller (the type system
	/// holder: Parse, then Errors when it fails) and the parser's resource keys. Each definition names a region,
	/// its root class, and the members of the root object in it; a role followed by a region's name makes the
	/// objects reached through that role bring that region of theirs in as a subregion:
	/// <code>
	///   definitions := { RegionName ':' ClassName '(' [ item { ',' item } ] ')' ';' }
	///   item        := MemberName [ '.' RegionName ]
	/// </code>
	/// A syntax error ends the parse; semantic errors (an unknown class or member, a subregion through a member that
	/// is no role, a region defined twice for a class, a subregion that is defined nowhere) are all collected.
	/// </summary>
	public class TBoldRegionParser
	{
		static TBoldRegionParser() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		readonly TBoldRegionDefinitions fDefinitions;
		readonly IEcoTypeSystem fTypeSystem;
		readonly StringCollection fErrors = new StringCollection();
		readonly List<KeyValuePair<TBoldSubregionReference, int>> fReferences = new List<KeyValuePair<TBoldSubregionReference, int>>();
		string fText;
		int fPosition;
		string fToken;
		int fTokenPosition;

		public TBoldRegionParser(TBoldRegionDefinitions RegionDefinitions, IEcoTypeSystem TypeSystem)
		{
			fDefinitions = RegionDefinitions;
			fTypeSystem = TypeSystem;
		}

		/// <summary>The errors of the last parse, each with its position in the text.</summary>
		public StringCollection Errors => fErrors;

		/// <summary>Adds the definitions of the text; false when it holds errors.</summary>
		public bool Parse(string Definitions)
		{
			fErrors.Clear();
			fReferences.Clear();
			fText = Definitions ?? "";
			fPosition = 0;
			try
			{
				NextToken();
				while (fToken != null)
					ParseDefinition();
				foreach (KeyValuePair<TBoldSubregionReference, int> reference in fReferences)
					if (reference.Key.SubregionCoreDefinition.ConcreteDefinitions.Count == 0)
						Error(TBoldRegionParserErrorType.petSemantics, reference.Value, Keys.sParseUndefinedReference, reference.Key.SubregionCoreDefinition.Name);
			}
			catch (EBoldLockExpressionSyntaxError)
			{
				// The error is in Errors already.
			}
			return fErrors.Count == 0;
		}

		void ParseDefinition()
		{
			int regionPosition = fTokenPosition;
			string regionName = ReadName(TBoldRegionDefinitionSymbolType.stRegionName);
			Expect(":");
			int classPosition = fTokenPosition;
			string className = ReadName(TBoldRegionDefinitionSymbolType.stClassName);
			TBoldClassTypeInfo rootClass = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(fTypeSystem.GetClassifierByName(className)) as TBoldClassTypeInfo;
			TBoldConcreteRegionDefinition definition = null;
			if (rootClass == null)
				Error(TBoldRegionParserErrorType.petSemantics, classPosition, Keys.sParseUnknownClassName, className);
			else
			{
				TBoldRegionCoreDefinition core = fDefinitions.EnsureCoreDefinition(regionName);
				foreach (TBoldConcreteRegionDefinition d in core.ConcreteDefinitions)
					if (d.RootClass == rootClass)
						Error(TBoldRegionParserErrorType.petSemantics, regionPosition, Keys.sParseMultipleDefinitions, regionName, className);
				definition = new TBoldConcreteRegionDefinition(core, rootClass);
			}
			Expect("(");
			if (fToken != ")")
			{
				ParseItem(definition, className);
				while (fToken == ",")
				{
					NextToken();
					ParseItem(definition, className);
				}
			}
			Expect(")");
			Expect(";");
		}

		void ParseItem(TBoldConcreteRegionDefinition Definition, string ClassName)
		{
			int memberPosition = fTokenPosition;
			string memberName = ReadName(TBoldRegionDefinitionSymbolType.stMemberName);
			TBoldMemberRTInfo member = Definition?.RootClass.get_MemberRTInfoByExpressionName(memberName);
			if (Definition != null && member == null)
				Error(TBoldRegionParserErrorType.petSemantics, memberPosition, Keys.sParseXNotaMemberOfY, memberName, ClassName);
			if (fToken != ".")
			{
				if (member != null)
					Definition.AddMember(member);
				return;
			}
			NextToken();
			int regionPosition = fTokenPosition;
			string regionName = ReadName(TBoldRegionDefinitionSymbolType.stRegionName);
			if (member != null && !member.IsRole)
				Error(TBoldRegionParserErrorType.petSemantics, memberPosition, Keys.sParseMemberNotARole, memberName, ClassName);
			else if (member != null)
				fReferences.Add(new KeyValuePair<TBoldSubregionReference, int>(
					Definition.AddSubregionReference((TBoldRoleRTInfo)member, fDefinitions.EnsureCoreDefinition(regionName)), regionPosition));
		}

		string ReadName(TBoldRegionDefinitionSymbolType SymbolType)
		{
			string name = fToken;
			if (name == null || !(char.IsLetter(name[0]) || name[0] == '_'))
			{
				string key = SymbolType == TBoldRegionDefinitionSymbolType.stClassName ? Keys.sParseClasNameExpected
					: SymbolType == TBoldRegionDefinitionSymbolType.stMemberName ? Keys.sParseMemberNameExpected : Keys.sParseRegionNameExpected;
				Error(TBoldRegionParserErrorType.petSyntax, fTokenPosition, key, name ?? "");
			}
			NextToken();
			return name;
		}

		void Expect(string Token)
		{
			if (fToken != Token)
				Error(TBoldRegionParserErrorType.petSyntax, fTokenPosition, Keys.sParseWrongToken, Token, fToken ?? "");
			NextToken();
		}

		/// <summary>Reads the next name or sign; null at the end of the text.</summary>
		void NextToken()
		{
			while (fPosition < fText.Length && char.IsWhiteSpace(fText[fPosition]))
				fPosition++;
			fTokenPosition = fPosition;
			if (fPosition >= fText.Length)
			{
				fToken = null;
				return;
			}
			if (char.IsLetterOrDigit(fText[fPosition]) || fText[fPosition] == '_')
				while (fPosition < fText.Length && (char.IsLetterOrDigit(fText[fPosition]) || fText[fPosition] == '_'))
					fPosition++;
			else
				fPosition++;
			fToken = fText.Substring(fTokenPosition, fPosition - fTokenPosition);
		}

		/// <summary>Records an error at the position; a syntax error ends the parse.</summary>
		void Error(TBoldRegionParserErrorType ErrorType, int Position, string Key, params object[] Args)
		{
			string message = Key + " (" + string.Join(", ", Array.ConvertAll(Args, a => Convert.ToString(a))) + ")";
			fErrors.Add(Keys.sParseErrorMessage + " (" + Position + ", " + message + ")");
			if (ErrorType == TBoldRegionParserErrorType.petSyntax)
				throw new EBoldLockExpressionSyntaxError(message);
		}
	}
}
