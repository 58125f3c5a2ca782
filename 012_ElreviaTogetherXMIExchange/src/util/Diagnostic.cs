/*
 * Provides static logging that is switched on by marker files. A debug log is opened only when
 * c:\test\xmi.debug exists. A timing log is opened only when c:\test\xmi.time exists, and it
 * appends to that same marker file. init must run before print or printTimeLog can produce
 * anything, and finish closes and clears both writers. While a writer is null, calls to it are
 * dropped silently. Messages from XMIException go to the IDE output pane as well as the log, while
 * other exceptions go to the log only.
 */
using System;
namespace Elrevia.Together.XMIExchange.util
{
	using System.IO;
	
	using Elrevia.Together.OpenAPI3.Model.Elements;
	
	public class Diagnostic
	{
		private static System.IO.StreamWriter fileMsg;
		private static System.IO.StreamWriter timeFileMsg;
		
		public static bool isDeveloperEnvironment()
		{
			bool ret = false;
			System.IO.FileInfo testFile = new System.IO.FileInfo("c:\\test\\xmi.debug");
			if (testFile != null)
			{
				if (testFile.Exists)
					ret = true;
			}
            
			return ret;
		}
		
		public static bool isTimeCounting()
		{
			bool ret = false;
			System.IO.FileInfo testFile = new System.IO.FileInfo("c:\\test\\xmi.time");
			if (testFile != null)
			{
				if (testFile.Exists)
					ret = true;
			}
			
			return ret;
		}
		
		public static void  init(System.String log)
		{
			if (isDeveloperEnvironment())
			{
                try
                {
                    // CreateText overwrites any existing file at log. On IOException, fileMsg is
                    // left as it was.
                    fileMsg = File.CreateText(log);
                }
                catch (IOException)
                {
                }
			}
            else
            {
                fileMsg = null;
            }
			
			if (isTimeCounting())
			{
                try
                {
                    // Timing lines are appended to the marker file itself, so the file keeps
                    // growing and keeps timing switched on for later runs.
                    timeFileMsg = File.AppendText("c:\\test\\xmi.time");
                }
                catch (IOException)
                {
                }
			}
            else
                timeFileMsg = null;
		}
		
		public static void  print(System.String message)
		{
            if (fileMsg != null)
                fileMsg.WriteLine(message);
        }
		
		public static void  printTimeLog(System.String message)
		{
			if (timeFileMsg != null)
			{
				timeFileMsg.WriteLine(message);
			}
		}
		
		public static void  printError(java.lang.Throwable exc)
		{
			if (exc is XMIException)
			{
				printError(exc.getMessage(), null, null);
			}
			else
			{
				System.String message = exc.getMessage();
				// An exception with a null or empty message produces no output at all.
				if (message == null || message.Length == 0)
					return ;
				print(message);
			}
		}
		
		public static void  printError(System.String message, UniqueName modelUin, UniqueName uin)
		{
			if (message == null || message.Length == 0)
				return ;
			print(message);
            // Unlike print, this also shows the message in the IDE's default output pane, even
            // when no log file is open.
            Elrevia.Together.OpenAPI3.IDECore.IdeCoreAccess.IdeOutput.DefaultPane.OutputText(message, true);
		}
		
		public static void  finish()
		{
			if (fileMsg != null)
			{
				fileMsg.Close();
				// Nulling the field after closing it turns later print calls into no-ops and lets
				// init open a fresh writer.
				fileMsg = null;
			}
            if (timeFileMsg != null) {
                timeFileMsg.Close();
                timeFileMsg = null;
            }
        }
    }
}
