/*
 * Supplies display text for a record-update error view. It holds fixed label tables for resolve
 * actions and update kinds, plus a helper that turns a field value into text. The helper gives a
 * placeholder for unassigned values, a type label for binary, ADT and array fields, and the
 * value's string form otherwise, and it never lets an exception escape.
 */
namespace Elrevia.Vcl.recerror {
    using System;
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Grids;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.ExtCtrls;
    
    public partial class Unit {
        /// <summary>
        /// Six action labels in a fixed order: skip, abort, merge, correct, cancel, refresh.
        /// </summary>
        public static readonly System.String[] ActionStr = new System.String[] {
                Elrevia.Vcl.DBConsts.Unit.SSkip,
                Elrevia.Vcl.DBConsts.Unit.SAbort,
                Elrevia.Vcl.DBConsts.Unit.SMerge,
                Elrevia.Vcl.DBConsts.Unit.SCorrect,
                Elrevia.Vcl.DBConsts.Unit.SCancel,
                Elrevia.Vcl.DBConsts.Unit.SRefresh};
        
        /// <summary>
        /// Three labels, in the order modified, inserted, deleted.
        /// </summary>
        public static readonly System.String[] UpdateKindStr = new System.String[] {
                Elrevia.Vcl.DBConsts.Unit.SModified,
                Elrevia.Vcl.DBConsts.Unit.SInserted,
                Elrevia.Vcl.DBConsts.Unit.SDeleted};
        
        /// <summary>
        /// A bit set with one bit per binary-like field type, built by shifting 1 by each enum
        /// ordinal, so a type is tested with a single AND.
        /// </summary>
        internal static readonly ulong BinaryFieldTypes = ((((((((((1uL << (int)TFieldType.ftBytes) | (1uL << (int)TFieldType.ftVarBytes)) 
                        | (1uL << (int)TFieldType.ftBlob)) 
                        | (1uL << (int)TFieldType.ftGraphic)) 
                        | (1uL << (int)TFieldType.ftFmtMemo)) 
                        | (1uL << (int)TFieldType.ftParadoxOle)) 
                        | (1uL << (int)TFieldType.ftDBaseOle)) 
                        | (1uL << (int)TFieldType.ftTypedBinary)) 
                        | (1uL << (int)TFieldType.ftCursor)));
        
        internal static string GetFieldValueText(object Value, TFieldType DataType) {
            string Result = default(string);
            System.Exception E = default(System.Exception);
            try {
                if ((Elrevia.Vcl.Variants.Unit.VarIsClear(Value) 
                            == true)) {
                    Result = Elrevia.Vcl.DBConsts.Unit.SUnchanged;
                }
                else {
                    // The below-64 check is needed because C# masks a ulong shift count to six
                    // bits; an ordinal of 65 would otherwise test bit 1 and could match falsely.
                    // For example, ftBlob has its own bit set, so the AND is nonzero and SBinary
                    // is returned.
                    if (((((int)(DataType)) < 64) 
                                && ((Unit.BinaryFieldTypes & (1uL << (int)(DataType))) 
                                    != 0uL))) {
                        Result = Elrevia.Vcl.DBConsts.Unit.SBinary;
                    }
                    else if ((DataType == TFieldType.ftADT)) {
                        Result = Elrevia.Vcl.DBConsts.Unit.SAdt;
                    }
                    else if ((DataType == TFieldType.ftArray)) {
                        Result = Elrevia.Vcl.DBConsts.Unit.SArray;
                    }
                    else {
                        Result = Elrevia.Vcl.Variants.Unit.VarToStr(Value);
                    }
                }
            }
            catch (System.Exception E1) {
                // Any failure, for example from VarToStr, becomes the exception's message, which
                // is shown as the text.
                E = E1;
                Result = E.Message;
            }
            return Result;
        }
        
        static Unit() {
            Unit.Initialize();
        }
        
        public static void Initialize() {
        }
    }
}
