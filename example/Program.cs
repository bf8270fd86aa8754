using System;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;

namespace Example
{
    /// <summary>
    /// Does the host's part: creates the plug-in of the part whose number is given, hands it the
    /// plug-in model, starts it and shows its content in a window holding "pluginContent".
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string part = args.Length > 0 ? args[0] : "010";
            var app = new Application();
            app.Resources.MergedDictionaries.Add(new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/Ixtelin.Synapse3.Host;component/HostResources.xaml")
            });

            var window = new Window { Title = "Part " + part, Width = 1200, Height = 800 };
            var pluginContent = new ContentControl();
            NameScope.SetNameScope(window, new NameScope());
            window.RegisterName("pluginContent", pluginContent);
            window.RegisterName("MainTabMenu", new Ixtelin.Synapse3.DynamicTabMenuControl.TabMenu { DataContext = new Ixtelin.Synapse3.DynamicTabMenuControl.TabMenuVM() });
            window.Content = pluginContent;
            pluginContent.Content = Start(part);
            app.Run(window);
        }

        /// <summary>Creates and starts the part, as the host does, and returns its content.</summary>
        private static UIElement Start(string part)
        {
            var model = new PluginModel { Name = "Part " + part };
            switch (part)
            {
                case "002": return StartPlugin(new Ixtelin.Elsa.UI.DeviceUI(), model);
                case "003": return StartPlugin(new Ixtelin.Chelsea.UI.RzChelseaUI(), model);
                case "009": return StartPlugin(new Ixtelin.Camera.UI.RzCameraUI(), model);
                case "001": return StartPlugin(new Ixtelin.Rhonda.UI.RzRhondaUI(), model);
                case "004": return StartPlugin(new Ixtelin.NoaT3.UI.RzNoaT3UI(), model);
                case "010": return StartPlugin(new Ixtelin.Device.UI.RzDeviceUI(), model);
                case "011": return StartPlugin(new Ixtelin.Kitty.UI.RzKittyUI(), model);
                case "005": return StartPlugin(Array.IndexOf(Environment.GetCommandLineArgs(), "macro") >= 0 ? new Ixtelin.Keyboard.UI.RzKeyboardUI("macro") : new Ixtelin.Keyboard.UI.RzKeyboardUI(), model);
                case "006": return StartPlugin(new Ixtelin.KrystalT2.UI.RzKrystalT2UI(), model);
                default: throw new ArgumentException("Unknown part: " + part);
            }
        }

        private static UIElement StartPlugin(PluginBase plugin, PluginModel model)
        {
            plugin.GetSetPluginModel = model;
            plugin.OnPluginStart();
            return plugin.GetUiContent();
        }
    }
}
