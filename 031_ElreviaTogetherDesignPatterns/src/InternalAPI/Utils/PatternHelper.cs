/*
 * Finds, for a model element, the metaclass of its containing shape and of the diagram it belongs
 * to. Element kinds are told apart by the integer codes in the constants. GetContainerShapetype
 * returns the own metaclass of an entity or reference collection, and follows a reference to its
 * entity. GetContainerDiagram asks FindDiagramForElement for the diagram and returns that
 * diagram's metaclass. Both return an empty string when nothing is found or the type code is not
 * handled.
 */
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Utils
{

	public class PatternHelper {

		/// <summary>
		/// Codes from getElementType that the switches recognise. Any other code leaves the empty
		/// or null result.
		/// </summary>
		private const int ELEMENT_TYPE_ENTITY = 2;
		private const int ELEMENT_TYPE_REFERENCE_COLLECTION = 3;
		private const int ELEMENT_TYPE_REFERENCE = 4;

		public static string
		GetContainerShapetype(Element objElement) 
		{
			string sResult = "";

			if (objElement != null)
			{
				int iEumType = objElement.getElementType();

				switch (iEumType)
				{
					case ELEMENT_TYPE_ENTITY : 
					case ELEMENT_TYPE_REFERENCE_COLLECTION :
						sResult = objElement.getUniqueName().getMetaclass();
                  		break;

					case ELEMENT_TYPE_REFERENCE :
						// A reference is resolved to its target entity and the lookup repeats on
						// that entity.
						sResult = GetContainerShapetype ( ((Reference) objElement).getEntity() );
                  		break;
				}
				
			}

			return sResult;
		}

		public static string
			GetContainerDiagram (Element objElement) 
				{
					string sResult = "";

					if (objElement != null)
					{
						ReferenceCollection objDiagram = PatternHelper.FindDiagramForElement(objElement, true) ;
                   
						if (objDiagram != null)
						{
							sResult = objDiagram.getUniqueName().getMetaclass();
						}
					}

					return sResult;

				}


		/// <summary>
		/// blnFirstCall separates the starting element from ancestors reached by recursion. An
		/// entity passed in directly is first replaced by its parent and searched again with the
		/// flag false.
		/// </summary>
		public static ReferenceCollection 
			FindDiagramForElement (Element objElement, bool blnFirstCall) 
			{
				ReferenceCollection objResult = null;

				if (objElement != null)
				{
	
					int iEumType = objElement.getElementType();

					switch (iEumType)
					{
						case ELEMENT_TYPE_ENTITY : 
							if (blnFirstCall)
							{
								Entity objEntity  = objElement.getParent();
                        
								// An entity without a parent is searched itself, so a top-level
								// Project or Package can still yield its own package diagram.
								if (objEntity == null)
									objEntity = (Entity) objElement;

								objResult = FindDiagramForElement(objEntity, false) ;
								break;
							}
							else{
								// The climb stops at the first Project or Package entity. That
								// entity returns its first child reference collection with
								// metaclass "Package Diagram", or null if it has none. Any other
								// entity passes the search to its parent. Example: class C inside
								// package P resolves to P, then to P's package diagram.
								string sMetaClass = objElement.getUniqueName().getMetaclass();
                        			
							if ("Project".Equals(sMetaClass) || "Package".Equals(sMetaClass))
							{
								Entity objEntity  = (Entity) objElement;                             
								ReferenceCollectionEnumeration objCols = objEntity.childReferenceCollections();
								while (objCols.hasMoreElements())
								{
									ReferenceCollection objDiagram = objCols.next();
									if ("Package Diagram".Equals( objDiagram.getUniqueName().getMetaclass() ))
									{
										objResult = objDiagram;
										break;
									}
								}
								break;
							}
							else
							{
								Entity objParentEntity   = objElement.getParent();
								objResult = FindDiagramForElement(objParentEntity, false);
								break;
							}
						}
						case ELEMENT_TYPE_REFERENCE_COLLECTION:
							// A reference collection is itself taken as the diagram.
							objResult = (ReferenceCollection) objElement;
							break;
                  
						case ELEMENT_TYPE_REFERENCE:
							// The flag is passed through unchanged, so a reference given directly
							// still triggers the first-call parent step on its entity.
							objResult = FindDiagramForElement( ((Reference) objElement).getEntity(), blnFirstCall );
							break;

						}
					}

				return objResult;
				}
        
	}
}
