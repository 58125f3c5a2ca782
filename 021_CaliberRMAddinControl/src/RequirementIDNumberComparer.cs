using System;
using System.Collections;
using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// Compares IRequirement objects by their IDNumber
	/// </summary>
	public class RequirementIDNumberComparer : IComparer
	{
		public int Compare(Object a, Object b)
		{
			// The sign of the IDNumber difference gives the order, and equal IDNumbers compare as
			// 0.
			return ((IRequirement)a).IDNumber - ((IRequirement)b).IDNumber;
		}
	}
}
