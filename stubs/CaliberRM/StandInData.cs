// Stand-in for the requirements server SDK (Starbase.CaliberRM.Interop): reads the server's data
// file (users, groups, list attributes, projects with baselines, requirement types and
// requirements with their history) and builds requirement versions from it.
using System;
using System.Collections;
using System.Globalization;
using System.Xml.Linq;

namespace Starbase.CaliberRM.Interop
{
	internal class StandInData
	{
		internal const int STATUS_LIST = 2000003;
		internal const int PRIORITY_LIST = 2000004;

		internal class Req
		{
			internal int ID, Major, Minor;
			internal bool Deleted;
			internal RequirementType Type;
			internal XElement Element;
			internal Hashtable Fields = new Hashtable();
			internal ArrayList Children = new ArrayList();
		}

		internal Hashtable Users = new Hashtable(), Groups = new Hashtable(), Lists = new Hashtable(), Reqs = new Hashtable();
		internal Collection UserList = new Collection(), GroupList = new Collection(), Projects = new Collection();
		private readonly ArrayList baselines = new ArrayList(), topRequirements = new ArrayList();

		internal StandInData(string file)
		{
			XElement root = XDocument.Load(file).Root;
			foreach (XElement e in root.Elements("user"))
			{
				user u = new user { Name = (string)e.Attribute("name"), Password = (string)e.Attribute("password") };
				Users[u.Name] = u;
				UserList.Add(u);
			}
			foreach (XElement e in root.Elements("group"))
			{
				Group g = new Group { Name = (string)e.Attribute("name") };
				Groups[g.Name] = g;
				GroupList.Add(g);
			}
			foreach (XElement e in root.Elements("list"))
			{
				UDAList list = new UDAList { Name = (string)e.Attribute("name"), IDNumber = (int)e.Attribute("id") };
				list.UITypeName = list.UI_NAME_SSL;
				foreach (string value in Split((string)e.Attribute("values"), ','))
					list.ListValues.Add(value);
				Lists[list.IDNumber] = list;
			}
			foreach (XElement pe in root.Elements("project"))
			{
				Project p = new Project { Name = (string)pe.Attribute("name"), Description = (string)pe.Attribute("description") ?? "",
					ProjectID = new ProjectID((int)pe.Attribute("id")), SecurityDisabled = (bool?)pe.Attribute("securityDisabled") ?? false };
				foreach (XElement be in pe.Elements("baseline"))
				{
					Baseline b = new Baseline { Name = (string)be.Attribute("name"), IDNumber = (int)be.Attribute("id"), Project = p };
					if ((bool?)be.Attribute("deleted") ?? false) b.Type = b.TYPE_DELETED;
					p.Baselines.Add(b);
					baselines.Add(b);
				}
				foreach (XElement te in pe.Elements("type"))
				{
					RequirementType t = new RequirementType { Name = (string)te.Attribute("name"), Tag = (string)te.Attribute("tag"),
						Description = (string)te.Attribute("description") ?? "", IDNumber = (int)te.Attribute("id"), Project = p };
					p.RequirementTypes.Add(t);
					foreach (XElement re in te.Elements("requirement"))
						topRequirements.Add(ReadRequirement(re, t));
				}
				Projects.Add(p);
			}
		}

		private Req ReadRequirement(XElement e, RequirementType type)
		{
			Req r = new Req { ID = (int)e.Attribute("id"), Type = type, Element = e, Deleted = (bool?)e.Attribute("deleted") ?? false };
			ParseVersion((string)e.Attribute("version") ?? "1.0", out r.Major, out r.Minor);
			r.Fields["Name"] = (string)e.Attribute("name");
			r.Fields["Description"] = (string)e.Element("description") ?? "";
			foreach (string field in new string[] { "Owner", "Status", "Priority", "Validation" })
				r.Fields[field] = (string)e.Attribute(field.ToLower()) ?? "";
			Reqs[r.ID] = r;
			foreach (XElement child in e.Elements("requirement"))
				r.Children.Add(ReadRequirement(child, type));
			return r;
		}

		internal IList TopRequirements(RequirementType type)
		{
			ArrayList list = new ArrayList();
			foreach (Req r in topRequirements)
				if (r.Type == type) list.Add(r);
			return list;
		}

		/// <summary>
		/// Builds the requirement as it stood at the ID's version: the file holds the current
		/// values, and each later revision's changes are undone, newest first.
		/// </summary>
		internal Requirement BuildRequirement(RequirementID id)
		{
			Req r = (Req)Reqs[id.IDNumber];
			if (r == null || Compare(id.MajorVersionNumber, id.MinorVersionNumber, r.Major, r.Minor) > 0)
				throw new Exception("com.starbase.caliber.server.ObjectDoesNotExistException: requirement " + id.IDNumber);
			Hashtable fields = (Hashtable)r.Fields.Clone();
			History history = new History();
			ArrayList revisions = new ArrayList(System.Linq.Enumerable.ToArray(r.Element.Elements("revision")));
			for (int i = revisions.Count - 1; i >= 0; i--)
			{
				XElement re = (XElement)revisions[i];
				int major, minor;
				ParseVersion((string)re.Attribute("version"), out major, out minor);
				HistoryRevision rev = new HistoryRevision { Version = new Version { MajorVersion = major, MinorVersion = minor },
					OLEDate = DateTime.Parse((string)re.Attribute("date"), CultureInfo.InvariantCulture).ToOADate() };
				bool undo = Compare(major, minor, id.MajorVersionNumber, id.MinorVersionNumber) > 0;
				foreach (XElement ce in re.Elements("change"))
				{
					string field = (string)ce.Attribute("field");
					rev.Changes.Add(new HistoryChange { fieldName = field, OldValue = (string)ce.Attribute("old") ?? "", NewValue = (string)ce.Attribute("new") ?? "" });
					if (undo && fields.ContainsKey(field)) fields[field] = (string)ce.Attribute("old") ?? "";
				}
				if (!undo) history.Revisions.Add(rev);
			}

			Requirement req = new Requirement { Name = (string)fields["Name"], RequirementID = id, RequirementType = r.Type,
				Project = r.Type.Project, Description = new Description { Text = (string)fields["Description"] },
				Owner = (user)Users[(string)fields["Owner"]], Validation = (string)fields["Validation"], History = history };
			foreach (Baseline b in baselines)
				if (b.IDNumber == id.BaselineIDNumber) req.Baseline = b;
			if (req.Baseline == null)
				throw new Exception("com.starbase.caliber.server.ObjectDoesNotExistException: baseline " + id.BaselineIDNumber);
			req.Status = ListValue((UDAList)Lists[STATUS_LIST], (string)fields["Status"]);
			req.Priority = ListValue((UDAList)Lists[PRIORITY_LIST], (string)fields["Priority"]);
			req.AttributeValues.Add(req.Status);
			req.AttributeValues.Add(req.Priority);
			foreach (XElement ae in r.Element.Elements("attribute"))
				req.AttributeValues.Add(ReadAttributeValue(ae));

			foreach (string target in Split((string)r.Element.Attribute("tracesTo"), ','))
			{
				Req to = (Req)Reqs[int.Parse(target.TrimEnd('*'))];
				req.TracesTo.Add(new trace { FromObject = req, ToObject = new CaliberObject { Name = (string)to.Fields["Name"] }, Suspect = target.EndsWith("*") });
			}
			foreach (Req from in Reqs.Values)
				foreach (string target in Split((string)from.Element.Attribute("tracesTo"), ','))
					if (int.Parse(target.TrimEnd('*')) == r.ID)
						req.TracesFrom.Add(new trace { FromObject = new CaliberObject { Name = (string)from.Fields["Name"] }, ToObject = req, Suspect = target.EndsWith("*") });

			foreach (XElement de in r.Element.Elements("reference"))
			{
				bool key = (bool?)de.Attribute("key") ?? false;
				string kind = (string)de.Attribute("type");
				if (kind == "file") req.DocumentReferences.Add(new FileReference { path = de.Value, KeyReference = key });
				else if (kind == "web") req.DocumentReferences.Add(new WebReference { URL = de.Value, KeyReference = key });
				else req.DocumentReferences.Add(new TextReference { Text = de.Value, KeyReference = key });
			}
			// responsible="Group:member,member;Group2:member"
			foreach (string assignment in Split((string)r.Element.Attribute("responsible"), ';'))
			{
				string[] parts = assignment.Split(':');
				GroupMemberAssignment gma = new GroupMemberAssignment { Group = (Group)Groups[parts[0]] };
				foreach (string member in Split(parts.Length > 1 ? parts[1] : "", ','))
					gma.AssignedMembers.Add(Users[member]);
				req.Responsibilities.Add(gma);
			}
			return req;
		}

		private UDAListValue ListValue(UDAList list, string selected)
		{
			UDAListValue value = new UDAListValue { Attribute = list };
			int index = 0;
			foreach (string item in list.ListValues)
			{
				if (item == selected) { value.SelectedIndices.Add(index); value.SelectedObjects.Add(item); }
				index++;
			}
			return value;
		}

		/// <summary>type is text, integer, float, boolean, date, duration (with granularity), list or userlist.</summary>
		private AttributeValue ReadAttributeValue(XElement e)
		{
			string name = (string)e.Attribute("name"), type = (string)e.Attribute("type") ?? "text", text = (string)e.Attribute("value") ?? "";
			Attribute attribute = new Attribute { Name = name };
			attribute.UITypeName = type;
			switch (type)
			{
				case "integer": return new UDAIntegerValue { Attribute = attribute, Value = int.Parse(text) };
				case "float": return new UDAFloatValue { Attribute = attribute, Value = double.Parse(text, CultureInfo.InvariantCulture) };
				case "boolean": return new UDABooleanValue { Attribute = attribute, Value = bool.Parse(text) };
				case "date": return new UDADateValue { Attribute = attribute, Blank = text == "", OLEDate = text == "" ? 0 : DateTime.Parse(text, CultureInfo.InvariantCulture).ToOADate() };
				case "duration":
					return new UDADurationValue { Attribute = new UDADuration { Name = name, UITypeName = type, GranularityText = (string)e.Attribute("granularity") ?? "" },
						Value = double.Parse(text, CultureInfo.InvariantCulture) };
				case "list":
				case "userlist":
					UDAList list = new UDAList { Name = name };
					list.UITypeName = type == "list" ? list.UI_NAME_MSL : list.UI_NAME_MSUL;
					UDAListValue value = new UDAListValue { Attribute = list };
					int index = 0;
					foreach (string item in Split(text, ','))
					{
						list.ListValues.Add(type == "list" ? (object)item : Users[item]);
						value.SelectedIndices.Add(index++);
						value.SelectedObjects.Add(type == "list" ? (object)item : Users[item]);
					}
					return value;
				default: return new UDATextValue { Attribute = attribute, Value = text };
			}
		}

		private static string[] Split(string text, char separator)
		{
			return (text ?? "").Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static void ParseVersion(string version, out int major, out int minor)
		{
			string[] parts = version.Split('.');
			major = int.Parse(parts[0]);
			minor = parts.Length > 1 ? int.Parse(parts[1]) : 0;
		}

		private static int Compare(int major1, int minor1, int major2, int minor2)
		{
			return major1 != major2 ? major1.CompareTo(major2) : minor1.CompareTo(minor2);
		}
	}
}
