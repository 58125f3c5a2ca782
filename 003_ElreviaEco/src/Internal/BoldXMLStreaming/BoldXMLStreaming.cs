using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldStreams;

namespace Elrevia.Eco.Internal.BoldXMLStreaming
{
	/// <summary>
	/// Writes one kind of object into an XML node and reads it back; the registry finds it under its
	/// stream name.
	/// </summary>
	public abstract class TBoldXMLObjectStreamer
	{
		public abstract string get_StreamName();
		public virtual void WriteObject(object Obj, TBoldXMLNode Node) { }
		public virtual void ReadObject(object Obj, TBoldXMLNode Node) { }
		/// <summary>A blank object that ReadObject then fills.</summary>
		public virtual object CreateObject() => null;
	}

	/// <summary>The streamers by stream name.</summary>
	public class TBoldXMLStreamerRegistry
	{
		static TBoldXMLStreamerRegistry mainRegistry;
		readonly Dictionary<string, TBoldXMLObjectStreamer> streamers = new Dictionary<string, TBoldXMLObjectStreamer>();

		/// <summary>The registry that every unit registers its streamers in.</summary>
		public static TBoldXMLStreamerRegistry MainStreamerRegistry(ClassReference Self)
		{
			lock (typeof(TBoldXMLStreamerRegistry))
				return mainRegistry ??= new TBoldXMLStreamerRegistry();
		}

		/// <summary>Units register their streamers when they start, on whichever thread starts them: the registry is locked.</summary>
		public void RegisterStreamer(TBoldXMLObjectStreamer Streamer)
		{
			lock (streamers)
				streamers[Streamer.get_StreamName()] = Streamer;
		}

		readonly Dictionary<string, Func<object>> stateObjectFactories = new Dictionary<string, Func<object>>();

		/// <summary>Registers how the state object of that name is made, which a stream shares among its nodes (GetStateObject).</summary>
		public void RegisterStateObject(string Name, Func<object> Factory)
		{
			lock (streamers)
				stateObjectFactories[Name] = Factory;
		}

		internal object CreateStateObject(string Name) => stateObjectFactories[Name]();

		public TBoldXMLObjectStreamer get_FindStreamer(string StreamName)
		{
			TBoldXMLObjectStreamer streamer = null;
			lock (streamers)
				if (StreamName != null && streamers.TryGetValue(StreamName, out streamer)) return streamer;
			throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit), Elrevia.Eco.Internal.BoldCommonConst.Unit.sStreamerNotFound), new object[] { StreamName });
		}

		public class en : ClassReference
		{
			public static readonly en bgz = new en();
			public en() { FInstanceTypeHandle = typeof(TBoldXMLStreamerRegistry).TypeHandle; }
		}
	}

	/// <summary>
	/// Holds the registry a stream is written and read with, and makes the root node of a document.
	/// </summary>
	public class TBoldXMLStreamManager
	{
		internal readonly TBoldXMLStreamerRegistry Registry;

		public TBoldXMLStreamManager(TBoldXMLStreamerRegistry Registry) { this.Registry = Registry; }

		/// <summary>The state objects of the stream, by name: each made on its first request by the factory registered for it.</summary>
		internal readonly Dictionary<string, object> StateObjects = new Dictionary<string, object>();

		public TBoldXMLNode NewRootNode(XmlDocument Doc, string Name)
		{
			XmlElement element = Doc.CreateElement(Name);
			Doc.AppendChild(element);
			return new TBoldXMLNode(this, element);
		}

		public TBoldXMLNode GetRootNode(XmlDocument Doc, string Name)
		{
			XmlElement element = Doc.DocumentElement;
			if (element == null || element.Name != Name)
				throw new EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit), Elrevia.Eco.Internal.PersistenceConst.Unit.sXMLFileReadError), new object[] { Name });
			return new TBoldXMLNode(this, element);
		}
	}

	/// <summary>
	/// One element of a stream: its sub-nodes hold the fields of the object written there, each under
	/// its field name; an object in a sub-node carries its stream name in the "type" attribute.
	/// </summary>
	public class TBoldXMLNode
	{
		internal readonly XmlElement Element;
		public readonly TBoldXMLStreamManager Manager;

		public TBoldXMLNode(TBoldXMLStreamManager Manager, XmlElement Element)
		{
			this.Manager = Manager;
			this.Element = Element;
		}

		public TBoldXMLNode NewSubNode(string Name)
		{
			XmlElement element = Element.OwnerDocument.CreateElement(Name);
			Element.AppendChild(element);
			return new TBoldXMLNode(Manager, element);
		}

		public TBoldXMLNode GetSubNode(string Name)
		{
			XmlElement element = Element[Name];
			return element == null ? null : new TBoldXMLNode(Manager, element);
		}

		public List<TBoldXMLNode> GetSubNodes(string Name)
		{
			List<TBoldXMLNode> result = new List<TBoldXMLNode>();
			foreach (XmlNode child in Element.ChildNodes)
				if (child is XmlElement element && element.Name == Name) result.Add(new TBoldXMLNode(Manager, element));
			return result;
		}

		public string get_Attribute(string Name) => Element.HasAttribute(Name) ? Element.GetAttribute(Name) : null;
		public void set_Attribute(string Name, string Value) => Element.SetAttribute(Name, Value);
		public string Text { get => Element.InnerText; set => Element.InnerText = value; }

		public void WriteSubNodeString(string Name, string Value)
		{
			TBoldXMLNode node = NewSubNode(Name);
			if (Value == null) node.set_Attribute("null", "true"); else node.Text = Value;
		}

		public string ReadSubNodeString(string Name)
		{
			TBoldXMLNode node = GetSubNode(Name);
			return node == null || node.get_Attribute("null") != null ? null : node.Text;
		}

		public void WriteSubNodeInteger(string Name, int Value) => WriteSubNodeString(Name, Value.ToString(CultureInfo.InvariantCulture));
		public int ReadSubNodeInteger(string Name) => int.Parse(ReadSubNodeString(Name), CultureInfo.InvariantCulture);
		public void WriteSubNodeBoolean(string Name, bool Value) => WriteSubNodeString(Name, Value ? "true" : "false");
		public bool ReadSubNodeBoolean(string Name) => ReadSubNodeString(Name) == "true";

		/// <summary>Writes a boxed value (a date, time span or number) as its invariant text.</summary>
		public void WriteSubNodeBoxed(string Name, object Value) =>
			WriteSubNodeString(Name, Value is DateTime date ? date.ToString("o", CultureInfo.InvariantCulture)
				: Value is double number ? number.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(Value, CultureInfo.InvariantCulture));

		/// <summary>Reads a boxed value of the type back from its invariant text.</summary>
		public object ReadSubNodeBoxed(string Name, Type MetaType)
		{
			string text = ReadSubNodeString(Name);
			if (MetaType == typeof(DateTime))
				return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return Elrevia.Eco.Internal.BoldPortTemp.TBoxed.CreateBoxedFromString(MetaType, text, true);
		}

		/// <summary>The stream's state object of that name (shared by all its nodes), made on the first request.</summary>
		public object GetStateObject(string Name)
		{
			if (!Manager.StateObjects.TryGetValue(Name, out object result))
				Manager.StateObjects[Name] = result = Manager.Registry.CreateStateObject(Name);
			return result;
		}

		/// <summary>
		/// Writes Obj with its streamer: the one named StreamName, or when that is empty the one the
		/// object names itself.
		/// </summary>
		public void WriteSubNodeObject(string Name, string StreamName, object Obj)
		{
			TBoldXMLNode node = NewSubNode(Name);
			if (Obj == null)
			{
				node.set_Attribute("null", "true");
				return;
			}
			if (string.IsNullOrEmpty(StreamName)) StreamName = ((IBoldNamedStreamable)Obj).StreamName;
			node.set_Attribute("type", StreamName);
			Manager.Registry.get_FindStreamer(StreamName).WriteObject(Obj, node);
		}

		public object ReadSubNodeObject(string Name, string StreamName)
		{
			TBoldXMLNode node = GetSubNode(Name);
			if (node == null || node.get_Attribute("null") != null) return null;
			return node.ReadObject(StreamName);
		}

		/// <summary>Creates the object this node holds with its streamer and reads it.</summary>
		public object ReadObject(string StreamName)
		{
			if (string.IsNullOrEmpty(StreamName)) StreamName = get_Attribute("type");
			TBoldXMLObjectStreamer streamer = Manager.Registry.get_FindStreamer(StreamName);
			object result = streamer.CreateObject();
			streamer.ReadObject(result, this);
			return result;
		}
	}
}
