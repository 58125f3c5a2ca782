/*
 * Defines the "Create stub" pattern, which asks for an interface and a comment and then processes
 * either that interface or, when none is chosen, each entry getImplementList returns for the
 * container. Prepare must run before Apply: it registers both input parameters and publishes their
 * editing grid under the "$ui" property, and Apply reads the chosen values back by the same
 * INTERFACE and COMMENT names. A chosen interface must be abstract, and an empty implement list is
 * reported as an error.
 */
using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet.UI;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignPatterns.Core.Pattern
{
	public class CreateStub : BaseStub
	{
		/// <summary>
		/// Returned as UPID, so this text is also the key under which PatternToolSmithAccess
		/// registers the pattern.
		/// </summary>
		public const string NAME = "Create stub";
		public const string INTERFACE = "interface";
		public const string COMMENT = "comment";
		private Elrevia.Together.DesignPatterns.Core.Registry.IO.Header header;

		public CreateStub()
		{
			this.header = new StubHeader();
		}

		public override string UPID
		{
			get { return NAME; }
		}

		internal override Elrevia.Together.DesignPatterns.Core.Registry.IO.Header Header
		{
			get { return this.header; }
		}

		public override bool Prepare()
		{
			if (base.Prepare())
			{
				this.Params.AddInputParameter(new TempletInputParameter(INTERFACE,
					TempletVariableType.TVT_ModelElement, INTERFACE,
					DPResources.GetString("Templet.ImplementedInterface_Description"), null, null));
				this.Params.AddInputParameter(new TempletInputParameter(COMMENT,
					TempletVariableType.TVT_String, COMMENT,
					DPResources.GetString("Templet.OperationComment_Description"), null, null));
				TempletParametersGrid grid = new TempletParametersGrid(this.Params);
				this.GetProperties()["$ui"] = grid.UI;
				return true;
			}
			return false;
		}

		public override bool Apply()
		{
			try
			{
				Entity interf = this.GetEntity(INTERFACE);
				string comment = this.GetProperties()[COMMENT] as string;
				if (interf == null)
				{
					ArrayList implementList = this.getImplementList(this.Container);
					if (implementList.Count == 0)
					{
						this.addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_interface", INTERFACE), "Apply");
						return false;
					}
					bool done = true;
					for (int i = 0; i < implementList.Count; i++)
					{
						// The &= operator does not short-circuit, so every entry is processed even
						// after one fails, and the result is true only when all of them succeeded.
						done &= this.ProcessInterface(implementList[i] as Entity, null, comment);
					}
					return done;
				}
				else
				{
					if (!this.IsAbstract(interf))
					{
						this.addError(TempletErrorType.Executor, DPResources.GetString("$error_proxy_abstract", INTERFACE), "Apply");
						return false;
					}
					return this.ProcessInterface(interf, null, comment);
				}
			}
			catch (Exception)
			{
				// Any exception during processing reaches the caller only as a false result, with
				// no error added.
				return false;
			}
		}
	}
}
