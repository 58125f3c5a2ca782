/*
 * Declares two attributed UML packages for the Eco runtime to read: each lists its classes as
 * ownedElement entries and nests its association types. Every shop class derives from ShopObject,
 * which owns the object's content and forwards the loop-back member access to it. Member indexes
 * are counted per class: the base's Code takes 0, and each shop subclass numbers its own members
 * from 1. The second package puts the same attributes on Thing-derived classes that hold no
 * content.
 */
using System.Collections;
using Elrevia.Eco.ObjectImplementation;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Eco.UmlRt;

// The example's own model, written as attributed classes: a shop whose customers place orders, each order's lines
// linking it to products (an association class). An object made in an object space keeps its attributes there: its
// properties read and write them through its content. An object read back from a store is made around its content,
// through the content constructor.
[UmlMetaAttribute("ownedElement", typeof(Customer))]
[UmlMetaAttribute("ownedElement", typeof(Order))]
[UmlMetaAttribute("ownedElement", typeof(Product))]
[UmlTaggedValue("RegionDefinitions", "OrderData: Order(Code, Total); CustomerData: Customer(Name, Age, Orders, Orders.OrderData);")]
public class ShopPackage
{
    [UmlElement("Association")]
    [UmlTaggedValue("persistence", "persistent")]
    public class CustomerOrders { }
}

[UmlElement]
[UmlTaggedValue("TableName", "<Prefix>_<Name>")]
public abstract class ShopObject : ILoopBack
{
    protected readonly IContent content;

    /// <summary>
    /// Used for an object newly made in a space: the space's content factory service makes a
    /// content bound to this object, so the typed properties read and write through it.
    /// </summary>
    protected ShopObject(IEcoServiceProvider space) =>
        content = ((IInternalObjectContentFactory)space.GetEcoService(typeof(IInternalObjectContentFactory))).CreateContent(this);

    /// <summary>
    /// Used when a content already exists, as for an object read back from a store; no factory is
    /// asked.
    /// </summary>
    protected ShopObject(IContent content) => this.content = content;

    /// <summary>
    /// Slot 0 belongs to the base class, which is why every shop subclass starts its own members at
    /// index 1.
    /// </summary>
    [UmlElement(Index = 0)]
    public string Code { get => (string)content.get_MemberByIndex(0); set => content.set_MemberByIndex(0, value); }

    /// <summary>
    /// These three members pass straight to the content, so the runtime and the typed properties
    /// see the same slots.
    /// </summary>
    public IObject AsIObject() => content.AsIObject();
    public object get_MemberByIndex(int index) => content.get_MemberByIndex(index);
    public void set_MemberByIndex(int index, object value) => content.set_MemberByIndex(index, value);
}

[UmlElement]
[UmlMetaAttribute("constraint", "name <> ''")]
public class Customer : ShopObject
{
    public Customer(IEcoServiceProvider space) : base(space) { }
    public Customer(IContent content) : base(content) { }

    [UmlElement(Index = 1)]
    [UmlTaggedValue("ColumnName", "CUST_<Name>")]
    public string Name { get => (string)content.get_MemberByIndex(1); set => content.set_MemberByIndex(1, value); }

    /// <summary>
    /// The getter unboxes the stored value to int, so slot 2 must hold an int; the model declares
    /// its initial value as 0.
    /// </summary>
    [UmlElement(Index = 2)]
    [UmlMetaAttribute("initialValue", "0")]
    public int Age { get => (int)content.get_MemberByIndex(2); set => content.set_MemberByIndex(2, value); }

    /// <summary>
    /// Computed in code from Name and Age, not read from the content: Name "Kit" with Age 30 gives
    /// "Kit (30)".
    /// </summary>
    [UmlElement(Index = 3)]
    [UmlTaggedValue("derived", "True")]
    [UmlTaggedValue("ExpressionName", "display<Name>")]
    public string Title => Name + " (" + Age + ")";

    /// <summary>
    /// A plain ArrayList kept on the object itself; the attributes make it end 0 of CustomerOrders,
    /// composite, so in the model a customer owns its orders.
    /// </summary>
    [UmlElement("AssociationEnd", Index = 4)]
    [UmlCollection(typeof(Order))]
    [UmlMetaAttribute("association", typeof(ShopPackage.CustomerOrders), Index = 0)]
    [UmlMetaAttribute("multiplicity", "0..*")]
    [UmlMetaAttribute("aggregation", AggregationKind.Composite)]
    public IList Orders { get; } = new ArrayList();

    /// <summary>
    /// Read from content slot 5, while OrderCount counts the in-memory Orders list instead.
    /// </summary>
    [UmlElement(Index = 5)]
    [UmlTaggedValue("derived", "True")]
    [UmlTaggedValue("DerivationOCL", "orders->size")]
    public int NumberOfOrders => (int)content.get_MemberByIndex(5);

    public int OrderCount() => Orders.Count;
}

[UmlElement]
[UmlTaggedValue("TableName", "<Prefix>_<Name>")]
public class Order : ShopObject
{
    public Order(IEcoServiceProvider space) : base(space) { }
    public Order(IContent content) : base(content) { }

    [UmlElement(Index = 1)]
    public decimal Total { get => (decimal)content.get_MemberByIndex(1); set => content.set_MemberByIndex(1, value); }

    /// <summary>
    /// End 1 of CustomerOrders with multiplicity 1, held in an auto-property rather than in the
    /// content.
    /// </summary>
    [UmlElement("AssociationEnd", Index = 2)]
    [UmlMetaAttribute("association", typeof(ShopPackage.CustomerOrders), Index = 1)]
    [UmlMetaAttribute("multiplicity", "1")]
    public Customer Customer { get; set; }

    /// <summary>
    /// This list and Product.Orders are ends 0 and 1 of the OrderLine association class.
    /// </summary>
    [UmlElement("AssociationEnd", Index = 3)]
    [UmlCollection(typeof(Product))]
    [UmlMetaAttribute("association", typeof(OrderLine), Index = 0)]
    [UmlMetaAttribute("multiplicity", "0..*")]
    public IList Products { get; } = new ArrayList();
}

[UmlElement]
[UmlTaggedValue("TableName", "<Prefix>_<Name>")]
public class Product : ShopObject
{
    public Product(IEcoServiceProvider space) : base(space) { }
    public Product(IContent content) : base(content) { }

    [UmlElement("AssociationEnd", Index = 1)]
    [UmlCollection(typeof(Order))]
    [UmlMetaAttribute("association", typeof(OrderLine), Index = 1)]
    [UmlMetaAttribute("multiplicity", "0..*")]
    public IList Orders { get; } = new ArrayList();
}

// The association class of orders and products: each link of an order to a product is an order line, with its quantity.
[UmlElement("AssociationClass")]
[UmlTaggedValue("TableName", "<Prefix>_<Name>")]
public class OrderLine : ShopObject
{
    public OrderLine(IEcoServiceProvider space) : base(space) { }
    public OrderLine(IContent content) : base(content) { }

    /// <summary>
    /// The quantity belongs to the order-product link itself, in slot 1 after Code.
    /// </summary>
    [UmlElement(Index = 1)]
    public int Quantity { get => (int)content.get_MemberByIndex(1); set => content.set_MemberByIndex(1, value); }
}

// A model with faults: two classes whose names differ only in case, and an association end that leads to no class.
[UmlMetaAttribute("ownedElement", typeof(Shelf))]
[UmlMetaAttribute("ownedElement", typeof(Item))]
[UmlMetaAttribute("ownedElement", typeof(ITEM))]
public class FaultyPackage
{
    [UmlElement("Association")]
    public class ShelfContents { }

    [UmlElement("AssociationEnd")]
    [UmlMetaAttribute("association", typeof(ShelfContents), Index = 1)]
    public class shelf { }
}

[UmlElement]
public class Thing { }

[UmlElement]
public class Shelf : Thing
{
    /// <summary>
    /// End 0 of ShelfContents; the nested shelf type declares end 1.
    /// </summary>
    [UmlElement("AssociationEnd")]
    [UmlMetaAttribute("association", typeof(FaultyPackage.ShelfContents), Index = 0)]
    public object Contents { get; set; }
}

[UmlElement]
public class Item : Thing { }

[UmlElement]
public class ITEM : Thing { }
