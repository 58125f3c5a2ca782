/*
 * Demonstrates object ids and a free-standing value space. It fills the value space with two
 * objects, a customer and an order that point to each other by id. It translates the customer's
 * new id to a stored id, streams the space to an XML file, reads it back into a new space, and
 * writes that space again to check the round trip. Set() fills members by index and Print() lists
 * every object with its members.
 */
using System;
using System.Xml;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldDefaultXMLStreaming;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldFreeStandingValues;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldStringId;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldXMLStreaming;

// The values job: ids, a free-standing value space of the shop's objects, streamed to XML and read back.
static class Values
{
    static void Set(TBoldFreeStandingObjectContents contents, int index, object value)
    {
        // The runtime type of the value picks the member's type, so value must not be null.
        IBoldValue member = contents.EnsureMemberByType(index, value.GetType());
        member.BoxedContent = value;
        // Marks the value as current, as if it were loaded, and not as a pending change.
        member.BoldPersistenceState = TBoldValuePersistenceState.bvpsCurrent;
    }

    static void Print(TBoldFreeStandingValueSpace space)
    {
        TBoldObjectIdList ids = new TBoldObjectIdList();
        // Collects the id of every object the space holds.
        space.AllObjectIds(ids, true);
        for (int i = 0; i < ids.Count; i++)
        {
            TBoldFreeStandingObjectContents contents = space.GetFSObjectContentsByObjectId(ids.get_ObjectIds(i));
            Console.Write("  object " + ids.get_ObjectIds(i).AsString + " of class " + ids.get_ObjectIds(i).TopSortedIndex + ":");
            for (int m = 0; m < contents.MemberCount; m++)
            {
                // Members never set are null; they are skipped, so for example the customer's
                // index 3 prints nothing.
                object content = contents[m]?.BoxedContent;
                // An id content prints as the id it points to, and an id list prints as its count,
                // for example "->> 1 ids".
                if (content is TBoldIdContents single) content = "-> " + single.Id.AsString;
                if (content is TBoldIdListContents multi) content = "->> " + multi.List.Count + " ids";
                if (contents[m] != null) Console.Write(" [" + m + "] " + content);
            }
            Console.WriteLine();
        }
    }

    public static int Run(string xmlFile)
    {
        // The start-up's part: the id streamers are registered.
        TBoldIdXMLStreamersInitialization.RegisterStreamers(TBoldIdXMLStreamersInitialization.ex.bhj);
        TBoldDefaultIdXMLStreamersInitialization.RegisterStreamers(TBoldDefaultIdXMLStreamersInitialization.kb.bmk);
        TBoldStringIdXMLStreamersInitialization.RegisterStreamers(TBoldStringIdXMLStreamersInitialization.yr.cay);

        // An internal id for a customer that is not yet stored, in class 0; the order gets a
        // string id in class 1.
        TBoldInternalObjectId newCustomer = new TBoldInternalObjectId(0, true);
        TBoldStringID order = new TBoldStringID(1, true, "order-1");
        // Prints whether the order id equals its own clone and whether it equals a default id with
        // the same class.
        Console.WriteLine("ids: new customer " + newCustomer.AsString + ", order " + order.AsString + ", order equals a copy of itself: " + order[order.Clone()]
            + ", equals default id 1: " + order[new TBoldDefaultID(1, true, 1)]);

        TBoldFreeStandingValueSpace space = new TBoldFreeStandingValueSpace();
        // The customer's members: 0 code, 1 name, 2 age, and 4 the list of its order ids; index 3
        // is left unset.
        TBoldFreeStandingObjectContents customer = space.GetEnsuredFSObjectContentsByObjectId(newCustomer);
        Set(customer, 0, "C1");
        Set(customer, 1, "Ann");
        Set(customer, 2, 42);
        TBoldObjectIdList orders = new TBoldObjectIdList();
        orders.Add(order);
        Set(customer, 4, new TBoldIdListContents(orders));
        TBoldFreeStandingObjectContents orderContents = space.GetEnsuredFSObjectContentsByObjectId(order);
        Set(orderContents, 0, "O1");
        Set(orderContents, 1, 12.5m);
        // The order's member 2 holds a single id pointing back to the customer.
        Set(orderContents, 2, new TBoldIdContents(newCustomer, 0));
        Console.WriteLine("value space:");
        Print(space);

        TBoldIDTranslationList translation = new TBoldIDTranslationList();
        translation.AddTranslation(newCustomer, new TBoldDefaultID(0, true, 100));
        // Replaces the customer's internal id with the stored default id, so the second Print
        // shows the translated id.
        space.ApplytranslationList(translation);
        Console.WriteLine("after the customer is stored as " + translation.get_NewIds(0).AsString + ":");
        Print(space);

        TBoldDefaultXMLStreamManager manager = new TBoldDefaultXMLStreamManager(TBoldDefaultXMLStreamerRegistry.MainStreamerRegistry(TBoldDefaultXMLStreamerRegistry.ew.bhi), null);
        XmlDocument doc = new XmlDocument();
        TBoldObjectIdList ids = new TBoldObjectIdList();
        space.AllObjectIds(ids, true);
        // Writes every object of the space under a new "ValueSpace" root node.
        manager.WriteValueSpace(space, ids, null, manager.NewRootNode(doc, "ValueSpace"));
        doc.Save(xmlFile);
        Console.WriteLine("written to " + xmlFile);

        doc = new XmlDocument();
        doc.Load(xmlFile);
        TBoldFreeStandingValueSpace read = new TBoldFreeStandingValueSpace();
        // Reads the saved file into a new, empty value space from the same root node.
        manager.ReadValueSpace(read, manager.GetRootNode(doc, "ValueSpace"));
        Console.WriteLine("read back:");
        Print(read);
        XmlDocument again = new XmlDocument();
        ids = new TBoldObjectIdList();
        read.AllObjectIds(ids, true);
        // Writes the read space again; equal XML to the saved document shows that the write and
        // read lost nothing.
        manager.WriteValueSpace(read, ids, null, manager.NewRootNode(again, "ValueSpace"));
        Console.WriteLine("read back equal: " + (again.OuterXml == doc.DocumentElement.OuterXml));

        try
        {
            // Looks up a streamer name that none of the registrations above added; the exception
            // raised is caught and its message printed.
            TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz).get_FindStreamer("BoldGuidObjectId");
        }
        catch (EcoException e)
        {
            Console.WriteLine("unknown streamer BoldGuidObjectId: " + e.Message);
        }
        return 0;
    }
}
