/*
 * Provides the extension and description text for XML link files as static fields, then forces the
 * listed unit classes to initialize in order, then calls an empty hook. The fields are assigned
 * before any dependency runs, so they are already set if a dependency reads them during this
 * constructor.
 */
using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldPersistenceHandleFileXML{
  public class Unit {
    /// <summary>
    /// Unlike a const, a static readonly value is read from this class at run time, so changing it
    /// does not require recompiling code that uses it.
    /// </summary>
    public static readonly string XML_LINKEXTENSION;
    public static readonly string XML_LINKDESC;
    static Unit() {
      // The leading dot is part of the value, so code that adds it to a file name must not add
      // another dot.
      XML_LINKEXTENSION = ".xml";
      XML_LINKDESC = "XML file";
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceController.Unit).TypeHandle);
      // Triggering BoldPersistenceHandleFile here also initializes that class's own list of
      // nineteen units before the remaining lines run.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceHandleFile.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceHandle.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Support.Xml.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldXMLStreaming.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultXMLStreaming.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.PersistenceConst.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.MoldModelProvider.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
