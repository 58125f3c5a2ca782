/*
 * Keeps the connection settings as named text entries. The database path goes into
 * PropertyDictionary under "Database", and the role name, server character set, SQL dialect, lock
 * waiting and commit-retain settings go into OptionsDictionary under the key constants. The typed
 * properties convert on the way in and out, so integers and booleans are stored as their ToString
 * text and parsed back with Convert. The constructor gives every property a value, so each getter
 * finds its entry before any caller sets one.
 */
using System;
using System.ComponentModel;
using Elrevia.Data.Common;

namespace Elrevia.Data.Interbase
{
    [Serializable]
    public class IBConnectionString : RenverelConnectionString
    {
        //Strings
        protected const string SRoleName = "RoleName";
        /// <summary>
        /// Key names for OptionsDictionary entries; each typed property reads and writes the entry
        /// under its constant, so changing one of these strings changes which entry is used.
        /// </summary>
        protected const string SSQLDialect = "SQLDialect";
        protected const string SServerCharSet = "ServerCharSet";
        protected const string SWaitOnLocks = "WaitOnLocks";
        protected const string SCommitRetain = "CommitRetain";
        protected const string SInterbase = "Interbase";
        //Default Values
        protected const string VendorClientName = "gds32.dll";
        protected const string DefDatabase = @"database.gdb";
        protected const string DefUserName = "sysdba";
        protected const string DefPassword = "masterkey";
        protected const string DefRoleName = "myrole";
        /// <summary>
        /// RoleName and SQLDialect carry DefaultValue attributes built from DefRoleName and
        /// DefSQLDialect, so a designer treats the constructor's values as defaults only while the
        /// two stay the same.
        /// </summary>
        protected const int DefSQLDialect = 3;


        public IBConnectionString()
        {
            this.SetProvider(SInterbase);
            RoleName = DefRoleName;
            ServerCharSet = string.Empty;
            WaitOnLocks = false;
            CommitRetain = false;
            DefaultVendorClient = VendorClientName;
            SQLDialect = DefSQLDialect;
            // CWD uses Relative Paths
            Database = DefDatabase;
            UserName = DefUserName;
            Password = DefPassword;
        }

        #region "Properties"

        /// <summary>
        /// At design time the property grid edits Database with a file-open dialog.
        /// </summary>
        [Editor(typeof(System.Windows.Forms.Design.FileNameEditor), (typeof(System.Drawing.Design.UITypeEditor)))]
        [Category("Connection")]
        public string Database
        {
            get
            {
                return this.PropertyDictionary["Database"];
            }
            set
            {
                this.PropertyDictionary["Database"] = value;
            }
        }

        [DefaultValue(DefRoleName)]
        [Category("Options")]
        public string RoleName
        {
            get
            {
                return this.OptionsDictionary[SRoleName];
            }
            set
            {
                this.OptionsDictionary[SRoleName] = value;
            }
        }

        [Category("Options")]
        [DefaultValue("")]
        public string ServerCharSet
        {
            get
            {
                return this.OptionsDictionary[SServerCharSet];
            }
            set
            {
                this.OptionsDictionary[SServerCharSet] = value;
            }
        }

        [DefaultValue(DefSQLDialect)]
        [Category("Options")]
        public int SQLDialect
        {
            get
            {
                // The dialect is stored as text: Convert.ToInt32 turns a null entry into 0 and
                // throws FormatException for text that is not a whole number.
                return Convert.ToInt32(this.OptionsDictionary[SSQLDialect]);
            }
            set
            {
                this.OptionsDictionary[SSQLDialect] = value.ToString();
            }
        }

        [DefaultValue(false)]
        [Category("Options")]
        public bool WaitOnLocks
        {
            get
            {
                // bool.ToString stores "True" or "False", which Convert.ToBoolean reads back; a
                // null entry reads as false, and other text such as "1" throws FormatException.
                return Convert.ToBoolean(this.OptionsDictionary[SWaitOnLocks]);
            }
            set
            {
                this.OptionsDictionary[SWaitOnLocks] = value.ToString();
            }
        }

        [DefaultValue(false)]
        [Category("Options")]
        public bool CommitRetain
        {
            get
            {
                return Convert.ToBoolean(this.OptionsDictionary[SCommitRetain]);
            }
            set
            {
                this.OptionsDictionary[SCommitRetain] = value.ToString();
            }
        }

        #endregion
    }
}
