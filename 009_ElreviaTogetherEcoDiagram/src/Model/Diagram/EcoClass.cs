// The class diagram's ECO class (named in Elrevia.Together.EcoDiagram.Model.Diagram): the model entity of
// metaclass "EcoClass", as ActionUtils.GetInstantiatedClass gives it.
global using EcoClass = Elrevia.Together.OpenAPI3.Model.Elements.Entity;

namespace Elrevia.Together.EcoDiagram.Model.Diagram
{
}
