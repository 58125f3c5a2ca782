/*
 * Adds client-dataset commands to the design-time component editor and swaps in a field designer
 * that adjusts packet fetching while field definitions are refreshed. The editor appends its verbs
 * after the inherited ones. GetVerbCount decides how many of them show and records in
 * FCanCreateDataSet whether the create verb is among them. GetVerb and ExecuteVerb reuse that flag
 * to map a menu position to the same action. TCDSDesigner saves PacketRecords in
 * BeginUpdateFieldDefs and restores it in EndUpdateFieldDefs, so the two calls must be paired.
 */
namespace Elrevia.Vcl.Design.MyBaseReg {
    using System;
    using System.Data;
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Design.FldProp;
    using Elrevia.Vcl.Design.DesignConsts;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Design.DsnDBCst;
    using Elrevia.Vcl.Design.DBReg;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.CDSEdit;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Design.DataMgr;
    using Elrevia.Vcl.Design.CDSConsts;
    using Elrevia.Vcl.Design.DBReg11;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Design.LibHelp;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Provider;
    using Elrevia.Vcl.Design.DSDesign;
    using Elrevia.Vcl.MConnect;
    
    internal partial class TClientDataSetEditor : TDataSetEditor {
        
        /// <summary>
        /// Written only by GetVerbCount, so GetVerb and ExecuteVerb see the flag from the most
        /// recent count. Before any count it holds its default, false.
        /// </summary>
        internal bool FCanCreateDataSet;
        
        /// <summary>
        /// Makes the dataset designer for client datasets a TCDSDesigner.
        /// </summary>
        protected internal override TDSDesigner.DSDesignerRegistration GetDSDesignerClass() {
            return TCDSDesigner.MetaTCDSDesigner.Instance;
        }
        
        public override void ExecuteVerb(int Index) {
            if ((Index <= (base.GetVerbCount() - 1))) {
                base.ExecuteVerb(Index);
            }
            else {
                TCustomClientDataSet ClientDataSet = ((TCustomClientDataSet)(this.Component));
                // Converts to a position among this editor's own verbs. Local positions 0 to 2 are
                // always counted.
                Index = (Index - base.GetVerbCount());
                // When create is hidden, every later position skips past action 3. For an active
                // dataset with N inherited verbs, menu item N+3 becomes 4 and saves as XML.
                if (((Index > 2) 
                            && !this.FCanCreateDataSet)) {
                    Index = (Index + 1);
                }
                switch (Index) {
                    case 0:
                        ClientDataSet.FetchParams();
                        this.Designer.Modified();
                        break;
                    case 1:
                        if (Elrevia.Vcl.Design.CDSEdit.Unit.EditClientDataSet(ClientDataSet, this.Designer)) {
                            this.Designer.Modified();
                        }
                        break;
                    case 2:
                        if (Elrevia.Vcl.Design.CDSEdit.Unit.LoadFromFile(ClientDataSet)) {
                            this.Designer.Modified();
                        }
                        break;
                    case 3:
                        ClientDataSet.CreateDataSet();
                        this.Designer.Modified();
                        break;
                    case 4:
                        Elrevia.Vcl.Design.CDSEdit.Unit.SaveToFile(ClientDataSet, TDataPacketFormat.dfXML);
                        break;
                    case 5:
                        Elrevia.Vcl.Design.CDSEdit.Unit.SaveToFile(ClientDataSet, TDataPacketFormat.dfXMLUTF8);
                        break;
                    case 6:
                        Elrevia.Vcl.Design.CDSEdit.Unit.SaveToFile(ClientDataSet, TDataPacketFormat.dfBinary);
                        break;
                    case 7:
                        ClientDataSet.Data = OleVariantHelper.op_Implicit(Elrevia.Vcl.Variants.Unit.Null()).Value;
                        this.Designer.Modified();
                        break;
                }
            }
        }
        
        public override string GetVerb(int Index) {
            string Result = default(string);
            if ((Index <= (base.GetVerbCount() - 1))) {
                Result = base.GetVerb(Index);
            }
            else {
                // Uses the same mapping as ExecuteVerb, so each caption matches the action run at
                // that position.
                Index = (Index - base.GetVerbCount());
                if (((Index > 2) 
                            && !this.FCanCreateDataSet)) {
                    Index = (Index + 1);
                }
                switch (Index) {
                    case 0:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SFetchParams;
                        break;
                    case 1:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSAssignData;
                        break;
                    case 2:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SLoadFromFile;
                        break;
                    case 3:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SCreateDataSet;
                        break;
                    case 4:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToXmlFile;
                        break;
                    case 5:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToXmlUTF8File;
                        break;
                    case 6:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SSaveToFile;
                        break;
                    case 7:
                        Result = Elrevia.Vcl.Design.DsnDBCst.Unit.SClientDSClearData;
                        break;
                }
            }
            return Result;
        }
        
        public override int GetVerbCount() {
            TCustomClientDataSet ClientDataSet;
            // Fetch params, assign data and load from file are always offered.
            int Result = (base.GetVerbCount() + 3);
            this.FCanCreateDataSet = false;
            ClientDataSet = (this.Component as TCustomClientDataSet);
            // An active dataset, or one holding data, adds the three save verbs and clear data.
            if (((ClientDataSet.Active || (ClientDataSet.DataSize > 0)) 
                        == true)) {
                Result = (Result + 4);
            }
            // Create is offered only for an inactive dataset that has fields or field definitions.
            // With N inherited verbs: inactive, empty and with field defs gives N+4; active gives
            // N+7; inactive with data and field defs gives N+8, the only case that shows all
            // eight.
            this.FCanCreateDataSet = (!ClientDataSet.Active && ((ClientDataSet.FieldCount > 0) 
                            || (ClientDataSet.FieldDefs.Count > 0)));
            if (this.FCanCreateDataSet) {
                Result = (Result + 1);
            }
            return Result;
        }
        
        public TClientDataSetEditor(System.ComponentModel.Component AComponent, IDesigner ADesigner) : 
                base(AComponent, ADesigner) {
        }
    }
    
    internal partial class TCDSDesigner : TDSDesigner {
        
        /// <summary>
        /// Set from DataSet with an as cast at the start of every BeginUpdateFieldDefs call.
        /// </summary>
        internal TCustomClientDataSet FClientDataSet;
        
        /// <summary>
        /// Holds the saved PacketRecords, or 0 when the dataset was active. EndUpdateFieldDefs
        /// restores it only when this is nonzero.
        /// </summary>
        internal int FPacketRecords;
        
        public override void BeginUpdateFieldDefs() {
            this.FClientDataSet = (this.DataSet as TCustomClientDataSet);
            this.FPacketRecords = 0;
            // Only an inactive dataset is changed: its field defs are marked stale, and a nonzero
            // PacketRecords is saved and set to 0 before the base refresh runs.
            if ((this.DataSet.Active == false)) {
                this.DataSet.FieldDefs.Updated = false;
                this.FPacketRecords = this.FClientDataSet.PacketRecords;
                if ((this.FPacketRecords != 0)) {
                    this.FClientDataSet.PacketRecords = 0;
                }
            }
            base.BeginUpdateFieldDefs();
        }
        
        public override void EndUpdateFieldDefs() {
            base.EndUpdateFieldDefs();
            // Restores after the base work finishes. An original value of 0 was never changed, so
            // it needs no restore.
            if ((this.FPacketRecords != 0)) {
                this.FClientDataSet.PacketRecords = this.FPacketRecords;
            }
        }
        
        /// <summary>
        /// Both report support for aggregates and internal calculated fields unconditionally,
        /// whatever the dataset's state.
        /// </summary>
        public override bool SupportsAggregates() {
            return true;
        }
        
        public override bool SupportsInternalCalc() {
            return true;
        }
        
        public TCDSDesigner(TDataSet DataSet) : 
                base(DataSet) {
        }
    }
}
