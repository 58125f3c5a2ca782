using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System;
using System.Drawing.Design;
using System.Web.Hosting;
using System.Text;
using System.Web;
using System.Collections.Specialized;

namespace Elrevia.Data.Web
{
    [
    ToolboxBitmap(typeof(DBWebImage), "Elrevia.Data.Web.DBWebImage.bmp"),
    DesignerAttribute("Elrevia.Data.Web.DBWebControlDesigner"),
    DefaultProperty("Text"),
    ToolboxData("<{0}:DBWebImage runat=server></{0}:DBWebImage>")
    ]
    public class DBWebImage : System.Web.UI.WebControls.Image, IDBWebColumnLink, IDBWebDataLink, IPostBackDataHandler
    {
        string sWebURL;
        string sImageFileName;
        bool FUseCacheFile;
        DBWebColumnLink FWebColumnLink;
        IDBWebColumnLink FWebColumnLinkIntf;
        ImageType iImageType;
        bool FISImage;
        string FImageExtension;

        public DBWebImage()
        {
            FUseCacheFile = false;
            FWebColumnLink = new DBWebColumnLink(this);
            FWebColumnLinkIntf = FWebColumnLink;
            FISImage = false;
            FImageExtension = ".jpg";
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Registering for postback makes LoadPostData run on every postback, even though this
            // control renders no input field of its own.
            if (Page != null)
                Page.RegisterRequiresPostBack(this);
        }

        #region additional methods
        public override void Dispose()
        {
            // if we are at design-time...
            if (ClassUtils.IsDesignTime(Page))
            {
                DeleteFile();
            }
            base.Dispose();
        }

        /// <summary>This method is used to set the image URL and physical filename.</summary>
        /// <param name="ImageIndex">An index for the image name.</param>
        protected void SetImageUrlAndFileName(int ImageIndex)
        {
            string sCacheDir;
            string sFileName;
            if (ClassUtils.IsDesignTime(Page))
            {
                // At design time there is no request or session. The file goes in the process's
                // current directory with a name fixed by ID, and it is shown through a file URL.
                sCacheDir = Directory.GetCurrentDirectory() + "\\";
                sFileName = "_DBWebImg" + ID;
            }
            else
            {
                Object oParentRow = Page.Session[TableName + "ParentRow"];
                // Without a parent row, or with a negative one, the name still gets a lone "_"
                // separator, so the index never runs into the session ID.
                string sParentRowExt = "_";
                if (oParentRow != null)
                {
                    int iParentRow = Convert.ToInt32(oParentRow);
                    if (iParentRow >= 0)
                        sParentRowExt = Convert.ToString(iParentRow) + "_";
                }
                sCacheDir = Page.Request.PhysicalApplicationPath;
                // The name joins the ID, session ID, parent row and index so sessions and rows
                // never share a file. For example, ID "Image1", session "abc", parent row 3 and
                // index 0 give "_DBWebImgImage1abc3_0".
                sFileName = "_DBWebImg" + ID + Convert.ToString(Page.Session.SessionID) + sParentRowExt + Convert.ToString(ImageIndex);
                // The session keeps the full path of the last file this control wrote, so it can
                // be removed before a new one is made. This keeps one live cache file per control
                // per session.
                Object oFile = Page.Session[ID + "ElreviaImageFile"];
                if (oFile != null)
                    CleanPrevFile(Convert.ToString(oFile));
            }

            int iTryID = 1;
            sImageFileName = sFileName;
            // Each pass either deletes the existing file, which ends the loop on the next check,
            // or moves to a new name with a numeric suffix, such as "_DBWebImgImage1abc0_01" and
            // then "_DBWebImgImage1abc0_02" for tries 1 and 2.
            while (File.Exists(sCacheDir + sImageFileName))
            {
                if (!CleanPrevFile(sCacheDir + sImageFileName))
                {
                    sImageFileName = sFileName + Convert.ToString(iTryID);
                    iTryID++;
                }
            }

            if (ClassUtils.IsDesignTime(Page))
            {
                sWebURL = "file:///" + sCacheDir + sImageFileName;
                sImageFileName = sCacheDir + sImageFileName;
            }
            else
            {
                // The URL uses the request's scheme, host and port with the application path, and
                // the file sits in the application root, so the web server can serve it directly.
                sWebURL = Page.Request.Url.GetLeftPart(UriPartial.Authority) + Page.Request.ApplicationPath + "/" + sImageFileName;
                sImageFileName = sCacheDir + sImageFileName;
                Page.Session[ID + "ElreviaImageFile"] = sImageFileName;
            }
            FISImage = true;
        }
        #endregion

        #region Table/Column/Datasource link properties

        /// <summary>Implementation of IDBWebDataLink interface member.</summary>
        string IDBWebDataLink.TableName
        {
            get { return FWebColumnLinkIntf.TableName; }
            set { FWebColumnLinkIntf.TableName = value; }
        }
        /// <summary>Implementation of IDBWebDataLink interface member.</summary>
        IDBDataSource IDBWebDataLink.DBDataSource
        {
            get { return FWebColumnLinkIntf.DBDataSource; }
            set { FWebColumnLinkIntf.DBDataSource = value; }
        }
        /// <summary>Implementation of IDBWebColumnLink interface member.</summary>
        string IDBWebColumnLink.ColumnName
        {
            get { return FWebColumnLinkIntf.ColumnName; }
            set
            {
                // Switching to another column at design time deletes the preview file, so the old
                // image is not left showing.
                if (!ClassUtils.SameValue(FWebColumnLinkIntf.ColumnName, value))
                    DeleteFile();
                FWebColumnLinkIntf.ColumnName = value;
            }
        }

        /// <summary>Link the table name to a database table/view column.</summary>
        /// <remarks>
        ///   <para>If you use the .NET framework DataSet connection, this property is used only as a reference on to which table in the DataSet it is bound to.</para>
        /// </remarks>
        [
        LocalizableCategory(DBTypes.sDBWebControl),
        DefaultValue(null),
        Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string TableName
        {
            get { return FWebColumnLinkIntf.TableName; }
            set
            {
                // Switching to another table at design time deletes the preview file, for the same
                // reason as ColumnName.
                if (!ClassUtils.SameValue(FWebColumnLinkIntf.TableName, value))
                    DeleteFile();
                FWebColumnLinkIntf.TableName = value;
            }
        }

        /// <summary>Link the data source to a datasource object control.</summary>
        /// <remarks>
        ///   <para>System.Data.DataSet - The data source will be treated as a DataSet.</para>
        ///   <para><b>If a custom class is used then that class is a data source wrapper class and must support the IDBDataSource interface.</b></para>
        /// </remarks>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        LocalizableCategory(DBTypes.sDBWebControl),
        DefaultValue(null)
        ]
        public IDBDataSource DBDataSource
        {
            get { return FWebColumnLinkIntf.DBDataSource; }
            set { FWebColumnLinkIntf.DBDataSource = value; }
        }

        /// <summary>Link the column name to a database table/view column.</summary>
        /// <remarks>
        ///   <para>If you use the .NET framework DataSet connection, this is the data field(column) in the data set that is bound to.</para>
        /// </remarks>
        [
        LocalizableCategory(DBTypes.sDBWebControl),
        Editor(typeof(ImageColumnPropEditor), typeof(System.Drawing.Design.UITypeEditor)),
        DefaultValue(null)
        ]
        public string ColumnName
        {
            get { return FWebColumnLinkIntf.ColumnName; }
            set { FWebColumnLinkIntf.ColumnName = value; }
        }

        #endregion
        #region DBWebImage properties


        /// <summary>Is a cach version of the image to be used?</summary>
        /// <remarks>
        ///   <para>Set this prperty to false to create a unique image everytime.</para>
        /// </remarks>
        [
        LocalizableCategory(DBTypes.sDBWebControl),
        DefaultValue(false)
        ]
        public bool UseCacheFile
        {
            get { return FUseCacheFile; }
            set { FUseCacheFile = value; }
        }

        #endregion

        #region IPostBackDataHandler Members

        bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            if (Visible)
            {
                FWebColumnLink.LoadPostData(postDataKey, postCollection);
            }

            // Returning false means RaisePostDataChangedEvent is never called, which is why that
            // method is empty.
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        #endregion
        #region overridden methods
        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);
            bool IsPostBack = !ClassUtils.IsDesignTime(Page) && Page.IsPostBack;
            // Cached files are cleared only on the first load of the page, not on postbacks. The
            // files from the current session's earlier requests therefore stay in place while the
            // page posts back.
            if (!IsPostBack)
            {   // delete prev created files.
                ClearPrevTempFiles();
            }

            // Is this a request for an blob image.
            if (Page.Request.QueryString["elreviaimageid"] != null)
                if (Page.Request.QueryString["elreviaimageid"] == ID)
                {
                    Object ImgSession = Page.Session["Img_" + ID];
                    Page.Response.BinaryWrite((byte[])ImgSession);
                    Page.Response.End(); // end the response for the current request.
                    return;
                }

            DataBind();
        }

        /// <summary>This method is used to create the image file.</summary>
        /// <param name="byteBlobData">byte array of the image.</param>
        protected void CreateImageFile(Byte[] byteBlobData)
        {
            bool bOK = false;
            // A file is deleted first only when cached files are in use. If that delete fails, bOK
            // is set and no write is attempted, so the file that is locked is left as it is.
            if (ClassUtils.IsDesignTime(Page) || FUseCacheFile)
            {
                if (File.Exists(sImageFileName))
                {
                    try
                    {
                        File.Delete(sImageFileName);
                    }
                    catch
                    {
                        bOK = true;
                    }
                }
            }

            if (!bOK)
            {
                // write out the blob value to the temp image file.
                FileStream fs = File.Create(sImageFileName);
                try
                {
                    int i = byteBlobData.Length; // size of blob file.
                    // The whole array is written in one call, so the file is exactly as long as
                    // the trimmed blob.
                    fs.Write(byteBlobData, 0, i);
                }
                finally
                {
                    // close the stream
                    fs.Close();
                }
            }
        }

        /// <summary>This method is used to check current image type and update the settings within the control.</summary>
        /// <param name="blobData">Blob byte array.</param>
        /// <param name="iStartBlobBytesAt">Out parameter.  This value will set the point to start reading the blob byte array.</param>
        /// <returns>Type of Image.</returns>
        protected ImageType GetImageType(byte[] blobData, out int iStartBlobBytesAt)
        {
            iStartBlobBytesAt = 0;
            // check to see if array smaller than expected...
            if (blobData.Length < 12)
            {
                FImageExtension = ".jpg";
                return ImageType.itNone;
            }

            string buff = Encoding.ASCII.GetString(blobData, 0, 12);

            // need to check if the stack bytes include the file type.

            string sBytes = buff.Substring(0, 3);
            // The checks run in a fixed order, so the first match wins. Data that matches none of
            // them falls through to the .jpg default at the end.
            if (sBytes.ToUpper() == "GIF")
            {
                FImageExtension = ".gif";
                return ImageType.itGif;
            }

            sBytes = buff.Substring(1, 3);
            if (sBytes.ToUpper() == "PNG")
            {
                FImageExtension = ".png";
                return ImageType.itGif;
            }

            sBytes = buff.Substring(0, 2);
            if (sBytes.ToUpper() == "BM")
            {
                FImageExtension = ".bmp";
                return ImageType.itBmp;
            }

            sBytes = buff.Substring(0, 1);
            if (buff == "ÿ")
            {
                FImageExtension = ".jpg";
                return ImageType.itJpg;
            }

            // A "BM" marker at offsets 8 and 9 means the first 8 bytes come before a bitmap. The
            // caller drops those 8 bytes.
            string syncCheck = buff.Substring(8, 1);
            string SY = buff.Substring(9, 1);
            if ((syncCheck == "B") && (SY == "M"))
            {	// after the EXIF image sequence will be a normal image. lets handle this !!
                iStartBlobBytesAt = 8;
                FImageExtension = ".bmp";	// we read after the stacked byte, now it will be a just a .bmp.
                return ImageType.itBmp;
            }
            else
            {   // we assume image may be a jpg if no matches to above. any format may not work !!
                FImageExtension = ".jpg";
                return ImageType.itJpg;
            }
        }

        /// <summary>This method is used to retrieve the current image byte array blob value.</summary>
        /// <param name="FCurrentRow">out parameter.  current row for passing back current visible data link row.</param>
        /// <returns>Image in byte array.</returns>
        protected byte[] GetImage(out int FCurrentRow)
        {
            // code based on this property being used.
            FCurrentRow = -1;
            if ((FWebColumnLinkIntf.DBDataSource != null) && (FWebColumnLinkIntf.DBDataSource.GetDataSource(Page) != null))
            {
                // The result is null when there are no rows, when the current row is negative, or
                // when the column holds DBNull. The caller then leaves ImageUrl as it was.
                if (FWebColumnLinkIntf.DBDataSource.GetRowCount(Page, FWebColumnLinkIntf.TableName) == 0)
                    return null;

                DataRow dr = null;
                FCurrentRow = FWebColumnLinkIntf.DBDataSource.GetCurrentRow(Page, FWebColumnLinkIntf.TableName);
                if (FCurrentRow < 0)
                    return null;

                Object tableOrView = FWebColumnLinkIntf.DBDataSource.GetTableOrView(Page, FWebColumnLinkIntf.TableName);
                // The data source can return either a DataView or a DataTable. With a view, the
                // current row index counts within the view's sorted and filtered order, not within
                // the table.
                if (tableOrView is DataView)
                {
                    DataView dv = (DataView)tableOrView;
                    dr = dv[FCurrentRow].Row;
                }
                else
                    dr = ((DataTable)tableOrView).Rows[FCurrentRow];

                if ((dr != null) && (!dr.IsNull(FWebColumnLinkIntf.ColumnName)))
                {
                    Byte[] buff = new Byte[0];
                    try
                    {
                        // A column value that is not a byte array makes the cast throw. The
                        // exception is caught and treated as no image.
                        buff = (Byte[])dr[FWebColumnLinkIntf.ColumnName];
                        return buff;
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
            return null;
        }

        protected override void Render(HtmlTextWriter output)
        {
            bool bhasErr= ClassUtils.OutputErrors(Page, output, FWebColumnLink); // check for any errors related to database.
            // This cast assumes the data source is a DBWebDataSource whenever OutputErrors reports
            // an error.
            if (bhasErr && ((DBWebDataSource)FWebColumnLinkIntf.DBDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage)
            {   // If there is an error, the page has already been rendered, we have just closed off the rendered page.
                ClassUtils.OutputOKButton(output);
                Page.Response.End();  
            }
            else
                base.Render(output);

        }
        
        /// <summary>This method is used to remove bytes from the blob array.</summary>
        /// <param name="blobData">Blob array to trim.</param>
        /// <param name="removeLen">Bytes to remove.</param>
        /// <returns>Blob array.</returns>
        private byte[] removeBytesFromArray(byte[] blobData, int removeLen)
        {
            // create a new array with the data needed to be written out.
            byte[] byteBlobData = new byte[blobData.Length - removeLen];
            for (int i = 0; i < (blobData.Length - removeLen); i++)
                byteBlobData[i] = blobData[i + removeLen];

            if (byteBlobData.Length < (blobData.Length - removeLen))
                return blobData;

            return byteBlobData;
        }

		/// <summary>Method that is called when it is time to bind data to the control.</summary>
		/// <remarks>
		///   <para>
        ///     If you override, Please make sure you have the first line in your method as "base.DataBind();",
        ///     so that the DataBinding event will be actually fired.
        ///   </para>
		///   <para>
		///     This method will Bind to a blob column and display an image from the data.
		///   </para>
		/// </remarks>
        public override void DataBind()
        {
            try
            {
                // The previous request's bytes are dropped first, so a row with no image does not
                // keep serving an old picture.
                if (!ClassUtils.IsDesignTime(Page))
                    Page.Session.Remove("Img_" + ID);

                if (!FWebColumnLink.IsDataBound)
                    ImageUrl = "";

                // This first call raises the DataBinding event before the image URL is worked out.
                // The second call, further down, runs once ImageUrl has been set.
                base.DataBind();

                if (FWebColumnLink.IsDataBound)
                {

                    int FCurrentRow;
                    byte[] byteBlobData = GetImage(out FCurrentRow);

                    if (byteBlobData != null)
                    {	// determine image type, and remove any bytes stored at the start for file (pre-mended).
                        int iStartBlobBytesAt;
                        ImageType iImageType = GetImageType(byteBlobData, out iStartBlobBytesAt);
                        // When GetImageType finds leading bytes before the real image data, it
                        // reports how many. Those bytes are cut off so the file or response starts
                        // with the image itself.
                        if (iStartBlobBytesAt > 0)	// 'trim' byte array is stacked bytes exist in it.
                            byteBlobData = removeBytesFromArray(byteBlobData, iStartBlobBytesAt);

                        if (ClassUtils.IsDesignTime(Page) || FUseCacheFile)
                        {
                            int iImageIndex = 0;
                            if (!ClassUtils.IsDesignTime(Page))
                            {
                                // The per-table counter rises by one on each bind in the session:
                                // 0 on the first, then 1, 2 and so on. Each bind then gets a new
                                // file name and URL, so the browser does not reuse an earlier
                                // picture.
                                Object oImgIndex = Page.Session[TableName + "_ImageIndex"];
                                if (oImgIndex != null)
                                    iImageIndex = Convert.ToInt32(oImgIndex) + 1;
                                Page.Session[TableName + "_ImageIndex"] = iImageIndex;
                            }
                            SetImageUrlAndFileName(iImageIndex);
                            CreateImageFile(byteBlobData);
                            if (ClassUtils.IsDesignTime(this.Page))
                                ImageUrl = sWebURL;
                            else
                            {
                                ImageUrl = sWebURL; // sWebURL variable set in 'SetImageUrlAndFileName' method responsible for building URL to cached image
                            }
                        }
                        else
                        {
                            Page.Session["Img_" + ID] = byteBlobData;
                            // The URL points back at this same page with the control ID in the
                            // query string. OnPreRender then answers that request with the bytes
                            // saved in the session just above.
                            this.ImageUrl = this.Page.Request.Url.GetLeftPart(UriPartial.Authority) + this.Page.Request.Url.AbsolutePath + "?elreviaimageid=" + ID;
                        }

                        base.DataBind();
                    }
                }
                ChildControlsCreated = true;
            }
            catch (Exception e)
            {
                // At run time the error goes into the page output and rendering carries on. In the
                // designer, the message is thrown again so the designer can show it.
                if (!ClassUtils.IsDesignTime(Page))
                    Page.Response.Write(ClassUtils.GetInternalError( Page, FWebColumnLink, e, this.ID));
                else
                    throw new System.Exception(e.Message);
            }
        }

        /// <summary>This method is used to delete the contents of the file.</summary>
        /// <param name="sFile">Filename to delete.</param>
        /// <returns>true if no error.</returns>
        private bool CleanPrevFile(string sFile)
        {
            try
            {
                if (File.Exists(sFile))
                    File.Delete(sFile);

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>This method is used to delete the contents of the file.</summary>
        private void DeleteFile()
        {
            // if we are at design-time...
            if (ClassUtils.IsDesignTime(Page))
                CleanPrevFile(sImageFileName);
        }

        /// <summary>This method is used to delete all cached images of this control in the directory.</summary>
        private void ClearPrevTempFiles()
        {
            DirectoryInfo dc = new DirectoryInfo(Page.Request.PhysicalApplicationPath);
            // The pattern matches every file whose name starts with "_DBWebImg" and this control's
            // ID, in every session. A file that cannot be deleted, for example because it is in
            // use, is skipped without an error.
            FileInfo[] fil = dc.GetFiles("_DBWebImg" + ID + "*");
            foreach (FileInfo fi in fil)
                CleanPrevFile(fi.FullName);
        }
        #endregion

    }

}
namespace Elrevia.Data.Web
{
    /// <summary>Used to allow easy access to a virtual directory on the IIS server.</summary>
    public class VirtualDirectory
    {
        private System.DirectoryServices.DirectoryEntry adsEntry;
        private string FIIIServer;
        private string m_host;

        /// <summary>Initialiaze a 'virtual directory' hosted on a server.</summary>
        public VirtualDirectory(string host)
        {
            // An empty host means the local machine's web service.
            m_host = host;
            if (ClassUtils.IsEmpty(host))
                FIIIServer = "IIS://localhost/W3SVC/";
            else
                FIIIServer = "IIS://" + host + "/W3SVC/";
        }

        /// <summary>This routine is used to determine if a directory exists within the current webserver.</summary>
        /// <param name="VDir">Virtual directory to search for.</param>
        /// <returns>DirectoryEntry if found.</returns>
        public System.DirectoryServices.DirectoryEntry FindVirtualDirectory(string VDir)
        {
            // Virtual servers 1 and 2 are tried in turn, and the first entry created is returned.
            for (int iIndex = 1; iIndex < 3; iIndex++)
            {
                System.DirectoryServices.DirectoryEntry d = FindVirtualDirectory(VDir, iIndex);
                if (d != null)
                    return d;
            }
            return null;
        }

        /// <summary>This routine is used to determine if a directory exists within the current webserver.</summary>
        /// <param name="VDir">Virtual directory to search for.</param>
        /// <param name="index">Index of the virtual server to search under.</param>
        /// <returns>DirectoryEntry if found.</returns>
        protected System.DirectoryServices.DirectoryEntry
        FindVirtualDirectory(string VDir, int index)
        {
            try
            {
                System.DirectoryServices.DirectoryEntry DE;
                // An empty VDir gives the site root entry, which CreateVirtualDir adds new virtual
                // directories under.
                if (VDir == "")	// path should end in '/'
                    DE = new System.DirectoryServices.DirectoryEntry(FIIIServer + Convert.ToString(index) + "/Root");
                else
                    DE = new System.DirectoryServices.DirectoryEntry(FIIIServer + Convert.ToString(index) + "/Root/" + VDir);
                return DE;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>This routiine will check for a Virtual Directory using metabase entries.</summary>
        /// <param name="VDir">Directory to search for.</param>
        /// <returns>directory string if found.</returns>
        public string FindPathForVirtualDir(string VDir)
        {
            for (int iIndex = 1; iIndex < 3; iIndex++)
            {
                System.DirectoryServices.DirectoryEntry d = FindVirtualDirectory(VDir, iIndex);
                if (d != null)
                {
                    Object pth = null;
                    try
                    {
                        // Reading the PATH property contacts the metabase. If the read throws, the
                        // entry is closed and null is returned rather than trying the next server.
                        pth = d.Properties["PATH"].Value;
                        string sPath = Convert.ToString(pth);
                        d.Close();
                        return sPath;
                    }
                    catch
                    {
                        d.Close();
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>This routine will create a virtual directory on IIS.</summary>
        /// <param name="VDir">Virtual Directory to create.</param>
        /// <param name="path">Physical Path to assign to directory.</param>
        /// <returns>true if created.</returns>
        public bool CreateVirtualDir(string VDir, string path)
        {
            try
            {
                System.DirectoryServices.DirectoryEntry _AdsEntry = null;
                int indx;
                // Servers 1 to 4 are tried here, while the find methods above try only 1 and 2.
                for (indx = 1; indx < 5; indx++)
                {	// Get entry we can add to.
                    _AdsEntry = FindVirtualDirectory("", indx);
                    if (_AdsEntry != null)
                        break;
                }
                if (_AdsEntry == null)
                    return false;

                // Changes are committed before AppCreate is invoked, so the new entry exists
                // before it is made into an application. It is committed again afterwards to save
                // the application settings.
                System.DirectoryServices.DirectoryEntry e = _AdsEntry.Children.Add(VDir, "IIsWebVirtualDir");
                e.Properties["Path"][0] = path;
                e.CommitChanges();

                _AdsEntry.CommitChanges();

                e.Invoke("AppCreate", new object[] { true });
                e.CommitChanges();

                _AdsEntry.CommitChanges();
                e.Close();
                _AdsEntry.Close();
                return true;
            }
            catch { };
            return false;
        }

    }

    /// <summary>Common database connection constants.</summary>
    public class DBTypes
    {
        /// <summary>Connection type to uiversal DBWeb components.</summary>
        public const string sDBWebControl = "DBWebControl";
        /// <summary>Dataset Datasource Connection type.</summary>
        public const string sDBWebDataSource = "DBWebDataSource";
        /// <summary>Unknown connection type.</summary>
        public const string sDBDataSource = "DBDataSource";

        /// <summary>Table name constant.</summary>
        public const string sTableName = "TableName";
        /// <summary>lookup table name constant.</summary>
        public const string sLookupTableName = "LookupTableName";
        /// <summary>Column name constant.</summary>
        public const string sColumnName = "ColumnName";
    }

    /// <summary>.NET Resource manager class.</summary>
    /// <remarks><para>Allows resources to be easily controled and accessed with class methods and overrides, localized or internationalized.</para></remarks>
    public class BdwResources
    {
        private static System.Resources.ResourceManager sm_resources;

        static BdwResources()
        {
            // The resource base name "BdwResources" must match the name of the embedded resource
            // in this assembly. Otherwise GetString fails at run time.
            sm_resources = new System.Resources.ResourceManager("BdwResources",
                typeof(BdwResources).Assembly);
        }

        /// <summary>Get resource string.</summary>
        /// <param name="Key">resource keystring.</param>
        /// <returns>returns resource object value.</returns>
        public static String GetString(String Key)
        {
            // This returns null for a key with no resource. Both attribute classes depend on that
            // null to fall back to the key itself.
            return sm_resources.GetString(Key);
        }
    } //end of class BdwResources

    /// <summary>This class is used to localize LocalizableDescription properities.</summary>
    /// <remarks><para>Used to localize link of a property element or column (DBWebImages). Default can be set as the 'value' to UI as using other methods.</para></remarks>
    [AttributeUsage(AttributeTargets.All)]	// 'All' need if attribute used twice on same element.
    public class LocalizableDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private bool bNotLocalized = false;

        /// <summary>Localizable Discription - attribute determines if localized or not.</summary>
        /// <param name="description">.NET resource string name to localize method/property/component.</param>
        public LocalizableDescriptionAttribute(string description) : base(description)
        {
        }
        /// <summary>Get the value of the attribute.</summary>
        public override string Description
        {
            get
            {
                // The resource lookup runs once per attribute instance. After that the cached
                // DescriptionValue is returned. When no resource matches the key, the key itself
                // stays as the description.
                if (!bNotLocalized)
                {
                    string localizedDescription = BdwResources.GetString(DescriptionValue); //default resource string base can replaced.
                    if (localizedDescription != null)
                        DescriptionValue = localizedDescription;

                    bNotLocalized = true;
                }
                return DescriptionValue;
            }
        }
    }

    /// <summary>This class is used to localize LocalizableDescription properities.</summary>
    /// <remarks><para>Used to localize link of a property element or column (DBWebImages). Default can be set as the 'value' to UI as using other methods.</para></remarks>
    [AttributeUsage(AttributeTargets.All)]	// 'All' need if attribute used twice on same element.
    public class LocalizableCategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        string category;

        /// <summary>Localizable Discription - attribute determines if localized or not.</summary>
        /// <param name="key">Resource key - string name to localize method/property/component for categories.</param>
        public LocalizableCategoryAttribute(string key) : base(key)
        {
        }

        /// <summary>Get the value of the attribute.</summary>
        /// <remarks>
        ///     Setting the Datasource connection
        ///     to a custom 'strongly' typed class needs to be set as such with correct spelling,
        ///     if we try and localize all we can get weird effects with those types as seen in
        ///     DesignerActionTableNamePropEditor etc.
        /// </remarks>
        protected override string GetLocalizedString(string value)
        {
            // The result is cached in the field. The lookup order is the base localization, then
            // the BdwResources strings, then the raw key.
            if (category == null)
                category = base.GetLocalizedString(value);

            if (category == null)
                category = BdwResources.GetString(value);	// resource can override

            if (category == null)
                category = value;

            return category;
        }
    }
}
