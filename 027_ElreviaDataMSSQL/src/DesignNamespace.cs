// Elrevia.Data.Design, named by MSSConnectionString's using directive; no type of it is used here.
namespace Elrevia.Data.Design
{
}
