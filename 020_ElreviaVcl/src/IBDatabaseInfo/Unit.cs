/*
 * Forces the class constructors of the database-info unit's dependencies, in a fixed order, the
 * first time this class is touched, and then calls Initialize. Initialize has no body, so the
 * ordering of that startup chain is the only work this unit does.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.IBDatabaseInfo
{
    /// <summary>
    /// Class containing Unit-level members from IBDatabaseInfo
    /// </summary>
    public class Unit
    {

        /// <summary>
        /// Package Initialization method
        /// </summary>
        static Unit()
        {
            // The order here sets the order in which the dependency units' static state is built.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBHeader.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBExternals.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IB.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBDatabase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBErrorCodes.Unit).TypeHandle);
            Initialize();
        }

        public static void Initialize()
        {
        }
    } // Unit
}
