// The class reference type, under the name the code gives it.
global using __na21253d601aa31a4612b438b = Elrevia.Delphi.System.ClassReference;
