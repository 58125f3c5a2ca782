using System;
namespace Elrevia.Eco.Logging
{
	/// <summary>
	/// Level of a log message; Separator marks a break in the log, not a message level. Message is a line shown to
	/// the user as it is (the evolution form's log).
	/// </summary>
	public enum LogType{ Info, Detail, Warning, Error, Separator, Message}
	
	/// <summary>
	/// A log receiver receives logging messages from a logger.
	/// </summary>
	public interface ILogReceiver
	{
		void Clear();
		void Hide();
		void Log(string s, LogType logType);
		void ProgressStep();
		void Show();
		void StartLog(string sessionName);
		void EndLog();
		void Sync();
		void ProcessInterruption();
		/// <summary>
		/// Progress and ProgressMax are write-only, so a receiver cannot be asked for its progress.
		/// </summary>
		int ProgressMax {set;}
		int Progress {set;}
		string LogHeader {set;} 
	}

	/// <summary>
	/// A logger receives log messages from components, and it can forward them
	/// to the registered receivers.
	/// </summary>
	public interface ILogger
	{
		/// <summary>
		/// StartLog and EndLog bracket a named session; Log calls fall between them.
		/// </summary>
		void StartLog(string sessionName);
		void EndLog();
		void Log(string s, LogType logType);
		void Show();		
		void RegisterLogReceiver(ILogReceiver logReceiver);
		void UnregisterLogReceiver(ILogReceiver logReceiver);
	}
	
	public interface ILoggerAccess
	{
		ILogger DefaultLogger {get;}
	}
}
