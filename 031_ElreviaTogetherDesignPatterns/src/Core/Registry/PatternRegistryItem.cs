/*
 * Describes one registry entry: its identity, parent link, classification, language, flags and the
 * diagram and shape-type metaclasses it applies to. The public properties are read-only; values
 * arrive through SetProperties and are written out through GetProperties, which use the same
 * string keys and DataConverter text so one output can feed the other. A runtime status bit set is
 * kept apart from the serialized data and changed through StatusOn and StatusOff.
 */
using System.Collections;
using System.ComponentModel;
using System.Text;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Globalization;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	internal class PatternRegistryItem : GlobalizedObject, IPatternRegistryItem
	{
		private string upid = "";
		private string parent = "";
		private string name = "";
		private string description = "";
		private string path = "";
		/// <summary>
		/// These defaults hold only before SetProperties; afterwards a missing "goal" key gives
		/// Design and a missing "category" key gives Unused, the DataConverter fallbacks.
		/// </summary>
		private PatternGoal goal = PatternGoal.SourceCode;
		private PatternType type = PatternType.CodePattern;
		private PatternCategory category = PatternCategory.Class;
		private string language = "";
		private bool isDefault = false;
		private bool bEnabled = true;
		private int status = 0;
		/// <summary>
		/// Sets keyed by metaclass name, with key and value the same string; an empty set means no
		/// restriction.
		/// </summary>
		private Hashtable diagrams = new Hashtable();
		private Hashtable containerMetaclasses = new Hashtable();

		public PatternRegistryItem() {}

		[Category("General")]
		public string Name
		{
			get { return this.name; }
		}

		[Browsable(false)]
		public string Description
		{
			get { return this.description; }
		}

		[Category("General")]
		public PatternGoal Goal
		{
			get { return this.goal; }
		}

		[Category("General")]
		public PatternType Type
		{
			get { return this.type; }
		}

		[Category("General")]
		public PatternCategory Category
		{
			get { return this.category; }
		}

		[Category("General")]
		public string Language
		{
			get { return this.language; }
		}

		[Category("General")]
		public string UPID
		{
			get { return this.upid; }
		}

		[Category("General")]
		public string Parent
		{
			get { return this.parent; }
		}

		[Description("File name")]
		public string Path
		{
			get { return this.path; }
		}

		public bool IsLanguageSpecific
		{
			// The language is trimmed first, so a value of "  " counts as not language specific.
			get { return this.language.Trim().Length > 0; }
		}

		public bool IsDefault
		{
			get { return this.isDefault; }
		}

		public bool Enabled
		{
			get { return this.bEnabled; }
		}

		[Browsable(false)]
		public int Status
		{
			get { return this.status; }
		}

		public bool IsSupportDiagram(string sMetaclass)
		{
			// An empty diagram set accepts every metaclass; otherwise the name must match a key
			// exactly.
			bool bSupported = true;
			if (this.diagrams.Count > 0)
			{
				bSupported = this.diagrams.ContainsKey(sMetaclass);
			}

			return bSupported;
		}

		public bool IsSupportShapetype(string sMetaclass)
		{
			// Same rule as IsSupportDiagram, applied to the container metaclasses.
			bool bSupported = true;
			if (this.containerMetaclasses.Count > 0)
			{
				bSupported = this.containerMetaclasses.ContainsKey(sMetaclass);
			}

			return bSupported;
		}

		// -------------------------------------------------------------------------
		// PROPERTIES
		// -------------------------------------------------------------------------
		[Description("Diagram Metaclasses")]
		public string Diagram
		{
			get
			{
				// Keys are joined with commas in hashtable enumeration order, which need not match
				// the order they were read in.
				StringBuilder ret = new StringBuilder();
				IDictionaryEnumerator enumerator = this.diagrams.GetEnumerator();
				while (enumerator.MoveNext())
				{
					string item = enumerator.Key as string;
					if (ret.Length > 0)
					{
						ret.Append(",");
					}
					ret.Append(item);
				}

				return ret.ToString();
			}
		}

		[Description("Shape Types")]
		public string ShapeType
		{
			get
			{
				StringBuilder ret = new StringBuilder();
				IDictionaryEnumerator enumerator = this.containerMetaclasses.GetEnumerator();
				while (enumerator.MoveNext())
				{
					string item = enumerator.Key as string;
					if (ret.Length > 0)
					{
						ret.Append(",");
					}
					ret.Append(item);
				}

				return ret.ToString();
			}
		}

		public override string GetPrefix()
		{
			return "$pattern_registry_item_";
		}

		// -------------------------------------------------------------------------
		// FOR SERIALIZATION
		// -------------------------------------------------------------------------
		public void GetProperties(Hashtable htReceiver)
		{
			// Uses Add, so htReceiver must not already hold any of these keys or an exception is
			// thrown; status is not written.
			htReceiver.Add("upid", this.upid);
			htReceiver.Add("parent-upid", this.parent);
			htReceiver.Add("name", this.name);
			htReceiver.Add("description", this.description);
			htReceiver.Add("path", this.path);
			htReceiver.Add("goal", DataConverter.PatternGoal2Str(this.goal));
			htReceiver.Add("type", DataConverter.PatternType2Str(this.type));
			htReceiver.Add("category", DataConverter.PatternCategory2Str(this.category));
			htReceiver.Add("language", this.language);
			htReceiver.Add("default", DataConverter.Bool2Str(this.isDefault));
			htReceiver.Add("enabled", DataConverter.Bool2Str(this.bEnabled));
			htReceiver.Add("diagrams", this.str(this.diagrams));
			htReceiver.Add("containerMetaclasses", this.str(this.containerMetaclasses));
		}

		public void SetProperties(Hashtable htSource)
		{
			this.upid = this.aStr(htSource, "upid");
			this.parent = this.aStr(htSource, "parent-upid");
			this.name = this.aStr(htSource, "name");
			this.description = this.aStr(htSource, "description");
			this.path = this.aStr(htSource, "path");
			this.goal = DataConverter.Str2PatternGoal(this.aStr(htSource, "goal"));
			this.type = DataConverter.Str2PatternType(this.aStr(htSource, "type"));
			this.category = DataConverter.Str2PatternCategory(this.aStr(htSource, "category"));
			this.language = this.aStr(htSource, "language");
			this.isDefault = DataConverter.Str2Bool(this.aStr(htSource, "default"));
			// Applied only when present, so an item whose source has no "enabled" key stays
			// enabled instead of taking Str2Bool's false default.
			string enabled = this.aStr(htSource, "enabled");
			if (enabled.Length > 0)
			{
				this.bEnabled = DataConverter.Str2Bool(enabled);
			}

			// str2 adds to the existing sets without clearing them, so calling SetProperties twice
			// merges both lists.
			this.str2(this.aStr(htSource, "diagrams"), this.diagrams);
			this.str2(this.aStr(htSource, "containerMetaclasses"), this.containerMetaclasses);
		}

		// -------------------------------------------------------------------------
		// FOR INTERNAL USE
		// -------------------------------------------------------------------------
		public void StatusOn(PatternStatus enFlag)
		{
			// status is a bit set: StatusOn ORs the flag in, StatusOff masks it out, and other
			// flags are left as they were.
			this.status |= (int) enFlag;
		}

		public void StatusOff(PatternStatus enFlag)
		{
			this.status &= ~(int) enFlag;
		}

		public bool HasStatus(PatternStatus enFlag)
		{
			return ((this.status & (int) enFlag) != 0);
		}

		// -------------------------------------------------------------------------
		// METHODS FOR SERIALIZATION
		// -------------------------------------------------------------------------
		private string aStr(Hashtable table, string sKey)
		{
			// A missing key reads as an empty string, which the DataConverter readers then turn
			// into their defaults.
			string value = "";
			object aValue = table[sKey];
			if (aValue != null)
			{
				value = aValue as string;
			}
			return value;
		}

		private string str(Hashtable value)
		{
			string result = "";
			int count = 0;
			IDictionaryEnumerator enumerator = value.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string item = enumerator.Key as string;
				if (count > 0)
				{
					result += ",";
				}
				result += item;
				++count;
			}
			return result;
		}

		private void str2(string sValue, Hashtable table)
		{
			// Inverse of str: " a, ,b " yields the entries "a" and "b", with spaces trimmed and
			// blank items dropped.
			string[] items = sValue.Split(new char[] { ',' });
			for (int nIndex = 0; nIndex < items.Length; nIndex++)
			{
				string item = items[nIndex].Trim();
				if (item.Length > 0)
				{
					table[item] = item;
				}
			}
		}
	}
}
