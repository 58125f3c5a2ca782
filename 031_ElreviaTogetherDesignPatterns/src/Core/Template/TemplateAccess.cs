/*
 * Finds C# templates on disk once and caches them by UPID. The first call to any public method
 * runs _checkTemplates, which scans the MEMBER, LINK and CLASS folders under templates\CSHARP in
 * the user configuration directory. _resolve walks subfolders first, extending the stereotype with
 * each folder name. It then creates one TemplateMember, TemplateLink or TemplateClass per matching
 * file.
 */
using System;
using System.IO;
using System.Collections;
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.OpenAPI3.Config;


namespace Elrevia.Together.DesignPatterns.Core.Template
{
	//
	// TemplateAccess class.
	//
	public class TemplateAccess
	{
		private static Hashtable m_Templates = null;

		private TemplateAccess()
		{}

		public static bool isTemplate(String sUPID)
		{
			_checkTemplates();
			return m_Templates.ContainsKey(sUPID);
		}

		public static Pattern.PatternImpl getTemplate(String sUPID)
		{
			_checkTemplates();
			return m_Templates[sUPID] as Pattern.PatternImpl;
		}

		public static Hashtable getTemplates()
		{
			_checkTemplates();
			// Returns the cached table itself, so changes by a caller affect every later lookup.
			return m_Templates;
		}

		private static void _checkTemplates()
		{
			if(m_Templates == null)
			{
				// The table is assigned before scanning, so a scan that fails partway is not
				// repeated.
				m_Templates = new Hashtable();

				PluginConfigAccess objConfigAccess = PluginConfigAccess.getInstance();
				string sDir = objConfigAccess.getDirectory(PluginConfigDirectory.userConfig) + "\\templates\\CSHARP";
				_resolve(sDir + "\\MEMBER", "member", "csharp-member");
				_resolve(sDir + "\\LINK",   "link",   "csharp-link");
				_resolve(sDir + "\\CLASS",  "class",  "csharp-class");
			}
		}

		private static string getName(string sFileName)
		{
			int nIndex = sFileName.LastIndexOf(@"\");
			if (nIndex < 0)
			{
				nIndex = sFileName.LastIndexOf(@"/");
			}

			// With neither separator nIndex is -1 and the whole string is returned.
			return sFileName.Substring(nIndex+1);
		}

		private static void _resolve(string sFilePath, string sCategory, string sStereotype)
		{
			try
			{
				if (!Directory.Exists(sFilePath))
				{
					return;
				}

				string[] subPaths = Directory.GetDirectories(sFilePath);
				foreach (string subPath in subPaths)
				{
					_resolve(subPath, sCategory, sStereotype + "/" + getName(subPath));
				}

				#region Filter type.
				string sFileType = ".*";
				switch (sCategory)
				{
					case "member":
						sFileType = ".member";
						break;

					case "link":
						sFileType = ".link";
						break;

					case "class":
						sFileType = ".cs";
						break;
				}
				#endregion

				string[] fileNames = Directory.GetFiles(sFilePath, "*"+sFileType);
				foreach (string fileTemplate in fileNames)
				{
					string templatePath = null;
					if (sCategory.Equals("class"))
					{
						// For "...\CLASS\Singleton\A.cs" the stereotype is
						// "csharp-class/Singleton" and the property path
						// "...\CLASS\Singleton\Singleton"; member and link files use their own
						// path without extension, so "...\MEMBER\Props\Get.member" is named
						// "csharp-member/Props/Get".
						templatePath = sFilePath + "\\" + getName(sFilePath);
					}
					else
					{
						templatePath = fileTemplate.Substring(0, (fileTemplate.Length - sFileType.Length));
					}
					TemplateImpl template = null;
					string fileName = getName(fileTemplate);
					fileName = fileName.Substring(0, (fileName.Length - sFileType.Length));
					switch (sCategory)
					{
						case "member":
							template = new TemplateMember(sStereotype+"/"+fileName, fileTemplate, templatePath);
							break;

						case "link":
							template = new TemplateLink(sStereotype+"/"+fileName, fileTemplate, templatePath);
							break;

						case "class":
							template = new TemplateClass(sStereotype, fileTemplate, templatePath);
							break;
					}

					if (template != null)
					{
						// Hashtable.Add throws on a duplicate or null UPID; the catch then skips
						// the rest of this folder's files, while its subfolders were already
						// scanned.
						m_Templates.Add(template.UPID, template);
					}
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
