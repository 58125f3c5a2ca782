/*
 * Holds process-wide OCL state: a flag, an optional log handler, a counter and the lexer and
 * parser tables. The static constructor first starts the units this code relies on and then calls
 * con, whose body is empty. GetLexTable and GetYaccTable build their table on the first call and
 * return that same instance on every later call, so all callers share one table of each kind.
 * BoldOCLLog sends a timestamped, numbered line to BoldOCLLogHandler, and does nothing while no
 * handler is assigned.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Data.Common;
using Elrevia.Delphi;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Ocl.ParserCore;

namespace Elrevia.Eco.Internal.BoldOcl {
	/// <summary>
	/// Translated from unit Elrevia.Eco.Internal.BoldOcl.pas
	/// </summary>
	public class Unit {
		public static bool BoldOCLAllowCapitalMembers = false;
		/// <summary>
		/// Null by default, so BoldOCLLog writes nothing until a handler is assigned here.
		/// </summary>
		public static Elrevia.Eco.Internal.BoldLogHandler.TBoldLogHandler BoldOCLLogHandler = null;
		/// <summary>
		/// Starts at -1; nothing in this class reads or changes it.
		/// </summary>
		internal static int currentIndex = -1;
		/// <summary>
		/// Both tables stay null until their getter is first called.
		/// </summary>
		internal static Elrevia.Eco.Ocl.ParserCore.SSLexTable lexTable = null;
		internal static Elrevia.Eco.Ocl.ParserCore.SSYaccTable yaccTable = null;
		/// <summary>
		/// BoldOCLLog prints this value in each line but does not increment it, so the number only
		/// changes when other code updates it.
		/// </summary>
		internal static int logCounter = 0;
		static Unit() {
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclClasses.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclSymbolImplementations.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodeMaker.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclEvaluator.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclTricks.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclPMTricks.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclSemantics.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclParserCoreBackend.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCoreConsts.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
			con();
		}
		/// <summary>
		/// On the first call lexTable is null, so a BoldOclLexTable is created and stored. Every
		/// later call skips the creation and returns the stored object, and setting lexTable back
		/// to null makes the next call build a new one.
		/// </summary>
		internal static Elrevia.Eco.Ocl.ParserCore.SSLexTable GetLexTable() {
			Elrevia.Eco.Ocl.ParserCore.SSLexTable result = default(Elrevia.Eco.Ocl.ParserCore.SSLexTable);
			if (lexTable == null)
				lexTable = new Elrevia.Eco.Ocl.ParserCore.BoldOclLexTable();
			result = lexTable;
			return result;
		}
		/// <summary>
		/// Works like GetLexTable: the first call creates a BoldOclYaccTable in yaccTable, and
		/// later calls return that same object.
		/// </summary>
		internal static Elrevia.Eco.Ocl.ParserCore.SSYaccTable GetYaccTable() {
			Elrevia.Eco.Ocl.ParserCore.SSYaccTable result = default(Elrevia.Eco.Ocl.ParserCore.SSYaccTable);
			if (yaccTable == null)
				yaccTable = new Elrevia.Eco.Ocl.ParserCore.BoldOclYaccTable();
			result = yaccTable;
			return result;
		}
		public static void BoldOCLLog([System.Runtime.InteropServices.In] string s) {
			// With no handler the message is not formatted at all, so a call costs only this null
			// check.
			if (BoldOCLLogHandler != null)
				BoldOCLLogHandler.Log(Elrevia.Eco.Internal.BoldUtils.Unit.LongLoggableTimeStamp() + ": " + Elrevia.Vcl.SysUtils.Unit.Format("OCL %4d - %s", new object[]{logCounter, Elrevia.Eco.Internal.BoldUtils.Unit.Trim(s)}));
		}
		public static void con() {
		}
	}
}
