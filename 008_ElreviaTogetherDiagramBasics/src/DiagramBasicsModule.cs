/*
 * Sets up a module that plugs basic diagram support into the host's module manager. It does all of
 * its work in the constructor, by building extension providers and filling them with
 * registrations. The boolean constructor chooses between two paths. In setup mode it registers
 * only an action provider and stops. The normal path, which the parameterless constructor also
 * takes, registers a resource provider, a diagram provider and an action provider, in that order.
 * The private helpers registerMetaclassNames and registerResources, and the two helpers that
 * registerResources calls, all write into the one resource provider that the constructor creates
 * and passes down. The class declares no fields; every registration goes through methods reached
 * through BaseModule or through the diagram provider's own add methods.
 */
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.Update;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.Core;
using Elrevia.Together.CoreResources;
using System.Reflection;

namespace Elrevia.Together.DiagramBasics
{
    /// <summary>
    /// Passes the string "Module.Diagram.Basics" to BaseModule and does all of its registration
    /// during construction, so a caller gets the full set of registrations as soon as the
    /// constructor returns.
    /// </summary>
    public class DiagramBasicsModule : BaseModule
    {
        #region Constructors

        /// <summary>
        /// Runs one of two registration sequences depending on blnSetupMode. Both paths create a
        /// fresh ActionExtensionProvider and feed it the same three BaseActions calls, so actions
        /// are registered the same way in either mode. Only the normal path adds resources, icons
        /// and diagram facilities. Example: new DiagramBasicsModule(true) registers one provider,
        /// under "Module.ExtType.Action", and returns; new DiagramBasicsModule(false) registers
        /// three providers, under the Resource, Diagram and Action type keys.
        /// </summary>
        public DiagramBasicsModule(bool blnSetupMode) : base("Module.Diagram.Basics")
        {
            // Setup mode registers only actions. Nothing resource- or diagram-related is created
            // on this path, so code that needs this module's icons, strings, viewmaps or editors
            // must construct it with false or with no argument.
            if (blnSetupMode)
            {
                // Action Extension Provider
                ActionExtensionProvider _objSetupActionExtensionProvider = new ActionExtensionProvider();
                // Registered under the action extension type key before the three BaseActions
                // calls fill it. Groups go in first, then actions, then action information. The
                // normal path repeats this exact sequence with its own provider at the end of the
                // constructor.
                registerExtensionProvider("Module.ExtType.Action", _objSetupActionExtensionProvider);
                // register action group
                BaseActions.RegisterActionGroups(_objSetupActionExtensionProvider);
                // register action
                BaseActions.RegisterActions(_objSetupActionExtensionProvider);
                // register action information
                BaseActions.RegisterActionInfos(_objSetupActionExtensionProvider);
                // Returning early keeps setup mode from reaching the resource and diagram
                // registrations below.
                return;
            }
            // Resource Extension Provider
            ResourceExtensionProvider _objResourceExtensionProvider = new ResourceExtensionProvider();
            // The normal path starts with the resource provider. It is registered first and then
            // filled by registerMetaclassNames, registerResources and the icon calls, all of which
            // receive this same provider instance as an argument.
            registerExtensionProvider("Module.ExtType.Resource", _objResourceExtensionProvider);
            // metaclass display names
            registerMetaclassNames(_objResourceExtensionProvider);
            // resource strings
            this.registerResources(_objResourceExtensionProvider);

            // icons
            registerResource("Note", BitmapType.Size32Bit, "note32", _objResourceExtensionProvider);  //$NON-NLS-1$
            // Note gets three bitmaps, one per BitmapType: Size32Bit, Size16Bit and
            // Size16BitTrans. Each size is paired with a different resource name, so the three
            // calls for one component never share a name.
            registerResource("Note", BitmapType.Size16Bit, "tb_note16", _objResourceExtensionProvider);  //$NON-NLS-1$
            // This is the transparent 16-bit variant. Only Note and Object get one in this module.
            registerResource("Note", BitmapType.Size16BitTrans, "tran_note16", _objResourceExtensionProvider);  //$NON-NLS-1$
            // Object repeats the three-size pattern used for Note, with its own resource names.
            registerResource("Object", BitmapType.Size32Bit, "object32", _objResourceExtensionProvider);  //$NON-NLS-1$
            registerResource("Object", BitmapType.Size16Bit, "tb_object16", _objResourceExtensionProvider);  //$NON-NLS-1$
            registerResource("Object", BitmapType.Size16BitTrans, "tran_object16", _objResourceExtensionProvider);  //$NON-NLS-1$
            // The five link kinds from here on each get only the Size16Bit form. No 32-bit or
            // transparent image is registered for any link in this module.
            registerResource("Aggregates Link", BitmapType.Size16Bit, "tb_aggregates_link16", _objResourceExtensionProvider);  //$NON-NLS-1$
            // Association Link has an icon and link strings here but no viewmap; the diagram
            // provider below registers viewmaps for only four component names.
            registerResource("Association Link", BitmapType.Size16Bit, "tb_association_link16", _objResourceExtensionProvider);  //$NON-NLS-1$
            registerResource("Dependency Link", BitmapType.Size16Bit, "tb_dependency_link16", _objResourceExtensionProvider);  //$NON-NLS-1$
            registerResource("Generalization Link", BitmapType.Size16Bit, "tb_generalization_link16", _objResourceExtensionProvider);  //$NON-NLS-1$
            // Of the five links with icons, only Note Link and Dependency Link also receive a
            // viewmap below.
            registerResource("Note Link", BitmapType.Size16Bit, "tb_note_link16", _objResourceExtensionProvider);  //$NON-NLS-1$

            // Diagram Extension Provider
            DiagramExtensionProvider _objDiagramExtensionProvider = new DiagramExtensionProvider();
            // The diagram provider carries the drawing side. Viewmaps are keyed by a
            // DiagramFacilityDescription built from a component name. Inplace editors are keyed by
            // a plain string. The tool factory, the config loader and the three updater factories
            // are keyed by a description built with no arguments.
            registerExtensionProvider("Module.ExtType.Diagram", _objDiagramExtensionProvider);
            // register viewmap
            _objDiagramExtensionProvider.addViewmap(new DiagramFacilityDescription("Note"), new NoteViewmap());
            // Viewmap names match the component names used for icons and string resources; for
            // example, "Note" is used here, in registerResource and in registerStringResource
            // alike.
            _objDiagramExtensionProvider.addViewmap(new DiagramFacilityDescription("Note Link"), new NoteLinkViewmap());
            // Object gets a viewmap, three icon sizes, display strings and a Metaclass key, the
            // same full set that Note receives.
            _objDiagramExtensionProvider.addViewmap(new DiagramFacilityDescription("Object"), new ObjectViewmap());
            // Dependency Link is the only link kind besides Note Link that gets a viewmap. The
            // other link kinds named in registerResources receive strings and, in some cases,
            // icons, but no viewmap from this module.
            _objDiagramExtensionProvider.addViewmap(new DiagramFacilityDescription("Dependency Link"), new DependencyLinkViewmap());
            // Register inplace editor
            _objDiagramExtensionProvider.addInplaceEditor("TextField", new TextFieldInplaceEditor());
            // The two inplace editors are keyed by the strings "TextField" and "TextArea" rather
            // than by a DiagramFacilityDescription like the other diagram registrations.
            _objDiagramExtensionProvider.addInplaceEditor("TextArea", new TextAreaInplaceEditor());
            // register tools
            _objDiagramExtensionProvider.addToolFactory(new DiagramFacilityDescription(), new BaseToolFactory());
            // register diagram loader
            _objDiagramExtensionProvider.addConfigLoader(new DiagramFacilityDescription(), new BaseConfigLoader());
            // register node updater
            _objDiagramExtensionProvider.addNodeUpdater(new DiagramFacilityDescription(), new NodeUpdaterFactory());
            // register link updater
            _objDiagramExtensionProvider.addLinkUpdater(new DiagramFacilityDescription(), new LinkUpdaterFactory());
            // register diagram updater
            _objDiagramExtensionProvider.addDiagramUpdater(new DiagramFacilityDescription(), new DiagramUpdaterFactory());

            // Action Extension Provider
            ActionExtensionProvider _objActionExtensionProvider = new ActionExtensionProvider();
            // The normal path ends with its own action provider. It is a separate instance from
            // the setup-mode one, registered under the same key and filled by the same three calls
            // in the same order.
            registerExtensionProvider("Module.ExtType.Action", _objActionExtensionProvider);
            // register action group
            BaseActions.RegisterActionGroups(_objActionExtensionProvider);
            // register action
            BaseActions.RegisterActions(_objActionExtensionProvider);
            // register action information
            BaseActions.RegisterActionInfos(_objActionExtensionProvider);
        }

        /// <summary>
        /// Chains to the boolean constructor with false, so this constructor always takes the full
        /// registration path.
        /// </summary>
        public DiagramBasicsModule() : this(false)
        {
        }

        #endregion

        #region Support methods

        /// <summary>
        /// Registers the property strings shared by all link kinds.
        /// </summary>
        /// <param name="component">The link kind.</param>
        /// <param name="resourceExtensionProvider">The resource extension provider.</param>
        /// <param name="assembly">The assembly holding the strings.</param>
        private void registerLinkStrings(string component, ResourceExtensionProvider resourceExtensionProvider, Assembly assembly)
        {
            // Every call in this helper passes the same component, provider and assembly and
            // differs only in the key and the last string. There are 23 keys in all, each under
            // the PropertyPacker.Link prefix. Example: registerLinkStrings("Transition", ...)
            // gives "Transition" the same 23 keys as "Association Link".
            registerStringResource(component, "PropertyPacker.Link.Name.Name", resourceExtensionProvider, assembly, "$name");
            // The last strings mix three forms: some begin with "$", some with "@", and some have
            // no prefix, such as "Client" here. Each is passed exactly as written.
            registerStringResource(component, "PropertyPacker.Link.Client.Name", resourceExtensionProvider, assembly, "Client");
            registerStringResource(component, "PropertyPacker.Link.Supplier.Name", resourceExtensionProvider, assembly, "Supplier");
            // "@label" is also passed for the Message Link label key in registerResources, so both
            // link paths share this string.
            registerStringResource(component, "PropertyPacker.Link.Label.Name", resourceExtensionProvider, assembly, "@label");
            registerStringResource(component, "PropertyPacker.Link.Associated.Name", resourceExtensionProvider, assembly, "@associationAsClass");
            registerStringResource(component, "PropertyPacker.Link.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource(component, "PropertyPacker.Link.CRole.Name", resourceExtensionProvider, assembly, "@clientRole");
            registerStringResource(component, "PropertyPacker.Link.CCardinality.Name", resourceExtensionProvider, assembly, "@clientCardinality");
            registerStringResource(component, "PropertyPacker.Link.CQualifier.Name", resourceExtensionProvider, assembly, "@clientQualifier");
            registerStringResource(component, "PropertyPacker.Link.SRole.Name", resourceExtensionProvider, assembly, "@supplierRole");
            registerStringResource(component, "PropertyPacker.Link.SCardinality.Name", resourceExtensionProvider, assembly, "@supplierCardinality");
            registerStringResource(component, "PropertyPacker.Link.SQualifier.Name", resourceExtensionProvider, assembly, "@supplierQualifier");
            // The Type key for links is paired with "@link". The Type keys for Diagram, Component
            // and Node are paired with "$type" instead.
            registerStringResource(component, "PropertyPacker.Link.Type.Name", resourceExtensionProvider, assembly, "@link");
            registerStringResource(component, "PropertyPacker.Link.Directed.Name", resourceExtensionProvider, assembly, "@directed");
            // From here on the keys cover the condition, event name and arguments, guard, action
            // expression, send clause, send and receive times, and constraint. They are registered
            // for every link kind passed to this helper, not only for Transition.
            registerStringResource(component, "PropertyPacker.Link.Condition.Name", resourceExtensionProvider, assembly, "$condition");
            // "$event_arguments", "$guard_condition", "$action_expression" and "$send_clause" also
            // appear in the Internal Transition block of registerResources.
            registerStringResource(component, "PropertyPacker.Link.EName.Name", resourceExtensionProvider, assembly, "$event_name");
            registerStringResource(component, "PropertyPacker.Link.EArg.Name", resourceExtensionProvider, assembly, "$event_arguments");
            registerStringResource(component, "PropertyPacker.Link.Guard.Name", resourceExtensionProvider, assembly, "$guard_condition");
            registerStringResource(component, "PropertyPacker.Link.AExpression.Name", resourceExtensionProvider, assembly, "$action_expression");
            registerStringResource(component, "PropertyPacker.Link.SendClause.Name", resourceExtensionProvider, assembly, "$send_clause");
            registerStringResource(component, "PropertyPacker.Link.SendTime.Name", resourceExtensionProvider, assembly, "$send_time");
            registerStringResource(component, "PropertyPacker.Link.ReceiveTime.Name", resourceExtensionProvider, assembly, "$receive_time");
            registerStringResource(component, "PropertyPacker.Link.Constraint.Name", resourceExtensionProvider, assembly, "$constraint");
        }

        /// <summary>
        /// Registers the property strings shared by all diagram kinds.
        /// </summary>
        /// <param name="component">The diagram kind.</param>
        /// <param name="resourceExtensionProvider">The resource extension provider.</param>
        /// <param name="assembly">The assembly holding the strings.</param>
        private void registerDiagramStrings(string component, ResourceExtensionProvider resourceExtensionProvider, Assembly assembly)
        {
            // Seven keys under the PropertyPacker.Diagram prefix. They are applied identically to
            // each of the eight diagram kinds listed at the end of registerResources.
            registerStringResource(component, "PropertyPacker.Diagram.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource(component, "PropertyPacker.Diagram.Type.Name", resourceExtensionProvider, assembly, "$type");
            registerStringResource(component, "PropertyPacker.Diagram.Name.Name", resourceExtensionProvider, assembly, "$name");
            // The Package key is paired with "Package", the same last string that the Package
            // component's Namespace key uses in registerResources.
            registerStringResource(component, "PropertyPacker.Diagram.Package.Name", resourceExtensionProvider, assembly, "Package");
            registerStringResource(component, "PropertyPacker.Diagram.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource(component, "PropertyPacker.Diagram.Stereotype2.Name", resourceExtensionProvider, assembly, "Stereotype2");
            // "$target_class" appears only in this helper, so every diagram kind gets it and no
            // other component does.
            registerStringResource(component, "PropertyPacker.Diagram.Target.Name", resourceExtensionProvider, assembly, "$target_class");
        }

        /// <summary>
        /// Registers the string resources.
        /// </summary>
        /// <param name="resourceExtensionProvider">The resource extension provider.</param>
        private void registerResources(ResourceExtensionProvider resourceExtensionProvider)
        {
            // The assembly is looked up once and shared by every call in this method and in the
            // two helpers it calls. All these strings are tied to the assembly that defines
            // AssemblyDetector, and moving that type to another assembly would change the assembly
            // passed to every one of these calls.
            Assembly assembly = typeof(AssemblyDetector).Assembly;

            // Each block below follows one pattern: the component name first, then a key of the
            // form PropertyPacker.<kind>.<property>.Name, then the shared provider and assembly,
            // then a last string. The Class block has 16 keys.
            registerStringResource("Class", "PropertyPacker.Class.Name.Name", resourceExtensionProvider, assembly, "$name");
            // "foreground_color" and "background_color" are repeated for most node kinds below.
            // Attribute, Operation, Property, Project, Extension Point, Internal Transition and
            // Deferred Event have no color keys.
            registerStringResource("Class", "PropertyPacker.Class.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Class", "PropertyPacker.Class.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Class", "PropertyPacker.Class.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Class", "PropertyPacker.Class.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Class", "PropertyPacker.Class.File.Name", resourceExtensionProvider, assembly, "$file");
            registerStringResource("Class", "PropertyPacker.Class.Namespace.Name", resourceExtensionProvider, assembly, "Namespace");
            registerStringResource("Class", "PropertyPacker.Class.Abstract.Name", resourceExtensionProvider, assembly, "$abstract");
            registerStringResource("Class", "PropertyPacker.Class.Sealed.Name", resourceExtensionProvider, assembly, "Sealed");
            // "ExtendsText" is also used by Interface. "ImplementsText" on the next line is used
            // only by Class.
            registerStringResource("Class", "PropertyPacker.Class.Extends.Name", resourceExtensionProvider, assembly, "ExtendsText");
            registerStringResource("Class", "PropertyPacker.Class.Implements.Name", resourceExtensionProvider, assembly, "ImplementsText");
            registerStringResource("Class", "PropertyPacker.Class.Visibility.Name", resourceExtensionProvider, assembly, "Visibility");
            registerStringResource("Class", "PropertyPacker.Class.Persistent.Name", resourceExtensionProvider, assembly, "$persistence");
            registerStringResource("Class", "PropertyPacker.Class.Author.Name", resourceExtensionProvider, assembly, "@author");
            registerStringResource("Class", "PropertyPacker.Class.Version.Name", resourceExtensionProvider, assembly, "Version");
            registerStringResource("Class", "PropertyPacker.Class.Since.Name", resourceExtensionProvider, assembly, "Since");


            // Interface mirrors Class without the Abstract, Sealed and Implements keys, which
            // leaves 13 keys.
            registerStringResource("Interface", "PropertyPacker.Interface.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Interface", "PropertyPacker.Interface.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Interface", "PropertyPacker.Interface.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Interface", "PropertyPacker.Interface.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Interface", "PropertyPacker.Interface.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Interface", "PropertyPacker.Interface.File.Name", resourceExtensionProvider, assembly, "$file");
            registerStringResource("Interface", "PropertyPacker.Interface.Namespace.Name", resourceExtensionProvider, assembly, "Namespace");
            registerStringResource("Interface", "PropertyPacker.Interface.Extends.Name", resourceExtensionProvider, assembly, "ExtendsText");
            registerStringResource("Interface", "PropertyPacker.Interface.Visibility.Name", resourceExtensionProvider, assembly, "Visibility");
            registerStringResource("Interface", "PropertyPacker.Interface.Persistent.Name", resourceExtensionProvider, assembly, "$persistence");
            registerStringResource("Interface", "PropertyPacker.Interface.Author.Name", resourceExtensionProvider, assembly, "@author");
            registerStringResource("Interface", "PropertyPacker.Interface.Version.Name", resourceExtensionProvider, assembly, "Version");
            registerStringResource("Interface", "PropertyPacker.Interface.Since.Name", resourceExtensionProvider, assembly, "Since");


            // Attribute has 11 keys and no color keys. Its Type key uses "$shortType", as do
            // Operation.Returns and Property.Type.
            registerStringResource("Attribute", "PropertyPacker.Attribute.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Type.Name", resourceExtensionProvider, assembly, "$shortType");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Associates.Name", resourceExtensionProvider, assembly, "Associates");
            registerStringResource("Attribute", "PropertyPacker.Attribute.New.Name", resourceExtensionProvider, assembly, "New");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Visibility.Name", resourceExtensionProvider, assembly, "Visibility");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Static.Name", resourceExtensionProvider, assembly, "Static");
            // "InitialValue", "Const" and "ReadOnlyModifier" belong to Attribute alone among the
            // blocks in this method.
            registerStringResource("Attribute", "PropertyPacker.Attribute.Initial.Name", resourceExtensionProvider, assembly, "InitialValue");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Const.Name", resourceExtensionProvider, assembly, "Const");
            registerStringResource("Attribute", "PropertyPacker.Attribute.Readonly.Name", resourceExtensionProvider, assembly, "ReadOnlyModifier");



            // Operation has 20 keys, the most of any block written out in this method.
            registerStringResource("Operation", "PropertyPacker.Operation.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Operation", "PropertyPacker.Operation.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Operation", "PropertyPacker.Operation.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Operation", "PropertyPacker.Operation.Params.Name", resourceExtensionProvider, assembly, "Params");
            registerStringResource("Operation", "PropertyPacker.Operation.Associates.Name", resourceExtensionProvider, assembly, "Associates");
            // The Returns key reuses "$shortType", the same string that the Type keys of Attribute
            // and Property use.
            registerStringResource("Operation", "PropertyPacker.Operation.Returns.Name", resourceExtensionProvider, assembly, "$shortType");
            registerStringResource("Operation", "PropertyPacker.Operation.Sealed.Name", resourceExtensionProvider, assembly, "Sealed");
            registerStringResource("Operation", "PropertyPacker.Operation.New.Name", resourceExtensionProvider, assembly, "New");
            registerStringResource("Operation", "PropertyPacker.Operation.Visibility.Name", resourceExtensionProvider, assembly, "Visibility");
            registerStringResource("Operation", "PropertyPacker.Operation.Static.Name", resourceExtensionProvider, assembly, "Static");
            registerStringResource("Operation", "PropertyPacker.Operation.Virtual.Name", resourceExtensionProvider, assembly, "Virtual");
            registerStringResource("Operation", "PropertyPacker.Operation.Abstract.Name", resourceExtensionProvider, assembly, "$abstract");
            registerStringResource("Operation", "PropertyPacker.Operation.Override.Name", resourceExtensionProvider, assembly, "Override");
            registerStringResource("Operation", "PropertyPacker.Operation.Extern.Name", resourceExtensionProvider, assembly, "Extern");
            // Input, Output and Time, together with the pre- and postcondition and Semantics keys
            // that follow, appear only in the Operation block.
            registerStringResource("Operation", "PropertyPacker.Operation.Input.Name", resourceExtensionProvider, assembly, "Input");
            registerStringResource("Operation", "PropertyPacker.Operation.Output.Name", resourceExtensionProvider, assembly, "Output");
            registerStringResource("Operation", "PropertyPacker.Operation.Time.Name", resourceExtensionProvider, assembly, "Time");
            registerStringResource("Operation", "PropertyPacker.Operation.Precondition.Name", resourceExtensionProvider, assembly, "PreCondition");
            registerStringResource("Operation", "PropertyPacker.Operation.Postcondition.Name", resourceExtensionProvider, assembly, "PostCondition");
            registerStringResource("Operation", "PropertyPacker.Operation.Semantics.Name", resourceExtensionProvider, assembly, "Semantics");



            // Project has just two keys, the name and "Path".
            registerStringResource("Project", "PropertyPacker.Project.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Project", "PropertyPacker.Project.Path.Name", resourceExtensionProvider, assembly, "Path");

            // Package has six keys. Its Namespace key is paired with "Package" rather than with
            // "Namespace", the string that Class and Interface use for their Namespace keys.
            registerStringResource("Package", "PropertyPacker.Package.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Package", "PropertyPacker.Package.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Package", "PropertyPacker.Package.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Package", "PropertyPacker.Package.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Package", "PropertyPacker.Package.Namespace.Name", resourceExtensionProvider, assembly, "Package");
            registerStringResource("Package", "PropertyPacker.Package.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");

            // Note gets its name, colors, text and text-only keys.
            registerStringResource("Note", "PropertyPacker.Note.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Note", "PropertyPacker.Note.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Note", "PropertyPacker.Note.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Note", "PropertyPacker.Note.Text.Name", resourceExtensionProvider, assembly, "$note_text");
            // The text-only flag uses "text_only", a string with no prefix, unlike "$note_text" on
            // the line above.
            registerStringResource("Note", "PropertyPacker.Note.TextOnly.Name", resourceExtensionProvider, assembly, "text_only");
            registerStringResource("Note", "PropertyPacker.Note.TextOnly.Name", resourceExtensionProvider, assembly, "text_only");


            // Object has 10 keys: the common name, color and stereotype keys, plus active,
            // concurrent, instantiates, multiple instance, persistence and state.
            registerStringResource("Object", "PropertyPacker.Object.Active.Name", resourceExtensionProvider, assembly, "$active");
            registerStringResource("Object", "PropertyPacker.Object.Concurrent.Name", resourceExtensionProvider, assembly, "$concurrent");
            registerStringResource("Object", "PropertyPacker.Object.Instantiates.Name", resourceExtensionProvider, assembly, "Instantiates");
            registerStringResource("Object", "PropertyPacker.Object.Multiple.Name", resourceExtensionProvider, assembly, "$multiple_instance");
            registerStringResource("Object", "PropertyPacker.Object.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Object", "PropertyPacker.Object.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Object", "PropertyPacker.Object.Background.Name", resourceExtensionProvider, assembly, "background_color");
            // "$persistence" is also used by the Persistent keys of Class and Interface.
            registerStringResource("Object", "PropertyPacker.Object.Persistance.Name", resourceExtensionProvider, assembly, "$persistence");
            registerStringResource("Object", "PropertyPacker.Object.State.Name", resourceExtensionProvider, assembly, "$state");
            registerStringResource("Object", "PropertyPacker.Object.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");


            // Property has 14 keys. It combines the type, visibility and Associates keys of
            // Attribute with Getter, Setter, Params and the modifier keys of Operation.
            registerStringResource("Property", "PropertyPacker.Property.Alias.Name", resourceExtensionProvider, assembly, "Alias");
            registerStringResource("Property", "PropertyPacker.Property.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Property", "PropertyPacker.Property.Associates.Name", resourceExtensionProvider, assembly, "Associates");
            registerStringResource("Property", "PropertyPacker.Property.Getter.Name", resourceExtensionProvider, assembly, "Getter");
            registerStringResource("Property", "PropertyPacker.Property.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Property", "PropertyPacker.Property.Setter.Name", resourceExtensionProvider, assembly, "Setter");
            registerStringResource("Property", "PropertyPacker.Property.Static.Name", resourceExtensionProvider, assembly, "Static");
            registerStringResource("Property", "PropertyPacker.Property.Virtual.Name", resourceExtensionProvider, assembly, "Virtual");
            registerStringResource("Property", "PropertyPacker.Property.Abstract.Name", resourceExtensionProvider, assembly, "$abstract");
            registerStringResource("Property", "PropertyPacker.Property.Override.Name", resourceExtensionProvider, assembly, "Override");
            registerStringResource("Property", "PropertyPacker.Property.New.Name", resourceExtensionProvider, assembly, "New");
            registerStringResource("Property", "PropertyPacker.Property.Type.Name", resourceExtensionProvider, assembly, "$shortType");
            registerStringResource("Property", "PropertyPacker.Property.Visibility.Name", resourceExtensionProvider, assembly, "Visibility");
            // The Param key is paired with "Params", the same string as the Operation Params key.
            registerStringResource("Property", "PropertyPacker.Property.Param.Name", resourceExtensionProvider, assembly, "Params");




            // Actor has five keys, including "$explanation". State, Use Case, Component and Node
            // also use that string.
            registerStringResource("Actor", "PropertyPacker.Actor.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Actor", "PropertyPacker.Actor.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Actor", "PropertyPacker.Actor.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Actor", "PropertyPacker.Actor.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Actor", "PropertyPacker.Actor.Explanation.Name", resourceExtensionProvider, assembly, "$explanation");


            // Use Case has 11 keys, the most of the use-case kinds. It includes rank, pre- and
            // postconditions, normal and alternate flow, and the abstract flag.
            registerStringResource("Use Case", "PropertyPacker.UseCase.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Use Case", "PropertyPacker.UseCase.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Use Case", "PropertyPacker.UseCase.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Use Case", "PropertyPacker.UseCase.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Use Case", "PropertyPacker.UseCase.Explanation.Name", resourceExtensionProvider, assembly, "$explanation");
            // "$rank", "@preconditions", "@postconditions", "$normal_flow" and "$alternate_flow"
            // appear only in this block.
            registerStringResource("Use Case", "PropertyPacker.UseCase.Rank.Name", resourceExtensionProvider, assembly, "$rank");
            registerStringResource("Use Case", "PropertyPacker.UseCase.PreConditions.Name", resourceExtensionProvider, assembly, "@preconditions");
            registerStringResource("Use Case", "PropertyPacker.UseCase.PostConditions.Name", resourceExtensionProvider, assembly, "@postconditions");
            registerStringResource("Use Case", "PropertyPacker.UseCase.NFlow.Name", resourceExtensionProvider, assembly, "$normal_flow");
            registerStringResource("Use Case", "PropertyPacker.UseCase.AFlow.Name", resourceExtensionProvider, assembly, "$alternate_flow");
            registerStringResource("Use Case", "PropertyPacker.UseCase.Abstract.Name", resourceExtensionProvider, assembly, "$abstract");

            // Extension Point has a single key, the name.
            registerStringResource("Extension Point", "PropertyPacker.EPoint.Name.Name", resourceExtensionProvider, assembly, "$name");

            // System Boundary has four keys: the name, stereotype and two colors.
            registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("System Boundary", "PropertyPacker.SysBoundary.Background.Name", resourceExtensionProvider, assembly, "background_color");



            // State has five keys under the "State" component: name, the two colors, stereotype
            // and explanation.
            registerStringResource("State", "PropertyPacker.SysBoundary.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("State", "PropertyPacker.SysBoundary.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("State", "PropertyPacker.SysBoundary.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("State", "PropertyPacker.SysBoundary.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("State", "PropertyPacker.SysBoundary.Explanation.Name", resourceExtensionProvider, assembly, "$explanation");




            // Internal Transition has six keys. Apart from the name and stereotype, its strings
            // match those that registerLinkStrings gives every link kind.
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.arg.Name", resourceExtensionProvider, assembly, "$event_arguments");
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Guard.Name", resourceExtensionProvider, assembly, "$guard_condition");
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Action.Name", resourceExtensionProvider, assembly, "$action_expression");
            registerStringResource("Internal Transition", "PropertyPacker.IntTrans.Send.Name", resourceExtensionProvider, assembly, "$send_clause");



            // Deferred Event has four keys, and its argument and condition strings are the same as
            // the link helper's.
            registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Arg.Name", resourceExtensionProvider, assembly, "$event_arguments");
            registerStringResource("Deferred Event", "PropertyPacker.DefEvent.Condition.Name", resourceExtensionProvider, assembly, "$condition");


            // Start State, End State, Synchronization Bar, History, Activity, Decision, Signal
            // Sending, Signal Receipt and Swimlane each carry the name, stereotype and two color
            // keys. Synchronization Bar adds a sync condition and History adds a deep flag.
            registerStringResource("Start State", "PropertyPacker.Start.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Start State", "PropertyPacker.Start.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Start State", "PropertyPacker.Start.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Start State", "PropertyPacker.Start.Background.Name", resourceExtensionProvider, assembly, "background_color");



            registerStringResource("End State", "PropertyPacker.End.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("End State", "PropertyPacker.End.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("End State", "PropertyPacker.End.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("End State", "PropertyPacker.End.Background.Name", resourceExtensionProvider, assembly, "background_color");



            // Synchronization Bar is the component name, but its keys use the Fork segment. The
            // component name and the key segment are independent strings in each call.
            registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Background.Name", resourceExtensionProvider, assembly, "background_color");
            // "$sync_condition" is used only here.
            registerStringResource("Synchronization Bar", "PropertyPacker.Fork.Sync.Name", resourceExtensionProvider, assembly, "$sync_condition");



            // The extra History key pairs the Deep property with "$deep".
            registerStringResource("History", "PropertyPacker.History.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("History", "PropertyPacker.History.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("History", "PropertyPacker.History.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("History", "PropertyPacker.History.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("History", "PropertyPacker.History.Deep.Name", resourceExtensionProvider, assembly, "$deep");




            registerStringResource("Activity", "PropertyPacker.Activity.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Activity", "PropertyPacker.Activity.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Activity", "PropertyPacker.Activity.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Activity", "PropertyPacker.Activity.Background.Name", resourceExtensionProvider, assembly, "background_color");



            registerStringResource("Decision", "PropertyPacker.Decision.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Decision", "PropertyPacker.Decision.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Decision", "PropertyPacker.Decision.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Decision", "PropertyPacker.Decision.Background.Name", resourceExtensionProvider, assembly, "background_color");



            // Signal Sending and Signal Receipt get identical sets of four keys, differing only in
            // the SSend and SReceipt key segments.
            registerStringResource("Signal Sending", "PropertyPacker.SSend.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Signal Sending", "PropertyPacker.SSend.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Signal Sending", "PropertyPacker.SSend.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Signal Sending", "PropertyPacker.SSend.Background.Name", resourceExtensionProvider, assembly, "background_color");



            registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Signal Receipt", "PropertyPacker.SReceipt.Background.Name", resourceExtensionProvider, assembly, "background_color");



            registerStringResource("Swimlane", "PropertyPacker.Swimlane.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Swimlane", "PropertyPacker.Swimlane.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Swimlane", "PropertyPacker.Swimlane.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Swimlane", "PropertyPacker.Swimlane.Background.Name", resourceExtensionProvider, assembly, "background_color");



            // Component and Node share the same six keys: name, stereotype, the two colors,
            // explanation and type. Subsystem, between them, has only the first four.
            registerStringResource("Component", "PropertyPacker.Component.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Component", "PropertyPacker.Component.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Component", "PropertyPacker.Component.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Component", "PropertyPacker.Component.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Component", "PropertyPacker.Component.Explanation.Name", resourceExtensionProvider, assembly, "$explanation");
            // The Type key is paired with "$type", the string that registerDiagramStrings also
            // uses for diagrams.
            registerStringResource("Component", "PropertyPacker.Component.Type.Name", resourceExtensionProvider, assembly, "$type");


            registerStringResource("Subsystem", "PropertyPacker.Subsystem.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Subsystem", "PropertyPacker.Subsystem.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Subsystem", "PropertyPacker.Subsystem.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Subsystem", "PropertyPacker.Subsystem.Background.Name", resourceExtensionProvider, assembly, "background_color");



            registerStringResource("Node", "PropertyPacker.Node.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Node", "PropertyPacker.Node.Stereotype.Name", resourceExtensionProvider, assembly, "@stereotype");
            registerStringResource("Node", "PropertyPacker.Node.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Node", "PropertyPacker.Node.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Node", "PropertyPacker.Node.Explanation.Name", resourceExtensionProvider, assembly, "$explanation");
            registerStringResource("Node", "PropertyPacker.Node.Type.Name", resourceExtensionProvider, assembly, "$type");



            // Activation has three keys, the name and the two colors, and no stereotype key.
            registerStringResource("Activation", "PropertyPacker.Activation.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Activation", "PropertyPacker.Activation.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Activation", "PropertyPacker.Activation.Background.Name", resourceExtensionProvider, assembly, "background_color");


            // Conditional Block uses the StatBlock key segment and adds "StatementType" and
            // "StatementExpression" to the name and colors.
            registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Foreground.Name", resourceExtensionProvider, assembly, "foreground_color");
            registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Background.Name", resourceExtensionProvider, assembly, "background_color");
            registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Statement.Name", resourceExtensionProvider, assembly, "StatementType");
            registerStringResource("Conditional Block", "PropertyPacker.StatBlock.Expression.Name", resourceExtensionProvider, assembly, "StatementExpression");


            // Message Link does not go through registerLinkStrings. It gets its own 18 keys under
            // the PropertyPacker.Message prefix, and several of its last strings match the link
            // helper's: "Client", "Supplier", "@label", "$condition", "$constraint", "$send_time"
            // and "$receive_time". Adding Message Link to the list below would give it the
            // PropertyPacker.Link keys as well.
            registerStringResource("Message Link", "PropertyPacker.Message.Name.Name", resourceExtensionProvider, assembly, "$name");
            registerStringResource("Message Link", "PropertyPacker.Message.Client.Name", resourceExtensionProvider, assembly, "Client");
            registerStringResource("Message Link", "PropertyPacker.Message.Supplier.Name", resourceExtensionProvider, assembly, "Supplier");
            registerStringResource("Message Link", "PropertyPacker.Message.Label.Name", resourceExtensionProvider, assembly, "@label");
            // "SequenceNumber", "Creation", "Destruction", "Arguments", "Return" and "ReturnArrow"
            // appear only in this block.
            registerStringResource("Message Link", "PropertyPacker.Message.Sequence.Name", resourceExtensionProvider, assembly, "SequenceNumber");
            registerStringResource("Message Link", "PropertyPacker.Message.Creation.Name", resourceExtensionProvider, assembly, "Creation");
            registerStringResource("Message Link", "PropertyPacker.Message.Destruction.Name", resourceExtensionProvider, assembly, "Destruction");
            registerStringResource("Message Link", "PropertyPacker.Message.Arguments.Name", resourceExtensionProvider, assembly, "Arguments");
            registerStringResource("Message Link", "PropertyPacker.Message.Return.Name", resourceExtensionProvider, assembly, "Return");
            registerStringResource("Message Link", "PropertyPacker.Message.Arrow.Name", resourceExtensionProvider, assembly, "ReturnArrow");
            registerStringResource("Message Link", "PropertyPacker.Message.Condition.Name", resourceExtensionProvider, assembly, "$condition");
            registerStringResource("Message Link", "PropertyPacker.Message.Iteration.Name", resourceExtensionProvider, assembly, "Iteration");
            registerStringResource("Message Link", "PropertyPacker.Message.Constraint.Name", resourceExtensionProvider, assembly, "$constraint");
            // Synchronization, NonatomicDelivery and ExecutionTime, on this line and the lines
            // that follow, are likewise used only for Message Link.
            registerStringResource("Message Link", "PropertyPacker.Message.Synchronization.Name", resourceExtensionProvider, assembly, "Synchronization");
            registerStringResource("Message Link", "PropertyPacker.Message.SendTime.Name", resourceExtensionProvider, assembly, "$send_time");
            registerStringResource("Message Link", "PropertyPacker.Message.ReceiveTime.Name", resourceExtensionProvider, assembly, "$receive_time");
            registerStringResource("Message Link", "PropertyPacker.Message.Delivery.Name", resourceExtensionProvider, assembly, "NonatomicDelivery");
            registerStringResource("Message Link", "PropertyPacker.Message.ExecutionTime.Name", resourceExtensionProvider, assembly, "ExecutionTime");


            // Fifteen link kinds share the 23 keys from registerLinkStrings, which comes to 345
            // calls. A new link kind needs one line in this list to receive them.
            registerLinkStrings("Aggregates Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Association Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Collaboration Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Communicates Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Dependency Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Extends Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Generalization Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Implementation Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Includes Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Note Link", resourceExtensionProvider, assembly);
            // Object Flow and Transition carry no "Link" in their component names but receive the
            // same link keys as the others.
            registerLinkStrings("Object Flow", resourceExtensionProvider, assembly);
            registerLinkStrings("Pattern Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Return Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Supports Link", resourceExtensionProvider, assembly);
            registerLinkStrings("Transition", resourceExtensionProvider, assembly);

            // Eight diagram kinds each receive the seven shared diagram keys, which comes to 56
            // calls. These names match the component names given Metaclass keys in
            // registerMetaclassNames.
            registerDiagramStrings("Activity Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Class Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Package Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Component Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Deployment Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Interaction Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("State Diagram", resourceExtensionProvider, assembly);
            registerDiagramStrings("Use Case Diagram", resourceExtensionProvider, assembly);
        }

        /// <summary>
        /// Registers the display names of the metaclasses.
        /// </summary>
        /// <param name="resourceExtensionProvider">The resource extension provider.</param>
        private void registerMetaclassNames(ResourceExtensionProvider resourceExtensionProvider)
        {
            // Unlike registerResources, these calls pass no assembly. Interaction Diagram appears
            // three times. It appears twice with an extra second argument, "Sequence" and
            // "Collaboration", placed before the key, and once in the three-argument form that
            // every other line in this method uses.
            registerStringResource("Interaction Diagram", "Sequence", "Metaclass.DIAGRAM_SEQUENCE", resourceExtensionProvider);
            // This call and the next both use the Metaclass.DIAGRAM_COLLABORATION key, one with
            // the extra "Collaboration" argument and one without it.
            registerStringResource("Interaction Diagram", "Collaboration", "Metaclass.DIAGRAM_COLLABORATION", resourceExtensionProvider);
            registerStringResource("Interaction Diagram", "Metaclass.DIAGRAM_COLLABORATION", resourceExtensionProvider);
            // Package Diagram is paired with Metaclass.DIAGRAM_CLASSDEFAULT, and Class Diagram on
            // the next line with Metaclass.DIAGRAM_CLASS, so the two diagram kinds get different
            // keys.
            registerStringResource("Package Diagram", "Metaclass.DIAGRAM_CLASSDEFAULT", resourceExtensionProvider);
            registerStringResource("Class Diagram", "Metaclass.DIAGRAM_CLASS", resourceExtensionProvider);
            registerStringResource("Use Case Diagram", "Metaclass.DIAGRAM_USECASE", resourceExtensionProvider);
            // State Diagram maps to Metaclass.DIAGRAM_STATECHART, so the wording of a key need not
            // follow the component name.
            registerStringResource("State Diagram", "Metaclass.DIAGRAM_STATECHART", resourceExtensionProvider);
            registerStringResource("Activity Diagram", "Metaclass.DIAGRAM_ACTIVITY", resourceExtensionProvider);
            registerStringResource("Component Diagram", "Metaclass.DIAGRAM_COMPONENT", resourceExtensionProvider);
            registerStringResource("Deployment Diagram", "Metaclass.DIAGRAM_DEPLOYMENT", resourceExtensionProvider);
            // Model appears only here; registerResources has no PropertyPacker block for it.
            registerStringResource("Model", "Metaclass.MODEL", resourceExtensionProvider);
            registerStringResource("Project", "Metaclass.PROJECT", resourceExtensionProvider);
            registerStringResource("Package", "Metaclass.PACKAGE", resourceExtensionProvider);
            registerStringResource("Class", "Metaclass.CLASS", resourceExtensionProvider);
            registerStringResource("Interface", "Metaclass.INTERFACE", resourceExtensionProvider);
            registerStringResource("Attribute", "Metaclass.ATTRIBUTE", resourceExtensionProvider);
            registerStringResource("Operation", "Metaclass.OPERATION", resourceExtensionProvider);
            registerStringResource("Property", "Metaclass.PROPERTY", resourceExtensionProvider);
            // Link metaclasses use keys with the LINK_ prefix. Transition and Object Flow below
            // use that prefix too, although their component names contain no "Link".
            registerStringResource("Generalization Link", "Metaclass.LINK_GENERALIZATION", resourceExtensionProvider);
            registerStringResource("Implementation Link", "Metaclass.LINK_IMPLEMENTATION", resourceExtensionProvider);
            registerStringResource("Association Link", "Metaclass.LINK_ASSOCIATION", resourceExtensionProvider);
            registerStringResource("Dependency Link", "Metaclass.LINK_DEPENDENCY", resourceExtensionProvider);
            registerStringResource("Note", "Metaclass.NOTE", resourceExtensionProvider);
            registerStringResource("Object", "Metaclass.OBJECT", resourceExtensionProvider);
            registerStringResource("Actor", "Metaclass.ACTOR", resourceExtensionProvider);
            registerStringResource("Use Case", "Metaclass.USECASE", resourceExtensionProvider);
            registerStringResource("Extension Point", "Metaclass.EXTENSIONPOINT", resourceExtensionProvider);
            registerStringResource("System Boundary", "Metaclass.SYSTEMBOUNDARY", resourceExtensionProvider);
            registerStringResource("State", "Metaclass.STATE", resourceExtensionProvider);
            registerStringResource("Start State", "Metaclass.START", resourceExtensionProvider);
            registerStringResource("End State", "Metaclass.END", resourceExtensionProvider);
            // From here to the end, the order of the lines does not follow the order of the blocks
            // in registerResources. Each call stands alone, so the order matters only for the
            // sequence of registration.
            registerStringResource("History", "Metaclass.HISTORY", resourceExtensionProvider);
            registerStringResource("Internal Transition", "Metaclass.INTERNAL_TRANSITION", resourceExtensionProvider);
            registerStringResource("Deferred Event", "Metaclass.DEFERRED_EVENT", resourceExtensionProvider);
            // Synchronization Bar maps to Metaclass.FORKJOIN and Conditional Block maps to
            // Metaclass.STATEMENTBLOCK, more cases where the key wording differs from the
            // component name.
            registerStringResource("Synchronization Bar", "Metaclass.FORKJOIN", resourceExtensionProvider);
            registerStringResource("Activity", "Metaclass.ACTIVITY", resourceExtensionProvider);
            registerStringResource("Decision", "Metaclass.DECISION", resourceExtensionProvider);
            registerStringResource("Signal Receipt", "Metaclass.SIGNALRECEIPT", resourceExtensionProvider);
            registerStringResource("Signal Sending", "Metaclass.SIGNALSEND", resourceExtensionProvider);
            registerStringResource("Swimlane", "Metaclass.SWIMLANE", resourceExtensionProvider);
            registerStringResource("Subsystem", "Metaclass.SUBSYSTEM", resourceExtensionProvider);
            registerStringResource("Component", "Metaclass.COMPONENT", resourceExtensionProvider);
            registerStringResource("Node", "Metaclass.NODE", resourceExtensionProvider);
            registerStringResource("Activation", "Metaclass.ACTIVATION", resourceExtensionProvider);
            registerStringResource("Conditional Block", "Metaclass.STATEMENTBLOCK", resourceExtensionProvider);
            registerStringResource("Note Link", "Metaclass.LINK_NOTE", resourceExtensionProvider);
            registerStringResource("Communicates Link", "Metaclass.LINK_COMMUNICATES", resourceExtensionProvider);
            registerStringResource("Extends Link", "Metaclass.LINK_EXTENDS", resourceExtensionProvider);
            registerStringResource("Includes Link", "Metaclass.LINK_INCLUDES", resourceExtensionProvider);
            // Message Link gets Metaclass.LINK_MESSAGE here even though its property strings are
            // written out in registerResources rather than registered through registerLinkStrings.
            registerStringResource("Message Link", "Metaclass.LINK_MESSAGE", resourceExtensionProvider);
            registerStringResource("Return Link", "Metaclass.LINK_RETURN", resourceExtensionProvider);
            registerStringResource("Collaboration Link", "Metaclass.LINK_COLLABORATION", resourceExtensionProvider);
            registerStringResource("Aggregates Link", "Metaclass.LINK_AGGREGATES", resourceExtensionProvider);
            registerStringResource("Transition", "Metaclass.LINK_TRANSITION", resourceExtensionProvider);
            registerStringResource("Object Flow", "Metaclass.LINK_OBJECTFLOW", resourceExtensionProvider);
            // A component added to registerResources gets no Metaclass key unless a matching line
            // is also added to this method.
            registerStringResource("Supports Link", "Metaclass.LINK_SUPPORTS", resourceExtensionProvider);
        }

        #endregion
    }
}
