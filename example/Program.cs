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
                case "010": return StartPlugin(new Ixtelin.Device.UI.RzDeviceUI(), model);
                case "012": return Array.IndexOf(Environment.GetCommandLineArgs(), "macro") > 0
                        ? StartMacroPlugin(new Ixtelin.MayaMiniAnalog.UI.MayaMiniAnalog("macro"), model)
                        : StartPlugin(new Ixtelin.MayaMiniAnalog.UI.MayaMiniAnalog(), model);
                default: throw new ArgumentException("Unknown part: " + part);
            }
        }

        private static UIElement StartPlugin(PluginBase plugin, PluginModel model)
        {
            plugin.GetSetPluginModel = model;
            plugin.OnPluginStart();
            return plugin.GetUiContent();
        }

        /// <summary>
        /// The macro-mode start ("NNN macro" on the command line): the host's macro editor creates
        /// the plug-in through its (string forMacro) constructor, which loads the key data on its
        /// own, and takes its content without starting it.
        /// </summary>
        private static UIElement StartMacroPlugin(PluginBase plugin, PluginModel model)
        {
            plugin.GetSetPluginModel = model;
            return plugin.GetUiContent();
        }
    }
}
