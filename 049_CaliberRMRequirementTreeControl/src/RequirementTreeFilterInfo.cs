using Starbase.CaliberRM.Interop;

namespace CaliberRM.RequirementTreeControl
{
	/// <summary>
	/// What the tree keeps for each requirement node: the server's node, the requirement it shows,
	/// and the test of that requirement against a filter.
	/// </summary>
	public class RequirementTreeFilterInfo
	{
		private RequirementTreeNode treeNode;
		private Requirement requirement;

		public RequirementTreeFilterInfo(RequirementTreeNode TreeNode, Requirement AssociatedRequirement)
		{
			treeNode = TreeNode;
			requirement = AssociatedRequirement;
		}

		public RequirementTreeNode RequirementTreeNode { get { return treeNode; } }
		public Requirement AssociatedRequirement { get { return requirement; } set { requirement = value; } }

		/// <summary>
		/// True when the requirement has every value the filter sets: owner, status, priority, and
		/// a responsible group or a responsible user.
		/// </summary>
		public bool Matches(FilterSettings filter)
		{
			if (!filter.OwnerFilter.Equals("") && (requirement.Owner == null || !requirement.Owner.Name.Equals(filter.OwnerFilter)))
				return false;
			if (!filter.StatusFilter.Equals("") && !filter.StatusFilter.Equals(requirement.Status.SelectedValue))
				return false;
			if (!filter.PriorityFilter.Equals("") && !filter.PriorityFilter.Equals(requirement.Priority.SelectedValue))
				return false;
			if (filter.ResponsibleGroupFilter.Equals("") && filter.ResponsibleUserFilter.Equals(""))
				return true;
			foreach (GroupMemberAssignment assignment in requirement.Responsibilities)
			{
				if (!filter.ResponsibleGroupFilter.Equals("") && assignment.Group.Name.Equals(filter.ResponsibleGroupFilter))
					return true;
				foreach (user member in assignment.AssignedMembers)
					if (!filter.ResponsibleUserFilter.Equals("") && member.Name.Equals(filter.ResponsibleUserFilter))
						return true;
			}
			return false;
		}
	}
}
