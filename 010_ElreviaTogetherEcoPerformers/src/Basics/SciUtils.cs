/*
 * Static helpers for Eco source elements: creating classes, operations, constructors and
 * attributes under a parent, plus access and doc-comment property calls. The creation helpers pass
 * the work to the parent. The others ignore their arguments and return fixed values: access is
 * always public, the setters change nothing and report true, the getters give an empty string, the
 * root package is null and the linked UIN enumerator is empty.
 */
namespace Elrevia.Together.EcoPerformers.Basics
{
	using System.Collections.Specialized;
    using Elrevia.Together.EcoSourceModel;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.ModelBasics.Basics;

	public class SciUtils
	{
		public static string GetEcoElementAccess( EcoElement EcoElement ) 
		{
			string result = "";

            result = "public";

			return result;
		}

		public static void SetEcoElementAccess( EcoElement EcoElement, string sAccess) 
		{
		}

		public static EcoClass AddNewType( EcoPackage parent ) 
		{
			return parent.AddNewClass();
		}

		public static EcoOperation AddNewMethod( EcoClass parent, bool isConstructor )
		{
			// isConstructor chooses between the parent's constructor factory and its ordinary
			// operation factory.
			if (isConstructor) 
			{
				return parent.AddNewConstructor();
			} 
			else 
			{
				return parent.AddNewOperation();
			}
		}

		public static EcoAttribute AddNewAttribute( EcoClass parent )
		{
			return parent.AddNewAttribute();
		}

		public static EcoPackage GetProjectRootPackage( string sPrjName )
		{
			EcoPackage root = null;
			return root;
		}

		public static bool SetDocCommentProperty(EcoElement element, string key, string value)
		{
            return true;
		}

		public static bool SetDocCommentProperty(EcoElement element, string key, string subKey, string value)
		{
            return true;
		}

		public static string GetDocCommentProperty(EcoElement element, string key, string subKey)
		{
			return "";
		}

		public static string GetDocCommentProperty(EcoElement element, string key)
		{
			return "";
		}
		
		public static StringEnumerator GetDocCommentLinkedUIN()
		{
			StringCollection commentPropList = new StringCollection();

			return commentPropList.GetEnumerator();
		}
	}
}
