/*
 * Defines the "Create proxy" pattern. Prepare registers two inputs: the interface to implement and
 * the name of the field to delegate to. Apply checks both and hands them to ProcessInterface, so
 * each abstract member becomes a forwarding member. ProxyHeader supplies the fixed descriptive
 * properties the pattern reports through Header.
 */
using System;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
 
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public class CreateProxy : BaseStub
	{
		public const string NAME = "Create proxy";
		public const string INTERFACE = "interface";  
		public const string ATTRIBUTE = "attribute";
	
		/// <summary>
		/// Created once per instance and returned as is by Header.
		/// </summary>
		Header	header;
		
		public CreateProxy()
		{
			header = new ProxyHeader();
		}

		public override string UPID
		{
			get 
			{
				return NAME;
			}
		}

		internal override Header Header
		{
			get { return header; }
		}

		public override bool Prepare()
		{
			// base.Prepare clears all state, so the parameters must be added after it.
			if ( base.Prepare() )
			{
				Params.AddInputParameter( new TempletInputParameter( INTERFACE, 
					TempletVariableType.TVT_ModelElement, INTERFACE, 
					DPResources.GetString("Templet.CreateProxy.ImplementedInterface"), null, null ) );

				Params.AddInputParameter( new TempletInputParameter( ATTRIBUTE, 
					TempletVariableType.TVT_String, ATTRIBUTE, 
					DPResources.GetString("Templet.CreateProxy.DelegateAttribute"), null, null ) );

				TempletParametersGrid ui = new TempletParametersGrid(Params);
				// The grid built over the parameters is published under "$ui" for the host to
				// display.
				GetProperties()[ "$ui" ] = ui.UI;

				return true;
			}
			return false;
		}

		public override bool Apply()
		{
			try
			{
				Entity iface = GetEntity(INTERFACE);
				if(iface == null)
				{
					addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_interface", INTERFACE), "Apply");
					return false;
				}
				if( !IsAbstract( iface ) )
				{
					addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_abstract", INTERFACE), "Apply");
					return false;
				}

				// Read from the property table, where CanApply copied the input parameter values.
				string attr = GetProperties()[ ATTRIBUTE ] as string;
				if(attr == null || attr.Length == 0)
				{
					addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_attribute", ATTRIBUTE), "Apply");
					return false;
				}
				
				// Passing attr as the delegate name makes every body forward to that field; the
				// comment argument only matters for stubs without a delegate.
				return ProcessInterface(iface, attr, null);
			}
			catch(Exception)
			{
				return false;
			}   
		}  
	}

	internal class ProxyHeader: Header
	{
		public ProxyHeader()
		{
		}

		public bool Load(string sFileName)
		{
			return true;
		}
		
		public string GetProperty(string sName)
		{
			string ret = "";
			
			// Keys are matched exactly and case-sensitively; unknown keys yield an empty string.
			switch(sName)
			{
				case ("upid"):
				case ("name"):
				case ("description"):
					ret = "Create proxy";
					break;
				case ("language"):
					ret = "C#";
					break;
				case ("category"):
					ret = "Class";
					break;
				case ("goal"):
					ret = "SourceCode";
					break;
				case ("diagrams"):
					ret = "Class Diagram,Package Diagram";
					break;
				case ("containerMetaclasses"):
					ret = "Class Diagram,Interface,Package,Project";
					break;
				case ("enabled"):
					ret = "n";
					break;
			}
			return ret;
		}
	}
}
