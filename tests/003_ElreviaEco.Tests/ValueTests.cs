/*
 * Checks the ECO value layer: how object ids compare, id lists and translation lists,
 * free-standing value spaces, external event encoding, and XML streaming of a value space. The
 * static constructor registers the id streamers once for the class. Shop fills a value space with
 * a customer and an order whose members point at each other, and the translation and streaming
 * tests re-key, write and read back that space. Write collects the space's object ids and streams
 * them under a ValueSpace root. Manager makes a new stream manager over the main streamer registry
 * for each write or read, so settings changed in one test stay in that test.
 */
using System;
using System.Xml;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldDefaultXMLStreaming;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldEcoSpaceExternalEvents;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldStringId;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
using Elrevia.Eco.Internal.BoldXMLStreaming;
using Xunit;

namespace Elrevia.Eco.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one named collection one after another, never in parallel
    /// with each other.
    /// </summary>
    [Collection("XML streamers")]
    public class ValueTests
    {
        /// <summary>
        /// A static constructor runs once, before the first test of the class, so the streamer
        /// registrations are in place before any value space is written or read.
        /// </summary>
        static ValueTests()
        {
            TBoldIdXMLStreamersInitialization.RegisterStreamers(TBoldIdXMLStreamersInitialization.ex.bhj);
            TBoldDefaultIdXMLStreamersInitialization.RegisterStreamers(TBoldDefaultIdXMLStreamersInitialization.kb.bmk);
            TBoldStringIdXMLStreamersInitialization.RegisterStreamers(TBoldStringIdXMLStreamersInitialization.yr.cay);
        }

        /// <summary>
        /// EnsureMemberByType gives back the member at that position of the object's contents with
        /// the given content type. Positions that are never set stay empty, as the customer's index
        /// 3 does.
        /// </summary>
        static void SetMember(TBoldFreeStandingObjectContents contents, int index, Type type, object value, TBoldValuePersistenceState state)
        {
            IBoldValue member = contents.EnsureMemberByType(index, type);
            member.BoxedContent = value;
            member.BoldPersistenceState = state;
        }

        /// <summary>
        /// Customer member 1 is the only member in the modified state, and it holds XML-special
        /// characters so that escaping is exercised. Every other member is current. The customer's
        /// list at index 4 and the order's link at index 2 point at each other, which is what the
        /// translation test follows after re-keying.
        /// </summary>
        static TBoldFreeStandingValueSpace Shop(TBoldObjectId customer, TBoldObjectId order)
        {
            TBoldFreeStandingValueSpace space = new TBoldFreeStandingValueSpace();
            TBoldFreeStandingObjectContents c = space.GetEnsuredFSObjectContentsByObjectId(customer);
            SetMember(c, 0, typeof(string), "C1", TBoldValuePersistenceState.bvpsCurrent);
            SetMember(c, 1, typeof(string), "Ann <&> Co", TBoldValuePersistenceState.bvpsModified);
            SetMember(c, 2, typeof(int), 42, TBoldValuePersistenceState.bvpsCurrent);
            TBoldObjectIdList orders = new TBoldObjectIdList();
            orders.Add(order);
            SetMember(c, 4, typeof(TBoldIdListContents), new TBoldIdListContents(orders), TBoldValuePersistenceState.bvpsCurrent);
            TBoldFreeStandingObjectContents o = space.GetEnsuredFSObjectContentsByObjectId(order);
            SetMember(o, 1, typeof(decimal), 12.5m, TBoldValuePersistenceState.bvpsCurrent);
            SetMember(o, 2, typeof(TBoldIdContents), new TBoldIdContents(customer, 0), TBoldValuePersistenceState.bvpsCurrent);
            SetMember(o, 3, typeof(DateTime), new DateTime(2026, 12, 14, 1, 2, 3), TBoldValuePersistenceState.bvpsCurrent);
            return space;
        }

        /// <summary>
        /// The true argument and the null argument are passed through to the space and the manager
        /// unchanged. The returned document holds the ValueSpace root made by NewRootNode, with
        /// every object id the space reports.
        /// </summary>
        static XmlDocument Write(IBoldValueSpace space, TBoldDefaultXMLStreamManager manager)
        {
            XmlDocument doc = new XmlDocument();
            TBoldObjectIdList ids = new TBoldObjectIdList();
            space.AllObjectIds(ids, true);
            manager.WriteValueSpace(space, ids, null, manager.NewRootNode(doc, "ValueSpace"));
            return doc;
        }

        /// <summary>
        /// Each call builds a new manager, so a state filter set on one reader or writer does not
        /// carry over to the next use.
        /// </summary>
        static TBoldDefaultXMLStreamManager Manager() =>
            new TBoldDefaultXMLStreamManager(TBoldDefaultXMLStreamerRegistry.MainStreamerRegistry(TBoldDefaultXMLStreamerRegistry.ew.bhi), null);

        /// <summary>
        /// The event is encoded with a member name and a default id of value 42 and then decoded.
        /// Decode returns the subscription type, fills memberName, and hands back an id that
        /// compares equal to the one encoded.
        /// </summary>
        [Fact]
        public void AnObjectEventIsDecodedIntoANewId()
        {
            string className = null, memberName = null, lockName = null;
            TBoldDefaultID id = null;
            string text = TBoldEcoSpaceExternalEvent.EncodeExternalEvent(null, TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged, null, "Orders", null, new TBoldDefaultID(0, false, 42));
            Assert.Equal(TBoldEcoSpaceSubscriptionType.bsNonEmbeddedStateOfObjectChanged, TBoldEcoSpaceExternalEvent.DecodeExternalEvent(null, text, ref className, ref memberName, ref lockName, ref id));
            Assert.Equal("Orders", memberName);
            Assert.True(id[new TBoldDefaultID(0, false, 42)]);
        }

        [Fact]
        public void IdsAreEqualByKindAndValueAndAListKeepsItsOwnCopies()
        {
            // The indexer compares two ids. For default ids only the third constructor value
            // counts: (1, true, 7) matches (2, false, 7) but not (1, true, 8). A string id "7"
            // never matches a default id 7, because the kind also counts.
            TBoldDefaultID id = new TBoldDefaultID(1, true, 7);
            Assert.True(id[new TBoldDefaultID(2, false, 7)]);
            Assert.False(id[new TBoldDefaultID(1, true, 8)]);
            Assert.False(id[new TBoldStringID(1, true, "7")]);
            Assert.True(new TBoldStringID(0, false, null)[new TBoldStringID(3, true, "")]);
            // Two internal ids built with the same arguments do not match each other, yet a clone
            // matches its source. An internal id is also not storable.
            TBoldInternalObjectId internalId = new TBoldInternalObjectId(1, true);
            Assert.False(internalId[new TBoldInternalObjectId(1, true)]);
            Assert.True(internalId[internalId.Clone()]);
            Assert.False(internalId.IsStorable);

            // The list holds copies, so list[id] is a different instance from id. Lookup goes by
            // comparison: a clone of the internal id is found at index 1. ReplaceID puts default
            // id 9 in that slot. remove with (5, false, 7) drops (1, true, 7) because only the
            // value 7 counts, which leaves one entry.
            TBoldObjectIdList list = new TBoldObjectIdList();
            list.Add(id);
            list.Add(internalId);
            Assert.NotSame(id, list[id]);
            Assert.Equal(1, list.get_IndexByID(internalId.Clone()));
            list.ReplaceID(internalId, new TBoldDefaultID(1, true, 9));
            Assert.Equal("9", list.get_ObjectIds(1).AsString);
            Assert.False(list.get_IdInList(internalId));
            list.@remove(new TBoldDefaultID(5, false, 7));
            Assert.Equal(1, list.Count);
        }

        [Fact]
        public void ATranslationReKeysObjectsAndTheLinksToThem()
        {
            // The customer is keyed by an internal id, and the translation maps it to default id
            // 100. TranslateToNewId returns an id that has no translation as itself, so the order
            // id stays "5". ApplytranslationList moves the customer's contents to the new key and
            // rewrites the order's link, so the old key finds nothing.
            TBoldInternalObjectId newCustomer = new TBoldInternalObjectId(0, true);
            TBoldFreeStandingValueSpace space = Shop(newCustomer, new TBoldDefaultID(1, true, 5));
            TBoldIDTranslationList translation = new TBoldIDTranslationList();
            translation.AddTranslation(newCustomer, new TBoldDefaultID(0, true, 100));
            Assert.Equal("5", translation.get_TranslateToNewId(new TBoldDefaultID(1, true, 5)).AsString);

            space.ApplytranslationList(translation);

            Assert.Null(space.GetFSObjectContentsByObjectId(newCustomer));
            TBoldFreeStandingObjectContents customer = space.GetFSObjectContentsByObjectId(new TBoldDefaultID(0, true, 100));
            Assert.Equal("C1", customer[0].BoxedContent);
            TBoldIdContents link = (TBoldIdContents)space.GetValueForIdAndMemberIndex(new TBoldDefaultID(1, true, 5), 2).BoxedContent;
            Assert.Equal("100", link.Id.AsString);
        }

        [Fact]
        public void AValueSpaceIsStreamedToXmlAndReadBackEqual()
        {
            // The customer has a default id and the order a string id, so both id streamers are
            // exercised. The written XML is parsed again from its text so that escaping is checked
            // through serialization. The final assert writes the read space again and expects
            // identical XML, which shows that nothing was lost or reordered.
            TBoldFreeStandingValueSpace space = Shop(new TBoldDefaultID(0, true, 1), new TBoldStringID(1, true, "order-1"));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Write(space, Manager()).OuterXml);

            TBoldFreeStandingValueSpace read = new TBoldFreeStandingValueSpace();
            TBoldDefaultXMLStreamManager manager = Manager();
            manager.ReadValueSpace(read, manager.GetRootNode(doc, "ValueSpace"));

            TBoldFreeStandingObjectContents customer = read.GetFSObjectContentsByObjectId(new TBoldDefaultID(0, true, 1));
            Assert.Equal("Ann <&> Co", customer[1].BoxedContent);
            Assert.Equal(TBoldValuePersistenceState.bvpsModified, customer[1].BoldPersistenceState);
            Assert.Equal(42, customer[2].BoxedContent);
            // Index 3 was never set on the customer, so reading does not create it.
            Assert.Null(customer[3]);
            Assert.Equal("order-1", ((TBoldIdListContents)customer[4].BoxedContent).List.get_ObjectIds(0).AsString);
            TBoldFreeStandingObjectContents order = read.GetFSObjectContentsByObjectId(new TBoldStringID(1, true, "order-1"));
            Assert.Equal(12.5m, order[1].BoxedContent);
            Assert.True(((TBoldIdContents)order[2].BoxedContent).Id[new TBoldDefaultID(0, true, 1)]);
            Assert.Equal(new DateTime(2026, 12, 14, 1, 2, 3), order[3].BoxedContent);
            Assert.Equal(doc.OuterXml, Write(read, Manager()).OuterXml);
        }

        [Fact]
        public void OnlyTheChosenStatesAreStreamedAndOverwritten()
        {
            // The writer streams only modified members, so the customer's name is the only Member
            // element written. The reader overwrites only members that are in the current state.
            // The target's own name is modified, so it keeps "mine".
            TBoldDefaultID customerId = new TBoldDefaultID(0, true, 1);
            TBoldDefaultXMLStreamManager writer = Manager();
            writer.PersistenceStatesToBeStreamed = TBoldValuePersistenceStateSet.bvpsModified;
            XmlDocument doc = Write(Shop(customerId, new TBoldDefaultID(1, true, 2)), writer);
            Assert.Single(doc.SelectNodes("//Member"));

            TBoldFreeStandingValueSpace target = new TBoldFreeStandingValueSpace();
            SetMember(target.GetEnsuredFSObjectContentsByObjectId(customerId), 1, typeof(string), "mine", TBoldValuePersistenceState.bvpsModified);
            TBoldDefaultXMLStreamManager reader = Manager();
            reader.PersistenceStatesToOverwrite = TBoldValuePersistenceStateSet.bvpsCurrent;
            reader.ReadValueSpace(target, reader.GetRootNode(doc, "ValueSpace"));
            Assert.Equal("mine", target.GetFSObjectContentsByObjectId(customerId)[1].BoxedContent);
        }

        [Fact]
        public void AnUnknownStreamerNameIsRefused()
        {
            // The ObjectId type attribute names no registered streamer. Reading throws
            // EcoException, and its message carries the resource key.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<ValueSpace><Object><ObjectId type=\"NoSuchId\"/></Object></ValueSpace>");
            TBoldDefaultXMLStreamManager manager = Manager();

            EcoException error = Assert.Throws<EcoException>(() => manager.ReadValueSpace(new TBoldFreeStandingValueSpace(), manager.GetRootNode(doc, "ValueSpace")));
            Assert.Contains("sStreamerNotFound", error.Message);
        }

        [Fact]
        public void AValueRefusesContentOfAnotherType()
        {
            // An int-typed value accepts DBNull. Assigning a string throws, and the earlier
            // content is kept.
            TBoldFreeStandingValue value = new TBoldFreeStandingValue(typeof(int));
            value.BoxedContent = DBNull.Value;

            EcoException error = Assert.Throws<EcoException>(() => value.BoxedContent = "42");
            Assert.Contains("sFreestandingTypeError", error.Message);
            Assert.Equal(DBNull.Value, value.BoxedContent);
        }
    }
}
