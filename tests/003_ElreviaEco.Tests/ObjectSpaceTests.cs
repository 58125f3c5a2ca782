using System.Linq;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.BoldSystemRT;
using Elrevia.Eco.UmlRt;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class ObjectSpaceTests
    {
        static TBoldSystemTypeInfo TypeSystem()
        {
            TMoldModel model = new TMoldModel(null, nameof(LibraryPackage));
            new Elrevia.Eco.ReflectionReader.ReflectionReader().ReadPackage(typeof(LibraryPackage), model);
            model.Boldify();
            return new TBoldSystemTypeInfo(model);
        }

        [Fact]
        public void TypeSystemIsBuiltFromTheAttributedClasses()
        {
            TBoldSystemTypeInfo typeSystem = TypeSystem();
            Assert.True(typeSystem.SystemIsRunnable, typeSystem.InitializationLog.Text);
            TBoldClassTypeInfo library = typeSystem.get_ClassTypeInfoByExpressionName("Library");
            TBoldClassTypeInfo book = typeSystem.get_ClassTypeInfoByExpressionName("Book");
            Assert.Same(library, typeSystem.RootClassTypeInfo);
            Assert.Same(library, book.SuperClassTypeInfo);
            Assert.True(book.BoldIsA(library) && !library.BoldIsA(book));
            Assert.Equal(new[] { "Name", "totalCount", "Books", "Title", "Owner" }, Enumerable.Range(0, book.AllMembers.Count).Select(i => book.AllMembers[i].ExpressionName));
            Assert.Equal(3, book.FirstOwnMemberIndex);
            TBoldRoleRTInfo books = (TBoldRoleRTInfo)library.get_MemberRTInfoByExpressionName("Books");
            Assert.True(books.IsMultiRole && !books.IsStoredInObject);
            Assert.Same(book, books.ClassTypeInfoOfOtherEnd);
            Assert.Equal("Owner", books.RoleRTInfoOfOtherEnd.ExpressionName);
            Assert.True(books.RoleRTInfoOfOtherEnd.IsSingleRole && books.RoleRTInfoOfOtherEnd.IsStoredInObject);
            Assert.True(library.get_MemberRTInfoByExpressionName("totalCount").IsDerived);
            IEcoTypeSystem ecoTypeSystem = typeSystem;
            Assert.Same(book, ecoTypeSystem.GetClassifierByType(typeof(Book)));
            Assert.Equal("System.String", ((IStructuralFeature)book.get_MemberRTInfoByExpressionName("Title")).Type.Name);
            Assert.Equal("untitled", ((TBoldAttributeRTInfo)book.get_MemberRTInfoByExpressionName("Title")).InitialValueAsObject);
        }
    }
}
