// The class reference of the Delphi runtime is written under several names in these files; each is the stand-in's
// ClassReference (the metaclass nested in each class derives from it, TObjectHelper finds and returns it). TClassRef
// is a file's own alias of it; __Class is the metaclass nested in the list controllers, a ClassReference too.
global using __na21253d601aa31a4612b438b = Elrevia.Delphi.System.ClassReference;
global using MetaClass = Elrevia.Delphi.System.ClassReference;
global using TMetaClass = Elrevia.Delphi.System.ClassReference;
global using TypeObject = Elrevia.Delphi.System.ClassReference;
global using TClass = Elrevia.Delphi.System.ClassReference;
global using _TClass = Elrevia.Delphi.System.ClassReference;
