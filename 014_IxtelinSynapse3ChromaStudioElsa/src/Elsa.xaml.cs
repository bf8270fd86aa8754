/*
 * Draws one lighting region of a device that has a pump region and a fan region as a WPF control,
 * and keeps per-LED selection, mapping and effect state in attached properties on the region's
 * Path shapes. After construction the host calls IntializeDevice to choose the region (index 0
 * pump, 1 fan), which loads the drawing and assigns grid cells; SetPositioning then places it and
 * Rotate turns it, and each of these re-runs AdjustCanvas. An LED is drawn as paths sharing a
 * TagNumber: an LED path flagged with IsLEDProperty that carries selection and mapping, and a fill
 * path whose Fill shows the colour. Selection, preset, undo/redo and effect methods find paths by
 * Row and Column, while Loaded starts a loop that polls the lighting client for frames and paints
 * fill paths until Unloaded cancels it.
 */
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.ButtonPresets;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Ixtelin.Synapse3.CS.Common;
using Ixtelin.Synapse3.EffectPropertiesBase;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.ChromaStudioViewModel;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.PreviewEffectUtilities;
using Ixtelin.Synapse3.PresetGroups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Device = Contract.Common.Device;

namespace Ixtelin.Synapse3.ChromaStudio.Elsa
{
    /// <summary>
    /// Interaction logic for Elsa.xaml
    /// </summary>
    public partial class Elsa : UserControl, ControlInterface.ControlInterface, IRotateDevice
    {
        /// <summary>
        /// Edition id compared with the device's Edition_ID. A match selects the three-fan layout:
        /// numberOfFans becomes 3, GetDimensions uses an 840-unit long side, and GetAllLEDs and
        /// getQuickSelection each add eighteen more fan cells and a Fan 3 preset.
        /// </summary>
        const int PRODUCT_EID = 128;
        /// <summary>
        /// Region ids this control can stand for. IntializeDevice picks one of them by index,
        /// AdjustCanvas and GetAllLEDs switch on them, and GetFrame and AssignEffectToLED match
        /// incoming devices against the chosen one.
        /// </summary>
        const uint PUMP_REGION = 5; // 0x00000005
        const uint FAN_REGION = (uint)0x80000002;
        /// <summary>
        /// Zero until IntializeDevice runs, then PUMP_REGION or FAN_REGION. GetFrame stops at once
        /// while it is zero, and AdjustCanvas does nothing for any value other than the two
        /// constants.
        /// </summary>
        uint regionId;
        /// <summary>
        /// Number of fans drawn for the fan region, 3 or 2. It is set only for the fan region and
        /// stays 0 for the pump, whose drawing does not use GetDimensions.
        /// </summary>
        int numberOfFans;
        /// <summary>
        /// Set by the first SetPositioning call. Before that AdjustFanCanvas loads the fan canvas
        /// on every call; afterwards only a call with init true, which Rotate makes, replaces it.
        /// </summary>
        bool initialized;
        /// <summary>
        /// Kept at 0, 90, 180 or 270 by Rotate; SetPositioning copies a stored angle in unchanged,
        /// so the stored value must also be one of these.
        /// </summary>
        uint rotatedAngle;
        /// <summary>
        /// Device passed to the constructor or to UpdateDeviceDetails. Its Product_ID decides which
        /// devices, presets and frames this control answers, and its Edition_ID picks the fan count
        /// and the extra fan cells.
        /// </summary>
        DeviceInfo device;
        /// <summary>
        /// Each instance of this control has its own source. Each Loaded cancels and replaces it
        /// and each Unloaded cancels and drops it, so a control stops only its own loop.
        /// </summary>
        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();

        /// <summary>
        /// Deferred LINQ query over LED paths (IsLEDProperty true, TagNumber not -1) ordered by
        /// TagNumber. Because it is never materialised, each enumeration walks the visual tree as
        /// it is at that moment. It stays null until IntializeDevice builds it for the pump or
        /// AdjustFanCanvas for the fan, and the pen, paint, light-zone and undo/redo methods all
        /// enumerate it.
        /// </summary>
        IEnumerable<Path> allDeviceLED_LEDProperty = null;

        /// <summary>
        /// All the LED in device
        /// </summary>
        List<Path> allDeviceLED_LEDReference = null;

        /// <summary>
        /// An instance of Chroma client used for SDK calls
        /// </summary>
        readonly LightingsHub _lightingClient;

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="deviceInfo"></param>
        public Elsa(DeviceInfo deviceInfo)
        {
            // Named parts such as Product_Elsa exist only after InitializeComponent.
            // UpdateDeviceDetails then stores the device and copies its identity into dependency
            // properties before any handler can run.
            InitializeComponent();
            UpdateDeviceDetails(deviceInfo);
            _lightingClient = LightingsHub.Instance();
            // Loaded can fire again each time the control re-enters the visual tree, so the frame
            // loop is started from the handler rather than from the constructor, and Unloaded
            // stops it.
            Loaded += DeviceLoaded;
            Unloaded += DeviceUnloaded;
        }

        #region Live frame logic
        /// <summary>
        /// Cancels the running frame loop, if any, then disposes and drops the source. Setting the
        /// field to null means a later call, such as the one DeviceLoaded makes first, finds
        /// nothing to cancel or dispose a second time.
        /// </summary>
        private void DeviceUnloaded(object sender, RoutedEventArgs e)
        {
            if (_cancellationToken != null)
            {
                _cancellationToken.Cancel();
                _cancellationToken.Dispose();
                _cancellationToken = null;
            }
        }

        /// <summary>
        /// Starts a fresh frame loop for this control each time it is loaded.
        /// </summary>
        private void DeviceLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stops a loop left from an earlier Loaded, so at most one loop per control polls
                // the device at a time.
                DeviceUnloaded(sender, e);
                _cancellationToken = new CancellationTokenSource();
                var token = _cancellationToken.Token;
                // The task only hands work to the dispatcher. Path shapes belong to the UI thread,
                // so the loop runs there, and each await inside it resumes on that thread, which
                // lets GetFrame set Fill directly.
                Task.Factory.StartNew(() =>
                {
                    Dispatcher.Invoke(new Action(async () =>
                    {
                        // The token is taken when the handler is set up, so this loop listens
                        // only to the source created by this Loaded.
                        await GetFrame(token);
                    }));
                });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Polls the lighting client once per PreviewDelegate.FrameTime and paints this region's
        /// fill paths. Each pass re-checks the data context, the token and the region, then looks
        /// up the connected device with the same product and region id. When any of these is
        /// missing the loop returns instead of waiting, and it only starts again on the next
        /// Loaded.
        /// </summary>
        private async Task GetFrame(CancellationToken token)
        {
            while (true)
            {
                // Cancellation is seen only here, at the top of a pass, so a pass already under
                // way finishes its painting and its delay before the loop ends.
                if (DataContext == null || token.IsCancellationRequested)
                    return;

                // regionId is a uint, so this test means exactly 0, the value it holds before
                // IntializeDevice.
                if (regionId <= 0)
                    return;

                var deviceFrame = (DataContext as ChromaStudioViewModel.ChromaStudioVM).ChromaConnectedDevices.FirstOrDefault(x => x.Product_ID == this.device.Product_ID
                                    && x.RegionId == regionId);
                // A region not listed in ChromaConnectedDevices ends the loop; it is not retried
                // until the control is loaded again.
                if (deviceFrame == null)
                    return;

                // The frame holds the pixels the device reports; cells it leaves out would keep
                // their last colour, so a placeholder for every cell is built next.
                var frames = await _lightingClient.GetFrame(Common.UtilityFunctions.ConvertDevice(deviceFrame));

                //adding unhandled leds
                var deviceFrames = new List<FramePixel>();

                // One placeholder per cell of this region as listed by GetAllLEDs, for example 16
                // for the pump or 36 for two fans, each with the empty colour.
                GetAllLEDs(UtilityFunctions.ConvertToDeviceInfo(deviceFrame)).ForEach(x =>
                {
                    deviceFrames.Add(new FramePixel() { Color = ChromaUtilities.ChromaUtilities.GetEmptyColor(), Col = x.Column, Row = x.Row });
                });

                // Union keeps the first of any elements the comparer treats as equal, and frames
                // comes first, so a reported pixel wins over the placeholder for the same cell and
                // only unreported cells fall back to the empty colour.
                var f = frames.Union(deviceFrames, new FramePixelComparer())?.ToList();

                foreach (var frame in f)
                {
                    // Only fill paths (IsLEDProperty false) with a real tag at the pixel's row and
                    // column are painted; LED paths carry selection state and keep their look.
                    IEnumerable<Path> ElsaPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => !Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1 &&
                       Convert.ToInt16(c.GetValue(LED.Row)) == frame.Row && Convert.ToInt16(c.GetValue(LED.Column)) == frame.Col);

                    // Pixels whose cell has no fill path are dropped, and when several fill paths
                    // share a cell only the first one found gets the brush.
                    if (ElsaPath != null && ElsaPath.Any())
                    {
                        SolidColorBrush requiredColor = new SolidColorBrush();
                        requiredColor.Color = Color.FromArgb(frame.Color.Alpha, frame.Color.Red, frame.Color.Green, frame.Color.Blue);
                        ElsaPath.FirstOrDefault().Fill = requiredColor;
                    }
                }
                await Task.Delay(PreviewDelegate.FrameTime);
            }
        }
        #endregion Live frame logic

        #region Initialization
        /// <summary>
        /// Chooses the region by index: 0 is the pump and 1 the fan region, and any other index
        /// throws from the list indexer. The strip parameter is not read.
        /// </summary>
        public void IntializeDevice<T>(int regIndex, T strip)
        {
            var list = new List<uint>() { PUMP_REGION, FAN_REGION };
            regionId = list[regIndex];

            //for color preset
            this.SetValue(CustomProperties.LED.ChromaRegionId, regionId);
            // These properties let preset code read this control's region and strip; the strip
            // number is regIndex plus one, so 1 for the pump and 2 for the fan.
            this.SetValue(CustomProperties.LED.StripNumber, regIndex + 1);

            // getSelectedLightZones and the conversions to the lighting contract rely on the
            // stored device carrying this region id.
            device.RegionId = regionId;

            // For the fan only the count is set here; AdjustFanCanvas needs it to build the canvas
            // resource key and the sizes, and loads the canvas itself.
            if (regIndex > 0)
            {
                var is3Fan = device.Edition_ID == PRODUCT_EID;
                numberOfFans = is3Fan ? 3 : 2;
            }
            else
            {
                // The pump is drawn at a fixed 200 by 200 at every angle; AdjustPumpCanvas turns
                // its tubes about the centre (100, 100) instead of resizing anything.
                int height = 200;

                Canvas pump = this.TryFindResource("PUMP") as Canvas;
                productPath.Height = height;
                productPath.Width = height;
                backgroundPath.Height = height;
                backgroundPath.Width = height;
                Product_Elsa.Height = height;
                Product_Elsa.Width = height;
                this.Height = height;
                this.Width = height;
                // The pump canvas is added once, here; AdjustPumpCanvas rotates and renumbers what
                // it contains but never replaces it.
                Product_Elsa.Children.Add(pump);

                // Built after the pump canvas is added because the query walks Product_Elsa's
                // children; for the fan, AdjustFanCanvas builds it after loading its canvas.
                allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))
                                              && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1).OrderBy(x => x.GetValue(LED.TagNumber));
            }

            // false leaves the position alone and, for the fan, lets the not-yet-initialized check
            // load the first canvas.
            AdjustCanvas(false);
        }

        #endregion Initialization

        /// <summary>
        /// Get the rectangle dimension based on angle
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        Dimensions GetDimensions(uint angle = 0)
        {
            // The long side is 840 with three fans and 600 otherwise; the short side is 280. At 0°
            // and 180° the long side is the width, at 90° and any other angle the height.
            // RotateLeft and RotateTop place the rotate button, while Left and Top are the
            // control's current canvas position at every angle, so rotating keeps the top-left
            // corner fixed. Example: two fans at 90° give 280 wide and 600 tall, with the button
            // at left 124 and top 39.
            double width, height, left, top, rotateLeft, rotateTop;

            if (angle == 0)
            {
                height = 280;
                width = numberOfFans == 3 ? 840 : 600;
                rotateLeft = 39;
                rotateTop = 116;
                left = Canvas.GetLeft(this);
                top = Canvas.GetTop(this);
            }
            else if (angle == 90)
            {
                height = numberOfFans == 3 ? 840 : 600;
                width = 280;
                rotateLeft = 124;
                rotateTop = 39;
                left = Canvas.GetLeft(this);
                top = Canvas.GetTop(this);
            }
            else if (angle == 180)
            {
                height = 280;
                width = numberOfFans == 3 ? 840 : 600;
                // At 180° the button sits near the far end of the long side, 761 in for three fans
                // against a width of 840.
                rotateLeft = numberOfFans == 3 ? 761 : 519;
                rotateTop = 124;
                left = Canvas.GetLeft(this);
                top = Canvas.GetTop(this);
            }
            else
            {
                height = numberOfFans == 3 ? 840 : 600;
                width = 280;
                rotateLeft = 116;
                rotateTop = numberOfFans == 3 ? 761 : 521;  //because there are 3 fans in this version
                left = Canvas.GetLeft(this);
                top = Canvas.GetTop(this);
            }

            return new Dimensions() { Width = width, Height = height, Left = left, Top = top, RotateLeft = rotateLeft, RotateTop = rotateTop };
        }

        /// <summary>
        /// Adjust the canvas based on the region type. When this is calleed the first time, 
        /// it will take care of all draw logic
        /// </summary>
        /// <param name="init"></param>
        private void AdjustCanvas(bool init = false)
        {
            // A region id other than the two constants, including 0 before IntializeDevice,
            // matches no case and leaves the canvas as it is.
            switch (regionId)
            {
                case PUMP_REGION:
                    AdjustPumpCanvas(init);
                    break;

                case FAN_REGION:
                    AdjustFanCanvas(init);
                    break;
            }
        }

        /// <summary>
        /// Adjust the position of the pump LED. 
        /// This has to be calculated with following the calculations in old application since the new ES requires
        /// the row and column offsets
        /// </summary>
        /// <param name="init"></param>
        private void AdjustPumpCanvas(bool init = false)
        {
            // offset is passed to AdjustChromaRotate as the button's top and tubeOffset as its
            // left, so the rotate button sits 2 units above and to the left of the pump canvas
            // origin.
            int offset = -2; //the top and left offset for the ball
            int tubeOffset = -2; //the top and left offset for the tubes
            // If no tubes canvas is found, neither the tubes nor the rotate button move, but the
            // LED cells below are still reassigned for the angle.
            var pump = UtilityFunctions.FindChild<Canvas>(Product_Elsa, "pumpTubes");

            if (pump != null)
            {
                // The tubes turn in place about the pump's centre, which is why the pump keeps its
                // 200-unit size at every angle.
                pump.RenderTransform = new RotateTransform() { Angle = rotatedAngle, CenterX = 100, CenterY = 100 };
                AdjustChromaRotate(offset, tubeOffset);
            }

            #region Calculate LED position based from new API. 

            /*
             * Row               0    1        2         3        4
             * 
             *       0                       X    X     X
             *
             *       1            X                       X
             *
             * Column2        X             o            X
             *
             *       3            X                       X
             *
             *       4                       X    X     X
             *
             * */
            var offsets = new Dictionary<uint, List<System.Windows.Vector>>();
            // Vector X is written to LED.Column and Y to LED.Row. Every list walks the same
            // 12-cell ring: the 90° list is the 0° list begun at its tenth entry, the 180° list at
            // its seventh and the 270° list at its fourth, so each quarter turn moves every LED
            // three cells along the ring. Example: the first LED in tag order gets column 4, row 2
            // at 0° and column 2, row 0 at 90°.
            offsets.Add(0, new List<Vector>{
                new Vector(){ X = 4, Y = 2 }, 
                new Vector(){ X = 4, Y = 3 }, 
                new Vector(){ X = 3, Y = 4 }, 
                new Vector(){ X = 2, Y = 4 }, 
                new Vector(){ X = 1, Y = 4 }, 
                new Vector(){ X = 0, Y = 3 }, 
                new Vector(){ X = 0, Y = 2 }, 
                new Vector(){ X = 0, Y = 1 }, 
                new Vector(){ X = 1, Y = 0 }, 
                new Vector(){ X = 2, Y = 0 },
                new Vector(){ X = 3, Y = 0 },
                new Vector(){ X = 4, Y = 1 }
            });

            offsets.Add(90, new List<Vector>{
                new Vector(){ X = 2, Y = 0 }, 
                new Vector(){ X = 3, Y = 0 }, 
                new Vector(){ X = 4, Y = 1 }, 
                new Vector(){ X = 4, Y = 2 }, 
                new Vector(){ X = 4, Y = 3 }, 
                new Vector(){ X = 3, Y = 4 }, 
                new Vector(){ X = 2, Y = 4 }, 
                new Vector(){ X = 1, Y = 4 }, 
                new Vector(){ X = 0, Y = 3 }, 
                new Vector(){ X = 0, Y = 2 },
                new Vector(){ X = 0, Y = 1 },
                new Vector(){ X = 1, Y = 0 }
            });

            offsets.Add(180, new List<Vector>{
                new Vector(){ X = 0, Y = 2 }, 
                new Vector(){ X = 0, Y = 1 }, 
                new Vector(){ X = 1, Y = 0 }, 
                new Vector(){ X = 2, Y = 0 }, 
                new Vector(){ X = 3, Y = 0 }, 
                new Vector(){ X = 4, Y = 1 }, 
                new Vector(){ X = 4, Y = 2 }, 
                new Vector(){ X = 4, Y = 3 }, 
                new Vector(){ X = 3, Y = 4 }, 
                new Vector(){ X = 2, Y = 4 },
                new Vector(){ X = 1, Y = 4 },
                new Vector(){ X = 0, Y = 3 }
            });

            offsets.Add(270, new List<Vector>{
                new Vector(){ X = 2, Y = 4 }, 
                new Vector(){ X = 1, Y = 4 }, 
                new Vector(){ X = 0, Y = 3 }, 
                new Vector(){ X = 0, Y = 2 }, 
                new Vector(){ X = 0, Y = 1 }, 
                new Vector(){ X = 1, Y = 0 }, 
                new Vector(){ X = 2, Y = 0 }, 
                new Vector(){ X = 3, Y = 0 }, 
                new Vector(){ X = 4, Y = 1 }, 
                new Vector(){ X = 4, Y = 2 },
                new Vector(){ X = 4, Y = 3 },
                new Vector(){ X = 3, Y = 4 }
            });

            // index counts LED paths with tag 5 or more in ascending tag order, the query's order,
            // so the n-th such LED always takes the n-th cell of the list for the angle. Paths
            // with lower tags are not touched and keep the cells they already have.
            int index = 0;
            foreach (var path in allDeviceLED_LEDProperty.Where(c => (int)c.GetValue(LED.TagNumber) >= 5))
            {
                if (path != null)
                {
                    // rotatedAngle must be one of 0, 90, 180 or 270; any other value has no key in
                    // offsets and the indexer throws. The list holds 12 entries per angle. The
                    // fill path of the same tag takes the same cell, as the preview and the
                    // effects find fills by cell.
                    foreach (var cellPath in UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => (int)c.GetValue(LED.TagNumber) == (int)path.GetValue(LED.TagNumber)))
                    {
                        cellPath.SetValue(LED.Column, (int)offsets[rotatedAngle][index].X);
                        cellPath.SetValue(LED.Row, (int)offsets[rotatedAngle][index].Y);
                    }
                    index++;
                }
            }
            #endregion
        }

        /// <summary>
        /// Adjust the rotation and canvas based on the angle. This is important for calculating rows and columns. 
        /// This function is only called when window first loaded or rotated.
        /// This function determines the left, top, height, width 
        /// </summary>
        /// <param name="init"></param>
        private void AdjustFanCanvas(bool init = false)
        {
            #region Polygon rotation and canvas height, width and rotation to fit the polygons

            RotateTransform t = new RotateTransform();
            t.Angle = rotatedAngle;
            // The fan drawing is resized for the fan count and angle; the control, Product_Elsa
            // and both background paths all take the same width and height.
            var dimension = GetDimensions(rotatedAngle);
            productPath.Height = dimension.Height;
            productPath.Width = dimension.Width;
            backgroundPath.Height = dimension.Height;
            backgroundPath.Width = dimension.Width;

            Product_Elsa.Height = dimension.Height;
            Product_Elsa.Width = dimension.Width;
            this.Height = dimension.Height;
            this.Width = dimension.Width;
            // Only a rotation writes the position, and the values are the current Left and Top
            // read back by GetDimensions, so the control stays anchored at its top-left corner
            // while its width and height swap.
            if (init)
            {
                Canvas.SetLeft(this, dimension.Left);
                Canvas.SetTop(this, dimension.Top);
            }

            // GetDimensions' RotateTop goes first because AdjustChromaRotate takes top before
            // left.
            AdjustChromaRotate(dimension.RotateTop, dimension.RotateLeft);
            // Each fan count and angle has its own canvas resource, named for example FAN_3_90 for
            // three fans at 90°. The first Canvas child of Product_Elsa is removed as the previous
            // fan drawing before the new one is added, so only one fan canvas is shown.
            if (!initialized || init)
            {
                Canvas newPump = this.TryFindResource(string.Format("FAN_{0}_{1}", numberOfFans, rotatedAngle)) as Canvas;
                var oldPump = Product_Elsa.Children.OfType<Canvas>().FirstOrDefault();
                if (oldPump != null)
                {
                    Product_Elsa.Children.Remove(oldPump);
                }
                Product_Elsa.Children.Add(newPump);
            }

            #endregion

            // For the fan region this is where the LED query is first built, after the first
            // canvas has been added; after a swap it is reassigned over the new canvas.
            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))
                                            && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1).OrderBy(x => x.GetValue(LED.TagNumber));

            // On rotation the LED paths of the newly loaded canvas receive selection, effect,
            // mapping and mask from the snapshot RemoveSelection takes, matched by row and column.
            // The snapshot must therefore be set before the first rotation. It holds the old Path
            // objects themselves, so it reflects any changes made to them after it was taken, and
            // a new LED with no match at its cell keeps its own values.
            if (init)
            {
                //for rotation
                foreach (var elsaPath in allDeviceLED_LEDProperty)
                {
                    // Row and Column are compared as boxed values with Equals, so a match needs
                    // both the same number and the same type on the two paths.
                    var getReferenceFromReferenceCollection = allDeviceLED_LEDReference.FirstOrDefault(x => x.GetValue(LED.Row).Equals(elsaPath.GetValue(LED.Row))
                                                                            && x.GetValue(LED.Column).Equals(elsaPath.GetValue(LED.Column)));
                    if (getReferenceFromReferenceCollection != null)
                    {
                        elsaPath.SetValue(LED.IsSelectedProperty, getReferenceFromReferenceCollection.GetValue(LED.IsSelectedProperty));
                        elsaPath.SetValue(LED.CurrentEffect, getReferenceFromReferenceCollection.GetValue(LED.CurrentEffect));
                        elsaPath.SetValue(LED.IsMapped, getReferenceFromReferenceCollection.GetValue(LED.IsMapped));
                        elsaPath.SetValue(LED.DefaultLEDMask, getReferenceFromReferenceCollection.GetValue(LED.DefaultLEDMask));
                    }
                }
            }
        }

        /// <summary>
        /// Rotates the chroma button for rotation. This is done to apply transform easily.
        /// </summary>
        /// <param name="top"></param>
        /// <param name="left"></param>
        private void AdjustChromaRotate(double top, double left)
        {
            // Places the rotate button and its parts at the given top and left; only ellipseIcon
            // is turned by rotatedAngle, and it sits 10 units further in on both axes than the
            // button.
            RotateTransform rotateTransform = new RotateTransform() { Angle = rotatedAngle };
            var rotateChroma = UtilityFunctions.FindChild<Button>(Product_Elsa, "buttonChromaRotate");
            if (rotateChroma != null)
            {
                Canvas.SetTop(rotateChroma, top);
                Canvas.SetLeft(rotateChroma, left);

                //fans rotation
                var ellipseIcon = UtilityFunctions.FindChild<Path>(rotateChroma, "ellipseIcon");
                if (ellipseIcon != null)
                {
                    ellipseIcon.RenderTransform = rotateTransform;
                    Canvas.SetTop(ellipseIcon, top + 10);
                    Canvas.SetLeft(ellipseIcon, left + 10);
                }

                //for chroma rotation. Even though not used
                var ellipse = UtilityFunctions.FindChild<Ellipse>(rotateChroma, "ellipseChroma");
                if (ellipse != null)
                {
                    Canvas.SetTop(ellipse, top);
                    Canvas.SetLeft(ellipse, left);
                }

                var ellipseBackground = UtilityFunctions.FindChild<Ellipse>(rotateChroma, "ellipseBackground");
                if (ellipseBackground != null)
                {
                    Canvas.SetTop(ellipseBackground, top);
                    Canvas.SetLeft(ellipseBackground, left);
                }
            }
        }

        #region Interface Implementations
        /// <summary>
        /// Apply the effect to the selected LEDs
        /// </summary>
        /// <param name="objSingleDevice"></param>
        /// <param name="objRegion"></param>
        /// <param name="objEffectType"></param>
        /// <param name="defaultColor"></param>
        /// <param name="effectToBeApplied"></param>
        public void AssignEffectToLED(KeyValuePair<Device, List<DeviceCell>> objSingleDevice, EffectRegion objRegion, EffectType objEffectType,
                                                Color defaultColor, object effectToBeApplied)
        {
            // Both region controls of a product receive this call; only the one whose region id
            // matches the device's acts on it.
            if (device.Product_ID == objSingleDevice.Key.Product_ID &&
                                objSingleDevice.Key.RegionId == regionId)
            {
                // Matches every path with a real tag at one of the given cells. Ordering by
                // IsLEDProperty visits fill paths (false) before LED paths (true); each path gets
                // the result of its own getDeepCopyProperties call.
                foreach (Path objPath in UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => objSingleDevice.Value.Any(q => q.Row == Convert.ToInt32(p.GetValue(LED.Row))
               && q.Col == Convert.ToInt32(p.GetValue(LED.Column))) && !(Convert.ToInt32(p.GetValue(LED.TagNumber)) == -1))
               .OrderBy(x => x.GetValue(LED.IsLEDProperty)))
                {
                    // The layering used throughout is z-index 2 for selected, 1 for mapped and 0
                    // for neither, so a newly mapped LED is raised to 1.
                    if (Convert.ToBoolean(objPath.GetValue(LED.IsLEDProperty)))
                    {
                        objPath.SetValue(LED.IsMapped, true);
                        Panel.SetZIndex(objPath, 1);
                    }
                    objPath.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(effectToBeApplied));
                }
            }
        }
        /// <summary>
        /// Check if all are selected
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="objPreset"></param>
        /// <returns></returns>
        public bool checkAllSelected(uint productId, Presets objPreset)
        {
            // For another product the answer is true; for the Pump preset, whose LED list
            // getQuickSelection leaves empty, it is false.
            if (productId != device.Product_ID)
            {
                return true;
            }

            // The name is compared with the uppercased localized Pump name, the form in which
            // getQuickSelection names that preset.
            if (objPreset.Name == (ElsaRegionTypes.Pump.GetLocalizedValue().ToUpper()))
            {
                return false;
            }
            else
            {
                // Each preset cell is looked up among LED paths; a cell with no LED path here is
                // skipped, so a preset with no cells on this region, or with no LEDs at all,
                // yields true.
                foreach (DeviceLED objLED in objPreset.LEDs)
                {
                    var objPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => Convert.ToInt16(p.GetValue(LED.Row)) == objLED.Row
                                                                && Convert.ToInt16(p.GetValue(LED.Column)) == objLED.Column && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty))).FirstOrDefault();
                    if (objPath != null)
                    {
                        if (!Convert.ToBoolean(objPath.GetValue(LED.IsSelectedProperty)))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check the LED that was clicked based on the canvas's selected area
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedArea"></param>
        /// <returns></returns>
        public Path CheckClickedLED(double left, double top, Rect selectedArea)
        {
            #region get the row, colum of the selected LED
            // Each LED's rectangle is its canvas position shifted by left and top, the offset
            // passed in by the caller, sized by the path's Width and Height. The first LED path in
            // visual-tree order whose rectangle touches the area is returned, or null when none
            // does.
            IEnumerable<Path> enumPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)));

            Path returnPath = null;

            foreach (Path objPath in enumPath)
            {
                var x = left + Canvas.GetLeft(objPath);
                var y = top + Canvas.GetTop(objPath);
                Rect objRect = new Rect(x, y, objPath.Width, objPath.Height);
                if ((selectedArea.IntersectsWith(objRect) || objRect.Contains(selectedArea)))
                {
                    returnPath = objPath;
                    break;
                }
            }

            return returnPath;
            #endregion
        }

        /// <summary>
        /// Check everything inside Peripheral
        /// </summary>
        /// <param name="isChecked"></param>
        public void CheckEverything(bool isChecked)
        {
            // Acts only on LED paths with a tag other than -1; fill paths and untagged parts keep
            // their flags.
            IEnumerable<Path> enumPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => Convert.ToInt16(p.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty)));

            if (isChecked)
            {
                enumPath.ToList().ForEach(p =>
                {
                    p.SetValue(LED.IsSelectedProperty, false);
                });
            }
            else
            {
                enumPath.ToList().ForEach(p => { p.SetValue(LED.IsSelectedProperty, true); });
            }
        }

        /// <summary>
        /// Check the selected preset. 
        /// This is quite complicated because each region contains multiple channel. 
        /// This would select the region (i.e., Pump, Fan) and select the underlying channels
        /// </summary>
        /// <param name="selectedPreset"></param>
        /// <param name="selectedGroup"></param>
        /// <param name="presetName"></param>
        /// <param name="isChecked"></param>
        public void CheckPreset(Presets selectedPreset, PresetGroup selectedGroup, string presetName, bool isChecked)
        {

            // Digits and hyphens are removed and the ends trimmed, so FAN 2 becomes FAN and
            // matches the Fan key, while names without digits or hyphens pass through unchanged.
            var presetNameWithoutNumbers = Regex.Replace(presetName, @"[\d-]", string.Empty).Trim();

            var b = new Dictionary<string, uint>();
            // Keys are the uppercased localized names, or the enum name when no localized value
            // exists. Advanced maps to the pump region because that preset lists the pump's 16
            // cells, while Fan and AdvancedFans map to the fan region.
            b.Add((ElsaRegionTypes.Advanced.GetLocalizedValue()?.ToUpper()) ?? ElsaRegionTypes.Advanced.ToString(), PUMP_REGION);
            b.Add((ElsaRegionTypes.Fan.GetLocalizedValue()?.ToUpper()) ?? ElsaRegionTypes.Fan.ToString(), FAN_REGION);
            b.Add((ElsaRegionTypes.AdvancedFans.GetLocalizedValue()?.ToUpper()) ?? ElsaRegionTypes.AdvancedFans.ToString(), FAN_REGION);

            var regionMap = b; //chroma region id
            // Presets for another product are ignored by both region controls.
            if (selectedGroup.PresetDevice.Product_ID != device.Product_ID)
                return;

            if (isChecked)
            {
                // A single preset: select the LED paths at its cells, then see whether every
                // preset of the group is now selected.
                if (presetName?.ToUpper() != KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper())
                {
                    // A stripped name that is not one of the three keys above, such as the
                    // pump preset's, returns here, and so does a preset for the other region, so
                    // each of the cooler's two controls acts only on its own presets.
                    if (!regionMap.ContainsKey(presetNameWithoutNumbers?.ToUpper()) || regionMap[presetNameWithoutNumbers?.ToUpper()] != regionId)
                        return;

                    // Fill paths at the same cells match this query as well, but only LED paths
                    // have their selection set.
                    foreach (Path objPath in UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => selectedPreset.LEDs.Any(q => q.Row == Convert.ToInt32(p.GetValue(LED.Row))
                                && q.Column == Convert.ToInt32(p.GetValue(LED.Column))) && !(Convert.ToInt32(p.GetValue(LED.TagNumber)) == -1)))
                    {
                        if (Convert.ToBoolean(objPath.GetValue(LED.IsLEDProperty)))
                        {
                            objPath.SetValue(LED.IsSelectedProperty, true);
                        }
                    }

                    //need to check all preset if all are selected. in that case we have to select "All" too.
                    bool allSelected = true;
                    // A preset other than All leaves allSelected true only when it is the preset
                    // just checked, compared by its full name, or is already selected. Example:
                    // checking Fan 2 while only Fan 1 is selected leaves Pump, Advanced and
                    // AdvancedFans unselected, so All stays as it is.
                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (!(objPreset.Name?.ToUpper() != KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper()))
                            continue;
                        if (!(objPreset.Name?.ToUpper() != presetName?.ToUpper() && !objPreset.IsSelected))
                            continue;

                        allSelected = false;
                    }

                    if (allSelected)
                    {
                        selectedGroup.PresetsList.Where(p => p.Name?.ToUpper() == KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper()).FirstOrDefault().IsSelected = true;
                    }
                }
                else
                {
                    // Checking All selects every LED path of this region and flags every other
                    // preset as selected, with no region filter applied.
                    UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => Convert.ToInt16(p.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty))).ToList().ForEach(p => p.SetValue(LED.IsSelectedProperty, true));

                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (!(objPreset.Name?.ToUpper() != KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper()))
                            continue;

                        objPreset.IsSelected = true;
                    }
                }
            }
            else
            {
                if (presetName?.ToUpper() != KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper())
                {
                    if (!regionMap.ContainsKey(presetNameWithoutNumbers?.ToUpper()) || regionMap[presetNameWithoutNumbers?.ToUpper()] != regionId)
                        return;

                    // Only the LED paths at the preset's cells are deselected; fill paths at those
                    // cells keep their flags.
                    UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => selectedPreset.LEDs.Any(q => q.Row == Convert.ToInt32(p.GetValue(LED.Row))
                                && q.Column == Convert.ToInt32(p.GetValue(LED.Column))) && !(Convert.ToInt32(p.GetValue(LED.TagNumber)) == -1)).ToList()
                        .ForEach(p =>
                        {
                            if (Convert.ToBoolean(p.GetValue(LED.IsLEDProperty)))
                            {
                                p.SetValue(LED.IsSelectedProperty, false);
                            }
                        });

                    // Unchecking a single preset clears only "All", the key the check branch sets;
                    // the others keep their flags.
                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (objPreset.Name?.ToUpper() == KeyboardRegionsTypes.All.GetLocalizedValue()?.ToUpper())
                        {
                            objPreset.IsSelected = false;
                        }
                    }
                }
                else
                {
                    // Unchecking All deselects every LED path and clears the flag of every preset
                    // except the one named after MouseRegionsTypes.Default.
                    UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(p => Convert.ToInt16(p.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty))).ToList().ForEach(p => p.SetValue(LED.IsSelectedProperty, false));
                    foreach (Presets objPreset in selectedGroup.PresetsList)
                    {
                        if (objPreset.Name?.ToUpper() != MouseRegionsTypes.Default.GetLocalizedValue()?.ToUpper())
                        {
                            objPreset.IsSelected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear the effect for the device
        /// </summary>
        public void ClearEffects()
        {
            // Only selected paths are cleared, both LED and fill paths. With preview off, the
            // first path carrying the same tag as a cleared LED is repainted with the colour
            // #474747; with preview on, the fill is left as it is.
            UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).ToList().ForEach(c =>
            {
                if (Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)))
                {
                    // string.Empty, not null, marks a path as having no effect; the highlight,
                    // paint-tool and reset methods test for it and call ToString on the value.
                    c.SetValue(LED.CurrentEffect, string.Empty);
                    c.SetValue(LED.IsSelectedProperty, false);
                    c.SetValue(LED.IsMapped, false);
                    if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && !ChromaSettings.IsPreviewEnabled)
                    {
                        UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(q => Convert.ToInt32(q.GetValue(LED.TagNumber)) ==
                                                       Convert.ToInt32(c.GetValue(LED.TagNumber))).FirstOrDefault().Fill =
                        new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747"));
                    }
                }
            });
        }

        /// <summary>
        /// Get all LEDS of the device (based on the regionId)
        /// </summary>
        /// <param name="objDevice"></param>
        /// <returns></returns>
        public List<DeviceLED> GetAllLEDs(DeviceInfo objDevice)
        {
            // Cells are given as row then column. The pump lists 16 cells on a 5-by-5 grid. The
            // fan region lists 18 cells per fan, each fan taking six columns (0 to 5, 6 to 11, 12
            // to 17) across rows 0 to 6, so 36 cells, or 54 when this control's device matches
            // PRODUCT_EID. Any other region id yields an empty list, and a new list is built on
            // each call.
            switch (objDevice.RegionId)
            {
                case PUMP_REGION:
                    {
                        List<DeviceLED> lstAllLEDS = new List<DeviceLED>
                                                    {
                                                        new DeviceLED(2, 1, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 3, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 1, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 3, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 4, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 4, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 4, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 3, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 1, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 0, System.Windows.Media.Colors.Transparent)
                                                    };
                        return lstAllLEDS;
                    }
                case FAN_REGION:
                    {
                        List<DeviceLED> lstAllLEDS = new List<DeviceLED>
                                                    {
                                                        new DeviceLED(0, 3, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 4, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 5, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 5, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 5, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 5, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(5, 5, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 4, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 3, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 1, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(5, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 0, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 1, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 2, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 9, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 10, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 11, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 11, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 11, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 11, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(5, 11, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 10, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 9, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 8, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(6, 7, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(5, 6, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(4, 6, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(3, 6, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(2, 6, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(1, 6, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 7, System.Windows.Media.Colors.Transparent),
                                                        new DeviceLED(0, 8, System.Windows.Media.Colors.Transparent)
                                                    };

                        // The third fan depends on this control's stored device, not on objDevice;
                        // only the region comes from the argument.
                        if (device.Edition_ID == PRODUCT_EID)
                        {
                            var list = new List<DeviceLED>()
                            {
                                new DeviceLED(0, 15, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(0, 16, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(1, 17, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(2, 17, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(3, 17, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(4, 17, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(5, 17, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(6, 16, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(6, 15, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(6, 14, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(6, 13, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(5, 12, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(4, 12, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(3, 12, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(2, 12, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(1, 12, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(0, 13, System.Windows.Media.Colors.Transparent),
                                new DeviceLED(0, 14, System.Windows.Media.Colors.Transparent),
                            };

                            
                            lstAllLEDS.AddRange(list);
                        }
                        return lstAllLEDS;
                    }

            }
            return new List<DeviceLED>();
        }

        /// <summary>
        /// Get the latest device with selected LEDs
        /// </summary>
        /// <param name="objDeviceInfo"></param>
        /// <returns></returns>
        public PresetGroup getQuickSelection(DeviceInfo objDeviceInfo)
        {
            return null;
        }

        /// <summary>
        /// Get the effect of the Preset Device
        /// </summary>
        /// <returns></returns>
        public EffectPropertiesBase.EffectPropertiesBase getSelectedLEDEffect()
        {
            // Takes the effect of the first selected path in visual-tree order, which may be an
            // LED or a fill path. An empty-string effect yields null, and any other value is cast
            // to EffectPropertiesBase.
            List<Path> selectedLEDs = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).ToList().FindAll(p => Convert.ToBoolean(p.GetValue(LED.IsSelectedProperty)));
            if (selectedLEDs.Count() > 0 && selectedLEDs[0].GetValue(LED.CurrentEffect).ToString() != string.Empty)
            {
                return (EffectPropertiesBase.EffectPropertiesBase)selectedLEDs[0].GetValue(LED.CurrentEffect);
            }
            return null;
        }

        /// <summary>
        /// Get the selected light zones for the device
        /// </summary>
        /// <param name="appliedEffect"></param>
        /// <returns></returns>
        public DeviceInfo getSelectedLightZones(object appliedEffect)
        {
            // Returns null when no path is selected or mapped. Otherwise selected paths are added
            // with the effect being applied and their flags, and mapped but unselected paths with
            // the effect they already hold, so the result lists every cell that carries an effect
            // once this one is applied.
            DeviceInfo objDeviceInfo = null;

            //get all paths and identify it based on "IsSelectedLED"
            IEnumerable<Path> enumPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)) || Convert.ToBoolean(c.GetValue(LED.IsMapped)));
            if (enumPath.Count() > 0)
            {
                // The region is stamped on the stored device before it is converted, so the
                // returned DeviceInfo names this region.
                device.RegionId = regionId;
                objDeviceInfo = new DeviceInfo(UtilityFunctions.ConvertToDeviceInfo(device)) { LEDs = new List<DeviceLED>() };

                foreach (Path objSingleLED in enumPath)
                {
                    if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)))
                    {
                        objDeviceInfo.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), appliedEffect,
                            Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)), Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped))));
                    }
                    else
                    {
                        // A mapped, unselected path is reported only when a fill path with its tag
                        // exists.
                        Path objPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => c.GetValue(LED.TagNumber).Equals(objSingleLED.GetValue(LED.TagNumber))
                                                                        && !Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))).FirstOrDefault();
                        if (objPath != null)
                        {
                            objDeviceInfo.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), objSingleLED.GetValue(LED.CurrentEffect)));
                        }
                    }
                }
            }
            return objDeviceInfo;
        }

        /// <summary>
        /// Highlight the LED that is similar as the current selected LED
        /// </summary>
        /// <param name="selectedLED"></param>
        public void HighlightSameEffectLED(Path selectedLED)
        {
            // Visits LED paths with a real tag. Those whose effect compares equal to the given
            // LED's effect are selected and raised to z-index 2; mapped ones with a different
            // effect go to 1. Nothing is deselected here, so matches are added to the current
            // selection.
            UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)))
                                                        .ToList().ForEach(c =>
                                                        {
                                                            // A string effect, including the empty marker,
                                                            // counts as no effect and puts the LED at z-index 0
                                                            // whatever its mapped flag; any other value is cast
                                                            // to EffectPropertiesBase for the comparison.
                                                            if (c.GetValue(LED.CurrentEffect).GetType() != typeof(string) && c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                                                            {
                                                                if (((EffectPropertiesBase.EffectPropertiesBase)c.GetValue(LED.CurrentEffect)).Compare(selectedLED.GetValue(LED.CurrentEffect), false))
                                                                {
                                                                    c.SetValue(LED.IsSelectedProperty, true);
                                                                    Panel.SetZIndex(c, 2);
                                                                }
                                                                else
                                                                {
                                                                    if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
                                                                    {
                                                                        Panel.SetZIndex(c, 1);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                Panel.SetZIndex(c, 0);
                                                            }
                                                        });
        }

        /// <summary>
        /// Remove the selection of the selected LEDs
        /// </summary>
        public void RemoveSelection()
        {
            // Snapshot of the LED paths that AdjustFanCanvas uses to carry state across a
            // rotation; it is taken again on every call, even while Ctrl is held.
            allDeviceLED_LEDReference = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty))).ToList();
            // Ctrl is read from the keyboard when the method runs, not from an event.
            bool CTRLDown = (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) ? true : false;
            UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1
                && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty))).ToList().ForEach(c =>
                {
                    // With Ctrl held the current selection is kept; without it, every selected LED
                    // is deselected and put back at z-index 1 if mapped or 0 if not.
                    if (!CTRLDown)
                    {
                        if (Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)))
                        {
                            c.SetValue(LED.IsSelectedProperty, false);
                            if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
                            {
                                Panel.SetZIndex(c, 1);
                            }
                            else
                            {
                                Panel.SetZIndex(c, 0);
                            }
                        }
                    }
                });
        }
        /// <summary>
        /// Reset the canvas to original colors
        /// </summary>
        public void ResetCanvas()
        {
            RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine +
                          "Operation: Resetting Chroma Studio Canvas");
            // Unlike ClearEffects, this clears every path with a real tag, selected or not, and
            // drops LED paths to z-index 0; with preview off each LED's first same-tag path is
            // repainted with #474747.
            UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1)
                        .ToList().ForEach(c =>
                        {
                            if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)))
                            {
                                Panel.SetZIndex(c, 0);
                            }
                            c.SetValue(LED.CurrentEffect, string.Empty);
                            c.SetValue(LED.IsMapped, false);
                            c.SetValue(LED.IsSelectedProperty, false);
                            if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && !ChromaSettings.IsPreviewEnabled)
                            {
                                UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(
                                    q => Convert.ToInt32(q.GetValue(LED.TagNumber)) == Convert.ToInt32(c.GetValue(LED.TagNumber))).FirstOrDefault().Fill =
                                    new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747"));
                            }
                        });
        }

        /// <summary>
        /// Used to set the effect to empty
        /// </summary>
        /// <param name="effectToBeApplied"></param>
        /// <param name="objBrush"></param>
        public void ResetCnavasDevicesOnChangeEffect(object effectToBeApplied, SolidColorBrush objBrush)
        {

            // Every path already holding a non-empty effect, LED or fill, gets the result of its
            // own getDeepCopyProperties call on the new effect; paths holding the empty marker
            // stay empty. With preview off, the first path with the same tag as such an LED is
            // painted with objBrush.
            UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => c.GetValue(LED.CurrentEffect) != null).ToList().ForEach(c =>
            {
                if (c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                {
                    c.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(effectToBeApplied));

                    if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && !ChromaSettings.IsPreviewEnabled)
                    {
                        UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(
                            q => Convert.ToInt32(q.GetValue(LED.TagNumber)) == Convert.ToInt32(c.GetValue(LED.TagNumber))).FirstOrDefault().Fill = objBrush;
                    }
                }
            });
        }

        /// <summary>
        /// Rest all the LEDs and return the selected LEDs' info
        /// </summary>
        /// <returns></returns>
        public DeviceInfo ResetKeyboardControl()
        {
            // Builds a DeviceInfo for the LEDs flagged CTRl_Selected, in tag order, with the
            // device identity read back from dependency properties, and returns null when none is
            // flagged. Either way IsPartofSelection is cleared on every path, so SelectLED can
            // toggle each LED again during the next Ctrl drag.
            DeviceInfo objDeviceInfo = null;

            IEnumerable<Path> enumPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa);

            //only the leds
            IEnumerable<Path> onlyLEDs =
                UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))
                && !(Convert.ToInt16(c.GetValue(LED.TagNumber)) == -1)).OrderBy(x => x.GetValue(LED.TagNumber));

            if (onlyLEDs.Where(p => Convert.ToBoolean(p.GetValue(LED.CTRl_Selected))).Count() > 0)
            {
                objDeviceInfo = new DeviceInfo();

                // The edition id below is read from this control, where UpdateDeviceDetails stores
                // it; the other identity fields are read from Product_Elsa.
                objDeviceInfo.Product_ID = Convert.ToUInt16(Product_Elsa.GetValue(LED.ProductId));

                // Acquiring the DeviceEdition
                objDeviceInfo.Edition_ID = Convert.ToUInt16(GetValue(LED.EditionID));

                // Acquiring the Product Handle
                objDeviceInfo.Handle = Convert.ToInt64(Product_Elsa.GetValue(LED.ProductHandle));

                // Acquiring the Device Type
                objDeviceInfo.Type = Convert.ToUInt16(Product_Elsa.GetValue(LED.ProductType));

                // Acquiring the DeviceName
                objDeviceInfo.Name = Product_Elsa.GetValue(LED.ProductName).ToString();

                objDeviceInfo.LEDs = new List<DeviceLED>();
                IEnumerable<Path> enumPathSelectedLEDS = onlyLEDs.Where(c => Convert.ToBoolean(c.GetValue(LED.CTRl_Selected)));
                foreach (Path objSingleLED in enumPathSelectedLEDS)
                {
                    objDeviceInfo.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), objSingleLED.GetValue(LED.CurrentEffect)));
                }
            }

            enumPath.ToList().ForEach(c =>
            {
                c.SetValue(LED.IsPartofSelection, false);
            });

            return objDeviceInfo;
        }

        /// <summary>
        /// Select the LED, use canvas coordinates
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedArea"></param>
        public void SelectLED(double left, double top, Rect selectedArea)
        {
            // Called with the selection rectangle; LED paths are visited by row, then by column,
            // using the same hit test as CheckClickedLED.
            var enumAllDeviceLED_LED = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)))
                                                                                       .OrderBy(t => t.GetValue(LED.Row)).ThenBy(t => t.GetValue(LED.Column));
            foreach (Path objPath in enumAllDeviceLED_LED)
            {
                var x = left + Canvas.GetLeft(objPath);
                var y = top + Canvas.GetTop(objPath);
                Rect objRect = new Rect(x, y, objPath.Width, objPath.Height);

                if ((selectedArea.IntersectsWith(objRect) || objRect.Contains(selectedArea)))
                {
                    // With Ctrl held, an LED touched by the rectangle is toggled once.
                    // IsPartofSelection marks it as handled, so later calls while the rectangle
                    // changes do not flip it back and forth.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                    {
                        if (!Convert.ToBoolean(objPath.GetValue(LED.IsPartofSelection)))
                        {
                            if (Convert.ToBoolean(objPath.GetValue(LED.IsSelectedProperty)))
                            {
                                objPath.SetValue(LED.IsSelectedProperty, false);

                                if (Convert.ToBoolean(objPath.GetValue(LED.IsMapped)))
                                {
                                    Panel.SetZIndex(objPath, 1);
                                }
                                else
                                {
                                    Panel.SetZIndex(objPath, 0);
                                }
                            }
                            else
                            {
                                objPath.SetValue(LED.IsSelectedProperty, true);
                                Panel.SetZIndex(objPath, 2);
                            }
                            objPath.SetValue(LED.IsPartofSelection, true);
                        }
                    }
                    else
                    {
                        // Without Ctrl every touched LED is selected here and every untouched one
                        // deselected below, so the rectangle replaces the whole selection.
                        objPath.SetValue(LED.IsSelectedProperty, true);
                        Panel.SetZIndex(objPath, 2);
                    }
                }
                else if ((!(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))))
                {
                    // Without Ctrl an LED outside the rectangle is deselected and put back at
                    // z-index 1 if mapped, else 0.
                    objPath.SetValue(LED.IsSelectedProperty, false);

                    if (Convert.ToBoolean(objPath.GetValue(LED.IsMapped)))
                    {
                        Panel.SetZIndex(objPath, 1);
                    }
                    else
                    {
                        Panel.SetZIndex(objPath, 0);
                    }
                }
                else
                {
                    // With Ctrl held, an LED this drag had handled but the rectangle no longer
                    // touches is left deselected and its flag cleared, so it can be toggled again
                    // if the rectangle comes back over it.
                    if (Convert.ToBoolean(objPath.GetValue(LED.IsPartofSelection)))
                    {
                        objPath.SetValue(LED.IsSelectedProperty, false);

                        if (Convert.ToBoolean(objPath.GetValue(LED.IsMapped)))
                        {
                            Panel.SetZIndex(objPath, 1);
                        }
                        else
                        {
                            Panel.SetZIndex(objPath, 0);
                        }
                        objPath.SetValue(LED.IsPartofSelection, false);
                    }
                }

            }
        }

        /// <summary>
        /// Toggle the style for highlighting the device 
        /// </summary>
        /// <param name="addStyle"></param>
        public void toggleHoverStyle(bool addStyle)
        {
            // Adding sets the hover style on the background path and DefaultLEDMask on every LED
            // path with a real tag; removing clears the style and the mask.
            IEnumerable<Path> allLEDs = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)));

            if (addStyle)
            {
                var styleResult = FindResource("RectangleMosuseOver") as Style;
                if (styleResult != null)
                {
                    backgroundPath.Style = styleResult;
                }
                allLEDs.ToList().ForEach(c => c.SetValue(LED.DefaultLEDMask, true));
            }
            else
            {
                backgroundPath.Style = null;
                allLEDs.ToList().ForEach(c => c.SetValue(LED.DefaultLEDMask, false));
            }
        }

        /// <summary>
        /// Update the LED with effect color on the light zone
        /// </summary>
        /// <param name="effectColor"></param>
        /// <param name="appliedEffect"></param>
        public void UpdateEffectOnLightZone(SolidColorBrush effectColor, object appliedEffect)
        {
            // For each selected LED that has a fill path with its tag: the fill is painted, unless
            // preview is on, and receives the effect; the LED receives the effect too, is marked
            // mapped and raised to z-index 2. Each receives the result of its own
            // getDeepCopyProperties call. Unselected LEDs, or ones without a fill, are left
            // unchanged.
            foreach (Path objSingleLED in allDeviceLED_LEDProperty)
            {
                Path objPath = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => c.GetValue(LED.TagNumber).Equals(objSingleLED.GetValue(LED.TagNumber))
                                                                        && !Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))).FirstOrDefault();
                if (objPath != null && Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)))
                {
                    if (!ChromaSettings.IsPreviewEnabled)
                    {
                        objPath.Fill = effectColor;
                    }
                    objPath.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(appliedEffect));

                    objSingleLED.SetValue(LED.IsMapped, true);
                    objSingleLED.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(appliedEffect));
                    Panel.SetZIndex(objSingleLED, 2);
                }
            }
        }

        /// <summary>
        /// Get all the LEDs for customization that is present on "Quickly Select preset"
        /// Ex., When device is connected, you would see the selected LEDs under "Quickly Select" tab
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="connectedStrips"></param>
        /// <returns></returns>
        public PresetGroup getQuickSelection(DeviceInfo objDevice, List<int> connectedStrips)
        {
            // Answers only for this control's product. The passed DeviceInfo is changed in place:
            // its type, its region id, and a name taken from the application resource keyed by
            // product and edition id, so product 10 with edition 2 looks up 10_2; the name is null
            // when no such resource exists.
            if (objDevice.Product_ID != device.Product_ID)
                return null;

            objDevice.Type = (uint)ControlType.None;
            objDevice.RegionId = regionId;
            objDevice.Name = Application.Current.TryFindResource(string.Format("{0}_{1}", objDevice.Product_ID, objDevice.Edition_ID))?.ToString().ToUpper();

            PresetGroup objPresetGroup = new PresetGroup();
            objPresetGroup.PresetDevice = objDevice;

            // Pump has no cells and strip 0: CheckPreset ignores it because its name is not a
            // region key, and checkAllSelected reports it unselected. Advanced lists the pump's 16
            // cells on strip 1, and every fan preset uses strip 2.
            Presets pump = new Presets() { Name = ElsaRegionTypes.Pump.GetLocalizedValue().ToUpper(), IsSelected = false, LEDs = new List<DeviceLED>(), StripNumber = 0 };
            Presets fanOrPump = new Presets()
            {
                Name = ElsaRegionTypes.Advanced.GetLocalizedValue().ToUpper(),
                IsSelected = false,
                LEDs = new List<DeviceLED>()
                                            {
                                                new DeviceLED(2, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 0, System.Windows.Media.Colors.Transparent)
                                            },
                StripNumber = 1
            };
            // AdvancedFans lists fan 2's cells before fan 1's; order does not matter to
            // CheckPreset and checkAllSelected, which only test membership by row and column.
            Presets fanOrPump2 = new Presets()
            {
                Name = ElsaRegionTypes.AdvancedFans.GetLocalizedValue().ToUpper(),
                IsSelected = false,
                LEDs = new List<DeviceLED>()
                                            {
                                                new DeviceLED(0, 9, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 10, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 10, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 9, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 8, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 7, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 7, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 8, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 2, System.Windows.Media.Colors.Transparent)
                                            },
                StripNumber = 2
            };

            // With the edition match, AdvancedFans grows from 36 to 54 cells, matching GetAllLEDs,
            // and Fan 3 is added to the group below.
            if (device.Edition_ID == PRODUCT_EID)
            {
                fanOrPump2.LEDs.AddRange(new List<DeviceLED>()
                {
                    new DeviceLED(0, 15, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 16, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(1, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(2, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(3, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(4, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(5, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 16, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 15, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 14, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 13, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(5, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(4, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(3, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(2, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(1, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 13, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 14, System.Windows.Media.Colors.Transparent),
                });
            }

            // Fan 1, 2 and 3 each list one fan's 18 cells, columns 0 to 5, 6 to 11 and 12 to 17;
            // CheckPreset strips the trailing number, so all three map to the fan region.
            Presets fan1 = new Presets()
            {
                Name = ElsaRegionTypes.Fan.GetLocalizedValue().ToUpper() + " " + "1",
                IsSelected = false,
                LEDs = new List<DeviceLED>()
                                            {
                                                new DeviceLED(0, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 5, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 4, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 3, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 2, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 0, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 1, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 2, System.Windows.Media.Colors.Transparent),
                                            },
                StripNumber = 2
            };

            Presets fan2 = new Presets()
            {
                Name = ElsaRegionTypes.Fan.GetLocalizedValue().ToUpper() + " " + "2",
                IsSelected = false,
                LEDs = new List<DeviceLED>()
                                            {
                                                new DeviceLED(0, 9, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 10, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 11, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 10, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 9, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 8, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(6, 7, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(5, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(4, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(3, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(2, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(1, 6, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 7, System.Windows.Media.Colors.Transparent),
                                                new DeviceLED(0, 8, System.Windows.Media.Colors.Transparent),
                                            },
                StripNumber = 2
            };

            Presets fan3 = new Presets()
            {
                Name = ElsaRegionTypes.Fan.GetLocalizedValue().ToUpper() + " " + "3",
                IsSelected = false,
                LEDs = new List<DeviceLED>()
                {
                    new DeviceLED(0, 15, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 16, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(1, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(2, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(3, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(4, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(5, 17, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 16, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 15, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 14, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(6, 13, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(5, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(4, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(3, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(2, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(1, 12, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 13, System.Windows.Media.Colors.Transparent),
                    new DeviceLED(0, 14, System.Windows.Media.Colors.Transparent),
                },
                StripNumber = 2
            };

            // The group holds five presets, or six with Fan 3, in this order.
            objPresetGroup.PresetsList.Add(pump);
            objPresetGroup.PresetsList.Add(fanOrPump);
            objPresetGroup.PresetsList.Add(fanOrPump2);
            objPresetGroup.PresetsList.Add(fan1);
            objPresetGroup.PresetsList.Add(fan2);
            if (device.Edition_ID == PRODUCT_EID)
                objPresetGroup.PresetsList.Add(fan3);
            return objPresetGroup;
        }

        /// <summary>
        ///  rotate the canvas
        /// </summary>
        public void Rotate()
        {
            // Steps 0, 90, 180, 270 and back to 0, then redraws with init true: the fan region
            // reloads its canvas for the new angle and carries LED state across, while the pump
            // reassigns its ring cells.
            if (rotatedAngle == 270)
            {
                rotatedAngle = 0;
            }
            else
            {
                rotatedAngle += 90;
            }
            AdjustCanvas(true);
        }

        /// <summary>
        /// get the position of the device in grids. This is important because the device needs to be in grid form
        /// </summary>
        /// <returns></returns>
        public DevPos GetPositioning()
        {
            DevPos objPosition = new DevPos();
            // Canvas units become grid cells of 40. Convert.ToInt16 rounds the double to the
            // nearest whole number, ties to even, and integer division then drops the remainder,
            // so a left of 219.6 becomes 220 and then cell 5.
            objPosition.X = Convert.ToInt16(Canvas.GetLeft(this)) / 40;
            objPosition.Y = Convert.ToInt16(Canvas.GetTop(this)) / 40;
            objPosition.Z = 0;
            objPosition.Angle = rotatedAngle;
            return objPosition;
        }

        /// <summary>
        /// Set the position of the device in canvas
        /// </summary>
        /// <param name="objPosition"></param>
        public void SetPositioning(DevPos objPosition)
        {
            // Grid cells back to canvas units, so X 5 gives a left of 200. The stored angle is
            // used as it is, so for the pump it must be one of the four keys of its offset table.
            SetValue(Canvas.LeftProperty, objPosition.X * 40d);
            SetValue(Canvas.TopProperty, objPosition.Y * 40d);
            rotatedAngle = objPosition.Angle;

            // On the first call initialized is still false, so a fan control loads the canvas for
            // the stored angle here; later calls only resize and move the drawing.
            AdjustCanvas(false);
            if (!initialized)
            {
                initialized = true;
            }
        }

        /// <summary>
        /// Get the properties of the device
        /// </summary>
        /// <returns></returns>
        public List<object> GetProperties()
        {
            // The single entry is the region id, 0 if IntializeDevice has not run.
            return new List<object> { regionId };
        }

        /// <summary>
        /// Selects LED for the device for pen tool
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedPoint"></param>
        public void SelectLEDForPenTool(double left, double top, Point selectedPoint)
        {

            // A point selects every LED whose rectangle contains it and clears IsControlPressed on
            // it; every other LED is deselected and layered by its mapped flag. It uses the stored
            // LED query, so it needs that query to have been built first.
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                var x = left + Canvas.GetLeft(objPath);
                var y = top + Canvas.GetTop(objPath);
                Rect objRect = new Rect(x, y, objPath.Width, objPath.Height);

                if (objRect.Contains(selectedPoint))
                {
                    objPath.SetValue(LED.IsControlPressed, false);
                    objPath.SetValue(LED.IsSelectedProperty, true);
                    Panel.SetZIndex(objPath, 2);
                }
                else
                {
                    objPath.SetValue(LED.IsSelectedProperty, false);
                    if (Convert.ToBoolean(objPath.GetValue(LED.IsMapped)))
                    {
                        Panel.SetZIndex(objPath, 1);
                    }
                    else
                    {
                        Panel.SetZIndex(objPath, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Selects LED for the device for paint tool. If any selected, then it will highlight the same effect LED. If not selected, then it will all LEDs in that device
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="selectedPoint"></param>
        public void SelectLEDForPaintTool(double left, double top, Point selectedPoint)
        {
            // If the point hits an LED, the selection is cleared (kept while Ctrl is held, as in
            // RemoveSelection) and the LEDs with the same effect are selected; when the point
            // misses every LED the whole region is selected.
            bool selected = false;
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                var x = left + Canvas.GetLeft(objPath);
                var y = top + Canvas.GetTop(objPath);
                Rect objRect = new Rect(x, y, objPath.Width, objPath.Height);

                if (objRect.Contains(selectedPoint))
                {
                    RemoveSelection();
                    HighlightSameEffectLEDForPaintTool(objPath);
                    selected = true;
                }
            }

            if (!selected)
            {
                SelectAllLEDs();
            }
        }

        /// <summary>
        /// Selects every LED in the stored query and raises it to z-index 2; mapped flags and
        /// effects are untouched.
        /// </summary>
        private void SelectAllLEDs()
        {
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                objPath.SetValue(LED.IsSelectedProperty, true);
                Panel.SetZIndex(objPath, 2);
            }
        }

        /// <summary>
        /// Highlight the LED that is similar as current LED that was selected by pen tool
        /// </summary>
        /// <param name="selectedLED"></param>
        public void HighlightSameEffectLEDForPaintTool(Path selectedLED)
        {
            // When the hit LED has a real effect, every LED with an equal effect is selected. When
            // it holds the empty marker, every LED still holding the marker is selected, so
            // painting an unassigned LED takes in all unassigned ones. Non-matching mapped LEDs go
            // to z-index 1, and nothing is deselected here.
            allDeviceLED_LEDProperty.ToList().ForEach(c =>
            {
                if (selectedLED.GetValue(LED.CurrentEffect).GetType() != typeof(string) && selectedLED.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                {
                    if (c.GetValue(LED.CurrentEffect).GetType() != typeof(string) && c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                    {
                        if (((EffectPropertiesBase.EffectPropertiesBase)c.GetValue(LED.CurrentEffect)).Compare(selectedLED.GetValue(LED.CurrentEffect), false))
                        {
                            c.SetValue(LED.IsSelectedProperty, true);
                            Panel.SetZIndex(c, 2);
                        }
                        else
                        {
                            if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
                            {
                                Panel.SetZIndex(c, 1);
                            }
                        }
                    }
                }
                else
                {
                    if (c.GetValue(LED.CurrentEffect).GetType() == typeof(string) && c.GetValue(LED.CurrentEffect).ToString() == string.Empty)
                    {
                        c.SetValue(LED.IsSelectedProperty, true);
                        Panel.SetZIndex(c, 2);
                    }
                    else
                    {
                        if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
                        {
                            Panel.SetZIndex(c, 1);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Update the state of the LED from undo/redo. When LED is undone or redone, this should revert or reapply the effect
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="applySelection"></param>
        public void UndoRedoSelection(DeviceInfo objDevice, bool applySelection)
        {
            // Each listed cell's LED has its selection flipped rather than set, so applying the
            // same list twice restores the original selection. Cells with no LED path are skipped,
            // and nothing happens when applySelection is false.
            if (applySelection)
            {
                foreach (DeviceLED objLED in objDevice.LEDs)
                {
                    var objPath = allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(LED.Row)) == objLED.Row
                                                               && Convert.ToInt16(p.GetValue(LED.Column)) == objLED.Column).FirstOrDefault();
                    if (objPath != null)
                    {
                        objPath.SetValue(LED.IsSelectedProperty, !Convert.ToBoolean(objPath.GetValue(LED.IsSelectedProperty)));
                    }
                }
            }
        }

        /// <summary>
        /// Get all the selected LEDs for undo/redo
        /// </summary>
        /// <returns></returns>
        public DeviceInfo GetSelectedLEDs()
        {
            //get all paths and identify it based on "IsSelectedLED"
            DeviceInfo objDevice = null;

            // Null before the LED query exists or when nothing is selected; otherwise a DeviceInfo
            // built from the stored device with one entry per selected LED and its current effect,
            // in tag order.
            if (allDeviceLED_LEDProperty == null)
                return null;

            if (allDeviceLED_LEDProperty.Where(p => Convert.ToBoolean(p.GetValue(LED.IsSelectedProperty))).Count() > 0)
            {
                objDevice = UtilityFunctions.ConvertToDeviceInfo(device);

                foreach (Path objSingleLED in allDeviceLED_LEDProperty.Where(c => Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty))))
                {
                    objDevice.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), objSingleLED.GetValue(LED.CurrentEffect)));
                }
            }
            return objDevice;
        }

        /// <summary>
        /// Update the effect on light zone for undo/redo
        /// </summary>
        /// <param name="objDevice"></param>
        /// <param name="effectColor"></param>
        /// <param name="appliedEffect"></param>
        public void UpdateEffectOnLightZone_UndoRedo(DeviceInfo objDevice, SolidColorBrush effectColor, object appliedEffect)
        {
            // Reapplies a recorded effect cell by cell: each listed cell's LED path and the fill
            // path of its tag are found, the fill is painted unless preview is on, and the LED is
            // selected, mapped, given the effect and raised. Cells without an LED or fill path are
            // skipped.
            foreach (DeviceLED objLED in objDevice.LEDs)
            {
                Path objPath = allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(LED.Row)) == objLED.Row &&
                                                                            Convert.ToInt16(p.GetValue(LED.Column)) == objLED.Column).FirstOrDefault();
                if (objPath != null)
                {
                    Path objSingleLED = UtilityFunctions.FindVisualChildren<Path>(Product_Elsa).Where(c => c.GetValue(LED.TagNumber).Equals(objPath.GetValue(LED.TagNumber))
                                                                        && !Convert.ToBoolean(c.GetValue(LED.IsLEDProperty))).FirstOrDefault();
                    if (objSingleLED != null)
                    {
                        if (!ChromaSettings.IsPreviewEnabled)
                        {
                            objSingleLED.Fill = effectColor;
                        }

                        objPath.SetValue(LED.IsSelectedProperty, true);
                        objPath.SetValue(LED.IsMapped, true);
                        objPath.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(appliedEffect));
                        Panel.SetZIndex(objPath, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Update the state of the LEDs after applying undo/redo changes.
        /// </summary>
        /// <param name="objDevice"></param>
        public void updateStateOfLEDs_UndoRedo(DeviceInfo objDevice)
        {
            // Sets each recorded cell's mapped and selected flags straight from the DeviceLED,
            // rather than toggling them as UndoRedoSelection does; cells without an LED path are
            // skipped.
            foreach (DeviceLED objLED in objDevice.LEDs)
            {
                Path objPath = allDeviceLED_LEDProperty.Where(p => Convert.ToInt16(p.GetValue(LED.Row)) == objLED.Row &&
                                                                            Convert.ToInt16(p.GetValue(LED.Column)) == objLED.Column).FirstOrDefault();
                if (objPath != null)
                {
                    objPath.SetValue(LED.IsMapped, objLED.IsMapped);
                    objPath.SetValue(LED.IsSelectedProperty, objLED.IsSelected);
                }
            }
        }

        /// <summary>
        /// Update the device details based on the new deviceinfo that was received
        /// </summary>
        /// <param name="deviceInfo"></param>
        public void UpdateDeviceDetails(DeviceInfo deviceInfo)
        {
            // Replacing the device also changes which product, edition and fan count the other
            // methods use; the identity copied into dependency properties is what
            // ResetKeyboardControl reads back.
            device = deviceInfo;
            SetValue(LED.ProductId, device.Product_ID);
            SetValue(LED.EditionID, device.Edition_ID);
            SetValue(LED.ProductType, device.Type);
            SetValue(LED.ProductName, device.Name);
            SetValue(LED.ProductHandle, device.Handle);
        }

        /// <summary>
        /// Get the Rectangle. This is called when the device is rotated
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public Rect GetRect(uint angle)
        {
            // Rectangle of the control at the given angle, keeping its current top-left corner:
            // three fans at 90° with the control at (80, 40) give a rectangle at (80, 40), 280
            // wide and 840 tall.
            var dimension = GetDimensions(angle);
            return new Rect(dimension.Left, dimension.Top, dimension.Width, dimension.Height);
        }

        /// <summary>
        /// Get the angle for rotation
        /// </summary>
        /// <returns></returns>
        public uint GetNextAngle()
        {
            // Same cycle as Rotate, without changing any state: 270 gives 0 and 90 gives 180.
            return rotatedAngle != 270 ? rotatedAngle + 90 : 0;
        }
        #endregion
    }
}
