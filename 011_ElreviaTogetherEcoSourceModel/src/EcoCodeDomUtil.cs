using System;
using System.CodeDom;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for EcoCodeDomUtil.
	/// </summary>
	internal class EcoCodeDomUtil
	{
		/// <summary>
		/// Copies header data only. Attributes and comments are appended, so existing ones on dMbr
		/// remain, and getters and setters are not copied.
		/// </summary>
		internal static void AssignMethod(CodeMemberProperty sMbr, CodeMemberProperty dMbr )
		{
			dMbr.Name = sMbr.Name;
			dMbr.Attributes = sMbr.Attributes;
			dMbr.Type = sMbr.Type;
			dMbr.CustomAttributes.AddRange( sMbr.CustomAttributes );
			dMbr.Comments.AddRange( sMbr.Comments );
		}
		/// <summary>
		/// An empty or null uml gives an argument-less [UmlElement], which IsUmlElementWithPrimitiveArg
		/// will not recognise.
		/// </summary>
		internal static CodeTypeDeclaration CreatePackageCodeDom( string name, string uml )
		{
			CodeTypeDeclaration celm = new CodeTypeDeclaration(name);
			CodeAttributeDeclaration specattr = new CodeAttributeDeclaration("UmlElement");
			if (uml != null && uml != "") 
			{
				specattr.Arguments.Add(new CodeAttributeArgument(new CodePrimitiveExpression(uml)));
			}
			celm.CustomAttributes.Add( specattr );
			celm.IsClass = true;
			return celm;
		}

	}
}
