using System;

namespace CaliberRM.RequirementTreeControl
{
	public class FilterSettings
	{
		private string owner="";
		private string status="";
		private string priority="";
		private string responsibleGroup="";
		private string responsibleUser="";

		public FilterSettings(string OwnerFilter, string StatusFilter, string PriorityFilter, string ResponsibleGroupFilter, string ResponsibleUserFilter)
		{
			owner= OwnerFilter;
			status=StatusFilter;
			priority=PriorityFilter;
			responsibleGroup=ResponsibleGroupFilter;
			responsibleUser=ResponsibleUserFilter;
		}

		/// <summary>
		/// Inverse of SerializeObjectData: Base64 of UTF-8 text, five fields joined by '\n' in the
		/// order owner, status, priority, responsible group, responsible user.
		/// </summary>
		public FilterSettings(string base64SerializedObjectData)
		{
			try	{
				string strSerializedObject= System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(base64SerializedObjectData));

				// A field value containing '\n' would split into extra fields and shift the ones
				// after it.
				string[] sa= strSerializedObject.Split('\n');

				owner=sa[0];
				status=sa[1];
				priority=sa[2];
				responsibleGroup=sa[3];
				responsibleUser=sa[4];

			} catch(IndexOutOfRangeException) {
				TreeResources resources= new TreeResources();
				throw new Exception(String.Format(resources["ERROR_LOAD_FILTERSETTINGS"], base64SerializedObjectData));
			}
		}

		public FilterSettings()
		{
		}

		public void Clear()
		{
			owner="";
			status="";
			priority="";
			responsibleGroup="";
			responsibleUser="";
		}

		/// <summary>
		/// Serializes the filter object into a base64 filter string
		/// </summary>
		/// <returns>The filter string</returns>
		public string SerializeObjectData()
		{
			System.Text.StringBuilder sb= new System.Text.StringBuilder();
			sb.Append(owner);
			sb.Append('\n');
			sb.Append(status);
			sb.Append('\n');
			sb.Append(priority);
			sb.Append('\n');
			sb.Append(responsibleGroup);
			sb.Append('\n');
			sb.Append(responsibleUser);

			// UTF-8 encoding keeps non-ASCII characters, and ASCII-only values give the same bytes
			// as before.
			return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(sb.ToString()));
		}

		/// <summary>
		/// True when any field is non-empty; a null field makes this throw.
		/// </summary>
		public bool HasFilter { get{ return !(owner.Equals("") && status.Equals("") && priority.Equals("") && responsibleGroup.Equals("") && responsibleUser.Equals("")); } }
		public string OwnerFilter { get { return owner; } set { owner=value; } }
		public string StatusFilter { get { return status; } set { status=value; } }
		public string PriorityFilter { get { return priority; } set { priority=value; } }
		public string ResponsibleGroupFilter { get { return responsibleGroup; } set { responsibleGroup=value; } }
		public string ResponsibleUserFilter { get { return responsibleUser; } set { responsibleUser=value; } }
	}
}
