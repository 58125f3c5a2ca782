using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Logging;
using Elrevia.Eco.Persistence.Configuration;

namespace Elrevia.Eco.AbstractModelValidator
{
	/// <summary>
	/// What a model check has in common: the model, the optional SQL configuration, and the findings. Errors are
	/// the violations; warnings and hints go to the framework's log. Each finding reads "element: message".
	/// </summary>
	public abstract class AbstractModelValidator
	{
		public TMoldModel UMLModel;
		public SqlDatabaseConfig SQLDataBaseConfig;
		public readonly StringCollection Violations = new StringCollection();

		protected AbstractModelValidator(TMoldModel UMLModel, SqlDatabaseConfig SQLDataBaseConfig)
		{
			this.UMLModel = UMLModel;
			this.SQLDataBaseConfig = SQLDataBaseConfig;
		}

		static string Finding(string Message, object[] Args, TMoldElement Element)
		{
			string name = Element is TMoldMember member && member.MoldClass != null ? member.MoldClass.name + "." + member.name : Element?.name;
			return name + ": " + Elrevia.Vcl.SysUtils.Unit.Format(Message, Args);
		}

		public void ClearViolations() => Violations.Clear();
		public void AddError(string Message, object[] Args, TMoldElement Element) => Violations.Add(Finding(Message, Args, Element));
		public void AddWarning(string Message, object[] Args, TMoldElement Element) =>
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(Finding(Message, Args, Element), LogType.Warning);
		public void AddHint(string Message, object[] Args, TMoldElement Element) =>
			Elrevia.Eco.Internal.BoldLogHandler.Unit.BoldLog().Log(Finding(Message, Args, Element), LogType.Info);
	}
}
