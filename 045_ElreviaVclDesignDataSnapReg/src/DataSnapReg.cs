/*
 * Supplies design-time property editors for connection components and registers them with palette
 * entries, grouping rules and property categories. Each editor class has a nested ClassRef whose
 * static Instance is created once and passed to RegisterPropertyEditor in Register; its override
 * builds the editor for a given designer and property count. The computer-name editor opens a
 * shell browse dialog and writes the chosen name back. The server-name editor fills a sorted
 * drop-down from the first selected component's server list, and the unique editor filters a
 * component list through a stored callback. Each editor's static constructor forces Unit's static
 * constructor, which initialises the units this code depends on.
 */
#pragma warning disable 1572, 1591

namespace Elrevia.Vcl.Design.DataSnapReg
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Design.DSDesign;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.ShlObj;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.Provider;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.MConnect;
    using Elrevia.Vcl.ObjBrkr;
    using Elrevia.Vcl.TConnect;
    using Elrevia.Vcl.Design.DsnDBCst;

    /// <summary>
    /// String editor with a dialog button; Edit replaces the value with a name picked in the shell
    /// browse dialog and leaves it unchanged when the dialog is cancelled.
    /// </summary>
    internal class TComputerNameProperty : TStringProperty
    {
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal class ClassRef : TStringProperty.__n6641fd3fad43f804001c9f63
        {
            /// <summary>
            /// Single shared class reference, created by the static constructor below and handed to
            /// RegisterPropertyEditor for both ComputerName registrations.
            /// </summary>
            public static TComputerNameProperty.ClassRef Instance;

            public ClassRef() : base()
            {
                // Binds this class reference to the editor type and links it to the parent class
                // reference of TStringProperty.
                FInstanceTypeHandle = typeof(TComputerNameProperty).TypeHandle;
                FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;
            }
            
            static ClassRef()
            {
                Instance = new TComputerNameProperty.ClassRef();
                // Running the editor's static constructor here also runs Unit's static
                // constructor, so dependent units are initialised before the instance is used.
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TComputerNameProperty).TypeHandle);
            }
            
            /// <summary>
            /// Builds the editor the framework asks for, passing the designer and the
            /// selected-component count straight to the constructor.
            /// </summary>
            public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount)
            {
                return new TComputerNameProperty(ADesigner, APropCount);
            }
        }
        
        public override TPropertyAttributes GetAttributes()
        {
            // Keeps the inherited attributes and adds paDialog, which marks the property as edited
            // through Edit.
            return base.GetAttributes() | TPropertyAttributes.paDialog;
        }
        
        public override void Edit()
        {
            nint pidl = default;
            object savecursor = default;
            bool Result = default;
            Elrevia.Vcl.ShlObj._browseinfo bi = default(Elrevia.Vcl.ShlObj._browseinfo);
            // Gets the root item for the browse dialog; if this fails nothing has been allocated
            // yet, so the method throws before any try block and there is nothing to clean up.
            if (Elrevia.Vcl.Windows.Unit.Failed(Elrevia.Vcl.ShlObj.Unit.SHGetSpecialFolderLocation(Elrevia.Vcl.Forms.Unit.Application.Handle, 18, ref pidl)))
                throw new System.Exception(Elrevia.Vcl.Design.DsnDBCst.Unit.SComputerNameDialogNotSupported);
            // Fetched only in the outer finally, where it releases pidl.
            Elrevia.Vcl.ActiveX.IMalloc malloc = default;
            try
            {
                bi.hwndOwner = Elrevia.Vcl.Forms.Unit.Application.Handle;
                bi.pidlRoot = pidl;
                bi.lpszTitle = Elrevia.Vcl.Design.DsnDBCst.Unit.SSelectRemoteServer;
                bi.ulFlags = 0x1000;
                // Buffer for the chosen display name: 260 characters times the platform character
                // size, for example 520 bytes when that size is 2; the inner finally frees it
                // whether or not a name is chosen.
                bi.pszDisplayName = Marshal.AllocHGlobal((int)(260 * Marshal.SystemDefaultCharSize));
                
                try
                {
                    // Disables the application's other windows while the modal shell dialog is
                    // open; the finally re-enables them with the saved state even if the dialog
                    // call throws.
                    savecursor = Elrevia.Vcl.Forms.Unit.DisableTaskWindows(0);
                    
                    try
                    {
                        // A non-zero return means the user confirmed a choice; a zero return
                        // leaves Result false and the value untouched.
                        Result = Elrevia.Vcl.ShlObj.Unit.SHBrowseForFolder(ref bi) != System.IntPtr.Zero;
                    }
                    finally
                    {
                        Elrevia.Vcl.Forms.Unit.EnableTaskWindows(savecursor);
                    }
                    
                    // The name is read back only on success, using the platform's default string
                    // encoding to match the character size used when allocating the buffer.
                    if (Result)
                        SetValue(Marshal.PtrToStringAuto(bi.pszDisplayName));
                }
                finally
                {
                    Marshal.FreeHGlobal(bi.pszDisplayName);
                }
            }
            finally
            {
                // Releases pidl through the shell allocator after both success and failure of the
                // dialog, but only when that allocator is obtained.
                if (Elrevia.Vcl.Windows.Unit.Succeeded(Elrevia.Vcl.ShlObj.Unit.SHGetMalloc(ref malloc)))
                    malloc.Free(pidl);
            }
        }
        
        static TComputerNameProperty()
        {
            // Forces Unit's static constructor so the units this editor relies on are initialised
            // first.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DataSnapReg.Unit).TypeHandle);
        }
        
        public TComputerNameProperty([In] Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }
    
    /// <summary>
    /// String editor that offers a sorted drop-down of server names reported by the first selected
    /// remote-server component.
    /// </summary>
    internal class TServerNameProperty : TStringProperty
    {
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal class ClassRef : TStringProperty.__n6641fd3fad43f804001c9f63
        {
            public static TServerNameProperty.ClassRef Instance;

            public ClassRef() : base()
            {
                FInstanceTypeHandle = typeof(TServerNameProperty).TypeHandle;
                FClassParent = TStringProperty.__n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c;
            }
            
            static ClassRef()
            {
                Instance = new TServerNameProperty.ClassRef();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TServerNameProperty).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount)
            {
                return new TServerNameProperty(ADesigner, APropCount);
            }
        }
        
        /// <summary>
        /// Returns false, opting out of automatic filling of typed text from the value list.
        /// </summary>
        public override bool AutoFill()
        {
            return false;
        }
        
        public override TPropertyAttributes GetAttributes()
        {
            // paValueList makes the inspector call GetValues for the drop-down entries, and
            // paSortList has those entries sorted.
            return base.GetAttributes() | TPropertyAttributes.paValueList
                | TPropertyAttributes.paSortList;
        }
        
        public override void GetValues(TGetStrProc Proc)
        {
            // Shows the hourglass during the possibly slow server query; the finally restores the
            // default cursor even if the query throws.
            Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.TCursor.crHourGlass;
            
            try
            {
                // Only the first selected component is queried, even when several are selected.
                Elrevia.Vcl.DBClient.TCustomRemoteServer Server = GetComponent(0) as Elrevia.Vcl.DBClient.TCustomRemoteServer;
                object v = Server.GetServerList();
                
                // A result that is not an array adds no entries at all.
                if (Elrevia.Vcl.Variants.Unit.VarIsArray(v))
                {
                    int i;
                    // Walks dimension 1 from index 0 to its high bound, so a high bound of 2 gives
                    // three Proc calls, for indexes 0, 1 and 2.
                    int high = Elrevia.Vcl.Variants.Unit.VarArrayHighBound(v, 1);
                    
                    for (i = 0; i <= high; ++i)
                        Proc(Convert.ToString(Elrevia.Vcl.Variants.OleVariantHelper.get_Items(v, new int[]{i})));
                }
            }
            finally
            {
                Elrevia.Vcl.Forms.Unit.Screen.Cursor = Elrevia.Vcl.Controls.TCursor.crDefault;
            }
        }
        
        static TServerNameProperty()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DataSnapReg.Unit).TypeHandle);
        }
        
        public TServerNameProperty([In] Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }
    
    /// <summary>
    /// Component-reference editor whose drop-down omits any name equal to the name of a component
    /// being edited.
    /// </summary>
    internal class TUniqueProperty : TComponentProperty
    {
        /// <summary>
        /// Callback from the latest GetValues call; FilterProc forwards to it, so it must be set
        /// before the base class starts listing.
        /// </summary>
        internal TGetStrProc FProcProc;
        
        internal void FilterProc([In] string name)
        {
            // Forwards a name only when it matches no selected component.
            if (!CheckConnectionExists(name))
                FProcProc(name);
        }

        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal class ClassRef : TComponentProperty.__ncc4651bb5b82fe1977a8be62
        {
            public static TUniqueProperty.ClassRef Instance;

            public ClassRef() : base()
            {
                FInstanceTypeHandle = typeof(TUniqueProperty).TypeHandle;
                FClassParent = TComponentProperty.__ncc4651bb5b82fe1977a8be62.__nb235c1e93c71e7796b98d39c;
            }
            
            static ClassRef()
            {
                Instance = new TUniqueProperty.ClassRef();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TUniqueProperty).TypeHandle);
            }
            
            public override object __n44d8890f883820620ec58307(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount)
            {
                return new TUniqueProperty(ADesigner, APropCount);
            }
        }
        
        internal bool CheckConnectionExists([In] string name)
        {
            int i;
            
            // Checks every selected component, 0 through PropCount - 1; with two selected
            // components named A and B, the name B returns true and C returns false.
            int last = PropCount - 1;
            for (i = 0; i <= last; ++i)
            {
                // C# string equality is ordinal and case-sensitive, so names that differ only in
                // letter case count as different.
                if (Elrevia.Vcl.Classes.TComponentHelper.get_Name((System.ComponentModel.Component)GetComponent(i)) == name)
                    return true;
            }
            
            return false;
        }
        
        public override void GetValues(TGetStrProc Proc)
        {
            // The callback is stored before listing because the base class calls FilterProc, which
            // reads FProcProc; the field still holds it after the call returns.
            FProcProc = Proc;
            base.GetValues(new TGetStrProc(FilterProc));
        }
        
        static TUniqueProperty()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DataSnapReg.Unit).TypeHandle);
        }
        
        public TUniqueProperty([In] Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }
    
    /// <summary>
    /// Holds the unit-level initialisation and the Register entry point.
    /// </summary>
    public class Unit
    {
        static Unit()
        {
            // Runs the static constructors of the units this one uses, in this order, before
            // _InitImplementations; a call for a constructor that has already run does nothing.
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DSDesign.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignEditors.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ShlObj.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBClient.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Provider.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MConnect.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TConnect.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ObjBrkr.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActiveX.Unit).TypeHandle);
            _InitImplementations();
        }
        
        public static void Register()
        {
            // Puts the connection, broker and object-broker classes into TControl's group, one
            // call per class.
            Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.MConnect.TDCOMConnection).TypeHandle), Elrevia.Vcl.Controls.TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c);
            Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.TConnect.TLocalConnection).TypeHandle), Elrevia.Vcl.Controls.TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c);
            Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Vcl.DBClient.TConnectionBroker.__n1358f27e6ba0d07040c24e8f.__nb235c1e93c71e7796b98d39c, Elrevia.Vcl.Controls.TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c);
            Elrevia.Vcl.Classes.Unit.GroupDescendentsWith(Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.MConnect.TCustomObjectBroker).TypeHandle), Elrevia.Vcl.Controls.TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c);
            string rtPalette = Elrevia.Vcl.Design.DsnDBCst.Unit.srMidas;
            // Only TDCOMConnection is placed on the palette page named by srMidas.
            Elrevia.Vcl.Classes.Unit.RegisterComponents(rtPalette, new Elrevia.Delphi.System.ClassReference[] { Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.MConnect.TDCOMConnection).TypeHandle) });
            // ComputerName on TDispatchConnection and on TServerItem shares one editor instance,
            // so both open the shell browse dialog.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.MConnect.TDispatchConnection).TypeHandle), "ComputerName", TComputerNameProperty.ClassRef.Instance);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Vcl.DBClient.TCustomRemoteServer.__n160d4c74e5497ec96cc07b88.__nb235c1e93c71e7796b98d39c, "ServerName", TServerNameProperty.ClassRef.Instance);
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(string), Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.ObjBrkr.TServerItem).TypeHandle), "ComputerName", TComputerNameProperty.ClassRef.Instance);
            // Connection properties of type TDispatchConnection on TConnectionBroker get the
            // filtering editor.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(Elrevia.Vcl.MConnect.TDispatchConnection), Elrevia.Vcl.DBClient.TConnectionBroker.__n1358f27e6ba0d07040c24e8f.__nb235c1e93c71e7796b98d39c, "Connection", TUniqueProperty.ClassRef.Instance);
            string Category = Elrevia.Vcl.Design.DsnDBCst.Unit.SMidasCategoryName;
            // All three category registrations use the same SMidasCategoryName string; the first
            // two are bound to one class each.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(Category, Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.MConnect.TDispatchConnection).TypeHandle), new string[] { "ComputerName", "Host", "BrokerName", "ServerName", "ServerGUID" });
            string serverItemCategory = Elrevia.Vcl.Design.DsnDBCst.Unit.SMidasCategoryName;
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(serverItemCategory, Elrevia.Delphi.System.Unit.GetClassReference(typeof(Elrevia.Vcl.ObjBrkr.TServerItem).TypeHandle), new string[] { "ComputerName", "Port" });
            string clientCategory = Elrevia.Vcl.Design.DsnDBCst.Unit.SMidasCategoryName;
            // This overload takes only property names and no class, so these four names are not
            // tied to a class in this call.
            Elrevia.Vcl.Design.DesignIntf.Unit.RegisterPropertiesInCategory(clientCategory, new object[] { "FetchOnDemand", "PacketRecords", "RemoteServer", "OnReconcileError" });
        }
        
        /// <summary>
        /// Empty; the static constructor calls it last, after all dependent units are initialised.
        /// </summary>
        public static void _InitImplementations()
        {
        }
    }
}
