/*
 * Delegate for a parameterless void method; it has the same shape as TDataOperation but is a
 * distinct type.
 */
namespace Elrevia.Vcl.Db {
    
    
    public delegate void TDefUpdateMethod();
}
