/*
 * Drives a scripted design session and prints what each step changes. It registers IDE services,
 * writes ECO options into the current user's registry, builds a project holding two generated
 * files and opens one. It then creates components on a DesignSurface and sets their properties
 * through TypeDescriptor, so the change service and designers react as they would to a property
 * grid. Dialogs that editors and designer forms open modally are answered by User callbacks queued
 * before the step that opens them. After designer buttons, Messages prints and empties the message
 * groups and Tables lists the database's tables.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Elrevia.Data.Provider;
using Elrevia.Eco.Handles;
using Elrevia.Eco.Handles.Design;
using Elrevia.Eco.Persistence;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.ToolsAPI.StandIn;
using Microsoft.Win32;

// The design job: the example plays the IDE (its services, a C# project with the object space's file open, its ECO
// options in the registry, the property grid and the user at the dialogs) around a design surface of .NET's design
// API, on which the object space, a connection, a persistence mapper and two handles are designed.
static partial class Design
{
    /// <summary>
    /// Prints every line of every group, then clears the lines but keeps the groups, so the next
    /// call shows only what was added since; a group with no lines prints nothing.
    /// </summary>
    static void Messages(MessageService messages)
    {
        foreach (MessageGroup group in messages.Groups)
            foreach (string line in group.Lines)
                Console.WriteLine("message view, " + group.Name + ": " + line);
        messages.Groups.ForEach(g => g.Lines.Clear());
    }

    /// <summary>
    /// Returns 0 once every step has run; nothing here catches, so a failing step throws out of
    /// Run.
    /// </summary>
    public static int Run(string file)
    {
        // The database file starts empty on each run, so the tables listed later come from this
        // run's steps on it.
        if (System.IO.File.Exists(file))
            System.IO.File.Delete(file);
        System.IO.File.WriteAllBytes(file, new byte[0]);
        Service ide = new Service();
        // The three services are registered before anything else; later steps use these same
        // instances: the project goes into the module services' group, Messages reads the message
        // groups, and the closing notification at the end goes through the service's event.
        ElreviaIDE.AddService(typeof(IOTAService), ide);
        ModuleServices modules = new ModuleServices();
        ElreviaIDE.AddService(typeof(IOTAModuleServices), modules);
        MessageService messages = new MessageService();
        ElreviaIDE.AddService(typeof(IOTAMessageService), messages);
        // CreateSubKey opens the key or creates it under the service's BaseRegistryKey, so the
        // options persist under HKEY_CURRENT_USER between runs and are overwritten on each one.
        using (RegistryKey options = Registry.CurrentUser.CreateSubKey(ide.BaseRegistryKey + @"\ECO\General"))
        {
            options.SetValue("AutoCompile", "False");
            options.SetValue("AutoHookup", "True");
        }
        Project project = new Project("/tmp/Shop/Shop.bdsproj", OTAIDEPersonalities.sCSharpPersonality);
        modules.Group.Projects.Add(project);
        // Each file gets a compilation unit holding one empty class in the global namespace (the
        // empty namespace name), e.g. ShopEcoSpace.cs holds just class ShopEcoSpace.
        foreach (string type in new[] { "ShopEcoSpace", "Program" })
        {
            CodeNamespace ns = new CodeNamespace("");
            ns.Types.Add(new CodeTypeDeclaration(type));
            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(ns);
            project.AddFile("/tmp/Shop/" + type + ".cs", unit);
        }
        modules.OpenModule("/tmp/Shop/ShopEcoSpace.cs");

        // The surface's parent provider supplies type resolution and the project; services the
        // surface does not provide itself are looked up here.
        ServiceContainer ideServices = new ServiceContainer();
        ideServices.AddService(typeof(ITypeResolutionService), new TypeResolution());
        ideServices.AddService(typeof(IOTAProject), project);
        DesignSurface surface = new DesignSurface(ideServices);
        // Loading with a root type makes a Form the root component, and components created
        // afterwards are sited in its container.
        surface.BeginLoad(typeof(Form));
        IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        IComponentChangeService changes = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
        // Setting a property through a sited component's PropertyDescriptor raises this event, and
        // so do Context's OnComponentChanged calls, so each of those edits prints a line.
        changes.ComponentChanged += (s, e) => Console.WriteLine("designer: " + ((IComponent)e.Component).Site.Name + " changed");

        // The connection string comes from the MSAConnectionString helper with the file as its
        // Database; both its string and its options are copied onto the designed connection.
        ShopEcoSpace ecoSpace = (ShopEcoSpace)host.CreateComponent(typeof(ShopEcoSpace), "shopEcoSpace");
        var cs = new Elrevia.Data.MSAccess.MSAConnectionString();
        cs.PropertyDictionary["Database"] = file;
        RenverelConnection connection = (RenverelConnection)host.CreateComponent(typeof(RenverelConnection), "renverelConnection1");
        connection.ConnectionString = cs.ConnectionString;
        connection.ConnectionOptions = cs.ConnectionOptions;
        PersistenceMapperRenverel mapper = (PersistenceMapperRenverel)host.CreateComponent(typeof(PersistenceMapperRenverel), "persistenceMapperRenverel1");
        // The two verbs are invoked in turn, and after each one the mapper's SqlDatabaseConfig is
        // printed to show the settings it applied; First throws if no verb has that text.
        IDesigner mapperDesigner = host.GetDesigner(mapper);
        Console.WriteLine(mapper.Site.Name + "'s designer " + mapperDesigner.GetType().Name + ", verbs: " + string.Join(", ", mapperDesigner.Verbs.Cast<DesignerVerb>().Select(v => v.Text)));
        foreach (string verb in new[] { "[sInterbase3Setup]", "[sANSI92Setup]" })
        {
            mapperDesigner.Verbs.Cast<DesignerVerb>().First(v => v.Text == verb).Invoke();
            Console.WriteLine("verb " + verb + ": identifiers up to " + mapper.SqlDatabaseConfig.MaxDbIdentifierLength + ", System.Decimal as " +
                mapper.SqlDatabaseConfig.PersistenceMappers.Cast<Elrevia.Eco.Persistence.Configuration.PersistenceMapperDefinition>().First(d => d.Name == "System.Decimal").Mapper.FullName);
        }
        // A second connection is assigned and then destroyed; the printed word shows whether
        // removing a component the mapper refers to clears that reference.
        RenverelConnection other = (RenverelConnection)host.CreateComponent(typeof(RenverelConnection), "renverelConnection2");
        TypeDescriptor.GetProperties(mapper)["Connection"].SetValue(mapper, other);
        host.DestroyComponent(other);
        Console.WriteLine("renverelConnection2 removed: the mapper's connection " + (mapper.Connection == null ? "cleared" : "kept"));
        // The first connection is set back, and the mapper is hooked to the object space through
        // descriptors, so the designer sees both as component changes.
        TypeDescriptor.GetProperties(mapper)["Connection"].SetValue(mapper, connection);
        TypeDescriptor.GetProperties(ecoSpace)["PersistenceMapper"].SetValue(ecoSpace, mapper);

        // The object space's designer puts this form's panel in its tray (Mono's ComponentDocumentDesigner, its base,
        // is not implemented, so the designer is not made: the IDE's part makes the form as the designer does).
        EcoSpaceDesignerForm spaceForm = new EcoSpaceDesignerForm(ecoSpace, null, (ITypeResolutionService)surface.GetService(typeof(ITypeResolutionService)));
        spaceForm.Show();
        Panel panel = spaceForm.MainPanel();
        // Reverse().Take(2) picks the panel's last two buttons, the last one first; after each
        // click the messages it produced are printed and cleared.
        foreach (Button button in panel.Controls.OfType<Button>().Reverse().Take(2))
        {
            Console.WriteLine("object space designer: " + button.Text + " clicked");
            button.PerformClick();
            Messages(messages);
        }
        Console.WriteLine("tables in " + file + ": " + string.Join(", ", Tables(connection)));

        // The model grows: a second object space with a supplier class, on the same mapper, evolves the database in
        // the evolution form, where the user reviews the script and executes it.
        GrownShopEcoSpace grown = (GrownShopEcoSpace)host.CreateComponent(typeof(GrownShopEcoSpace), "grownShopEcoSpace");
        // Both object spaces share one mapper, and with it one connection and one database file.
        TypeDescriptor.GetProperties(grown)["PersistenceMapper"].SetValue(grown, mapper);
        // The callback is queued before the click that opens the evolution form; it prints the
        // non-empty lines of each tab's text box and then presses OK.
        User<DBEvolutionForm>(evolution =>
        {
            foreach (TabPage page in evolution.Controls.OfType<TabControl>().Single().TabPages)
                Console.WriteLine("evolution form, " + page.Name + ": " + string.Join(" / ", page.Controls.OfType<TextBox>().Single().Lines.Where(l => l != "")));
        });
        // The grown space's designer form is built only to reach its first button; FindForm then
        // shows that form before the click.
        Button evolve = new EcoSpaceDesignerForm(grown, null, (ITypeResolutionService)surface.GetService(typeof(ITypeResolutionService))).MainPanel().Controls.OfType<Button>().First();
        evolve.FindForm().Show();
        Console.WriteLine("object space designer: " + evolve.Text + " clicked");
        evolve.PerformClick();
        Messages(messages);
        Console.WriteLine("tables in " + file + ": " + string.Join(", ", Tables(connection)));

        ReferenceHandle root = (ReferenceHandle)host.CreateComponent(typeof(ReferenceHandle), "rhRoot");
        Context typeContext = new Context(root, "EcoSpaceType");
        TypeConverter converter = typeContext.PropertyDescriptor.Converter;
        // The converter's standard values list the object space types offered for EcoSpaceType;
        // ConvertFrom on the name ShopEcoSpace gives the value that is set through the descriptor.
        Console.WriteLine(root.Site.Name + ".EcoSpaceType offered by " + converter.GetType().Name + ": " + string.Join(", ", converter.GetStandardValues(typeContext).Cast<Type>().Select(t => t.FullName)));
        typeContext.PropertyDescriptor.SetValue(root, converter.ConvertFrom(typeContext, null, "ShopEcoSpace"));
        Context nameContext = new Context(root, "StaticValueTypeName");
        // The selector is handled once it is visible: Customer is selected in its list and OK is
        // pressed; Edit's return value is discarded, so the next line prints the property as the
        // editor left it.
        User<TypeNameSelector>(selector =>
        {
            ListBox names = selector.Controls.OfType<ListBox>().Single();
            Console.WriteLine("type name selector offers: " + string.Join(", ", names.Items.Cast<string>()));
            names.SelectedItem = "Customer";
        });
        nameContext.Edit(root.StaticValueTypeName);
        Console.WriteLine(root.Site.Name + ".StaticValueTypeName: " + root.StaticValueTypeName);

        ExpressionHandle orders = (ExpressionHandle)host.CreateComponent(typeof(ExpressionHandle), "ehOrders");
        TypeDescriptor.GetProperties(orders)["RootHandle"].SetValue(orders, root);
        Context expressionContext = new Context(orders, "Expression");
        User<OclEditor>(editor =>
        {
            TextBox expression = editor.Controls.OfType<TextBox>().Single();
            Label type = editor.Controls.OfType<Label>().Single();
            // The first text has no closing parenthesis and the second does, and the label is
            // printed after each, showing the editor's answer to an incomplete and a complete
            // expression.
            expression.Text = "orders->select(code <> 'O1'";
            Console.WriteLine("typed " + expression.Text + ": " + type.Text);
            expression.Text = "orders->select(code <> 'O1')";
            Console.WriteLine("typed " + expression.Text + ": " + type.Text);
        });
        expressionContext.Edit(orders.Expression);
        Console.WriteLine(orders.Site.Name + ".Expression: " + orders.Expression);

        // Destroying the root handle shows whether the expression handle's RootHandle is cleared.
        host.DestroyComponent(root);
        Console.WriteLine("rhRoot removed: ehOrders.RootHandle " + (orders.RootHandle == null ? "cleared" : "kept"));

        // The closing notification for the project file goes through the service's event; the
        // check afterwards shows whether listeners removed the ECO message group.
        ide.Notify(OTAFileNotification.fnFileClosing, project.FileName);
        Console.WriteLine("project closed: ECO message group " + (messages.GetGroup("ECO") == null ? "removed" : "kept"));
        return 0;
    }

    /// <summary>
    /// Opens the connection only for the metadata query and closes it in finally, whether the query
    /// returns or throws; the table names come back sorted.
    /// </summary>
    static string[] Tables(RenverelConnection connection)
    {
        connection.Open();
        try
        {
            System.Data.DataTable tables = connection.GetMetaData().GetTables("", Elrevia.Data.Schema.TableType.Table);
            return tables.Rows.Cast<System.Data.DataRow>().Select(r => (string)r["TableName"]).OrderBy(n => n).ToArray();
        }
        finally
        {
            connection.Close();
        }
    }
}
