/*
 * Builds the input, output and statement nodes of a templet design tree from the model elements
 * picked as templet parameters. Each parameter gets an input, an output and a Create statement
 * under "#Container". Its child elements are then walked recursively, and links whose ends are
 * both known get link statements. An optional pattern-element statement follows, and at the end
 * the recorded diagram positions are shifted toward the top left. All of this shares entityRef,
 * which holds the symbol later statements use for each element, and modelTypeRefLine, which drives
 * the rewriting of type references. A parent's symbol must be registered before its children's
 * statements are built.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.DesignPatterns.Core.Templet.Compiler;
using Elrevia.Together.DesignPatterns.Core.Code;
using Elrevia.Together.OpenAPI3.Model.Utils;

namespace Elrevia.Together.DesignPatterns.UI.Templet
{
	internal class ContextUtil {
		private CTWTreeNode				designTree;
		/// <summary>
		/// These three roots are found once in the constructor, and every statement, input and
		/// output built later is appended under them.
		/// </summary>
		private CTWTreeNode				inputNode;
		private CTWTreeNode				outputNode;
		private CTWTreeNode				statementNode;
		/// <summary>
		/// Supplies the name, description and UPID written into the pattern-element statement.
		/// </summary>
		private CTWData.General			generalData;
		
		/// <summary>
		/// The parameter entities in parameter order; it marks which entities take their alias as
		/// the name and which are candidates for pattern links.
		/// </summary>
		private System.Collections.ArrayList entityList			= new System.Collections.ArrayList(); // List the parameters entities
		private System.Collections.Hashtable entityRef			= new System.Collections.Hashtable(); // Get("statementID")
		/// <summary>
		/// Maps each parameter entity to "@" plus its parameter name; newStatement writes this as
		/// the name of a parameter entity.
		/// </summary>
		private System.Collections.Hashtable entityAliasTable	= new System.Collections.Hashtable(); // TemplateUIParameter.getName ()
		private System.Collections.Hashtable resultRef			= new System.Collections.Hashtable(); // 'resultName'
		/// <summary>
		/// An ordered list of (text, replacement symbol) pairs given to
		/// StringUtil.replaceTypeReference when names, types, parameters and bodies are copied.
		/// </summary>
		private System.Collections.ArrayList modelTypeRefLine	= new System.Collections.ArrayList();
		
		/// <summary>
		/// Positions records for the "positions" properties that InitializeSelectedElements shifts
		/// after all statements are built.
		/// </summary>
		private System.Collections.ArrayList positions			= new System.Collections.ArrayList();

		public ContextUtil (CTWTreeNode objDesignTree, CTWData.General generalData)
		{
			this.designTree		= objDesignTree;
			this.generalData	= generalData;

			this.inputNode		= designTree.Find (CTWTreeNode.Kind.InputRoot);
			this.outputNode		= designTree.Find (CTWTreeNode.Kind.OutputRoot);
			this.statementNode	= designTree.Find (CTWTreeNode.Kind.StatementRoot);
		}

		/// <summary>
		/// Return a symbol used to replace a model element reference
		/// <p>'$@ResultName$'
		/// </summary>
		private string modelTypeRefName (TemplateUIParameter entityProperty) {
			// For a parameter named Foo this gives "$@Result_Foo$".
			System.Text.StringBuilder s = new System.Text.StringBuilder ();
			s.Append('$');
			s.Append('@');
			s.Append ( modelRef (entityProperty));			
			s.Append('$');
			
			return s.ToString();
		}
		
		private string modelRef (TemplateUIParameter entityProperty) {
			return "Result_" + entityProperty.Name;			
		}

		/// <summary>
		/// Set the selected elements as templet parameters. Takes into account the usize buildtime variable.
		/// </summary>
		/// <param name="parameters">the templet parameters</param>
		public void InitializeSelectedElements (TemplateUIParameterTable parameters, bool isCreatePattern) {

			// If any root already has children, the method adds nothing, so a tree that is already
			// populated is left as it is.
			if (inputNode.Count + outputNode.Count + statementNode.Count > 0)
				return;	// already has input,output and statements
			
			// For an entity with Namespace "A.B" and $name "C" under parameter P, the pair
			// ("A.B.C", "$@Result_P$") is added.
			for (int i=0; i<parameters.Count; i++) {
				TemplateUIParameter p = parameters.GetTemplateUIParameter(i);
				Entity entity = p.Entity;
				entityList.Add (entity);						// Add to List
				entityAliasTable [entity] = "@" + p.Name;			// Get Alias
				String shortName = ((entity.getPropertyValue ("Namespace")) + "." + entity.getPropertyValue ("$name"));

				// => example: $TempletScript.ModelElement$ -> $@Result_TempletScript$
				modelTypeRefLine.Add (new System.Collections.DictionaryEntry (shortName, modelTypeRefName (p)));
			}

			// Bare names are appended only after every qualified name, and replaceTypeReference
			// receives the pairs in this order.
			for (int i=0 ;i<parameters.Count; i++) {
				TemplateUIParameter p = parameters.GetTemplateUIParameter(i);
				Entity entity = p.Entity;
				modelTypeRefLine.Add (new System.Collections.DictionaryEntry (entity.getPropertyValue ("$name"), modelTypeRefName (p)));
			}

			for (int i=0; i<parameters.Count; i++) {
				TemplateUIParameter tup = parameters.GetTemplateUIParameter(i);
				Entity e = tup.Entity;

				CTWTreeNode node;

				// input parameter node
				node							= inputNode.Add();
				CTWDataInput inputDataNode	= (CTWDataInput)node.Data;
				inputDataNode.DefaultValue	= tup.DefaultValue;
				inputDataNode.Description	= tup.Description;
				inputDataNode.DisplayName	= tup.DisplayName;
				inputDataNode.Name			= tup.Name;
				inputDataNode.Type			= TempletVariableType.TVT_String;

				// result (output) parameter node
				node							= outputNode.Add();
				CTWDataOutput outputDataNode	= (CTWDataOutput)node.Data;
				outputDataNode.Name				= this.modelRef (tup);
				outputDataNode.Type				= TempletVariableType.TVT_ModelElement;

				resultRef [e] = "@" + outputDataNode.Name;
				entityRef [e] = "@" + outputDataNode.Name;

				// The "#Container" parent also makes newStatement add the Out "Result" property
				// that binds the created element to its output.
				newStatement ("#Container", e, tup.Reference, tup.UseExistent);
			}

			// Children are walked only after every parameter has its symbol, so a parameter that
			// is also another parameter's child keeps its @Result_ symbol.
			for (int i=0; i<parameters.Count; i++) {
				TemplateUIParameter tup = parameters.GetTemplateUIParameter(i);
				Entity e = tup.Entity;
				getContextChild (e, tup.UseExistent);
			}

			// Links between the referenced elements
			foreach (Entity e in entityRef.Keys) {
				newLinkStatements (e as Entity);
			}
			
			if (isCreatePattern) {
				newResultStatement();
			}
			
			// Move the positions to the top left
			int posMinColumn = Int32.MaxValue;
			int posMinRow = Int32.MaxValue;
			
			for (int i=0; i< positions.Count; i++) {
				Positions item = positions[i] as Positions;
				if (posMinColumn > item.getLeft ()) posMinColumn = item.getLeft();
				if (posMinRow > item.getTop()) posMinRow = item.getTop();
			}
			
			for (int i=0; i< positions.Count; i++) {
				Positions item = positions[i] as Positions;
				item.setPositions (posMinColumn, posMinRow);
			}
		}

		/// <summary>
		/// Create statements for the links of the container whose client and supplier
		/// are both referenced elements.
		/// </summary>
		private void newLinkStatements (Entity container) {
			EntityEnumeration ee = container.childEntities ();
			while (ee.hasMoreElements ()) {
				Entity link = ee.next ();
				string metaclass = link.getUniqueName ().getMetaclass ();
				if (link == null || !CompilerTables.IsLinkMetaclass (metaclass))
					continue;

				// Association and aggregation links owned by a class or interface get no statement
				// here.
				if ("Association Link".Equals (metaclass) || "Aggregates Link".Equals (metaclass)) {
					string containerMetaclass = container.getUniqueName ().getMetaclass ();
					if ("Class".Equals (containerMetaclass) || "Interface".Equals (containerMetaclass))
						continue;
				}

				// If several participants share a role, the last one enumerated wins.
				ParticipantEnumeration pe = ((Link)link).getParticipants ();
				Entity client = null;
				Entity supplier = null;
				while (pe.hasMoreElements ()) {
					Participant participant = pe.next ();
					string role = participant.getRole ();
					if ("Client".Equals (role)) {
						client = participant.getElement () as Entity;
					}
					else if ("Supplier".Equals (role)) {
						supplier = participant.getElement () as Entity;
					}
				}

				// A statement is made only when both ends already have entityRef symbols, meaning
				// both were selected or reached while walking children.
				if (client != null && supplier != null && entityRef.Contains (client) && entityRef.Contains (supplier)) {
					createDataStatement (link, container, client, supplier);
				}
			}
		}

		/// <summary>
		/// Create a statement tree for a link. In this step the link, its ends and
		/// its properties are included.
		/// </summary>
		/// <param name="objDataElement">the link</param>
		/// <param name="container">the link owner</param>
		/// <param name="client">the client of the link</param>
		/// <param name="supplier">the supplier of the link</param>
		private void createDataStatement (Entity objDataElement, Entity container, Entity client, Entity supplier) {
			CTWTreeNode node		= statementNode.Add();
			CTWDataStatement data	= (CTWDataStatement)node.Data;
			data.Type = TempletStatementAction.Create;			
			// Unlike newStatement, link statements always ask to reuse an existing element rather
			// than leaving the choice to the parameter.
			data.UseExistent = true;

			//parent property
			CTWTreeNode property	= node.Add ();
			CTWDataStatementProperty propertyData = (CTWDataStatementProperty)property.Data;
			propertyData.Name = "parent";
			// The container is always an entityRef key here, because newLinkStatements is only
			// called with those keys.
			propertyData.Value = entityRef [container] as string;

			//client property
			property = node.Add ();
			propertyData = (CTWDataStatementProperty)property.Data;
			propertyData.Name = "client";
			propertyData.Value = entityRef [client] as string;

			//supplier property
			property = node.Add ();
			propertyData = (CTWDataStatementProperty)property.Data;
			propertyData.Name = "supplier";
			propertyData.Value = entityRef [supplier] as string;

			string elementType = objDataElement.getUniqueName ().getMetaclass ();

			// shape type property
			property							= node.Add ();
			propertyData						= (CTWDataStatementProperty)property.Data;
			propertyData.Name					= "shapetype";
			propertyData.Value					= CompilerTables.GetTempletMetaclass (objDataElement.getUniqueName().getMetaclass());

			// Set data element properties
			PropertyEnumeration pi = objDataElement.properties();
			while (pi.hasMoreElements ())
			{
				Property prop		= pi.next ();
				String name = prop.getName ();
				string templetPropertyName = CompilerTables.GetTempletPropertyName (name);
				if (templetPropertyName == null)
					continue; // not supported by a template set operation

				if (CompilerTables.IsUnsupportedSetProperty (elementType, name))
					continue;

				string value = prop.getValue ();
				if (value == null || value.Length == 0)
					continue;

				property = node.Add ();
				propertyData = (CTWDataStatementProperty)property.Data;
				propertyData.Name = templetPropertyName;
				propertyData.Value = value;	
			}
		}
		
		/// <summary>
		/// Create the Result_'patternName' and set its properties (name, description and id)
		/// </summary>
		private void newResultStatement () {
			// With no parameters there is no pattern element and no output is added.
			if (entityList.Count == 0)
				return;	// no entity selected

			// Creates the pattern element under "#Container"; for a description "Observer" the
			// written description is "Observer as First Class Citizen".
			CTWTreeNode sNode		= statementNode.Add();
			CTWDataStatement data	= (CTWDataStatement)sNode.Data;
			data.Type = TempletStatementAction.Create;

			//parent property
			CTWTreeNode property	= sNode.Add ();
			CTWDataStatementProperty propertyData = (CTWDataStatementProperty)property.Data;
			propertyData.Name = "parent";
			propertyData.Value = "#Container";

			property						= sNode.Add ();
			propertyData					= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "shapetype";
			propertyData.Value				= CompilerTables.GetTempletMetaclass ("Pattern");

			// name property
			property						= sNode.Add ();
			propertyData					= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "name";
			propertyData.Value				= generalData.Name;

			// description property
			property						= sNode.Add ();
			propertyData					= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "description";
			propertyData.Value				= generalData.Description + " as First Class Citizen";

			// UPID property
			property						= sNode.Add ();
			propertyData					= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "patternUPID";
			propertyData.Value				= generalData.UPID;			

			// Result output property
			String name							= "Result_FirstClassCitizen";
			property							= sNode.Add ();
			propertyData						= (CTWDataStatementProperty)property.Data;
			propertyData.Type					= TempletStatementPropertyKind.Out;
			propertyData.Name					= "Result";
			propertyData.Value					= '@' + name;

			CTWTreeNode node					= outputNode.Add();
			CTWDataOutput outputDataNode		= (CTWDataOutput)node.Data;
			outputDataNode.Name					= name;
			outputDataNode.Type					= TempletVariableType.TVT_ModelElement;

			// Each Class or Interface parameter gets a pattern-link statement from the pattern
			// element to that parameter's result; an entity named Subject gets supplierRole
			// "_Subject".
			for (int i=0; i<entityList.Count; i++)
			{
				Entity entity =	entityList [i] as Entity;
				if ("Class".Equals ( entity.getUniqueName().getMetaclass()) || "Interface".Equals ( entity.getUniqueName().getMetaclass()))
				{
					sNode = statementNode.Add();
					data	= (CTWDataStatement)sNode.Data;
					data.Type = TempletStatementAction.Create;

					//parent property
					property = sNode.Add ();
					propertyData = (CTWDataStatementProperty)property.Data;
					propertyData.Name = "parent";
					propertyData.Value = "@" + name;

					//client property
					property = sNode.Add ();
					propertyData = (CTWDataStatementProperty)property.Data;
					propertyData.Name = "client";
					propertyData.Value = "@" + name;

					//supplier property
					property = sNode.Add ();
					propertyData = (CTWDataStatementProperty)property.Data;
					propertyData.Name = "supplier";
					propertyData.Value = getResultRef (entity);

					property						= sNode.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "shapetype";
					propertyData.Value				= CompilerTables.GetTempletMetaclass ("Pattern Link");

					property						= sNode.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "supplierRole";
					propertyData.Value				= "_" + entity.getPropertyValue ("$name");
				}
			}
		}
		
		/// <summary>
		/// Create the statements for the children of the container (links excluded),
		/// descending into containers that are not diagrams.
		/// </summary>
		private void getContextChild (Entity container, bool useExistent) {
			// Link children are left to newLinkStatements. The container's entityRef symbol,
			// registered by its own statement, becomes each child's parent.
			EntityEnumeration ee = container.childEntities ();
			while (ee.hasMoreElements ()) {
				Entity child = ee.next ();
				if (child == null)
					continue;

				string metaclass = child.getUniqueName ().getMetaclass ();
				if (CompilerTables.IsLinkMetaclass (metaclass))
					continue;

				// The diagram reference supplies position, size and colors, and it is null when
				// none is found.
				Reference reference = getEntityReference (container, child);
				newStatement (entityRef [container] as string, child, reference, useExistent);
				// Only containers that are not diagrams are descended into, and each child's
				// statement is built before its own children are walked.
				if (CompilerTables.IsNonDiagramContainer (child.getUniqueName ().getMetaclass ())) {
					getContextChild (child, useExistent);
				}
			}
		}
		
		/// <summary>
		/// Return the templet variable name (used internally to build templets)
		/// </summary>
		private String modelRef (Entity entity) {
			return entityAliasTable [entity] as String;
		}
		
		/// <summary>
		/// Return a templet variable symbol
		/// </summary>
		private String templetVariableRef (Entity entity) {
			// For parameter P this gives "$@P$".
			return '$' + modelRef (entity) + '$';
		}
		
		/// <summary>
		/// Return the reference parameter name
		/// </summary>
		private String getResultRef (Entity entity) {
			// Gives null for any entity that is not a parameter.
			return resultRef [entity] as String;
		}
		
		private void newStatement (string parent, Entity child, Reference reference, bool useExistent) {
			CTWTreeNode node				= statementNode.Add();
			CTWDataStatement data			= (CTWDataStatement)node.Data;
			data.Type						= TempletStatementAction.Create;
			data.UseExistent				= useExistent;			

			// Only the first statement for an entity sets its symbol; with statement number 7 that
			// is "#Get(7,default)".
			if (!entityRef.ContainsKey (child)) {
				entityRef.Add (child, "#Get(" + data.Number + ",default)");
			}

			// 1. Parent property (required)
			CTWTreeNode property			= node.Add ();
			CTWDataStatementProperty propertyData	= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "parent";
			propertyData.Value				= parent;

			// ShapeType property
			property						= node.Add ();
			propertyData					= (CTWDataStatementProperty)property.Data;
			propertyData.Name				= "shapetype";
			propertyData.Value				= CompilerTables.GetTempletMetaclass (child.getUniqueName().getMetaclass());
			
			PropertyEnumeration pi = child.properties();
			
			// If both $shortType and TypeName are present, $shortType wins whatever their order,
			// because it always overwrites while TypeName only fills an empty value.
			string typeName = null;
			
			while (pi.hasMoreElements ()) {
				Property prop = pi.next ();
				String name = prop.getName ();
				
				// TypeName and $shortType are held back for the single "typeName" property written
				// after the loop. Other properties are copied when they are mapped, supported and
				// non-empty, and "body" is excluded here.
				if (!name.Equals("TypeName")) {
					if (!name.Equals("$shortType")) {
						String templetPropertyName = CompilerTables.GetTempletPropertyName (name);
						if (templetPropertyName != null) {
							if (!CompilerTables.IsUnsupportedSetProperty (child.getUniqueName ().getMetaclass (), name)) {
								String value = PropertyFactory.GetPropertyValue(child, name);
								if (value != null && value.Length != 0 && !templetPropertyName.Equals("body")) {
									if (templetPropertyName.Equals("name")) {
										// A parameter entity is named by its alias, for example
										// "@P". Any other name has its type references rewritten.
										if (entityList.Contains (child)) {
											value = modelRef (child);
										}
										else {
											value = StringUtil.replaceTypeReference(value, modelTypeRefLine);
										}
									}
									else if (templetPropertyName.Equals("initialValue") || templetPropertyName.Equals("params") || templetPropertyName.Equals("typeName")) {
										value = StringUtil.replaceTypeReference(value, modelTypeRefLine);
									}
									else if (CompilerTables.IsBooleanTemplateProperty(templetPropertyName)) {
										// boolean properties are set only when they differ from 0 (false)
										if ("0".Equals(value))
											continue;
									}
									else if (templetPropertyName.Equals("visibility")
										&& "Interface".Equals(((Element)child.getParent ()).getUniqueName ().getMetaclass ())
										&& "public".Equals(value)) {
										// interface members are public by default
										continue;
									}
									
									property = node.Add ();
									propertyData = (CTWDataStatementProperty)property.Data;
									propertyData.Name = templetPropertyName;
									propertyData.Value = value;	
								}
							}
						}
					}
					else {
						typeName = prop.getValue();
						continue;
					}
				}
				else {
					if (typeName == null) {
						typeName = prop.getValue ();
					}
				}
			}
			
			// Written once, after the loop, with type references rewritten.
			if (typeName != null) {
				property						= node.Add ();
				propertyData					= (CTWDataStatementProperty)property.Data;
				propertyData.Name				= "typeName";
				propertyData.Value				= StringUtil.replaceTypeReference(typeName, modelTypeRefLine);
			}				
			
			// Operations and properties also get a "body". If GetPropertyValue throws, the
			// exception is swallowed and no body property is added.
			try {
				if (child.getUniqueName ().getMetaclass ().Equals ("Operation") ||
					child.getUniqueName ().getMetaclass ().Equals ("Property")) {
					string body = PropertyFactory.GetPropertyValue(child, "Body");
					property						= node.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "body";
	
					propertyData.Value				= StringUtil.replaceTypeReference(body, modelTypeRefLine);
				}
			}
			catch (Exception) {
				// Body property may not be supported on the CTWFile
			}
			
			// References (Backgrounds, Position and Size)
			if (reference != null) {
								
				// The value is "left,top", with ",width,height" added when UserSize is "True"; for
				// example, 120, 80, 60 and 40 give "120,80,60,40".
				String left = reference.getPropertyValue ("Left");
				String top = reference.getPropertyValue ("Top");
				String useSize = reference.getPropertyValue ("UserSize");
								
				// Position
				if (left != null && left.Length > 0 && top != null && top.Length > 0) {
					String value = left + "," + top;
					
					String sizeValue = "";
					
					if (Boolean.TrueString.Equals(useSize)) {
						String sizeX = reference.getPropertyValue("Width");
						String sizeY = reference.getPropertyValue("Height");

						sizeValue = "," + sizeX + "," + sizeY;
					}

					value += sizeValue;

					property						= node.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "positions";
					propertyData.Value				= value;
					
					// Only references held directly by a ReferenceCollection are recorded for the
					// final shift; Int32.Parse throws if Left or Top is not an integer.
					if (reference.getParent () is ReferenceCollection) {
						positions.Add (new Positions (propertyData, Int32.Parse(left), Int32.Parse(top), sizeValue));
					}
				}

				// Background
				String backColor = reference.getPropertyValue ("background_color");
				if (backColor != null && backColor.Length > 0) {
					property						= node.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "backgroundColor";
					propertyData.Value				= backColor;
				}
				
				// Foreground
				String foreColor = reference.getPropertyValue ("foreground_color");
				if (foreColor != null && foreColor.Length > 0) {
					property						= node.Add ();
					propertyData					= (CTWDataStatementProperty)property.Data;
					propertyData.Name				= "foregroundColor";
					propertyData.Value				= foreColor;
				}
			}
			
			// handle Result statment to set '$ParameterName$'
			if (parent.Equals ("#Container")) {
				property						= node.Add ();
				propertyData					= (CTWDataStatementProperty)property.Data;
				propertyData.Type				= TempletStatementPropertyKind.Out;
				propertyData.Name				= "Result";
				propertyData.Value				= getResultRef(child);
			}
		}

		/// <summary>
		/// Returns the reference of the entity in the container 
		/// </summary>
		private Reference getEntityReference (Entity container, Entity entity) {
			// A diagram container is searched directly; classes and interfaces yield no reference.
			if (container is ReferenceCollection) {
				return getEntityReference ((ReferenceContainer)(ReferenceCollection)container, entity, false);
			}
			else {
				if ("Class".Equals (container.getUniqueName().getMetaclass()) || "Interface".Equals ( container.getUniqueName().getMetaclass())) {
					return null;
				}
				// Packages and projects are searched only in their first child diagram with
				// metaclass "Package Diagram".
				if ("Package".Equals(container.getUniqueName().getMetaclass()) || "Project".Equals(container.getUniqueName().getMetaclass())) {
					// referencias a elementos em pacotes
					ReferenceCollectionEnumeration e = container.childReferenceCollections();
					while(e.hasMoreElements()) {
						ReferenceCollection rc = e.next();
						if ("Package Diagram".Equals(rc.getUniqueName().getMetaclass())){
							return (getEntityReference (rc, entity, false));
						}
					}
				}
				else {
					// referencias a elementos nao rootDiagram
					ReferenceCollection cr = ModelSearchHelper.FindDiagramForEntity (container) as ReferenceCollection;
					if (cr != null) {
						return getEntityReference ((ReferenceContainer)cr, entity, true);
					}
				}
				
				return null;
			}
		}

		/// <summary>
		/// Returns the first reference whose entity has the same unique ID as objDestination, or
		/// null when none matches.
		/// </summary>
		private Reference getEntityReference (ReferenceContainer rc, Entity objDestination, bool isContext) {
			ReferenceEnumeration re = rc.references();
			
			while (re.hasMoreElements()) {
				Reference objReference = re.next();
				if (objReference != null) {
					Entity referenced = objReference.getEntity();
					if (referenced != null && referenced.getUniqueName().getID() == objDestination.getUniqueName().getID())
					{
						return objReference;
					}
				}
				
				// not context handled only, for each diagram
				if (isContext) {
					Reference refreference = getEntityReference((ReferenceContainer)objReference, objDestination, isContext);
					if (refreference != null) {
						return refreference;
					}
					
				}
			}
			return null;
		}
	}
}
