/*
 * Registers three BDE components and two Midas components with the component palette, under
 * category names read from resources. The static constructor first forces the listed units' static
 * constructors to run, then calls Initialize. Register builds one class-reference array per
 * category and passes each pair to RegisterComponents.
 */
using System.Runtime.CompilerServices;

namespace Elrevia.Vcl.Design.CompatReg
{
	///<summary>
	/// Unit CompatReg
	///</summary>
	public class Unit
	{
		/// <summary>
		/// Runs each dependency's class constructor in the order listed before Initialize;
		/// RunClassConstructor does nothing for a constructor that has already run.
		/// </summary>
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TConnect.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit).TypeHandle);
			Initialize();
		}

		public static void Register()
		{
			string category;
			// The category name is a resource string located by the DsnDBCst unit type and a
			// qualified identifier.
			category = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srBDE");
			Elrevia.Delphi.System.ClassReference[] classes;
			classes = new Elrevia.Delphi.System.ClassReference[3];
			classes[0] = Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.DBTables.TStoredProc).TypeHandle);
			classes[1] = Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.DBTables.TUpdateSQL).TypeHandle);
			classes[2] = Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.DBTables.TNestedTable).TypeHandle);
			Elrevia.Vcl.Classes.Unit.RegisterComponents(category, classes);
			category = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:srMidas");
			classes = new Elrevia.Delphi.System.ClassReference[2];
			// Takes the reference stored in the TLocalConnection meta-class field instead of
			// looking it up from a type handle.
			classes[0] = Elrevia.Vcl.TConnect.TLocalConnection.MetaTLocalConnection.aa;
			classes[1] = Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.DBClient.TConnectionBroker).TypeHandle);
			Elrevia.Vcl.Classes.Unit.RegisterComponents(category, classes);
		}

		/// <summary>
		/// Has an empty body; the static constructor calls it last.
		/// </summary>
		public static void Initialize(){}
	}
}
