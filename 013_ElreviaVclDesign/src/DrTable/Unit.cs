/*
 * Forces the static initialization of the system, Windows, SysUtils, Classes, BDE, Db and DBTables
 * units, in that order, and then runs an empty Initialization; the unit declares nothing else.
 */
namespace Elrevia.Vcl.Design.DrTable
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;

    public class Unit
    {
        /// <summary>
        /// RunClassConstructor only runs a static constructor that has not run yet, so a unit
        /// already initialized elsewhere is not set up twice.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDE.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}
