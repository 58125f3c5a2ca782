// Stand-in for the component library's Registry unit over Mono's registry (Microsoft.Win32.Registry): keys are
// opened under RootKey by a path with backslashes.
using System;
using Microsoft.Win32;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Registry
{
    public class Unit { }

    public class TRegistry : IDisposable
    {
        RegistryKey current;

        /// <summary>One of the Windows unit's HKEY_* roots; HKEY_CURRENT_USER by default.</summary>
        public uint RootKey = Windows.Unit.HKEY_CURRENT_USER;

        RegistryKey Root()
        {
            switch (RootKey)
            {
                case Windows.Unit.HKEY_CLASSES_ROOT: return Microsoft.Win32.Registry.ClassesRoot;
                case Windows.Unit.HKEY_LOCAL_MACHINE: return Microsoft.Win32.Registry.LocalMachine;
                default: return Microsoft.Win32.Registry.CurrentUser;
            }
        }

        bool Open(string Key, bool writable, bool CanCreate)
        {
            string path = (Key ?? "").Trim('\\');
            RegistryKey key = writable ? (CanCreate ? Root().CreateSubKey(path) : Root().OpenSubKey(path, true)) : Root().OpenSubKey(path, false);
            if (key == null) return false;
            CloseKey();
            current = key;
            return true;
        }

        public bool OpenKey(string Key, bool CanCreate) => Open(Key, true, CanCreate);
        public bool OpenKeyReadOnly(string Key) => Open(Key, false, false);
        public bool KeyExists(string Key) { using (RegistryKey k = Root().OpenSubKey((Key ?? "").Trim('\\'))) return k != null; }
        public bool ValueExists(string Name) => current?.GetValue(Name) != null;

        /// <summary>The value as text; "" when the value is missing.</summary>
        public string ReadString(string Name) => current?.GetValue(Name) is object v ? Convert.ToString(v) : "";
        public void WriteString(string Name, string Value) => current.SetValue(Name, Value ?? "");

        public void CloseKey()
        {
            current?.Close();
            current = null;
        }

        public void Dispose() => CloseKey();
        public void Free() => TObjectHelper.Free(this);
    }
}
