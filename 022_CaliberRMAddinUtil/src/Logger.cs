/*
 * Appends timestamped INFO and ERROR entries to one log file, shared by the whole process through
 * static state. Initialize must run first: it creates the directory and the file and records the
 * path. Every write throws until that path is set. Each write opens the file for append, writes
 * one entry and closes it.
 */
using System;
using System.Text;
using System.IO;

namespace CaliberRMAddin.Util
{
	public class Logger
	{
		private const string LOG_FILENAME = "caliber_ide_int.log";
		private const string DATE_FORMATSTRING = "yyyy-MM-dd HH:mm:ss";
		private const string NODATE_FILLERTEXT = "                   ";

		private static string fileName = "";

		public static void Initialize(string logDirectory)
		{
			try
			{
				Directory.CreateDirectory(logDirectory);

				fileName = logDirectory;

				if (!logDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
					fileName = fileName + Path.DirectorySeparatorChar;

				fileName = fileName + LOG_FILENAME;

				if (!File.Exists(fileName))
				{
					StreamWriter writer = File.CreateText(fileName);
					writer.Close();

					LogInfo("Log file created");
				}
			}
			catch (Exception e)
			{
				// Clears the path so later writes report the log as uninitialized rather than
				// using a half-built path.
				fileName = "";
				throw e;
			}
		}

		public static void LogInfo(string infoText, bool showDate)
		{
			Log(infoText, "INFO", showDate);
		}

		public static void LogInfo(string infoText)
		{
			LogInfo(infoText, true);
		}

		public static void LogException(string message, Exception e)
		{
			LogError(message + "\r\nMessage - " + e.Message + "\r\nSource - " + e.Source + "\r\nException - " + e.GetType().FullName + "\r\n" + e.StackTrace);
		}

		public static void LogError(string errorText, bool showDate)
		{
			Log(errorText, "ERROR", showDate);
		}

		public static void LogError(string errorText)
		{
			LogError(errorText, true);
		}

		private static void Log(string text, string textType, bool showDate)
		{
			try
			{
				if (fileName.Equals(""))
					throw new Exception("Log file has not been initialized.  Call Initialize() before attempting to write to the log");

				StringBuilder sb = new StringBuilder();

				if (showDate)
				{
					sb.Append("[");
					sb.Append(DateTime.Now.ToString(DATE_FORMATSTRING));
					sb.Append("]");
				}
				else
				{
					sb.Append("  ");
					sb.Append(NODATE_FILLERTEXT);
				}

				sb.Append(" ");
				sb.Append(textType);
				sb.Append(": ");

				// Continuation lines are indented by the prefix width. A dated INFO prefix is 21 +
				// 1 + 4 + 2 = 28 characters, so each newline in the text is followed by 28 spaces.
				string formatPadding = "";

				for (int i = 0; i < sb.Length; i++)
					formatPadding += " ";

				sb.Append(text.Replace("\n", "\n" + formatPadding));

				// FileShare.ReadWrite lets other readers and writers keep the file open while this
				// entry is appended.
				StreamWriter log = new StreamWriter(File.Open(fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite));
				log.WriteLine(sb.ToString());
				log.Close();
			}
			catch (Exception e)
			{
				throw e;
			}
		}
	}
}
