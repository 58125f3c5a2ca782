/*
 * Builds a list of ProgIDs for classes registered under the CATID_MIDASAppServer category. A class
 * can be dropped when RegCheck names a registry value that does not read "1".
 * GetMIDASAppServerList first asks the COM component category manager for the classes in that
 * category. If the manager cannot be created, it walks the subkeys of HKEY_CLASSES_ROOT\CLSID
 * instead. The static constructor makes the listed units' type initializers run before
 * StaticConstruction, so their setup is done before this unit's code runs.
 */
namespace Elrevia.Vcl.MConnect
{
    using System;

    public class Unit
    {
        /// <summary>
        /// These GUID strings are parsed with new System.Guid on every call. The category ID
        /// carries braces; System.Guid accepts both forms, and the fallback branch splices the
        /// braced text into a registry path with Format.
        /// </summary>
        private const string CLSID_StdComponentCategoryMgr = "0002E005-0000-0000-C000-000000000046";
        private const string IID_ICatInformation = "0002E013-0000-0000-C000-000000000046";
        private const string CATID_MIDASAppServer = "{13E85B3C-9508-11D2-AB63-00C04FA35CFA}";
        private const int CLSCTX_INPROC_SERVER = 1;
        private const uint HKEY_CLASSES_ROOT = 0x80000000;

        /// <summary>
        /// RunClassConstructor runs each dependency's type initializer at most once, in the order
        /// listed. A unit that is already initialised is not run again, and every unit above is set
        /// up before StaticConstruction is called.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComObj.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Midas.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Provider.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Registry.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidConst.Unit).TypeHandle);
            StaticConstruction();
        }

        public static void GetMIDASAppServerList(Elrevia.Vcl.Classes.TStringList List, [System.Runtime.InteropServices.In] string RegCheck)
        {
            // Cleared first so the caller gets only this call's results. If neither the category
            // manager nor the CLSID key can be opened, the list comes back empty.
            List.Clear();
            object CatInfoObject;
            // Creates the manager in-process only. The returned HRESULT decides which branch runs
            // below, and CatInfo is used only inside the success branch.
            int ResultCode = Elrevia.Vcl.ActiveX.Unit.CoCreateInstance(new System.Guid(CLSID_StdComponentCategoryMgr), null, CLSCTX_INPROC_SERVER, new System.Guid(IID_ICatInformation), out CatInfoObject);
            Elrevia.Vcl.ActiveX.ICatInformation CatInfo = CatInfoObject as Elrevia.Vcl.ActiveX.ICatInformation;
            // Null and the empty string both turn off the per-class registry filter.
            bool HasRegCheck = RegCheck != null && RegCheck != "";
            if (Elrevia.Vcl.Windows.Unit.Succeeded(ResultCode))
            {
                System.Guid[] CategoryIDs = new System.Guid[1];
                CategoryIDs[0] = new System.Guid(CATID_MIDASAppServer);
                Elrevia.Vcl.ActiveX.IEnumGUID EnumGUID;
                // Passes one implemented category and zero required categories (a null array), so
                // classes match on CATID_MIDASAppServer alone.
                CatInfo.EnumClassesOfCategories(1, CategoryIDs, 0, System.IntPtr.Zero, out EnumGUID);
                System.Guid ClassID;
                uint Fetched;
                // Next returns 0 only while it delivers a GUID; any other code, including the
                // end-of-sequence result, ends the loop.
                while (EnumGUID.Next(1, out ClassID, out Fetched) == 0)
                {
                    if (HasRegCheck)
                    {
                        string KeyName = "CLSID\\" + ClassID.ToString() + "\\";
                        // Example: with RegCheck "Flag", a class is kept only when the value Flag
                        // under its key reads exactly "1". A value of "0", "true" or any other
                        // string skips it.
                        if (Elrevia.Vcl.ComObj.Unit.GetRegStringValue(KeyName, RegCheck, HKEY_CLASSES_ROOT) != "1")
                        {
                            continue;
                        }
                    }
                    List.Add(Elrevia.Vcl.ComObj.Unit.ClassIDToProgID(ClassID));
                }
            }
            else
            {
                uint CLSIDKey = 0;
                // RegOpenKey returns 0 on success; if it fails, the fallback adds nothing.
                if (Elrevia.Vcl.Windows.Unit.RegOpenKey(HKEY_CLASSES_ROOT, "CLSID", ref CLSIDKey) == 0)
                {
                    try
                    {
                        int Index = 0;
                        int Size = 0;
                        System.Text.StringBuilder Value = new System.Text.StringBuilder(256);
                        System.Text.StringBuilder Buffer = new System.Text.StringBuilder(256);
                        // Enumerates subkeys by index until RegEnumKey returns nonzero. Buffer's
                        // capacity of 256 is passed as its size, and the same buffer is reused for
                        // each subkey name.
                        while (Elrevia.Vcl.Windows.Unit.RegEnumKey(CLSIDKey, (uint)Index, Buffer, (uint)Buffer.Capacity) == 0)
                        {
                            // Example: subkey "{A}" gives "{A}\Implemented Categories\" followed
                            // by the category ID, and this path is queried relative to the open
                            // CLSID key.
                            string KeyName = Elrevia.Vcl.SysUtils.Unit.Format("%s\\Implemented Categories\\%s", new object[] { Buffer.ToString(), CATID_MIDASAppServer });
                            if (Elrevia.Vcl.Windows.Unit.RegQueryValue(CLSIDKey, KeyName, (System.Text.StringBuilder)null, ref Size) == 0 && HasRegCheck)
                            {
                                // Size is passed by ref and the previous query can change it, so
                                // it is set back to the Value buffer's capacity before reading.
                                Size = 256;
                                if (Elrevia.Vcl.Windows.Unit.RegQueryValueEx(CLSIDKey, RegCheck, System.IntPtr.Zero, System.IntPtr.Zero, Value, ref Size) == 0)
                                    KeyName = Value.ToString();
                                else
                                    KeyName = "";
                                if (Elrevia.Vcl.ComObj.Unit.GetRegStringValue(KeyName, RegCheck, HKEY_CLASSES_ROOT) != "1")
                                {
                                    // Index must advance on this skip path as well as after Add;
                                    // otherwise RegEnumKey would keep returning the same subkey.
                                    Index++;
                                    continue;
                                }
                            }
                            // StringToGUID parses the subkey name. If it throws, the finally block
                            // below still closes the key.
                            List.Add(Elrevia.Vcl.ComObj.Unit.ClassIDToProgID(Elrevia.Vcl.SysUtils.Unit.StringToGUID(Buffer.ToString())));
                            Index++;
                        }
                    }
                    finally
                    {
                        Elrevia.Vcl.Windows.Unit.RegCloseKey(CLSIDKey);
                    }
                }
            }
        }

        /// <summary>
        /// Empty hook, called last by the static constructor after all dependency units are
        /// initialised.
        /// </summary>
        public static void StaticConstruction()
        {
        }
    }
}
