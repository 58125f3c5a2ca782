/*
 * Walks an object space over the shop model and prints the state after each step. It builds a
 * TBoldSystem from the model's type info and takes its extent and undo services. Then it goes
 * through attributes, a derived value with a subscriber, links, extents, undo and redo, a
 * rolled-back transaction, a refused write, an undone delete and the order-line association class.
 * Later steps read links and values that earlier ones set, so their order matters.
 */
using System;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.Subscription;
using Elrevia.Eco.UmlRt;

// The jobs of the object space, on the example's model: an object space made over the runtime type system holds the
// shop's customers, orders and products, made as .NET objects whose attributes live in the space; an order's link to a
// product is an order line, an object of the association class.
static class Objects
{
    /// <summary>
    /// Subscriber that prints which value changed each time it is told, and reports itself alive
    /// whenever asked.
    /// </summary>
    class Printer : ISubscriber
    {
        readonly string what;
        public Printer(string what) { this.what = what; }
        public bool Receive(object sender, EventArgs e) { Console.WriteLine("  told: " + what + " changed"); return true; }
        public bool IsAlive() => true;
    }

    /// <summary>
    /// Helpers that reach an object's internal counterpart and fetch a member by its model name,
    /// cast to its kind: Orders is a list, Customer a single reference.
    /// </summary>
    static TBoldObject Bold(ShopObject obj) => TBoldSystemUtils.BoldObjectForIObject(obj.AsIObject());
    static TBoldObjectList Orders(Customer customer) => (TBoldObjectList)Bold(customer).get_BoldMemberByExpressionName("Orders");
    static TBoldObjectReference CustomerOf(Order order) => (TBoldObjectReference)Bold(order).get_BoldMemberByExpressionName("Customer");
    static TBoldObjectList Lines(ShopObject obj) => (TBoldObjectList)Bold(obj).get_BoldMemberByExpressionName("OrderLine");
    static string Title(Customer customer) => (string)Bold(customer).get_BoldMemberByExpressionName("displayTitle").get_AsObject();
    /// <summary>
    /// Joins each object's Code: orders O1 and O2 give [O1, O2], an empty list gives [].
    /// </summary>
    static string Codes(IObjectList list)
    {
        string codes = "";
        for (int i = 0; i < ((IObjectContainer)list).Count; i++)
            codes += (codes == "" ? "" : ", ") + TBoldSystemUtils.BoldObjectForIObject(list[i]).get_BoldMemberByExpressionName("Code").get_AsObject();
        return "[" + codes + "]";
    }

    public static int Run()
    {
        TMoldModel model = Program.Read(typeof(ShopPackage));
        TBoldSystem space = new TBoldSystem(null, new TBoldSystemTypeInfo(model), null, null);
        IExtentService extent = (IExtentService)space.GetEcoService(typeof(IExtentService));
        IUndoService undo = (IUndoService)space.GetEcoService(typeof(IUndoService));

        Customer ann = new Customer(space) { Code = "C1", Name = "Ann" };
        Customer bob = new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
        Order first = new Order(space) { Code = "O1", Total = 12.5m };
        Order second = new Order(space) { Code = "O2", Total = 3m };
        // Ann's age is never set, so the printed age is whatever a new customer gets.
        Console.WriteLine("objects: " + ann.Name + " aged " + ann.Age + " (the initial value), " + bob.Name + " aged " + bob.Age + ", orders " + first.Code + " of " + first.Total + " and " + second.Code + " of " + second.Total);

        Console.WriteLine("derived: " + Title(ann));
        // The subscription comes after the first read, so the age change that follows is what the
        // printer reports.
        Bold(ann).get_BoldMemberByExpressionName("displayTitle").SubscribeToValue(new Printer("Ann's title"));
        ann.Age = 31;
        Console.WriteLine("derived again: " + Title(ann));

        // A link can be made from either end: O1 gets Ann through its Customer reference, O2 by
        // joining Ann's Orders list.
        CustomerOf(first).Locator = Bold(ann).BoldObjectLocator;
        Orders(ann).AddLocator(Bold(second).BoldObjectLocator);
        Console.WriteLine("links: Ann's orders " + Codes(Orders(ann)) + ", O2's customer " + CustomerOf(second).Locator.EnsuredBoldObject.get_BoldMemberByExpressionName("Name").get_AsObject());
        // O2 already belongs to Ann; printing both lists after adding it to Bob's shows where the
        // single Customer end leaves it.
        Orders(bob).AddLocator(Bold(second).BoldObjectLocator);
        Console.WriteLine("links: O2 moved to Bob: Ann's orders " + Codes(Orders(ann)) + ", Bob's " + Codes(Orders(bob)));

        IClass shopObject = space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("ShopObject");
        IClass order = space.BoldSystemTypeInfo.get_ClassTypeInfoByExpressionName("Order");
        Console.WriteLine("all instances: shop objects " + Codes(extent.AllInstances(shopObject)) + ", orders " + Codes(extent.AllInstances(order)));

        Bold(bob).get_BoldMemberByExpressionName("Name").SubscribeToValue(new Printer("Bob's name"));
        bob.Name = "Robert";

        // The rename and the relink share one undo block, so UndoLatest takes both back and
        // RedoLatest does both again.
        undo.StartUndoBlock("rename");
        bob.Name = "Rob";
        CustomerOf(first).Locator = Bold(bob).BoldObjectLocator;
        undo.UndoLatest();
        Console.WriteLine("undone: " + bob.Name + ", O1 with " + CustomerOf(first).Locator.EnsuredBoldObject.get_BoldMemberByExpressionName("Name").get_AsObject());
        undo.RedoLatest();
        Console.WriteLine("redone: " + bob.Name + ", O1 with " + CustomerOf(first).Locator.EnsuredBoldObject.get_BoldMemberByExpressionName("Name").get_AsObject());

        // The printout after the rollback shows Bob's name and O1's total.
        space.StartTransaction(TBoldSystemTransactionMode.stmNormal);
        bob.Name = "Bobby";
        first.Total = 99m;
        space.RollbackTransaction(TBoldSystemTransactionMode.stmNormal);
        Console.WriteLine("rolled back: " + bob.Name + ", O1 of " + first.Total);

        try
        {
            // Writing the derived displayTitle is caught as an EBoldFailure, whose message and
            // reason are printed.
            Bold(ann).get_BoldMemberByExpressionName("displayTitle").set_AsObject("Queen Ann");
        }
        catch (EBoldFailure failure)
        {
            Console.WriteLine("refused: " + failure.Message + ", reason " + failure.ReasonObject.Reason);
        }

        // The delete has its own undo block, so UndoLatest brings Bob back with his orders.
        undo.StartUndoBlock("delete");
        Bold(bob).Delete();
        Console.WriteLine("deleted Bob with his orders (a composite): shop objects " + Codes(extent.AllInstances(shopObject)) + ", O1 deleted " + Bold(first).BoldObjectIsDeleted);
        undo.UndoLatest();
        Console.WriteLine("deletion undone: shop objects " + Codes(extent.AllInstances(shopObject)) + ", Bob's orders " + Codes(Orders(bob)));

        // Orders and products, many to many through the association class: each link is an order line of its own.
        Product pen = new Product(space) { Code = "P1" }, ink = new Product(space) { Code = "P2" };
        // Fetched once and read after each later change.
        IObjectList products = (IObjectList)first.AsIObject().Properties["Products"];
        products.Add(pen.AsIObject());
        ((IObjectList)ink.AsIObject().Properties["Orders"]).Add(first.AsIObject());
        ((IObjectList)second.AsIObject().Properties["Products"]).Add(pen.AsIObject());
        Console.WriteLine("order lines: O1's products " + Codes(products) + ", P1's orders " + Codes((IObjectList)pen.AsIObject().Properties["Orders"]) + ", O1's lines " + Lines(first).Count + ", P1's " + Lines(pen).Count);
        // O1's line of P1; comparing locators shows P1's side holds the same line object.
        TBoldObject line = Lines(first).get_Locators(0).EnsuredBoldObject;
        line.get_BoldMemberByExpressionName("Quantity").set_AsObject(3);
        Console.WriteLine("O1's line of P1: quantity " + ((OrderLine)line.BoldObjectLocator.AsObject).Quantity + ", the same line at P1: " + (Lines(pen).get_Locators(0) == line.BoldObjectLocator));
        products.Remove(pen.AsIObject());
        Console.WriteLine("P1 taken from O1: O1's products " + Codes(products) + ", P1's orders " + Codes((IObjectList)pen.AsIObject().Properties["Orders"]) + ", its line deleted " + line.BoldObjectIsDeleted);
        Bold(ink).Delete();
        Console.WriteLine("P2 deleted: O1's products " + Codes(products) + ", O1's lines " + Lines(first).Count);
        return 0;
    }
}
