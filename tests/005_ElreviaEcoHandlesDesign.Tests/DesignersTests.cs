/*
 * Tests of the design-time side. The constructor registers IDE services, writes an option turning
 * AutoCompile off, and builds a C# project with one file per space or class name. It then opens a
 * design surface on a Form, whose host creates every component used. Tests create mappers,
 * connections, spaces and handles through that host, invoke designer verbs, click designer form
 * buttons, and answer dialogs through User. They check the results in the ECO message group, in
 * the tables of a database file or on the components' properties. Removing components through the
 * host shows their links being cleared.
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
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;
using Elrevia.Studio.ToolsAPI;
using Elrevia.Studio.ToolsAPI.StandIn;
using Microsoft.Win32;
using Xunit;
using static Design;

[EcoSpace("Shop")]
[EcoSpacePackage(typeof(ShopPackage))]
public class DesignedShopSpace : DefaultEcoSpace
{
    static ITypeSystemService service;
    /// <summary>
    /// Built on the first call from this class's attributes and then returned from the static
    /// field; the designers find spaces by this method, which PlainSpace lacks.
    /// </summary>
    public static ITypeSystemService GetTypeSystemService() => service ?? (service = MakeTypeService(typeof(DesignedShopSpace)));
}

/// <summary>
/// Rack becomes a class only in GrownShopSpace, so evolving a database built for DesignedShopSpace
/// adds a Rack table.
/// </summary>
[UmlMetaAttribute("ownedElement", typeof(Rack))]
public class RackPackage { }

[UmlElement]
public class Rack : ShopObject
{
    public Rack(Elrevia.Eco.ObjectRepresentation.IEcoServiceProvider space) : base(space) { }
}

[EcoSpacePackage(typeof(ShopPackage))]
[EcoSpacePackage(typeof(RackPackage))]
public class GrownShopSpace : DefaultEcoSpace { }

// A space type without the GetTypeSystemService method the designers look for.
public class PlainSpace : DefaultEcoSpace { }

namespace Elrevia.Eco.Handles.Design.Tests
{
    // The IDE's part: its services, a C# project whose files declare the space classes, and a design surface whose
    // type resolution finds this assembly's types; the property grid's context; the user at the dialogs (Service,
    // TypeResolution, Context and User are the 004 example's, in its Ide.cs).
    public class DesignersTests
    {
        /// <summary>
        /// The registry key lies under the current user; the constructor writes the ECO general
        /// options below it.
        /// </summary>
        readonly Service ide = new Service { BaseRegistryKey = @"Software\Elrevia\BDS\Tests" };
        readonly ModuleServices modules = new ModuleServices();
        readonly MessageService messages = new MessageService();
        /// <summary>
        /// A GUID in the file name gives each test instance its own project.
        /// </summary>
        readonly Project project = new Project("/nowhere/Shop" + Guid.NewGuid().ToString("N") + ".bdsproj", OTAIDEPersonalities.sCSharpPersonality);
        readonly IDesignerHost host;

        public DesignersTests()
        {
            ElreviaIDE.AddService(typeof(IOTAService), ide);
            ElreviaIDE.AddService(typeof(IOTAModuleServices), modules);
            ElreviaIDE.AddService(typeof(IOTAMessageService), messages);
            using (RegistryKey options = Registry.CurrentUser.CreateSubKey(ide.BaseRegistryKey + @"\ECO\General"))
                options.SetValue("AutoCompile", "False");
            modules.Group.Projects.Add(project);
            // Each name gets a compile unit with an empty class in the global namespace, so the
            // project declares these classes for the designers' type lookups.
            foreach (string type in new[] { "DesignedShopSpace", "PlainSpace", "Customer" })
            {
                CodeNamespace ns = new CodeNamespace("");
                ns.Types.Add(new CodeTypeDeclaration(type));
                CodeCompileUnit unit = new CodeCompileUnit();
                unit.Namespaces.Add(ns);
                project.AddFile("/nowhere/" + type + ".cs", unit);
            }
            modules.OpenModule("/nowhere/DesignedShopSpace.cs");
            ServiceContainer services = new ServiceContainer();
            services.AddService(typeof(ITypeResolutionService), new TypeResolution());
            services.AddService(typeof(IOTAProject), project);
            DesignSurface surface = new DesignSurface(services);
            // Loading with Form as root gives the host a root component, which CreateComponent
            // needs.
            surface.BeginLoad(typeof(Form));
            host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        }

        /// <summary>
        /// No ECO group yet gives an empty array, so tests can check messages before anything is
        /// posted.
        /// </summary>
        string[] Messages() => messages.GetGroup("ECO") == null ? new string[0] : ((MessageGroup)messages.GetGroup("ECO")).Lines.ToArray();

        static RenverelConnection Connection(RenverelConnection connection, string file)
        {
            var cs = new Elrevia.Data.MSAccess.MSAConnectionString();
            cs.PropertyDictionary["Database"] = file;
            connection.ConnectionString = cs.ConnectionString;
            connection.ConnectionOptions = cs.ConnectionOptions;
            return connection;
        }

        static string[] Tables(string file)
        {
            RenverelConnection check = Connection(new RenverelConnection(), file);
            check.Open();
            try
            {
                // Opens a separate connection to list table names; the finally block closes it
                // even when the metadata call fails.
                return check.GetMetaData().GetTables("", Elrevia.Data.Schema.TableType.Table).Rows.Cast<System.Data.DataRow>().Select(r => (string)r["TableName"]).ToArray();
            }
            finally
            {
                check.Close();
            }
        }

        [Fact]
        public void PersistenceMapperDesignersSetTheEngineAndLetGoOfARemovedConnection()
        {
            PersistenceMapperRenverel mapper = (PersistenceMapperRenverel)host.CreateComponent(typeof(PersistenceMapperRenverel), "mapper");
            IDesigner designer = host.GetDesigner(mapper);
            Assert.IsType<Elrevia.Eco.Persistence.Design.RenverelPersistenceHandleDesigner>(designer);
            // Nine verbs are offered. Running the Oracle setup and then the Interbase 3 setup
            // leaves the later engine's values, 31 and its drop column template.
            Assert.Equal(9, designer.Verbs.Count);
            designer.Verbs.Cast<DesignerVerb>().First(v => v.Text == "[sOracleSetup]").Invoke();
            Assert.Equal(30, mapper.SqlDatabaseConfig.MaxDbIdentifierLength);
            designer.Verbs.Cast<DesignerVerb>().First(v => v.Text == "[sInterbase3Setup]").Invoke();
            Assert.Equal(31, mapper.SqlDatabaseConfig.MaxDbIdentifierLength);
            Assert.Equal("ALTER TABLE <TableName> DROP <ColumnName>", mapper.SqlDatabaseConfig.DropColumnTemplate);

            RenverelConnection kept = (RenverelConnection)host.CreateComponent(typeof(RenverelConnection), "kept");
            RenverelConnection used = (RenverelConnection)host.CreateComponent(typeof(RenverelConnection), "used");
            mapper.Connection = used;
            // Destroying a connection the mapper does not use leaves its Connection alone;
            // destroying the one it uses sets it to null.
            host.DestroyComponent(kept);
            Assert.Same(used, mapper.Connection);
            host.DestroyComponent(used);
            Assert.Null(mapper.Connection);

            PersistenceMapperSqlServer sqlServer = (PersistenceMapperSqlServer)host.CreateComponent(typeof(PersistenceMapperSqlServer), "sqlServer");
            // The SQL Server mapper's designer offers only its two setup verbs, in this order.
            Assert.Equal(new[] { "[sSqlServerSetup]", "[sSqlServerMBCSSetup]" }, host.GetDesigner(sqlServer).Verbs.Cast<DesignerVerb>().Select(v => v.Text));
        }

        [Fact]
        public void EcoSpaceDesignerFormValidatesTheModelCreatesTheSchemaAndEvolvesIt()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
            System.IO.File.WriteAllBytes(file, new byte[0]);
            DesignedShopSpace space = (DesignedShopSpace)host.CreateComponent(typeof(DesignedShopSpace), "space");
            Form form = new EcoSpaceDesignerForm(space, null, new TypeResolution());
            form.Show();
            // After reversing the panel's buttons, [0] validates the model and [1] creates the
            // schema, as the messages asserted after each click show.
            Button[] buttons = ((EcoSpaceDesignerForm)form).MainPanel().Controls.OfType<Button>().Reverse().ToArray();
            buttons[1].PerformClick();
            Assert.Equal(new[] { "sNoDatabasePersistenceMapper" }, Messages());

            PersistenceMapperRenverel mapper = (PersistenceMapperRenverel)host.CreateComponent(typeof(PersistenceMapperRenverel), "mapper");
            host.GetDesigner(mapper).Verbs.Cast<DesignerVerb>().First(v => v.Text == "[sANSI92Setup]").Invoke();
            mapper.Connection = Connection((RenverelConnection)host.CreateComponent(typeof(RenverelConnection), "connection"), file);
            space.PersistenceMapper = mapper;
            buttons[0].PerformClick();
            // The project's files changed since it was built: the IDE's options say not to build it, so building is recommended.
            Assert.Equal(new[] { "sNoDatabasePersistenceMapper", "sAutoCompileRecommended", "sModelValid" }, Messages());
            buttons[1].PerformClick();
            Assert.Equal("sSchemaCreated", Messages().Last());
            Assert.Contains("ECO_Order", Tables(file));

            // The model grows: the evolution form shows the script, the user executes it.
            GrownShopSpace grown = (GrownShopSpace)host.CreateComponent(typeof(GrownShopSpace), "grown");
            grown.PersistenceMapper = mapper;
            Form grownForm = new EcoSpaceDesignerForm(grown, null, new TypeResolution());
            grownForm.Show();
            // In the panel's own order the first button evolves the database and the last
            // validates the model.
            Button evolve = ((EcoSpaceDesignerForm)grownForm).MainPanel().Controls.OfType<Button>().First();
            string[] script = null;
            // Registers what the user does when the evolution dialog shows: it reads the SQL
            // script tab's text, split into lines, before the click below opens the dialog.
            User<DBEvolutionForm>(form => script = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().First(p => p.Name == "tabPageSQLScript").Controls[0].Text.Split('\n'));
            evolve.PerformClick();
            Assert.StartsWith("CREATE TABLE Rack", script[0]);
            Assert.Equal("[sDatabaseUpgradeSuccessful]", Messages().Last());
            Assert.Contains("Rack", Tables(file));
            // A second evolution finds the database already matching the model and reports that no
            // update is needed.
            evolve.PerformClick();
            Assert.Equal("[sNoUpdateNeeded]", Messages().Last());

            // A space type without GetTypeSystemService is reported, not validated.
            Form plain = new EcoSpaceDesignerForm((PlainSpace)host.CreateComponent(typeof(PlainSpace), "plain"), null, new TypeResolution());
            plain.Show();
            ((EcoSpaceDesignerForm)plain).MainPanel().Controls.OfType<Button>().Last().PerformClick();
            Assert.Equal("sCannotFindMethod", Messages().Last());

            // Closing the project takes the object framework's messages away.
            ide.Notify(OTAFileNotification.fnFileOpened, project.FileName);
            Assert.Empty(Messages());
            Assert.NotNull(messages.GetGroup("ECO"));
            ide.Notify(OTAFileNotification.fnFileClosing, project.FileName);
            Assert.Null(messages.GetGroup("ECO"));
        }

        [Fact]
        public void HandlesAreTypedThroughTheirConvertersAndEditors()
        {
            ReferenceHandle root = (ReferenceHandle)host.CreateComponent(typeof(ReferenceHandle), "root");
            Context spaceType = new Context(root, "EcoSpaceType");
            TypeConverter converter = spaceType.PropertyDescriptor.Converter;
            // Only DesignedShopSpace is offered: PlainSpace lacks GetTypeSystemService, Customer
            // is no space, and GrownShopSpace has no project file.
            Assert.Equal(new[] { typeof(DesignedShopSpace) }, converter.GetStandardValues(spaceType).Cast<Type>());
            // An empty string converts to null, so the space type can be cleared from the grid.
            Assert.Null(converter.ConvertFrom(spaceType, null, ""));
            root.EcoSpaceType = (Type)converter.ConvertFrom(spaceType, null, "DesignedShopSpace");
            Assert.Equal("DesignedShopSpace", converter.ConvertTo(spaceType, null, root.EcoSpaceType, typeof(string)));

            Context typeName = new Context(root, "StaticValueTypeName");
            string[] offered = null;
            // With ok set to false the user picks "Order" but cancels, so the property stays
            // empty; the offered list holds model classes and system types.
            User<TypeNameSelector>(selector => { ListBox names = selector.Controls.OfType<ListBox>().Single(); offered = names.Items.Cast<string>().ToArray(); names.SelectedItem = "Order"; }, ok: false);
            typeName.Edit("");
            Assert.Equal("", root.StaticValueTypeName);
            Assert.Contains("Customer", offered);
            Assert.Contains("System.Int32", offered);
            User<TypeNameSelector>(selector => selector.Controls.OfType<ListBox>().Single().SelectedItem = "Customer");
            typeName.Edit("");
            Assert.Equal("Customer", root.StaticValueTypeName);
            // Only the accepted edit counts as a change, so the context saw one.
            Assert.Equal(1, typeName.Changed);

            ExpressionHandle names = (ExpressionHandle)host.CreateComponent(typeof(ExpressionHandle), "names");
            names.RootHandle = root;
            Context expression = new Context(names, "Expression");
            string shown = null;
            // The editor's label shows the typed result: "String" for orders.code, and it names
            // the unknown member for orders.nothing.
            User<OclEditor>(editor => { editor.Controls.OfType<TextBox>().Single().Text = "orders.code"; shown = editor.Controls.OfType<Label>().Single().Text; });
            expression.Edit("");
            Assert.Equal("orders.code", names.Expression);
            Assert.Contains("String", shown);
            User<OclEditor>(editor => { editor.Controls.OfType<TextBox>().Single().Text = "orders.nothing"; shown = editor.Controls.OfType<Label>().Single().Text; });
            expression.Edit("");
            Assert.Contains("nothing", shown);
            // The handle's own variables type its expression.
            names.Variables = new OclVariables();
            names.Variables.OclVariableCollection.Add(new OclVariable("maxTotal", new VariableHandle { EcoSpaceType = typeof(DesignedShopSpace), StaticValueTypeName = "System.Decimal" }));
            User<OclEditor>(editor => { editor.Controls.OfType<TextBox>().Single().Text = "orders->select(total < maxTotal)"; shown = editor.Controls.OfType<Label>().Single().Text; });
            expression.Edit("");
            // maxTotal is typed Decimal by its variable handle, so the select checks and types as
            // a collection of orders.
            Assert.Equal("Collection(Order)", shown);
            // A type name editor on anything but a root handle is refused.
            Assert.ThrowsAny<Exception>(() => new TypeNameSelectorWakeup().EditValue(expression, expression, ""));

            // Removing the handles a handle stands on clears the links.
            OclVariables variables = (OclVariables)host.CreateComponent(typeof(OclVariables), "variables");
            names.Variables = variables;
            // Destroying the variables component clears the handle's Variables; destroying the
            // root handle clears its RootHandle.
            host.DestroyComponent(variables);
            Assert.Null(names.Variables);
            host.DestroyComponent(root);
            Assert.Null(names.RootHandle);
        }
    }
}
