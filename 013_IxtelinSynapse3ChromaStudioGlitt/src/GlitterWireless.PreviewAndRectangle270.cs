/*
 * Draws a 270-degree rotated layout of an addressable LED strip device as up to four WrapPanel
 * strips around a background path, and keeps the drawn shapes colored from live lighting frames.
 * Loading the control starts a background loop that pulls frames from the lighting hub, fills gaps
 * with empty colors and repaints matching Path shapes on the UI thread until unloading cancels it.
 * The clockwise and anticlockwise rotation entry points build the left, bottom, right and top
 * strips in that fixed order. A shared tag counter and last row and column indices pass through
 * ref parameters, so numbering continues from strip to strip. Each entry point then swaps the new
 * strips into Product_Glitter and shifts the control so the first LED lands near where it was
 * before rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using System.Threading;
using Ixtelin.Synapse3.Common;
using Contract.Common;
using Contract.ChromaBoxLib;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.ChromaStudioViewModel;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.CS.Common;

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
    /// <summary>
    /// Interaction logic for GlitterWireless.xaml
    /// </summary>
    public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, IRotateDevice,IAntiClockRotateDevice
        {
        /// <summary>
        /// Lookup tables keyed by an int, each value a list of integer pairs, with one table per
        /// rotation angle (unsuffixed, 90, 180 and 270) plus a flat list for the rectangle layout.
        /// </summary>
        private Dictionary<int, List<Tuple<int, int>>> glitterFanLEDS = new Dictionary<int, List<Tuple<int, int>>>();
        private Dictionary<int, List<Tuple<int, int>>> glitterFanLEDS_90 = new Dictionary<int, List<Tuple<int, int>>>();
        private Dictionary<int, List<Tuple<int, int>>> glitterFanLEDS_180 = new Dictionary<int, List<Tuple<int, int>>>();
        private Dictionary<int, List<Tuple<int, int>>> glitterFanLEDS_270 = new Dictionary<int, List<Tuple<int, int>>>();
        private List<Tuple<int, int>> glitterRectLEDS = new List<Tuple<int, int>>();

        public GlitterWireless(DeviceInfo device)
        {
            InitializeComponent();

            // The hub kept here is what GetFrame polls for every frame of this device.
            _lighitngClient = LightingsHub.Instance();
            Loaded += DeviceLoaded;
            Unloaded += DeviceUnloaded;

            objDevice = device;
            // UpdateDeviceDetails skips Product_Glitter while it is still null, so it is safe to
            // call here. The device is stored before any Loaded event can start the frame loop
            // that reads it.
            UpdateDeviceDetails(objDevice);
            isFromAntiClock = false;
        }

        /// <summary>
        /// Copies product id, edition, type, name and handle as LED dependency property values,
        /// first onto the control itself and then onto Product_Glitter, so both carry the same
        /// device identity.
        /// </summary>
        private void UpdateDeviceDetails(Device device)
        {
            this.SetValue(LED.ProductId, device.Product_ID);
            this.SetValue(LED.EditionID, device.Edition_ID);
            this.SetValue(LED.ProductType, device.Type);
            this.SetValue(LED.ProductName, device.Name);
            this.SetValue(LED.ProductHandle, device.Handle);

            // When Product_Glitter is null only the control's own values are set and the method
            // returns quietly.
            if (Product_Glitter == null)
            {
                return;
            }
            Product_Glitter.SetValue(LED.ProductId, device.Product_ID);
            Product_Glitter.SetValue(LED.EditionID, device.Edition_ID);
            Product_Glitter.SetValue(LED.ProductType, device.Type);
            Product_Glitter.SetValue(LED.ProductName, device.Name);
            Product_Glitter.SetValue(LED.ProductHandle, device.Handle);
        }

        /// <summary>
        /// Cancels the running frame loop, if any, and releases its token source. Nulling the field
        /// turns a second call, such as the one from DeviceLoaded, into a no-op.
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

        private void DeviceLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every Loaded event creates a fresh token source, because Unloaded disposes the
                // old one and sets it to null. A source still running from an earlier Loaded is
                // cancelled first, and the loop listens only to the source created here.
                DeviceUnloaded(sender, e);
                _cancellationToken = new CancellationTokenSource();
                var token = _cancellationToken.Token;
                // The loop runs on a thread-pool thread and is not awaited. The catch below covers
                // only this setup, since exceptions from GetFrame land on the returned task.
                var call = Task.Run(async () =>
                {
                    await GetFrame(token);
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Repeats until the token is cancelled or the device region id is not positive. That check
        /// happens only at the top of each pass, so a cancel arriving mid-pass still lets that pass
        /// run to its end.
        /// </summary>
        private async Task GetFrame(CancellationToken token)
        {
            while (true)
            {
                if (token.IsCancellationRequested || objDevice.RegionId <= 0)
                {
                    return;
                }

                var currentFrame = await _lighitngClient.GetFrame(objDevice);
                var deviceFrames = new List<FramePixel>();
                // Builds an empty-colored pixel for every LED position of the device, so LEDs
                // missing from the hub frame are painted empty rather than keeping a stale color.
                GetAllLEDs(UtilityFunctions.ConvertToDeviceInfo(objDevice)).ForEach(x =>
                {
                    deviceFrames.Add(new FramePixel() { Color = ChromaUtilities.ChromaUtilities.GetEmptyColor(), Col = x.Column, Row = x.Row });
                });

                // Union yields the hub pixels first and then only the placeholders the comparer
                // does not match, so a hub color wins over the empty one. Example: the hub sends
                // (row 0, col 3) and the device has (0,3) and (0,4); the result holds the hub
                // color at (0,3) and the empty color at (0,4).
                currentFrame = currentFrame.Union(deviceFrames, new FramePixelComparer())?.ToList();

                // Invoke blocks this background thread until the UI thread has applied the colors,
                // so passes never pile up faster than they are painted.
                this.Dispatcher.Invoke(() =>
                {
                    foreach (var frame in currentFrame)
                    {
                        // Fetch Component
                        var component = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).FirstOrDefault(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) == false && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1 && Convert.ToInt16(c.GetValue(LED.Row)) == frame.Row && Convert.ToInt16(c.GetValue(LED.Column)) == frame.Col);

                        if (component != null)
                        {
                            var newFillColor = new System.Windows.Media.SolidColorBrush() { Color = System.Windows.Media.Color.FromArgb(frame.Color.Alpha, frame.Color.Red, frame.Color.Green, frame.Color.Blue) };

                            // Only a Path that already has a fill is recolored, and only when the
                            // color differs, which avoids needless brush swaps and redraws.
                            if (component.Fill != null && (component.Fill as System.Windows.Media.SolidColorBrush).Color != newFillColor.Color)
                            {
                                component.Fill = newFillColor;
                            }
                        }
                    }
                });

                // Pacing comes from the shared preview frame time. This delay does not take the
                // token, so after a cancel the loop exits on the next check, up to one frame time
                // later.
                await Task.Delay(PreviewEffectUtilities.PreviewDelegate.FrameTime);
            }
        }

        /// <summary>
        /// Clockwise rotation into 270 degrees. The previous layout's start LED is found under its
        /// 180 name before the old strips are removed, so its canvas position can re-anchor the
        /// control afterwards.
        /// </summary>
        private void ShowRotatedRect_270(bool setMargin = true)
        {
            var leftStripStartLED = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as System.Windows.Controls.Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point());

            // Absolute canvas position of the old start LED; it is null when that child is not
            // found.
            double? marginToAssign1X = Canvas.GetLeft(this) + leftStripStartLED?.X;
            double? marginToAssign1Y = Canvas.GetTop(this) + leftStripStartLED?.Y;

            // Shared state for the four builders: tagCounter numbers LEDs continuously across
            // strips, and lastRowIndex and lastColIndex hand each strip the indices where the
            // previous strip ended.
            int tagCounter = 0;
            int lastRowIndex = 0;
            int lastColIndex = 0;

            // The order is fixed because each builder reads the indices left by the one before it,
            // and the top strip counts back from the right strip's row.
            WrapPanel leftStrip = AddLeftStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel bottomStrip = AddBottomStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel rightStrip = AddRightStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel topStrip = AddTopStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);

            backgroundPath.Width = bottomStrip.Width + LED_WIDTH;

            // Example: with first=10 and third=8 on a four-strip device, the left strip is
            // 11*LED_WIDTH+80 tall and the right strip is 9*LED_WIDTH, so the left height is used.
            // Only when the right strip is at least as tall does its height win, plus one
            // LED_WIDTH.
            if (leftStrip.Height > rightStrip.Height)
            {
                backgroundPath.Height = leftStrip.Height;
            }
            else
            {
                backgroundPath.Height = rightStrip.Height + LED_WIDTH;         // For Left Top
            }

            // The control and Product_Glitter are resized together so the panel fills the control.
            Product_Glitter.Width = this.Width = backgroundPath.Width;
            Product_Glitter.Height = this.Height = backgroundPath.Height;

            AssigningProperties(leftStrip);
            AssigningProperties(bottomStrip);
            AssigningProperties(rightStrip);
            AssigningProperties(topStrip);

            // The old strips come out only here, after the new panels are fully built and sized,
            // and just before the swap.
            RemoveExistingStrips();

            Product_Glitter.Children.Add(leftStrip);
            Product_Glitter.Children.Add(bottomStrip);

            // The left and bottom strips are always added; the right and top panels only when
            // their LED counts are non-zero.
            if (thirdLEDCount != 0)
            {
                Product_Glitter.Children.Add(rightStrip);
            }

            if (fourthLEDCount != 0)
            {
                Product_Glitter.Children.Add(topStrip);
            }

            if (setMargin)
            {

                // The new start LED is found under its 270 name. UpdateLayout forces a layout pass
                // first; without it, TransformToAncestor would report positions from before the
                // new panels were arranged.
                var leftStripStartLedRef = UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as System.Windows.Controls.Canvas;
                Product_Glitter.UpdateLayout();
                var leftStripStartPoint = leftStripStartLedRef.TransformToAncestor(Product_Glitter).Transform(new Point());
                var leftStripStartLEDX = Canvas.GetLeft(this) + leftStripStartPoint.X;
                var leftStripStartLEDY = Canvas.GetTop(this) + leftStripStartPoint.Y;
                // Shifts the control by the distance between the old and new start LED positions,
                // plus fixed offsets of 80 right and 40 up. Example: old start at (300, 200) and
                // new at (260, 230) change Left by 40 + 80 = +120 and Top by -30 - 40 = -70.
                SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + marginToAssign1X - leftStripStartLEDX + 80);
                SetValue(Canvas.TopProperty, Canvas.GetTop(this) + marginToAssign1Y - leftStripStartLEDY - 40);
            }

            // Collects the Paths flagged as LEDs that have a real tag. The Where query is
            // deferred, so it reflects the visual tree at the time it is enumerated.
            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) == true && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
        }

        /// <summary>
        /// Builds the vertical left strip: a bend at the top, one normal rectangle per first-strip
        /// LED, then the start LED carrying the rotate button. It also sets LEDCount to
        /// firstLEDCount.
        /// </summary>
        private WrapPanel AddLeftStrip_270(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
        {
            LEDCount = firstLEDCount;
            WrapPanel leftStrip = new WrapPanel()
            {
                Name = "mainWrapperForStripsLeft_270",
                Orientation = Orientation.Vertical,
                Margin = new Thickness(0, 0, 0, 0),
            };
            leftStrip.SetValue(Panel.ZIndexProperty, 0);
            leftStrip.HorizontalAlignment = HorizontalAlignment.Left;
            leftStrip.VerticalAlignment = VerticalAlignment.Top;
            leftStrip.Width = 40;
            // The height covers the LEDs plus 80 for the bend; the start LED's LED_WIDTH is added
            // once it is appended.
            leftStrip.Height = firstLEDCount * LED_WIDTH + 80;
            var leftStriptStartLED = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle);
            leftStriptStartLED.Name = "LED_STRIP_FIRST_" + rotatedAngle;

            var stripNumber = UtilityFunctions.FindChild(leftStriptStartLED, "STRIP_NUMBER_" + rotatedAngle) as TextBlock;
            if (stripNumber != null)
            {
                stripNumber.Text = GetValue(LED.StripNumber)?.ToString();
            }

            var mainCanvasforRectButtons = (Button)this.TryFindResource("btnChromaRotate");
            // A WPF element can have only one parent, so the shared rotate button is detached from
            // whichever canvas held it before it is added to this start LED. Adding it while still
            // parented would throw.
            if (mainCanvasforRectButtons.Parent != null)
            {
                (mainCanvasforRectButtons.Parent as Canvas).Children.Remove(mainCanvasforRectButtons);
            }
            mainCanvasforRectButtons.Name = "btnChromaRotate";
            mainCanvasforRectButtons.SetValue(Panel.ZIndexProperty, 10);
            mainCanvasforRectButtons.SetValue(Canvas.LeftProperty, 19.0);
            mainCanvasforRectButtons.SetValue(Canvas.TopProperty, 70.0);

            leftStriptStartLED.Children.Add(mainCanvasforRectButtons);

            Canvas LeftStripBend = (Canvas)this.TryFindResource("LED_STRIP_BEND_0");        // As rotated 270 at the time of creating individual 0 angle component
            leftStrip.Children.Add(LeftStripBend);

            int rowCounter = 0;

            // The second value passed for each LED counts down from the larger of the first and
            // third strip counts, while rowCounter stays 0. Example: first=5 and third=7 give tags
            // 1..5 with values 7, 6, 5, 4, 3.
            int monitoringRowCount = firstLEDCount;
            if (firstLEDCount < thirdLEDCount)
            {
                monitoringRowCount = thirdLEDCount;
            }

            for (int i = 0; i < firstLEDCount; i++)
            {
                Canvas stripRect = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle);

                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitoringRowCount, stripRect, tagCounter);
                monitoringRowCount--;
                leftStrip.Children.Add(stripRect);
            }

            leftStrip.Children.Add(leftStriptStartLED);
            leftStrip.Height += LED_WIDTH;

            // Hands the bottom strip row 0 and the top of that range; the bottom strip then uses
            // one past it.
            lastColIndex = firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount;
            lastRowIndex = rowCounter;

            return leftStrip;
        }

        /// <summary>
        /// Builds the horizontal bottom strip. With exactly two LED settings it is the last strip
        /// and ends in a numbered end piece; otherwise it ends in an unnumbered bend toward the
        /// right strip.
        /// </summary>
        private WrapPanel AddBottomStrip_270(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
        {
            LEDCount = secondLEDCount;

            // The left margin of 40 matches the 40-wide left strip.
            WrapPanel bottomStrip = new WrapPanel()
            {
                Name = "mainWrapperForStripsBottom",
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(40, 0, 0, 0),
            };
            bottomStrip.SetValue(Panel.ZIndexProperty, 0);
            bottomStrip.HorizontalAlignment = HorizontalAlignment.Left;
            bottomStrip.VerticalAlignment = VerticalAlignment.Top;
            bottomStrip.Width = LEDCount * LED_WIDTH;
            bottomStrip.Height = 40;

            // Continues from the left strip: rowCounter advances per LED while the other value
            // stays one past the left strip's top. Example continuing from above with second=6 on
            // four strips: rows 1..6 at value 8, tags 6..11.
            int rowCounter = lastRowIndex + 1;
            int monitoringColCount = lastColIndex + 1;

            // With two settings one slot is held back for the end piece, so the count of numbered
            // LEDs still equals LEDCount.
            int counter = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 2 ? LEDCount - 1 : LEDCount;   // When Type is ChromaTie Final we have to manually eliminate unncessary square

            for (int i = 0; i < counter; i++)
            {
                Canvas stripRect = (Canvas)this.TryFindResource("NORMAL_STRIP_0");          // As rotated 270 at the time of creating individual 0 angle component

                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitoringColCount, stripRect, tagCounter);

                bottomStrip.Children.Add(stripRect);
                rowCounter++;

            }

            if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count != 2)
            {
                // Draw bend here
                Canvas LeftStripBend = (Canvas)this.TryFindResource("LED_STRIP_BEND_90");       // Same as above mentioned
                bottomStrip.Width += LED_WIDTH;
                bottomStrip.Children.Add(LeftStripBend);
            }
            else
            {
                Canvas bottomStripLast = (Canvas)this.TryFindResource("LED_STRIP_LAST_0");      // Same as above mentioned
                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitoringColCount, bottomStripLast, tagCounter);
                bottomStrip.Children.Add(bottomStripLast);
                rowCounter++;
            }
            // rowCounter has moved one past the last LED, so it steps back to the last row used
            // before being handed on.
            rowCounter -= 1;


            lastRowIndex = rowCounter;
            lastColIndex = monitoringColCount;

            return bottomStrip;
        }

        /// <summary>
        /// Builds the vertical right strip. Devices with two or fewer LED settings get an empty 0x0
        /// panel and leave the indices untouched.
        /// </summary>
        private WrapPanel AddRightStrip_270(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
        {
            if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count <= 2)
            {
                return new WrapPanel
                {
                    Width = 0,
                    Height = 0,
                };
            }

            LEDCount = thirdLEDCount;

            // Offsets the strip left by the bottom strip's LED span plus one LED_WIDTH, and down
            // by 40.
            int rightMargin = (secondLEDCount * LED_WIDTH) + LED_WIDTH;

            WrapPanel rightStrip = new WrapPanel()
            {
                Name = "mainWrapperForStripsRight",
                Orientation = Orientation.Vertical,
                Margin = new Thickness(rightMargin, 40, 0, 0),
            };

            rightStrip.SetValue(Panel.ZIndexProperty, 0);
            rightStrip.HorizontalAlignment = HorizontalAlignment.Left;
            rightStrip.VerticalAlignment = VerticalAlignment.Top;
            rightStrip.Width = 40;
            rightStrip.Height = LEDCount * LED_WIDTH;


            // The row stays one past the bottom strip's last row while the other value counts down
            // from one below the bottom strip's. Example continuing with third=7: row 7, values
            // 7..1, tags 12..18.
            int rowCounter = lastRowIndex + 1;
            int monitoringColCount = lastColIndex - 1;

            int counter = LEDCount;

            // With exactly three settings this is the last strip, so it ends in a numbered end
            // piece instead of a bend.
            bool isDeviceIsTypeOfChromaTieFInal = (ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 3);
            counter = isDeviceIsTypeOfChromaTieFInal ? LEDCount - 1 : LEDCount;

            for (int i = 0; i < counter; i++)
            {
                Canvas stripRect = (Canvas)this.TryFindResource("NORMAL_STRIP_90");         // As rotated 270 at the time of creating individual 0 angle component

                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitoringColCount, stripRect, tagCounter);
                monitoringColCount--;
                rightStrip.Children.Add(stripRect);
            }

            if (!isDeviceIsTypeOfChromaTieFInal)
            {
                Canvas rightStripBend = (Canvas)this.TryFindResource("LED_STRIP_BEND_180");         // Same as above mentioned
                rightStrip.Children.Add(rightStripBend);
                rightStrip.Height += LED_WIDTH;

            }
            else
            {
                Canvas rightLast = (Canvas)this.TryFindResource("LED_STRIP_LAST_90");
                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitoringColCount, rightLast, tagCounter);
                rightStrip.Children.Add(rightLast);
                monitoringColCount--;
            }

            lastRowIndex = rowCounter;
            // The loop leaves the value one below the last one assigned. Adding one hands the top
            // strip the last value actually used, which is 1 in both the bend and end-piece paths
            // of the example.
            monitoringColCount = monitoringColCount + 1;
            lastColIndex = monitoringColCount;

            return rightStrip;
        }

        /// <summary>
        /// Builds the horizontal top strip, only for devices with more than three LED settings. It
        /// does not update lastRowIndex or lastColIndex.
        /// </summary>
        private WrapPanel AddTopStrip_270(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
        {
            if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count <= 3)
            {
                return new WrapPanel()
                {
                    Width = 0,
                    Height = 0,
                };
            }

            LEDCount = fourthLEDCount;

            int topMargin = 0, leftMargin = 0;

            // The top offset clears the right strip's LEDs plus one LED_WIDTH. The left offset
            // puts the strip's right end at (secondLEDCount + 1) * LED_WIDTH.
            topMargin = (thirdLEDCount) * LED_WIDTH + LED_WIDTH;
            leftMargin = (secondLEDCount - fourthLEDCount) * LED_WIDTH + LED_WIDTH;

            WrapPanel topStrip = new WrapPanel()
            {
                Name = "mainWrapperForStripsTop",
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(leftMargin, topMargin, 0, 0),
            };

            topStrip.SetValue(Panel.ZIndexProperty, 0);
            topStrip.HorizontalAlignment = HorizontalAlignment.Left;
            topStrip.VerticalAlignment = VerticalAlignment.Bottom;
            topStrip.Width = LEDCount * LED_WIDTH;
            topStrip.Height = 40;

            // Rows run backwards from the right strip's row, so the top strip fills the rows just
            // before it. Example: lastRowIndex 7 and fourth=4 give rows 3, 4, 5, 6, all at value
            // 0.
            int rowCounter = lastRowIndex - LEDCount;
            int monitorColCount = lastColIndex - 1;

            // The end piece comes first, at the left, taking the next tag (19 in the example) and
            // the lowest row. The remaining LEDCount-1 normal rectangles follow with tags 20..22.
            Canvas topFirst = (Canvas)this.TryFindResource("LED_STRIP_LAST_180");
            tagCounter += 1;
            AssignDependecyPropertiesForRectangleValues(rowCounter, monitorColCount, topFirst, tagCounter);
            rowCounter++;
            topStrip.Children.Add(topFirst);


            for (int i = 0; i < LEDCount - 1; i++)
            {
                Canvas stripRect = (Canvas)this.TryFindResource("NORMAL_STRIP_180");        // As rotated 270 at the time of creating individual 0 angle component

                tagCounter += 1;
                AssignDependecyPropertiesForRectangleValues(rowCounter, monitorColCount, stripRect, tagCounter);
                topStrip.Children.Add(stripRect);
                rowCounter++;
            }

            return topStrip;
        }

        /// <summary>
        /// Anticlockwise counterpart of ShowRotatedRect_270, with the same strip building and swap.
        /// Here the old start LED is looked up under its 0 name, and the final shift uses offsets
        /// of 0 horizontally and 80 up.
        /// </summary>
        private void ShowRotatedRectAntiClock_270(bool setMargin = true)
        {
            var leftStripStartLED = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as System.Windows.Controls.Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point());

            double? marginToAssign1X = Canvas.GetLeft(this) + leftStripStartLED?.X;
            double? marginToAssign1Y = Canvas.GetTop(this) + leftStripStartLED?.Y;

            int tagCounter = 0;
            int lastRowIndex = 0;
            int lastColIndex = 0;

            WrapPanel leftStrip = AddLeftStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel bottomStrip = AddBottomStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel rightStrip = AddRightStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);
            WrapPanel topStrip = AddTopStrip_270(ref tagCounter, ref lastRowIndex, ref lastColIndex);

            backgroundPath.Width = bottomStrip.Width + LED_WIDTH;

            if (leftStrip.Height > rightStrip.Height)
            {
                backgroundPath.Height = leftStrip.Height;
            }
            else
            {
                backgroundPath.Height = rightStrip.Height + LED_WIDTH;         // For Left Top
            }

            Product_Glitter.Width = this.Width = backgroundPath.Width;
            Product_Glitter.Height = this.Height = backgroundPath.Height;

            AssigningProperties(leftStrip);
            AssigningProperties(bottomStrip);
            AssigningProperties(rightStrip);
            AssigningProperties(topStrip);

            RemoveExistingStrips();

            Product_Glitter.Children.Add(leftStrip);
            Product_Glitter.Children.Add(bottomStrip);

            if (thirdLEDCount != 0)
            {
                Product_Glitter.Children.Add(rightStrip);
            }

            if (fourthLEDCount != 0)
            {
                Product_Glitter.Children.Add(topStrip);
            }

            if (setMargin)
            {
                var leftStripStartLedRef = UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as System.Windows.Controls.Canvas;
                Product_Glitter.UpdateLayout();
                var leftStripStartPoint = leftStripStartLedRef.TransformToAncestor(Product_Glitter).Transform(new Point());
                var leftStripStartLEDX = Canvas.GetLeft(this) + leftStripStartPoint.X;
                var leftStripStartLEDY = Canvas.GetTop(this) + leftStripStartPoint.Y;
                // Example: old start at (300, 200) and new at (260, 230) change Left by +40 and
                // Top by -30 - 80 = -110.
                SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + marginToAssign1X - leftStripStartLEDX);
                SetValue(Canvas.TopProperty, Canvas.GetTop(this) + marginToAssign1Y - leftStripStartLEDY - 80);
            }

            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) == true && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
        }
    }
}
