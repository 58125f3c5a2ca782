// Stand-in for the component library's IniFiles unit over plain text files: [Section] lines and Name=Value
// lines, section and key names compared without case. TMemIniFile keeps the file in memory until UpdateFile;
// TIniFile writes each change through at once, as the system's profile calls do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.IniFiles
{
    public class Unit { }

    public abstract class TCustomIniFile : IDisposable
    {
        sealed class Section
        {
            public string Name;
            public readonly List<KeyValuePair<string, string>> Values = new List<KeyValuePair<string, string>>();
        }

        readonly List<Section> sections = new List<Section>();
        public readonly string FileName;

        protected TCustomIniFile(string FileName)
        {
            this.FileName = FileName;
            string path = Native(FileName);
            if (!File.Exists(path)) return;
            Section current = null;
            foreach (string raw in File.ReadAllLines(path, Elrevia.Delphi.System.Unit.AnsiEncoding))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';') continue;
                if (line[0] == '[' && line.EndsWith("]")) current = GetSection(line.Substring(1, line.Length - 2).Trim(), true);
                else if (current != null)
                {
                    int eq = line.IndexOf('=');
                    current.Values.Add(eq < 0 ? new KeyValuePair<string, string>(line, "") : new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1)));
                }
            }
        }

        static string Native(string fileName) => (fileName ?? "").Replace('\\', Path.DirectorySeparatorChar);

        Section GetSection(string name, bool create)
        {
            foreach (Section s in sections) if (string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) return s;
            if (!create) return null;
            var added = new Section { Name = name };
            sections.Add(added);
            return added;
        }

        static int IndexOfKey(Section s, string ident)
        {
            for (int i = 0; i < s.Values.Count; i++) if (string.Equals(s.Values[i].Key, ident, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public string ReadString(string Section, string Ident, string Default)
        {
            Section s = GetSection(Section, false);
            int i = s == null ? -1 : IndexOfKey(s, Ident);
            return i < 0 ? Default : s.Values[i].Value;
        }

        public virtual void WriteString(string Section, string Ident, string Value)
        {
            Section s = GetSection(Section, true);
            int i = IndexOfKey(s, Ident);
            var pair = new KeyValuePair<string, string>(Ident, Value ?? "");
            if (i < 0) s.Values.Add(pair); else s.Values[i] = pair;
        }

        /// <summary>
        /// int.TryParse takes no hex prefix, so $1F gives Default here, though the component
        /// library's ReadInteger reads it as hexadecimal.
        /// </summary>
        public int ReadInteger(string Section, string Ident, int Default) =>
            int.TryParse(ReadString(Section, Ident, ""), out int v) ? v : Default;
        public void WriteInteger(string Section, string Ident, int Value) => WriteString(Section, Ident, Value.ToString());

        /// <summary>The key names of a section into Strings (cleared first).</summary>
        public void ReadSection(string Section, TStrings Strings)
        {
            Strings.BeginUpdate();
            try
            {
                Strings.Clear();
                Section s = GetSection(Section, false);
                if (s != null) foreach (var pair in s.Values) Strings.Add(pair.Key);
            }
            finally { Strings.EndUpdate(); }
        }

        public void ReadSections(TStrings Strings)
        {
            Strings.BeginUpdate();
            try
            {
                Strings.Clear();
                foreach (Section s in sections) Strings.Add(s.Name);
            }
            finally { Strings.EndUpdate(); }
        }

        /// <summary>The Name=Value lines of a section into Strings (cleared first).</summary>
        public void ReadSectionValues(string Section, TStrings Strings)
        {
            Strings.BeginUpdate();
            try
            {
                Strings.Clear();
                Section s = GetSection(Section, false);
                if (s != null) foreach (var pair in s.Values) Strings.Add(pair.Key + "=" + pair.Value);
            }
            finally { Strings.EndUpdate(); }
        }

        public virtual void EraseSection(string Section)
        {
            Section s = GetSection(Section, false);
            if (s != null) sections.Remove(s);
        }

        /// <summary>Writes the sections back to the file.</summary>
        public virtual void UpdateFile()
        {
            var sb = new StringBuilder();
            foreach (Section s in sections)
            {
                sb.Append('[').Append(s.Name).Append("]\r\n");
                foreach (var pair in s.Values) sb.Append(pair.Key).Append('=').Append(pair.Value).Append("\r\n");
                sb.Append("\r\n");
            }
            File.WriteAllText(Native(FileName), sb.ToString(), Elrevia.Delphi.System.Unit.AnsiEncoding);
        }

        public virtual void Dispose() { }
        public void Free() => TObjectHelper.Free(this);
    }

    /// <summary>Keeps the file in memory; UpdateFile writes it.</summary>
    public class TMemIniFile : TCustomIniFile
    {
        public TMemIniFile(string FileName) : base(FileName) { }
    }

    /// <summary>Writes each change to the file at once.</summary>
    public class TIniFile : TCustomIniFile
    {
        /// <summary>
        /// The file is read only once, here; on Windows the component library's TIniFile asks the
        /// system's profile calls at each read, so it also sees later edits to the file.
        /// </summary>
        public TIniFile(string FileName) : base(FileName) { }
        /// <summary>
        /// Each change rewrites the whole file from memory, dropping the ';' comment lines the
        /// constructor skipped; the system's profile calls keep comments and other lines as they
        /// were.
        /// </summary>
        public override void WriteString(string Section, string Ident, string Value) { base.WriteString(Section, Ident, Value); UpdateFile(); }
        public override void EraseSection(string Section) { base.EraseSection(Section); UpdateFile(); }
    }
}
