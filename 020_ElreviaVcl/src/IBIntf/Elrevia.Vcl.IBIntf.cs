/*
 * Holds the single shared IGDSLibrary object and decides how it is created. GetGDSLibrary builds
 * it lazily on the first call, using the factory stored by RegisterGDSLibraryFactory when there is
 * one and a TDynamicLibrary otherwise. Every later call returns that cached instance. A factory
 * registered after the first call therefore has no effect until Finalization clears the cache. The
 * static constructor initializes the units this one depends on, hands Finalization to
 * __na72c6c8fc57917a5275fac75 and calls an empty InitializeModule.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IBInstallHeader;
using Elrevia.Vcl.IBExternals;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBXMLHeader;
using Elrevia.Vcl.IBXConst;

namespace Elrevia.Vcl.IBIntf
{
	public class Unit
	{
	internal static bool IsInitialized = false;
	internal static bool IsStarted = false;
	internal static Currency ClientVersion;
	internal static IGDSLibrary GdsLibrary;
	internal static TRegisterGDSLibrary LibraryFactory;
	/// <summary>
	/// Only stores the delegate; nothing is created until GetGDSLibrary next finds the cache empty,
	/// and passing null falls back to TDynamicLibrary.
	/// </summary>
	public static void RegisterGDSLibraryFactory(TRegisterGDSLibrary ARegisterGDSLibrary)
	{
		LibraryFactory = ARegisterGDSLibrary;
	}
	
	public static IGDSLibrary GetGDSLibrary()
	{
		if (GdsLibrary == null)
		{
			if (LibraryFactory != null)
				GdsLibrary = LibraryFactory();
			else
				GdsLibrary = new TDynamicLibrary();
		}

		return GdsLibrary;
	}

	public static void Finalization()
	{    
		try
		{
			GdsLibrary = null;
		}
		finally
		{
		}
		 
	}

	public static void InitializeModule()
	{
	}
	
	static Unit()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBHeader.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBInstallHeader.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBExternals.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXMLHeader.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
		Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(Finalization);
		InitializeModule();
	}
	}
}
