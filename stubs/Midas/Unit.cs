// Stand-in for the client-dataset engine (midas.dll) and the MidasLib unit that links it in: using this unit
// registers the engine's class factory with RegisterMidasLib, as a program that links the engine in does, so
// CreateDbClientObject makes the engine's objects here instead of loading the DLL through the registry.
using System;
using Elrevia.Vcl.ActiveX;

namespace Elrevia.Vcl.MidasLib
{
    public class Unit
    {
        static Unit()
        {
            Elrevia.Vcl.DSIntf.Unit.RegisterMidasLib(new Elrevia.Vcl.DSIntf.TDllGetClassObject(DllGetClassObject));
        }

        /// <summary>The class factory of one of the engine's classes: the dataset base, the cursor, the packet writer.</summary>
        public static IClassFactory DllGetClassObject(Guid CLSID, Guid IID)
        {
            if (CLSID == new Guid(Elrevia.Vcl.DSIntf.Unit.CLSID_DSBase)) return new ClassFactory(() => new DSBase());
            if (CLSID == new Guid(Elrevia.Vcl.DSIntf.Unit.CLSID_DSCursor)) return new ClassFactory(() => new DSCursor());
            if (CLSID == new Guid(Elrevia.Vcl.DSIntf.Unit.CLSID_DSWriter)) return new ClassFactory(() => new DSWriter());
            throw new Elrevia.Vcl.ComObj.EOleSysError("Class not registered: " + CLSID.ToString("B"), unchecked((int)0x80040154));
        }

        class ClassFactory : IClassFactory
        {
            readonly Func<object> create;
            public ClassFactory(Func<object> Create) { create = Create; }
            public int CreateInstance(object unkOuter, ref Guid iid, out object obj) { obj = create(); return 0; }
            public int LockServer(bool fLock) => 0;
        }
    }
}
