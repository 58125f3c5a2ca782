/*
 * Declares output parameters, which add nothing to a templet variable's name, type and value. Also
 * declares PatternError, which exposes a templet error through the pattern error interface,
 * forwarding UPID, Message, Source and Detail unchanged and translating the error's origin into a
 * pattern error stage.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.DesignPatterns;

namespace Elrevia.Together.DesignPatterns.Core.Templet
{
	internal class TempletOutputParameter : 
		TempletVariable,
		ITempletOutputParameter
	{
		/**
		 * Constructor
		 * @param strName Name
		 * @param enType Type
		 */
		public TempletOutputParameter(
			string sName, 
			TempletVariableType enType):
			base(sName, enType)
		{
		}
	}
	
	internal class PatternError: IPatternError
	{
		private ITempletError					m_objError;
		internal PatternError(ITempletError objError)
		{
			m_objError					= objError;
		}

		public string UPID
		{
			get { return m_objError.UPID; }
		}

		/// <summary>
		/// Compiler errors map to Compilance and Loader errors to Evaluation; Executor errors and
		/// any other origin map to Builder.
		/// </summary>
		public Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage Stage
		{
			get 
			{ 
				Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage enStage = Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.Builder;
				switch (m_objError.From)
				{
					case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType.Compiler:
						enStage = Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.Compilance;
						break;
					case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType.Executor:
						enStage = Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.Builder;
						break;
					case Elrevia.Together.DesignPatterns.InternalAPI.Templet.TempletErrorType.Loader:
						enStage = Elrevia.Together.OpenAPI3.DesignPatterns.PatternErrorStage.Evaluation;
						break;
				}
				return enStage;
			}
		}

		public string Message
		{
			get { return m_objError.Message; }
		}

		public string Source
		{
			get { return m_objError.Source; }
		}

		public string Detail
		{
			get { return m_objError.Detail; }
		}
	}
}
