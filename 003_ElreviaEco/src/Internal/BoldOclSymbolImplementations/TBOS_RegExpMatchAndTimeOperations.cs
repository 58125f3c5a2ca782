/*
 * Adds four OCL operations, each built as a symbol class. Each class declares its argument and
 * result types in Init through InternalInit. Each also computes its value in Evaluate from the
 * elements of Params.Nodes, converting them with XString, XList, XDateTime or XTimeSpan and
 * writing the result into Params.Result through Help. The operations are a regular-expression
 * test, a sum over a list of time spans, and inclusive range tests for dates and for time spans.
 */
namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
internal class TBOS_RegExpMatch : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol {
    protected internal override void Init() {
        Elrevia.Eco.Internal.BoldOclClasses.TOclType[] argTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[2];
        argTypes[0] = Help.StringType;
        argTypes[1] = Help.StringType;
        // Argument 0 is the string to test and argument 1 is the pattern, and the result is
        // boolean.
        InternalInit("regExpMatch", argTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 177, false);
    }
    public override void Evaluate([System.Runtime.InteropServices.In] Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params) {
        // The pattern comes from the second argument and is compiled again on every evaluation; an
        // invalid pattern makes the Regex constructor throw ArgumentException.
        System.Text.RegularExpressions.Regex Re = new System.Text.RegularExpressions.Regex(XString(Params.Nodes[1].Element));
        // IsMatch is unanchored, so a match anywhere counts; for example, subject "abc123" with
        // pattern "\d+" gives true.
        Help.MakeNewBoolean(Params.Result,Re.IsMatch(XString(Params.Nodes[0].Element)));
    }
    static TBOS_RegExpMatch() {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TBOS_RegExpMatch(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help) {
    }
}

}

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
internal class TBOS_SumTime : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol {
    protected internal override void Init() {
        Elrevia.Eco.Internal.BoldOclClasses.TOclType[] argTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[1];
        argTypes[0] = Help.TimeSpanListType;
        // Takes one list of time spans and returns a single time span.
        InternalInit("sumTime", argTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.TimeSpanType, true, 189, false);
    }
    public override void Evaluate([System.Runtime.InteropServices.In] Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params) {
        System.TimeSpan Res = System.TimeSpan.Zero;
        Elrevia.Eco.ObjectRepresentation.IElementCollection elements = XList(Params.Nodes[0].Element);
        // A null list leaves Res at TimeSpan.Zero, and an empty list skips the loop; in both cases
        // the result is zero.
        if ((object)elements != null) {
            int limit = elements.Count - 1;
            int i = 0;
            if (limit >= i)
            {
                limit++;
                do {
                    // Adds the elements in order; for example, 1h30m and 45m give 2h15m.
                    // TimeSpan.Add throws OverflowException if the total goes past TimeSpan's
                    // range.
                    Res = Res.Add(XTimeSpan(elements[i]));
                    i++;
                } while( i != limit);
            }
        }
        Help.MakeNewTimeSpan(Params.Result, Res);
    }
    static TBOS_SumTime() {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TBOS_SumTime(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help) {
    }
}

}

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
internal class TBOS_InDateRange : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol {
    protected internal override void Init() {
        Elrevia.Eco.Internal.BoldOclClasses.TOclType[] argTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[3];
        argTypes[0] = Help.DateTimeType;
        argTypes[1] = Help.DateTimeType;
        argTypes[2] = Help.DateTimeType;
        // Argument 0 is the value tested, and arguments 1 and 2 are the lower and upper bounds.
        InternalInit("inDateRange", argTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 178, false);
    }
    public override void Evaluate([System.Runtime.InteropServices.In] Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params) {
        System.DateTime RangeMin;
        System.DateTime RangeMax;
        System.DateTime value = XDateTime(Params.Nodes[0].Element);
        RangeMin = XDateTime(Params.Nodes[1].Element);
        RangeMax = XDateTime(Params.Nodes[2].Element);
        // Both bounds are inclusive, so a value equal to RangeMin gives true; if RangeMin is later
        // than RangeMax, no value can pass and the result is false.
        Help.MakeNewBoolean(Params.Result, value >= RangeMin && value <= RangeMax);
    }
    static TBOS_InDateRange() {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TBOS_InDateRange(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help) {
    }
}

}

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations {
internal class TBOS_InTimeRange : Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol {
    protected internal override void Init() {
        Elrevia.Eco.Internal.BoldOclClasses.TOclType[] argTypes = new Elrevia.Eco.Internal.BoldOclClasses.TOclType[3];
        argTypes[0] = Help.TimeSpanType;
        argTypes[1] = Help.TimeSpanType;
        argTypes[2] = Help.TimeSpanType;
        // Same layout as inDateRange: the value first, then the lower and upper bounds, all time
        // spans.
        InternalInit("inTimeRange", argTypes, Elrevia.Eco.Internal.BoldOclClasses.TBoldOclDeduceMethod.tbodNo, Help.BooleanType, true, 179, false);
    }
    public override void Evaluate([System.Runtime.InteropServices.In] Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolParameters Params) {
        System.TimeSpan RangeMin;
        System.TimeSpan RangeMax;
        System.TimeSpan value = XTimeSpan(Params.Nodes[0].Element);
        RangeMin = XTimeSpan(Params.Nodes[1].Element);
        RangeMax = XTimeSpan(Params.Nodes[2].Element);
        // Inclusive at both ends; for example, 2h is inside [1h, 2h], and any value fails when the
        // minimum exceeds the maximum.
        Help.MakeNewBoolean(Params.Result, value >= RangeMin && value <= RangeMax);
    }
    static TBOS_InTimeRange() {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
    public TBOS_InTimeRange(Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbolHelp Help) : base(Help) {
    }
}

}
