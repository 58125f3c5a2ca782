using System;
using Elrevia.Eco.IDEUtils;
using Elrevia.Studio.ToolsAPI;
using Microsoft.Win32;

// Plays the installer and the IDE around the IDE utilities:
//   Elrevia.Eco.IDEUtils.Example.exe BASEREGISTRYKEY [AlwaysShowVisualisation value to store | -]
// "-" (or no second argument) removes the stored preference.
class Program
{
    class Service : IOTAService
    {
        public string BaseRegistryKey { get; set; }
        public string BinDirectory { get; set; }
        public event FileNotificationHandler FileNotification;
    }

    static void Main(string[] args)
    {
        string baseKey = args[0];
        // The installer's part: register the edition; the IDE listens for it.
        EcoOptions.SkuSet += () => Console.WriteLine("SkuSet: edition is " + EcoOptions.Sku);
        Console.WriteLine("edition before IDERegister: " + EcoOptions.Sku);
        Register.IDERegister();

        // The IDE's part: offer its service and keep the user's preference under its registry key.
        ElreviaIDE.AddService(typeof(IOTAService), new Service { BaseRegistryKey = baseKey });
        using (RegistryKey k = Registry.CurrentUser.CreateSubKey(baseKey + @"\ECO\General"))
        {
            if (args.Length > 1 && args[1] != "-")
                k.SetValue("AlwaysShowVisualisation", args[1]);
            else
                k.DeleteValue("AlwaysShowVisualisation", false);
            Console.WriteLine("stored AlwaysShowVisualisation: " + (k.GetValue("AlwaysShowVisualisation") ?? "(none)"));
        }
        Console.WriteLine("EcoOptions.AlwaysShowVisualisation: " + EcoOptions.AlwaysShowVisualisation);
    }
}
