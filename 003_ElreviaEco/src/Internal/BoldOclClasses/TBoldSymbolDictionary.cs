/*
 * Builds an OCL symbol dictionary: an indexable list with a single name index, plus a help object
 * built from the type system and services passed in. Symbols are found by name through the
 * SymbolByName indexer or by position through get_Symbols, and the class also serves as an
 * IOclOperationCollection over the same list. The name index position lives in the static
 * Unit.symbolIndex, shared by every dictionary instance and read on each name lookup.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Ocl.Support;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldOclClasses
{
  public class TBoldSymbolDictionary : TBoldIndexableList, IOclOperationCollection
  {
    [BrowsableAttribute(false)]
    public TBoldOclSymbolHelp help => symbolHelp;

    [System.Runtime.CompilerServices.IndexerName("SymbolByName")]
    [BrowsableAttribute(false)]
    public TBoldOclSymbol this[[In]string Name] => GetSymbolByName(Name);

    public TBoldSymbolDictionary(IEcoTypeSystem TypeSystem, IVariableFactoryService VariableFactory, IOclService OCLService, IExtentService ExtentService, IVersionService VersionService, ref bool ErrorsEncountered)
    {
      // Room for exactly one index is reserved before the name index is added.
      SetIndexCapacity(1);
      // ErrorsEncountered is passed by ref, so any errors the help object reports during its setup
      // reach the caller of this constructor.
      symbolHelp = new TBoldOclSymbolHelp(TypeSystem, VariableFactory, OCLService, ExtentService, VersionService, ref ErrorsEncountered);
      // GetSymbolByName reads Unit.symbolIndex, so name lookups depend on this step having run.
      BoldIndexableList.Unit.SetIndexVariable(ref Unit.symbolIndex, AddIndex(new TSymbolNameIndex()));
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TBoldOclSymbol get_Symbols(int index) => GetSymbolByIndex(index);

    /// <summary>
    /// Uses an as-cast, so a symbol that is not an IOclOperation shows up as null here.
    /// </summary>
    IOclOperation IOclOperationCollection.this[int index] => get_Symbols(index) as IOclOperation;

    int IOclOperationCollection.Count => Count;

    /// <summary>
    /// An entry that is found but is not a TBoldOclSymbol comes back as null.
    /// </summary>
    internal TBoldOclSymbol GetSymbolByName([In]string j) => ((GetIndex(Unit.symbolIndex) as TSymbolNameIndex).FindByString(j)) as TBoldOclSymbol;

    internal TBoldOclSymbol GetSymbolByIndex(int j) => this[j] as TBoldOclSymbol;

    internal TBoldOclSymbolHelp symbolHelp;
  }
}
