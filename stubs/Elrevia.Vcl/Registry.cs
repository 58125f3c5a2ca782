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

        public bool OpenKeyReadOnly(string Key)
        {
            RegistryKey key = Windows.Unit.RegKey(RootKey).OpenSubKey((Key ?? "").Trim('\\'), false);
            if (key == null) return false;
            CloseKey();
            current = key;
            return true;
        }

        /// <summary>The value as text; "" when the value is missing.</summary>
        public string ReadString(string Name) => current?.GetValue(Name) is object v ? Convert.ToString(v) : "";

        public void CloseKey()
        {
            current?.Close();
            current = null;
        }

        public void Dispose() => CloseKey();
        public void Free() => TObjectHelper.Free(this);
    }
}
