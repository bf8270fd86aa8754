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
                case "013": return StartGlitterWireless(Environment.GetCommandLineArgs());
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
        /// Part 013, as Chroma Studio shows a device on a box port: the view gets the device and the
        /// port, is placed on the studio canvas, and reads the studio's view model. The second argument
        /// picks the port's layout: "strip" (default), "fan", or "2" to "4" for a strip bent into
        /// that many segments.
        /// </summary>
        private static UIElement StartGlitterWireless(string[] commandLine)
        {
            string layout = commandLine.Length > 2 ? commandLine[2] : "strip";
            int segments;
            int[] segmentLEDs = { 8, 5, 6, 4 };
            int.TryParse(layout, out segments);
            segments = Math.Min(segments, segmentLEDs.Length);
            var strip = new Contract.ChromaBoxLib.PortSetting();
            for (int id = 1; id <= Math.Max(segments, 1); id++)
            {
                strip.LedSettings.Add(new Contract.ChromaBoxLib.LedSetting { LedID = id, LedCount = segments > 1 ? segmentLEDs[id - 1] : 10 });
            }
            var fan = new Contract.ChromaBoxLib.PortSetting();
            fan.LedSettings.Add(new Contract.ChromaBoxLib.LedSetting { LedID = 1, LedCount = 12 });
            var port = new Contract.ChromaBoxLib.Port { PortID = 1, Layout = layout == "fan" ? "Fan" : "LEDStrip" };
            port.PortSettings["LEDStrip"] = strip;
            port.PortSettings["Fan"] = fan;

            var deviceInfo = new Ixtelin.Synapse3.Common.DeviceInfo { Name = "Glitter Wireless", Product_ID = 1301, Edition_ID = 0 };
            var view = new Ixtelin.Synapse3.ChromaStudio.GlitterWireless.GlitterWireless(deviceInfo)
            {
                DataContext = new Ixtelin.Synapse3.ChromaStudioViewModel.ChromaStudioVM()
            };
            view.IntializeDevice(0, port);
            var canvas = new Canvas();
            canvas.Children.Add(view);
            view.SetPositioning(new Contract.LightingEffectsLib.DevPos { X = 5, Y = 5 });
            return canvas;
        }
    }
}
