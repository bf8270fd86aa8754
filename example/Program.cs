using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Contract.LightingEffectsLib;

namespace Example
{
    /// <summary>
    /// Does the host's part: once the application runs, creates the plug-in of the part whose number
    /// is given, hands it the plug-in model, starts it and shows its content in a window holding
    /// "pluginContent" and the host's other elements that parts look up by name.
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
            window.SetResourceReference(Control.BackgroundProperty, "solidWindowBackground");
            window.SetResourceReference(Control.ForegroundProperty, "solidStandardText");
            NameScope.SetNameScope(window, new NameScope());
            var hostPanel = new StackPanel();
            Hold(window, hostPanel, "MainTabMenu", new Ixtelin.Synapse3.DynamicTabMenuControl.TabMenu { DataContext = new Ixtelin.Synapse3.DynamicTabMenuControl.TabMenuVM() });
            Hold(window, hostPanel, "cmbProfile", new ComboBox());
            Hold(window, hostPanel, "txtEditProfile", new TextBox());
            Hold(window, hostPanel, "lstButtonList", new ListBox());
            var assignments = Hold(window, hostPanel, "pnlButtonAssignments", new StackPanel { Visibility = Visibility.Collapsed });
            Hold(window, assignments, "ButtonAssignmentFunctions", new ListBox());
            var shell = new DockPanel();
            DockPanel.SetDock(hostPanel, Dock.Left);
            shell.Children.Add(hostPanel);
            DockPanel.SetDock(Hold(window, shell, "bottomProductCover", new Grid()), Dock.Bottom);
            var pluginContent = Hold(window, shell, "pluginContent", new ContentControl());
            var root = new Grid();
            root.Children.Add(shell);
            // Shown over the window while a part's tutorial window is active; a click on it closes that window.
            Hold(window, root, "overlayBorder", new Border { Background = Brushes.Transparent, Visibility = Visibility.Hidden });
            window.Content = root;

            // The host creates plug-ins from its running UI thread: the workers a part starts report back on it.
            app.Startup += (sender, e) =>
            {
                pluginContent.Content = Start(part);
                window.Show();
            };
            app.Run();
        }

        /// <summary>
        /// Holds one of the host's elements in the window under its name, where parts find it:
        /// FindName looks in the window's name scope, FindElementByName in its logical tree.
        /// </summary>
        private static T Hold<T>(Window window, Panel panel, string name, T element) where T : FrameworkElement
        {
            element.Name = name;
            window.RegisterName(name, element);
            panel.Children.Add(element);
            return element;
        }

        /// <summary>Creates and starts the part, as the host does, and returns its content.</summary>
        private static UIElement Start(string part)
        {
            var model = new PluginModel { Name = "Part " + part };
            switch (part)
            {
                case "001": return StartPlugin(new Ixtelin.Rhonda.UI.RzRhondaUI(), model);
                case "002": return StartPlugin(new Ixtelin.Elsa.UI.DeviceUI(), model);
                case "003": return StartPlugin(new Ixtelin.Chelsea.UI.RzChelseaUI(), model);
                case "004": return StartPlugin(new Ixtelin.NoaT3.UI.RzNoaT3UI(), model);
                case "005": return StartPlugin(Array.IndexOf(Environment.GetCommandLineArgs(), "macro") > 0 ? new Ixtelin.Keyboard.UI.RzKeyboardUI("macro") : new Ixtelin.Keyboard.UI.RzKeyboardUI(), model);
                case "006": return StartPlugin(new Ixtelin.KrystalT2.UI.RzKrystalT2UI(), model);
                case "007": return StartJamieChroma();
                case "008": return StartMouse();
                case "009": return StartPlugin(new Ixtelin.Camera.UI.RzCameraUI(), model);
                case "010": return StartPlugin(new Ixtelin.Device.UI.RzDeviceUI(), model);
                case "011": return StartPlugin(new Ixtelin.Kitty.UI.RzKittyUI(), model);
                case "012": return Array.IndexOf(Environment.GetCommandLineArgs(), "macro") > 0
                        ? StartMayaMiniAnalogMacro(model)
                        : StartPlugin(new Ixtelin.MayaMiniAnalog.UI.MayaMiniAnalog(), model);
                case "013": return StartGlitterWireless(Environment.GetCommandLineArgs());
                case "014": return StartElsa();
                case "015": return StartJanet();
                default: throw new ArgumentException("Unknown part: " + part);
            }
        }

        /// <summary>Part 014, as Chroma Studio sets it up: one view per region of the cooler (0 the pump, 1 the fans),
        /// each built, placed on the studio canvas, with the studio's view model as DataContext, and turned by its
        /// rotate button.</summary>
        private static UIElement StartElsa()
        {
            var studio = new Ixtelin.Synapse3.ChromaStudioViewModel.ChromaStudioVM();
            var canvas = new Canvas { DataContext = studio };
            for (int region = 0; region < 2; region++)
            {
                var deviceInfo = new DeviceInfo { Name = "Part 014", Product_ID = 14, Edition_ID = 128 };
                var elsa = new Ixtelin.Synapse3.ChromaStudio.Elsa.Elsa(deviceInfo);
                elsa.IntializeDevice<object>(region, null);
                studio.ChromaConnectedDevices.Add(deviceInfo);
                canvas.Children.Add(elsa);
                elsa.SetPositioning(new DevPos { X = 1, Y = 1 + region * 6 });
                JoinHover(elsa);
                // The studio turns the view when its rotate button is clicked; RemoveSelection first takes
                // the snapshot of the LEDs that the turned drawing takes their state from.
                ((Button)elsa.FindName("buttonChromaRotate")).Click += (sender, e) => { elsa.RemoveSelection(); elsa.Rotate(); };
            }
            return canvas;
        }

        /// <summary>Part 015, as Chroma Studio sets it up: the view, its layout chosen, placed on the studio canvas.</summary>
        private static UIElement StartJanet()
        {
            var deviceInfo = new DeviceInfo { Name = "Part 015", Product_ID = 15, Layout = 1 };
            var janet = new Ixtelin.Synapse3.ChromaStudio.JanetChromaT2V2_Halo.JanetChromaT2V2_Halo(deviceInfo);
            janet.InitializeLayouts(deviceInfo);
            var canvas = new Canvas();
            canvas.Children.Add(janet);
            janet.SetPositioning(new DevPos { X = 1, Y = 1 });
            JoinHover(janet);
            return canvas;
        }

        /// <summary>
        /// As the studio does: the pointer entering a device view shows its hover look (013: with its rotate button),
        /// leaving it takes the look away.
        /// </summary>
        private static void JoinHover(UserControl view)
        {
            var device = (Ixtelin.Synapse3.ChromaStudio.ControlInterface.ControlInterface)view;
            view.MouseEnter += (sender, e) => device.toggleHoverStyle(true);
            view.MouseLeave += (sender, e) => device.toggleHoverStyle(false);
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
        /// own and builds no view of its own, and hosts the plug-in's customize view, opened as the
        /// macro editor's, over the plug-in's view model.
        /// </summary>
        private static UIElement StartMacroPlugin(PluginBase plugin, PluginModel model)
        {
            plugin.GetSetPluginModel = model;
            object viewModel = plugin.GetUiContent().DataContext;
            ICustomizeView view = plugin.GetCustomizeView();
            view.SetDataContext(viewModel);
            view.SetIsFromMacro(true, viewModel);
            view.SetMacroName("Macro 1");
            return view.GetUserContrl();
        }

        /// <summary>
        /// Part 012 in the macro editor: the editor answers the plug-in's MacroDataLoaded by having
        /// its MainControl load the key status (base layer) on the UI thread, for the customize view.
        /// </summary>
        private static UIElement StartMayaMiniAnalogMacro(PluginModel model)
        {
            var plugin = new Ixtelin.MayaMiniAnalog.UI.MayaMiniAnalog("macro");
            var mainControl = (Ixtelin.MayaMiniAnalog.UI.MainControl)plugin.GetUiContent();
            UtilityFunctions.MacroDataLoaded += () => mainControl.Dispatcher.Invoke(() => mainControl.LoadKeysStatus(false));
            return StartMacroPlugin(plugin, model);
        }

        /// <summary>
        /// Starts a device's customize view as the host does: hands it the view model and a selected
        /// profile, which the view maps again as on the device's profile switch, then the button groups
        /// of the profile it ends up with, and binds the assignments once the view stands in the window
        /// (it finds the host's panels there by name). With "macro" on the command line the view opens
        /// as the macro editor's.
        /// </summary>
        private static UIElement StartCustomizeView(IRzConfiguratorPlugin plugin, object viewModel, params ButtonGroup[] groups)
        {
            // The plug-ins answer GetCustomizeView with null: the host drives the panel GetUiContent returns.
            ICustomizeView view = (ICustomizeView)plugin.GetUiContent();
            bool forMacro = Array.IndexOf(Environment.GetCommandLineArgs(), "macro") > 0;
            var profile = new Profile { Name = "Default", ProfileId = Guid.NewGuid() };
            view.SetDataContext(viewModel);
            view.ClearProfileList();
            view.AddProfileInProfileList(profile, viewModel);
            view.SetSelectedProfile(profile, viewModel);
            // The service reports the device's profile switch: the view maps the profile anew, and
            // the groups handed over below belong to that mapped profile.
            view.SetProfileOnProfileChangeMapping(profile.ProfileId, viewModel);
            view.SetIsDual(false, viewModel);
            if (forMacro)
            {
                view.SetIsFromMacro(true, viewModel);
                view.SetMacroName("Macro 1");
            }
            foreach (var group in groups)
                ((ObservableCollection<ButtonGroup>)view.GetSetButtonGroup(viewModel)).Add(group);
            plugin.OnPluginStart();
            view.GetUserContrl().Loaded += (sender, e) => view.AssignmentBinding();
            return plugin.GetUiContent();
        }

        private static ButtonGroup NewButtonGroup(string name, params ButtonModel[] buttons)
        {
            return new ButtonGroup { GroupName = name, ButtonList = new ObservableCollection<ButtonModel>(buttons) };
        }

        private static ButtonModel NewButtonModel(string key, string value, string assignment = "DEFAULT")
        {
            return new ButtonModel { ButtonKey = key, DefaultValue = value, Assignment = assignment, AssignmentValue = value, IsVisible = true };
        }

        /// <summary>
        /// Part 007: the keyboard view (the host's assignment panels it looks up by name stand in the
        /// window), with the host's dial ("console view") switch driving ShowPanels/HidePanels.
        /// </summary>
        private static UIElement StartJamieChroma()
        {
            var plugin = new Ixtelin.Synapse3.JamieChromaCustomizeView.RzJamieChromaTopView();
            var vm = new Ixtelin.Synapse3.ViewModel.JamieChromaVM();
            var view = (Ixtelin.Synapse3.JamieChromaCustomizeView.JamieChromaCustomizeViewEUR)plugin.GetUiContent();
            var content = StartCustomizeView(plugin, vm,
                NewButtonGroup("KEYBOARD", NewButtonModel("Key_Enter", "Enter"), NewButtonModel("Key_Left_ALT", "Alt"), NewButtonModel("Key_A", "A"),
                    NewButtonModel("Key_Window", "Windows"), NewButtonModel("Key_Function", "Fn"), NewButtonModel("MEDIA_PREV", "Previous Track")),
                NewButtonGroup("MULTIMEDIA", NewButtonModel(ButtonKeyType.Hot_Key_40.GetStringValue(), "Volume Down", "MULTIMEDIA"),
                    NewButtonModel(ButtonKeyType.Hot_Key_41.GetStringValue(), "Mute", "MULTIMEDIA"),
                    NewButtonModel(ButtonKeyType.Hot_Key_42.GetStringValue(), "Volume Up", "MULTIMEDIA")));
            var consoleView = new CheckBox { Content = "Dial" };
            consoleView.SetBinding(ToggleButton.IsCheckedProperty, new Binding("ConsolViewChecked") { Source = vm });
            vm.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(vm.ConsolViewChecked)) return;
                if (vm.ConsolViewChecked) view.ShowPanels(); else view.HidePanels();
            };
            var host = new DockPanel();
            host.Children.Add(consoleView);
            host.Children.Add(content);
            return host;
        }

        /// <summary>
        /// Part 008: the top view of a right-handed mouse, with the buttons of a profile the host holds: mouse button 4
        /// holds a saved keyboard assignment, mouse button 5 the recorded macro, which is not on the on-board memory;
        /// the host answers the view's unsaved-changes question.
        /// </summary>
        private static UIElement StartMouse()
        {
            var plugin = new Ixtelin.Synapse3.Mouse.RzMouseView();
            ((Ixtelin.Synapse3.Mouse.MouseTopViewControl)plugin.GetUiContent()).CheckDirtyChanges += () => false;
            var vm = new Ixtelin.Synapse3.Advanced.ViewModel.MouseVM();
            vm.GetMouse.IsRightHanded = true;
            var mouseButton4 = NewButtonModel("MouseButton4", "Mouse Button 4", "KEYBOARD FUNCTION");
            mouseButton4.AssignmentValue = "Ctrl + C";
            mouseButton4.IsMapped = true;
            var mouseButton5 = NewButtonModel("MouseButton5", "Mouse Button 5", "MACRO");
            mouseButton5.AssignmentValue = "Macro 1";
            mouseButton5.IsMapped = mouseButton5.IsMacro = mouseButton5.IsInvalidForOBM = true;
            return StartCustomizeView(plugin, vm,
                NewButtonGroup("TOP VIEW", NewButtonModel("LeftClick", "Left Click"), NewButtonModel("RightClick", "Right Click"), NewButtonModel("ScrollClick", "Scroll Click"),
                    NewButtonModel("ScrollUp", "Scroll Up"), NewButtonModel("ScrollDown", "Scroll Down"), mouseButton4, mouseButton5));
        }

        /// <summary>
        /// Part 013, as Chroma Studio shows a device on a box port: the view gets the device and the
        /// port, is placed on the studio canvas, reads the studio's view model and is turned by its
        /// rotate button. The second argument
        /// picks the port's layout: "strip" (default), "fan", or "2" to "4" for a strip bent into
        /// that many segments.
        /// </summary>
        private static UIElement StartGlitterWireless(string[] commandLine)
        {
            string layout = commandLine.Length > 2 ? commandLine[2] : "strip";
            int segments;
            int[] segmentLEDs = { 8, 5, 6, 4 };
            const int singleStripLEDs = 10;
            int.TryParse(layout, out segments);
            segments = Math.Min(segments, segmentLEDs.Length);
            var strip = new Contract.ChromaBoxLib.PortSetting();
            for (int id = 1; id <= Math.Max(segments, 1); id++)
            {
                strip.LedSettings.Add(new Contract.ChromaBoxLib.LedSetting { LedID = id, LedCount = segments > 1 ? segmentLEDs[id - 1] : singleStripLEDs });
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
            // The studio turns the view when its rotate button, shown on hover, is clicked.
            ((Button)view.TryFindResource("btnChromaRotate")).Click += (sender, e) => view.Rotate();
            var canvas = new Canvas();
            canvas.Children.Add(view);
            // A single strip's turns reach its length (its LEDs and two more, 40 each) to the left and above its
            // place: it stands that far in, so that every turn stays on the canvas.
            int place = layout != "fan" && segments <= 1 ? singleStripLEDs + 2 : 5;
            view.SetPositioning(new Contract.LightingEffectsLib.DevPos { X = place, Y = place });
            JoinHover(view);
            return canvas;
        }
    }
}
