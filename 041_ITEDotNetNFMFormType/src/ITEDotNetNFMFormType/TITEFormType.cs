/*
 * Factory exposed to COM that hands out a new TITEDesignerForm for each CreateForm call and
 * reports ".nfm" as the form file extension and ".nfn" as the notes extension.
 */
using System;
using System.Runtime.InteropServices;

using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using ITEFormUtils;
using ITEFormType;
using ITEFormDesigner;

namespace ITEDotNetNFMFormType
{
   [ComVisible(true)]
   [Guid("556C8552-DD4A-4AED-AAD0-D8A53D0AA0D5")]
   public class TITEFormType : IITEFormType
   {
      protected internal IITEDesignerForm CreateForm()
      {
         // A fresh object is built on every call; the caller sees only the interface.
         return new TITEDesignerForm() as IITEDesignerForm;
      }
      IITEDesignerForm IITEFormType.CreateForm()
      {
         return CreateForm();
      }
      protected internal string get_Ext()
      {
         return ".nfm";
      }
      protected internal string get_NotesExt()
      {
         return ".nfn";
      }
      protected internal bool IsLocalizableProperty([In] string AClassName, [In] string APropName, [In] string AID)
      {
         // Every property of every class is reported as localizable; none of the arguments are
         // examined.
         return true;
      }
      bool IITEFormType.IsLocalizableProperty(string AClassName, string APropName, string AID)
      {
         return IsLocalizableProperty(AClassName, APropName, AID);
      }
   }
}
