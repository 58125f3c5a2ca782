/*
 * Reads a project's name and path and allows no changes. The element's unique name is used to find
 * the project, and only $name and Path are answered. Both checks and writes are always refused.
 */
using System;
using Elrevia.Together.EcoPerformers.Basics;
using Elrevia.Together.EcoSourceModel;
using Elrevia.Together.ModelBasics.BasicPerformers;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.EcoPerformers
{
	public class ProjectPropertyPerformer : SciPropertyPerformer
	{
		public ProjectPropertyPerformer()
			: base()
		{
		
		}

		protected override string DoGetValue(Element objElement, string sPropertyName)
		{
			string sPropValue = "";

			string sName = objElement.getUniqueName().getName();
			// An element whose name matches no project reads as empty for every property.
			IIdeProject prj = IdeCoreAccess.ProjectGroup.FindProject(sName);

			if(prj != null)
			{
				if ("$name".Equals(sPropertyName))
					sPropValue = prj.Name;
				else if ("Path".Equals(sPropertyName))
					sPropValue = prj.Path;
			}
			return sPropValue;
		}

		protected override bool DoCanSetValue(string sPropertyName, string sPropValue, Element objElement)
		{		
			return false;
		}

		protected override bool DoSetValue(string sPropName, string sPropValue, Element objElement)
		{
			return false;
		}
	}
}
