/*
 * Builds a name from a prefix and the next free positive number not used by the names an
 * enumerator yields. An optional Extractor turns each item into its name value, and an optional
 * Condition rejects candidate names. The enumerator is read to its end, and numbers seen ahead of
 * the candidate are kept in indexList.
 */
using System;
using System.Collections;

namespace Elrevia.Together.Util
{
	public class NameUtil
	{
		public static string NewIndexedName (IEnumerator enumerator, string prefix)
		{
			return NewIndexedName(enumerator, prefix, null, null);
		}

		public static string NewIndexedName (IEnumerator enumerator, string prefix, Extractor extractor)
		{
			return NewIndexedName(enumerator, prefix, extractor, null);
		}

		public static string NewIndexedName (IEnumerator enumerator, string prefix, Extractor extractor, Condition ignoreCondition)
		{
			int newIndex = 1;
			string newIndexString = "1";
			IList indexList = new ArrayList();
			while (enumerator.MoveNext()) {
				Object item = enumerator.Current;
				Object nameValue = extractor==null ? item : extractor.Extract(item);
				if (nameValue != null) {
					string name = nameValue.ToString();
					if (name.StartsWith(prefix)) {
						string suffix = name.Substring(prefix.Length);
						// For prefix "Item" and names "Item3", "Item1", "Item2": "3" is stored,
						// "1" moves the candidate to 2, and "2" moves it to 3, which clashes with
						// the stored 3, so the result is "Item4".
						if (suffix.Equals(newIndexString)) {
							newIndex++;
							while (true) {
								newIndexString = newIndex.ToString();
								if ((ignoreCondition!=null) && ignoreCondition.Execute(prefix+newIndexString)) {
									newIndex++;
									continue;
								}
								bool conflict = false;
								// Stored numbers below the candidate can no longer clash and are
								// dropped; a stored number equal to the candidate bumps it and
								// rechecks.
								for (int i=0; i<indexList.Count; ) {
									string indexString = (string)indexList[i];
									int index = Int32.Parse(indexString);
									if (index < newIndex) {
										indexList.RemoveAt(i);
										continue;
									}
									if (index == newIndex) {
										conflict = true;
										newIndex++;
										break;
									}
									i++;
								}
								if (!conflict) {
									break;
								}
							}
						}
						else {
							try {
								// Suffixes that don't parse as integers are skipped. Numbers above
								// the candidate are kept so it can step over them later.
								int index = Int32.Parse(suffix);
								if (index > newIndex) {
									indexList.Add(suffix);
								}
							}
							catch (Exception) {
							}
						}
					}
				}
			}
			return prefix + newIndexString;
		}
	}

	public interface Extractor {

		object Extract (object source);
	}

	public interface Condition {

		bool Execute (object obj);
	}
}
