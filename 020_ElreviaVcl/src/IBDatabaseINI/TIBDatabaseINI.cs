/*
 * Keeps a database's connection settings in fields that move between three places: an ini section,
 * this component and a TIBDatabase. SaveToINI and ReadFromINI open the file named by IniFileName
 * anew for each call. WriteToDatabase pushes the fields into a database's name, dialect and Params
 * lines, and ReadFromDatabase pulls them back, using Value to find each parameter line by its
 * name.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IniFiles;

namespace Elrevia.Vcl.IBDatabaseINI
{
    /// <summary>
    /// A database's connection settings (name, user, password, role, dialect, character set) kept
    /// in a section of an ini file: saved from and read into the component, and handed to a
    /// TIBDatabase.
    /// </summary>
    public class TIBDatabaseINI : Component
    {
        internal TIBDatabase FDatabase;
        /// <summary>
        /// Null assignments through the properties become empty strings, so the empty-string tests
        /// in WriteToDatabase cover every unset value.
        /// </summary>
        internal string FDatabaseName = "", FUserName = "", FPassword = "", FSQLRole = "", FCharacterSet = "";
        /// <summary>
        /// Dialect 3 is also the fallback ReadFromINI uses when the key is absent.
        /// </summary>
        internal int FSQLDialect = 3;
        /// <summary>
        /// FSection is the one section that every key is written to and read from.
        /// </summary>
        internal string FFileName = "", FSection = "Database Settings";
        internal TIniFilePathOpt FUseAppPath = TIniFilePathOpt.ipoPathNone;

        public TIBDatabaseINI(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
        }

        /// <summary>The ini file's path: as given, beside the program, or relative to the program's directory.</summary>
        public string IniFileName()
        {
            // With ipoPathRelative and FFileName "db.ini", the result is db.ini inside the folder
            // of the path LocalServerPath() returns; any value other than the two handled cases
            // returns FFileName unchanged.
            switch (FUseAppPath)
            {
                case TIniFilePathOpt.ipoPathToServer: return Unit.LocalServerPath(FFileName);
                case TIniFilePathOpt.ipoPathRelative: return Path.Combine(Path.GetDirectoryName(Unit.LocalServerPath()), FFileName);
                default: return FFileName;
            }
        }

        public void SaveToINI()
        {
            // The file object is freed in finally even when a write throws; the key names match
            // the ones ReadFromINI reads.
            TIniFile ini = new TIniFile(IniFileName());
            try
            {
                ini.WriteString(FSection, "Database", FDatabaseName);
                ini.WriteString(FSection, "User Name", FUserName);
                ini.WriteString(FSection, "Password", FPassword);
                ini.WriteString(FSection, "Role", FSQLRole);
                ini.WriteInteger(FSection, "SQL Dialect", FSQLDialect);
                ini.WriteString(FSection, "Character Set", FCharacterSet);
            }
            finally
            {
                ini.Free();
            }
        }

        public void ReadFromINI()
        {
            TIniFile ini = new TIniFile(IniFileName());
            try
            {
                FDatabaseName = ini.ReadString(FSection, "Database", "");
                FUserName = ini.ReadString(FSection, "User Name", "");
                FPassword = ini.ReadString(FSection, "Password", "");
                FSQLRole = ini.ReadString(FSection, "Role", "");
                // Missing keys fall back to empty strings and dialect 3, so reading a file that
                // lacks the section resets every setting.
                FSQLDialect = ini.ReadInteger(FSection, "SQL Dialect", 3);
                FCharacterSet = ini.ReadString(FSection, "Character Set", "");
            }
            finally
            {
                ini.Free();
            }
        }

        /// <summary>Gives DB (Database when null) these settings as its name, parameters and dialect.</summary>
        public void WriteToDatabase(TIBDatabase DB)
        {
            // A null argument uses Database instead; if that is null too, the next line throws.
            DB = DB ?? FDatabase;
            DB.DatabaseName = FDatabaseName;
            // Params is rebuilt from scratch, so any other lines already there are dropped, and an
            // empty setting adds no line at all, e.g. a blank password writes no password line.
            DB.Params.Clear();
            if (FUserName != "") DB.Params.Add("user_name=" + FUserName);
            if (FPassword != "") DB.Params.Add("password=" + FPassword);
            if (FSQLRole != "") DB.Params.Add("sql_role_name=" + FSQLRole);
            if (FCharacterSet != "") DB.Params.Add("lc_ctype=" + FCharacterSet);
            DB.SQLDialect = FSQLDialect;
        }

        /// <summary>Takes the settings of Database.</summary>
        public void ReadFromDatabase()
        {
            FDatabaseName = FDatabase.DatabaseName;
            FSQLDialect = FDatabase.SQLDialect;
            // Each setting not found among the parameter lines becomes an empty string.
            FUserName = Value("user_name");
            FPassword = Value("password");
            FSQLRole = Value("sql_role_name");
            FCharacterSet = Value("lc_ctype");
        }

        string Value(string Name)
        {
            for (int i = 0; i < FDatabase.Params.Count; i++)
            {
                // Names are compared after trimming and lower-casing, so " USER_NAME " matches,
                // and either the bare name or the name with Unit.DPBPrefix in front counts.
                string n = FDatabase.Params.get_Names(i).Trim().ToLowerInvariant();
                if (n == Name || n == Elrevia.Vcl.IBDatabase.Unit.DPBPrefix + Name)
                {
                    string line = FDatabase.Params.get_Strings(i);
                    // Everything after the first '=' is the value, untrimmed; the first matching
                    // line wins.
                    return line.Substring(line.IndexOf('=') + 1);
                }
            }
            return "";
        }

        public TIBDatabase Database { get => FDatabase; set => FDatabase = value; }
        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
        public string Username { get => FUserName; set => FUserName = value ?? ""; }
        public string Password { get => FPassword; set => FPassword = value ?? ""; }
        public string SQLRole { get => FSQLRole; set => FSQLRole = value ?? ""; }
        public int SQLDialect { get => FSQLDialect; set => FSQLDialect = value; }
        public string CharacterSet { get => FCharacterSet; set => FCharacterSet = value ?? ""; }
        public string FileName { get => FFileName; set => FFileName = value ?? ""; }
        public string Section { get => FSection; set => FSection = value ?? ""; }
        public TIniFilePathOpt UseAppPath { get => FUseAppPath; set => FUseAppPath = value; }

        static TIBDatabaseINI()
        {
            // Forces the class constructor of Unit to run before this type is first used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
