/*
 * Orders dotted sequence-number strings numerically, part by part, and serves as the comparer of a
 * sorted list. The first part that differs decides the result, and when one string is a prefix of
 * the other, the shorter one sorts first.
 */
using System;
using System.Collections;
using Elrevia.Together.XMIExchange.elements;
namespace Elrevia.Together.XMIExchange.util
{
	public partial class XMI11Import
	{
		/// <summary>
		/// Compares dotted sequence numbers such as "1.2.3" part by part as numbers.
		/// </summary>
		public class SequenceNumberComparator : System.Collections.IComparer
		{

			#region IComparer Members
			public virtual int compare(System.Object o1, System.Object o2)
			{
				System.String s1 = (System.String) o1;
				System.String s2 = (System.String) o2;
				// Empty parts are dropped, so "1..2" compares like "1.2".
				System.String[] tokens1 = s1.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
				System.String[] tokens2 = s2.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
				int result = 0;
				int index = 0;
				// "1.10" against "1.9" compares 10 with 9 and returns 1, unlike a plain string
				// comparison.
				while (index < tokens1.Length && index < tokens2.Length && result == 0)
				{
					// A non-numeric part makes int.Parse throw a FormatException.
					int number1 = int.Parse(tokens1[index], System.Globalization.CultureInfo.InvariantCulture);
					int number2 = int.Parse(tokens2[index], System.Globalization.CultureInfo.InvariantCulture);
					if (number1 != number2)
					{
						if (number1 > number2)
						{
							result = 1;
						}
						else
						{
							result = -1;
						}
					}
					index++;
				}
				if (result == 0)
				{
					// With an equal shared prefix, the longer string sorts after: "1.2.1" comes
					// after "1.2".
					if (index < tokens1.Length && index >= tokens2.Length)
					{
						result = 1;
					}
					if (index >= tokens1.Length && index < tokens2.Length)
					{
						result = -1;
					}
				}
				return result;
			}

			/// <summary>
			/// Forwards to the virtual compare, so an override there changes the ordering.
			/// </summary>
			int System.Collections.IComparer.Compare(System.Object o1, System.Object o2)
			{
				return compare(o1, o2);
			}
			#endregion
		}
	}
}
