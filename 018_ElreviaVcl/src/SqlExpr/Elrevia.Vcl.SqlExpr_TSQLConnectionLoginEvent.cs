/*
 * Declares a login handler that takes the connection and a TStrings of login parameters.
 */
namespace Elrevia.Vcl.SqlExpr
{
    using Elrevia.Vcl.Classes;

    public delegate void TSQLConnectionLoginEvent(TSQLConnection Database, TStrings LoginParams);
}
