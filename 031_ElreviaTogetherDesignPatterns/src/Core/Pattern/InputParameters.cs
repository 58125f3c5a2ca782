/*
 * Holds a pattern's input parameters in a container keyed by each parameter's Name, so they can be
 * read back by position or by name; a lookup yields null when the stored item is not an
 * ITempletInputParameter.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	internal class InputParameters : IInputParameters
	{
		private TempletVariableContainer parameters = new TempletVariableContainer();

		public InputParameters() {}

		public int InputParametersCount
		{
			get { return this.parameters.Count; }
		}

		public ITempletInputParameter getInputParameter(int nIndex)
		{
			return this.parameters[nIndex] as ITempletInputParameter;
		}

		public ITempletInputParameter getInputParameter(string sName)
		{
			return this.parameters.GetByName(sName) as ITempletInputParameter;
		}

		public void AddInputParameter(ITempletInputParameter parameter)
		{
			this.parameters.Add(parameter.Name, parameter);
		}
	}
}
