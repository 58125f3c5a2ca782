/*
 * Provides modal design-time editors that pick a file with an OpenFileDialog and return its name
 * in the form ".\name" rather than the full path. When the edited object is a DBWebNavigator with
 * an images virtual path, the editor also checks whether the file exists in the folder found for
 * that path and offers to copy it there. DBWebSelectJpg only changes the default extension and
 * puts an image filter ahead of the base filter.
 */
namespace Elrevia.Data.Web 
{
 using System;
 using System.IO;
 using System.Windows.Forms;
 using System.ComponentModel;
 using System.Drawing.Design;

public class DBWebSelectFile : UITypeEditor
 {
  protected virtual string Extension { 
           get {return "*.*";} 
      }
  protected virtual string Filter { 
           get { return (BdwResources.GetString("AllFilesFilter"));} 
      }

   public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {

      OpenFileDialog dlg = new OpenFileDialog();
      dlg.DefaultExt = Extension;
      dlg.Filter = Filter;

      // Cancelling the dialog returns value unchanged.
      if( dlg.ShowDialog() == DialogResult.OK)
        {
          string filename = dlg.FileName;
          string fullFilename = filename;
          string dir = null;

          //we only interest the file name component for later icon urls
          int pos = filename.LastIndexOf('\\');
          // Example: "C:\img\first.gif" has its last backslash at position 6, so dir becomes
          // "\first.gif" and filename becomes ".\first.gif". With no backslash, or one only at
          // position 0, filename stays as picked and dir is the whole name.
          if(pos > 0)
            {
                dir = filename.Substring(pos);
                filename = '.' + filename.Substring(pos);
            }
          else
            dir = filename;

          value = filename;
          //if the navigator is uploading bmp or icon files, make sure its iconpath attribute
          //is initialized and the url bar is visible
          if(context.Instance is  DBWebNavigator) 
             {
               DBWebNavigator nav = context.Instance as DBWebNavigator;
               if(!ClassUtils.IsEmpty(nav.ImagesVirtualPath) )
                  {
                     VirtualDirectory vd = new VirtualDirectory("");  //no caching issues for icon uploading
                     string vdir = vd.FindPathForVirtualDir(nav.ImagesVirtualPath);

                     if(!ClassUtils.IsEmpty(vdir))
                       {
                          // vdir is prefixed to dir, which keeps the leading backslash from the
                          // split above.
                          dir = vdir + dir;
                          if(!File.Exists(dir))
                           {
                            String msg = BdwResources.GetString("LocalIconRequired") + " "+ vdir + ": " + 
                                         BdwResources.GetString("CopyIconFile");
                            String caption = BdwResources.GetString("MissingImages");
                            // The copy runs only on Yes and only when the target file does not
                            // already exist at the combined path.
                            if(MessageBox.Show(msg, caption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                                 File.Copy(fullFilename, dir);
                           }
                       }
                  }
             
             }//DBWebNagivator
        }//if OK
       
      return value;
    }
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
      {
          return UITypeEditorEditStyle.Modal;
      }
  }//class

public class DBWebSelectJpg : DBWebSelectFile
 {
  protected override string Extension { 
           get { return "*.jpg"; } 
      }
  protected override string Filter { 
           // OpenFileDialog filters are description|pattern pairs joined by '|', so the image pair
           // comes first and the base all-files pair follows it.
           get { return (BdwResources.GetString("ImageFilesFilter")+"|" + base.Filter); } 
      }
 }

}//namespace
