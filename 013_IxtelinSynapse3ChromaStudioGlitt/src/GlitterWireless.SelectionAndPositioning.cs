/*
 * Builds the GlitterWireless strip layouts for the 0 and 270 degree angles, hit-tests LEDs for the
 * pen and paint tools, applies undo/redo selection and effect state, and converts the control's
 * canvas position to and from a DevPos. Each layout builder puts a new WrapPanel of LED canvases
 * into Product_Glitter in place of the old one, then rebuilds allDeviceLED_LEDProperty. Every
 * selection, undo/redo and lookup method here reads that field, so it must be built before they
 * run. The rotatedAngle field picks the resource keys the builders load, and isFromAntiClock
 * chooses how the control is moved after a rotate and is cleared once used.
 */
namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Linq;
    using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
    using Ixtelin.Synapse3.EffectPropertiesBase;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.CustomProperties;
    using Contract.ChromaBoxLib;
    using System.Windows.Controls;
    using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
    using Contract.LightingEffectsLib;
	using Ixtelin.Synapse3.CS.Common;

    public partial class GlitterWireless : UserControl, Ixtelin.Synapse3.ChromaStudio.ControlInterface.ControlInterface, IRotateDevice, IAntiClockRotateDevice
    {
        #region Rotation
        /// <summary>
        /// Builds the vertical 270 degree layout after a rotate action and then moves the control
        /// so the rotated strip lands next to where it was. Fan layouts and LED strips with more
        /// than one LED setting are handed to their own builders, which return early.
        /// </summary>
        private void ShowRoatatedStripOnRotate_270()
        {
            if (ledStrip.Layout == "Fan")
            {
                ShowRotatedFan_270(true);
                return;
            }
            else if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
            {
                // The clockwise or anticlockwise rectangle builder is chosen by isFromAntiClock.
                // Each receives true, the same flag this method passes to the fan builder.
                if (!isFromAntiClock)
                    ShowRotatedRect_270(true);
                else
                    ShowRotatedRectAntiClock_270(true);
                return;
            }

            double top = (double)this.GetValue(Canvas.TopProperty) - (LEDCount + 2) * LED_WIDTH;
            // StripNumber is stored one-based, so this is zero-based. It is passed to
            // AssignDependecyPropertiesValues, and 1 is added back wherever the number is shown.
            int stripNumber = Convert.ToInt16(this.GetValue(Ixtelin.Synapse3.CustomProperties.LED.StripNumber)) - 1;
            int primaryZIndex = 0;  // Since we will need to increment the z-index for each LED placed, we will use this.

            // Main wrapper for the chroma strip.
            WrapPanel chromaStripWrapper = new WrapPanel();
            // The wrapper is sized for LEDCount + 2 LED widths. With LEDCount 10 it is 12 ×
            // LED_WIDTH tall and fixed at 50 wide.
            chromaStripWrapper.Name = "mainWrapperForStrips";
            chromaStripWrapper.Orientation = Orientation.Vertical;
            chromaStripWrapper.SetValue(Panel.ZIndexProperty, 0);
            chromaStripWrapper.HorizontalAlignment = HorizontalAlignment.Left;
            chromaStripWrapper.VerticalAlignment = VerticalAlignment.Top;
            chromaStripWrapper.Width = 50;
            chromaStripWrapper.Height = (LEDCount + 2) * LED_WIDTH;

            // Counts down so the top child gets column LEDCount and the column next to the
            // strip-number canvas gets 1, which keeps column numbers the same as in the 0 degree
            // layout. With LEDCount 3 the children get columns 3, 2, 1.
            for (int i = LEDCount; i > 0; i--)
            {
                // The first pass, i == LEDCount, takes the end-cap LED resource. Every later pass
                // takes the normal LED resource.
                if (i == LEDCount)
                {
                    // First add the last LED.
                    Canvas lastLEDx = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle.ToString());
                    lastLEDx.Name = "LED_STRIP_LAST_" + rotatedAngle.ToString();
                    primaryZIndex++;
                    // primaryZIndex goes up by one per LED, so each LED in the strip gets a higher
                    // z-index than the one added before it.
                    AssignDependecyPropertiesValues(stripNumber, i, lastLEDx, primaryZIndex);
                    chromaStripWrapper.Children.Add(lastLEDx);
                    continue;
                }

                // Then the middle ones.
                Canvas objCanvas = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
                primaryZIndex++;
                AssignDependecyPropertiesValues(stripNumber, i, objCanvas, primaryZIndex);
                chromaStripWrapper.Children.Add(objCanvas);
            }
            // We will add the strip number first, therefore it is the last.
            Canvas objCanvasLast = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
            // The strip-number canvas goes in last, at the bottom of the vertical wrapper. Its
            // label shows stripNumber + 1, the original one-based value.
            TextBlock txtStripNumber = UtilityFunctions.FindChild(objCanvasLast, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock;
            if (txtStripNumber != null)
                txtStripNumber.Text = (stripNumber + 1).ToString();

            Button btnRotate = (Button)this.TryFindResource("btnChromaRotate");
            // The rotate button resource may still be in the previous layout. A WPF element can
            // have only one parent, so it is detached from its old Canvas before it is added here.
            if (btnRotate.Parent != null)
            {
                (btnRotate.Parent as Canvas).Children.Remove(btnRotate);
            }

            btnRotate.Name = "btnChromaRotate";
            btnRotate.SetValue(Panel.ZIndexProperty, 10);
            // These offsets place the button inside the vertical strip-number canvas. The 0 degree
            // layout uses 10, 19 for its horizontal canvas.
            btnRotate.SetValue(Canvas.LeftProperty, 18.0);
            btnRotate.SetValue(Canvas.TopProperty, 70.0);
            objCanvasLast.Children.Add(btnRotate);

            chromaStripWrapper.Children.Add(objCanvasLast);
            AssigningProperties(chromaStripWrapper);
            // Swaps out the previous layout, which is the first WrapPanel child, so only one strip
            // wrapper is present at a time.
            this.Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            this.Product_Glitter.Children.Add(chromaStripWrapper);
            // The background, the product canvas and the control itself all swap to one LED wide
            // and LEDCount + 2 LEDs tall.
            backgroundPath.Width = LED_WIDTH;
            backgroundPath.Height = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Width = LED_WIDTH;
            Product_Glitter.Height = (LEDCount + 2) * LED_WIDTH;
            this.Width = LED_WIDTH;
            this.Height = Product_Glitter.Height;

            // A clockwise turn moves the control right and up by its new height. An anticlockwise
            // turn only moves it up.
            if (!isFromAntiClock)
            {
                this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + this.Height);
                this.SetValue(Canvas.TopProperty, Canvas.GetTop(this) - this.Height);
            }
            else
            {
                this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this));
                this.SetValue(Canvas.TopProperty, Canvas.GetTop(this) - this.Height);
                // The flag is cleared here so the next rotate defaults to clockwise unless it is
                // set again.
                isFromAntiClock = false;
            }

            // Keeps only LED overlay paths whose TagNumber is not -1. The Where is deferred, so
            // its test runs again on every enumeration of the field, which all the selection
            // methods below do.
            allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>().
                Where(c => Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsLEDProperty))
                    && !(Convert.ToInt16(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.TagNumber)) == -1));
        }

        /// <summary>
        /// Builds the same vertical 270 degree strip as ShowRoatatedStripOnRotate_270, but never
        /// moves the control and never reads isFromAntiClock. SetPositioning calls it after it has
        /// already set Left and Top from a saved DevPos.
        /// </summary>
        private void ShowRoatatedStrip_270()
        {
            if (ledStrip.Layout == "Fan")
            {
                ShowRotatedFan_270(false);
                return;
            }
            else if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
            {
                ShowRotatedRect_270(false);
                return;
            }

            double left = (double)this.GetValue(Canvas.TopProperty) + (LEDCount + 2) * LED_WIDTH;
            double top = (double)((LEDCount + 2) * LED_WIDTH);
            int stripNumber = Convert.ToInt16(this.GetValue(Ixtelin.Synapse3.CustomProperties.LED.StripNumber)) - 1;
            int primaryZIndex = 0;  // Since we will need to increment the z-index for each LED placed, we will use this.

            // Main wrapper for the chroma strip.
            WrapPanel chromaStripWrapper = new WrapPanel();
            chromaStripWrapper.Name = "mainWrapperForStrips";
            chromaStripWrapper.Orientation = Orientation.Vertical;
            chromaStripWrapper.SetValue(Panel.ZIndexProperty, 0);
            chromaStripWrapper.HorizontalAlignment = HorizontalAlignment.Left;
            chromaStripWrapper.VerticalAlignment = VerticalAlignment.Top;
            chromaStripWrapper.Width = 50;
            chromaStripWrapper.Height = (LEDCount + 2) * LED_WIDTH;

            // Iterate each LED.
            for (int i = LEDCount; i > 0; i--)
            {
                if (i == LEDCount)
                {
                    // First add the last LED.
                    Canvas lastLEDx = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle.ToString());
                    lastLEDx.Name = "LED_STRIP_LAST_" + rotatedAngle.ToString();
                    primaryZIndex++;
                    AssignDependecyPropertiesValues(stripNumber, i, lastLEDx, primaryZIndex);
                    chromaStripWrapper.Children.Add(lastLEDx);
                    continue;
                }
                // Then the middle ones.
                Canvas objCanvas = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
                primaryZIndex++;
                AssignDependecyPropertiesValues(stripNumber, i, objCanvas, primaryZIndex);
                chromaStripWrapper.Children.Add(objCanvas);
            }
            //We will add the strip number first, therefore it is the last.
            Canvas objCanvasLast = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
            TextBlock txtStripNumber = UtilityFunctions.FindChild(objCanvasLast, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock;
            if (txtStripNumber != null)
                txtStripNumber.Text = (stripNumber + 1).ToString();

            Button btnRotate = (Button)this.TryFindResource("btnChromaRotate");
            if (btnRotate.Parent != null)
            {
                (btnRotate.Parent as Canvas).Children.Remove(btnRotate);
            }
            btnRotate.Name = "btnChromaRotate";
            btnRotate.SetValue(Panel.ZIndexProperty, 10);
            btnRotate.SetValue(Canvas.LeftProperty, 18.0);
            btnRotate.SetValue(Canvas.TopProperty, 70.0);
            objCanvasLast.Children.Add(btnRotate);

            chromaStripWrapper.Children.Add(objCanvasLast);
            AssigningProperties(chromaStripWrapper);
            this.Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            this.Product_Glitter.Children.Add(chromaStripWrapper);
            backgroundPath.Width = LED_WIDTH;
            backgroundPath.Height = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Width = LED_WIDTH;
            Product_Glitter.Height = (LEDCount + 2) * LED_WIDTH;
            this.Width = LED_WIDTH;
            this.Height = Product_Glitter.Height;

            // The overlay list is rebuilt from the new wrapper, so later hit tests and undo
            // lookups find these paths.
            allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>().Where(c => Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsLEDProperty)) && !(Convert.ToInt16(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.TagNumber)) == -1));

        }

        /// <summary>
        /// Builds the horizontal 0 degree layout. setTop decides whether the control is moved after
        /// the build. SetPositioning passes false because the position is already set.
        /// </summary>
        private void ShowRoatatedStrip_0(bool setTop = true)
        {
            if (ledStrip.Layout == "Fan")
            {
                ShowRotatedFan_0();
                return;
            }
            else if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
            {
                // Multi-LED strips use the rectangle builders. isFromAntiClock is cleared here
                // after either builder returns.
                if (!isFromAntiClock)
                    ShowRotatedRect_0(setTop);
                else
                    ShowRotatedRectAntiClock_0(setTop);
                isFromAntiClock = false;
                return;
            }

            double left = (double)this.GetValue(Canvas.LeftProperty) + (LEDCount + 2) * LED_WIDTH;
            int stripNumber = Convert.ToInt16(this.GetValue(Ixtelin.Synapse3.CustomProperties.LED.StripNumber)) - 1;
            int primaryZIndex = 0;  // Since we will need to increment the z-index for each LED placed, we will use this.

            // Main wrapper for the chroma strip.
            WrapPanel chromaStripWrapper = new WrapPanel();
            chromaStripWrapper.Name = "mainWrapperForStrips";
            // The wrapper is horizontal and only its width is set, (LEDCount + 2) × LED_WIDTH. Its
            // height comes from the children.
            chromaStripWrapper.Orientation = Orientation.Horizontal;
            chromaStripWrapper.SetValue(Panel.ZIndexProperty, 0);
            chromaStripWrapper.HorizontalAlignment = HorizontalAlignment.Left;
            chromaStripWrapper.VerticalAlignment = VerticalAlignment.Top;
            chromaStripWrapper.Width = (LEDCount + 2) * LED_WIDTH;

            // Here the strip-number canvas is added first, so it sits at the left end, ahead of
            // the LEDs.
            Canvas objCanvasLast = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
            objCanvasLast.Name = "LED_STRIP_FIRST_" + rotatedAngle.ToString();
            TextBlock txtStripNumber = UtilityFunctions.FindChild(objCanvasLast, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock;
            if (txtStripNumber != null)
                txtStripNumber.Text = (stripNumber + 1).ToString();

            Button btnRotate = (Button)this.TryFindResource("btnChromaRotate");
            if (btnRotate.Parent != null)
            {
                (btnRotate.Parent as Canvas).Children.Remove(btnRotate);
            }
            btnRotate.Name = "btnChromaRotate";
            btnRotate.SetValue(Panel.ZIndexProperty, 10);
            btnRotate.SetValue(Canvas.LeftProperty, 10.0);
            btnRotate.SetValue(Canvas.TopProperty, 19.0);
            objCanvasLast.Children.Add(btnRotate);

            // Writes the one-based strip number back, stored as an int.
            this.SetValue(Ixtelin.Synapse3.CustomProperties.LED.StripNumber, stripNumber + 1);
            chromaStripWrapper.Children.Add(objCanvasLast);
            // colValue goes up only after middle LEDs. The last LED gets the count that has built
            // up so far. With LEDCount 3: i = 0 gives column 1, i = 1 gives column 2, and the last
            // LED gets column 3. With LEDCount 1, the only LED is the end cap at column 1.
            int colValue = 1;
            for (int i = 0; i < LEDCount; i++)
            {
                if (i == LEDCount - 1)
                {
                    // First add the last LED.
                    Canvas lastLEDx = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle.ToString());
                    primaryZIndex++;
                    AssignDependecyPropertiesValues(stripNumber, colValue, lastLEDx, primaryZIndex);
                    chromaStripWrapper.Children.Add(lastLEDx);
                    continue;
                }

                // Then the middle ones.
                Canvas objCanvas = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
                primaryZIndex++;
                AssignDependecyPropertiesValues(stripNumber, colValue, objCanvas, primaryZIndex);
                chromaStripWrapper.Children.Add(objCanvas);

                colValue++;
            }

            AssigningProperties(chromaStripWrapper);
            this.Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            this.Product_Glitter.Children.Add(chromaStripWrapper);
            backgroundPath.Height = LED_WIDTH;
            backgroundPath.Width = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Height = LED_WIDTH;
            Product_Glitter.Width = (LEDCount + 2) * LED_WIDTH;
            this.Height = LED_WIDTH;
            this.Width = Product_Glitter.Width;

            // After a clockwise turn the control moves down by its new width. After an
            // anticlockwise turn it stays put and the flag is cleared. Left is not changed in
            // either case.
            if (setTop)
            {
                if (!isFromAntiClock)
                    this.SetValue(Canvas.TopProperty, Canvas.GetTop(this) + this.Width);
                else
                {
                    this.SetValue(Canvas.TopProperty, Canvas.GetTop(this));
                    isFromAntiClock = false;
                }
            }

            // The overlay list is recomputed from the new horizontal wrapper.
            allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>().Where(c => Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsLEDProperty)) && !(Convert.ToInt16(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.TagNumber)) == -1));
        }

        #endregion Rotation

        #region MouseSelection
        /// <summary>
        /// Selects only the LED overlay under selectedPoint and clears the selection on every other
        /// LED of this device, so the pen tool picks one LED at a time. left and top are the
        /// control's offsets in the same space as selectedPoint.
        /// </summary>
        public void SelectLEDForPenTool(double left, double top, Point selectedPoint)
        {
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                double pathLeft = 0;
                double pathTop = 0;
                // Starts from the control offset plus the path's own Canvas position.
                // GetLeftAndTopForLEDInCanvas then adjusts both values by reference before the hit
                // test.
                pathTop = top + Canvas.GetTop(objPath);
                pathLeft = left + Canvas.GetLeft(objPath);
                GetLeftAndTopForLEDInCanvas(objPath, ref pathLeft, ref pathTop);

                // The hit rectangle is the path's Width and Height at the adjusted position, so
                // the point counts as inside anywhere in that box.
                Rect selectedPath = new Rect(pathLeft, pathTop, objPath.Width, objPath.Height);
                if (selectedPath.Contains(selectedPoint))
                {
                    // A pen hit clears IsControlPressed and sets z-index 2, which puts the
                    // selected LED above mapped (1) and unmapped (0) LEDs.
                    objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsControlPressed, false);
                    objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, true);
                    Panel.SetZIndex(objPath, 2);
                }
                else
                {
                    // On a miss the LED is deselected. Mapped LEDs stay on z-index 1 and unmapped
                    // ones drop to 0.
                    objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, false);
                    if (Convert.ToBoolean(objPath.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsMapped)))
                        Panel.SetZIndex(objPath, 1);
                    else
                        Panel.SetZIndex(objPath, 0);
                }
            }
        }

        /// <summary>
        /// For each overlay hit, the current selection is cleared and then every LED with an
        /// equivalent effect is selected. If nothing on this device was hit, all its LEDs are
        /// selected instead.
        /// </summary>
        public void SelectLEDForPaintTool(double left, double top, Point selectedPoint)
        {
            bool isOnCurrentCanvas = false;
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                double pathLeft = 0;
                double pathTop = 0;
                pathTop = top + Canvas.GetTop(objPath);
                pathLeft = left + Canvas.GetLeft(objPath);
                GetLeftAndTopForLEDInCanvas(objPath, ref pathLeft, ref pathTop);
                Rect selectedPath = new Rect(pathLeft, pathTop, objPath.Width, objPath.Height);

                if (selectedPath.Contains(selectedPoint))
                {
                    // RemoveSelection runs before the effect match so only the matching group
                    // stays selected. HighlightSameEffectLEDForPaintTool never deselects anything
                    // itself.
                    RemoveSelection();

                    HighlightSameEffectLEDForPaintTool(objPath);
                    isOnCurrentCanvas = true;
                }
            }
            // A click that misses every LED on this control selects the whole device.
            if (!isOnCurrentCanvas)
                SelectAllLEDs();
        }

        /// <summary>
        /// Marks every LED overlay selected and raises it to z-index 2.
        /// </summary>
        private void SelectAllLEDs()
        {
            foreach (Path objPath in allDeviceLED_LEDProperty)
            {
                objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, true);
                Panel.SetZIndex(objPath, 2);
            }
        }
        /// <summary>
        /// Compares each LED's CurrentEffect with the clicked LED's effect. An empty string stands
        /// for no effect. Two real effects match when EffectPropertiesBase.Compare(..., false)
        /// returns true, and two empty strings also match. Matches are selected at z-index 2.
        /// Mapped non-matches drop to z-index 1, and the IsSelected value of a non-match is left as
        /// it was.
        /// </summary>
        public void HighlightSameEffectLEDForPaintTool(Path selectedLED)
        {
            allDeviceLED_LEDProperty.ToList().ForEach(c =>
            {
                // Not Null
                if (selectedLED.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).GetType() != typeof(String) && selectedLED.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).ToString() != string.Empty)
                {
                    // When the clicked LED has an effect, LEDs whose value is a string are skipped
                    // and left untouched.
                    if (c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).GetType() != typeof(String) && c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).ToString() != string.Empty)
                    {
                        // The candidate's effect is cast to EffectPropertiesBase and compared with
                        // the clicked LED's effect object.
                        if (((Ixtelin.Synapse3.EffectPropertiesBase.EffectPropertiesBase)c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect)).Compare(selectedLED.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect), false))
                        {
                            c.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, true);
                            Panel.SetZIndex(c, 2);
                        }
                        else
                        {
                            if (Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsMapped)))
                                Panel.SetZIndex(c, 1);
                        }
                    }
                }
                // Null
                else
                {
                    // Both being null then apply, other wise not.
                    if (c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).GetType() == typeof(String) && c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect).ToString() == string.Empty)
                    {
                        c.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, true);
                        Panel.SetZIndex(c, 2);
                    }
                    else
                    {
                        if (Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsMapped)))
                            Panel.SetZIndex(c, 1);
                    }
                }
            });

        }
        #endregion    

        #region UndoAndRedo
        /// <summary>
        /// Toggles IsSelected on each LED that matches a Row/Column pair in objDevice, so running
        /// it twice on the same data restores the earlier state. A pair listed twice toggles twice
        /// and leaves no net change. Pairs with no matching overlay are skipped, and nothing
        /// happens when applySelection is false.
        /// </summary>
        public void UndoRedoSelection(DeviceInfo objDevice, bool applySelection)
        {
            if (applySelection)
            {
                foreach (DeviceLED objLED in objDevice.LEDs)
                {
                    var dLED = allDeviceLED_LEDProperty.FirstOrDefault(p => (Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Row)) == objLED.Row &&
                                                                Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Column)) == objLED.Column));
                    if (dLED != null)
                        dLED.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, !Convert.ToBoolean(dLED.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty)));
                }
            }
        }

        /// <summary>
        /// Returns null when the overlay list is null or nothing is selected. Otherwise it converts
        /// this control's device to a DeviceInfo and adds one DeviceLED per selected overlay,
        /// carrying its Row, Column and CurrentEffect.
        /// </summary>
        public DeviceInfo GetSelectedLEDs()
        {
            DeviceInfo objDeviceInfo = null;
            if ((allDeviceLED_LEDProperty?.Where(p => Convert.ToBoolean(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty))).Count() ?? 0) > 0)
            {
                objDeviceInfo = UtilityFunctions.ConvertToDeviceInfo(this.objDevice);
                foreach (Path objPath in allDeviceLED_LEDProperty.Where(c => Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty))))
                {
                    // Row and Column are unboxed straight to int here, while the lookups elsewhere
                    // compare them through Convert.ToInt16.
                    objDeviceInfo.LEDs.Add(new DeviceLED((int)objPath.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Row), (int)objPath.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Column), objPath.GetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect)));
                }
            }
            return objDeviceInfo;
        }

        /// <summary>
        /// Reapplies an effect during undo/redo. Each LED found by Row/Column is marked selected
        /// and mapped, stores its own getDeepCopyProperties result as CurrentEffect, and is raised
        /// to z-index 2. Its companion fill path is painted with effectColor unless preview is on.
        /// </summary>
        public void UpdateEffectOnLightZone_UndoRedo(DeviceInfo objDevice, SolidColorBrush effectColor, object appliedEffect)
        {
            foreach (DeviceLED objLED in objDevice.LEDs)
            {
                var objPath = allDeviceLED_LEDProperty.FirstOrDefault(p => (Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Row)) == objLED.Row &&
                                                                            Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Column)) == objLED.Column));
                if (objPath != null)
                {
                    // The visible fill is a separate non-LED path with the same TagNumber as the
                    // overlay. If no such path exists, the LED is left unchanged.
                    var originalLED_Path = this.Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(c => c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.TagNumber).Equals(objPath.GetValue(Ixtelin.Synapse3.CustomProperties.LED.TagNumber)) && !Convert.ToBoolean(c.GetValue(Ixtelin.Synapse3.CustomProperties.LED.IsLEDProperty)));

                    if (originalLED_Path != null)
                    {
                        // With preview enabled, the fill color is not set here, but the effect and
                        // flags are still stored.
                        if (!ChromaSettings.IsPreviewEnabled)
                        {
                            originalLED_Path.Fill = effectColor;
                        }

                        objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, true);
                        objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsMapped, true);
                        // getDeepCopyProperties is called again for each LED rather than once for
                        // the whole loop.
                        objPath.SetValue(Ixtelin.Synapse3.CustomProperties.LED.CurrentEffect, ChromaUtilities.getDeepCopyProperties(appliedEffect));
                        Panel.SetZIndex(objPath, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Restores IsMapped and IsSelected from the saved DeviceLED values for each matching
        /// overlay. Z-index is not changed, and pairs with no overlay are ignored.
        /// </summary>
        public void updateStateOfLEDs_UndoRedo(DeviceInfo objDevice)
        {
            foreach (DeviceLED objLED in objDevice.LEDs)
            {
                var dLED = allDeviceLED_LEDProperty.FirstOrDefault(p => (Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Row)) == objLED.Row &&
                                                                Convert.ToInt16(p.GetValue(Ixtelin.Synapse3.CustomProperties.LED.Column)) == objLED.Column));
                if (dLED != null)
                {
                    dLED.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsMapped, objLED.IsMapped);
                    dLED.SetValue(Ixtelin.Synapse3.CustomProperties.LED.IsSelectedProperty, objLED.IsSelected);
                }
            }
        }
        #endregion

        /// <summary>
        /// Converts the canvas position to grid units by dividing Left and Top by LED_WIDTH, and
        /// reports the current angle. An exception in any step is swallowed, so the DevPos keeps
        /// default values for X, Y and Angle from the failing step onward.
        /// </summary>
        public Contract.LightingEffectsLib.DevPos GetPositioning()
        {
            Contract.LightingEffectsLib.DevPos objDevPosition = new Contract.LightingEffectsLib.DevPos();

            try
            {
                // Convert.ToInt32 rounds the double first and throws OverflowException on NaN,
                // which is what Canvas.GetLeft returns when Left was never set.
                objDevPosition.X = Convert.ToInt32(Canvas.GetLeft(this))/LED_WIDTH;
                objDevPosition.Y = Convert.ToInt32(Canvas.GetTop(this))/LED_WIDTH;
                objDevPosition.Angle = rotatedAngle;
            }
            catch (Exception)
            {

            }

            return objDevPosition;
        }

        /// <summary>
        /// Places the control at grid position × 40.0 and rebuilds its layout only when the saved
        /// angle differs from the current one. When the angle is the same, it just re-enables the
        /// rotate button.
        /// </summary>
        public void SetPositioning(Contract.LightingEffectsLib.DevPos objPosition)
        {
            this.SetValue(Canvas.LeftProperty, (double)(objPosition.X * 40.0));
            this.SetValue(Canvas.TopProperty, (double)(objPosition.Y * 40.0));

            // If the rotated angle is the same then do nothing.
            if (this.rotatedAngle == objPosition.Angle)
            {
                // When already in that position we need to enable the button again.
                // Because when saving the device, it will be disabled.
                Button btnRotate = UtilityFunctions.FindChild(this.Product_Glitter, "btnChromaRotate") as Button;
                // The rotate button is looked up by name in the current layout. If it is not
                // found, the method returns without doing anything else.
                if (btnRotate != null)
                    btnRotate.IsEnabled = true;
                return;
            }

            // Set the rotatedAngle.
            this.rotatedAngle = objPosition.Angle;

            // For the other angles, we need to resize and shape it.
            if (this.rotatedAngle == 90)
            {
                // rotatedAngle is assigned before the builder runs because each builder loads
                // resources keyed on it. Passing false keeps the builders from moving the control
                // again.
                this.ShowRoatatedStrip_90(false);
                return;
            }

            if (this.rotatedAngle == 180)
            {
                this.ShowRoatatedStrip_180(false);
                return;
            }

            if (this.rotatedAngle == 270)
            {
                // The 270 degree builder used here is the one that never moves the control.
                this.ShowRoatatedStrip_270();
                return;
            }

            // An angle of 0, or any value other than 90, 180 or 270, falls through to the
            // horizontal layout without moving the control.
            this.ShowRoatatedStrip_0(false);
        }

        /// <summary>
        /// Returns a one-item list holding the device's RegionId.
        /// </summary>
        public List<object> GetProperties()
        {
            return new List<object>() { objDevice.RegionId };
        }
    }
}
