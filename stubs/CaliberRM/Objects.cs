// Stand-in for the requirements server SDK (Starbase.CaliberRM.Interop): the server's objects
// (users, groups, projects, baselines, requirement types, requirements and the requirement tree).
using System;
using System.Collections;

namespace Starbase.CaliberRM.Interop
{
	public class CaliberObject
	{
		public string Name { get; internal set; }
		public override string ToString() { return Name; }
	}

	public interface IUser { string Name { get; } }

	public class user : CaliberObject, IUser
	{
		internal string Password;
	}

	public class Group : CaliberObject { }

	public class Project : CaliberObject
	{
		internal Project() { Baselines = new Collection(); RequirementTypes = new Collection(); }
		public ProjectID ProjectID { get; internal set; }
		public string Description { get; internal set; }
		public bool SecurityDisabled { get; internal set; }
		public bool AllowsDescriptionMapping { get; internal set; }
		public bool AllowsDescriptionSharing { get; internal set; }
		public Collection Baselines { get; private set; }
		internal Collection RequirementTypes { get; private set; }
	}

	public class Baseline : CaliberObject
	{
		public readonly int TYPE_DELETED = 2;

		internal Session Session;
		public int IDNumber { get; internal set; }
		public int Type { get; internal set; }
		internal Project Project { get; set; }

		/// <summary>
		/// Built from the server's requirements on first use and kept in the session's
		/// requirement-tree cache until that cache is cleared.
		/// </summary>
		public RequirementTree RequirementTree
		{
			get
			{
				ObjectCache cache = Session.getManager("com.starbase.caliber.RequirementTree").Cache;
				if (!cache.Items.ContainsKey(this))
					cache.Items[this] = new RequirementTree(Session, this);
				return (RequirementTree)cache.Items[this];
			}
		}
	}

	public class RequirementType : CaliberObject
	{
		internal int IDNumber;
		internal Project Project;
		public string Tag { get; internal set; }
		public string Description { get; internal set; }
	}

	public class Description
	{
		public string Text { get; internal set; }
	}

	public interface IRequirement
	{
		int IDNumber { get; }
		string Name { get; }
	}

	/// <summary>One version of a requirement, as fetched from the server for one baseline.</summary>
	public class Requirement : CaliberObject, IRequirement
	{
		internal Requirement()
		{
			AttributeValues = new Collection();
			TracesFrom = new Collection();
			TracesTo = new Collection();
			DocumentReferences = new Collection();
			Responsibilities = new Collection();
		}
		public int IDNumber { get { return RequirementID.IDNumber; } }
		public RequirementID RequirementID { get; internal set; }
		public double Version { get { return Convert.ToDouble(RequirementID.MajorVersionNumber + "." + RequirementID.MinorVersionNumber, System.Globalization.CultureInfo.InvariantCulture); } }
		public Project Project { get; internal set; }
		public Baseline Baseline { get; internal set; }
		public RequirementType RequirementType { get; internal set; }
		public Description Description { get; internal set; }
		public user Owner { get; internal set; }
		public UDAListValue Status { get; internal set; }
		public UDAListValue Priority { get; internal set; }
		public string Validation { get; internal set; }
		public Collection AttributeValues { get; private set; }
		public Collection TracesFrom { get; private set; }
		public Collection TracesTo { get; private set; }
		public Collection DocumentReferences { get; private set; }
		public Collection Responsibilities { get; private set; }
		public History History { get; internal set; }
	}

	public class trace
	{
		public CaliberObject FromObject { get; internal set; }
		public CaliberObject ToObject { get; internal set; }
		public bool Suspect { get; internal set; }
	}

	public class DocumentReference
	{
		public bool KeyReference { get; internal set; }
	}

	public class FileReference : DocumentReference { public string path { get; internal set; } }
	public class TextReference : DocumentReference { public string Text { get; internal set; } }
	public class WebReference : DocumentReference { public string URL { get; internal set; } }

	public class GroupMemberAssignment
	{
		internal GroupMemberAssignment() { AssignedMembers = new Collection(); }
		public Group Group { get; internal set; }
		public Collection AssignedMembers { get; private set; }
	}

	public class Version
	{
		public int MajorVersion { get; internal set; }
		public int MinorVersion { get; internal set; }
	}

	public class History
	{
		internal History() { Revisions = new Collection(); }
		public Collection Revisions { get; private set; }
	}

	public class HistoryRevision
	{
		internal HistoryRevision() { Changes = new Collection(); }
		public Version Version { get; internal set; }
		public double OLEDate { get; internal set; }
		public Collection Changes { get; private set; }
	}

	public class HistoryChange
	{
		public string fieldName { get; internal set; }
		public object OldValue { get; internal set; }
		public object NewValue { get; internal set; }
	}

	/// <summary>A baseline's requirements: the project at the root, its requirement types below it,
	/// and each type's requirements nested as on the server.</summary>
	public class RequirementTree
	{
		internal RequirementTree(Session session, Baseline baseline)
		{
			Root = new RequirementTreeNode(baseline.Project.Name, baseline.Project.ProjectID, "");
			int typeNumber = 0;
			foreach (RequirementType type in baseline.Project.RequirementTypes)
			{
				RequirementTreeNode typeNode = new RequirementTreeNode(type.Name, new CaliberObjectID(type.IDNumber), "");
				typeNode.RequirementType = type;
				Root.Children.Add(typeNode);
				AddChildren(session, typeNode, session.Data.TopRequirements(type), baseline, (++typeNumber) + ".");
			}
		}

		private static void AddChildren(Session session, RequirementTreeNode parent, IList children, Baseline baseline, string prefix)
		{
			int number = 0;
			foreach (StandInData.Req req in children)
			{
				if (req.Deleted) continue;
				RequirementTreeNode node = new RequirementTreeNode((string)req.Fields["Name"],
					new RequirementID(req.ID, req.Major, req.Minor, baseline.IDNumber), prefix + (++number));
				node.SerialNumber = req.Type.Tag + req.ID;
				parent.Children.Add(node);
				AddChildren(session, node, req.Children, baseline, node.HierarchyNumber + ".");
			}
		}

		public RequirementTreeNode Root { get; private set; }
	}

	public class RequirementTreeNode
	{
		internal RequirementTreeNode(string name, CaliberObjectID id, string hierarchyNumber)
		{
			Name = name;
			AssociatedObjectID = id;
			HierarchyNumber = hierarchyNumber;
			Children = new Collection();
		}

		public string Name { get; private set; }
		/// <summary>The project's ID at the root, the requirement's ID (with its version) below the types.</summary>
		public CaliberObjectID AssociatedObjectID { get; private set; }
		/// <summary>Set on requirement-type nodes only.</summary>
		public RequirementType RequirementType { get; internal set; }
		internal bool IsRequirement { get { return AssociatedObjectID is RequirementID; } }
		public string HierarchyNumber { get; private set; }
		public string SerialNumber { get; internal set; }
		public Collection Children { get; private set; }

		/// <summary>Searches this node and everything below it; null when the requirement is not there.</summary>
		public RequirementTreeNode findRequirementNode(int idNumber)
		{
			if (IsRequirement && AssociatedObjectID.IDNumber == idNumber)
				return this;
			foreach (RequirementTreeNode child in Children)
			{
				RequirementTreeNode found = child.findRequirementNode(idNumber);
				if (found != null) return found;
			}
			return null;
		}
	}
}
