/*
 * Wraps a VCL form so that an outside caller can load a form file into it, attach a form designer,
 * and then move, show or close it through IITEDesignerForm. The constructor creates the form.
 * InitForm fills the form from a file through TITEFormStream and, unless Orig is set, makes it a
 * sizeable window, creates the designer and sets Tag. SetNotifier hooks OnClose so that the
 * notifier hears when the form closes. Each explicit interface method forwards to the protected
 * internal method of the same name, and the accessors use the wrapped form directly.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;
using ITEFormUtils;
using ITEFormType;
using ITEFormDesigner;

namespace ITEDotNetNFMFormType
{
   [ComVisible(false)]
   internal class TITEDesignerForm : IITEDesignerForm, IDisposable
   {
      /// <summary>
      /// Created in the constructor and set to null by DestroyForm; most members use it without a
      /// null check, so they need it to still exist.
      /// </summary>
      internal TForm designerForm;
      internal IITEDesignerFormNotifier notifier;
      protected internal bool Disposed_;
      internal void HandleFormClose(object Sender, ref TCloseAction Action)
      {
         // Closed receives true only while Tag is null; InitForm sets Tag to 1 when it attaches a
         // designer, so such a form reports false.
         if (notifier != null) notifier.Closed(!(designerForm.Tag != null));
      }
      /// <summary>
      /// Replaces any designer already on the form; InitForm passes the root object name it read
      /// from the file.
      /// </summary>
      protected internal void CreateDesigner([In] string ARootName)
      {
         ((TCustomForm)designerForm).Designer = ITEDotNetNFMDesigner.Unit.Create(designerForm, ARootName);
      }
      void IITEDesignerForm.CreateDesigner(string ARootName)
      {
         CreateDesigner(ARootName);
      }
      protected internal void DestroyForm()
      {
         if (designerForm != null)
         {
            // OnResize is cleared first so that no resize handler runs while the form is being
            // freed.
            designerForm.OnResize = null;
            // FreeAndNil needs a ref to an object, so the form goes through a local; casting back
            // leaves designerForm null, which makes a second call do nothing.
            object f = designerForm;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref f);
            designerForm = f as TForm;
         };
      }
      void IITEDesignerForm.DestroyForm()
      {
         DestroyForm();
      }
      protected internal void InitForm([In] string AFileName, UInt32 ALCID, bool Orig)
      {
         TForm form;
         TITEFormStream formStream;
         string rootName;
         bool autoScroll;
         TClass previousGroup;

         formStream = new TITEFormStream(ALCID);
         try
         {
            // The class group is switched only for loading and reading, and the finally block
            // restores the previous group even if reading throws.
            previousGroup = Elrevia.Vcl.Classes.Unit.ActivateClassGroup(TControl.__n4ca8c4fc9c8d6b046098b255.__nb235c1e93c71e7796b98d39c);
            try
            {
               formStream.LoadFromFile(AFileName);
               // Components are read into the existing form rather than into a new instance, and
               // the root name is kept for CreateDesigner.
               formStream.ReadComponent(designerForm);
               rootName = formStream.FormObjectName;
            }
            finally
            {
               Elrevia.Vcl.Classes.Unit.ActivateClassGroup(previousGroup);
            }
         }
         finally
         {
            TObjectHelper.Free(formStream);
         }
         form = designerForm;
         form.Position = TPosition.poDesigned;
         form.OnCloseQuery = null;
         if (!Orig)
         {
            if (form.BorderStyle == TFormBorderStyle.bsToolWindow)
            {
               // A tool window grows by differences between pairs of system metrics, with each
               // frame difference doubled for both sides; for example, metric values 8 and 3 add
               // (8 - 3) << 1 = 10 to Width, before the border becomes sizeable.
               form.Height += Elrevia.Vcl.Windows.Unit.GetSystemMetrics(4) - Elrevia.Vcl.Windows.Unit.GetSystemMetrics(51) + ((Elrevia.Vcl.Windows.Unit.GetSystemMetrics(33) - Elrevia.Vcl.Windows.Unit.GetSystemMetrics(8)) << 1);
               form.Width += (Elrevia.Vcl.Windows.Unit.GetSystemMetrics(32) - Elrevia.Vcl.Windows.Unit.GetSystemMetrics(7)) << 1;
            }
            // AutoScroll is saved and then reassigned so that the border style change cannot leave
            // it different from the loaded value.
            autoScroll = form.AutoScroll;
            form.BorderStyle = TFormBorderStyle.bsSizeable;
            form.AutoScroll = autoScroll;
         }
         form.BorderIcons = TBorderIcons.biSystemMenu | TBorderIcons.biMinimize | TBorderIcons.biMaximize;
         form.Enabled = true;
         // Only a non-original form gets a designer and Tag 1; an original form is shown as it was
         // loaded.
         if (!Orig)
         {
            CreateDesigner(rootName);
            form.Tag = (byte)1;
         }
      }
      void IITEDesignerForm.InitForm(string AFileName, UInt32 ALCID, bool Orig)
      {
         InitForm(AFileName, ALCID, Orig);
      }
      protected internal IITEFormDesigner GetFormDesigner()
      {
         // Returns null both when there is no designer and when the designer does not implement
         // IITEFormDesigner.
         if (designerForm.Designer == null) return null; else
            return designerForm.Designer as IITEFormDesigner;
      }
      IITEFormDesigner IITEDesignerForm.GetFormDesigner()
      {
         return GetFormDesigner();
      }
      protected internal IITEFormDesignerOptions GetFormDesignerOptions()
      {
         if (designerForm.Designer == null) return null; else
            return designerForm.Designer as IITEFormDesignerOptions;
      }
      IITEFormDesignerOptions IITEDesignerForm.GetFormDesignerOptions()
      {
         return GetFormDesignerOptions();
      }
      /// <summary>
      /// These position and size accessors pass straight through to the form, so they must not be
      /// called after DestroyForm.
      /// </summary>
      protected internal int get_Left()
      {
         return designerForm.Left;
      }
      protected internal int get_Top()
      {
         return designerForm.Top;
      }
      protected internal int get_Width()
      {
         return designerForm.Width;
      }
      protected internal int get_Height()
      {
         return designerForm.Height;
      }
      protected internal void set_Left(int Value)
      {
         designerForm.Left = Value;
      }
      protected internal void set_Top(int Value)
      {
         designerForm.Top = Value;
      }
      protected internal void set_Width(int Value)
      {
         designerForm.Width = Value;
      }
      protected internal void set_Height(int Value)
      {
         designerForm.Height = Value;
      }
      protected internal bool get_StayOnTop()
      {
         return designerForm.FormStyle == TFormStyle.fsStayOnTop;
      }
      protected internal bool get_Visible()
      {
         return designerForm.Visible;
      }
      protected internal void set_StayOnTop(bool Value)
      {
         bool noDesigner;
         int foregroundWindow;

         noDesigner = !(designerForm.Designer != null);
         // The foreground window is remembered and restored in finally, so the style change does
         // not leave another window in front.
         foregroundWindow = (int) Elrevia.Vcl.Windows.Unit.GetForegroundWindow();
         // Design state is turned off only when a designer exists, and it is turned back on in
         // finally even if setting the style throws.
         if (!noDesigner) Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designerForm, false, false);
         try
         {
            designerForm.FormStyle = FormStyleTable.DefaultFormStyles[Value ? 1 : 0];
         }
         finally
         {
            if (!noDesigner) Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designerForm, true, false);
            Elrevia.Vcl.Windows.Unit.SetForegroundWindow((UInt32)foregroundWindow);
         }
      }
      protected internal void set_Visible(bool Value)
      {
         // Hiding a designed form clears its design state first; showing it again does not restore
         // that state.
         if (!Value && designerForm.Designer != null)
            Elrevia.Vcl.Classes.Unit.SetComponentDesigning(designerForm, false, false);
         designerForm.Visible = Value;
      }
      protected internal void SetNotifier([In] IITEDesignerFormNotifier Notifier)
      {
         notifier = Notifier;
         // Assigning OnClose replaces any earlier close handler on the form.
         designerForm.OnClose = new TCloseEvent(HandleFormClose);
      }
      void IITEDesignerForm.SetNotifier(IITEDesignerFormNotifier Notifier)
      {
         SetNotifier(Notifier);
      }
      public TITEDesignerForm() : base()
      {
         // The as cast gives null if the created object is not a TForm.
         designerForm = ITEDotNetNFMDesigner.Unit.CreateForm() as TForm;
      }
      public virtual void Dispose()
      {
         // Disposed_ makes DestroyForm run only on the first Dispose call.
         if (!Disposed_)
         {
            DestroyForm();
            Disposed_ = true;
         }
      }
   }
}
