// Stand-in for the requirements server SDK (Starbase.CaliberRM.Interop): the server, logging in,
// and the session that answers every call from the server's data file.
using System;
using System.Collections;

namespace Starbase.CaliberRM.Interop
{
	public class CaliberServerFactory
	{
		public CaliberServer Create(string host) { return new CaliberServer(host); }
	}

	public class CaliberServer
	{
		/// <summary>Names the XML file that holds this stand-in server's users, projects and requirements.</summary>
		public const string DATA_FILE_VARIABLE = "CALIBERRM_SERVER_DATA";

		internal CaliberServer(string host) { Host = host; }

		public string Host { get; private set; }

		/// <summary>
		/// Reads the server's data and opens a session for the user. The login key and the
		/// application name are taken as the caller built them. Errors carry the server's
		/// exception class name in their message, as the SDK's do.
		/// </summary>
		public Session login3(string userName, string password, Collection loginKey, string applicationName)
		{
			string file = Environment.GetEnvironmentVariable(DATA_FILE_VARIABLE);
			if (string.IsNullOrEmpty(file) || !System.IO.File.Exists(file))
				throw new Exception("java.net.UnknownHostException: " + Host);
			StandInData data = new StandInData(file);
			user u = (user)data.Users[userName];
			if (u == null || u.Password != password)
				throw new Exception("com.starbase.caliber.server.InvalidLoginException: login refused for " + userName);
			return new Session(this, data, u);
		}
	}

	public class Session
	{
		private readonly Hashtable managers = new Hashtable();
		private user currentUser;

		internal Session(CaliberServer server, StandInData data, user currentUser)
		{
			CaliberServer = server;
			Data = data;
			this.currentUser = currentUser;
			foreach (Project p in data.Projects)
				foreach (Baseline b in p.Baselines)
					b.Session = this;
		}

		internal StandInData Data { get; private set; }
		public CaliberServer CaliberServer { get; private set; }

		public user CurrentUser
		{
			get
			{
				if (currentUser == null) throw new Exception("com.starbase.caliber.server.SessionException: not logged in");
				return currentUser;
			}
		}

		public Collection Projects { get { CheckLoggedIn(); return Data.Projects; } }
		public Collection Users { get { CheckLoggedIn(); return Data.UserList; } }
		public Collection Groups { get { CheckLoggedIn(); return Data.GroupList; } }

		public CaliberObjectManager getManager(string objectType)
		{
			if (!managers.ContainsKey(objectType))
				managers[objectType] = new CaliberObjectManager();
			return (CaliberObjectManager)managers[objectType];
		}

		/// <summary>
		/// Fetches the object an ID names: a requirement (in the ID's version and baseline, kept in
		/// the session's requirement cache), a project or an attribute.
		/// </summary>
		public object get(object id)
		{
			CheckLoggedIn();
			RequirementID reqID = id as RequirementID;
			if (reqID != null)
			{
				ObjectCache cache = getManager("com.starbase.caliber.Requirement").Cache;
				string key = reqID.IDNumber + "/" + reqID.MajorVersionNumber + "." + reqID.MinorVersionNumber + "/" + reqID.BaselineIDNumber;
				if (!cache.Items.ContainsKey(key))
					cache.Items[key] = Data.BuildRequirement(reqID);
				return cache.Items[key];
			}
			object found = null;
			if (id is ProjectID)
				foreach (Project p in Data.Projects)
					if (p.ProjectID.IDNumber == ((ProjectID)id).IDNumber) found = p;
			if (id is AttributeID)
				found = Data.Lists[((AttributeID)id).IDNumber];
			if (found == null)
				throw new Exception("com.starbase.caliber.server.ObjectDoesNotExistException: " + (id is CaliberObjectID ? ((CaliberObjectID)id).IDNumber.ToString() : Convert.ToString(id)));
			return found;
		}

		public void logout()
		{
			CheckLoggedIn();
			currentUser = null;
		}

		private void CheckLoggedIn()
		{
			if (currentUser == null) throw new Exception("com.starbase.caliber.server.SessionException: not logged in");
		}
	}
}
