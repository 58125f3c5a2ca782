// Stand-in for the Windows unit's calls that the non-visual data units make. Handles are small integers in one
// table: native libraries go to the system loader (dlopen) with the DLL's name mapped to the shared library
// that serves it; events, mutexes, critical sections and file mappings live in this process (named ones are
// shared by name inside it); registry keys are Mono's registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Windows
{
    /// <summary>Marks an integer that holds a COM result code.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HRESULTAttribute : Attribute { }

    /// <summary>Marks an integer that holds a module (library) handle.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HMODULEAttribute : Attribute { }

    /// <summary>Marks an integer that holds a window handle.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class HWNDAttribute : Attribute { }

    /// <summary>A critical section: the lock object that InitializeCriticalSection gives it.</summary>
    public struct _RTL_CRITICAL_SECTION
    {
        public object LockObject;
    }

    public partial class Unit
    {
        public const int S_OK = 0, S_FALSE = 1;
        public const uint HKEY_CLASSES_ROOT = 0x80000000, HKEY_CURRENT_USER = 0x80000001, HKEY_LOCAL_MACHINE = 0x80000002;
        public const uint WAIT_OBJECT_0 = 0, WAIT_TIMEOUT = 258, INFINITE = uint.MaxValue;
        const int ERROR_FILE_NOT_FOUND = 2, ERROR_INVALID_HANDLE = 6, ERROR_MOD_NOT_FOUND = 126, ERROR_PROC_NOT_FOUND = 127,
            ERROR_ALREADY_EXISTS = 183, ERROR_NO_MORE_ITEMS = 259;

        public static bool Succeeded(int Status) => Status >= 0;
        public static bool Failed(int Status) => Status < 0;

        [ThreadStatic] static int lastError;
        public static uint GetLastError() => (uint)lastError;

        public static uint GetTickCount() => (uint)Environment.TickCount;

        // One table for every kind of handle; 0 is never a handle.
        static readonly Dictionary<int, object> handles = new Dictionary<int, object>();
        static readonly Dictionary<string, object> named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        static int nextHandle = 0x100;

        static int AddHandle(object value)
        {
            lock (handles) { int h = nextHandle++; handles[h] = value; return h; }
        }

        static T Get<T>(int handle) where T : class
        {
            lock (handles) return handles.TryGetValue(handle, out object value) ? value as T : null;
        }

        public static bool CloseHandle(int hObject)
        {
            lock (handles)
            {
                // This only drops the table entry: no wait handle is disposed, no mapping memory
                // is freed, and a named object stays in the name table, so later calls with that
                // name still find it; Windows destroys an object once its last handle is closed.
                if (!handles.Remove(hObject)) { lastError = ERROR_INVALID_HANDLE; return false; }
                return true;
            }
        }

        // Native libraries.
        [DllImport("libdl.so.2")] static extern IntPtr dlopen(string file, int mode);
        [DllImport("libdl.so.2")] static extern IntPtr dlsym(IntPtr handle, string name);
        [DllImport("libdl.so.2")] static extern int dlclose(IntPtr handle);

        /// <summary>The shared libraries that serve a Windows DLL's name, the likeliest first.</summary>
        static IEnumerable<string> LibraryNames(string name)
        {
            string file = Path.GetFileName(name.Replace('\\', '/'));
            string stem = Path.GetFileNameWithoutExtension(file);
            if (stem.Equals("gds32", StringComparison.OrdinalIgnoreCase) || stem.Equals("fbclient", StringComparison.OrdinalIgnoreCase))
                yield return "libfbclient.so.2";
            foreach (string dir in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(name.Replace('\\', '/')) })
                if (!string.IsNullOrEmpty(dir)) yield return Path.Combine(dir, "lib" + stem + ".so");
            yield return "lib" + stem + ".so";
            yield return file;
        }

        public static int LoadLibrary(string lpLibFileName)
        {
            if (string.IsNullOrEmpty(lpLibFileName)) { lastError = ERROR_MOD_NOT_FOUND; return 0; }
            foreach (string candidate in LibraryNames(lpLibFileName))
            {
                IntPtr lib = dlopen(candidate, 2 /* RTLD_NOW */);
                // Each successful call adds a new handle, even for a library already loaded,
                // whereas Windows' LoadLibrary gives back the same module handle and counts the
                // load.
                if (lib != IntPtr.Zero) return AddHandle(new NativeLibrary(lib));
            }
            lastError = ERROR_MOD_NOT_FOUND;
            return 0;
        }

        public static IntPtr GetProcAddress(int hModule, string lpProcName)
        {
            NativeLibrary lib = Get<NativeLibrary>(hModule);
            IntPtr proc = lib == null ? IntPtr.Zero : dlsym(lib.Handle, lpProcName);
            if (proc == IntPtr.Zero) lastError = lib == null ? ERROR_INVALID_HANDLE : ERROR_PROC_NOT_FOUND;
            return proc;
        }

        public static bool FreeLibrary(int hLibModule)
        {
            NativeLibrary lib = Get<NativeLibrary>(hLibModule);
            if (lib == null || !CloseHandle(hLibModule)) return false;
            return dlclose(lib.Handle) == 0;
        }

        /// <summary>The file of the program's module (HInstance, or 0: a part's assembly is loaded into it, not a module of its own); lpFilename gets it, cut to nSize; its length.</summary>
        public static uint GetModuleFileName(uint hModule, StringBuilder lpFilename, uint nSize)
        {
            if (hModule != 0 && hModule != WinUtils.Unit.HInstance()) { lastError = ERROR_INVALID_HANDLE; return 0; }
            string file = System.Reflection.Assembly.GetEntryAssembly()?.Location ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
            if (file.Length > nSize) file = file.Substring(0, (int)nSize);
            lpFilename.Length = 0;
            lpFilename.Append(file);
            return (uint)file.Length;
        }

        sealed class NativeLibrary
        {
            public readonly IntPtr Handle;
            public NativeLibrary(IntPtr handle) { Handle = handle; }
        }

        // Events and mutexes, named ones shared inside this process.
        static int CreateNamed(string name, Func<WaitHandle> create)
        {
            lock (named)
            {
                lastError = 0;
                if (string.IsNullOrEmpty(name)) return AddHandle(create());
                // An existing name is reused whatever kind of object it holds, so CreateMutex can
                // hand back an event; Windows fails such a call with ERROR_INVALID_HANDLE.
                if (named.TryGetValue(name, out object existing)) lastError = ERROR_ALREADY_EXISTS;
                else named[name] = existing = create();
                return AddHandle(existing);
            }
        }

        static int OpenNamed<T>(string name) where T : class
        {
            lock (named)
            {
                if (name != null && named.TryGetValue(name, out object existing) && existing is T) return AddHandle(existing);
                lastError = ERROR_FILE_NOT_FOUND;
                return 0;
            }
        }

        public static int CreateEvent(IntPtr lpEventAttributes, LongBool bManualReset, LongBool bInitialState, string lpName) =>
            CreateNamed(lpName, () => new EventWaitHandle(bInitialState, bManualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset));
        public static int OpenEvent(uint dwDesiredAccess, LongBool bInheritHandle, string lpName) => OpenNamed<EventWaitHandle>(lpName);
        /// <summary>
        /// A handle that is not an event gives false without setting the last error, where Windows
        /// sets ERROR_INVALID_HANDLE.
        /// </summary>
        public static bool SetEvent(int hEvent) => Get<EventWaitHandle>(hEvent)?.Set() ?? false;
        public static bool ResetEvent(int hEvent) => Get<EventWaitHandle>(hEvent)?.Reset() ?? false;

        public static int CreateMutex(IntPtr lpMutexAttributes, LongBool bInitialOwner, string lpName) =>
            CreateNamed(lpName, () => new Mutex(bInitialOwner));
        public static int OpenMutex(uint dwDesiredAccess, LongBool bInheritHandle, string lpName) => OpenNamed<Mutex>(lpName);
        public static bool ReleaseMutex(int hMutex)
        {
            Mutex mutex = Get<Mutex>(hMutex);
            if (mutex == null) return false;
            try { mutex.ReleaseMutex(); return true; } catch (ApplicationException) { return false; }
        }

        /// <summary>WAIT_OBJECT_0 once the object is signalled, WAIT_TIMEOUT after dwMilliseconds (INFINITE waits on).</summary>
        public static uint WaitForSingleObject(int hHandle, uint dwMilliseconds)
        {
            WaitHandle wait = Get<WaitHandle>(hHandle);
            if (wait == null) { lastError = ERROR_INVALID_HANDLE; return uint.MaxValue; }
            try { return wait.WaitOne(dwMilliseconds == INFINITE ? Timeout.Infinite : (int)dwMilliseconds) ? WAIT_OBJECT_0 : WAIT_TIMEOUT; }
            catch (AbandonedMutexException) { return 0x80; }
        }

        // Critical sections.
        public static void InitializeCriticalSection(out _RTL_CRITICAL_SECTION lpCriticalSection) => lpCriticalSection.LockObject = new object();
        public static void EnterCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection) => Monitor.Enter(lpCriticalSection.LockObject);
        public static void LeaveCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection) => Monitor.Exit(lpCriticalSection.LockObject);
        public static void DeleteCriticalSection(ref _RTL_CRITICAL_SECTION lpCriticalSection) => lpCriticalSection.LockObject = null;

        // File mappings backed by the page file: a block of unmanaged memory, shared by name inside this process.
        sealed class FileMapping
        {
            public IntPtr Memory;
            public int Size;
        }
        static readonly Dictionary<IntPtr, FileMapping> views = new Dictionary<IntPtr, FileMapping>();

        public static int CreateFileMapping(int hFile, IntPtr lpFileMappingAttributes, uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName)
        {
            lock (named)
            {
                lastError = 0;
                if (lpName != null && named.TryGetValue(lpName, out object existing))
                {
                    lastError = ERROR_ALREADY_EXISTS;
                    return AddHandle(existing);
                }
                // hFile, flProtect and dwMaximumSizeHigh are ignored, so even a real file handle
                // gets zeroed memory instead of the file's contents, unlike Windows, which maps
                // the given file.
                var mapping = new FileMapping { Size = (int)dwMaximumSizeLow };
                mapping.Memory = Marshal.AllocHGlobal(mapping.Size);
                for (int i = 0; i < mapping.Size; i++) Marshal.WriteByte(mapping.Memory, i, 0);
                if (lpName != null) named[lpName] = mapping;
                return AddHandle(mapping);
            }
        }

        public static int OpenFileMapping(uint dwDesiredAccess, LongBool bInheritHandle, string lpName) => OpenNamed<FileMapping>(lpName);

        public static IntPtr MapViewOfFile(int hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap)
        {
            FileMapping mapping = Get<FileMapping>(hFileMappingObject);
            if (mapping == null) { lastError = ERROR_INVALID_HANDLE; return IntPtr.Zero; }
            // dwFileOffsetHigh and dwNumberOfBytesToMap are ignored, and the offset is neither
            // checked against the mapping's size nor required to fall on the allocation
            // granularity as Windows requires.
            IntPtr view = mapping.Memory + (int)dwFileOffsetLow;
            lock (views) views[view] = mapping;
            return view;
        }

        public static bool UnmapViewOfFile(IntPtr lpBaseAddress)
        {
            lock (views) return views.Remove(lpBaseAddress);
        }

        // OEM and ANSI code pages: both are the runtime's ANSI encoding here.
        public static bool OemToCharA(string lpszSrc, StringBuilder lpszDst)
        {
            lpszDst.Length = 0;
            lpszDst.Append(lpszSrc);
            return true;
        }
        public static bool CharToOemA(string lpszSrc, StringBuilder lpszDst) => OemToCharA(lpszSrc, lpszDst);

        // Registry keys: the predefined roots and the keys opened under them.
        internal static RegistryKey RegKey(uint hKey)
        {
            switch (hKey)
            {
                case HKEY_CLASSES_ROOT: return Microsoft.Win32.Registry.ClassesRoot;
                case HKEY_CURRENT_USER: return Microsoft.Win32.Registry.CurrentUser;
                case HKEY_LOCAL_MACHINE: return Microsoft.Win32.Registry.LocalMachine;
                default: return Get<RegistryKey>((int)hKey);
            }
        }

        public static int RegOpenKey(uint hKey, string lpSubKey, ref uint phkResult)
        {
            RegistryKey key = RegKey(hKey)?.OpenSubKey(lpSubKey ?? "", true);
            if (key == null) return ERROR_FILE_NOT_FOUND;
            phkResult = (uint)AddHandle(key);
            return 0;
        }

        public static int RegCloseKey(uint hKey)
        {
            RegistryKey key = Get<RegistryKey>((int)hKey);
            if (key == null) return ERROR_INVALID_HANDLE;
            CloseHandle((int)hKey);
            key.Close();
            return 0;
        }

        /// <summary>The default value of lpSubKey into lpValue (when given); lpcbValue gets its size in bytes with the terminator.</summary>
        public static int RegQueryValue(uint hKey, string lpSubKey, StringBuilder lpValue, ref int lpcbValue)
        {
            RegistryKey root = RegKey(hKey);
            using (RegistryKey key = string.IsNullOrEmpty(lpSubKey) ? null : root?.OpenSubKey(lpSubKey))
            {
                RegistryKey source = key ?? (string.IsNullOrEmpty(lpSubKey) ? root : null);
                if (source == null) return ERROR_FILE_NOT_FOUND;
                string value = source.GetValue("") as string ?? "";
                if (lpValue != null) { lpValue.Length = 0; lpValue.Append(value); }
                lpcbValue = value.Length + 1;
                return 0;
            }
        }

        public static int RegQueryValueEx(uint hKey, string lpValueName, IntPtr lpReserved, IntPtr lpType, StringBuilder lpData, ref int lpcbData)
        {
            // lpType is never written and a value of any type comes back as text, where Windows'
            // RegQueryValueEx reports the type and gives the raw data.
            object value = RegKey(hKey)?.GetValue(lpValueName ?? "");
            if (value == null) return ERROR_FILE_NOT_FOUND;
            string text = Convert.ToString(value);
            if (lpData != null) { lpData.Length = 0; lpData.Append(text); }
            lpcbData = text.Length + 1;
            return 0;
        }

        public static int RegEnumKey(uint hKey, uint dwIndex, StringBuilder lpName, uint cchName)
        {
            string[] names = RegKey(hKey)?.GetSubKeyNames();
            if (names == null) return ERROR_INVALID_HANDLE;
            if (dwIndex >= names.Length) return ERROR_NO_MORE_ITEMS;
            // cchName is ignored: the whole name is written and ERROR_MORE_DATA is never returned,
            // unlike Windows.
            lpName.Length = 0;
            lpName.Append(names[dwIndex]);
            return 0;
        }

        public static int RegDeleteValue(uint hKey, string lpValueName)
        {
            RegistryKey key = RegKey(hKey);
            if (key?.GetValue(lpValueName) == null) return ERROR_FILE_NOT_FOUND;
            key.DeleteValue(lpValueName);
            return 0;
        }
    }
}
