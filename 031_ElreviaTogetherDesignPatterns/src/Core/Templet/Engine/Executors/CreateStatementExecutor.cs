/*
 * Executes a templet create statement. It resolves the required parent and shapetype properties,
 * then either reuses a matching entity or link or builds a property template and asks the parent,
 * or its package diagram, to create the child. The element is then published through the Result
 * out property, the context's CreatedElement and the named-element table keyed by statement
 * number. Remaining in-properties are written onto a newly created element. Positions and colors
 * are held back and applied to a diagram reference that is found or added for the element. The
 * parent, shapeType, createdElement and stereoStr fields carry state between the helpers during
 * one DoExecute call.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	using System;
	using System.Collections;
	using Code;
	using Compiler;
	using Model.Utils;

	internal class CreateStatementExecutor : AbstractStatementExecutor
	{
		/// <summary>
		/// Lazily built set of shapeType-plus-property-name keys that IgnoreProperty skips, e.g.
		/// "Operation" + "Constructor"; it is static, so all instances share it.
		/// </summary>
		private static Hashtable perttyPPTMap;
		/// <summary>
		/// Entity taken from the parent in-property; every lookup and creation below works against
		/// it, so DoExecute must set it before any helper runs.
		/// </summary>
		private Entity parent;
		/// <summary>
		/// Model metaclass mapped from the shapetype in-property; it selects link versus entity
		/// handling and filters children by metaclass.
		/// </summary>
		private string shapeType;
		/// <summary>
		/// Unique name picked by BuildNewName while the template was built; the property loop
		/// writes it in place of the raw name so the later $name set keeps the name the element was
		/// created with.
		/// </summary>
		private string stereoStr = null;

		/// <summary>
		/// Element found or created by this statement; null until DoExecute resolves it, then read
		/// by the reference helpers.
		/// </summary>
		private Entity createdElement;

		public CreateStatementExecutor(TempletStatement objStatement)
			: base(objStatement)
		{
			return;
		}

		protected internal override bool DoExecute()
		{
			bool isExecSucc = false; 
			// Parent is mandatory: if it is missing, or its value is not an Entity, an error
			// tagged with the statement number is recorded and the statement fails.
			ITempletStatementProperty parentProp = this.Statement.getInProperty("parent");
			if (parentProp == null)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_value"), "parent", this.Statement.Number);
				return isExecSucc;
			}

			this.parent = parentProp.Operation.Value.Value as Entity;
			if (this.parent == null)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_value"), "parent", this.Statement.Number);
				return isExecSucc;
			}

			ITempletStatementProperty shapeTypeProp = this.Statement.getInProperty("shapetype");
			if (shapeTypeProp == null)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_value"), "shapetype", this.Statement.Number);
				return isExecSucc;
			}

			// The template's shape name is translated to the model metaclass that every later
			// comparison and creation call uses.
			shapeType = CompilerTables.GetElementMetaclass(shapeTypeProp.Operation.Value.Value as string);

			this.createdElement = null;
			// With UseExistent, a link is matched by client and supplier and anything else by
			// name. A hit marks success here, which also keeps the property loop below from
			// rewriting the reused element.
			if (this.Statement.UseExistent)
			{
				if (CompilerTables.IsLinkMetaclass(shapeType))
				{
					this.createdElement = this.FindLink();
				}
				else
				{
					this.createdElement = this.FindEntity();
				}
				if (this.createdElement != null)
				{
					isExecSucc = true;
				}
			}

			if (this.createdElement == null)
			{
				// Creation exceptions are swallowed, so any failure ends in the single
				// create-failed error below with a null element.
				try
				{
					if (CompilerTables.IsLinkMetaclass(shapeType))
					{
						this.createdElement = CreateLink();
					}
					else
					{
						this.createdElement = CreateEntity();
					}
				}
				catch (Exception)
				{
				}
			}

			if (this.createdElement == null)
			{
				// The error context reads like a call, e.g. "Package.createChildEntity(Class)".
				string strStatement = ((Element) this.parent).getUniqueName().getMetaclass() + ".createChildEntity(" + shapeType + ")";
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_create_failed", this.shapeType), 
					strStatement, this.Statement.Number.ToString());
				return isExecSucc;
			}

			// The Result out property receives the element before further properties are set.
			this.SetOutProperty();

			string strFColor = null;
			string strBgColor = null;
			string strPos = null;
			// Runs only for a newly created element, because the !isExecSucc guard stops it for a
			// reused one. Structural inputs (shapetype, parent, client, supplier) were consumed
			// earlier and are skipped.
			for (int idx = 0; idx < this.Statement.InPropertyCount && !isExecSucc; ++idx)
			{
				ITempletStatementProperty inProp = this.Statement.getInProperty(idx);
				if (inProp.Kind != TempletStatementPropertyKind.In
					|| "shapetype".Equals(inProp.Name) || "parent".Equals(inProp.Name)
					|| "client".Equals(inProp.Name) || "supplier".Equals(inProp.Name))
				{
					continue;
				}

				string strVal = inProp.Operation.Value.Value as string;
				string strProp = CompilerTables.GetElementPropertyName(inProp.Name);
				// Combinations listed in IgnoreProperty, such as an Operation's Constructor, are
				// not written.
				if( strProp != null && IgnoreProperty( strProp ) )
					continue;
				// Position and colors belong to a diagram reference, not to the element, so they
				// are kept for DecoratorReference.
				if ("positions".Equals(strProp))
				{
					strPos = strVal;
				}
				else if ("background_color".Equals(strProp))
				{
					strBgColor = strVal;
				}
				else if ("foreground_color".Equals(strProp))
				{
					strFColor = strVal;
				}
				else
				{
					// Each property is set in its own try block, so an unknown name or a rejected
					// value skips only that property and the loop carries on.
					try
					{
						if (strProp == null)
						{
							throw new Exception(DPResources.FormatString("$error_templet_unsupported_property", inProp.Name));
						}

                        if (this.stereoStr != null && strProp.Equals( "$name" ))
                        {
                            // reuse the unique name chosen when the element was created
                            strVal = this.stereoStr;
                        }

                        // SetPropertyValue signals failure with a negative code, which is turned
                        // into an exception caught just below.
                        int code = PropertyFactory.SetPropertyValue(this.createdElement, strProp, strVal);

                        if (code < 0)
                        {
                            throw new Exception(DPResources.FormatString("$error_templet_cannot_set_property", inProp.Name, strProp, strVal));
                        }

						strVal.Equals(PropertyFactory.GetPropertyValue(this.createdElement, strProp));
					}
					catch (Exception)
					{
					}
				}
			}


            
            // The context exposes the element both as the last created one and by statement
            // number, so later statements can refer to it by that number.
            this.Statement.Context.CreatedElement = this.createdElement;
			this.Statement.Context.setNamedElement(this.Statement.Number, this.createdElement);

			Reference refObj = null;
			bool isDiagramRef = false;
			string metaclass = this.parent.getUniqueName().getMetaclass();
			
			// With a class diagram in the context and a Package or Project parent, the element is
			// added to that diagram. A diagram whose metaclass is "Class Diagram" gets a template
			// with Shortcut set to true, and any other diagram gets a null template.
			if (this.Statement.Context.ClassDiagram != null)
			{
				if ("Package".Equals(metaclass) || "Project".Equals(metaclass))
				{
					Reference refTemplate = null;
					if ("Class Diagram".Equals(((ReferenceCollection)this.Statement.Context.ClassDiagram).getUniqueName().getMetaclass()))
						{
							refTemplate = ModelAccess.getInstance().createReferenceTemplate();
							refTemplate.setPropertyValue("Shortcut", bool.TrueString);
						}
                    refObj = ((ReferenceCollection)this.Statement.Context.ClassDiagram).addReference(this.createdElement, refTemplate);
					isDiagramRef = true;
							
				}
			}
		
		
			// Without a diagram reference, a default reference is located or added only when there
			// is something to decorate, so plain creates leave diagrams alone.
			if( !isDiagramRef && (strBgColor != null || strFColor != null || strPos != null) )
				refObj = this.GetDefaultRefernece();
			if (refObj != null)
			{
				DecoratorReference(refObj, strBgColor, strFColor, strPos);
			}


			isExecSucc = true;
			return isExecSucc;
		}


		/// <summary>
		/// Picks the reference to decorate. A reference-collection parent is used directly; a
		/// Package or Project parent uses its first "Package Diagram"; any other parent uses the
		/// reference that represents it in its enclosing diagram, as traced by FindPackageDiag.
		/// Returns null when none of these exist.
		/// </summary>
		private Reference GetDefaultRefernece() 
		{
			if (this.parent is ReferenceCollection)
			{
				return GetDefaultReferenceFromCollection((ReferenceCollection)this.parent);
			}

			string parentMeta = this.parent.getUniqueName().getMetaclass();
			if ("Package".Equals(parentMeta) || "Project".Equals(parentMeta))
			{
				ReferenceCollectionEnumeration refCollEnum = this.parent.childReferenceCollections();
				while (refCollEnum.hasMoreElements())
				{
					ReferenceCollection refColl = refCollEnum.next();
					if ("Package Diagram".Equals(refColl.getUniqueName().getMetaclass()))
					{
						return GetDefaultReferenceFromCollection(refColl);
					}
				}
			}
			else
			{
				Reference parentRef = FindPackageDiag(this.parent);
				if (parentRef != null)
				{
					return GetDefaultReferenceFromCollection((ReferenceContainer) parentRef);
				}
			}

			return null;
		}

		/// <summary>
		/// Climbs recursively through getParent until it reaches a Reference, then, on the way
		/// back, searches each level's references for the one whose entity ID equals that level's
		/// element. For Reference R holding Package P holding Class C, it finds P's reference
		/// inside R, then C's reference inside that. Any level without a match makes the whole
		/// result null.
		/// </summary>
		private Reference FindPackageDiag(Entity curr)
		{
			if (curr == null)
			{
				return null;
			}

			if (curr is Reference)
			{
				return (Reference)curr;
			}
			Entity parentEntity = ((Element) curr).getParent();
			Reference parentRef = FindPackageDiag(parentEntity);
			if (parentRef == null)
			{
				return null;
			}

			ReferenceEnumeration refEnum = ((ReferenceContainer) parentRef).references();
			while (refEnum.hasMoreElements())
			{
				Reference curRef = refEnum.next();
				if (curRef != null)
				{
					Entity curEntity = curRef.getEntity();
					if (curEntity != null
						&& ((Element) curEntity).getUniqueName().getID() == ((Element) curr).getUniqueName().getID())
					{
						return curRef;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Reuses a reference in the container whose entity has the created element's ID, so
		/// repeated runs add no duplicate; otherwise it adds a new reference with no template.
		/// </summary>
		private Reference GetDefaultReferenceFromCollection(ReferenceContainer refCont)
		{
			ReferenceEnumeration enumRef = refCont.references();
			while (enumRef.hasMoreElements())
			{
				Reference curRef = enumRef.next();
				if (curRef != null)
				{
					Entity curEntity = curRef.getEntity();
					if (curEntity != null
						&& ((Element) curEntity).getUniqueName().getID() == ((Element) this.createdElement).getUniqueName().getID())
					{
						return curRef;
					}
				}

			}

			return refCont.addReference(this.createdElement, (Reference) null);
		}

		/// <summary>
		/// Each setting is wrapped separately, so a rejected color does not stop the position from
		/// being applied.
		/// </summary>
		private void DecoratorReference(Reference refObj, string bgColor, string fgColor, string pos)
		{
			if (bgColor != null)
			{
				try
				{
					refObj.setPropertyValue("background_color", bgColor);
				}
				catch (Exception)
				{
				}
			}
			if (fgColor != null)
			{
				try
				{
					refObj.setPropertyValue("foreground_color", fgColor);
				}
				catch (Exception)
				{
				}
			}

			if (pos != null)
			{
				try
				{
					// Position text is "x,y" or "x,y,width,height". For example, "10,20" under a
					// reference collection whose invocation rectangle is at Left 100 and Top 50
					// gives Left 110 and Top 70, while a nested reference keeps the raw values.
					string[] posarr = pos.Split(',');
					if (posarr.Length >= 2)
					{
						// A non-numeric x or y throws out of the whole block, so width and height
						// are not set either; width and height themselves are passed on as text
						// without parsing.
						int x = Int32.Parse(posarr[0]);
						int y = Int32.Parse(posarr[1]);

						if (refObj.getParent() is ReferenceCollection)
						{
							x += Statement.Context.InvocationRectangle.Left;
							y += Statement.Context.InvocationRectangle.Top;
						}

						refObj.setPropertyValue("Left", x.ToString());
						refObj.setPropertyValue("Top", y.ToString());
					}

					if (posarr.Length >= 4)
					{
						// An explicit size is applied only together with UserSize set to true.
						refObj.setPropertyValue("UserSize", (true.ToString()));
						refObj.setPropertyValue("Width", posarr[2]);
						refObj.setPropertyValue("Height", posarr[3]);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Builds an unattached property template from the in-properties, mapping each name through
		/// CompilerTables and decoding Visibility text with MethodVisibility. When refEntity is
		/// given, $name is made unique among refEntity's children and remembered in stereoStr;
		/// CreateLink passes null, so link names are used as given.
		/// </summary>
		private Entity CreateEntity(Entity refEntity)
		{
			Entity template = this.parent.getModel().createEntityTemplate();

			for (int idx = 0; idx < Statement.InPropertyCount; idx++)
			{
				ITempletStatementProperty inProp = Statement.getInProperty(idx);
				if (inProp.Kind != TempletStatementPropertyKind.In
					|| inProp.Name.Equals("shapetype") || inProp.Name.Equals("parent")
					|| inProp.Name.Equals("client") || inProp.Name.Equals("supplier"))
				{
					continue;
				}

				string strVal = inProp.Operation.Value.Value as string;
				string strProp = CompilerTables.GetElementPropertyName(inProp.Name);

				if ("Visibility".Equals(strProp))
				{
					strVal = MethodVisibility.decode(strVal);
				}


                if ("$name".Equals(strProp) && refEntity != null) 
                {
                    strVal = BuildNewName(refEntity, strVal);
                    this.stereoStr = strVal;
                }

                ((PropertyMap) template).setPropertyValue(strProp, strVal);
			}

			return template;
		}

		/// <summary>
		/// Returns feat unchanged when no child of refEntity with the same metaclass already has
		/// that name; otherwise it appends the lowest free counter. With children "foo" and "foo1",
		/// feat "foo" tries "foo1" and then returns "foo2"; feat "foo1" drops its trailing 1 and
		/// gives the same result. For operations, every compared name carries "#" plus its
		/// parameter type list, so an overload with different parameter types keeps the plain name.
		/// </summary>
		private string BuildNewName(Entity refEntity, string feat)
		{
			string paramsType = null;
			if ("Operation".Equals(this.shapeType))
			{
				for (int idx = 0; idx < this.Statement.InPropertyCount; idx++)
				{
					ITempletStatementProperty inProp = this.Statement.getInProperty(idx);
					if (inProp.Kind == TempletStatementPropertyKind.In
						&& inProp.Name.Equals("params"))
					{
						paramsType = inProp.Operation.Value.Value as string;
						break;
					}
				}

				paramsType = "#" + ParametersUtil.ParametersTypeList(paramsType);
			}

			ArrayList nameList = new ArrayList();
			EntityEnumeration entEnum = refEntity.childEntities();
			while (entEnum.hasMoreElements())
			{
				Entity ent = entEnum.next();
				if (!this.shapeType.Equals(((Element) ent).getUniqueName().getMetaclass()))
				{
					continue;
				}

				string curName = ((PropertyMap) ent).getPropertyValue("$name");
				if (curName != null)
				{
					if ("Operation".Equals(this.shapeType))
					{
						string curParam = ((PropertyMap) ent).getPropertyValue("Params");
						curName += "#" + ParametersUtil.ParametersTypeList(curParam);
					}
					nameList.Add(curName);
				}
			}

			if (paramsType == null)
			{
				if (!nameList.Contains(feat))
				{
					return feat;
				}
			}
			else
			{
				if (!nameList.Contains(feat + paramsType))
				{
					return feat;
				}
			}

			string key = feat;
			if (feat.EndsWith("1"))
			{
				key = feat.Substring(0, feat.Length - 1);
			}

			int idxIncr = 1;
			// The loop has no upper bound; it ends because the name list is finite and some
			// counter is always free.
			for (; ; ++idxIncr)
			{
				feat = key + idxIncr;
				if (paramsType == null)
				{
					if (!nameList.Contains(feat))
					{
						return feat;
					}
				}
				else
				{
					if (!nameList.Contains(feat + paramsType))
					{
						return feat;
					}
				}
			}
		}

		/// <summary>
		/// Shapes other than Package, Class and Interface under a Project or Package are created
		/// through its package diagram, with the name made unique against that diagram's children.
		/// Everything else is created directly under the parent. The result is null when
		/// canCreateChildEntity refuses.
		/// </summary>
		private Entity CreateEntity()
		{
			Entity entity = null;

			ReferenceCollection parentPackageDiag = FindPackageDiagram();
            
			if (CreateInNamespace() && parentPackageDiag != null)
			{
				Entity template = CreateEntity(parentPackageDiag);
				if (parentPackageDiag.canCreateChildEntity(this.shapeType, template))
				{
					entity = parentPackageDiag.createChildEntity(this.shapeType, template);
				}
			}
			else
			{
				Entity template = CreateEntity(this.parent);
				if (this.parent.canCreateChildEntity(this.shapeType, template))
				{
					entity = this.parent.createChildEntity(this.shapeType, template);
				}
			}

			return entity;
		}

		/// <summary>
		/// True only for a Project or Package parent combined with a shape other than Package,
		/// Class or Interface.
		/// </summary>
		private bool CreateInNamespace()
		{
			string metaclass = this.parent.getUniqueName().getMetaclass();
			if ("Project".Equals(metaclass) || "Package".Equals(metaclass))
			{
				if ("Package".Equals(this.shapeType) || "Class".Equals(this.shapeType) || "Interface".Equals(this.shapeType))
				{
					return false;
				}

				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the parent itself when it is a reference collection, else its first child
		/// collection whose metaclass is "Package Diagram", or null.
		/// </summary>
		private ReferenceCollection FindPackageDiagram()
		{
			if (this.parent is ReferenceCollection)
			{
				return this.parent as ReferenceCollection;
			}

			ReferenceCollectionEnumeration refCollEnum = this.parent.childReferenceCollections();
			while (refCollEnum.hasMoreElements())
			{
				ReferenceCollection refColl = refCollEnum.next();
				if ("Package Diagram".Equals(refColl.getUniqueName().getMetaclass()))
				{
					return refColl;
				}
			}

			return null;
		}

		/// <summary>
		/// A link needs client and supplier entities from the in-properties, and each missing one
		/// records its own error and returns null. Their IDs are written as text into the template
		/// under Client and Supplier before the parent, cast to Container, is asked to create the
		/// link.
		/// </summary>
		private Entity CreateLink()
		{
			Entity entity = null;

			Entity client = GetAttEntity("client", this.parent);
			if (client == null)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_value"), "client", this.Statement.Number);
				return entity;
			}

			Entity supplier = GetAttEntity("supplier", this.parent);
			if (supplier == null)
			{
				this.Statement.Context.appendError(TempletErrorType.Executor, DPResources.FormatString("$error_bad_value"), "supplier", this.Statement.Number);
				return entity;
			}

			Entity template = CreateEntity(null);
			((PropertyMap) template).setPropertyValue("Client", ((Element) client).getUniqueName().getID().ToString());
			((PropertyMap) template).setPropertyValue("Supplier", ((Element) supplier).getUniqueName().getID().ToString());
			if (((Container) this.parent).canCreateChildEntity(this.shapeType, template))
			{
				entity = ((Container) this.parent).createChildEntity(this.shapeType, template);
			}

			return entity;
		}

		/// <summary>
		/// Reuse needs a name; without one nothing is found. Class and Interface first try
		/// SciModelBridge.FindSciElement. Then every shape searches the parent's direct children by
		/// metaclass and $name, and Operation also requires equal parameter type lists.
		/// </summary>
		private Entity FindEntity()
		{
			string featName = null;
			string paramsType = null;
			for (int idx = 0; idx < Statement.InPropertyCount; idx++)
			{
				ITempletStatementProperty inProp = Statement.getInProperty(idx);
				if (inProp.Kind == TempletStatementPropertyKind.In)
				{
					if (inProp.Name.Equals("name"))
					{
						featName = inProp.Operation.Value.Value as string;
					}
					else if (inProp.Name.Equals("params"))
					{
						paramsType = inProp.Operation.Value.Value as string;
					}
				}
			}

			if (featName == null)
			{
				return null;
			}

			Entity entity;
			if ("Interface".Equals(this.shapeType) || "Class".Equals(this.shapeType))
			{
				entity = SciModelBridge.FindSciElement(featName, this.parent);
				if (entity != null)
				{
					return entity;
				}
			}

			EntityEnumeration entEnum = this.parent.childEntities();
			while (entEnum.hasMoreElements())
			{
				Entity ent = entEnum.next();
				if (!((Element) ent).getUniqueName().getMetaclass().Equals(this.shapeType))
				{
					continue;
				}

				if (!((PropertyMap) ent).getPropertyValue("$name").Equals(featName))
				{
					continue;
				}

				if ("Operation".Equals(this.shapeType))
				{
					string parTypeStr = ParametersUtil.ParametersTypeList(paramsType);
					string entParTypeStr = ParametersUtil.ParametersTypeList(((PropertyMap) ent).getPropertyValue("Params"));
					if (parTypeStr.Equals(entParTypeStr))
					{
						return ent;
					}
				}
				else
				{
					return ent;
				}
			}

			// A qualified name is retried with its last segment, so "pkg.sub.Foo" matches a child
			// named "Foo". A name that starts with a dot does not qualify, because IndexOf must be
			// above zero. This fallback ignores parameter types.
			if (featName.IndexOf(".") > 0)
			{
				string findName = featName;
				if (featName.IndexOf(".") > 0)
				{
					findName = featName.Substring(featName.LastIndexOf(".") + 1);
				}

				entEnum = this.parent.childEntities();
				while (entEnum.hasMoreElements())
				{
					Entity ent = entEnum.next();
					if (!((Element) ent).getUniqueName().getMetaclass().Equals(this.shapeType))
					{
						continue;
					}

					if (!((PropertyMap) ent).getPropertyValue("$name").Equals(findName))
					{
						continue;
					}

					return ent;
				}
			}

			return null;
		}

		/// <summary>
		/// Reuses a child link of the same metaclass whose Client and Supplier participants have
		/// the requested IDs. Roles must match, so a link with client and supplier swapped is not
		/// reused.
		/// </summary>
		private Entity FindLink()
		{
			Entity client = GetAttEntity("client", this.parent);
			if (client == null)
			{
				return null;
			}

			Entity supplier = GetAttEntity("supplier", this.parent);
			if (supplier == null)
			{
				return null;
			}

			EntityEnumeration entEnum = this.parent.childEntities();
			while (entEnum.hasMoreElements())
			{
				Entity ent = entEnum.next();
				if (!((Element) ent).getUniqueName().getMetaclass().Equals(this.shapeType))
				{
					continue;
				}

				Entity entClient = null;
				Entity entSupplier = null;
				ParticipantEnumeration partEnum = ((Link) ent).getParticipants();
				while (partEnum.hasMoreElements())
				{
					Participant op = partEnum.next();
					if ("Client".Equals(op.getRole()))
					{
						entClient = op.getElement() as Entity;
					}
					else if ("Supplier".Equals(op.getRole()))
					{
						entSupplier = op.getElement() as Entity;
					}
				}

				if (entClient != null && entSupplier != null)
				{
					if (((Element) client).getUniqueName().getID().Equals(((Element) entClient).getUniqueName().getID()))
					{
						if (((Element) supplier).getUniqueName().getID().Equals(((Element) entSupplier).getUniqueName().getID()))
						{
							return ent;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the named in-property's value when it is an Entity, else null.
		/// </summary>
		private Entity GetAttEntity(string attName, Entity rootEntity)
		{
			Entity attEntity = null;
			ITempletStatementProperty objAttProperty = this.Statement.getInProperty(attName);
			if (objAttProperty != null)
			{
				attEntity = objAttProperty.Operation.Value.Value as Entity;
			}
			if (attEntity != null)
			{
				return attEntity;
			}

			return null;
		}

		/// <summary>
		/// Writes only when the statement declares a Result out property.
		/// </summary>
		private void SetOutProperty()
		{
			ITempletStatementProperty outProp = this.Statement.getOutProperty("Result");
			if (outProp != null)
			{
				outProp.Operation.Value.Value = this.createdElement;
			}
		}

		/// <summary>
		/// The key is shapeType followed by the property name, so "Attribute" + "TypeName" is
		/// skipped only for attributes.
		/// </summary>
		private bool IgnoreProperty(string name)
		{
			if (perttyPPTMap == null)
			{
				perttyPPTMap = new Hashtable();
				perttyPPTMap["OperationConstructor"] = "";
				perttyPPTMap["OperationDestructor"] = "";
				perttyPPTMap["AttributeTypeName"] = "";
			}

			return perttyPPTMap.Contains(this.shapeType + name);
		}
	}
}
