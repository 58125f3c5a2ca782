/*
 * Provides design-time helpers that open modal dialogs for a client dataset: an editor form whose
 * caption names the owner and the dataset, an open-file prompt that feeds LoadFromFile, and a save
 * prompt whose extension and filter follow the packet format. Each helper creates its form or
 * dialog, uses it, and frees it in a finally block, so the UI object is released even when
 * editing, loading or saving throws. Results come back as a bool or a file name, which callers use
 * to decide whether to mark the designer modified.
 */
namespace Elrevia.Vcl.Design.CDSEdit {
    using System.Data;
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Design.DesignConsts;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Design.DsnDBCst;
    using Elrevia.Vcl.Design.DBReg;
    using Elrevia.Vcl.Design.LibHelp;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Design.DataMgr;
    using Elrevia.Vcl.Design.CDSConsts;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.Consts;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Buttons;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Design.DBReg11;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Provider;
    using Elrevia.Vcl.MConnect;
    
    public class Unit {
        static Unit() {
            Unit.Initialize();
        }
        
        /// <summary>
        /// Returns whatever the form's Edit reports. The caption joins the owner's name, DotSep and
        /// the dataset name, so ADataSet needs an owner. DataSet and FDesigner are set before Edit
        /// runs.
        /// </summary>
        public static bool EditClientDataSet(TCustomClientDataSet ADataSet, IDesigner ADesigner) {
            bool Result = default(bool);
            TClientDataForm DataSetEditor = new TClientDataForm(((System.ComponentModel.Component)(Elrevia.Vcl.Forms.Unit.Application)));
            try {
                DataSetEditor.Caption = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDataSetEditor, new object[] {
                            Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(ADataSet)),
                            Elrevia.Vcl.TypInfo.Unit.DotSep,
                            ADataSet.Name});
                DataSetEditor.DataSet = ADataSet;
                DataSetEditor.FDesigner = ADesigner;
                Result = DataSetEditor.Edit();
            }
            finally {
                DataSetEditor.Free();
            }
            return Result;
        }
        
        /// <summary>
        /// Returns null when the user cancels, because Result keeps its default. The filter lists
        /// all client data formats, with xml as the default extension.
        /// </summary>
        public static string GetLoadFromFileName() {
            TOpenDialog OpenDialog1 = new TOpenDialog(((System.ComponentModel.Component)(null)));
            string Result = default(string);
            try {
                OpenDialog1.Title = Elrevia.Vcl.Consts.Unit.SOpenFileTitle;
                OpenDialog1.DefaultExt = "xml";
                OpenDialog1.Filter = Elrevia.Vcl.Design.DsnDBCst.Unit.SAllClientDataFilter;
                if (OpenDialog1.Execute()) {
                    Result = OpenDialog1.FileName;
                }
            }
            finally {
                OpenDialog1.Free();
            }
            return Result;
        }
        
        public static bool LoadFromFile(TCustomClientDataSet ADataSet) {
            bool Result = default(bool);
            string filename;
            filename = GetLoadFromFileName();
            // A cancelled dialog gives null, so Result is false and nothing is loaded. A true
            // result only means a name was chosen; a failing LoadFromFile throws instead.
            Result = !string.IsNullOrEmpty(filename);
            if (Result) {
                ADataSet.LoadFromFile(filename);
            }
            return Result;
        }
        
        public static void SaveToFile(TCustomClientDataSet ADataSet, TDataPacketFormat Format = TDataPacketFormat.@dfBinary) {
            TSaveDialog SaveDialog1 = new TSaveDialog(((System.ComponentModel.Component)(null)));
            try {
                // Adds the overwrite prompt to the dialog's existing options instead of replacing
                // them.
                SaveDialog1.Options = (SaveDialog1.Options | TOpenOptions.ofOverwritePrompt);
                // Binary gets the cds extension. Every other format, including both XML variants,
                // gets xml and the XML filter.
                if ((Format == TDataPacketFormat.@dfBinary)) {
                    SaveDialog1.DefaultExt = "cds";
                    SaveDialog1.Filter = Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDataFilter;
                }
                else {
                    SaveDialog1.DefaultExt = "xml";
                    SaveDialog1.Filter = Elrevia.Vcl.Design.DsnDBCst.Unit.SXMLClientDataFilter;
                }
                if (SaveDialog1.Execute()) {
                    ADataSet.SaveToFile(SaveDialog1.FileName, Format);
                }
            }
            finally {
                SaveDialog1.Free();
            }
        }
        
        public static void Initialize() {
        }
    }
}
