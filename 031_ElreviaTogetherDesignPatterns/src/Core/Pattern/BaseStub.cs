/*
 * Generates members in a container class that satisfy an abstract type. ProcessInterface walks the
 * operations and properties of an interface or abstract class and skips those the container
 * already has with the same name and parameter types. It creates the rest as public members with
 * generated bodies. With a delegate name the bodies forward to that field; without one they return
 * default values. Supertypes reached through generalization links are processed recursively, and
 * getImplementList collects the abstract suppliers of a class's implementation and generalization
 * links.
 */
using System;

using System.Collections;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.DesignPatterns.Model.Utils;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public abstract class BaseStub : PatternImpl
	{
		/// <summary>
		/// Returns true only if every member was created and configured; errors are recorded with
		/// addError, and any exception aborts the walk and returns false. Container must already be
		/// resolved by CanApply.
		/// </summary>
		protected bool ProcessInterface(Entity iface, string delegateName, string comment)
		{
			bool ret = true;

			try
			{
				if( !IsAbstract( iface ) ) return false;

				EntityEnumeration ents = iface.childEntities();
				while (  ents.hasMoreElements() )
				{
					Entity childEntity = ents.next();
					if ( "Operation".Equals(childEntity.getUniqueName().getMetaclass()) ||
						"Property".Equals(childEntity.getUniqueName().getMetaclass()) )
					{		
						// Every member of an interface is taken; in an abstract class only members
						// whose $abstract is "1" need an implementation.
						if ("Interface".Equals(iface.getUniqueName().getMetaclass()) 
							|| "1".Equals(childEntity.getPropertyValue("$abstract")))
						{	
							bool isOperation = "Operation".Equals(childEntity.getUniqueName().getMetaclass());
							string name = childEntity.getPropertyValue("$name");
							string parameters = childEntity.getPropertyValue("Params");
							parameters = ParametersUtil.correctPareametersList(parameters);
							string returnTypeName = childEntity.getPropertyValue("TypeName");
							returnTypeName = ParametersUtil.correctTypeName(returnTypeName);
							bool found = false;

							EntityEnumeration ets  = Container.childEntities();
							while ( ets.hasMoreElements() )
							{
								Entity entity = ets.next();
								if (childEntity.getUniqueName().getMetaclass().Equals(entity.getUniqueName().getMetaclass()))
								{
									string nm = entity.getPropertyValue("$name");
									string pms = entity.getPropertyValue("Params");
									pms = ParametersUtil.correctPareametersList(pms);

									// For operations and the indexer named "this", equal names
									// with different parameter type lists are overloads, so the
									// search continues; plain properties match by name alone.
									if (nm.Equals(name))
									{
										if (isOperation || "this".Equals(name)) 
										{
											string pmsList = ParametersUtil.ParametersTypeList(parameters);
											string pmsList1 = ParametersUtil.ParametersTypeList(pms);			
											if (!pmsList.Equals(pmsList1)) 
											{
												continue;
											}

											found = true;
											break;
										} 
										else 
										{
											found = true;
											break;
										}
									}
								}
							}
				
							if(!found)
							{
								// The template carries the name, the type, and either the
								// parameter list or the getter and setter flags; the new child of
								// the same metaclass is created from it.
								Entity initProps = Container.getModel().createEntityTemplate();
								initProps.setPropertyValue( "$name", name );
								initProps.setPropertyValue( "TypeName", returnTypeName );
								if(isOperation || "this".Equals(name))
								{
									initProps.setPropertyValue( "Params", parameters );
								}
								else
								{
									initProps.setPropertyValue( "Setter", childEntity.getPropertyValue("Setter") );
									initProps.setPropertyValue( "Getter", childEntity.getPropertyValue("Getter") );
								}

								Entity element = Container.createChildEntity( childEntity.getUniqueName().getMetaclass(), initProps );

								if(!setProperty(element, "Visibility", "public"))
								{
									addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_set_property",
										"Visibility", "public", "Operation"), "Apply");
									ret = false;
								}

								// .. override ..
								if ("Class".Equals(iface.getUniqueName().getMetaclass()))
								{
									if(!setProperty(element, "Override", "1"))
									{
										addError(TempletErrorType.Executor, 
											DPResources.GetString("$error_proxy_set_modifier", "Override", "Operation"), 
											"Apply");
										ret = false;
									}
								}
			
								// Body
								string body = null;
								if(delegateName != null) {
									if(isOperation) {
										// The body is delegate.name(args); with "return " prefixed
										// unless the return type, compared case-insensitively, is
										// void.
										body = delegateName + "." + name + "(" 
											+ ParametersUtil.ParametersList( parameters ) + ");\n";
										if(!"void".Equals(returnTypeName.ToLower())) {
											body = "return " + body;
										}
									} else {
										if("this".Equals(name)) {
											// Indexer bodies use square-bracket access on the
											// delegate for both accessors.
											setProperty(element, "Params", parameters);
											body = "set{ " + delegateName + "[" 
												+ ParametersUtil.ParametersList( parameters ) + "]=value;}\n";

											body = body + "get{ return " + delegateName + "[" 
												+ ParametersUtil.ParametersList( parameters ) + "];}\n";
										} else {
											body = "set{ " + delegateName + "." + name + "=value;}\n";
											body = body + "get{ return " + delegateName + "." + name + ";}\n";
										}
									}
								} else {
									// With no delegate each stub returns a neutral value written
									// as text, for example "default(string)" for a string type.
									string nullValue = "default(" + returnTypeName + ")";
									// Only "int" gets 0; every other non-void type returns its default value.
									if("int".Equals(returnTypeName)) {
										nullValue = "0";
									}

									if(isOperation) {
										if(!"void".Equals(returnTypeName.ToLower())) {
											body = "return " + nullValue + ";";
										} else if(comment != null) {
											// Void operations get the supplied comment as a
											// single-line comment body, or an empty body when none
											// is given.
											body = "// " + comment;
										} else {
											body = "";
										}
									} else {
										body = "set{}\n";
										body = body + "get{ return " + nullValue + ";}\n";
									}
								}

								if(!setProperty(element, "Body", body))
								{
									addError(TempletErrorType.Executor, 
										DPResources.GetString("$error_proxy_set_property", "Body", body, "Operation"), "Apply");
									ret = false;
								}
							}
						}
					} // if Operation
				} // while childEntities
				
				ents = iface.childEntities();
				while (  ents.hasMoreElements() )
				{
					Entity link = ents.next();
					// A second pass over the children finds generalization links so inherited
					// abstract members are generated too; each recursive result is ANDed into ret.
					if ("Generalization Link".Equals(link.getUniqueName().getMetaclass()))
					{
						ParticipantEnumeration en = ((Link)link).getParticipants();
						Entity supplier = null;

						while ( en.hasMoreElements() )
						{
							Participant par = en.next();
							String role = par.getRole();

							// If a link has more than one Supplier participant, the last one is
							// used.
							if ("Supplier".Equals(role))
							{
								supplier = par.getElement() as Entity;
							}
						}

						if(supplier != null && IsAbstract(supplier)) {
							ret &= ProcessInterface(supplier, delegateName, comment);
						}
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
				
			return ret;
		}

		/// <summary>
		/// Writes a property through PropertyFactory; a negative result or any thrown exception
		/// becomes false, so callers only need to check the return value.
		/// </summary>
		protected bool setProperty(Entity entity, string propName, string propValue)
		{
			try
			{
				int retVal = PropertyFactory.SetPropertyValue(entity, propName, propValue);
				if(retVal < 0) {
					throw new Exception(
						string.Format(DPResources.GetString("BaseStub.SetProperty.CannotSet"), propName, propValue));
				}
				propValue.Equals(PropertyFactory.GetPropertyValue(entity, propName));

				return true;
			}
			catch(Exception) {
				return false;
			}
		}

		protected bool IsAbstract(Entity iface)
		{
			// Interfaces always count as abstract, classes only when $abstract is "1", and any
			// other metaclass never does.
			string metaClass = iface.getUniqueName().getMetaclass();
			if("Interface".Equals(metaClass))
			{
				return true;
			}
			else if("Class".Equals(metaClass))
			{
				string abstr = iface.getPropertyValue("$abstract");
				if("1".Equals(abstr))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns an empty list for null; otherwise the abstract suppliers in link order,
		/// including duplicates if two links name the same supplier.
		/// </summary>
		protected ArrayList getImplementList( Entity entity )
		{
			ArrayList list = new ArrayList();
			if( entity == null ) return list;

			EntityEnumeration etr = entity.childEntities();
			while(  etr.hasMoreElements() )
			{
				Entity link = etr.next();
				if ("Implementation Link".Equals(link.getUniqueName().getMetaclass()) ||
					 "Generalization Link".Equals(link.getUniqueName().getMetaclass()))
				{
					ParticipantEnumeration en = ((Link)link).getParticipants();
					Entity supplier = null;
					while ( en.hasMoreElements() )
					{
						Participant par = en.next();
						String role = par.getRole();
						if ("Supplier".Equals(role))
						{
							supplier = par.getElement() as Entity;
						}
					}

					if(supplier != null && IsAbstract(supplier))
					{
						list.Add( supplier );
					}
				}
			}

			return list;
		}
	}
}
