namespace Elrevia.Together.XMIExchange.util{
	using System;
	
	
	public class InterchangeUtils {
		
		public const string TEMPLATE_DELETED = "deleted";
		
		/// <summary>
		/// Static state shared by all callers for the current operation.
		/// </summary>
		private static Elrevia.Together.XMIExchange.Wizards.XMIImportData importData;
		
		private static Elrevia.Together.XMIExchange.Wizards.XMIExportData exportData;
		
		/// Hierarchy of deleted Entities
		private static EntityNode root;
		
		/// <summary>
		/// Maps a diagram metaclass to its exchange name. Metaclasses not listed here are returned
		/// unchanged, and so is an Interaction Diagram whose ViewType is neither Collaboration,
		/// Sequence nor null.
		/// </summary>
		public static String convertConstants(Elrevia.Together.OpenAPI3.Model.Elements.Entity constToConvert){
			String metaclass = constToConvert.getUniqueName().getMetaclass();
			if ("Activity Diagram".Equals(metaclass)) {
				metaclass = "ActivityDiagram";
			}
			else if ("Use Case Diagram".Equals(metaclass)) {
				metaclass = "UseCaseDiagram";
			}
			else if ("Class Diagram".Equals(metaclass)) {
				metaclass = "ClassDiagram";
			}
			else if ("Interaction Diagram".Equals(metaclass)) {
				String propValue = constToConvert.getPropertyValue("ViewType");
				if ("Collaboration".Equals(propValue)) {
					metaclass = "CollaborationDiagram";
				}
				else if ("Sequence".Equals(propValue)) {
					metaclass = "SequenceDiagram";
				}
				else if(propValue == null){
					//default CollaborationDiagram
					metaclass = "CollaborationDiagram";
				}
			}
			else if ("State Diagram".Equals(metaclass)) {
				metaclass = "StateDiagram";
			}
			else if ("Component Diagram".Equals(metaclass)) {
				metaclass = "ModuleDiagram";
			}
			else if ("Deployment Diagram".Equals(metaclass)) {
				metaclass = "DeploymentDiagram";
			}
			else if ("Package Diagram".Equals(metaclass)) {
				// When XMI11Export.isRoseSpecificExport() is true, package diagrams are written as
				// class diagrams.
				if(XMI11Export.isRoseSpecificExport()){
					metaclass = "ClassDiagram";
				}else{   
					metaclass = "PackageDiagram";
				}
			}
			return metaclass;
		}
		
		/// <summary>
		/// Gets the data imported in the current operation
		/// </summary>
		public static Elrevia.Together.XMIExchange.Wizards.XMIImportData getImportData() {
			return importData;
		}
		
		/// <summary>
		/// Gets the data exported in the current operation
		/// </summary>
		public static Elrevia.Together.XMIExchange.Wizards.XMIExportData getExportData() {
			return exportData;
		}
		
		/// <summary>
		/// Sets the data imported in the current operation
		/// </summary>
		public static void  setImportData(Elrevia.Together.XMIExchange.Wizards.XMIImportData data) {
			InterchangeUtils.importData = data;
		}
		
		/// <summary>
		/// Sets the data exported in the current operation
		/// </summary>
		public static void  setExportData(Elrevia.Together.XMIExchange.Wizards.XMIExportData data) {
			InterchangeUtils.exportData = data;
		}
		
		/// <summary> Returns the EcoPackage containing the specified element.</summary>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Entity getContainingPackage(Elrevia.Together.OpenAPI3.Model.Elements.Entity element) {
			//get the parent
			Elrevia.Together.OpenAPI3.Model.Elements.Entity ret = element.getParent();
			
			//while it's sub-package
			while (ret != null) {
				//check whether it's sub-package
				if ("EcoPackage".Equals(ret.getUniqueName().getMetaclass())) {
					break;
				}
				
				ret = ret.getParent();
			}
			
			return ret;
		}
		
		/// <summary> Returns the the reference corrsponding to the Element in the given DiagramEntity</summary>
		public static Elrevia.Together.OpenAPI3.Model.Elements.Reference findReference(Elrevia.Together.OpenAPI3.Model.Elements.Entity element, Elrevia.Together.OpenAPI3.Model.Elements.Entity diagramEntity) {
			if (element == null || diagramEntity == null)
				return null;
			Elrevia.Together.OpenAPI3.Model.Enums.ReferenceCollectionEnumeration rce = diagramEntity.childReferenceCollections();
			while (rce.hasMoreElements()) {
				Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration re = rce.next().references();
				while (re.hasMoreElements()) {
					Elrevia.Together.OpenAPI3.Model.Elements.Reference @ref = re.next();
					// Matches by object identity and returns the first match across all
					// collections.
					if (@ref.getEntity() == element)
						return @ref;
				}
			}
			return null;
		}
		
		
		/// <summary> Returns the references in the DiagramEntity</summary>
		public static Elrevia.Together.OpenAPI3.Model.Enums.ReferenceEnumeration references(Elrevia.Together.OpenAPI3.Model.Elements.Entity diagramEntity) {
			if (diagramEntity == null)
				return null;
			//first reference collection contains all references
			return diagramEntity.childReferenceCollections().next().references();
		}
		
		// Deleted Entities - Implementation to manager the XMI/UML Elements Hierarchy
		
		/// <summary> Cut the tree for copy.</summary>
		public static void  TreeCut(Elrevia.Together.OpenAPI3.Model.Elements.Entity root, EntityNode node)
		{
			// A null node starts a new hierarchy and replaces the static root, so a second cut
			// discards the tree saved by the first.
			if (node == null) {
				// First node of container (ClassDesign, UseCaseDiagram, Package, etc.)
				InterchangeUtils.root = new EntityNode(root);
				node = InterchangeUtils.root;
}
			else {
				node = node.addChild(root);
}
			
			// Go through all childs, add to the list
			Elrevia.Together.OpenAPI3.Model.Enums.EntityEnumeration childs = root.childEntities();
			while (childs.hasMoreElements()) {
				Elrevia.Together.OpenAPI3.Model.Elements.Entity child = childs.next();
				TreeCut(child, node);
			}
		}
		/// <summary> Paste the tree back to the project</summary>
		public static void  TreePaste(Elrevia.Together.OpenAPI3.Model.Elements.Entity root, EntityNode node)
		{
			bool debug = false;
			// Does nothing until TreeCut has saved a hierarchy.
			if (InterchangeUtils.root != null) {
				if (node == null) {
					node = InterchangeUtils.root;
}
				
				// Clone all properties
				java.util.Enumeration props = XMI11Import.storeProperties(node.getEntity()).elements();
				
				//creating the child entity
				String childMetaclass = node.getEntity().getUniqueName().getMetaclass();
				// If the child cannot be created, its whole subtree is skipped, but the old entity
				// below is still deleted.
				if (root.canCreateChildEntity(childMetaclass, node.getEntity())) {
					// Create the child element
					String childName = node.getEntity().getPropertyValue("$name");
                    Elrevia.Together.OpenAPI3.Model.Elements.Entity child = root.createChildEntity(childMetaclass, node.getEntity());
					// Update all properties
					XMI11Import.updateProperties(child, props, debug);
					// Store reference between original and new Element
					XMI11Import.addElement(node.getID(), child);
					
					// Update Transitions
					updateTransitions(node.getEntity(), child);
					
					// Go through all childs, add to the list
					java.util.Enumeration childs = node.getChilds();
					// Children are pasted before the old node is deleted, so old entities are
					// removed from the deepest level upward.
					while (childs.hasMoreElements()) {
						TreePaste(child, (EntityNode) childs.nextElement());
}
				}
				// Delete reference of the old node
				node.getEntity().delete();
}
		}
		
		/// <summary>
		/// Sets the new Entity as a transition parent for all Entity's
		/// </summary>
		private static void  updateTransitions(Elrevia.Together.OpenAPI3.Model.Elements.Entity oldEntity, Elrevia.Together.OpenAPI3.Model.Elements.Entity newEntity)
		{
			java.util.Enumeration enumTrans = XMI11Import.getTransitions();
			
			// A null enumeration means there are no transitions to rebind.
			if (enumTrans != null) {
				while (enumTrans.hasMoreElements()) {
					Elrevia.Together.XMIExchange.elements.XMITransition trans = (Elrevia.Together.XMIExchange.elements.XMITransition) enumTrans.nextElement();
					
					Elrevia.Together.OpenAPI3.Model.Elements.Entity transParent = trans.getTransitionParent();
					if (transParent != null && transParent == oldEntity) {
						trans.setTransitionParent(newEntity);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Checks whether the enconding is supported by the system and Java VM
		/// </summary>
		/// <param name="enc"> the demanded encoding </param>
		/// <returns> true when the encoding is supported </returns>
		public static bool isSupportedEncoding(String enc) {
			bool ret = false;
			try {
				// Decoding an empty byte array needs only the encoding lookup. Only
				// UnsupportedEncodingException becomes false; any other exception propagates.
				com.ms.vjsharp.lang.StringImpl.createString(new sbyte[0], enc);
				ret = true;
			}
			catch (java.io.UnsupportedEncodingException) {
				ret = false;
			}
			return ret;
		}
		
		/// Finds the first element up the ancestry path with a metaclass equal to the parameter "metaclass"
		public static Elrevia.Together.OpenAPI3.Model.Elements.Element findParentElement(Elrevia.Together.OpenAPI3.Model.Elements.Element element, String metaclass) {
			// Unlike getContainingPackage, the element itself is checked before its ancestors.
			if (element == null || metaclass == null)
				return null;
			String elementMetaclass = element.getUniqueName().getMetaclass();
			if (metaclass.Equals(elementMetaclass))
				return element;
			return findParentElement(element.getParent(), metaclass);
			
		}
		
		/// <summary>
		/// Climbs parent references until one has element type 3. Returns null if there is no such
		/// parent or if it is not a ReferenceCollection.
		/// </summary>
		public static Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection findParentDiagram(Elrevia.Together.OpenAPI3.Model.Elements.Reference @ref) {
			if (@ref == null)
				return null;
			Elrevia.Together.OpenAPI3.Model.Elements.Reference parent = @ref.getParentReference();
			if (parent != null && parent.getElementType() != 3)
				parent = findParentDiagram(parent);
			return parent is Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection?(Elrevia.Together.OpenAPI3.Model.Elements.ReferenceCollection)parent:null;
			
		}
	}
}
