namespace Elrevia.Eco.Internal.BoldOclClasses {
    /// <summary>
    /// Tells how the result type of an operation is deduced, for example by copying the type of an
    /// argument or of the loop variable.
    /// </summary>
    public enum TBoldOclDeduceMethod : byte {
        tbodNo = 0,
        tbodCopyLoopVar = 1,
        tbodCopyArg1 = 2,
        tbodCopyArg1Elem = 3,
        tbodCopyArg2 = 4,
        tbodCopyArg3 = 5,
        tbodLCC = 6,
        tbodLCC23 = 7,
        tbodListofArg2 = 8,
        TbodObjectlist = 9,
        tbodType = 10, // To deduce the element-type, e.g. for any(). 
        tbodTypecast = 11,
        tbodArg1AsList = 12, // If Arg1.type is TBoldOclObjectType, then make
                             // self.type a list containing copies of it
        tbodListFromArg2 = 13, // if Arg2 is a list, then make self.type a list of the objecttypes in it.
    }
}
