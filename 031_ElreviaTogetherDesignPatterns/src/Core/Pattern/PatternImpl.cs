/*
 * Base for patterns applied to a model. It keeps a property table shared with the host that holds
 * inputs, the container id and an error list under "$out_errors". Prepare resets everything first;
 * then the host fills "$container" and the parameters. CanApply resolves the container and copies
 * parameter values into the table. Finally Apply runs, where subclasses read entities by id or
 * name through GetEntity.
 */
using System;
 
using System.Collections;

using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public abstract class PatternImpl : IPattern
	{
		private Hashtable hashtable;

		private Entity container;
		private ArrayList arrayList;
		private InputParameters inputParams;
		
		public abstract string UPID { get; }
		
		public PatternImpl()
		{
			// Ensures the table and error list exist even before Prepare is called.
			reset();
		}

		internal abstract Header Header
		{
			get;
		}

		private void reset()
		{
			hashtable = new Hashtable();
			
			arrayList = new ArrayList();
			// The same list object is exposed in the table, so errors added later are visible to
			// callers holding the table.
			hashtable["$out_errors"] = arrayList;

			container = null;

			inputParams = new InputParameters();
		}

		internal InputParameters Params
		{
			get { 
				return inputParams; 
			}
		}
		
		public abstract bool Apply();
		
		public Hashtable GetProperties() { return hashtable; }
		
		public virtual bool Prepare() 
		{
			reset();
			
			bool ret = true;
			return ret;
		}

		public virtual bool CanApply() 
		{
			if ( !CheckContainer() )
			{
				return false;
			}
			
			if ( !CheckInput() )
			{
				return false;
			}
			
			return true;
		}
		
		protected void addReference( Entity result )
		{
			// Does nothing without a class diagram or a result, or when the diagram does not
			// collect references.
			if(ClassDiagram == null || result == null) return;
			
			if ( ClassDiagram is ReferenceCollection  )
			{	
				((ReferenceCollection)ClassDiagram).addReference(result, null );
			}
		}
		
		private bool CheckContainer()
		{
			object con = hashtable[ "$container" ];
			
			if( con == null )
			{
				// .. Container is mandatory ..
				addError( TempletErrorType.Loader, DPResources.GetString("$error_pattern_container_is_null"), "CanApply");
				return false;
			}
			
			// The container entry must be a boxed int uid; any other type throws an invalid cast.
			int conUid = (int)con;
			container = ModelAccess.getInstance().findElement( conUid ) as Entity;
			if( container == null )
			{
				addError( TempletErrorType.Loader, DPResources.GetString("$error_pattern_find_container", "" + conUid ), "CanApply");
				return false;
			}
			
			return true;
		}
				
		protected Entity Container
		{
			get { return container; }
		}
		
		protected Entity Client
		{
			get { return GetEntity( "$in_linkclient" ); }
		}
		
		protected Entity Supplier
		{
			get { return GetEntity( "$in_linksupplier" ); }
		}
		
		protected Entity ClassDiagram
		{
			get { return GetEntity( "$class_diagram" ); }
		}

		internal void addError( TempletErrorType type, string message, string method )
		{
			arrayList.Add( new TempletError( type, UPID, message, GetType().FullName, method ));
		}

		private bool CheckInput()
		{
			// .. Input parameeters ..
			for( int i=0; i<Params.InputParametersCount; i++ )
			{
				ITempletInputParameter param = Params.getInputParameter( i );
				// Each parameter value is stored under its name, overwriting any earlier entry
				// with that key.
				hashtable[ param.Name ] = param.Value;
			}

			return true;
		}

		protected Entity GetEntity( string id )
		{
			object uid = hashtable[ id ];
			if( uid == null ) return null;
	
			// A string value is taken as an element name and matched against "$name" of the
			// container's siblings, returning the first match; an int is a uid looked up in the
			// model.
			if( uid is string )
			{	
				string name = uid as string;

				// Find entity by this name
				Entity parent = container.getParent();
				EntityEnumeration allEntity = parent.childEntities();
				while(  allEntity.hasMoreElements() )
				{
					Entity ent = allEntity.next();
					if( name.Equals( ent.getPropertyValue( "$name" ) ) )
					{
						return ent;
					}
				}
			}
			else
			{
				int uidi = (int) uid;
				return ModelAccess.getInstance().findElement( uidi ) as Entity;
			}

			return null;
		}

		public int ErrorCount
		{
			get {
				return arrayList.Count;
			}
		}

		internal TempletError getError( int i )
		{
			return arrayList[ i ] as TempletError;
		}
	}
}
