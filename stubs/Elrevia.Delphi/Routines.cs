// Stand-in for the Delphi runtime's System unit, the part that the data units call beside the string routines:
// the Win32 boolean types, the message-handler marker, exit procedures, the main thread, random numbers and the
// class reference of a type handle.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

namespace Elrevia.Delphi.System
{
    /// <summary>A 4-byte Win32 BOOL: zero is false, any other value true.</summary>
    public struct LongBool
    {
        public int Value;
        public static readonly LongBool False = new LongBool(0), True = new LongBool(-1);
        public LongBool(int value) { Value = value; }
        public static explicit operator LongBool(int value) => new LongBool(value);
        public static implicit operator bool(LongBool value) => value.Value != 0;
        public static explicit operator int(LongBool value) => value.Value;
        public static implicit operator LongBool(bool value) => new LongBool(value ? -1 : 0);
    }

    /// <summary>A 2-byte boolean as native records hold it: zero is false, any other value true.</summary>
    public struct WordBool
    {
        public short Value;
        public WordBool(short value) { Value = value; }
        public static explicit operator WordBool(int value) => new WordBool((short)value);
        public static implicit operator bool(WordBool value) => value.Value != 0;
        public static implicit operator WordBool(bool value) => new WordBool((short)(value ? -1 : 0));
    }

    /// <summary>Marks a method as the handler of the window message numbered Message.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MessageMethodAttribute : Attribute
    {
        public readonly int Message;
        public MessageMethodAttribute(int message) { Message = message; }
    }

    /// <summary>A unit's finalization, run as an exit procedure.</summary>
    public delegate void _FinalizeHandler();

    public partial class Unit
    {
        static readonly Thread mainThread = Thread.CurrentThread;
        static readonly List<_FinalizeHandler> exitProcs = new List<_FinalizeHandler>();
        static Random random = new Random(0);

        public static string GetResourceString(Type unit, string key) => key;

        /// <summary>The thread that loaded the runtime.</summary>
        public static Thread MainThread() => mainThread;

        /// <summary>True when the code runs inside a library that a host loaded rather than as the program itself.</summary>
        public static bool IsLibrary() => global::System.Reflection.Assembly.GetEntryAssembly() == null;

        public static ClassReference GetClassReference(RuntimeTypeHandle handle) => TObjectHelper.ClassOf(Type.GetTypeFromHandle(handle));
        public static ClassReference GetMetaFromHandle(RuntimeTypeHandle handle) => GetClassReference(handle);
        public static ClassReference ClassRefOf(object obj) => TObjectHelper.ClassType(obj);

        /// <summary>Exit procedures run once, the last added first, when the process ends.</summary>
        public static void AddExitProc(_FinalizeHandler proc)
        {
            lock (exitProcs)
            {
                if (exitProcs.Count == 0) AppDomain.CurrentDomain.ProcessExit += (s, e) => RunExitProcs();
                exitProcs.Add(proc);
            }
        }
        public static void __na72c6c8fc57917a5275fac75(_FinalizeHandler proc) => AddExitProc(proc);

        static void RunExitProcs()
        {
            _FinalizeHandler[] procs;
            lock (exitProcs) { procs = exitProcs.ToArray(); exitProcs.Clear(); }
            for (int i = procs.Length - 1; i >= 0; i--) procs[i]();
        }

        /// <summary>A random integer in 0 .. Range-1; Randomize seeds from the clock, else the sequence repeats.</summary>
        public static int Random(int range) => range <= 0 ? 0 : random.Next(range);
        public static void Randomize() => random = new Random();

        /// <summary>ParamStr(0) is the program's path, ParamStr(N) its N-th argument, "" past the last.</summary>
        public static string ParamStr(int index)
        {
            string[] args = Environment.GetCommandLineArgs();
            if (index == 0) return global::System.Reflection.Assembly.GetEntryAssembly()?.Location ?? (args.Length > 0 ? args[0] : "");
            return index < args.Length ? args[index] : "";
        }

        /// <summary>The string of Count characters of Chars from Start.</summary>
        public static string __n9f8204a02822eba8753911a9(char[] chars, int start, int count) => new string(chars, start, count);

        public static string WideStringOf(byte[] bytes) => bytes == null ? "" : Encoding.Unicode.GetString(bytes);
        public static int StringCompare(string a, string b) => CompareStrings(a, b);
    }
}
