/*
 * Forces the static constructors of the system, classes, data and action-list units to run first,
 * then calls this unit's own initializer, which is empty here.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.ActnList;
using Classes = Elrevia.Vcl.Classes.Unit;
using TypInfo = Elrevia.Vcl.TypInfo.Unit;

namespace Elrevia.Vcl
{
	namespace DBActns
	{
		public class Unit
		{
			static Unit()
			{
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Delphi.System.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Classes.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.Db.Unit).TypeHandle);
				RuntimeHelpers.RunClassConstructor(typeof(global::Elrevia.Vcl.ActnList.Unit).TypeHandle);
				// InitUnit comes last so that any setup added to it sees every dependency already
				// initialized; RunClassConstructor has no effect on a type whose static
				// constructor has already run.
				InitUnit();
			}
			public static void InitUnit()
			{
			}
		}
	}
}
