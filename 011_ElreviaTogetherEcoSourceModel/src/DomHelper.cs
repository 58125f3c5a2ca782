/*
 * Finds the CodeDom nodes of a class or member in the project's source. It opens the module of the
 * class's file, takes that file's compile unit, matches the namespace and type by name, steps into
 * an outer class for a nested type, and then picks the member by name. Callers edit the returned
 * nodes and call WriteDom once, which writes the whole tree back and resynchronises the project
 * model; a second call throws. The static GetCodeDomType overloads build a throwaway helper just
 * to fetch the type.
 */
using System;
using System.CodeDom;
using Elrevia.SCI;
using Elrevia.Studio.Languages;
using Elrevia.Studio.ToolsAPI;

namespace Elrevia.Together.EcoSourceModel
{
	/// <summary>
	/// Summary description for DomHelper.
	/// </summary>
	internal class DomHelper
	{
		/// <summary>
		/// Set by Initialize: cc is the file's DOM and is cleared once written, cf its compile-unit
		/// root, cg the matching namespace, cd the type, ce the member and ch the project used to
		/// resynchronise; any lookup that fails leaves its field null.
		/// </summary>
		IOTACodeDomFile cc;
		CodeTypeDeclaration cd;
		CodeTypeMember ce;
		CodeObject cf;
		CodeNamespace cg;
		IProject ch;

		/// <summary>
		/// Returns null for a null class; an exception from OpenModule is swallowed and FindModule
		/// is tried for the same file, so the result is null only when neither yields a module.
		/// </summary>
		public static IOTAModule OpenModule( SciClass sc )
		{
			if (sc != null) {
				IOTAModuleServices ModuleServices = (IOTAModuleServices) ElreviaIDE.GetService(typeof (IOTAModuleServices));
				IOTAModule Module = null;
				try { Module = ModuleServices.OpenModule(sc.ContainingFile.QualifiedName); } catch{}
				if (Module == null) Module = ModuleServices.FindModule(sc.ContainingFile.QualifiedName);
				return Module;
			}
			return null;
		}

		/// <summary>
		/// When no module is found every field stays null, so the getters return null and WriteDom
		/// throws.
		/// </summary>
		void Initialize( SciClass sciclass, IProject proj, SciMember scimember)
		{
			IOTAModule Module = OpenModule(sciclass);
			if (Module != null) {
				ch = proj;
				cc = proj.GetDomFile( Module );
				cf = cc.GetDom();
				CodeCompileUnit unit = (CodeCompileUnit)cf;
				SciClass containerclass = null;
				// For a nested class the outer class is found first at namespace level, and the
				// nested one is then sought among its members.
				if( sciclass.ContainingClass != null ) {
					containerclass = sciclass;
					sciclass = sciclass.ContainingClass;
				}
				foreach(CodeNamespace ns in unit.Namespaces) {
					// A namespace matches by the namespace's name or by the class's Namespace
					// string; among matching types the last one found wins.
					if (ns.Name == sciclass.ContainingNamespace.Name || ns.Name == sciclass.Namespace) {
						cg = ns;
						foreach(CodeTypeDeclaration codeclass in ns.Types) {
							if (codeclass.Name == sciclass.Name) {
								cd = codeclass;
							}
						}
					}
				}
				if( containerclass != null ) {
					CodeTypeDeclaration containerDelk = cd;
					// Cleared so that a nested type that is not found leaves cd null rather than
					// pointing at the outer class.
					cd = null;
					foreach( CodeTypeMember member in containerDelk.Members ) {
						if( (member.Name == containerclass.Name) &&
							(member is CodeTypeDeclaration) ) {
							cd = (CodeTypeDeclaration)member;
						}
					}
				}
				if( (scimember != null) && (cd!=null) ) {
					// Members match by name only, so of several overloads the last one wins.
					foreach(CodeTypeMember member in cd.Members) {
						if (member.Name == scimember.Name) {
							ce = member;
						}
					}
				}
			}
			// Finished set the CodeDom classes we need..			
		}

		internal DomHelper( SciClass sc, IProject proj)
		{
			Initialize( sc, proj,null );
		 
		}

		internal DomHelper( SciClass sc, SciCompoundMember member, IProject proj)
		{
			Initialize( sc, proj, member );
		}

		/// <summary>
		/// An element that is neither a class nor a member leaves the helper empty.
		/// </summary>
		internal DomHelper( SciElement se, IProject proj)
		{
			if( se is SciClass ) {
				SciClass sc = (SciClass)se;
				Initialize( sc, proj, null );
			} else if( se is SciMember ) {
				SciMember sm = (SciMember)se;
				Initialize( sm.ContainingClass, proj, sm );

			}
		}

		internal CodeNamespace GetNamespace() { return cg; }
		internal new CodeTypeDeclaration GetType() { return cd; }
		internal CodeTypeMember GetMember() { return ce; }
		/// <summary>
		/// The class when the helper stands for a class, null when it stands for a member, so that
		/// attributes go to the member.
		/// </summary>
		internal CodeTypeDeclaration Class() { return ce == null ? cd : null; }
		/// <summary>
		/// Writes the whole compile unit back and resynchronises the model, and swallows exceptions
		/// from either step; cc is cleared even after a failure, so the helper can be written once.
		/// </summary>
		internal void WriteDom() {
			if( cc == null ) {
				throw new Exception("INTERNAL: Invalid DomHelper class, this has already been written!");
			}
			try {
				cc.WriteDom( cf, null );
				ch.SynchronizeModel();
			} catch{}
			cc = null;
		}

		/// <summary>
		/// Each call builds a new helper and so opens the module again; the result is null when the
		/// type is not found.
		/// </summary>
		internal static CodeTypeDeclaration GetCodeDomType( EcoClass eco )
		{			
			DomHelper dh = new DomHelper( eco.GetSciClass(), eco.Model.Project  );
			return dh.GetType();
		}
		internal static CodeTypeDeclaration GetCodeDomType( SciClass eco, IProject proj )
		{			
			DomHelper dh = new DomHelper( eco, proj );
			return dh.GetType();
		}
		internal static CodeTypeDeclaration GetCodeDomType( SciElement eco , IProject proj)
		{			
			DomHelper dh = new DomHelper( eco, proj);
			return dh.GetType();
		}


	}

}
