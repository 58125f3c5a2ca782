/*
 * Declares database evolution: computing a script, reading its database and mapping script,
 * warnings, errors and executed statements, and executing it.
 */
namespace Elrevia.Eco.Internal.DefaultImpl
{
	// Interface for the database evolution.
  public interface IDBEvolutor
  {
    bool GenericScript { get; set; }
    void CalculateScript();
    string[] GenerateDbScript();
    string[] GenerateMappingScript();
    string[] GenerateWarnings();
    string[] GenerateErrors();
    string[] GenerateExecutedStatements();
    void ExecuteScript();
  }
}
