// The Interbase design package (035) reads an update object's data set and statements, which this assembly keeps
// protected internal, as the component library's design units do.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.Design.IBXpress")]
