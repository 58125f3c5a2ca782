/*
 * Holds the settings of an XMI export: the project entity, the output file name and the chosen
 * encoding, plus static helpers that map between standard encoding names and alternate names. The
 * encoding table is read in rows of three strings, standard name first and alternate name second,
 * and each helper checks support through InterchangeUtils.isSupportedEncoding. getEncodings builds
 * the list offered by the encoding dialog, and getEncodingForJava turns a chosen standard name
 * into the alternate form when that form is supported.
 */
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.Wizards
{
    public class XMIExportData
    {
        private Elrevia.Together.OpenAPI3.Model.Elements.Entity project;
        private System.String fileName;
        private System.String encodingName; // default encoding
        /// <summary>
        /// Rows of three: standard name, alternate name, and a third column that none of these
        /// methods read. Every lookup steps through the table in strides of 3.
        /// </summary>
        private static readonly System.String[] appSupportedEncodings = {
            "ISO-8859-1", "ISO8859_1", "",
            "ISO-8859-2", "ISO8859_2", "",
            "ISO-8859-5", "ISO8859_5", "",
            "ISO-8859-7", "ISO8859_7", "",
            "windows-1250", "Cp1250", "",
            "windows-1251", "Cp1251", "",
            "windows-1252", "Cp1252", "",
            "Shift_JIS", "SJIS", "",
            "UTF-16", "UTF-16", "",
            "UTF-8", "UTF8", "",
            "US-ASCII", "ASCII", "" };
        
        public virtual bool isExportedPackage(Elrevia.Together.OpenAPI3.Model.Elements.Entity aPackage)
        {
            // Writing the literal first means a null metaclass gives false instead of throwing.
            return "EcoPackage".Equals(aPackage.getUniqueName().getMetaclass());
        }
        
        public virtual Elrevia.Together.OpenAPI3.Model.Elements.Entity getProject()
        {
            return project;
        }
        
        public virtual void  setProject(Elrevia.Together.OpenAPI3.Model.Elements.Entity value)
        {
            project = value;
        }
        
        public virtual System.String getProjectName()
        {
            // Needs a project to be set first; findDefaultFileName, and so setFileName(), depend
            // on it.
            return project.getUniqueName().getName();
        }
        
        public virtual System.String getFileName()
        {
            // In the developer environment a default name is swapped for a fixed path and stored,
            // so later calls return that path too.
            if (Elrevia.Together.XMIExchange.util.Diagnostic.isDeveloperEnvironment() && this.findDefaultFileName().Equals(this.fileName))
            {
                // special for developers
                this.fileName = "c:\\test.xml";
            }
            return fileName;
        }
        
        public virtual void  setFileName(System.String value)
        {
            fileName = value;
        }
        
        public virtual void  setFileName()
        {
            // set the default name
            this.fileName = this.findDefaultFileName();
        }
        
        private System.String findDefaultFileName()
        {
            // A project named "Shop" gives "Shop.xml".
            return getProjectName() + ".xml";
        }
        
        public virtual Elrevia.Together.OpenAPI3.Model.Elements.Model getModel()
        {
            return project.getModel();
        }
        
        public static System.String getDefaultEncoding()
        {
            // Index 27 is row 9 (3 × 9), first column, "UTF-8".
            return appSupportedEncodings[27];
        }
        
        public virtual void setEncoding(System.String encoding)
        {
            encodingName = encoding;
        }
        
        public virtual System.String getEncoding()
        {
            return encodingName;
        }
        
        public static System.String[] getEncodings()
        {
            // Two passes keep table order within each group. The first adds standard names whose
            // alternate name is supported, and the second appends standard names that are
            // supported directly and not yet listed. No name appears twice.
            int len = appSupportedEncodings.Length / 3;
            System.Collections.ArrayList encList = new System.Collections.ArrayList();
            int i;
            System.String enc, jEnc;
            for (i = 0; i < len; i++)
            {
                enc = appSupportedEncodings[3 * i];
                jEnc = appSupportedEncodings[3 * i + 1];
                if (InterchangeUtils.isSupportedEncoding(jEnc))
                {
                    encList.Add(enc);
                }
            }
            
            int j;
            System.String encoding;
            for (j = 0; j < len; j++)
            {
                encoding = appSupportedEncodings[3 * j];
                if (!encList.Contains(encoding) && InterchangeUtils.isSupportedEncoding(encoding))
                {
                    encList.Add(encoding);
                }
            }
            
            System.String[] encsArray = new System.String[encList.Count];
            encList.CopyTo(encsArray, 0);
            return encsArray;
        }
        
        public virtual System.String getEncodingForJava()
        {
            return getEncodingForJava(encodingName);
        }
        
        public static System.String getEncodingForJava(System.String enc)
        {
            if (enc != null)
            {
                int len = appSupportedEncodings.Length / 3;
                for (int i = 0; i < len; i++)
                {
                    // Only the standard names in the first column are matched here; an alternate
                    // name or an unknown name falls through and comes back unchanged.
                    if (enc == appSupportedEncodings[3 * i])
                    {
                        System.String javaenc = appSupportedEncodings[3 * i + 1];
                        // Falls back to the standard name when the alternate form is not
                        // supported.
                        if (!InterchangeUtils.isSupportedEncoding(javaenc))
                        {
                            javaenc = appSupportedEncodings[3 * i];
                        }
                        return javaenc;
                    }
                }
            }
            
            return enc;
        }
        
        public static bool isStandardEncoding(System.String enc)
        {
            bool b = false;
            if (enc != null)
            {
                System.String[] encodings = getEncodings();
                // Exact, case-sensitive match against the offered list, so "utf-8" returns false.
                for (int i = 0, len = encodings.Length; i < len; i++)
                {
                    if (enc == encodings[i])
                    {
                        b = true;
                        break;
                    }
                }
            }
            return b;
        }
        
        public static System.String findStandardEncoding(System.String enc)
        {
            System.String standardEnc = null;
            if (enc != null)
            {
                int len = appSupportedEncodings.Length / 3;
                for (int i = 0; i < len; i++)
                {
                    // Accepts either column, so "Cp1252" and "windows-1252" both find the same
                    // row. The search stops at the first matching row.
                    if (enc == appSupportedEncodings[3 * i + 1] || enc == appSupportedEncodings[3 * i])
                    {
                        // Gives the standard name when either form is supported, and null when
                        // neither is.
                        if (InterchangeUtils.isSupportedEncoding(appSupportedEncodings[3 * i]))
                        {
                            standardEnc = appSupportedEncodings[3 * i];
                        }
                        else if (InterchangeUtils.isSupportedEncoding(appSupportedEncodings[3 * i + 1]))
                        {
                            standardEnc = appSupportedEncodings[3 * i];
                        }
                        break;
                    }
                }
            }
            return standardEnc;
        }
        
        public XMIExportData()
        {
            fileName = "";
            // The encoding starts as UTF-8, and the file name stays empty until a setFileName
            // call.
            encodingName = getDefaultEncoding();
        }
    }
}
