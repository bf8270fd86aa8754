/*
 * Renders one lighting device as a WPF control whose LEDs are Path shapes on one of several layout
 * canvases, and keeps each LED's editor state (selection, mapping, stored effect, row, column, tag
 * number) in attached properties on those paths rather than in separate collections.
 * GetCanvasBasedOnDevice picks the canvas from the stored device's layout, and InitializeLayouts
 * shows it and builds the cached LED query that the selection, pen, paint and undo/redo methods
 * enumerate, so it must run before them. Mouse tools hit-test paths by offsetting each path's
 * canvas position by the caller's left and top and testing it against a rectangle or point, while
 * presets match paths by row and column. Effects are stored per path and painted as fills unless
 * the live preview is on; in that case a loop started on Loaded and cancelled on Unloaded repaints
 * the paths from frames polled from the lighting hub. Most methods set Z-index 2 for selected
 * LEDs, 1 for mapped ones and 0 otherwise.
 */
namespace Ixtelin.Synapse3.ChromaStudio.JanetChromaT2V2_Halo
{
    using Ixtelin.Synapse3.ButtonPresets;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.CS.Common;
    using Ixtelin.Synapse3.EffectPropertiesBase;
    using Ixtelin.Synapse3.PresetGroups;
    using Ixtelin.Synapse3.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using ChromaUtilities;
    using Ixtelin.Synapse3.PreviewEffectUtilities;
    using System.Threading;
    using Contract.LightingEffectsLib;
    using Contract.Common;

    /// <summary>
    /// Interaction logic for JanetChromaT2V2_Halo.xaml
    /// </summary>
    public partial class JanetChromaT2V2_Halo : UserControl, ControlInterface.ControlInterface, LayoutInterface.LayoutInterface, ControlInterface.IControlInterface2
    {
        #region Private Data Members
        /// <summary>
        /// Used for connecting to LightingEffectsService
        /// </summary>
        private readonly LightingsHub _lighitngClient;

        /// <summary>
        /// Device canvas details
        /// </summary>
        private Canvas Product_JanetChromaT2V2;

        /// <summary>
        /// Represents the device selected to be displayed
        /// </summary>
        private DeviceInfo device;

        /// <summary>
        /// Deferred LINQ query built by InitializeLayouts over the active canvas's Path children
        /// that carry the LED flag and a tag number other than -1. Because it is never
        /// materialised, each foreach re-reads the canvas's current children and their attached
        /// values. It stays null until InitializeLayouts runs, so SelectLED, the pen and paint
        /// tools, SelectAllLEDs, UpdateEffectOnLightZone, GetSelectedLEDs and the undo/redo methods
        /// need that call first; a later InitializeLayouts replaces it with a query over the newly
        /// chosen canvas.
        /// </summary>
        private IEnumerable<Path> allDeviceLED_LEDProperty;

        /// <summary>
        /// For Effect Preview in chromastudio
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for a device.
        /// </summary>
        /// <param name="deviceInfo">Device info, passed from GetDevice</param>
        public JanetChromaT2V2_Halo(DeviceInfo deviceInfo)
        {
            // Must come first: it creates the named XAML elements, such as stkCanvasContainer,
            // that every canvas lookup searches. No canvas is chosen here; the active canvas field
            // stays null until GetCanvasBasedOnDevice runs from GetFrame or InitializeLayouts.
            this.InitializeComponent();
            // Pointing DataContext at the control itself lets bindings in the XAML resolve against
            // this control's own members.
            this.DataContext = this;
            // Sets the device field before any handler can run; GetFrame, every product-ID check
            // and every layout lookup read it, and GetCanvasBasedOnDevice dereferences it on its
            // first line.
            this.UpdateDeviceDetails(deviceInfo);

            // For Live Preview of Effect in Chroma Studio.
            this._lighitngClient = LightingsHub.Instance();

            // WPF can raise Loaded and Unloaded more than once as the control enters and leaves
            // the visual tree, so the preview loop is started and stopped for each pair rather
            // than once in the constructor.
            this.Loaded += this.DeviceLoaded;
            this.Unloaded += this.DeviceUnloaded;
        }

        /// <summary>
        /// Cancels and disposes the preview token source and nulls the field, so a second call is a
        /// no-op. The running GetFrame checks its token only at the top of each iteration, so it
        /// exits after the frame request or delay already in flight completes.
        /// </summary>
        private void DeviceUnloaded(object sender, RoutedEventArgs e)
        {
            // On the first Loaded the field still holds the source created by the field
            // initializer, which is cancelled and replaced without ever having been used.
            if (_cancellationToken != null)
            {
                // Cancel comes before Dispose so the token held by the loop observes the request;
                // nulling the field afterwards keeps a later call from cancelling a disposed
                // source, which would throw ObjectDisposedException.
                _cancellationToken.Cancel();
                _cancellationToken.Dispose();
                _cancellationToken = null;
            }
        }

        /// <summary>
        /// Starts the preview loop for this Loaded. The work is queued to the thread pool and
        /// immediately marshalled back with Dispatcher.Invoke, because GetFrame reads and writes
        /// Path elements that belong to the dispatcher's thread.
        /// </summary>
        private void DeviceLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A fresh source is needed on every Loaded, because Unloaded disposes the previous
                // one. A source still running from an earlier Loaded is cancelled first.
                this.DeviceUnloaded(sender, e);
                _cancellationToken = new CancellationTokenSource();
                var token = _cancellationToken.Token;
                // The task returned by StartNew is neither kept nor awaited, and the surrounding
                // try covers only the synchronous setup; anything GetFrame throws after its first
                // await does not reach the empty catch below.
                Task.Factory.StartNew(() =>
                {
                    // The async lambda runs on the UI thread, so each await inside GetFrame
                    // resumes there through the dispatcher's synchronization context, and Invoke
                    // returns to the pool thread as soon as the first await yields.
                    this.Dispatcher.Invoke(async () =>
                    {
                        // The token is taken when the lambda is queued, so this loop listens only
                        // to the source created by this Loaded.
                        await this.GetFrame(token);
                    });
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This is called for Effect Preview in Chroma Studio.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetFrame(CancellationToken token)
        {
            // Resolves the active canvas from the stored device's layout every time a loop starts,
            // so a layout change between Unloaded and Loaded is picked up; the call also shows the
            // layout's label path and copies device details onto the canvas.
            GetCanvasBasedOnDevice(device);
            // Each iteration polls one frame, paints it and waits PreviewDelegate.FrameTime.
            // Cancellation and a null device are checked only here, so a cancel that arrives
            // during an await takes effect on the next pass.
            while (true)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                if (device == null)
                {
                    return;
                }

                // Frames are requested for the device as converted by ConvertDevice; each
                // FramePixel carries a Row, a Col and a Color with alpha, red, green and blue
                // channels that are mapped onto paths below.
                var currentFrame = await this._lighitngClient.GetFrame(device.ConvertDevice());
                // A null or empty frame is replaced by one pixel per coordinate from GetAllLEDs,
                // all set to ChromaUtilities.GetEmptyColor, so the canvas is repainted with that
                // color rather than keeping the previous frame's colors. For this device that
                // gives 137 pixels.
                if (currentFrame == null || !currentFrame.Any())
                {
                    currentFrame = new List<FramePixel>();
                    GetAllLEDs(this.device).ForEach(x => currentFrame.Add(new FramePixel() { Color = ChromaUtilities.GetEmptyColor(), Col = x.Column, Row = x.Row }));
                }

                if (device.Product_ID != device.Product_ID)
                {
                    return;
                }

                foreach (var frame in currentFrame)
                {
                    // Every pixel scans all children of the active canvas, so a 137-pixel frame
                    // makes 137 full passes over the child list per tick. Matching uses row and
                    // column among paths whose tag number is not -1; the LED flag is not checked,
                    // so an LED path and any unflagged path sharing its coordinates are both
                    // painted.
                    IEnumerable<Path> childrens = Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => Convert.ToInt16(c.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToInt16(c.GetValue(CustomProperties.LED.Row)) == frame.Row && Convert.ToInt16(c.GetValue(CustomProperties.LED.Column)) == frame.Col);
                    if (childrens != null || childrens.Any())
                    {
                        childrens.ToList().ForEach(x =>
                        {
                            // Builds a new brush per matching path from the pixel's ARGB values
                            // and forces opacity to 0.5, the value other methods give mapped LEDs.
                            // Example: a pixel at row 2, column 5 with color (255, 10, 20, 30)
                            // fills each tagged path at (2, 5) with exactly that color.
                            x.Fill = new SolidColorBrush { Color = Color.FromArgb(frame.Color.Alpha, frame.Color.Red, frame.Color.Green, frame.Color.Blue) };
                            x.Opacity = 0.5;
                        });
                    }
                }

                // Awaiting the delay hands the UI thread back between frames; the next poll starts
                // once FrameTime has elapsed.
                await Task.Delay(PreviewDelegate.FrameTime);
            }
        }

        /// <summary>
        /// Setups the device to use based on device info.
        /// </summary>
        /// <param name="objDevice">Device info object that holds the data to setup the device.</param>
        private void GetCanvasBasedOnDevice(Contract.Common.Device objDevice)
        {
            // The objDevice argument is not read; the layout always comes from the stored device
            // field. GetCommonLayout's result is appended to the canvas name prefix, so a common
            // layout of 3 selects the canvas named with suffix _3, and when none exists the canvas
            // with suffix _1 is used.
            int layout = this.device.Layout.GetCommonLayout();
            this.Product_JanetChromaT2V2 = this.stkCanvasContainer.FindVisualChildren<Canvas>().Where(p => p.Name == "Product_JanetChromaT2V2_" + layout).FirstOrDefault();
            if (Product_JanetChromaT2V2 == null)
            {
                this.Product_JanetChromaT2V2 = this.stkCanvasContainer.FindVisualChildren<Canvas>().Where(p => p.Name == "Product_JanetChromaT2V2_" + 1).FirstOrDefault();
            }

            // The label path is looked up with the raw Layout value, not the GetCommonLayout
            // result used for the canvas, so its suffix can differ from the canvas's. A missing
            // label is left hidden, and labels shown earlier are hidden only by RemoveLayout.
            Path layoutPath = this.stkCanvasContainer.FindVisualChildren<Path>().Where(p => p.Name == string.Format("Text_{0}", this.device.Layout)).FirstOrDefault();
            if (layoutPath != null)
            {
                layoutPath.Visibility = System.Windows.Visibility.Visible;
            }

            // Copies product ID, edition, type, name and handle onto the chosen canvas; it returns
            // without doing anything when neither the layout canvas nor the _1 fallback exists,
            // which leaves the active canvas field null.
            this.SetLayoutDeviceDetails();
        }

        /// <summary>
        /// Gets the Device Canvas respective to the layout passed
        /// </summary>
        /// <param name="layout"></param>
        /// <returns></returns>
        public Canvas GetCanvasBasedOnLayout(uint layout)
        {
            // Same lookup and fallback as GetCanvasBasedOnDevice, but for any layout the caller
            // passes, and without touching the active canvas field, visibility or labels. Returns
            // null only when neither the requested canvas nor the _1 canvas exists.
            var parentLayout = layout.GetCommonLayout();
            Canvas productCanvas = this.stkCanvasContainer.FindVisualChildren<Canvas>().Where(p => p.Name == "Product_JanetChromaT2V2_" + parentLayout.ToString()).FirstOrDefault();
            if (productCanvas == null)
            {
                // Defaut Layout
                productCanvas = this.stkCanvasContainer.FindVisualChildren<Canvas>().Where(p => p.Name == "Product_JanetChromaT2V2_" + 1).FirstOrDefault();
            }

            return productCanvas;
        }

        /// <summary>
        /// Assigns the effect to the respestive LEDs 
        /// </summary>
        /// <param name="objSingleDevice"></param>
        /// <param name="objRegion"></param>
        /// <param name="objEffectType"></param>
        /// <param name="defaultColor"></param>
        /// <param name="effectToBeApplied"></param>
        public void AssignEffectToLED(KeyValuePair<Contract.Common.Device, List<Contract.LightingEffectsLib.DeviceCell>> objSingleDevice, EffectRegion objRegion, EffectType objEffectType, Color defaultColor, object effectToBeApplied)
        {
            // Runs only when the cell list belongs to this product. Paths are matched by row and
            // column against the list and must have a tag number other than -1; each match is then
            // handled by whether it carries the LED flag. While the live preview is on, no fill is
            // written anywhere in this method because the preview loop paints the paths, but
            // stored effects and flags still change.
            if (this.device.Product_ID == objSingleDevice.Key.Product_ID)
            {
                // The inner Any scans the whole cell list for every child, so the cost grows with
                // the number of children times the number of cells.
                foreach (Path p in this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => objSingleDevice.Value.Any(q => (q.Row == Convert.ToInt32(p.GetValue(CustomProperties.LED.Row)) && q.Col == Convert.ToInt32(p.GetValue(CustomProperties.LED.Column)))) && Convert.ToInt32(p.GetValue(CustomProperties.LED.TagNumber)) != -1))
                {
                    // Unflagged paths at a listed cell receive a color and the effect; the
                    // LED-flagged path at the same cell goes to the else branch, where it is
                    // marked mapped and colored only when no other path shares its tag number.
                    if (!Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)))
                    {
                        // To Update effects
                        if (objRegion.Colors.Count > 0)
                        {
                            // Wave
                            if (objEffectType == EffectType.Wave || objEffectType == EffectType.Ripple)
                            {
                                // Here [0] is set for Wave, because we show Wave effect in preview based on Color1 only
                                if (objRegion.RandomColor)
                                {
                                    // Random Color
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        // Wave and Ripple with at least one color: RandomColor
                                        // takes priority and shows a fixed color string, otherwise
                                        // the first color is shown unless it is blank.
                                        p.Fill = new SolidColorBrush("#00ff00".ConvertStringToColor());
                                    }
                                }
                                else if (!objRegion.Colors[0].IsBlank)
                                {
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
                                    }
                                }
                                else
                                {
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        // Reached only when RandomColor is off and the first color
                                        // is blank, so Colors must then hold a second entry.
                                        // Example: Colors = [blank, (10, 20, 30)] fills the path
                                        // with RGB 10, 20, 30.
                                        p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[1].Red, objRegion.Colors[1].Green, objRegion.Colors[1].Blue));
                                    }
                                }
                            }
                            else
                            {
                                // Every other effect type with colors shows only the first color,
                                // or transparent when it is blank; any later entries are ignored.
                                if (objRegion.Colors[0].IsBlank)
                                {
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        p.Fill = new SolidColorBrush(Colors.Transparent);
                                    }
                                }
                                else
                                {
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With an empty color list, Reactive shows the caller's defaultColor,
                            // Ripple is recolored only when RandomColor is set and otherwise keeps
                            // its current fill, and every other type gets a fixed color string.
                            // Wave has no case of its own here, so an empty-colored Wave takes
                            // that last branch.
                            if (objEffectType == EffectType.Reactive)
                            {
                                if (!ChromaSettings.IsPreviewEnabled)
                                {
                                     p.Fill = new SolidColorBrush(defaultColor);
                                }
                            }
                            else if (objEffectType == EffectType.Ripple)
                            {
                                if (objRegion.RandomColor && !ChromaSettings.IsPreviewEnabled)
                                {
                                    // Random Color
                                    p.Fill = new SolidColorBrush("#00ff00".ConvertStringToColor());
                                }
                            }
                            else
                            {
                                if (!ChromaSettings.IsPreviewEnabled)
                                {
                                    p.Fill = new SolidColorBrush("#474747".ConvertStringToColor());
                                }
                            }
                        }

                        // The value stored here is what getSelectedLEDEffect,
                        // HighlightSameEffectLED and getSelectedLightZones read back; it replaces
                        // whatever effect or empty-string marker the path held.
                        p.SetValue(CustomProperties.LED.CurrentEffect, (effectToBeApplied).getDeepCopyProperties());
                    }
                    else
                    {
                        // To Update Selected LED
                        p.SetValue(CustomProperties.LED.IsMapped, true);
                        // Z-index 1 places mapped LEDs above unmapped ones at 0 and below selected
                        // ones at 2, the same levels DeselectedAreaofLED and the pen tool restore.
                        Panel.SetZIndex(p, 1);
                        p.SetValue(CustomProperties.LED.CurrentEffect, (effectToBeApplied).getDeepCopyProperties());

                        // The LED-flagged path is colored itself only when it is the sole path
                        // with its tag number. Example: if tag 12 is carried by this path and by
                        // an unflagged companion, the count is 2, so this path keeps its fill and
                        // the companion, when its coordinates are in the list, is colored by the
                        // first branch.
                        if (this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => Convert.ToInt16(c.GetValue(CustomProperties.LED.TagNumber)) == Convert.ToInt16(p.GetValue(CustomProperties.LED.TagNumber))).Count() == 1)
                        {
                            // Half opacity matches the look UpdateEffectOnLightZone gives mapped
                            // LEDs; ClearEffects sets it back to 1.
                            p.Opacity = 0.5;
                            if (objRegion.Colors.Count > 0)
                            {
                                // Starlight falls back through its colors: first color, else the
                                // second, else transparent when both are blank. Example: [blank,
                                // blank] gives transparent and [blank, (5, 6, 7)] gives RGB 5, 6,
                                // 7.
                                if (objEffectType == EffectType.Starlight)
                                {
                                    if (objRegion.Colors[0].IsBlank)
                                    {
                                        if (objRegion.Colors[1].IsBlank)
                                        {
                                            if (!ChromaSettings.IsPreviewEnabled)
                                            {
                                                p.Fill = new SolidColorBrush(Colors.Transparent);
                                            }
                                        }
                                        else
                                        {
                                            if (!ChromaSettings.IsPreviewEnabled)
                                            {
                                                p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[1].Red, objRegion.Colors[1].Green, objRegion.Colors[1].Blue));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!ChromaSettings.IsPreviewEnabled)
                                        {
                                            p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
                                        }
                                    }
                                }
                                else if (objEffectType == EffectType.Wave || objEffectType == EffectType.Ripple)
                                {
                                    // Same rule as in the unflagged branch: RandomColor first,
                                    // then the first color, then the second when the first is
                                    // blank.
                                    if (objRegion.RandomColor)
                                    {
                                        // Random Color
                                        if (!ChromaSettings.IsPreviewEnabled)
                                        {
                                            p.Fill = new SolidColorBrush("#00ff00".ConvertStringToColor());
                                        }
                                    }
                                    else if (!objRegion.Colors[0].IsBlank)
                                    {
                                        if (!ChromaSettings.IsPreviewEnabled)
                                        {
                                            p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
                                        }
                                    }
                                    else
                                    {
                                        if (!ChromaSettings.IsPreviewEnabled)
                                        {
                                            p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[1].Red, objRegion.Colors[1].Green, objRegion.Colors[1].Blue));
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other type with colors: transparent for a blank first
                                    // color, otherwise the first color.
                                    if (objRegion.Colors[0].IsBlank)
                                    {
                                        if (!ChromaSettings.IsPreviewEnabled)
                                        {
                                            p.Fill = new SolidColorBrush(Colors.Transparent);
                                        }
                                    }
                                    else if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                        p.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
                                    }
                                }
                            }
                            else
                            {
                                // With no colors, Wave and Ripple are recolored only for
                                // RandomColor and otherwise keep their fill; every other type,
                                // Reactive included, takes defaultColor.
                                if (objEffectType == EffectType.Wave || objEffectType == EffectType.Ripple)
                                {
                                    if (objRegion.RandomColor && !ChromaSettings.IsPreviewEnabled)
                                    {
                                        p.Fill = new SolidColorBrush("#00ff00".ConvertStringToColor());
                                    }
                                }
                                else
                                {
                                    if (!ChromaSettings.IsPreviewEnabled)
                                    {
                                         p.Fill = new SolidColorBrush(defaultColor);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// To check whether all LEDs are selected
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="objPreset"></param>
        /// <returns></returns>
        public bool checkAllSelected(uint productId, Presets objPreset)
        {
            // A different product ID returns true, so a check aimed at another product is answered
            // true by this device.
            if (productId != this.device.Product_ID)
            {
                return true;
            }

            // The All preset is recognised by its localized, upper-cased name, the same string
            // getQuickSelection assigns. For All, every visible LED-flagged path must already be
            // selected, tag -1 paths included, or the answer is false.
            if (objPreset.Name == MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
            {
                var Child = Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)) && p.Visibility == Visibility.Visible);

                if (Child != null)
                {
                    foreach (var c in Child)
                    {
                        if (!Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)))
                        {
                            return false;
                        }
                    }
                }
            }

            // keyboard , IE F Keys, Modifiers Etc.
            foreach (var objLED in objPreset.LEDs)
            {
                // Each preset coordinate must map to a visible LED-flagged path that is selected;
                // coordinates with no such path are skipped rather than failing the check.
                // Example: with (6, 12) hidden, a preset holding only that cell returns true. The
                // All preset's LED list is empty, so this loop adds nothing for it.
                Path ledPath = Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.Row)) == objLED.Row && Convert.ToInt16(p.GetValue(CustomProperties.LED.Column)) == objLED.Column && Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)) && p.Visibility == Visibility.Visible).FirstOrDefault();
                if (ledPath != null && !Convert.ToBoolean(ledPath.GetValue(CustomProperties.LED.IsSelectedProperty)))
                {
                    return false;
                }
            }

            // Reached when nothing unselected was found, which includes a preset whose cells are
            // all absent or hidden.
            return true;
        }

        /// <summary>
        /// To select the clicked LED
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedArea"></param>
        /// <returns></returns>
        public Path CheckClickedLED(double left, double top, Rect selectedArea)
        {
            // Considers every LED-flagged path, tag -1 ones included, in child order and returns
            // the first visible one whose offset rectangle touches the selection, so overlapping
            // LEDs resolve to the earliest child. Returns null when nothing is hit.
            IEnumerable<Path> allDeviceLED = Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)));
            Path selectedLED = null;
            foreach (Path objSingleLED in allDeviceLED)
            {
                // Determining distance from top edge
                var temptop = top + Canvas.GetTop(objSingleLED);

                // Determining distance from Left edge
                var templeft = left + Canvas.GetLeft(objSingleLED);
                // left and top shift the path's canvas position into the caller's coordinate
                // space. Example: left 100, top 50 and a 15-by-15 path at (20, 10) give the
                // rectangle (120, 60, 15, 15), which a 1-by-1 selection at (125, 65) intersects.
                Rect devicePart = new Rect(templeft, temptop, objSingleLED.Width, objSingleLED.Height);

                if (objSingleLED.IsVisible)
                {
                    if (selectedArea.IntersectsWith(devicePart) || devicePart.Contains(selectedArea))
                    {
                        selectedLED = objSingleLED;
                        break;
                    }
                }
            }

            return selectedLED;
        }

        /// <summary>
        /// Clears devices LEDs from the Current properties
        /// </summary>
        public void ClearEffects()
        {
            // Clears only selected paths whose tag number is not -1; mapped LEDs outside the
            // selection keep their effect. CurrentEffect goes back to string.Empty, the marker
            // other methods test for "no effect" by its type or its empty text. Z-index is left as
            // it was.
            this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1).ToList().ForEach(c =>
            {
                if (Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)))
                {
                    c.SetValue(CustomProperties.LED.CurrentEffect, string.Empty);
                    c.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                    c.SetValue(CustomProperties.LED.IsMapped, false);
                    if (!ChromaSettings.IsPreviewEnabled)
                    {
                        c.Fill = new SolidColorBrush(Colors.Transparent);
                    }

                    c.Opacity = 1;
                }
            });
        }

        /// <summary>
        /// Gets default quick selections layout
        /// </summary>
        /// <param name="objDeviceInfo"></param>
        /// <returns></returns>
        public PresetGroup getQuickSelection(DeviceInfo objDeviceInfo)
        {
            // Returns null for another product, so only the matching device produces a preset
            // group.
            if (objDeviceInfo.Product_ID != this.device.Product_ID) return null;
            DeviceInfo tempResult = this.device.ConvertToDeviceInfo();
            // The display name comes from an application resource keyed by product and edition, so
            // product 12 with edition 3 looks up "12_3"; a missing resource leaves Name null
            // because the null-conditional operator skips both ToString and ToUpper.
            tempResult.Name = System.Windows.Application.Current.TryFindResource(string.Format("{0}_{1}", objDeviceInfo.Product_ID, objDeviceInfo.Edition_ID))?.ToString().ToUpper();
            PresetGroup objPresetGroup = new PresetGroup() { PresetDevice = tempResult };

            // The All preset carries no coordinates; checkAllSelected and CheckPreset recognise it
            // by name and act on every LED instead.
            Presets objAllPreset = new Presets();
            objAllPreset.Name = MouseRegionsTypes.All.GetLocalizedValue().ToUpper();
            objAllPreset.IsSelected = false;
            objAllPreset.LEDs = new List<DeviceLED>();

            Presets objFunKey = new Presets();
            objFunKey.Name = KeyboardRegionsTypes.FunctionKeys.GetLocalizedValue().ToUpper();
            objFunKey.IsSelected = false;
            objFunKey.LEDs = new List<DeviceLED>();
            // Coordinates are (row, column), the order getSelectedLightZones passes Row and Column
            // in. Presets overlap: (2, 2) here is also an alpha cell, and light-bar cells (1, 1)
            // to (1, 10) all belong to the alpha preset too, so checking one preset can partly
            // select another.
            objFunKey.LEDs.Add(new DeviceLED(2, 2, Colors.Transparent));
            objFunKey.LEDs.Add(new DeviceLED(3, 2, Colors.Transparent));
            objFunKey.LEDs.Add(new DeviceLED(3, 3, Colors.Transparent));
            objFunKey.LEDs.Add(new DeviceLED(3, 4, Colors.Transparent));
            
            Presets objNavigationKeys = new Presets();
            objNavigationKeys.Name = KeyboardRegionsTypes.NavigationKeys.GetLocalizedValue().ToUpper();
            objNavigationKeys.IsSelected = false;
            objNavigationKeys.LEDs = new List<DeviceLED>();
            objNavigationKeys.LEDs.Add(new DeviceLED(4, 16, Colors.Transparent));
            objNavigationKeys.LEDs.Add(new DeviceLED(5, 15, Colors.Transparent));
            objNavigationKeys.LEDs.Add(new DeviceLED(5, 16, Colors.Transparent));
            objNavigationKeys.LEDs.Add(new DeviceLED(5, 17, Colors.Transparent));
         
            Presets objLightBarKeys = new Presets(); 
            objLightBarKeys.Name = KeyboardRegionsTypes.LightBar.GetLocalizedValue().ToUpper();
            objLightBarKeys.IsSelected = false;
            objLightBarKeys.LEDs = new List<DeviceLED>();
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 1, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 2, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 3, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 4, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 5, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 6, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 7, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 8, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 9, Colors.Transparent));
            objLightBarKeys.LEDs.Add(new DeviceLED(1, 10, Colors.Transparent));
         
            Presets objTopKeys = new Presets();
            objTopKeys.Name = KeyboardRegionsTypes.TopKeys.GetLocalizedValue().ToUpper();
            objTopKeys.IsSelected = false;
            objTopKeys.LEDs = new List<DeviceLED>();
            // Top keys cover row 0, columns 3 to 14, twelve cells; row 0 columns 0, 1, 15 to 17
            // and 19 to 23 from GetAllLEDs belong to no preset.
            objTopKeys.LEDs.Add(new DeviceLED(0, 3, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 4, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 5, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 6, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 7, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 8, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 9, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 10, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 11, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 12, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 13, Colors.Transparent));
            objTopKeys.LEDs.Add(new DeviceLED(0, 14, Colors.Transparent));

            Presets objNumKeys = new Presets();
            objNumKeys.Name = KeyboardRegionsTypes.NumberKeys.GetLocalizedValue().ToUpper();
            objNumKeys.IsSelected = false;
            objNumKeys.LEDs = new List<DeviceLED>();
            // Seventeen cells in columns 18 to 21 of rows 1 to 5; rows 3 and 4 stop at column 20
            // and row 5 starts at column 19.
            objNumKeys.LEDs.Add(new DeviceLED(1, 18, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(1, 19, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(1, 20, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(1, 21, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(2, 18, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(2, 19, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(2, 20, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(2, 21, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(3, 18, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(3, 19, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(3, 20, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(4, 18, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(4, 19, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(4, 20, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(5, 19, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(5, 20, Colors.Transparent));
            objNumKeys.LEDs.Add(new DeviceLED(5, 21, Colors.Transparent));

            Presets objAlphaKeys = new Presets();
            objAlphaKeys.Name = KeyboardRegionsTypes.AlphaKeys.GetLocalizedValue().ToUpper();
            objAlphaKeys.IsSelected = false;
            objAlphaKeys.LEDs = new List<DeviceLED>();
            // Seventy-two cells covering rows 1 to 5, columns 0 to 14, except (2, 14), (3, 0) and
            // (4, 14).
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 0, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 1, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 2, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 3, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 4, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 5, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 6, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 7, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 8, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 9, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 10, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 11, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 12, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 13, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(1, 14, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 0, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 1, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 2, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 3, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 4, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 5, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 6, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 7, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 8, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 9, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 10, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 11, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 12, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(2, 13, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 1, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 2, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 3, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 4, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 5, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 6, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 7, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 8, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 9, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 10, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 11, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 12, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 13, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(3, 14, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 0, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 1, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 2, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 3, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 4, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 5, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 6, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 7, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 8, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 9, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 10, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 11, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 12, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(4, 13, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 0, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 1, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 2, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 3, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 4, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 5, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 6, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 7, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 8, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 9, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 10, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 11, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 12, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 13, Colors.Transparent));
            objAlphaKeys.LEDs.Add(new DeviceLED(5, 14, Colors.Transparent));

            Presets objLogoKeys = new Presets();
            objLogoKeys.Name = MouseRegionsTypes.Logo.GetLocalizedValue().ToUpper();
            objLogoKeys.IsSelected = false;
            objLogoKeys.LEDs = new List<DeviceLED>();
            // The single cell (6, 12) is also the only row-6 entry in GetAllLEDs.
            objLogoKeys.LEDs.Add(new DeviceLED(6, 12, Colors.Transparent));

            // Presets appear in PresetsList in the order of these Add calls, not the order they
            // were built, with All first.
            objPresetGroup.PresetsList.Add(objAllPreset);
            objPresetGroup.PresetsList.Add(objFunKey);
            objPresetGroup.PresetsList.Add(objNavigationKeys);
            objPresetGroup.PresetsList.Add(objAlphaKeys);
            objPresetGroup.PresetsList.Add(objLightBarKeys);
            objPresetGroup.PresetsList.Add(objTopKeys);
            objPresetGroup.PresetsList.Add(objNumKeys);
            objPresetGroup.PresetsList.Add(objLogoKeys);

            return objPresetGroup;
        }


        /// <summary>
        /// Gets the currently Applied Effect on the device
        /// </summary>
        /// <returns></returns>
        public EffectPropertiesBase getSelectedLEDEffect()
        {
            // Collects every selected path, flagged or not, in child order and returns the effect
            // stored on the first one; effects on the other selected paths are not compared.
            // Returns null when nothing is selected or the first holds the empty-string marker.
            // The cast expects any non-empty CurrentEffect to be an EffectPropertiesBase.
            List<Path> currentSelection = this.Product_JanetChromaT2V2.Children.OfType<Path>().ToList().FindAll((Path p) =>
                    {
                        return Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsSelectedProperty));
                    });
            if (currentSelection.Count() > 0 && currentSelection[0].GetValue(CustomProperties.LED.CurrentEffect).ToString() != string.Empty)
            {
                return (EffectPropertiesBase)currentSelection[0].GetValue(CustomProperties.LED.CurrentEffect);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets all the selected LEDs on the device canvas
        /// </summary>
        /// <param name="appliedEffect"></param>
        /// <returns></returns>
        public DeviceInfo getSelectedLightZones(object appliedEffect)
        {
            // Gathers paths that are selected or mapped, with no filter on tag number or LED flag.
            // Selected ones are reported with the caller's appliedEffect and mapped-only ones with
            // their stored effect. Example: one selected path and two mapped ones give three LEDs,
            // only the first carrying appliedEffect. Returns null when none qualify.
            DeviceInfo objSelectedDevice = null;
            IEnumerable<Path> currentSelection = this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)) || Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsMapped)));
            if (currentSelection.Count() > 0)
            {
                objSelectedDevice = this.device.ConvertToDeviceInfo();
                foreach (var c in currentSelection)
                {
                    if (Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)))
                    {
                        // The (int) unboxing needs Row and Column stored as boxed Int32 values,
                        // while other methods read them through Convert, which accepts other
                        // numeric types.
                        objSelectedDevice.LEDs.Add(new DeviceLED((int)c.GetValue(CustomProperties.LED.Row), (int)c.GetValue(CustomProperties.LED.Column), appliedEffect, Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)), Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsMapped))));
                    }
                    else
                    {
                        objSelectedDevice.LEDs.Add(new DeviceLED((int)c.GetValue(CustomProperties.LED.Row), (int)c.GetValue(CustomProperties.LED.Column), c.GetValue(CustomProperties.LED.CurrentEffect), Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)), Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsMapped))));
                    }
                }
            }

            return objSelectedDevice;
        }

        /// <summary>
        /// Highlights all same effect LEDs 
        /// </summary>
        /// <param name="selectedLED"></param>
        public void HighlightSameEffectLED(Path selectedLED)
        {
            // Adds to the current selection and never clears it: each tagged LED path whose stored
            // effect object compares equal to the given LED's effect becomes selected. Paths whose
            // effect is a string, including the empty marker, are skipped before Compare is
            // called.
            Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(CustomProperties.LED.IsLEDProperty))).ToList().ForEach(c =>
                {
                    if (c.GetValue(CustomProperties.LED.CurrentEffect).GetType() != typeof(string) && c.GetValue(CustomProperties.LED.CurrentEffect).ToString() != string.Empty && ((EffectPropertiesBase)c.GetValue(CustomProperties.LED.CurrentEffect)).Compare(selectedLED.GetValue(CustomProperties.LED.CurrentEffect)))
                    {
                        c.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                    }
                });
        }

        /// <summary>
        /// Removes the current selection on devices LEDs
        /// </summary>
        public void RemoveSelection()
        {
            // Holding either Ctrl key leaves every selection untouched, so callers such as
            // SelectLEDForPaintTool add to the existing selection while Ctrl is held. Otherwise
            // every tagged LED path is unselected; Z-index and IsPartofSelection are not reset.
            IEnumerable<Path> allDeviceLED = Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(CustomProperties.LED.IsLEDProperty)));
            bool CTRLDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            allDeviceLED.ToList().ForEach(c =>
                {
                    if (!CTRLDown && Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty)))
                    {
                        c.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                    }
                });
        }

        /// <summary>
        /// Resets all device LED attributes 
        /// </summary>
        public void ResetCanvas()
        {
            // Logs the name of the application's current device, read from application settings
            // rather than from this control's device field.
            RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Operation: Resetting Chroma Studio Canvas");
            // Unlike ClearEffects, resets every tagged path whether selected or not: effect back
            // to the empty-string marker, selection and mapping off, fill transparent unless the
            // preview is on. Opacity and Z-index are left as they were.
            Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1).ToList().ForEach(c =>
                {
                    c.SetValue(CustomProperties.LED.CurrentEffect, string.Empty);
                    c.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                    c.SetValue(CustomProperties.LED.IsMapped, false);
                    if (!ChromaSettings.IsPreviewEnabled)
                    {
                        c.Fill = new SolidColorBrush(Colors.Transparent);
                    }
                });
        }

        /// <summary>
        /// Changes All device LED properties
        /// </summary>
        /// <param name="effectToBeApplied"></param>
        /// <param name="objBrush"></param>
        public void ResetCnavasDevicesOnChangeEffect(object effectToBeApplied, SolidColorBrush objBrush)
        {
            // Only paths that already hold an effect, judged by non-null, non-empty text, receive
            // the new one; paths with the empty marker stay unmapped. All of them share the single
            // brush passed in and move to Z-index 2, the level otherwise used for selected LEDs,
            // without becoming selected.
            Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1 && z.GetValue(CustomProperties.LED.CurrentEffect) != null).ToList().ForEach(c =>
                {
                    if (c.GetValue(CustomProperties.LED.CurrentEffect).ToString() != string.Empty)
                    {
                        c.SetValue(CustomProperties.LED.CurrentEffect, (effectToBeApplied).getDeepCopyProperties());
                        if (!ChromaSettings.IsPreviewEnabled)
                        {
                            c.Fill = objBrush;
                        }

                        c.Opacity = 0.5;
                        Panel.SetZIndex(c, 2);
                    }
                });
        }

        /// <summary>
        /// Clears the partial-selection state of all LEDs.
        /// </summary>
        /// <returns>Always null</returns>
        public DeviceInfo ResetKeyboardControl()
        {
            // IsPartofSelection is the once-per-drag marker SelectedAreaOfLED sets during a
            // Ctrl-drag; until it is cleared here, later Ctrl-drags skip those LEDs and cannot
            // toggle them again. Every Path is cleared, tagged or not.
            this.Product_JanetChromaT2V2.Children.OfType<Path>().ToList().ForEach(c => c.SetValue(CustomProperties.LED.IsPartofSelection, false));
            return null;
        }

        /// <summary>
        /// For Selecting LEDs
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedArea"></param>
        public void SelectLED(double left, double top, Rect selectedArea)
        {
            // Pass one tests each cached LED against the selection rectangle: hits go through
            // SelectedAreaOfLED, while misses and hidden LEDs go through DeselectedAreaofLED,
            // whose effect depends on whether Ctrl is held.
            foreach (Path objSingleLED in this.allDeviceLED_LEDProperty)
            {
                var temptop = top + Canvas.GetTop(objSingleLED);
                var templeft = left + Canvas.GetLeft(objSingleLED);
                Rect devicePart = new Rect(templeft, temptop, objSingleLED.Width, objSingleLED.Height);

                // Check whether the LED is Visible
                if (objSingleLED.IsVisible)
                {
                    if (selectedArea.IntersectsWith(devicePart) || devicePart.Contains(selectedArea))
                    {
                        this.SelectedAreaOfLED(objSingleLED);
                    }
                    else
                    {
                        this.DeselectedAreaofLED(objSingleLED);
                    }
                }
                else
                {
                    this.DeselectedAreaofLED(objSingleLED);
                }
            }

            // Pass two treats the LEDs with tag numbers 996 to 999 as four groups: if any visible
            // member is hit, the whole group goes through SelectedAreaOfLED. It runs after pass
            // one, so a member pass one deselected is selected again. Example: a drag touching one
            // of three tag-997 LEDs selects all three; with Ctrl held the touched one is already
            // marked and skipped while the other two are toggled.
            var allPart1 = this.allDeviceLED_LEDProperty.Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) == 996).ToList();
            SelectCustomizeLEDS(left, top, selectedArea, allPart1);
            var allPart2 = this.allDeviceLED_LEDProperty.Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) == 997).ToList();
            SelectCustomizeLEDS(left, top, selectedArea, allPart2);
            var allPart3 = this.allDeviceLED_LEDProperty.Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) == 998).ToList();
            SelectCustomizeLEDS(left, top, selectedArea, allPart3);
            var allPart4 = this.allDeviceLED_LEDProperty.Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) == 999).ToList();
            SelectCustomizeLEDS(left, top, selectedArea, allPart4);
        }

        /// <summary>
        /// To Select Customize LEDs
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedArea"></param>
        /// <param name="allPart1"></param>
        private void SelectCustomizeLEDS(double left, double top, Rect selectedArea, List<Path> allPart1)
        {
            // Stops at the first visible hit and then applies SelectedAreaOfLED to every member,
            // hidden ones included. A group with no visible hit keeps the state pass one gave it.
            foreach (Path objSingleLED in allPart1)
            {
                var temptop = top + Canvas.GetTop(objSingleLED);
                var templeft = left + Canvas.GetLeft(objSingleLED);
                Rect devicePart = new Rect(templeft, temptop, objSingleLED.Width, objSingleLED.Height);
                if (objSingleLED.IsVisible)
                {
                    if (selectedArea.IntersectsWith(devicePart) || devicePart.Contains(selectedArea))
                    {
                        allPart1.ForEach(path => { this.SelectedAreaOfLED(path); });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// To Deselect the LEDs
        /// </summary>
        /// <param name="objSingleLED"></param>
        private void DeselectedAreaofLED(Path objSingleLED)
        {
            // Without Ctrl the LED is unselected outright and drops to Z-index 1 if mapped, else
            // 0.
            if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl))
            {
                objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsMapped)))
                {
                    Panel.SetZIndex(objSingleLED, 1);
                }
                else
                {
                    Panel.SetZIndex(objSingleLED, 0);
                }
            }
            else
            {
                // With Ctrl, only LEDs toggled earlier in this drag are touched: the LED is set
                // unselected and its marker cleared, so if the rectangle returns over it in the
                // same drag SelectedAreaOfLED toggles it afresh. LEDs the drag never covered keep
                // their state.
                if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsPartofSelection)))
                {
                    objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                    if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsMapped)))
                    {
                        Panel.SetZIndex(objSingleLED, 1);
                    }
                    else
                    {
                        Panel.SetZIndex(objSingleLED, 0);
                    }

                    objSingleLED.SetValue(CustomProperties.LED.IsPartofSelection, false);
                }
            }
        }

        /// <summary>
        /// To Select the LEDs
        /// </summary>
        /// <param name="objSingleLED"></param>
        private void SelectedAreaOfLED(Path objSingleLED)
        {
            // With Ctrl each LED is toggled at most once per drag, because the IsPartofSelection
            // marker blocks repeat toggles while the rectangle keeps covering it. Example:
            // Ctrl-dragging over a selected, mapped LED unselects it, sets Z-index 1 and marks it;
            // later moves over it change nothing until the marker is cleared.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (!Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsPartofSelection)))
                {
                    if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsSelectedProperty)))
                    {
                        objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                        if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsMapped)))
                        {
                            Panel.SetZIndex(objSingleLED, 1);
                        }
                        else
                        {
                            Panel.SetZIndex(objSingleLED, 0);
                        }
                    }
                    else
                    {
                        objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                        objSingleLED.SetValue(Panel.ZIndexProperty, 2);
                    }

                    objSingleLED.SetValue(CustomProperties.LED.IsPartofSelection, true);
                }
            }
            else
            {
                // Without Ctrl a hit always selects the LED and raises it to Z-index 2; no marker
                // is set.
                objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                objSingleLED.SetValue(Panel.ZIndexProperty, 2);
            }
        }

        /// <summary>
        /// To Toggle MouseHover effect on device LEDs
        /// </summary>
        /// <param name="addStyle"></param>
        public void toggleHoverStyle(bool addStyle)
        {
            // The mask flag goes only to tagged LED paths, while the style goes to the first
            // Rectangle among the canvas children.
            IEnumerable<Path> allDeviceLED = Product_JanetChromaT2V2.Children.OfType<Path>().Where(z => Convert.ToInt16(z.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(CustomProperties.LED.IsLEDProperty)));
            Rectangle canvas = Product_JanetChromaT2V2.Children.OfType<Rectangle>().FirstOrDefault();

            if (addStyle)
            {
                // FindResource throws when the key cannot be found in reachable resources; the
                // as-cast only guards against a resource of another type.
                var currentStyle = this.FindResource("RectangleMosuseOver") as Style;
                if (currentStyle != null)
                {
                    if (canvas != null)
                    {
                        canvas.Style = currentStyle;
                    }
                }

                allDeviceLED.ToList().ForEach(c => { c.SetValue(CustomProperties.LED.DefaultLEDMask, true); });
            }
            else
            {
                if (canvas != null)
                {
                    // Removing the hover look sets Style to null rather than restoring any style
                    // the rectangle had before.
                    canvas.Style = null;
                }

                allDeviceLED.ToList().ForEach(c => { c.SetValue(CustomProperties.LED.DefaultLEDMask, false); });
            }
        }

        /// <summary>
        /// To update the LED on the device canvas with applied effect
        /// </summary>
        /// <param name="effectColor"></param>
        /// <param name="appliedEffect"></param>
        public void UpdateEffectOnLightZone(SolidColorBrush effectColor, object appliedEffect)
        {
            // Applies the effect to every selected LED in the cached set: mapped, effect stored,
            // fill set unless previewing, half opacity, Z-index 2. The LEDs stay selected and
            // unselected ones are untouched.
            foreach (Path objSingleLED in this.allDeviceLED_LEDProperty)
            {
                if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsSelectedProperty)))
                {
                    objSingleLED.SetValue(CustomProperties.LED.IsMapped, true);
                    objSingleLED.SetValue(CustomProperties.LED.CurrentEffect, (appliedEffect).getDeepCopyProperties());

                    if (!ChromaSettings.IsPreviewEnabled)
                    {
                        objSingleLED.Fill = effectColor;
                    }

                    objSingleLED.Opacity = 0.5;
                    Panel.SetZIndex(objSingleLED, 2);
                }
            }
        }

        /// <summary>
        /// To check Preset and Select LEDs 
        /// </summary>
        /// <param name="selectedPreset"></param>
        /// <param name="selectedGroup"></param>
        /// <param name="presetName"></param>
        /// <param name="isChecked"></param>
        public void CheckPreset(Presets selectedPreset, PresetGroup selectedGroup, string presetName, bool isChecked)
        {
            // Groups belonging to another product are ignored.
            if (selectedGroup.PresetDevice.Product_ID != this.device.Product_ID)
            {
                return;
            }

            if (isChecked)
            {
                // Checking a named preset selects visible tagged LED paths at its coordinates and
                // leaves other presets' IsSelected flags alone, even where their cells overlap.
                if (presetName != MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
                {
                    foreach (Path p in this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => selectedPreset.LEDs.Any(q => q.Row == Convert.ToInt32(p.GetValue(CustomProperties.LED.Row)) && q.Column == Convert.ToInt32(p.GetValue(CustomProperties.LED.Column))) && Convert.ToInt32(p.GetValue(CustomProperties.LED.TagNumber)) != -1 && p.Visibility == Visibility.Visible))
                    {
                        if (Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)))
                        {
                            p.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                        }
                    }
                }
                else
                {
                    // Checking All selects every visible tagged LED path and marks every other
                    // preset selected; All's own flag is not set here.
                    Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)) && p.Visibility == Visibility.Visible).ToList().ForEach(p => p.SetValue(CustomProperties.LED.IsSelectedProperty, true));
                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (objPreset.Name != MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
                        {
                            objPreset.IsSelected = true;
                        }
                    }
                }
            }
            else
            {
                if (presetName != MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
                {
                    // Unchecking a named preset unselects its cells without a visibility check and
                    // clears the All preset's flag, since not every LED is selected any more.
                    this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => selectedPreset.LEDs.Any(q => q.Row == Convert.ToInt32(p.GetValue(CustomProperties.LED.Row)) && q.Column == Convert.ToInt32(p.GetValue(CustomProperties.LED.Column))) && Convert.ToInt32(p.GetValue(CustomProperties.LED.TagNumber)) != -1).ToList().ForEach(p =>
                    {
                        if (Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)))
                        {
                            p.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                        }
                    });

                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (objPreset.Name == MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
                        {
                            objPreset.IsSelected = false;
                        }
                    }
                }
                else
                {
                    // Unchecking All unselects every tagged LED path, hidden ones included, and
                    // clears every other preset's flag.
                    Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty))).ToList().ForEach(p => p.SetValue(CustomProperties.LED.IsSelectedProperty, false));
                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (objPreset.Name != MouseRegionsTypes.All.GetLocalizedValue().ToUpper())
                        {
                            objPreset.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All checkbox state check and Select LEDs
        /// </summary>
        /// <param name="isChecked"></param>
        public void CheckEverything(bool isChecked)
        {
            // Sets selection on every tagged LED path, hidden ones included, without touching
            // Z-index: isChecked true clears the selection and false selects everything.
            IEnumerable<Path> allDeviceLED = Product_JanetChromaT2V2.Children.OfType<Path>().Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsLEDProperty)));

            if (isChecked)
            {
                allDeviceLED.ToList().ForEach(p => { p.SetValue(CustomProperties.LED.IsSelectedProperty, false); });
            }
            else
            {
                allDeviceLED.ToList().ForEach(p => { p.SetValue(CustomProperties.LED.IsSelectedProperty, true); });
            }
        }

        /// <summary>
        /// To get all LEDs on the device canvas
        /// </summary>
        /// <param name="objDevice"></param>
        /// <returns></returns>
        public List<DeviceLED> GetAllLEDs(DeviceInfo objDevice)
        {
            // Returns a new list of the device's 137 coordinates on every call; objDevice is not
            // read. Gaps are coordinates with no entry, for example row 0 has no columns 2 or 18
            // and row 4 lacks 15, 17, 22 and 23. GetFrame uses this list to build a blank frame
            // when the hub returns none.
            return new List<DeviceLED>
            {
            //row 0
            new DeviceLED(0, 0, Colors.Transparent),
            new DeviceLED(0, 1, Colors.Transparent), 
            new DeviceLED(0, 3, Colors.Transparent), 
            new DeviceLED(0, 4, Colors.Transparent), 
            new DeviceLED(0, 5, Colors.Transparent), 
            new DeviceLED(0, 6, Colors.Transparent), 
            new DeviceLED(0, 7, Colors.Transparent), 
            new DeviceLED(0, 8, Colors.Transparent), 
            new DeviceLED(0, 9, Colors.Transparent), 
            new DeviceLED(0, 10, Colors.Transparent), 
            new DeviceLED(0, 11, Colors.Transparent), 
            new DeviceLED(0, 12, Colors.Transparent), 
            new DeviceLED(0, 13, Colors.Transparent), 
            new DeviceLED(0, 14, Colors.Transparent), 
            new DeviceLED(0, 15, Colors.Transparent), 
            new DeviceLED(0, 16, Colors.Transparent), 
            new DeviceLED(0, 17, Colors.Transparent), 
            new DeviceLED(0, 19, Colors.Transparent), 
            new DeviceLED(0, 20, Colors.Transparent), 
            new DeviceLED(0, 21, Colors.Transparent), 
            new DeviceLED(0, 22, Colors.Transparent), 
            new DeviceLED(0, 23, Colors.Transparent), 

            //row 1
            new DeviceLED(1, 0, Colors.Transparent), 
            new DeviceLED(1, 1, Colors.Transparent), 
            new DeviceLED(1, 2, Colors.Transparent), 
            new DeviceLED(1, 3, Colors.Transparent), 
            new DeviceLED(1, 4, Colors.Transparent), 
            new DeviceLED(1, 5, Colors.Transparent), 
            new DeviceLED(1, 6, Colors.Transparent), 
            new DeviceLED(1, 7, Colors.Transparent), 
            new DeviceLED(1, 8, Colors.Transparent), 
            new DeviceLED(1, 9, Colors.Transparent), 
            new DeviceLED(1, 10, Colors.Transparent), 
            new DeviceLED(1, 11, Colors.Transparent), 
            new DeviceLED(1, 12, Colors.Transparent), 
            new DeviceLED(1, 13, Colors.Transparent), 
            new DeviceLED(1, 14, Colors.Transparent), 
            new DeviceLED(1, 15, Colors.Transparent), 
            new DeviceLED(1, 16, Colors.Transparent), 
            new DeviceLED(1, 17, Colors.Transparent), 
            new DeviceLED(1, 18, Colors.Transparent), 
            new DeviceLED(1, 19, Colors.Transparent), 
            new DeviceLED(1, 20, Colors.Transparent), 
            new DeviceLED(1, 22, Colors.Transparent), 
            new DeviceLED(1, 21, Colors.Transparent), 

            //// row 2
            new DeviceLED(2, 0, Colors.Transparent), 
            new DeviceLED(2, 1, Colors.Transparent), 
            new DeviceLED(2, 2, Colors.Transparent), 
            new DeviceLED(2, 3, Colors.Transparent), 
            new DeviceLED(2, 4, Colors.Transparent), 
            new DeviceLED(2, 5, Colors.Transparent), 
            new DeviceLED(2, 6, Colors.Transparent), 
            new DeviceLED(2, 7, Colors.Transparent), 
            new DeviceLED(2, 8, Colors.Transparent), 
            new DeviceLED(2, 9, Colors.Transparent), 
            new DeviceLED(2, 10, Colors.Transparent), 
            new DeviceLED(2, 11, Colors.Transparent), 
            new DeviceLED(2, 12, Colors.Transparent), 
            new DeviceLED(2, 13, Colors.Transparent), 
            new DeviceLED(2, 14, Colors.Transparent), 
            new DeviceLED(2, 15, Colors.Transparent), 
            new DeviceLED(2, 16, Colors.Transparent), 
            new DeviceLED(2, 17, Colors.Transparent), 
            new DeviceLED(2, 18, Colors.Transparent), 
            new DeviceLED(2, 19, Colors.Transparent), 
            new DeviceLED(2, 20, Colors.Transparent), 
            new DeviceLED(2, 21, Colors.Transparent), 
            new DeviceLED(2, 22, Colors.Transparent), 
            new DeviceLED(2, 23, Colors.Transparent), 

            //row 3
            new DeviceLED(3, 0, Colors.Transparent), 
            new DeviceLED(3, 1, Colors.Transparent), 
            new DeviceLED(3, 2, Colors.Transparent), 
            new DeviceLED(3, 3, Colors.Transparent), 
            new DeviceLED(3, 4, Colors.Transparent), 
            new DeviceLED(3, 5, Colors.Transparent), 
            new DeviceLED(3, 6, Colors.Transparent), 
            new DeviceLED(3, 7, Colors.Transparent), 
            new DeviceLED(3, 8, Colors.Transparent), 
            new DeviceLED(3, 9, Colors.Transparent), 
            new DeviceLED(3, 10, Colors.Transparent), 
            new DeviceLED(3, 11, Colors.Transparent), 
            new DeviceLED(3, 12, Colors.Transparent), 
            new DeviceLED(3, 13, Colors.Transparent), 
            new DeviceLED(3, 14, Colors.Transparent), 
            new DeviceLED(3, 15, Colors.Transparent), 
            new DeviceLED(3, 16, Colors.Transparent), 
            new DeviceLED(3, 17, Colors.Transparent), 
            new DeviceLED(3, 18, Colors.Transparent), 
            new DeviceLED(3, 19, Colors.Transparent), 
            new DeviceLED(3, 20, Colors.Transparent), 
            new DeviceLED(3, 21, Colors.Transparent), 
            new DeviceLED(3, 22, Colors.Transparent), 
            new DeviceLED(3, 23, Colors.Transparent), 

            //row 4
            new DeviceLED(4, 0, Colors.Transparent), 
            new DeviceLED(4, 1, Colors.Transparent), 
            new DeviceLED(4, 2, Colors.Transparent), 
            new DeviceLED(4, 3, Colors.Transparent), 
            new DeviceLED(4, 4, Colors.Transparent), 
            new DeviceLED(4, 5, Colors.Transparent), 
            new DeviceLED(4, 6, Colors.Transparent), 
            new DeviceLED(4, 7, Colors.Transparent), 
            new DeviceLED(4, 8, Colors.Transparent), 
            new DeviceLED(4, 9, Colors.Transparent), 
            new DeviceLED(4, 10, Colors.Transparent), 
            new DeviceLED(4, 11, Colors.Transparent), 
            new DeviceLED(4, 12, Colors.Transparent), 
            new DeviceLED(4, 13, Colors.Transparent), 
            new DeviceLED(4, 14, Colors.Transparent), 
            new DeviceLED(4, 16, Colors.Transparent), 
            new DeviceLED(4, 18, Colors.Transparent), 
            new DeviceLED(4, 19, Colors.Transparent), 
            new DeviceLED(4, 20, Colors.Transparent), 
            new DeviceLED(4, 21, Colors.Transparent), 
            //row 5
            new DeviceLED(5, 0, Colors.Transparent), 
            new DeviceLED(5, 1, Colors.Transparent), 
            new DeviceLED(5, 2, Colors.Transparent), 
            new DeviceLED(5, 3, Colors.Transparent), 
            new DeviceLED(5, 4, Colors.Transparent), 
            new DeviceLED(5, 5, Colors.Transparent), 
            new DeviceLED(5, 6, Colors.Transparent), 
            new DeviceLED(5, 7, Colors.Transparent), 
            new DeviceLED(5, 8, Colors.Transparent), 
            new DeviceLED(5, 9, Colors.Transparent), 
            new DeviceLED(5, 10, Colors.Transparent), 
            new DeviceLED(5, 11, Colors.Transparent), 
            new DeviceLED(5, 12, Colors.Transparent), 
            new DeviceLED(5, 13, Colors.Transparent), 
            new DeviceLED(5, 14, Colors.Transparent), 
            new DeviceLED(5, 15, Colors.Transparent), 
            new DeviceLED(5, 16, Colors.Transparent), 
            new DeviceLED(5, 17, Colors.Transparent), 
            new DeviceLED(5, 18, Colors.Transparent), 
            new DeviceLED(5, 19, Colors.Transparent), 
            new DeviceLED(5, 20, Colors.Transparent), 
            new DeviceLED(5, 21, Colors.Transparent), 
            new DeviceLED(5, 23, Colors.Transparent), 
            new DeviceLED(6, 12, Colors.Transparent)
            };
        }

        /// <summary>
        /// For Intializing the Device.
        /// Not Used Anymore
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="counter"></param>
        /// <param name="strip"></param>
        public void IntializeDevice<T>(int counter, T strip)
        {
        }

        /// <summary>
        /// To get quick selections layout for fast and easy LED selection
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="connectedStrips"></param>
        /// <returns></returns>
        public PresetGroup getQuickSelection(DeviceInfo objDevice, List<int> connectedStrips)
        {
            // Always returns null; a preset group comes only from the single-argument overload.
            return null;
        }

        /// <summary>
        /// Not Used
        /// </summary>
        public void Rotate()
        {
        }

        /// <summary>
        /// To get the device current coordinates on parent canvas
        /// </summary>
        /// <returns></returns>
        public DevPos GetPositioning()
        {
            // When the direct parent canvas's name starts with "cnvChildPlacement_", the position
            // adds the enclosing UserControl's offset to that canvas's offset; otherwise the
            // control's own offset is used. Each double is rounded to Int16 by Convert and then
            // divided by 40 with integer division, so 219.6 becomes 220 and then 5.
            DevPos objDevPos = new DevPos();
            // The control must sit directly in a Canvas, because any other parent gives null here
            // before Name is read. Canvas.Left and Canvas.Top must be set, since the NaN of an
            // unset position makes Convert.ToInt16 throw OverflowException.
            Canvas parentCanvas = this.Parent as Canvas;
            if (parentCanvas.Name.StartsWith("cnvChildPlacement_"))
            {
                UserControl parent = UtilityFunctions.FindParent<UserControl>(this);
                // Example: an enclosing UserControl at left 200 and a placement canvas at left 40
                // give (200 + 40) / 40 = 6.
                objDevPos.X = (Convert.ToInt16(Canvas.GetLeft(parent)) + Convert.ToInt16(Canvas.GetLeft((Canvas)this.Parent))) / 40;
                objDevPos.Y = (Convert.ToInt16(Canvas.GetTop(parent)) + Convert.ToInt16(Canvas.GetTop((Canvas)this.Parent))) / 40;
                objDevPos.Z = 1;
                objDevPos.Angle = 0;
                objDevPos.ParentProductID = Convert.ToInt32(parent.GetValue(CustomProperties.LED.ProductId));
                // LocationID is the last character of the canvas name parsed as a number, so
                // "cnvChildPlacement_3" gives 3 and a name ending in "12" gives 2.
                objDevPos.LocationID = Convert.ToInt32(parentCanvas?.Name.Substring(parentCanvas.Name.Length - 1));
            }
            else
            {
                objDevPos.X = Convert.ToInt16(Canvas.GetLeft(this)) / 40;
                objDevPos.Y = Convert.ToInt16(Canvas.GetTop(this)) / 40;
                objDevPos.Angle = 0;
            }

            return objDevPos;
        }

        /// <summary>
        /// To set the device on parent canvas at specific coordinates
        /// </summary>
        /// <param name="objPosition"></param>
        public void SetPositioning(DevPos objPosition)
        {
            // Inverse of GetPositioning's top-level branch: X = 6 places the control at left 240.
            // For a nested control this sets only its own offset, so the parent offset
            // GetPositioning adds is not subtracted here.
            this.SetValue(Canvas.LeftProperty, Convert.ToDouble(objPosition.X * 40d));
            this.SetValue(Canvas.TopProperty, Convert.ToDouble(objPosition.Y * 40d));
        }

        /// <summary>
        /// To get Unique Properties of device, currently Not used 
        /// </summary>
        /// <returns></returns>
        public List<object> GetProperties()
        {
            // Always returns an empty list.
            return new List<object>() { };
        }

        /// <summary>
        /// To change the layout of the device
        /// </summary>
        /// <param name="objDevice"></param>
        public void InitializeLayouts(DeviceInfo objDevice)
        {
            // Hides every layout canvas and label first, so the canvas made visible below is the
            // only one this method shows.
            this.RemoveLayout();
            int layout = this.device.Layout.GetCommonLayout();
            // objDevice is passed on, but GetCanvasBasedOnDevice reads the stored device field
            // instead, so switching devices needs UpdateDeviceDetails beforehand.
            this.GetCanvasBasedOnDevice(objDevice);
            // Dereferences the canvas field directly, so the lookup above must have found at least
            // the _1 canvas.
            this.Product_JanetChromaT2V2.Visibility = Visibility.Visible;

            // Rebuilt on every layout change so the cached LED query points at the newly chosen
            // canvas rather than the previous one.
            allDeviceLED_LEDProperty = this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && !(Convert.ToInt16(c.GetValue(CustomProperties.LED.TagNumber)) == -1));

            // An optional background Rectangle resource per common layout; TryFindResource returns
            // null for a missing key and the step is skipped.
            Rectangle path = (Rectangle)this.TryFindResource(string.Format("backgroundPath_{0}", layout));
            if (path != null)
            {
                Canvas parent = VisualTreeHelper.GetParent(path) as Canvas;
                if (parent != null)
                {
                    // A WPF element can have only one visual parent, so the resource instance is
                    // detached from whichever canvas held it before it is added here; this lets a
                    // later layout switch move it again.
                    parent.Children.Remove(path);
                }

                this.Product_JanetChromaT2V2.Children.Add(path);
            }
        }

        /// <summary>
        /// To remove the layout from device.
        /// </summary>
        private void RemoveLayout()
        {
            // Collapses every layout canvas and every label path whose name starts with "Text_"
            // under the container. Count and foreach each run the query, so the visual tree is
            // searched twice.
            IEnumerable<Canvas> devLayout = this.stkCanvasContainer.FindVisualChildren<Canvas>().Where(p => p.Name.StartsWith("Product_JanetChromaT2V2_"));
            if (devLayout.Count() > 0)
            {
                foreach (Canvas p in devLayout)
                {
                    p.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            IEnumerable<Path> devText = this.stkCanvasContainer.FindVisualChildren<Path>().Where(p => p.Name.StartsWith("Text_"));
            if (devText.Count() > 0)
            {
                foreach (Path p in devText)
                {
                    p.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// To select LEDs for Pen tool, on canvas mouse down.  
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedPoint"></param>
        public void SelectLEDForPenTool(double left, double top, Point selectedPoint)
        {
            // Point hit test: each cached LED containing the point is selected at Z-index 2 with
            // IsControlPressed cleared, and every other LED is unselected and dropped to 1 if
            // mapped or 0, whether or not Ctrl is held. Overlapping LEDs under the point are all
            // selected.
            foreach (Path objSingleLED in this.allDeviceLED_LEDProperty)
            {
                var temptop = top + Canvas.GetTop(objSingleLED);
                var templeft = left + Canvas.GetLeft(objSingleLED);
                Rect devicePart = new Rect(templeft, temptop, objSingleLED.Width, objSingleLED.Height);

                // Check If user Clicked on LED in devices
                if (devicePart.Contains(selectedPoint))
                {
                    objSingleLED.SetValue(CustomProperties.LED.IsControlPressed, false);
                    objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                    objSingleLED.SetValue(Panel.ZIndexProperty, 2);
                }
                else
                {
                    // When Mouse Clicked on Other then LED Areas
                    objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, false);
                    if (Convert.ToBoolean(objSingleLED.GetValue(CustomProperties.LED.IsMapped)))
                    {
                        objSingleLED.SetValue(Panel.ZIndexProperty, 1);
                    }
                    else
                    {
                        objSingleLED.SetValue(Panel.ZIndexProperty, 0);
                    }
                }
            }
        }

        /// <summary>
        /// To select LEDs for paint tool, on canvas mouse down.  
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedPoint"></param>
        public void SelectLEDForPaintTool(double left, double top, Point selectedPoint)
        {
            // For each LED under the point, the selection is cleared unless Ctrl is held and
            // replaced by all LEDs sharing its effect. When several LEDs are hit, a later hit's
            // RemoveSelection clears the earlier group, so without Ctrl only the last group
            // remains.
            bool IsClicked = false;
            foreach (Path objSingleLED in this.allDeviceLED_LEDProperty)
            {
                var temptop = top + Canvas.GetTop(objSingleLED);
                var templeft = left + Canvas.GetLeft(objSingleLED);
                Rect devicePart = new Rect(templeft, temptop, objSingleLED.Width, objSingleLED.Height);

                // Check If user Clicked on LED in devices
                if (devicePart.Contains(selectedPoint))
                {
                    this.RemoveSelection();
                    this.HighlightSameEffectLEDForPaintTool(objSingleLED);
                    IsClicked = true;
                }
            }

            if (!IsClicked)
            {
                // No LED hit: the control's own rectangle, built from left, top and its actual
                // size, decides whether a nested control selects everything. Example: left 100,
                // top 50 and size 300 by 120 contain (350, 100) but not (450, 100). A control not
                // on a placement canvas selects all LEDs wherever the click landed.
                Rect devicePart = new Rect(left, top, this.ActualWidth, this.ActualHeight);
                this.RemoveSelection();
                // The casts expect the direct parent to be a Canvas.
                if (!((Canvas)this.Parent).Name.StartsWith("cnvChildPlacement_") || (((Canvas)this.Parent).Name.StartsWith("cnvChildPlacement_") && devicePart.Contains(selectedPoint)))
                {
                    this.SelectAllLEDs();
                }
            }
        }

        /// <summary>
        /// To select all LEDs
        /// </summary>
        private void SelectAllLEDs()
        {
            // Selects every cached LED at Z-index 2; mapping and stored effects are untouched.
            foreach (Path objSingleLED in this.allDeviceLED_LEDProperty)
            {
                objSingleLED.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                objSingleLED.SetValue(Panel.ZIndexProperty, 2);
            }
        }

        /// <summary>
        /// To Highlight and Select similiar effect LEDs 
        /// </summary>
        /// <param name="selectedLED"></param>
        public void HighlightSameEffectLEDForPaintTool(Path selectedLED)
        {
            // If the clicked LED holds an effect object, every cached LED whose effect compares
            // equal is selected; otherwise every cached LED still holding the empty-string marker
            // is selected, so clicking an unassigned LED picks all unassigned ones. Both branches
            // only add selections, and CurrentEffect must be non-null on the clicked LED and each
            // cached LED because GetType is called on it.
            allDeviceLED_LEDProperty.ToList().ForEach(c =>
            {
                if (selectedLED.GetValue(CustomProperties.LED.CurrentEffect).GetType() != typeof(string) && selectedLED.GetValue(CustomProperties.LED.CurrentEffect).ToString() != string.Empty)
                {
                    if (c.GetValue(CustomProperties.LED.CurrentEffect).GetType() != typeof(string) && c.GetValue(CustomProperties.LED.CurrentEffect).ToString() != string.Empty && ((EffectPropertiesBase)c.GetValue(CustomProperties.LED.CurrentEffect)).Compare(selectedLED.GetValue(CustomProperties.LED.CurrentEffect)))
                    {
                        c.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                    }
                }
                else
                {
                    if (c.GetValue(CustomProperties.LED.CurrentEffect).GetType() == typeof(string) && c.GetValue(CustomProperties.LED.CurrentEffect).ToString() == string.Empty)
                    {
                        c.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                    }
                }
            });
        }

        /// <summary>
        /// To Undo and Redo the Canvas selection
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="applySelection"></param>
        public void UndoRedoSelection(DeviceInfo objDevice, bool applySelection)
        {
            // With applySelection false nothing changes.
            if (applySelection)
            {
                foreach (var objLED in objDevice.LEDs)
                {
                    // Toggles rather than sets, so applying the same list again reverses an undo.
                    var objPath = this.allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.Row)) == objLED.Row && Convert.ToInt16(p.GetValue(CustomProperties.LED.Column)) == objLED.Column).FirstOrDefault();
                    // Coordinates without a cached LED are skipped, and a coordinate listed twice
                    // toggles twice and ends unchanged.
                    if (objPath != null)
                    {
                        objPath.SetValue(CustomProperties.LED.IsSelectedProperty, !Convert.ToBoolean(objPath.GetValue(CustomProperties.LED.IsSelectedProperty)));
                    }
                }
            }
        }

        /// <summary>
        /// selected LEDs with positions.
        /// </summary>
        /// <returns></returns>
        public DeviceInfo GetSelectedLEDs()
        {
            DeviceInfo objSelectedDevice = null;
            // Unlike getSelectedLightZones, only selected LEDs from the cached set are reported,
            // each with its own stored effect; null is returned when none are selected. The
            // selection query is evaluated twice, once for the count and once for the loop.
            if (allDeviceLED_LEDProperty.Where(p => Convert.ToBoolean(p.GetValue(CustomProperties.LED.IsSelectedProperty))).Count() > 0)
            {
                objSelectedDevice = device.ConvertToDeviceInfo();
                foreach (var c in allDeviceLED_LEDProperty.Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsSelectedProperty))))
                {
                    objSelectedDevice.LEDs.Add(new DeviceLED((int)c.GetValue(CustomProperties.LED.Row), (int)c.GetValue(CustomProperties.LED.Column), c.GetValue(CustomProperties.LED.CurrentEffect)));
                }
            }

            return objSelectedDevice;
        }

        /// <summary>
        /// To Update the LEDs on canvas device according to device info passed
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="effectColor"></param>
        /// <param name="appliedEffect"></param>
        public void UpdateEffectOnLightZone_UndoRedo(DeviceInfo objDevice, SolidColorBrush effectColor, object appliedEffect)
        {
            // Each coordinate's cached LED is paired with the unflagged path sharing its tag
            // number; the fill goes on that companion while the LED itself is selected, mapped,
            // given the effect and raised to Z-index 2. An LED with no companion is left
            // unchanged, and opacity is not set here.
            foreach (var objLED in objDevice.LEDs)
            {
                var objPath = this.allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.Row)) == objLED.Row && Convert.ToInt16(p.GetValue(CustomProperties.LED.Column)) == objLED.Column).FirstOrDefault();
                if (objPath != null)
                {
                    // Equals compares the boxed tag values, so both paths must store the tag as
                    // the same numeric type.
                    var oldPath = this.Product_JanetChromaT2V2.Children.OfType<Path>().Where(c => c.GetValue(CustomProperties.LED.TagNumber).Equals(objPath.GetValue(CustomProperties.LED.TagNumber)) && !Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty))).FirstOrDefault();
                    if (oldPath != null)
                    {
                        if (!ChromaSettings.IsPreviewEnabled)
                        {
                            oldPath.Fill = effectColor;
                        }

                        objPath.SetValue(CustomProperties.LED.IsSelectedProperty, true);
                        objPath.SetValue(CustomProperties.LED.IsMapped, true);
                        objPath.SetValue(CustomProperties.LED.CurrentEffect, (appliedEffect).getDeepCopyProperties());
                        objPath.SetValue(Panel.ZIndexProperty, 2);
                    }
                }
            }
        }

        /// <summary>
        /// To Update the state of LEDs on the canvas device according to device info passed
        /// </summary>
        /// <param name="objDevice"></param>
        public void updateStateOfLEDs_UndoRedo(DeviceInfo objDevice)
        {
            // Restores the mapped and selected flags from the list. Z-index is set to 1 for mapped
            // and then 2 for selected, so selection wins; a mapped LED also gets half opacity,
            // while an LED that is neither keeps its current Z-index and opacity.
            foreach (var objLED in objDevice.LEDs)
            {
                var objPath = this.allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(CustomProperties.LED.Row)) == objLED.Row && Convert.ToInt16(p.GetValue(CustomProperties.LED.Column)) == objLED.Column).FirstOrDefault();
                if (objPath != null)
                {
                    if (objLED.IsMapped)
                    {
                        objPath.SetValue(Panel.ZIndexProperty, 1);
                        objPath.Opacity = 0.5;
                    }

                    if (objLED.IsSelected)
                    {
                        objPath.SetValue(Panel.ZIndexProperty, 2);
                    }

                    objPath.SetValue(CustomProperties.LED.IsMapped, objLED.IsMapped);
                    objPath.SetValue(CustomProperties.LED.IsSelectedProperty, objLED.IsSelected);
                }
            }
        }
        #endregion
        #region Properties

        /// <summary>
        /// To update the device infomation on object change
        /// </summary>
        /// <param name="deviceInfo"></param>
        public void UpdateDeviceDetails(DeviceInfo deviceInfo)
        {
            // Stores the device and mirrors its details onto this control; the active canvas and
            // cached LED query are not refreshed, so a layout change also needs InitializeLayouts.
            // deviceInfo must not be null, since the next line reads from it.
            this.device = deviceInfo;
            this.SetValue(CustomProperties.LED.ProductId, device.Product_ID);
            this.SetValue(CustomProperties.LED.EditionID, device.Edition_ID);
            this.SetValue(CustomProperties.LED.ProductType, device.Type);
            this.SetValue(CustomProperties.LED.ProductName, device.Name);
            this.SetValue(CustomProperties.LED.ProductHandle, device.Handle);
        }

        /// <summary>
        /// To Set device layout on the Canvas
        /// </summary>
        private void SetLayoutDeviceDetails()
        {
            // Skipped when no canvas was found; otherwise the canvas receives the same five values
            // UpdateDeviceDetails puts on the control.
            if (this.Product_JanetChromaT2V2 == null)
            {
                return;
            }

            this.Product_JanetChromaT2V2.SetValue(CustomProperties.LED.ProductId, this.device.Product_ID);
            this.Product_JanetChromaT2V2.SetValue(CustomProperties.LED.EditionID, this.device.Edition_ID);
            this.Product_JanetChromaT2V2.SetValue(CustomProperties.LED.ProductType, this.device.Type);
            this.Product_JanetChromaT2V2.SetValue(CustomProperties.LED.ProductName, this.device.Name);
            this.Product_JanetChromaT2V2.SetValue(CustomProperties.LED.ProductHandle, this.device.Handle);
        }
        #endregion
    }
}
