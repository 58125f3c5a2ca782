/*
 * Checks EcoOptions against the IDE. Register.IDERegister must set the Sku to Cap before raising
 * SkuSet. AlwaysShowVisualisation is read from the ECO\General subkey under the BaseRegistryKey of
 * the registered IOTAService, and defaults to true when the value is absent.
 */
using System;
using Elrevia.Eco.IDEUtils;
using Elrevia.Studio.ToolsAPI;
using Microsoft.Win32;
using Xunit;

namespace Elrevia.Eco.IDEUtils.Tests
{
    public class EcoOptionsTests
    {
        /// <summary>
        /// Only BaseRegistryKey matters to these tests.
        /// </summary>
        class Service : IOTAService
        {
            public string BaseRegistryKey { get; set; }
            public string BinDirectory { get; set; }
            public event FileNotificationHandler FileNotification;
        }

        [Fact]
        public void IDERegisterSetsCapBeforeTellingListeners()
        {
            EcoOptions.SKU seen = EcoOptions.SKU.UnInitialized;
            // The listener reads Sku at the moment the event is raised, so seen shows whether Cap
            // was already set.
            SetSkuEventHandler listener = () => seen = EcoOptions.Sku;
            EcoOptions.SkuSet += listener;
            // The handler is removed even if registering throws, so the static event keeps no test
            // listener.
            try { Register.IDERegister(); }
            finally { EcoOptions.SkuSet -= listener; }
            Assert.Equal(EcoOptions.SKU.Cap, seen);
            Assert.Equal(EcoOptions.SKU.Cap, EcoOptions.Sku);
        }

        [Fact]
        public void AlwaysShowVisualisationIsReadFromTheIdesRegistryKey()
        {
            // A fresh key for each run, so the value read at the start is always the default.
            string baseKey = @"Software\ElreviaTests\" + Guid.NewGuid().ToString("N");
            ElreviaIDE.AddService(typeof(IOTAService), new Service { BaseRegistryKey = baseKey });
            try
            {
                Assert.True(EcoOptions.AlwaysShowVisualisation); // no key yet: the default
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(baseKey + @"\ECO\General"))
                {
                    // The string "False" turns the option off. Deleting the value brings back the
                    // default.
                    k.SetValue("AlwaysShowVisualisation", "False");
                    Assert.False(EcoOptions.AlwaysShowVisualisation);
                    k.DeleteValue("AlwaysShowVisualisation");
                    Assert.True(EcoOptions.AlwaysShowVisualisation);
                }
            }
            finally
            {
                // The false argument means no exception is thrown if the key tree is already gone.
                Registry.CurrentUser.DeleteSubKeyTree(baseKey, false);
            }
        }
    }
}
