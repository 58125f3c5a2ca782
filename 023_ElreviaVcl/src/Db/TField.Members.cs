/*
 * Declares a field's state. That covers its owning data set and field list, its parent object
 * field, its text attributes, its kind and type, lookup settings, flags, binding numbers and event
 * handlers. The constructor first registers the field with its owner component, then fills the
 * valid-character array. The data set's binding code reaches the field number, offset and size
 * through three alias properties that write straight to the backing fields.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// The field's state and the members its callers use beside those of TField.cs.
    /// </summary>
    public partial class TField
    {
        protected internal bool Disposed_;
        internal TDataSet FDataSet;
        internal TFields FFields;
        internal TObjectField FParentField;
        /// <summary>
        /// Every string field here starts as an empty string, not null.
        /// </summary>
        internal string FFieldName = "";
        internal string FDisplayLabel = "";
        internal string FEditMask = "";
        internal string FAttributeSet = "";
        internal string FOrigin = "";
        internal string FKeyFields = "";
        internal string FLookupKeyFields = "";
        internal string FLookupResultField = "";
        internal string FCustomConstraint = "";
        internal string FConstraintErrorMessage = "";
        internal string FDefaultExpression = "";
        internal string FImportedConstraint = "";
        internal TFieldKind FFieldKind;
        internal TFieldType FDataType;
        internal TAlignment FAlignment;
        internal TAutoRefreshFlag FAutoGenerateValue;
        /// <summary>
        /// A new field starts with pfInWhere and pfInUpdate both set.
        /// </summary>
        internal TProviderFlags FProviderFlags = TProviderFlags.pfInWhere | TProviderFlags.pfInUpdate;
        internal TDataSet FLookupDataSet;
        internal TLookupList FLookupList;
        internal bool FLookupCache;
        internal bool FReadOnly;
        internal bool FRequired;
        /// <summary>
        /// FVisible is the only flag here that starts true; the other flags start false.
        /// </summary>
        internal bool FVisible = true;
        internal bool FValidating;
        internal int FDisplayWidth;
        internal int FSize;
        internal int FFieldNo;
        internal int FOffset;
        internal IntPtr FValueBuffer;
        internal byte[] FValidChars;
        internal TFieldNotifyEvent FOnChange;
        internal TFieldNotifyEvent FOnValidate;
        internal TFieldGetTextEvent FOnGetText;
        internal TFieldSetTextEvent FOnSetText;

        /// <summary>Every character is valid until a field type narrows the set.</summary>
        public TField(Component AOwner)
        {
            // Registration with the owner happens before the field's own arrays are set up.
            TComponentHelper.Create(this, AOwner);
            FValidChars = new byte[32];
            for (int i = 0; i < 32; i++) FValidChars[i] = 0xFF;
        }

        // The binding state under the names the data set gives it.
        internal int fieldNoValue { get => FFieldNo; set => FFieldNo = value; }
        /// <summary>
        /// fieldNoValue, offsetValue and sizeValue write FFieldNo, FOffset and FSize directly and
        /// call nothing else, so setting them raises no change notice.
        /// </summary>
        internal int offsetValue { get => FOffset; set => FOffset = value; }
        internal int sizeValue { get => FSize; set => FSize = value; }
    }
}
