using System;
using Elrevia.Eco.Internal.BoldQueue;

namespace Elrevia.Eco.Internal.BoldEnvironment
{
	/// <summary>
	/// What the framework asks of the program it runs in: a name, a display queue, questions to the user and
	/// messages. This plain configuration serves a program without a user interface: it answers no to every
	/// question and writes messages to the console.
	/// </summary>
	public class TBoldEnvironmentConfiguration
	{
		TBoldQueue queue;
		protected internal bool QueueFinalized;

		protected internal virtual TBoldQueue CreateQueue() => null;
		protected internal bool QueueAssigned() => queue != null;
		protected internal TBoldQueue GetRawQueue() => queue;
		protected internal void SetQueue(TBoldQueue Value) => queue = Value;

		public virtual TBoldQueue Queue => queue;
		public virtual string Name => "Default";
		public virtual bool AskUser(string Text) => false;
		public virtual void ProcessMessages() { }
		public virtual void ShowMessage(string s) => Console.WriteLine(s);
	}

	public class Unit
	{
		/// <summary>Set by the WinForms environment's installer.</summary>
		public static TBoldEnvironmentConfiguration BoldInternalWinFormsConfiguration;
		static TBoldEnvironmentConfiguration defaultConfiguration;

		/// <summary>The installed WinForms configuration, else the plain one.</summary>
		public static TBoldEnvironmentConfiguration BoldEffectiveEnvironment() =>
			BoldInternalWinFormsConfiguration ?? (defaultConfiguration ??= new TBoldEnvironmentConfiguration());
	}
}
