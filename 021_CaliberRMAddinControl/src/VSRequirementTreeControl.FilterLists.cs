using System;
using System.Collections;
using Starbase.CaliberRM.Interop;
using CaliberRMAddin.Util;

namespace CaliberRMAddin.Control
{
	public partial class VSRequirementTreeControl
	{
		/// <summary>
		/// Fills the lists the filter menu offers: the server's users and groups by name, and the
		/// values of the status and priority attributes in their own order. Each list is read
		/// from the server once per login; logging out clears them.
		/// </summary>
		private void PrepareCachedListsForFilters()
		{
			if (cachedSortedUsers == null)
				cachedSortedUsers = GetSortedNames(caliberSession.Users);
			if (cachedSortedGroups == null)
				cachedSortedGroups = GetSortedNames(caliberSession.Groups);
			if (cachedStatusOptions == null)
				cachedStatusOptions = GetListAttributeValues(CaliberRMAddinUtil.STATUS_UDA_ID);
			if (cachedPriorityOptions == null)
				cachedPriorityOptions = GetListAttributeValues(CaliberRMAddinUtil.PRIORITY_UDA_ID);
		}

		private ArrayList GetSortedNames(Collection caliberObjects)
		{
			ArrayList objects = new ArrayList();
			foreach (CaliberObject o in caliberObjects)
				objects.Add(o);
			objects.Sort(new VSRequirementTreeControl.CaliberObjectComparer());
			ArrayList names = new ArrayList();
			foreach (CaliberObject o in objects)
				names.Add(o.Name);
			return names;
		}

		private ArrayList GetListAttributeValues(int attributeID)
		{
			UDAList list = (UDAList)caliberSession.get(new AttributeIDFactoryClass().Create(attributeID));
			ArrayList values = new ArrayList();
			foreach (object value in list.ListValues)
				values.Add(Convert.ToString(value));
			return values;
		}
	}
}
