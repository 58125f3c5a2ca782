/*
 * Reads UML metadata from CodeDom custom attributes and locates package classes in a project.
 * Predicates check an attribute's name and argument shape before the getters cast its arguments,
 * so each getter expects an attribute its predicate has accepted. Member and type queries scan
 * CustomAttributes and take the first match. Package search walks the SCI namespace tree and
 * fetches each class's CodeDom type through DomHelper, and the IDE's project group is searched to
 * map an SCI project to its IProject.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using Elrevia.SCI;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.Languages;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for SciHelper.
	/// </summary>
	public class SciHelper
	{
		/// <summary>
		/// Casts the first argument to a primitive without a check, so callers first pass
		/// IsUmlMetaAttribute; a primitive that holds null throws at ToString.
		/// </summary>
		internal static string GetAttributeName( CodeAttributeDeclaration attr )
		{
			return (((CodePrimitiveExpression)attr.Arguments[0].Value).Value.ToString() );

		}

		/// <summary>
		/// Matches UmlMetaAttribute("ownedElement", typeof(X)); the meta check runs first, so both
		/// argument reads stay in range.
		/// </summary>
		internal static bool IsUmlTypeAttribute3( CodeAttributeDeclaration attr )
		{
			return IsUmlMetaAttribute( attr ) &&
				(GetAttributeName( attr ) == "ownedElement" ) &&
				(attr.Arguments[1].Value is CodeTypeOfExpression );

		}

		/// <summary>
		/// Expects an attribute that IsUmlTypeAttribute3 accepted, and gives the base type name of
		/// X.
		/// </summary>
		internal static string GetUmlTypeAttribute3Type( CodeAttributeDeclaration attr )
		{
			return ((CodeTypeOfExpression)attr.Arguments[1].Value).Type.BaseType;
		}

		/// <summary>
		/// The type named by a meta attribute's typeof argument, as in UmlMetaAttribute("ownedElement",
		/// typeof(X)); "" when the argument is no typeof.
		/// </summary>
		internal static string GetTypeOfFromAttribute( CodeAttributeDeclaration attr )
		{
			// Argument 1 is read without a count check, so the attribute needs at least two
			// arguments.
			CodeTypeOfExpression typeOf = attr.Arguments[1].Value as CodeTypeOfExpression;
			return typeOf == null ? "" : typeOf.Type.BaseType;
		}

		internal static bool IsUmlElement( CodeAttributeDeclaration attr )
		{
			return attr.Name == "UmlElement";
		}

		/// <summary>
		/// Requires at least one argument, and that argument must be a
		/// primitive. A bare [UmlElement] does not match.
		/// </summary>
		internal static bool IsUmlElementWithPrimitiveArg( CodeAttributeDeclaration attr )
		{
			return IsUmlElement( attr ) && (attr.Arguments.Count>=1) &&
				(attr.Arguments[0].Value is CodePrimitiveExpression);
		}

		internal static bool IsUmlMetaAttribute( CodeAttributeDeclaration attr )
		{
			// The count test comes before the argument read, so an attribute with no arguments is
			// rejected rather than indexed.
			return attr.Name == "UmlMetaAttribute" && attr.Arguments.Count>=2 &&
				(attr.Arguments[0].Value is CodePrimitiveExpression);
		}

		/// <summary>
		/// A primitive of any type counts here, while inside a concatenation only strings count.
		/// </summary>
		static bool IsPrimitiveOrConcat( CodeExpression value )
		{
			if( value is CodePrimitiveExpression ) {
				return true;
			}
			return IsConcatPrimitive( value );
		}
		/// <summary>
		/// For Add(Add("a","b"),"c") every leaf is a string, so the result is true; Add("a",1)
		/// fails on its int leaf, and any operator other than Add fails outright.
		/// </summary>
		static bool IsConcatPrimitive( CodeExpression value )
		{
			if( value is CodePrimitiveExpression ) {
				return ((CodePrimitiveExpression)value).Value is string;
			}
			CodeBinaryOperatorExpression binExp = value as CodeBinaryOperatorExpression;
			if( (binExp!=null) && (binExp.Operator == CodeBinaryOperatorType.Add) ) {
				return IsConcatPrimitive( binExp.Left ) && IsConcatPrimitive( binExp.Right );
			}
			return false;
		}
		/// <summary>
		/// Turns a literal or a concatenation into text: Add(Add("a","b"),"c") gives "abc", and a
		/// literal 5 gives "5".
		/// </summary>
		static string GetPrimitiveValue( CodeExpression value )
		{
			if( value is CodePrimitiveExpression ) {
				return ((CodePrimitiveExpression)value).Value.ToString();
			}
			return GetConcatPrimitive( value );
		}
		/// <summary>
		/// Expects the shape that IsConcatPrimitive accepted; any other node makes binExp null, and
		/// reading Left then throws.
		/// </summary>
		static string GetConcatPrimitive( CodeExpression value )
		{
			if( value is CodePrimitiveExpression ) {
				return ((CodePrimitiveExpression)value).Value.ToString();
			}
			CodeBinaryOperatorExpression binExp = value as CodeBinaryOperatorExpression;
			return GetConcatPrimitive( binExp.Left ) + GetConcatPrimitive( binExp.Right );

		}
		/// <summary>
		/// Requires exactly two arguments, the tag and the value, each a literal or a string
		/// concatenation, so the getters below can read both without further checks.
		/// </summary>
		internal static bool IsUmlTaggedValue( CodeAttributeDeclaration attr )
		{
			return attr.Name == "UmlTaggedValue" && 
				attr.Arguments.Count == 2 &&
				IsPrimitiveOrConcat( attr.Arguments[0].Value ) &&  
				(IsPrimitiveOrConcat( attr.Arguments[1].Value ));
		}

		internal static string GetTaggedValueTag( CodeAttributeDeclaration attr )
		{
			return GetPrimitiveValue( attr.Arguments[0].Value );
		}
		internal static string GetTaggedValue( CodeAttributeDeclaration attr )
		{
			return GetPrimitiveValue( attr.Arguments[1].Value );
		}

		/// <summary>
		/// Returns "" for a null member, for no match, or for a bare [UmlElement]; the kind tests
		/// below compare this one string, so each type or member has at most one kind.
		/// </summary>
		static string GetUmlElementArg( CodeTypeMember member )
		{
			if( member != null ) {
				foreach( CodeAttributeDeclaration attr in member.CustomAttributes ) {
					if( IsUmlElementWithPrimitiveArg( attr ) ) {
						return ((CodePrimitiveExpression)attr.Arguments[0].Value).Value.ToString();
					}
				}
			}
			return "";

		}
		/// <summary>
		/// Compares the exact name, so EcoAutoGeneratedAttribute written out in full is not
		/// matched.
		/// </summary>
		internal static bool IsUmlElementAutoGenerated( CodeTypeMember member )
		{
			foreach( CodeAttributeDeclaration attr in member.CustomAttributes ) {
				if( attr.Name == "EcoAutoGenerated" ) {
					return true;
				}
			}
			return false;
		}
		internal static bool IsUmlElementAutoMaintained( CodeTypeMember member )
		{
			foreach( CodeAttributeDeclaration attr in member.CustomAttributes ) {
				if( attr.Name == "EcoAutoMaintained" ) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when the type has any UmlElement kind string, whatever that string is.
		/// </summary>
		internal static bool GetChanging( CodeTypeDeclaration type )
		{
			return GetUmlElementArg( type ) != "";
		}

		/// <summary>
		/// Unlike GetUmlElementArg, this accepts any UmlElement, including one without arguments.
		/// </summary>
		internal static bool IsUmlElement( CodeTypeMember member )
		{
			foreach( CodeAttributeDeclaration attr in member.CustomAttributes ) {
				if( IsUmlElement( attr ) ) {
					return true;
				}
			}
			return false;
		}
		internal static bool IsPackage( CodeTypeDeclaration type )
		{
			return GetUmlElementArg( type ) == "Package";
		}
		internal static bool IsUmlElementProperty( CodeTypeMember member )
		{
			// A UmlElement property counts unless its kind is AssociationEnd, which keeps
			// association ends out of the plain properties.
			return IsUmlElement( member ) && (member is CodeMemberProperty) &&
				!IsAssociationEnd( member );

		}
		internal static bool IsAssociation( CodeTypeDeclaration type )
		{
			return GetUmlElementArg( type ) == "Association";
		}
		internal static bool IsAssociationClass( CodeTypeDeclaration type )
		{
			return GetUmlElementArg( type ) == "AssociationClass";
		}
		internal static bool IsAssociationEnd( CodeTypeDeclaration type )
		{
			return GetUmlElementArg( type ) == "AssociationEnd";
		}
		internal static bool IsAssociationEnd( CodeTypeMember member )
		{
			return GetUmlElementArg( member ) == "AssociationEnd";
		}

		static string GetUmlAssociationName( CodeAttributeDeclarationCollection attrs )
		{
			return GetMetaAttribute("association",attrs,"");
		}
		internal static string GetUmlAssociationName( CodeTypeDeclaration type )
		{
			return GetUmlAssociationName( type.CustomAttributes );
		}
		internal static string GetUmlAssociationName( CodeTypeMember member )
		{
			return GetUmlAssociationName( member.CustomAttributes );
		}
		/// <summary>
		/// The first meta attribute with this tag wins: a typeof gives the base type name, a
		/// literal or concatenation gives its text, and any other expression gives a formatted
		/// message naming the expression's CLR type; defaultValue is returned only when no tag
		/// matches.
		/// </summary>
		internal static string GetMetaAttribute( string tag, CodeAttributeDeclarationCollection attrs, string defaultValue )
		{
			foreach( CodeAttributeDeclaration attr in attrs ) {
				if( IsUmlMetaAttribute( attr ) && GetAttributeName(attr)==tag ) {
					if( attr.Arguments[1].Value is CodeTypeOfExpression ) {
						return ((CodeTypeOfExpression)attr.Arguments[1].Value).Type.BaseType.ToString();
					} else if( IsPrimitiveOrConcat( attr.Arguments[1].Value ) ) {
						return GetPrimitiveValue( attr.Arguments[1].Value );
					} else {
						return String.Format(EcoSourceModelResources.GetString("sUnknownParameterType"),attr.Arguments[1].Value.GetType().ToString());
					}
				}
			}
			return defaultValue;
		}
		/// <summary>
		/// Returns the raw second argument for callers that interpret it themselves; null when no
		/// attribute has the tag.
		/// </summary>
		internal static CodeExpression GetMetaAttribute2( string tag, CodeAttributeDeclarationCollection attrs )
		{
			foreach( CodeAttributeDeclaration attr in attrs ) {
				if( IsUmlMetaAttribute( attr ) && GetAttributeName(attr)==tag ) {
					return attr.Arguments[1].Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Reads a third argument when present, since IsUmlMetaAttribute only guarantees two. The
		/// primitive must box an int, or the cast throws.
		/// </summary>
		static int GetMultiplicity( CodeAttributeDeclarationCollection attrs )
		{
			// For UmlMetaAttribute("association", typeof(A), 1) the result is 1; attributes with
			// only two arguments are skipped, and 0 comes back when none has a third.
			foreach( CodeAttributeDeclaration attr in attrs ) {
				if( IsUmlMetaAttribute( attr ) && 
					GetAttributeName(attr)=="association" &&
					attr.Arguments.Count>=3 &&
					(attr.Arguments[2].Value is CodePrimitiveExpression) ) {
					return (int)((CodePrimitiveExpression)attr.Arguments[2].Value).Value;
				}
			}
			return 0;
		}
		internal static int GetMultiplicity( CodeTypeMember member )
		{
			return GetMultiplicity( member.CustomAttributes );
		}

		internal static void GetTaggedValues( CodeAttributeDeclarationCollection attrs, TaggedValueDictionary tv )
		{
			// Cleared first, so tv holds only this collection's tagged values; attributes that
			// fail IsUmlTaggedValue are ignored.
			tv.Clear();
			foreach( CodeAttributeDeclaration attr in attrs ) {
				if( IsUmlTaggedValue( attr ) ) {
					tv.InternalAdd( SciHelper.GetTaggedValueTag( attr ),SciHelper.GetTaggedValue( attr ));
				}
			}
		}

		/// <summary>
		/// Collects the typeof target of each ownedElement meta attribute in attribute order; the
		/// collection is empty when there are none.
		/// </summary>
		internal static StringCollection GetUmlElementProperty( CodeTypeDeclaration type )
		{
			StringCollection res = new StringCollection();
			foreach( CodeAttributeDeclaration attr in type.CustomAttributes ) {
				if( IsUmlTypeAttribute3( attr ) ) {
					res.Add( SciHelper.GetUmlTypeAttribute3Type( attr ));
				}
			}
			return res;
		}

		/// <summary>
		/// Child namespaces are searched before this namespace's own classes, so deeper packages
		/// come first in res; a class whose type is not found gives null, which GetUmlElementArg
		/// treats as having no kind, so that class is skipped.
		/// </summary>
		public static void LocatePackagesInNamespace( SciNamespace ns, IProject proj, ArrayList res )
		{
			foreach( SciNamespace childNS in ns.Namespaces ) {
				LocatePackagesInNamespace( childNS, proj, res );
			}
			foreach( SciClass cl in ns.Classes ) {
				if( IsPackage(DomHelper.GetCodeDomType(cl,proj)) ) {
					res.Add( cl );
				}
			}
		}

		/// <summary>
		/// Starts at the root's child namespaces, so classes placed directly in the root namespace
		/// are not searched.
		/// </summary>
		public static ArrayList LocatePackages( SciProject sciproj, IProject proj )
		{
			ArrayList res = new ArrayList();
			foreach( SciNamespace ns in sciproj.RootNamespace.Namespaces ) {
				LocatePackagesInNamespace( ns, proj, res );
			}
			return res;
		}

		/// <summary>
		/// Walks the main project group by index and returns the first project whose SCI project is
		/// the same instance; null when there is no group or no match.
		/// </summary>
		public static IProject GetIProjectForSciProject( SciProject sciproject ) 
		{
			IOTAModuleServices moduleServices = ElreviaIDE.GetService( typeof(IOTAModuleServices) ) as IOTAModuleServices;
			IOTAProjectGroup group = moduleServices.MainProjectGroup;
			if( group!=null ) {
				for( int i=0; i<group.ProjectCount; i++ ) {
				
					IOTAProject iproj = group[i];
					// The as-cast gives null for a project without an IProject service, and
					// such a project is skipped.
					IProject proj = ((IOTAServiceProvider)iproj).GetService(typeof( IProject)) as IProject;
					if( proj!=null && proj.GetSciProject() == sciproject ) {
						return proj;
					}
				}
			}
			return null;
		}
	}
}
