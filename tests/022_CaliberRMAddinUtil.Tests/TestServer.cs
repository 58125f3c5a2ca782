using System;
using System.IO;
using Microsoft.Win32;
using Starbase.CaliberRM.Interop;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: the stand-in server reads the example's server.xml, and the add-in's
/// settings start empty in every test run.
/// </summary>
public static class TestServer
{
	public static readonly string Host = System.Net.Dns.GetHostName();

	static TestServer()
	{
		Environment.SetEnvironmentVariable(CaliberServer.DATA_FILE_VARIABLE, Path.Combine(Path.GetDirectoryName(typeof(TestServer).Assembly.Location), "server.xml"));
		Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Elrevia\CaliberRMAddin", false);
		Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrevia\CaliberRM SDK\5.1").Close();
		using (RegistryKey ide = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrevia\BDS\2.0"))
			ide.SetValue("RootDir", LogDirectory);
	}

	public static string LogDirectory { get { return Path.Combine(Path.GetTempPath(), "caliberrm-tests"); } }

	public static Session Login()
	{
		return new CaliberServerFactory().Create(Host).login3("alice", "secret", new CollectionFactory().Create(), "tests");
	}

	/// <summary>A requirement of the Web Shop's current baseline, in the given version.</summary>
	public static Requirement Get(Session session, int id, int major, int minor)
	{
		return (Requirement)session.get(new RequirementIDFactoryClass().Create1(id, major, minor, 1));
	}
}
