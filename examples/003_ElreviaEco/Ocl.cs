/*
 * Evaluates OCL on the shop model and prints each result. After initialization it builds an object
 * space, takes its OCL service and makes two customers and three linked orders. It evaluates a
 * list of expressions with Ann as the context, then reads the derived numberOfOrders before and
 * after a third order. Finally it builds a retrieve condition, asks for expression types, catches
 * the errors of two expressions and runs the model validator before and after adding two
 * constraints.
 */
using System;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

// The jobs of OCL, on the example's model: expressions evaluated on the shop's objects in an object space, an
// OCL-derived attribute kept current, an expression's type, the model validator's OCL checks, and two faulty
// expressions reported with their message and position.
static class Ocl
{
    /// <summary>
    /// Turns a result into text: null gives null, a collection its items in brackets by recursion,
    /// an object its Code, any other value its invariant-culture string. Ann's and Bob's ages come
    /// out as [30, 40].
    /// </summary>
    static string Text(IElement element)
    {
        if (element == null) return "null";
        if (element is IElementCollection list)
        {
            string items = "";
            for (int i = 0; i < list.Count; i++)
                items += (i > 0 ? ", " : "") + Text(list[i]);
            return "[" + items + "]";
        }
        if (element is IObject)
            return TBoldSystemUtils.BoldObjectForIObject((IObject)element).get_BoldMemberByExpressionName("Code").get_AsObject().ToString();
        return Convert.ToString(element.AsObject, System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sets the order's single Customer reference to the customer's locator.
    /// </summary>
    static void Link(Order order, Customer customer) =>
        ((TBoldObjectReference)TBoldSystemUtils.BoldObjectForIObject(order.AsIObject()).get_BoldMemberByExpressionName("Customer")).Locator =
            TBoldSystemUtils.BoldObjectForIObject(customer.AsIObject()).BoldObjectLocator;

    public static int Run()
    {
        // The start-up (Initialize) registers the OCL evaluator's factory; the object space asks it for its evaluator.
        Elrevia.Eco.Initialize.EcoInitialization.Initialize(Elrevia.Eco.Initialize.EcoInitialization.aem.cgs);
        TMoldModel model = Program.Read(typeof(ShopPackage));
        TBoldSystemTypeInfo typeSystem = new TBoldSystemTypeInfo(model);
        TBoldSystem space = new TBoldSystem(null, typeSystem, null, null);
        IOclService ocl = (IOclService)space.GetEcoService(typeof(IOclService));

        Customer ann = new Customer(space) { Code = "C1", Name = "Ann", Age = 30 };
        Customer bob = new Customer(space) { Code = "C2", Name = "Bob", Age = 40 };
        Order first = new Order(space) { Code = "O1", Total = 12.5m };
        Order second = new Order(space) { Code = "O2", Total = 3m };
        // Both orders belong to Ann, which the expressions over orders read.
        Link(first, ann);
        Link(second, ann);
        // Each expression is evaluated with Ann as self, so name is Ann's name and orders her two
        // orders.
        foreach (string expression in new[] {
            "name", "self.name.toUpper + '!'", "orders->size", "Customer.allInstances.age->sum", "Customer.allInstances->size",
            "Customer.allInstances->select(c | c.age > 35).name", "Customer.allInstances->collect(name.length)",
            "if age < 35 then 'young' else 'old' endif", "age * 2 + 1", "name.subString(1, 2).concat('-') = 'An-'",
            "Order.allInstances->select(code <> 'O1')->first.code", "Sequence{1..4}->sum", "orders->isEmpty", "#2024-05-01 < #2024-06-01",
            "orders.total->sum", "orders->select(o | o.total > 10).code", "Set{1,2,2,3}->size", "Set{1,2}->union(Set{2,3})->size" })
            Console.WriteLine("evaluate: " + expression + " = " + Text(ocl.EvaluateAndSubscribe(ann.AsIObject(), expression, null, null)));

        // The member is fetched once; reading it again after O3 is linked shows the derived value
        // follows the new link.
        TBoldMember orderCount = TBoldSystemUtils.BoldObjectForIObject(ann.AsIObject()).get_BoldMemberByExpressionName("numberOfOrders");
        Console.WriteLine("derived by OCL: Ann's numberOfOrders = " + orderCount.get_AsObject());
        Link(new Order(space) { Code = "O3", Total = 7m }, ann);
        Console.WriteLine("kept current: after a third order, numberOfOrders = " + orderCount.get_AsObject());

        // The cast to TBoldOclCondition gives access to the parsed root node and class index,
        // printed next to the expression text.
        var condition = (Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOclCondition)ocl.CreateRetrieveCondition(null, null, "Customer.allInstances->select(age > 35)");
        Console.WriteLine("retrieve condition: " + condition.OclExpr + ", root " + condition.RootNode.GetType().Name + " " + ((Elrevia.Eco.Internal.BoldOclLightWeightNodes.TBoldOLWOperation)condition.RootNode).OperationName + ", class index " + condition.TopSortedIndex);
        IClass customer = typeSystem.get_ClassTypeInfoByExpressionName("Customer");
        // Types are worked out in the context of the Customer class, without an object; the result
        // is cast to IModelElement to print its name.
        foreach (string expression in new[] { "orders", "Customer.allInstances.age->sum", "name.length > 2" })
            Console.WriteLine("type: " + expression + " : " + ((IModelElement)((IOclTypeService)ocl).ExpressionType(expression, customer, true)).Name);

        foreach (string expression in new[] { "name = 'Ann' and", "orders->select(o | o.price > 1)" })
        {
            try
            {
                // An expression that throws EcoOclErrorException prints its message and position;
                // one that evaluates prints nothing.
                ocl.EvaluateAndSubscribe(ann.AsIObject(), expression, null, null);
            }
            catch (Elrevia.Eco.Exceptions.EcoOclErrorException error)
            {
                Console.WriteLine("error: " + expression + ": " + error.Message + " at position " + error.Position);
            }
        }

        // The model validator's OCL checks: the model's constraints and derivation expressions are analysed; then a
        // constraint that compares a number with a string, and one naming no member, are added to Customer.
        var checker = new Elrevia.Eco.ModelValidatorOcl.OCLValidityChecker(model, null);
        checker.ValidateModel(typeSystem, ocl);
        Console.WriteLine("validator: " + checker.Violations.Count + " OCL errors");
        TMoldClass customerClass = model.Classes.get_ItemsByName("Customer");
        customerClass.Constraints.Add("age > 'many'");
        customerClass.Constraints.Add("nickname <> ''");
        // The same checker runs again after the two constraints are added, and its violations are
        // listed before the count.
        checker.ValidateModel(typeSystem, ocl);
        foreach (string violation in checker.Violations)
            Console.WriteLine("validator: " + violation);
        Console.WriteLine("validator: " + checker.Violations.Count + " OCL errors");
        return 0;
    }
}
