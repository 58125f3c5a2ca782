// Stand-in for the ComObj unit's calls that the data units make: the registry helpers over Mono's registry, and
// COM objects created in this process from the .NET class that carries the CLSID as its Guid. A server on
// another machine (DCOM) is not reached: asking for one raises EOleSysError.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Elrevia.Vcl.ComObj
{
    public class EOleSysError : Exception
    {
        public EOleSysError(string msg, int errorCode) : base(msg) { HResult = errorCode; }
    }

    public class Unit
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        /// <summary>Sets ValueName (the default value when empty) of Key under RootKey, creating the key.</summary>
        public static void CreateRegKey(string Key, string ValueName, string Value, uint RootKey = Windows.Unit.HKEY_CLASSES_ROOT)
        {
            using (RegistryKey key = Windows.Unit.RegKey(RootKey).CreateSubKey(Key))
                key.SetValue(ValueName ?? "", Value ?? "");
        }

        public static string GetRegStringValue(string KeyName, string ValueName, uint RootKey = Windows.Unit.HKEY_CLASSES_ROOT)
        {
            using (RegistryKey key = Windows.Unit.RegKey(RootKey).OpenSubKey(KeyName))
                return key?.GetValue(ValueName ?? "") is object v ? Convert.ToString(v) : "";
        }

        public static Guid ProgIDToClassID(string ProgID)
        {
            Guid clsid = Guid.Empty;
            IntPtr text = Marshal.StringToCoTaskMemUni(ProgID);
            try
            {
                int hr = ActiveX.Unit.CLSIDFromProgID(text, ref clsid);
                if (hr != 0) throw new EOleSysError("Invalid class string: " + ProgID, hr);
            }
            finally { Marshal.FreeCoTaskMem(text); }
            return clsid;
        }

        public static string ClassIDToProgID(Guid ClassID)
        {
            ActiveX.Unit.ProgIDFromCLSID(ClassID, out string progID);
            return progID ?? "";
        }

        /// <summary>An instance of the loaded .NET class whose Guid is ClassID.</summary>
        public static object CreateComObject(Guid ClassID)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type type in types)
                    if (type != null && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(GuidAttribute), false) && type.GUID == ClassID)
                        return Activator.CreateInstance(type);
            }
            throw new EOleSysError("Class not registered: " + ClassID.ToString("B").ToUpperInvariant(), REGDB_E_CLASSNOTREG);
        }

        /// <summary>On this machine (an empty name, "localhost" or its own name) as CreateComObject; another machine is not reached.</summary>
        public static object CreateRemoteComObject(string MachineName, Guid ClassID)
        {
            if (string.IsNullOrEmpty(MachineName) || string.Equals(MachineName, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(MachineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                return CreateComObject(ClassID);
            throw new EOleSysError("The RPC server is unavailable: " + MachineName, unchecked((int)0x800706BA));
        }
    }
}
