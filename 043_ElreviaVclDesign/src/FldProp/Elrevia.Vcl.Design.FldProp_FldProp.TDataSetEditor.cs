/*
 * Component editor that gives data sets one designer verb, labelled with the SDatasetDesigner
 * resource. Running that verb opens the fields editor through ShowFieldsEditor, using the designer
 * class returned by GetDSDesignerClass.
 */
namespace Elrevia.Vcl.Design.FldProp
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.DSDesign;
    using Elrevia.Vcl.Design.DsnDBCst;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    public partial class TDataSetEditor : TComponentEditor
    {
        public TDataSetEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        static TDataSetEditor()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Only index 0, the single verb counted by GetVerbCount, does anything; other indexes are
        /// ignored.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            if (Index == 0)
            {
                Elrevia.Vcl.Design.DSDesign.Unit.ShowFieldsEditor(base.Designer, base.Component as TDataSet, this.GetDSDesignerClass());
            }
        }

        /// <summary>
        /// Subclasses override this to supply their own designer registration. The default is the
        /// base TDSDesigner registration.
        /// </summary>
        [return: TAliasType(typeof(TDSDesignerClass))]
        protected internal virtual TDSDesigner.DSDesignerRegistration GetDSDesignerClass() => 
            TDSDesigner.DSDesignerRegistration.ClassValue;

        /// <summary>
        /// Every index gets the same caption, which is correct only while GetVerbCount returns 1.
        /// </summary>
        public override string GetVerb(int Index) => 
            Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SDatasetDesigner");

        public override int GetVerbCount() => 
            1;
    }
}
