using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Starbase.CaliberRM.Interop;

namespace CaliberRMAddin.Util
{
    /// <summary>
    /// Miscellaneous utility functions for the CaliberRM addin.
    /// </summary>
    public sealed class CaliberRMAddinUtil
    {
        /// <summary>
        /// The minimum line length setting.
        /// </summary>
        public const int MINIMUMLINELENGTHSETTING = 20;

        /// <summary>
        /// Status UDA's ID number from the Caliber Standard Package
        /// </summary>
        public const int STATUS_UDA_ID = 2000003;

        /// <summary>
        /// Priority UDA's ID number from the Caliber Standard Package
        /// </summary>
        public const int PRIORITY_UDA_ID = 2000004;

        /// <summary>
        /// A comment must begin with this text 
        /// </summary>
        public const string COMMENTTAG_BEGINNING = "<CaliberRMComment key=";
        /// <summary>
        /// A comment must end with this text
        /// </summary>
        public const string COMMENTTAG_ENDING = "</CaliberRMComment>";

        static IntegrationResources res = new IntegrationResources();

        /// <summary>
        /// Format a requirement version to major.minor with the appropriate
        /// </summary>
        /// <param name="MajorVersion">Major version major</param>
        /// <param name="MinorVersion">Minor version minor</param>
        /// <returns>Version as a formatted string</returns>
        public static string FormatRequirementVersion(int MajorVersion, int MinorVersion)
        {
            string outputFormatString = "{0:#.";
            // One "0" per digit of the minor number keeps trailing zeros: major 2, minor 10 gives
            // "{0:#.00}" and "2.10", not "2.1".
            for (int i = 0; i < MinorVersion.ToString().Length; i++)
            {
                outputFormatString += "0";
            }
            outputFormatString += "}";
            // The invariant culture parses "2.10" with a period as separator whatever the user's
            // locale. With major 0 the "#" placeholder drops the leading zero: 0.5 prints as ".5".
            return string.Format(outputFormatString, Convert.ToDouble(string.Format("{0}.{1}", MajorVersion, MinorVersion), System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// replaces sequences of characters in text with tags from the hash table
        /// </summary>
        /// <param name="TextToModify">Text to scan for character sequences</param>
        /// <param name="Sequences">hashtable where the keys are strings, and objects are text to replace with.</param>
        /// <returns>the modified string or null if TextToModify or Sequences are null</returns>
        private static string ReplaceCharacterSequences(string TextToModify, System.Collections.Hashtable Sequences)
        {
            string ReturnText = null;
            if (TextToModify != null && Sequences != null)
            {
                ReturnText = "";

                int i = 0;
                // Scans left to right, copying plain text and swapping each key found for its
                // value. Empty input returns an empty string; a null argument returns null.
                do
                {
                    int NextIndex = TextToModify.Length;
                    // find the start of the next token not equal to the current index
                    // (but the index must be >= the current i)
                    foreach (string Sequence in Sequences.Keys)
                    {
                        // IndexOf returns -1 when the key is absent, so only matches at or after i
                        // can lower NextIndex.
                        if (TextToModify.IndexOf(Sequence, i) >= i)
                            NextIndex = Math.Min(TextToModify.IndexOf(Sequence, i), NextIndex);
                    }

                    if (NextIndex > i)
                    {
                        // there is text from i to NextIndex which is not an escape sequence.  Add the text...
                        ReturnText += TextToModify.Substring(i, NextIndex - i);
                    }
                    if (NextIndex < TextToModify.Length)
                    {
                        foreach (string Sequence in Sequences.Keys)
                        {
                            // Every key that starts at NextIndex is applied in turn, and NextIndex
                            // moves past each one. Where two keys share a start, both replacements
                            // are emitted.
                            if (TextToModify.Substring(NextIndex).StartsWith(Sequence))
                            {
                                ReturnText += (string)Sequences[Sequence];
                                // we found where there is a variable escape sequence...
                                // now determine the next set of positions
                                NextIndex += Sequence.Length;
                            }
                        }
                    }

                    // If no key matched here, NextIndex is the text length and the loop ends.
                    i = NextIndex;

                } while (i < TextToModify.Length);
            }

            return ReturnText;
        }

        /// <summary>
        /// Generates the commentText for a comment to insert at the given insertion point.
        /// </summary>
        /// <param name="scheme">The commenting scheme.</param>
        /// <param name="req">The requirement to comment</param>
        /// <param name="caliberSession">The Caliber session</param>
        /// <param name="caliberServer">The Caliber server</param>
        /// <returns>Returns the formatted comment block text.</returns>
        public static string BuildCommentTextFromRequirement(CommentingScheme scheme, Requirement req, Session caliberSession, CaliberServer caliberServer)
        {
            System.Collections.ArrayList CommentTextLines = new ArrayList();

            // For line comments the prefix is taken from the budget, with a floor of
            // MINIMUMLINELENGTHSETTING. Example: a length of 80 and a prefix of "// " leave 77
            // characters.
            int maxChars = (int)scheme.MaximumLineLength;
            string trailingText = scheme.EndBlockText;
            if (scheme.CommentingStyle == CommentType.LineCommenting)
            {
                maxChars -= scheme.CommentLinePrefix.Length;

                // just in case...
                if (maxChars < MINIMUMLINELENGTHSETTING)
                    maxChars = MINIMUMLINELENGTHSETTING;

                // No end-block text is stripped from the content in line style, since each line is
                // closed by its own prefix.
                trailingText = "";
            }

            string currentLine = "";

            Project reqProject = req.Project;
            RequirementType reqType = req.RequirementType;
            SynchKey key = new SynchKey(req.RequirementID, reqProject, caliberServer);

            // track if we add any TOP level information...
            bool AddedTopLevelInformation = false;

            // The region line must be the first entry in CommentTextLines, because the assembly
            // step below takes index 0 as the region start.
            if (scheme.UseRegion)
            {
                currentLine = scheme.BeginRegionFormatString;
                Hashtable tokens = new Hashtable(5);
                // Tokens in the region format string are replaced with requirement fields, and
                // each field first passes through the scheme's region-title escapes.
                tokens["&R"] = ReplaceCharacterSequences(req.Name, scheme.RegionTitleEscapeSequences);
                tokens["&S"] = ReplaceCharacterSequences(reqType.Tag + req.IDNumber, scheme.RegionTitleEscapeSequences);
                tokens["&P"] = ReplaceCharacterSequences(reqProject.Name, scheme.RegionTitleEscapeSequences);
                tokens["&T"] = ReplaceCharacterSequences(reqType.Name, scheme.RegionTitleEscapeSequences);
                tokens["&V"] = ReplaceCharacterSequences(string.Format("{0:#.0}", req.Version), scheme.RegionTitleEscapeSequences);

                currentLine = ReplaceCharacterSequences(currentLine, tokens);

                // The line's own length is passed as the limit, so the region line is never
                // wrapped and never has end-block text stripped.
                CommentTextLines.AddRange(BuildCommentLines(currentLine, currentLine.Length, 0, ""));
            }

            CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, maxChars));

            currentLine = string.Format(res["COMMENT_REQNAME"], req.Name);
            // Each GetOptionSetting flag is one bit, so the user options pick which sections
            // appear. The last argument of BuildCommentLines is the hanging indent applied to
            // wrapped lines.
            if (AppSettings.GetOptionSetting(4L))
            {
                currentLine += (" - " + reqType.Tag + req.IDNumber);
            }
            CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 0, trailingText));

            if (AppSettings.GetOptionSetting(128L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_REQTYPE"], reqType.Name, reqType.Tag), maxChars, 6, trailingText));
            }
            // The baseline goes on the project line when both options are on; otherwise it gets
            // its own line.
            if (AppSettings.GetOptionSetting(8192L))
            {
                currentLine = string.Format(res["COMMENT_PROJECT"], reqProject.Name);
                if (AppSettings.GetOptionSetting(32768L))
                {
                    currentLine += string.Format(" ({0})", req.Baseline.Name);
                }
                CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 9, trailingText));
            }
            else if (AppSettings.GetOptionSetting(32768L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_BASELINE"], req.Baseline.Name), maxChars, 10, trailingText));
            }
            if (AppSettings.GetOptionSetting(16384L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_SERVER"], caliberSession.CaliberServer.Host), maxChars, 8, trailingText));
            }

            CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, maxChars));

            if (AppSettings.GetOptionSetting(256L))
            {
                CommentTextLines.AddRange(BuildCommentLines(req.Description.Text, maxChars, 0, trailingText));
                AddedTopLevelInformation = true;
            }

            // A blank line separates the header from the body. Every "\n" entry is later given a
            // prefix in line style, so it becomes an empty comment line.
            CommentTextLines.Add("\n");

            if (AppSettings.GetOptionSetting(8L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_VERSION"], FormatRequirementVersion(req.RequirementID.MajorVersionNumber, req.RequirementID.MinorVersionNumber)), maxChars, 10, trailingText));
                AddedTopLevelInformation = true;
            }
            if (AppSettings.GetOptionSetting(16L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_OWNER"], req.Owner.Name), maxChars, 10, trailingText));
                AddedTopLevelInformation = true;
            }
            if (AppSettings.GetOptionSetting(32L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_STATUS"], req.Status.SelectedValue), maxChars, 10, trailingText));
                AddedTopLevelInformation = true;
            }
            if (AppSettings.GetOptionSetting(64L))
            {
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_PRIORITY"], req.Priority.SelectedValue), maxChars, 10, trailingText));
                AddedTopLevelInformation = true;
            }
            // AddedTopLevelInformation places one blank line before each following section, and
            // only when something came before it.
            if (AppSettings.GetOptionSetting(512L))
            {
                if (AddedTopLevelInformation)
                {
                    CommentTextLines.Add("\n");
                }
                foreach (AttributeValue attr in req.AttributeValues)
                {
                    // Wrapped attribute values line up under the text after "Name: ".
                    CommentTextLines.AddRange(BuildCommentLines(attr.Attribute.Name + ": " + GetAttributesCurrentValueAsString(attr), maxChars, attr.Attribute.Name.Length + 2, trailingText));
                }
                AddedTopLevelInformation = true;
            }

            Collection col;

            if (AppSettings.GetOptionSetting(1024L))
            {
                col = req.TracesFrom;
                if (col.Count > 0)
                {
                    if (AddedTopLevelInformation)
                    {
                        CommentTextLines.Add("\n");
                    }
                    CommentTextLines.AddRange(BuildCommentLines(res["COMMENT_TRACESFROM"], maxChars, 0, trailingText));
                    // The separator is as long as the section heading, which underlines it.
                    CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, res["COMMENT_TRACESFROM"].Length));
                    foreach (trace t in col)
                    {
                        currentLine = t.FromObject.Name + (t.Suspect ? " " + res["COMMENT_TRACESSUSPECT"] : "");
                        CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 4, trailingText));
                    }
                    AddedTopLevelInformation = true;
                }
            }

            if (AppSettings.GetOptionSetting(2048L))
            {
                col = req.TracesTo;
                if (col.Count > 0)
                {
                    if (AddedTopLevelInformation)
                    {
                        CommentTextLines.Add("\n");
                    }
                    CommentTextLines.AddRange(BuildCommentLines(res["COMMENT_TRACESTO"], maxChars, 0, trailingText));
                    CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, res["COMMENT_TRACESTO"].Length));
                    foreach (trace t in col)
                    {
                        currentLine = t.ToObject.Name + (t.Suspect ? " " + res["COMMENT_TRACESSUSPECT"] : "");
                        CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 4, trailingText));
                    }
                    AddedTopLevelInformation = true;
                }
            }

            if (AppSettings.GetOptionSetting(65536L))
            {
                col = req.DocumentReferences;
                if (col.Count > 0)
                {
                    if (AddedTopLevelInformation)
                    {
                        CommentTextLines.Add("\n");
                    }
                    CommentTextLines.AddRange(BuildCommentLines(res["COMMENT_REFERENCES"], maxChars, 0, trailingText));
                    CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, res["COMMENT_REFERENCES"].Length));

                    foreach (DocumentReference docref in col)
                    {
                        if (docref is FileReference)
                        {
                            FileReference file = (FileReference)docref;
                            currentLine = file.path;
                            if (file.KeyReference)
                            {
                                currentLine += " " + res["COMMENT_REFERENCES_KEY"];
                            }
                        }
                        else if (docref is TextReference)
                        {
                            TextReference text = (TextReference)docref;
                            currentLine = text.Text.Replace("\n", " ");
                            if (text.KeyReference)
                            {
                                currentLine += " " + res["COMMENT_REFERENCES_KEY"];
                            }
                        }
                        else if (docref is WebReference)
                        {
                            WebReference web = (WebReference)docref;
                            currentLine = web.URL.Replace("\n", " ");
                            if (web.KeyReference)
                            {
                                currentLine += " " + res["COMMENT_REFERENCES_KEY"];
                            }
                        }
                        CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 4, trailingText));
                    }
                    AddedTopLevelInformation = true;
                }
            }
            if (AppSettings.GetOptionSetting(131072L))
            {
                col = req.Responsibilities;
                if (col.Count > 0)
                {
                    if (AddedTopLevelInformation)
                    {
                        CommentTextLines.Add("\n");
                    }
                    CommentTextLines.AddRange(BuildCommentLines(res["COMMENT_RESPONSIBILITIES"], maxChars, 0, trailingText));
                    CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, res["COMMENT_RESPONSIBILITIES"].Length));
                    foreach (GroupMemberAssignment GMA in col)
                    {
                        // populated, get the children !
                        Collection members = GMA.AssignedMembers;
                        if (members.Count > 0)
                        {
                            currentLine = GMA.Group.Name + ": ";
                            int indent = currentLine.Length;
                            foreach (user usr in members)
                            {
                                currentLine += usr.Name + ", ";
                            }
                            // remove the last comma and space...
                            currentLine = currentLine.Substring(0, currentLine.Length - 2);
                            CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, indent, trailingText));
                        }
                    }
                    AddedTopLevelInformation = true;
                }
            }

            if (AppSettings.GetOptionSetting(4096L))
            {
                if (AddedTopLevelInformation) CommentTextLines.Add("\n");
                CommentTextLines.AddRange(BuildCommentLines(string.Format(res["COMMENT_VALIDATION"], req.Validation), maxChars, 17, trailingText));
                AddedTopLevelInformation = true;
            }

            // add an empty line between created at, created by and the last information 
            // if it's available.
            CommentTextLines.Add("\n");

            bool showCreatedAt = AppSettings.GetOptionSetting(1L);
            bool showCreatedBy = AppSettings.GetOptionSetting(2L);
            if (showCreatedAt || showCreatedBy)
            {
                currentLine = res["COMMENT_CREATEDBEGIN"];
                if (showCreatedAt)
                {
                    DateTime createdAt = DateTime.Now;
                    currentLine += res["COMMENT_CREATEDAT"] + createdAt.ToString();
                }
                if (showCreatedBy)
                {
                    currentLine += res["COMMENT_CREATEDBY"] + caliberSession.CurrentUser.Name;
                }
                // The separator above the created line is no longer than that line and no longer
                // than maxChars.
                CommentTextLines.Add(GetSeparatorLine(scheme.SeparatorLinePattern, Math.Min(currentLine.Length, maxChars)));
                CommentTextLines.AddRange(BuildCommentLines(currentLine, maxChars, 0, trailingText));

            }

            // The end-region line must be the last entry, because the assembly step reads it from
            // index max.
            if (scheme.UseRegion)
            {
                currentLine = scheme.EndRegionFormatString;
                Hashtable tokens = new Hashtable(5);
                tokens["&R"] = ReplaceCharacterSequences(req.Name, scheme.RegionTitleEscapeSequences);
                tokens["&S"] = ReplaceCharacterSequences(reqType.Tag + req.IDNumber, scheme.RegionTitleEscapeSequences);
                tokens["&P"] = ReplaceCharacterSequences(reqProject.Name, scheme.RegionTitleEscapeSequences);
                tokens["&T"] = ReplaceCharacterSequences(reqType.Name, scheme.RegionTitleEscapeSequences);
                tokens["&V"] = ReplaceCharacterSequences(string.Format("{0:#.0}", req.Version), scheme.RegionTitleEscapeSequences);

                currentLine = ReplaceCharacterSequences(currentLine, tokens);

                CommentTextLines.AddRange(BuildCommentLines(currentLine, currentLine.Length, 0, ""));
            }


            // Assembly order: region start (optional), opening tag carrying the synch key, body
            // lines, closing tag, region end (optional). GetSynchKeysFromDocument relies on this
            // tag layout when it reads comments back.
            StringBuilder CommentText = new StringBuilder("\r\n");
            int i = 0;
            int max = CommentTextLines.Count;

            if (scheme.UseRegion)
            {
                // add the #region line first...
                CommentText.Append((string)CommentTextLines[0]);
                i++;
                // Region lines are written outside the comment markers, so they are left out of
                // the prefixed body range. Decrementing max makes it point at the #endregion
                // entry.
                max--;
            }
            if (scheme.CommentingStyle == CommentType.LineCommenting)
            {
                CommentText.Append(scheme.CommentLinePrefix);
                CommentText.Append(COMMENTTAG_BEGINNING);
                CommentText.Append("\"");
                CommentText.Append(key);
                // The key sits between double quotes. GetSynchKeysFromDocument reads up to the
                // next quote, so the key text must not contain one.
                CommentText.Append("\">\r\n");
                for (; i < max; i++)
                {
                    CommentText.Append(scheme.CommentLinePrefix);
                    CommentText.Append((string)CommentTextLines[i]);
                }
                CommentText.Append(scheme.CommentLinePrefix);
                CommentText.Append(COMMENTTAG_ENDING);
            }
            else
            {
                CommentText.Append(scheme.BeginBlockText);
                CommentText.Append(" ");
                CommentText.Append(COMMENTTAG_BEGINNING);
                CommentText.Append("\"");
                CommentText.Append(key);
                CommentText.Append("\">");
                CommentText.Append("\r\n");
                for (; i < max; i++)
                {
                    CommentText.Append((string)CommentTextLines[i]);
                }

                CommentText.Append(COMMENTTAG_ENDING);
                CommentText.Append(" ");
                CommentText.Append(scheme.EndBlockText);
            }

            CommentText.Append("\r\n");

            if (scheme.UseRegion)
            {
                // add the #endregion line...
                CommentText.Append((string)CommentTextLines[max]);
            }

            return CommentText.ToString();
        }

        /// <summary>
        /// Builds a line to serve as a separator between pieces of content in the comment.
        /// </summary>
        /// <param name="separatorPattern">The pattern to repeat to build the separator with.</param>
        /// <param name="length">The length the line will be.</param>
        /// <returns>Returns the formatted line.</returns>
        private static string GetSeparatorLine(string separatorPattern, int length)
        {
            System.Text.StringBuilder line = new StringBuilder(length);
            while (line.Length < length)
            {
                line.Append(separatorPattern);
            }
            // Repeats the pattern, then cuts it to exactly length characters. An empty pattern
            // would loop forever when length is above zero.
            return line.ToString().Substring(0, length) + "\n";
        }

        /// <summary>
        /// Formats a block of text into lines of commented text.
        /// The length of the lines is dependent on the desired length parameter.
        /// </summary>
        /// <param name="text">The text to format.</param>
        /// <param name="length">The maximum desired length of the lines.</param>
        /// <param name="hangingIndent">The indentation level, used for lines >1.</param>
        /// <returns>An ArrayList of the formatted comment lines.</returns>
        private static System.Collections.ArrayList BuildCommentLines(string text, int length, int hangingIndent, string endBlockText)
        {
            System.Collections.ArrayList formattedLines = new System.Collections.ArrayList();
            // Each source line is wrapped on its own; carriage returns are removed first, so
            // "\r\n" and "\n" split the same way.
            string[] lines = text.Replace("\r", "").Split('\n');
            // An indent that leaves no room for text on a wrapped line is not applied.
            if (hangingIndent >= length - 1)
                hangingIndent = 0;
            
            for(int i = 0; i < lines.Length; i++)
            {
                if (!endBlockText.Equals(""))
                {
                    // Removes any end-block text from the content, so it cannot close the block
                    // comment early.
                    lines[i] = lines[i].Replace(endBlockText, "");
                }
                if(lines[i].Length <= length)
                {
                    formattedLines.Add(lines[i] + "\r\n");
                }
                else
                {
                    string pendingLine = lines[i];
                    int breakIndex = 0;
                    do
                    {
                        // Looks for the last space or tab at or before index length. A match below
                        // hangingIndent would only break inside the indent, so the line is
                        // hard-cut instead.
                        breakIndex = pendingLine.LastIndexOfAny(new char[]{' ','\t'}, length);
                        if(breakIndex < hangingIndent)
                        {
                            // Couldn't find a space, so just break on the max chars per line.
                            breakIndex = length - 1;
                            formattedLines.Add(pendingLine.Substring(0, breakIndex) + "\r\n");
                            pendingLine = "".PadLeft(hangingIndent, ' ') + pendingLine.Substring(breakIndex);
                        }
                        else
                        {
                            formattedLines.Add(pendingLine.Substring(0, breakIndex) + "\r\n");
                            // The break whitespace itself is dropped, and the rest is indented by
                            // hangingIndent.
                            pendingLine = "".PadLeft(hangingIndent, ' ') + pendingLine.Substring(breakIndex + 1);
                        }
                    }
                    while(pendingLine.Length > length);
                    formattedLines.Add(pendingLine + "\r\n");
                }
            }

            return formattedLines;
        }

        /// <summary>
        /// Converts the received attribute to its string representation.
        /// Note that if the attribute's value is empty or NULL an empty sting is returned.
        /// </summary>
        /// <param name="attr">Attribute from Caliber to be processed.</param>
        /// <returns>A string representation of the attribute's value</returns>
        public static string GetAttributesCurrentValueAsString(AttributeValue attr)
        {

            string strValue = "";

            try
            {
                if (attr != null)
                {
                    // check if the attribute is a DURATION, BOOLEAN, DATETIME, FLOAT, INTEGER or STRING.
                    if (attr is UDABooleanValue)
                    {
                        UDABooleanValue ba = (UDABooleanValue)attr;
                        strValue = (ba.Value) ? res["VALUE_TRUE"] : res["VALUE_FALSE"];
                    }
                    else if (attr is UDADateValue)
                    {
                        UDADateValue da = (UDADateValue)attr;
                        if (!da.Blank)
                        {
                            // OLE dates are converted through DateTime.FromOADate and shown in the
                            // current culture's format.
                            strValue = DateTime.FromOADate(da.OLEDate).ToString();
                        }
                    }
                    else if (attr is UDADurationValue)
                    {
                        UDADurationValue da = (UDADurationValue)attr;
                        try
                        {
                            // If the attribute cannot be cast to UDADuration, the value is shown
                            // without the granularity unit.
                            UDADuration ar = (UDADuration)da.Attribute;
                            strValue = Convert.ToString(da.Value) + " " + ar.GranularityText;
                        }
                        catch (Exception)
                        {
                            strValue = Convert.ToString(da.Value);
                        }
                    }
                    else if (attr is UDAFloatValue)
                    {
                        UDAFloatValue fa = (UDAFloatValue)attr;
                        strValue = System.Convert.ToString(fa.Value);
                    }
                    else if (attr is UDAIntegerValue)
                    {
                        UDAIntegerValue ia = (UDAIntegerValue)attr;
                        strValue = System.Convert.ToString(ia.Value);
                    }
                    else if (attr is UDATextValue)
                    {
                        UDATextValue ta = (UDATextValue)attr;
                        // Multi-line text is joined onto one line, so it wraps as a single
                        // attribute line.
                        strValue = ta.Value.Replace("\r", "").Replace("\n", " ");
                    }
                    else if (attr is UDAListValue)
                    {
                        Starbase.CaliberRM.Interop.Attribute ar = attr.Attribute;

                        // Group and user lists print each selected object's Name; plain lists
                        // print each object's ToString. Each branch joins items with ", " and
                        // removes the last separator.
                        if (ar.UITypeName.Equals(ar.UI_NAME_MSGL) ||
                            ar.UITypeName.Equals(ar.UI_NAME_MSUL) ||
                            ar.UITypeName.Equals(ar.UI_NAME_SSGL) ||
                            ar.UITypeName.Equals(ar.UI_NAME_SSUL))
                        {
                            UDAListValue la = (UDAListValue)attr;
                            // check the selected indices, if it's empty skip processing that section
                            // since it's user defined attributes, we'll get all the items with the 
                            // selectedobjects method rather than getting the child objects..
                            if (la.SelectedIndices.Count > 0)
                            {
                                Collection objects = la.SelectedObjects;
                                if (objects != null)
                                {
                                    foreach (object o in objects)
                                    {
                                        CaliberObject co = (CaliberObject)o;
                                        strValue = strValue + co.Name + ", ";
                                    }
                                    strValue = strValue.Remove(strValue.Length - 2, 2);
                                }
                            }
                        }
                        else if (ar.UITypeName.Equals(ar.UI_NAME_MSL) ||
                                    ar.UITypeName.Equals(ar.UI_NAME_SSL))
                        {
                            UDAListValue la = (UDAListValue)attr;
                            if (la.SelectedIndices.Count > 0)
                            {
                                Collection objects = la.SelectedObjects;
                                if (objects != null)
                                {
                                    foreach (object o in objects)
                                    {
                                        strValue = strValue + System.Convert.ToString(o) + ", ";
                                    }
                                    strValue = strValue.Remove(strValue.Length - 2, 2);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading a value gives an empty string, so one bad attribute
                // does not stop the comment from being built.
                strValue = "";
            }

            return (strValue);

        }

        /// <summary>
        /// Checks to see if ServerName1 and Servername2 refer to the same server
        /// by comparing the set of host names and IP addresses that DNS associates
        /// with ServerName1 and ServerName2.  If any of ServerName1's name or IP
        /// addresses is the same as a name on ServerName2 then this function
        /// returns TRUE.  Also if either is "localhost", then the local machine's
        /// name(s) and IP address(es) are used.
        /// </summary>
        /// <param name="ServerName1">the first server to compare</param>
        /// <param name="ServerName2">the second server to compare</param>
        /// <returns>whether ServerName1 and ServerName2 are for the same server or not.</returns>
        public static bool AreServerNamesTheSame(string ServerName1, string ServerName2)
        {
            // compare the two host names...
            ArrayList ServerName1Identifiers = new ArrayList();
            // Each name is compared as lowercase with whitespace trimmed, then extended with its
            // DNS addresses. A DNS failure leaves only the name itself, so an unresolvable name
            // matches only by identical text.
            string ThisServerName = ServerName1.ToLower().Trim();

            // we don't care what case as long as the names
            // exactly match...
            ServerName1Identifiers.Add(ThisServerName);

            try
            {
                // if the server name is "localhost", then attempt to get the real info for 
                // this machine...
                if (ThisServerName.Equals("localhost") || ThisServerName.Equals("127.0.0.1"))
                {
                    string HostName = System.Net.Dns.GetHostName().ToLower();
                    ServerName1Identifiers.Add(HostName);
                    foreach (IPAddress addrs in Dns.GetHostByName(HostName).AddressList)
                    {
                        ServerName1Identifiers.Add(addrs.ToString());
                    }
                }

                // grab the real values for this machine name...
                foreach (IPAddress addrs in Dns.GetHostByName(ThisServerName).AddressList)
                {
                    ServerName1Identifiers.Add(addrs.ToString());
                }
            }
            catch (Exception)
            {
                // caught an exception in host resolution.
                // just eat this.
            }

            // convert the server identifiers into a regular string array
            string[] ServerName1IDs = (string[])ServerName1Identifiers.ToArray(typeof(string));

            // do the same for ServerName2

            // compare the two host names...
            ServerName1Identifiers = new ArrayList();
            ThisServerName = ServerName2.ToLower().Trim();

            // we don't care what case as long as the names
            // exactly match...
            ServerName1Identifiers.Add(ThisServerName);

            try
            {
                // if the server name is "localhost", then attempt to get the real info for 
                // this machine...
                if (ThisServerName.Equals("localhost") || ThisServerName.Equals("127.0.0.1"))
                {
                    string HostName = System.Net.Dns.GetHostName().ToLower();
                    ServerName1Identifiers.Add(HostName);
                    foreach (IPAddress addrs in Dns.GetHostByName(HostName).AddressList)
                    {
                        ServerName1Identifiers.Add(addrs.ToString());
                    }
                }

                // grab the real values for this machine name...
                foreach (IPAddress addrs in Dns.GetHostByName(ThisServerName).AddressList)
                {
                    ServerName1Identifiers.Add(addrs.ToString());
                }
            }
            catch (Exception)
            {
                // caught an exception in host resolution.
                // just eat this.
            }


            // convert the server identifiers into a string array also...
            string[] ServerName2IDs = (string[])ServerName1Identifiers.ToArray(typeof(string));

            // now we've got two sets of names and ip addresses for each server name...
            // compare the contents of each to see if any two values are similar..
            bool ServerNamesAreTheSame = false;

            // Returns true if any identifier of the first name equals any identifier of the
            // second.
            foreach (string s1 in ServerName1IDs)
            {
                foreach (string s2 in ServerName2IDs)
                {
                    if (s1.Equals(s2))
                    {
                        ServerNamesAreTheSame = true;
                        break;
                    }
                }
                if (ServerNamesAreTheSame)
                {
                    break;
                }
            }

            return (ServerNamesAreTheSame);
        }


        /// <summary>
        /// gets all the existing calibercomment keys from the given document with its line numbers.
        /// </summary>
        /// <param name="doc">the document to enumerate.</param>
        /// <returns>an array list of SynchKey objects</returns>
        public static ArrayList GetSynchKeysFromDocument(GenericIDEDocument doc)
        {
            ArrayList keys = new ArrayList();

            if (doc != null)
            {
                string docstr = doc.DocumentText;
                int StringPos = 0;
                // Each pass starts just after the previous key, so comments are read in document
                // order.
                while ((StringPos = docstr.IndexOf(COMMENTTAG_BEGINNING, StringPos)) >= 0)
                {
                    //find the caliber comments...
                    bool isRegionText = false;

                    // found the beginning of the tag
                    int CommentLocBegin = StringPos;
                    int CommentLocEnd = docstr.IndexOf(COMMENTTAG_ENDING, StringPos);

                    // if the ending tag doesn't exist, then just break out...
                    if (CommentLocEnd < 0)
                        break;

                    // Skips the opening tag and its opening quote; the key runs up to the next
                    // double quote.
                    int strBeginning = StringPos + COMMENTTAG_BEGINNING.Length + 1;

                    // we found the caliber comment..
                    // parse out the synchKey string.
                    SynchKey sKey = null;
                    string curKey;
                    try
                    {
                        curKey = docstr.Substring(strBeginning, docstr.IndexOf("\"", strBeginning) - strBeginning);
                        sKey = new SynchKey(curKey);

                    }
                    catch (Exception e)
                    {
                        // move on
                        System.String logmsg = "Caught exception while attempting to retrieve requirement comment information from document (" + doc.DocumentName + ") text: " + e.Message;
                        Logger.LogException(logmsg, e);
                        // A key that cannot be parsed is logged and skipped; the search continues
                        // past that tag.
                        StringPos = strBeginning;
                        continue;
                    }

                    // search for the next carriage return or line feed character...
                    while (CommentLocBegin >= 0)
                    {
                        if (docstr[CommentLocBegin] == '\n' || docstr[CommentLocBegin] == '\r')
                        {
                            break;
                        }
                        CommentLocBegin--;
                    }

                    int curLineStart = CommentLocBegin;
                    // the next text is the beginning of the next line...
                    CommentLocBegin++;

                    // now, search backwards past the line break characters.
                    while (curLineStart >= 0)
                    {
                        if (docstr[curLineStart] == '\n' || docstr[curLineStart] == '\r')
                        {
                            curLineStart--;
                            continue;
                        }
                        break;
                    }

                    // while the character is not \n or \r and it's greater than
                    // the start of the document text, subtract curLineStart..
                    while (curLineStart >= 0)
                    {
                        if (docstr[curLineStart] != '\n' && docstr[curLineStart] != '\r')
                        {
                            curLineStart--;
                            continue;
                        }
                        break;
                    }
                    curLineStart++;

                    // if there is a "#Region" directive, then track it...
                    // we'll need to add in the amount of text for the component collapsing..
                    // this may not be the best method to determine if the #region text exists
                    // however it's never a bad idea to make sure there was the text.
                    if (CommentLocBegin > curLineStart)
                    {
                        string lineText = docstr.Substring(curLineStart, CommentLocBegin - curLineStart).ToLower();

                        // if we found the #region directive, then go to the end of the line containing 
                        // the #region text.
                        if (lineText.IndexOf("#region") >= 0)
                        {
                            isRegionText = true;
                            CommentLocBegin = curLineStart;
                        }
                    }

                    // search for the end of the line...
                    while (CommentLocEnd < docstr.Length)
                    {
                        if (docstr[CommentLocEnd] == '\n' || docstr[CommentLocEnd] == '\r')
                        {
                            break;
                        }
                        CommentLocEnd++;
                    }

                    // searched to the end of the line, now go to the end of the next line...
                    // but only if the comment text began with the #region directive..
                    if (isRegionText)
                    {
                        // skip the line break characters...
                        while (CommentLocEnd < docstr.Length)
                        {
                            if (docstr[CommentLocEnd] != '\n' && docstr[CommentLocEnd] != '\r')
                            {
                                break;
                            }
                            CommentLocEnd++;
                        }
                        // search for the next EOL char...
                        while (CommentLocEnd < docstr.Length)
                        {
                            if (docstr[CommentLocEnd] == '\n' || docstr[CommentLocEnd] == '\r')
                            {
                                break;
                            }
                            CommentLocEnd++;
                        }
                    }

                    // CommentLocEnd points at the line break or at the text's end; stepping back
                    // one makes the substring run through the last character of the comment.
                    CommentLocEnd--;
                    sKey.CommentText = (docstr.Substring(CommentLocBegin, CommentLocEnd - CommentLocBegin + 1)) + "\n";

                    // count the number of carriage returns in the text prior to the comment...
                    System.String subString = docstr.Substring(0, CommentLocBegin);
                    // The line number counts from 1 and equals the number of "\n" before the
                    // comment's start.
                    sKey.LineNumber = (subString.Length - subString.Replace("\n", "").Length) + 1;
                    sKey.TextDocument = doc;

                    // search to see if the current synch key already exists..
                    bool KeyAlreadyExists = false;
                    foreach (SynchKey k in keys)
                    {
                        // The same key on the same line of the same document is recorded only
                        // once.
                        if (k.ToString().Equals(sKey.ToString()) && k.TextDocument == sKey.TextDocument && k.LineNumber == sKey.LineNumber)
                        {
                            KeyAlreadyExists = true;
                            break;
                        }
                    }

                    if (!KeyAlreadyExists)
                    {
                        keys.Add(sKey);
                    }

                    StringPos = strBeginning;
                }
            }

            return keys;
        }
        /// <summary>
        /// Sets the concurrency information about the given requirement.
        /// </summary>
        /// <param name="caliberSession">the caliber Session</param>
        /// <param name="req">the requirement to compare against</param>
        /// <param name="requirementTreeCache">the requirement tree cache</param>
        /// <param name="currentRequirement">will be sent back as null if the requirement doesn't exist anymore.</param>
        /// <returns>current enumeration </returns>
        public static RequirementState GetRequirementStateFromServer(Session caliberSession, Requirement req, System.Collections.Hashtable requirementTreeCache, ref Requirement currentRequirement)
        {
            // Missing if the ID is absent from the baseline tree. OutOfDate if the server's
            // major.minor version is later than the document's. Current otherwise, which also
            // covers a failed fetch; in that case currentRequirement stays null.
            RequirementState reqState = RequirementState.Current;
            currentRequirement = null;

            RequirementTree RTree = GetCachedRequirementTree(req.Baseline, requirementTreeCache);
            Starbase.CaliberRM.Interop.RequirementTreeNode reqTreeNode = RTree.Root.findRequirementNode(req.IDNumber);

            if (reqTreeNode == null)
            {
                // the child doesn't exist..
                reqState = RequirementState.Missing;
            }
            else if (reqTreeNode != null)
            {
                try
                {
                    Starbase.CaliberRM.Interop.IRequirement r = null;
                    try
                    {
                        // If the fetch throws, r is set to null, so the requirement is treated as
                        // Current with no server copy.
                        r = (Starbase.CaliberRM.Interop.IRequirement)caliberSession.get(reqTreeNode.AssociatedObjectID);
                    }
                    catch (Exception)
                    {
                        // don't evaluate the error message.  If the child doesn't
                        // exist the above operation will thrown an exception.
                        r = null;
                    }

                    currentRequirement = (Starbase.CaliberRM.Interop.Requirement)r;

                }
                catch (Exception e)
                {
                    Logger.LogException("Could not get requirement from caliberSession.", e);
                    currentRequirement = null;
                }

                if (currentRequirement != null)
                {

                    RequirementID docReqID = req.RequirementID;
                    RequirementID childReqID = currentRequirement.RequirementID;

                    // Compares versions in order: the major number first, and the minor number
                    // only when the majors are equal.
                    if ((childReqID.MajorVersionNumber > docReqID.MajorVersionNumber) ||
                        ((childReqID.MajorVersionNumber == docReqID.MajorVersionNumber) && (childReqID.MinorVersionNumber > docReqID.MinorVersionNumber)))
                    {
                        reqState = RequirementState.OutOfDate;
                    }
                }

            }
            return reqState;
        }

        /// <summary>
        /// Fetches each baseline's tree at most once per cache. Later changes on the server are not
        /// seen until the cache is cleared.
        /// </summary>
        public static RequirementTree GetCachedRequirementTree(Baseline baseline, Hashtable cache)
        {
            if (!cache.ContainsKey(baseline))
            {
                cache[baseline] = baseline.RequirementTree;
            }

            return (RequirementTree)cache[baseline];
        }

        /// <summary>
        /// Clears the session's shared RequirementTree object cache. This is separate from the
        /// Hashtable that GetCachedRequirementTree uses.
        /// </summary>
        public static void ClearRequirementTreeCache(Session caliberSession)
        {
            CaliberObjectManager com = caliberSession.getManager("com.starbase.caliber.RequirementTree");
            com.Cache.clear();
        }

        /// <summary>
        /// clears the Calibers session requirement cache
        /// This prevents a huge memory leak that occurs in Caliber because of clearing the RTree cache,
        /// but leaving the requirement cache.
        /// </summary>
        /// <param name="caliberSession">the caliber session to use to clear the cache.</param>
        public static void ClearRequirementCache(Session caliberSession)
        {
            CaliberObjectManager com = caliberSession.getManager("com.starbase.caliber.Requirement");
            com.Cache.clear();
        }
    }

}
