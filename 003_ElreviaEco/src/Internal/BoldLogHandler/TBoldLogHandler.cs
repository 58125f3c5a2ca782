/*
 * Hands each log call on to every registered receiver in registration order. The handler stores no
 * text, only the receiver list, so a line logged while no receiver is registered reaches none.
 */
using System;
using System.Collections.Generic;
using Elrevia.Eco.Logging;

namespace Elrevia.Eco.Internal.BoldLogHandler
{
	/// <summary>
	/// The framework's log: hands every session, line and progress step on to the registered receivers.
	/// </summary>
	public class TBoldLogHandler : ILogger
	{
		readonly List<ILogReceiver> receivers = new List<ILogReceiver>();

		public void RegisterLogReceiver(ILogReceiver logReceiver)
		{
			// A receiver registered twice is kept once, so it gets each call only once.
			if (!receivers.Contains(logReceiver)) receivers.Add(logReceiver);
		}

		public void UnregisterLogReceiver(ILogReceiver logReceiver) => receivers.Remove(logReceiver);

		void ForEach(Action<ILogReceiver> action)
		{
			// Loops over a copy, so a receiver that registers or unregisters during a call does
			// not disturb the loop; the change counts from the next call on.
			foreach (ILogReceiver receiver in receivers.ToArray()) action(receiver);
		}

		public void StartLog(string sessionName) => ForEach(r => r.StartLog(sessionName));
		public void EndLog() => ForEach(r => r.EndLog());
		public void Show() => ForEach(r => r.Show());
		public void Log(string s, LogType logType = LogType.Info) => ForEach(r => r.Log(s, logType));
		public void LogFmt(string s, object[] Args, LogType logType = LogType.Info) => Log(Elrevia.Vcl.SysUtils.Unit.Format(s, Args), logType);
		/// <summary>
		/// A separator is sent as an empty line of type Separator.
		/// </summary>
		public void Separator() => Log("", LogType.Separator);
		public void ProgressStep() => ForEach(r => r.ProgressStep());
		public int ProgressMax { set => ForEach(r => r.ProgressMax = value); }
		public int Progress { set => ForEach(r => r.Progress = value); }
		public string LogHeader { set => ForEach(r => r.LogHeader = value); }
	}
}
