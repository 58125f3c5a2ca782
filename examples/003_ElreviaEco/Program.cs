using System;
using Elrevia.Eco.Internal.BoldLogHandlerSimple;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Persistence.Configuration;
using TaggedValues = Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit;

// Reads a package of attributed classes into a model, completes it, shows its elements with their expanded
// names and applied tagged values, and validates it:
//   Elrevia.Eco.Example.exe ShopPackage|FaultyPackage [sql]
// "values <file>" instead runs the jobs of ids and values: a value space of the shop's objects streamed to the XML file.
// "types ShopPackage" prints the runtime type system built from the model; "objects" runs the jobs of the object space;
// "file <file>" saves the shop's objects to an XML file and loads them into a new object space; "db msaccess|interbase
// <file>" makes the schema in a new database and saves, changes, deletes and fetches them there.
// "ocl" runs the jobs of OCL on the object space; "space" sets an object space active through the start-up.
// With "sql" the model is validated against a SQL database configuration as well (table and column names).
class Program
{
    static int Main(string[] args)
    {
        string job = args.Length > 0 ? args[0] : "";
        if (job == "values" && args.Length == 2)
            return Values.Run(args[1]);
        if (job == "objects")
            return Objects.Run();
        if (job == "file" && args.Length == 2)
            return Persistence.File(args[1]);
        if (job == "db" && args.Length == 3 && (args[1] == "msaccess" || args[1] == "interbase"))
            return Persistence.Database(args[1], args[2]);
        if (job == "ocl")
            return Ocl.Run();
        if (job == "space")
            return Space.Run(args.Length > 1 ? args[1] : null);
        // Any other job is a package of the example's classes (with types, the package is the second argument).
        Type package = job == "" ? null : typeof(Program).Assembly.GetType(job == "types" && args.Length == 2 ? args[1] : job);
        if (package == null)
        {
            Console.WriteLine("usage: Elrevia.Eco.Example.exe ShopPackage|FaultyPackage [sql] | types ShopPackage | values FILE | objects | ocl | space [FILE] | file FILE | db msaccess|interbase FILE");
            return 1;
        }
        if (job == "types")
            return Types(package);
        SqlDatabaseConfig config = args.Length > 1 && args[1] == "sql" ? new SqlDatabaseConfig() : null;

        TMoldModel model = Read(package);

        Console.WriteLine("model " + model.name + ", region definitions: " + model.RegionDefinitions);
        foreach (TMoldClass moldClass in model.Classes)
        {
            Console.WriteLine("class " + moldClass.name + (moldClass.SuperClass != null ? " : " + moldClass.SuperClass.name : "")
                + (moldClass.IsAbstract ? ", abstract" : "") + ", table " + SqlName(moldClass[TaggedValues.TAG_TABLENAME], moldClass, config)
                + (moldClass.Constraints.Count > 0 ? ", constraint " + moldClass.Constraints.get_Strings(0) : ""));
            foreach (TMoldAttribute attribute in moldClass.Attributes)
                Console.WriteLine("  attribute " + attribute.name + ": " + attribute.BoldType + ", expression name " + attribute.ExpandedExpressionName
                    + ", column " + SqlName(attribute[TaggedValues.TAG_COLUMNNAME], attribute, config)
                    + (attribute.Derived ? ", derived" : "") + (attribute.EffectivePersistent ? ", persistent" : ", not stored")
                    + (attribute.InitialValue != null ? ", initial value " + attribute.InitialValue : ""));
            foreach (TMoldRole role in moldClass.Roles)
                Console.WriteLine("  role " + role.name + " [" + role.Multiplicity + "] to " + role.OtherEnd?.MoldClass?.name
                    + " in " + role.Association?.name + ", embedded " + role[TaggedValues.TAG_EMBED] + ", aggregation " + role.Aggregation);
        }
        foreach (TMoldAssociation association in model.Associations)
            Console.WriteLine("association " + association.name + ": " + string.Join(" - ", association.Roles.ConvertAll(role => role.name + "@" + role.MoldClass?.name))
                + (association.EffectivePersistent ? ", persistent" : ""));

        TBoldSimpleLogReceiver log = new TBoldSimpleLogReceiver();
        Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().RegisterLogReceiver(log);
        Elrevia.Eco.ModelValidator.ModelValidator validator = new Elrevia.Eco.ModelValidator.ModelValidator(model, config);
        validator.Validate();
        foreach (string line in log.LogLines)
            Console.WriteLine("log: " + line);
        foreach (string violation in validator.Violations)
            Console.WriteLine("error: " + violation);
        Console.WriteLine(validator.Violations.Count == 0 ? "valid" : validator.Violations.Count + " errors");
        return validator.Violations.Count == 0 ? 0 : 1;
    }

    // The package's attributed classes read into a model, made ready as the eco space makes it (the jobs that need a model read it here).
    internal static TMoldModel Read(Type package)
    {
        TMoldModel model = new TMoldModel(null, package.Name);
        new Elrevia.Eco.ReflectionReader.ReflectionReader().ReadPackage(package, model);
        model.Boldify();
        return model;
    }

    // The runtime type system built from the package's model: each class with its superclass and its members, each
    // association end with its multiplicity and the class at its other end.
    static int Types(Type package)
    {
        var typeSystem = new Elrevia.Eco.Internal.BoldSystemRT.TBoldSystemTypeInfo(Read(package));
        Console.WriteLine("type system " + typeSystem.ExpressionName + (typeSystem.SystemIsRunnable ? ", runnable" : ", not runnable: " + typeSystem.InitializationLog.Text));
        for (int i = 0; i < typeSystem.TopSortedClasses.Count; i++)
        {
            var classType = typeSystem.TopSortedClasses[i];
            Console.WriteLine("class " + classType.ExpressionName + (classType.SuperClassTypeInfo != null ? " : " + classType.SuperClassTypeInfo.ExpressionName : "")
                + (classType.IsAbstract ? ", abstract" : "") + ", list type " + classType.ListTypeInfo.AsString);
            for (int m = 0; m < classType.AllMembers.Count; m++)
            {
                var member = classType.AllMembers[m];
                var role = member as Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo;
                Console.WriteLine("  " + (m < classType.FirstOwnMemberIndex ? "inherited " : "") + member.ExpressionName + ": " + member.BoldType?.AsString
                    + (role != null ? " [" + role.InternalMultiplicity + "] to " + role.ClassTypeInfoOfOtherEnd.ExpressionName + " (other end " + role.RoleRTInfoOfOtherEnd?.ExpressionName + ")" : "")
                    + (member.IsDerived ? ", derived" : "") + (member.IsStoredInObject ? ", stored in the object" : ""));
            }
        }
        return typeSystem.SystemIsRunnable ? 0 : 1;
    }

    static string SqlName(string tag, TMoldElement element, SqlDatabaseConfig config) =>
        Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix(tag, element.name, config?.SystemTablePrefix ?? "ECO", config?.MaxDbIdentifierLength ?? -1);
}
