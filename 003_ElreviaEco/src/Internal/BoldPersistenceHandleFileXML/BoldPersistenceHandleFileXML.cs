/*
 * Stores a file-backed value space as XML and supplies the persistence handle that creates such a
 * controller from its file name, cache setting and model. Both the read and write paths build a
 * stream manager from the main streamer registry and the Mold model, and both use a root element
 * named ValueSpace, so a file written here reads back through ReadValueSpace.
 */
namespace Elrevia.Eco.Internal.BoldPersistenceHandleFileXML
{
    using BoldPersistenceHandle = Elrevia.Eco.Internal.BoldPersistenceHandle;
    using PersistenceConst = Elrevia.Eco.Internal.PersistenceConst;
    using DelphiUnit = Elrevia.Delphi.System.Unit;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldPersistenceHandleFile;
    using Elrevia.Eco.Internal.BoldPersistenceController;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldXMLStreaming;
    using System.IO;
    using System.Xml;
    using Elrevia.Eco.Internal.BoldDefaultXMLStreaming;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldMeta;
    using Elrevia.Eco.Internal.BoldValueInterfaces;
    using Elrevia.Eco.Internal.PersistenceConst;

    public class TBoldPersistenceControllerFileXML : TBoldPersistenceControllerFile
    {
        /// <summary>
        /// Builds a fresh document on each call and saves it over FileName, so the file always
        /// holds the complete local space rather than a set of changes.
        /// </summary>
        protected internal override void WriteValueSpace()
        {
            XmlDocument Doc = new XmlDocument();
            TBoldDefaultXMLStreamManager StreamManager = new TBoldDefaultXMLStreamManager(TBoldDefaultXMLStreamerRegistry.MainStreamerRegistry(TBoldDefaultXMLStreamerRegistry.ew.bhi), MoldModel);
            // Persistence state is ignored, and current, modified and invalid values are all
            // streamed, so every held value reaches the file.
            StreamManager.IgnorePersistenceState = true;
            StreamManager.PersistenceStatesToBeStreamed = TBoldValuePersistenceStateSet.bvpsCurrent | TBoldValuePersistenceStateSet.bvpsModified | TBoldValuePersistenceStateSet.bvpsInvalid;
            TBoldXMLNode RootNode = StreamManager.NewRootNode(Doc, "ValueSpace");
            TBoldObjectIdList ObjIDList = new TBoldObjectIdList();
            LocalValueSpace.AllObjectIds(ObjIDList, true);
            StreamManager.WriteValueSpace(LocalValueSpace, ObjIDList, null, RootNode);
            Doc.Save(FileName);
        }

        /// <summary>
        /// Runs from EnsureValueSpace after the space has been assigned, so LocalValueSpace here
        /// does not trigger another load.
        /// </summary>
        protected internal override void ReadValueSpace()
        {
            XmlDocument Doc = new XmlDocument();
            // With no resolver, references in the file to outside resources are not fetched while
            // parsing.
            Doc.XmlResolver = null;
            TBoldDefaultXMLStreamManager StreamManager = new TBoldDefaultXMLStreamManager(TBoldDefaultXMLStreamerRegistry.MainStreamerRegistry(TBoldDefaultXMLStreamerRegistry.ew.bhi), MoldModel);
            StreamManager.IgnorePersistenceState = true;
            // Only values in the current or invalid state are overwritten by what the file
            // contains.
            StreamManager.PersistenceStatesToOverwrite = TBoldValuePersistenceStateSet.bvpsCurrent | TBoldValuePersistenceStateSet.bvpsInvalid;
            StreamManager.PersistenceStatesToBeStreamed = TBoldValuePersistenceStateSet.bvpsCurrent | TBoldValuePersistenceStateSet.bvpsModified | TBoldValuePersistenceStateSet.bvpsInvalid;
            // The whole text is read and the reader is closed before parsing; an exception while
            // reading skips Close.
            StreamReader StreamReader = File.OpenText(FileName);
            Doc.LoadXml(StreamReader.ReadToEnd());
            StreamReader.Close();
            TBoldXMLNode RootNode = StreamManager.GetRootNode(Doc, "ValueSpace");
            StreamManager.ReadValueSpace(LocalValueSpace, RootNode);
        }

        public TBoldPersistenceControllerFileXML(string filename, bool CacheData, TMoldModel MoldModel) : base(filename, CacheData, MoldModel)
        {
        }
    }

    public partial class PersistenceHandleFileXML : TBoldAbstractPersistenceHandleFile
    {
        /// <summary>
        /// A model is required because the controller needs the Mold model for class lookups and
        /// streaming; without one, an error naming this handle class and the method is thrown.
        /// </summary>
        protected internal override TBoldPersistenceController CreatePersistenceController()
        {
            if (BoldModel == null)
            {
                throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(PersistenceConst.Unit), "Elrevia.Eco.Internal.PersistenceConst:sImpossibleWithoutModel"), new object[]{BoldPersistenceHandle.TBoldPersistenceHandle.ClassName(DelphiUnit.__nef0726f7190bd53527b35cfc(this) as PersistenceHandleFileXML.aeu), "CreatePersistenceController"});
            }
            return new TBoldPersistenceControllerFileXML(FileName, CacheData, BoldModel.MoldModel);
        }
    }
}
