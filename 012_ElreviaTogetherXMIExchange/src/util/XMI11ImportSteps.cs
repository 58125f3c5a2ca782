using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils.Batch;
using Elrevia.Together.XMIExchange.elements;
using Elrevia.Together.XMIExchange.handlers;
namespace Elrevia.Together.XMIExchange.util
{
	/// <summary>
	/// The import's run and the steps of afterImport and afterImport2 that finish the elements the
	/// two passes made, from what the elements stored on the way.
	/// </summary>
	public partial class XMI11Import
	{
		/// <summary>
		/// Imports the XMI file into the project: the stores are emptied and the tag tables made (as
		/// the export makes them), then the file is read in two passes, each one batch of the model's
		/// transaction helper (the second also runs afterImport and afterImport2). A file the parser
		/// refuses ends the import with the parser's exception.
		/// </summary>
		public static void import(System.String fileName, Entity project)
		{
			startImport();
			XMITaggedValue.initTables();
			XMLParser parser = new XMLParser();
			InputSource source = new InputSource(fileName);
			XMIErrorHandler errorHandler = new XMIErrorHandler();
			for (int pass = 1; pass <= 2; pass++)
			{
				XMIDocumentHandler root = new XMIDocumentHandler(project);
				root.setErrorHandler(errorHandler);
				XMIImportProcessor processor = new XMIImportProcessor(pass, parser, source, root);
				project.getModel().getTransactionHelper().ExecuteBatchProcess(processor);
				if (processor.getException() != null)
					throw processor.getException();
			}
		}

		/// <summary>
		/// Empties the stores of an earlier import, so that its elements are not made again.
		/// </summary>
		static void startImport()
		{
			beforeImport = true;
			replacementType = NONE;
			foreach (IDictionary store in new IDictionary[] { emptyRefs, operationNames, constructors, parameters, associations, generalizations, attributeTypes, dataTypes, events, notInProjElements, elements, reverseElements, stereotypeSeeks, messages, taggedValues, messageReferences, bases, references, dependencies, xmiElements, partitions, stereotypeVectorIdRefs, flows, stereotypeById })
				store.Clear();
			foreach (IList store in new IList[] { stereotypeVectorIds, stereotypeVectorObjects, noteLinks })
				store.Clear();
			actions.clear();
			transitions.clear();
			properties.removeAllElements();
			uinReferences = null;
			referencesById = null;
			createdElements = null;
			packagesInOrder = null;
			diagramsInOrder = null;
			diagramElementsInOrder = null;
			xmiElementsInOrder = null;
			transition = null;
			nodeDeep = 0;
		}

		/// <summary>
		/// The attributes' types: a type reference is a data type's or a class's id, and the
		/// attribute takes its name.
		/// </summary>
		static void define()
		{
			IDictionaryEnumerator types = attributeTypes.GetEnumerator();
			while (types.MoveNext())
			{
				Entity attribute = (Entity)types.Key;
				String typeName = typeNameOf((String)types.Value);
				if (typeName == null)
				{
					reportError(new XMIException("xmi.import.error.cannot.find.datatype", (String)types.Value));
				}
				else if (attribute.canSetPropertyValue("TypeName", typeName))
				{
					attribute.setPropertyValue("TypeName", typeName);
				}
			}
		}

		/// <summary>
		/// The name of a data type or class by its id; null when the document holds neither.
		/// </summary>
		static String typeNameOf(String id)
		{
			String typeName = getDatatype(id);
			if (typeName == null && getElement(id) != null)
			{
				typeName = getElement(id).getPropertyValue("$name");
			}
			return typeName;
		}

		/// <summary>
		/// References between the made elements, and the links that need only them: dependencies.
		/// </summary>
		static void prepareLinks()
		{
			setRealUINReferences();
			createDependencies();
		}

		static void setOperationNames()
		{
			IDictionaryEnumerator names = operationNames.GetEnumerator();
			while (names.MoveNext())
			{
				try
				{
					Renamer.setName((Entity)names.Key, (String)names.Value);
				}
				catch (XMIException exception)
				{
					reportError(exception);
				}
			}
		}

		static void setConstructors()
		{
			IDictionaryEnumerator names = constructors.GetEnumerator();
			while (names.MoveNext())
			{
				Entity constructor = (Entity)names.Key;
				if (constructor.canSetPropertyValue("Constructor", BooleanUtil.toPropertyValue(true)))
				{
					constructor.setPropertyValue("Constructor", BooleanUtil.toPropertyValue(true));
				}
			}
		}

		/// <summary>
		/// The parameters' types, known once the data types are read: each parameter takes its
		/// type name into its operation.
		/// </summary>
		static void updateMethodNames()
		{
			IEnumerator parameterEnumeration = parameters.Keys.GetEnumerator();
			while (parameterEnumeration.MoveNext())
			{
				try
				{
					((XMIParameter)parameterEnumeration.Current).setDataType();
				}
				catch (XMIException exception)
				{
					reportError(exception);
				}
			}
		}

		/// <summary>
		/// Each element takes the stereotype its stereotype attribute names, and each stereotype
		/// the elements it extends.
		/// </summary>
		static void setStereotypes()
		{
			IDictionaryEnumerator seeks = stereotypeSeeks.GetEnumerator();
			while (seeks.MoveNext())
			{
				setStereotype(getStereotypeById((String)seeks.Value), getElement((String)seeks.Key));
			}
			for (int i = 0; i < stereotypeVectorIds.Count; i++)
			{
				setStereotype((XMIStereotype)stereotypeVectorObjects[i], getElement((String)stereotypeVectorIds[i]));
			}
		}

		static void setStereotype(XMIStereotype stereotype, Entity element)
		{
			if (stereotype == null || element == null)
			{
				return;
			}
			try
			{
				stereotype.setStereotype(element);
			}
			catch (XMIException exception)
			{
				reportError(exception);
			}
		}

		/// <summary>
		/// The objects take the classes they are instances of.
		/// </summary>
		static void setBases()
		{
			IDictionaryEnumerator objects = bases.GetEnumerator();
			while (objects.MoveNext())
			{
				Entity rwiBase = getElement((String)objects.Value);
				if (rwiBase == null)
				{
					reportError(new XMIException("xmi.import.error.cannot.set.base.for", (String)objects.Value));
					continue;
				}
				((XMIClassifierRole)objects.Key).setBase(rwiBase);
			}
		}

		/// <summary>
		/// Stage 1: the tagged values go to the elements they belong to (stage 2 has nothing to
		/// finish here).
		/// </summary>
		static void postProcessCreatedElements(int stage)
		{
			if (stage != 1)
				return;
			IEnumerator values = taggedValues.Values.GetEnumerator();
			while (values.MoveNext())
			{
				XMITaggedValue taggedValue = (XMITaggedValue)values.Current;
				taggedValue.setTaggedValue(getElement(taggedValue.getReference()));
			}
		}

		/// <summary>
		/// The elements the file names but does not hold: each one takes the name the file gives
		/// it.
		/// </summary>
		static void updateMetaElements()
		{
			IDictionaryEnumerator outside = notInProjElements.GetEnumerator();
			while (outside.MoveNext())
			{
				Entity element = getElement((String)outside.Key);
				String name = ((XMINotInProjectElement)outside.Value).getElementName();
				if (element != null && name != null && element.canSetPropertyValue("$name", name))
				{
					element.setPropertyValue("$name", name);
				}
			}
		}

		/// <summary>
		/// The swimlanes read so far take their children.
		/// </summary>
		public static void processPartitions()
		{
			IEnumerator partitionEnumeration = partitions.Values.GetEnumerator();
			while (partitionEnumeration.MoveNext())
			{
				try
				{
					((XMIPartition)partitionEnumeration.Current).assignChildren();
				}
				catch (XMIException exception)
				{
					reportError(exception);
				}
			}
			partitions.Clear();
		}

		static void reportError(XMIException exception)
		{
			new XMIErrorHandler().error(exception);
			Diagnostic.printError(exception);
		}
	}
}
