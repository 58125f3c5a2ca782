/*
 * Identifies one CaliberRM requirement version within a project on a server, and converts that
 * identity to and from a Base64 text token. ToString writes six newline-separated fields plus a
 * random number, and the string constructor reads the first six back. IsOutOfDate looks the
 * requirement up through a session on the same server. When the server reports it out of date,
 * IsOutOfDate stores the updated requirement in NewRequirement. Neither constructor fills the
 * document or comment text, and the line number stays zero; these are set through properties
 * afterwards. SynchKeyComparer sorts keys by document name and then by line, or by project ID when
 * either key has no document.
 */
using System;

namespace CaliberRMAddin.Util
{
	public class SynchKey
	{
		private int baselineID;
		private int id; 
		private int majorVersion;
		private int minorVersion;
		private int projectID;
		private string host;
		private string comment;
		private GenericIDEDocument document;
		private long lineNumber;
		private Starbase.CaliberRM.Interop.Requirement newRequirement;

		/// <summary>
		/// Copies the ID, version and baseline numbers, the project ID and the server host; the
		/// line number stays 0.
		/// </summary>
		public SynchKey(Starbase.CaliberRM.Interop.RequirementID reqID, Starbase.CaliberRM.Interop.Project project, Starbase.CaliberRM.Interop.CaliberServer server)
		{
			baselineID = reqID.BaselineIDNumber;
			id = reqID.IDNumber;
			majorVersion = reqID.MajorVersionNumber;
			minorVersion = reqID.MinorVersionNumber;
			projectID = project.ProjectID.IDNumber;
			host = server.Host;
			comment = "";
			document = null;
			newRequirement = null;
		}

		/// <summary>
		/// Expects a token made by ToString; bad Base64 throws, and so do fewer than six fields or
		/// a non-numeric one among the first five; any seventh (random) field is ignored.
		/// </summary>
		public SynchKey(string encodedSynchKey)
		{
			string synchKey = System.Text.Encoding.ASCII.GetString(Convert.FromBase64String(encodedSynchKey));
			string[] values = synchKey.Split('\n');

			// For example, decoded text "3\n42\n1\n2\n7\nhost\n123" gives baseline 3, id 42,
			// version 1.2, project 7 and host "host".
			baselineID = Convert.ToInt32(values[0]);
			id = Convert.ToInt32(values[1]);
			majorVersion = Convert.ToInt32(values[2]);
			minorVersion = Convert.ToInt32(values[3]);
			projectID = Convert.ToInt32(values[4]);
			host = values[5];
			comment = "";
			document = null;

		}

		/// <summary>
		/// Returns true only when the session's server matches the stored host, the requirement can
		/// be fetched, and the state check reports OutOfDate; every other path returns false.
		/// </summary>
		public bool IsOutOfDate(Starbase.CaliberRM.Interop.Session caliberSession, System.Collections.Hashtable requirementTreeCache)
		{
			bool outOfDate = false;

			if ( CaliberRMAddinUtil.AreServerNamesTheSame(caliberSession.CaliberServer.Host,host) )
			{
				Starbase.CaliberRM.Interop.RequirementID reqID = this.RequirementID;
				Starbase.CaliberRM.Interop.Requirement requirement = null;

				try
				{
					Starbase.CaliberRM.Interop.IRequirement iRequirement = null;
					// A failed get becomes null rather than an exception, so a requirement that
					// cannot be fetched reports not out of date.
					try
					{
						iRequirement = (Starbase.CaliberRM.Interop.IRequirement) caliberSession.get(reqID);
					}
					catch(Exception)
					{
						iRequirement = null;
					}

					requirement = (Starbase.CaliberRM.Interop.Requirement) iRequirement;
				}
				catch(Exception e)
				{
					string msg = "Caught exception attempting to get requirement from comment: " + e.Message;
					Logger.LogException(msg,e);
					requirement = null;
				}

				if ( requirement != null )
				{
					// The session's tree cache is cleared before the state lookup below.
					CaliberRMAddinUtil.ClearRequirementTreeCache(caliberSession);

					Starbase.CaliberRM.Interop.Requirement updatedRequirement = null;

					RequirementState state = CaliberRMAddinUtil.GetRequirementStateFromServer(caliberSession,requirement,requirementTreeCache,ref updatedRequirement);

					if ( state == RequirementState.OutOfDate )
					{
						// The newer requirement stays on the key so it can be read back through
						// NewRequirement.
						newRequirement = updatedRequirement;
						outOfDate = true;
					}
				}
			}

			return outOfDate;
		}
	
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(baselineID);
			sb.Append('\n');
			sb.Append(id);
			sb.Append('\n');
			sb.Append(majorVersion);
			sb.Append('\n');
			sb.Append(minorVersion);
			sb.Append('\n');
			sb.Append(projectID);
			sb.Append('\n');
			sb.Append(host);
			sb.Append('\n');
			// pad with random info to keep it from generating the same keys under the same database and machines.
			sb.Append((new System.Random((int)System.DateTime.Now.Ticks)).Next(5000000));

			// The token is Base64 of these ASCII bytes, the form the string constructor decodes.
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(sb.ToString());

			return Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// Builds a new RequirementID from the stored numbers on each read; project and host are
		/// not part of it.
		/// </summary>
		public Starbase.CaliberRM.Interop.RequirementID RequirementID
		{
			get
			{
				Starbase.CaliberRM.Interop.RequirementID reqID = (new Starbase.CaliberRM.Interop.RequirementIDFactoryClass()).Create1(id,majorVersion,minorVersion,baselineID);
				return reqID;
			}
		}

		public int BaselineIDNumber
		{
			get { return baselineID; }
		}

		public int RequirementIDNumber
		{
			get { return id; }
		}
		public int RequirementMajorVersion
		{
			get { return majorVersion; }
		}
		public int RequirementMinorVersion
		{
			get { return minorVersion; }
		}
		public int ProjectIDNumber
		{
			get { return projectID; }
		}

		public string CaliberServerHost
		{
			get { return host; }
		}

		public string CommentText
		{
			get { return comment; }
			set { comment = value; }
		}

		/// <summary>
		/// Stays null until assigned; while it is null, SynchKeyComparer orders this key by project
		/// ID only.
		/// </summary>
		public GenericIDEDocument TextDocument
		{
			get { return document; }
			set { document = value; }
		}

		public long LineNumber
		{
			get { return lineNumber; }
			set { lineNumber = value; }
		}

		public Starbase.CaliberRM.Interop.Requirement NewRequirement
		{
			get { return newRequirement; }
			set { newRequirement = value; }
		}
	}

	public class SynchKeyComparer : System.Collections.IComparer
	{
		/// <summary>
		/// Both arguments must be SynchKeys, or the casts throw.
		/// </summary>
		public int Compare(object a, object b)
		{
			SynchKey first = (SynchKey) a;
			SynchKey second = (SynchKey) b;

			int value;

			if ( first.TextDocument != null && second.TextDocument != null )
			{
				int q = first.TextDocument.DocumentName.CompareTo(second.TextDocument.DocumentName);

				if ( q == 0 )
					value = (int)(first.LineNumber - second.LineNumber);
				else
					value = q;
			}
			else
			{
				// Used when either key lacks a document, so document and line are ignored.
				value = first.ProjectIDNumber - second.ProjectIDNumber;
			}

			return value;
		}
	}
}
