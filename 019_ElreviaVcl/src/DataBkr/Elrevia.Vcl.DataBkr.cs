/*
 * Writes and removes COM server settings as string values under HKEY_CLASSES_ROOT\CLSID\<ClassID>.
 * These settings cover object pooling, socket transport and web transport. Enabling a feature
 * writes its value through CreateRegKey. Disabling it deletes the value through
 * DeleteRegistryValue and leaves the CLSID key in place. The static constructor forces the
 * dependent units' static constructors to run first and then calls Initialize, which is empty.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.ComObj;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.DataBkr
{
  public class Unit
  {
    private const string CLSIDSection = "CLSID\\";
    /// <summary>
    /// This is the predefined Win32 handle value for HKEY_CLASSES_ROOT, passed to CreateRegKey and
    /// RegOpenKey.
    /// </summary>
    private const uint HKEY_CLASSES_ROOT = 0x80000000u;

    static Unit()
    {
      // RunClassConstructor makes each listed unit's static initialization finish before this
      // unit's own code runs. It runs each constructor at most once.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DSIntf.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Midas.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Provider.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComObj.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);
      Initialize();
    }

    /// <summary>
    /// Writes four values under the class's CLSID key. Max and Timeout are stored as decimal
    /// strings, so Max 10 becomes "10". Singleton is written as either "1" or "0", which replaces
    /// any earlier setting on re-registration.
    /// </summary>
    public static void RegisterPooled([In] string ClassID, int Max, int Timeout, [DefaultParameterValue(false)] bool Singleton)
    {
      Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Pooled", "1", HKEY_CLASSES_ROOT);
      Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "MaxObjects", Elrevia.Vcl.SysUtils.Unit.IntToStr(Max), HKEY_CLASSES_ROOT);
      Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Timeout", Elrevia.Vcl.SysUtils.Unit.IntToStr(Timeout), HKEY_CLASSES_ROOT);
      if (Singleton)
        Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Singleton", "1", HKEY_CLASSES_ROOT);
      else
        Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Singleton", "0", HKEY_CLASSES_ROOT);
    }


    internal static void DeleteRegistryValue([In] string KeyName, [In] string ValueName)
    {
      int cResult;
      uint Key = 0U;

      // A nonzero result means the key could not be opened. In that case nothing is deleted and no
      // handle needs closing.
      cResult = Elrevia.Vcl.Windows.Unit.RegOpenKey(HKEY_CLASSES_ROOT, KeyName, ref Key);
      if ((cResult == 0))
      {
        // The result of the delete is not checked, so a value that is already absent is ignored.
        Elrevia.Vcl.Windows.Unit.RegDeleteValue(Key, ValueName);
        Elrevia.Vcl.Windows.Unit.RegCloseKey(Key);
      }
    }


    /// <summary>
    /// Each value is deleted on its own, so a missing one does not stop the removal of the others.
    /// </summary>
    public static void UnregisterPooled([In] string ClassID)
    {
      DeleteRegistryValue(CLSIDSection + ClassID, "Pooled");
      DeleteRegistryValue(CLSIDSection + ClassID, "MaxObjects");
      DeleteRegistryValue(CLSIDSection + ClassID, "Timeout");
      DeleteRegistryValue(CLSIDSection + ClassID, "Singleton");
    }


    public static void EnableSocketTransport([In] string ClassID)
    {
      Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Sockets", "1", HKEY_CLASSES_ROOT);
    }


    public static void DisableSocketTransport([In] string ClassID)
    {
      DeleteRegistryValue(CLSIDSection + ClassID, "Sockets");
    }


    public static void EnableWebTransport([In] string ClassID)
    {
      Elrevia.Vcl.ComObj.Unit.CreateRegKey(CLSIDSection + ClassID, "Web", "1", HKEY_CLASSES_ROOT);
    }


    public static void DisableWebTransport([In] string ClassID)
    {
      DeleteRegistryValue(CLSIDSection + ClassID, "Web");
    }


    public static void Initialize()
    {
    }

  }
}
