/*
 * Holds the settings of one commenting style and turns them into a single Base64 string and back.
 * SerializeObjectData joins ten fixed fields and then each escape key/value pair with newline
 * separators. It ASCII-encodes that text and Base64-encodes the bytes. The string constructor
 * reverses those steps and reads each field by position, so both sides must keep the same field
 * order. The parameterless constructor gives empty texts, line commenting, an 80-character limit
 * and regions off.
 */
using System;
using System.Collections;
using System.Text;

namespace CaliberRMAddin.Util
{
	public class CommentingScheme
	{
		/// <summary>
		/// Maps each escape key to its replacement text; the pairs are written after the fixed
		/// fields.
		/// </summary>
		private Hashtable regionTitleEscapeChars;
		private string name, commentLinePrefix, beginBlockText, endBlockText, separatorLinePattern, beginRegionFormat, endRegionFormat;
		private CommentType commentingStyle;
		private uint maximumLineLength;
		private bool useRegion;

		public CommentingScheme()
		{
			name = "";
			commentLinePrefix = beginBlockText = endBlockText = separatorLinePattern = beginRegionFormat = endRegionFormat = "";
			commentingStyle = CommentType.LineCommenting;
			maximumLineLength = 80;
			useRegion = false;

			regionTitleEscapeChars = new Hashtable();
		}

		/// <summary>
		/// Fields are read by index: 0 name, 1 style as an integer, 2 to 5 texts, 6 line length, 7
		/// region flag (nonzero means true), 8 and 9 region formats, then key/value pairs from 10
		/// on.
		/// </summary>
		public CommentingScheme(string base64SerializedObjectData)
		{
			try
			{
				string data = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(base64SerializedObjectData));
				string [] pieces = data.Split(new char[] {'\n'});
				name = pieces[0];
				commentingStyle = (CommentType)Convert.ToInt32(pieces[1]);
				commentLinePrefix = pieces[2];
				beginBlockText = pieces[3];
				endBlockText = pieces[4];
				separatorLinePattern = pieces[5];
				maximumLineLength = Convert.ToUInt32(pieces[6]);
				useRegion = (Convert.ToInt32(pieces[7]) != 0);
				beginRegionFormat = pieces[8];
				endRegionFormat = pieces[9];

				regionTitleEscapeChars = new Hashtable((pieces.Length - 10));

				// Pairs step by two: with 14 pieces, i takes 10 and 12, giving two entries; a
				// leftover key without a value makes pieces[i + 1] overrun and lands in the catch
				// below.
				for (int i = 10; i < pieces.Length; i = i + 2)
					regionTitleEscapeChars[pieces[i]] = pieces[i + 1];
			}
			catch (IndexOutOfRangeException)
			{
				// Only a missing field is handled here: it is logged and rethrown as a plain
				// Exception whose message carries the input. A non-numeric field escapes as the
				// conversion's own exception.
				string errMsg = String.Format(new IntegrationResources()["ERROR_LOADINGCOMMENTINGSCHEME"], base64SerializedObjectData);

				Logger.LogError(errMsg);
				throw new Exception(errMsg);
			}		
		}

		public string SerializeObjectData()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(this.name);
			builder.Append('\n');
			builder.Append((int)this.commentingStyle);
			builder.Append('\n');
			builder.Append(this.commentLinePrefix);
			builder.Append('\n');
			builder.Append(this.beginBlockText);
			builder.Append('\n');
			builder.Append(this.endBlockText);
			builder.Append('\n');
			builder.Append(this.separatorLinePattern);
			builder.Append('\n');
			builder.Append(this.maximumLineLength);
			builder.Append('\n');
			builder.Append(this.useRegion ? "1" : "0");
			builder.Append('\n');
			builder.Append(this.beginRegionFormat);
			builder.Append('\n');
			builder.Append(this.endRegionFormat);

			// Hashtable key order is not fixed, so pair order in the output can vary; the reader
			// rebuilds the table by key, so order does not matter.
			foreach (string escapeChar in regionTitleEscapeChars.Keys)
			{
				builder.Append('\n');
				builder.Append(escapeChar);
				builder.Append('\n');
				builder.Append((string)regionTitleEscapeChars[escapeChar]);
			}

			return Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(builder.ToString()));
		}

		public string Name { get { return name; } set { name = value; } }
		public CommentType CommentingStyle { get { return commentingStyle; } set { commentingStyle = value; } }
		public string CommentLinePrefix { get { return commentLinePrefix; } set { commentLinePrefix = value; } }
		public string BeginBlockText { get { return beginBlockText; } set { beginBlockText = value; } }
		public string EndBlockText { get { return endBlockText; } set { endBlockText = value; } }
		public string SeparatorLinePattern { get { return separatorLinePattern; } set { separatorLinePattern = value; } }
		public uint MaximumLineLength { get { return maximumLineLength; } set { maximumLineLength = value; } }
		public bool UseRegion { get { return useRegion; } set { useRegion = value; } }
		public string BeginRegionFormatString { get { return beginRegionFormat; } set { beginRegionFormat = value; } }
		public string EndRegionFormatString { get { return endRegionFormat; } set { endRegionFormat = value; } }
		public Hashtable RegionTitleEscapeSequences { get { return regionTitleEscapeChars; } set { regionTitleEscapeChars = value; } }

		public override string ToString() { return name; }
	}
}
