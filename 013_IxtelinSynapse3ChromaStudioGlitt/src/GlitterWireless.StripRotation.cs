/*
 * Rebuilds the on-screen LED strip of the GlitterWireless control for each quarter-turn, and
 * builds the quick-selection preset group for its connected strips. Rotate advances rotatedAngle
 * by 90 degrees, wrapping 270 back to 0, and calls the builder for the new angle. Fan layouts and
 * LED strip layouts with several LED settings are passed to separate fan and rectangle builders,
 * where isFromAntiClock picks the anticlockwise rectangle variant. For any other layout a builder
 * assembles a new WrapPanel from canvas resources keyed by angle. It copies per-LED state from the
 * old layout through AssigningProperties, swaps the panel into Product_Glitter, resizes and moves
 * the control, and then refreshes the allDeviceLED_LEDProperty query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Ixtelin.Synapse3.Logging;
using Contract.ChromaBoxLib;
using Ixtelin.Synapse3.PresetGroups;
using Ixtelin.Synapse3.ButtonPresets;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.EffectPropertiesBase;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Contract.LightingEffects;
using Ixtelin.Synapse3.ChromaStudioViewModel.PreviewEffect;

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
    /// <summary>
    /// Interaction logic for GlitterWireless.xaml
    /// </summary>
    public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, ControlInterface.IRotateDevice, ControlInterface.IAntiClockRotateDevice
    {
        /// <summary>
        /// Builds the quick-selection presets for the device. It always adds a whole-board entry,
        /// then one entry for each connected strip, checked in fixed strip order from LEDStrip_0 to
        /// LEDStrip_5.
        /// </summary>
        public PresetGroup getQuickSelection(DeviceInfo objDeviceInfo, List<int> ConnectedStrips)
        {
            // A different product gives null instead of an empty group, so callers must handle a
            // null result.
            if (objDeviceInfo.Product_ID != objDevice.Product_ID)
            { return null; }
            DeviceInfo objDevice1 = UtilityFunctions.ConvertToDeviceInfo(objDevice);
            // The resource key joins product and edition IDs, so product 5 with edition 2 looks up
            // "5_2". The name is the resource text in upper case, or null when no such resource
            // exists.
            objDevice.Name = (Application.Current.TryFindResource(string.Format("{0}_{1}", objDeviceInfo.Product_ID, objDeviceInfo.Edition_ID)) != null) ? (Application.Current.TryFindResource(string.Format("{0}_{1}", objDeviceInfo.Product_ID, objDeviceInfo.Edition_ID))).ToString().ToUpper() : null;
            PresetGroup objPresetGroup = new PresetGroup()
            {
                PresetDevice = objDevice1,
            };
            // With an empty ConnectedStrips list the group is returned carrying only its device,
            // and this method adds no presets to it.
            if (ConnectedStrips.Count > 0)
            {
                Presets objPreset = new Presets();
                // The whole-board preset is added first with an empty LED list, so it always comes
                // before the strip presets.
                objPreset.Name = UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.WholeBoard).ToUpper();
                objPreset.IsSelected = false;
                objPreset.LEDs = new List<DeviceLED>();
                objPresetGroup.PresetsList.Add(objPreset);
                // Membership is tested with Contains, so the order of ConnectedStrips and any
                // duplicates in it have no effect: each strip gets at most one preset.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_0))
                {
                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_0).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    // StripNumber is one-based, so LEDStrip_0 maps to 1 and LEDStrip_5 maps to 6.
                    objWholeBoardLeftStrip.StripNumber = 1;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    // Both bounds are inclusive (<= 80), so each strip preset holds 81 x 81 = 6561
                    // transparent LEDs with coordinates 0 to 80.
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {

                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // Same construction as the block above, for the second strip with StripNumber 2.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_1))
                {

                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_1).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    objWholeBoardLeftStrip.StripNumber = 2;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {

                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // Same construction, for the third strip with StripNumber 3.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_2))
                {
                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_2).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    objWholeBoardLeftStrip.StripNumber = 3;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {

                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // Same construction, for the fourth strip with StripNumber 4.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_3))
                {
                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_3).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    objWholeBoardLeftStrip.StripNumber = 4;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {

                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // Same construction, for the fifth strip with StripNumber 5.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_4))
                {
                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_4).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    objWholeBoardLeftStrip.StripNumber = 5;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {
                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // Same construction, for the sixth strip with StripNumber 6.
                if (ConnectedStrips.Contains((int)LEDStripTypes.LEDStrip_5))
                {
                    Presets objWholeBoardLeftStrip = new Presets();
                    objWholeBoardLeftStrip.Name = UtilityFunctions.GetLocalizedValue(LEDStripTypes.LEDStrip_5).ToUpper();
                    objWholeBoardLeftStrip.IsSelected = false;
                    objWholeBoardLeftStrip.StripNumber = 6;
                    objWholeBoardLeftStrip.LEDs = new List<DeviceLED>();
                    for (int i = 0; i <= 80; i++)
                    {
                        for (int j = 0; j <= 80; j++)
                        {

                            objWholeBoardLeftStrip.LEDs.Add(new DeviceLED(i, j, Colors.Transparent));
                        }
                    }
                    objPresetGroup.PresetsList.Add(objWholeBoardLeftStrip);
                }
                // This return and the one below give back the same group object. They differ only
                // in whether presets were added.
                return objPresetGroup;
            }
            return objPresetGroup;
        }


        /// <summary>
        /// Turns the strip one step clockwise and rebuilds its layout for the new angle.
        /// </summary>
        public void Rotate()
        {
            // The angle cycles through 0, 90, 180 and 270, so a call at 270 gives 0 and a call at
            // 90 gives 180.
            if (rotatedAngle == 270)
            { rotatedAngle = 0; }
            else
            { rotatedAngle = rotatedAngle + 90; }
            // Only these four quarter-turn values select a builder. An angle outside them would
            // leave the layout unchanged.
            if (rotatedAngle == 0)
            { ShowRoatatedStrip_0(); }
            else if (rotatedAngle == 90)
            { ShowRoatatedStrip_90(); }
            else if (rotatedAngle == 180)
            { ShowRoatatedStripOnRotate_180();}
            else if (rotatedAngle == 270)
            { ShowRoatatedStripOnRotate_270();}
            // Runs after the layout has been rebuilt, whichever angle was chosen.
            toggleHoverStyle(true);
        }

        /// <summary>
        /// Carries per-LED state from the layout now shown in Product_Glitter onto the matching
        /// elements of a newly built panel.
        /// </summary>
        private void AssigningProperties(WrapPanel objPanel)
        {
            // Reads from Product_Glitter, so callers must run this before the old WrapPanel is
            // removed. Otherwise there would be nothing to copy from.
            UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1).ToList().ForEach(delegate (System.Windows.Shapes.Path c)
            {
                // A match needs the same Row, Column and IsLEDProperty flag, and must not have
                // TagNumber -1. FirstOrDefault takes the first such element. An old element with
                // no match is skipped.
                Path oldPath = UtilityFunctions.FindVisualChildren<Path>(objPanel).FirstOrDefault(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToInt16(z.GetValue(LED.Row)) ==
                     Convert.ToInt16(c.GetValue(LED.Row)) && Convert.ToInt16(z.GetValue(LED.Column)) ==
                     Convert.ToInt16(c.GetValue(LED.Column)) && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)) == Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)));
                if (oldPath != null)
                {
                    // LED elements also take the old z-index. Non-LED elements get only selection,
                    // mapping and effect.
                    if (Convert.ToBoolean(oldPath.GetValue(LED.IsLEDProperty)))
                    {
                        oldPath.SetValue(LED.IsSelectedProperty, c.GetValue(LED.IsSelectedProperty));
                        oldPath.SetValue(LED.IsMapped, c.GetValue(LED.IsMapped));
                        // The effect is copied only when it is non-null and its string form is not
                        // empty. It goes through getDeepCopyProperties rather than being assigned
                        // directly.
                        if (c.GetValue(LED.CurrentEffect) != null && c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                        { oldPath.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(c.GetValue(LED.CurrentEffect))); }
                        Panel.SetZIndex(oldPath, Panel.GetZIndex(c));
                    }
                    else
                    {
                        oldPath.SetValue(LED.IsSelectedProperty, c.GetValue(LED.IsSelectedProperty));
                        oldPath.SetValue(LED.IsMapped, c.GetValue(LED.IsMapped));
                        if (c.GetValue(LED.CurrentEffect) != null && c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
                        { oldPath.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(c.GetValue(LED.CurrentEffect))); }
                    }
                }
            });
        }

        /// <summary>
        /// Builds the vertical 90-degree layout, or hands off to the fan or rectangle builder.
        /// </summary>
        private void ShowRoatatedStrip_90(bool setLeft = true)
        {
            if (ledStrip.Layout == "Fan")
            { ShowRotatedFan_90(); return; } //for fan
            // The rectangle builders take over only for the "LEDStrip" layout with more than one
            // LED setting. The flag is cleared after either variant, so the next rotation defaults
            // to clockwise.
            if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings[ledStrip.Layout].LedSettings.Count > 1)
            {
                if (!isFromAntiClock)
                {
                    ShowRotatedRect_90(setLeft);
                }
                else
                { 
                    ShowRotatedRectAntiClock_90(setLeft);
                }
                isFromAntiClock = false;
                return;
            }
            // The LED.StripNumber value is one-based. CurrentStrip is zero-based, and the number
            // shown on the first cap adds 1 back.
            int CurrentStrip = Convert.ToInt16(this.GetValue(LED.StripNumber)) - 1;
            int CounterLED = 0;
            // A vertical panel with width LED_WIDTH stacks the canvases top to bottom into a
            // single column.
            WrapPanel objWrapPanel = new WrapPanel();
            objWrapPanel.Name = "mainWrapperForStrips";
            objWrapPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            objWrapPanel.SetValue(Panel.ZIndexProperty, 0);
            objWrapPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            objWrapPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            objWrapPanel.Width = LED_WIDTH;

            // Resource keys are suffixed with the angle, so this fetches "LED_STRIP_FIRST_90".
            Canvas firstLED = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle);
            firstLED.Name = "LED_STRIP_FIRST_" + rotatedAngle;

            TextBlock stripNumberBlock = UtilityFunctions.FindChild<TextBlock>(firstLED, "STRIP_NUMBER_" + rotatedAngle);
            if (stripNumberBlock != null)
            {
                stripNumberBlock.Text = (CurrentStrip + 1).ToString();
            }   

            var button = (Button)this.TryFindResource("btnChromaRotate");
            // A WPF element can have only one parent, so the shared rotate button is detached from
            // its previous canvas before being added here. The cast assumes that parent is a
            // Canvas.
            if (button.Parent != null) ((Canvas)button.Parent).Children.Remove(button);
            button.Name = "btnChromaRotate";
            button.SetValue(Panel.ZIndexProperty, 10);
            // At 90 degrees the button sits at (19, 10) inside the first cap. The 180-degree
            // builders use (70, 19).
            button.SetValue(Canvas.LeftProperty, Convert.ToDouble(19));
            button.SetValue(Canvas.TopProperty, Convert.ToDouble(10));
            firstLED.Children.Add(button);

            objWrapPanel.Children.Add(firstLED);

            int Column = 1;
            // The last iteration uses the LAST cap and all others use the NORMAL canvas. Column
            // and CounterLED both run from 1 to LEDCount, so with LEDCount 3 the pairs are (1,1),
            // (2,2) and then (3,3) on the last cap.
            for (int i = 0; i < LEDCount; i++)
            {
                if (i == LEDCount - 1)
                {
                    Canvas lastLED = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle);
                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, lastLED, CounterLED);
                    objWrapPanel.Children.Add(lastLED);
                }
                else
                {
                    Canvas NormalLED = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle);
                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, NormalLED, CounterLED);
                    objWrapPanel.Children.Add(NormalLED);
                }
                Column++;
            }
            // State is copied while the old panel is still inside Product_Glitter. The old panel
            // is removed only on the next line.
            AssigningProperties(objWrapPanel);
            Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            Product_Glitter.Children.Add(objWrapPanel);

            backgroundPath.Width = LED_WIDTH;
            // The height covers LEDCount plus two LED widths, so LEDCount 10 gives 12 * LED_WIDTH.
            // The width is a single LED_WIDTH.
            backgroundPath.Height = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Width = LED_WIDTH;
            Product_Glitter.Height = (LEDCount + 2) * LED_WIDTH;
            this.Width = LED_WIDTH;
            this.Height = Product_Glitter.Height;
            // When rotated anticlockwise, the control is shifted right by its new height. The flag
            // is then cleared.
            if (isFromAntiClock)
            {
                this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + this.Height);
                isFromAntiClock = false;
            }

            // This LINQ query is deferred, so it re-reads Product_Glitter each time it is
            // enumerated rather than holding a snapshot.
            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) &&
           Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
        }

        /// <summary>
        /// Builds the horizontal 180-degree layout for Rotate, with separate positioning for the
        /// clockwise and anticlockwise cases.
        /// </summary>
        private void ShowRoatatedStripOnRotate_180()
        {
            if (ledStrip.Layout == "Fan")
            { ShowRotatedFan_180(); return; }
            // The "LEDStrip" key is used directly here. It matches the Layout checked in the same
            // condition.
            if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
            {
                
                if (!isFromAntiClock)
                {
                    ShowRotatedRect_180(); 
                }
                else {
                    ShowRotatedRectAntiClock_180();
                }
                isFromAntiClock = false;
                return;
            }

            // The one-based strip number becomes zero-based here. It is shown as CurrentStrip + 1
            // on the first cap.
            int CurrentStrip = Convert.ToInt16(this.GetValue(LED.StripNumber)) - 1;

            int CounterLED = 0;
            WrapPanel objWrapPanel = new WrapPanel();
            objWrapPanel.Name = "mainWrapperForStrips";
            objWrapPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            objWrapPanel.SetValue(Panel.ZIndexProperty, 0);
            objWrapPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            objWrapPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            // The panel size uses fixed 50 and 40 values. With LEDCount 10 the width is 12 * 40 =
            // 480.
            objWrapPanel.Height = 50;
            objWrapPanel.Width = (LEDCount + 2) * 40;

            // Columns run backwards, so the LAST cap is added first and ends up on the left.
            // CounterLED still counts upwards, so LEDCount 3 gives the pairs (3,1), (2,2) and
            // (1,3).
            for (int Column = LEDCount; Column > 0; Column--)
            {
                if (Column == LEDCount)
                {
                    Canvas lastLED = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle);
                    lastLED.Name = "LED_STRIP_LAST_" + rotatedAngle;

                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, lastLED, CounterLED);
                    objWrapPanel.Children.Add(lastLED);
                }
                else
                {
                    Canvas NormalLED = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle);
                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, NormalLED, CounterLED);
                    objWrapPanel.Children.Add(NormalLED);
                }
            }
            // The first cap is added after the loop, so at 180 degrees it sits at the right end of
            // the strip.
            Canvas firstLED = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle);

            TextBlock stripNumberBlock = UtilityFunctions.FindChild<TextBlock>(firstLED, "STRIP_NUMBER_" + rotatedAngle);
            if (stripNumberBlock != null)
            {
                stripNumberBlock.Text = (CurrentStrip + 1).ToString();
            }

            var button = (Button)this.TryFindResource("btnChromaRotate");
            // The button is detached from its previous Canvas parent first, because a WPF element
            // can have only one parent.
            if (button.Parent != null) ((Canvas)button.Parent).Children.Remove(button);
            button.Name = "btnChromaRotate";
            button.SetValue(Panel.ZIndexProperty, 10);
            button.SetValue(Canvas.LeftProperty, Convert.ToDouble(70));
            button.SetValue(Canvas.TopProperty, Convert.ToDouble(19));
            firstLED.Children.Add(button);

            objWrapPanel.Children.Add(firstLED);
            // Must run before the old panel is removed on the next line.
            AssigningProperties(objWrapPanel);
            Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            Product_Glitter.Children.Add(objWrapPanel);

            // The horizontal dimensions swap the 90-degree sizes: the height is one LED_WIDTH and
            // the width is (LEDCount + 2) * LED_WIDTH.
            backgroundPath.Height = LED_WIDTH;
            backgroundPath.Width = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Height = LED_WIDTH;
            Product_Glitter.Width = (LEDCount + 2) * LED_WIDTH;
            this.Height = LED_WIDTH;
            this.Width = Product_Glitter.Width;
            // These shifts use the new width. Clockwise moves the control left by that width.
            // Anticlockwise also moves it down by the same amount.
            if (!isFromAntiClock)
            { this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) - this.Width); }
            else
            { this.SetValue(Canvas.TopProperty, Canvas.GetTop(this) + this.Width);
                this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) - this.Width);
            }

            // A deferred query of LED elements whose TagNumber is not -1, rebuilt against the new
            // layout.
            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) &&
           Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
        }      

        /// <summary>
        /// Builds the same 180-degree layout without the anticlockwise handling. setLeft controls
        /// whether the control is moved left afterwards.
        /// </summary>
        private void ShowRoatatedStrip_180(bool setLeft = true)
        {
            // setLeft is passed on to the fan and rectangle builders, so they can skip the move
            // too.
            if (ledStrip.Layout == "Fan")
            { ShowRotatedFan_180(setLeft); return; }
            if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
            {
                ShowRotatedRect_180(setLeft); return;
            }
            int CurrentStrip = Convert.ToInt16(this.GetValue(LED.StripNumber)) - 1;

            int CounterLED = 0;
            WrapPanel objWrapPanel = new WrapPanel();
            objWrapPanel.Name = "mainWrapperForStrips";
            objWrapPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            objWrapPanel.SetValue(Panel.ZIndexProperty, 0);
            objWrapPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            objWrapPanel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            objWrapPanel.Height = 50;
            objWrapPanel.Width = (LEDCount + 2) * 40;

            // Same reversed order: the LAST cap is added first and lands on the left, and
            // CounterLED counts up from 1.
            for (int Column = LEDCount; Column > 0; Column--)
            {
                if (Column == LEDCount)
                {
                    Canvas lastLED = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + rotatedAngle);
                    lastLED.Name = "LED_STRIP_LAST_" + rotatedAngle;
                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, lastLED, CounterLED);
                    objWrapPanel.Children.Add(lastLED);
                }
                else
                {
                    Canvas NormalLED = (Canvas)this.TryFindResource("NORMAL_STRIP_" + rotatedAngle);
                    CounterLED++;
                    AssignDependecyPropertiesValues(CurrentStrip, Column, NormalLED, CounterLED);
                    objWrapPanel.Children.Add(NormalLED);
                }
            }
            // The numbered first cap closes the panel on the right, after all LEDCount canvases.
            Canvas firstLED = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + rotatedAngle);

            TextBlock stripNumberBlock = UtilityFunctions.FindChild<TextBlock>(firstLED, "STRIP_NUMBER_" + rotatedAngle);
            if (stripNumberBlock != null)
            {
                stripNumberBlock.Text = (CurrentStrip + 1).ToString();
            }

            var button = (Button)this.TryFindResource("btnChromaRotate");
            if (button.Parent != null) ((Canvas)button.Parent).Children.Remove(button);
            button.Name = "btnChromaRotate";
            button.SetValue(Panel.ZIndexProperty, 10);
            button.SetValue(Canvas.LeftProperty, Convert.ToDouble(70));
            button.SetValue(Canvas.TopProperty, Convert.ToDouble(19));
            firstLED.Children.Add(button);

            objWrapPanel.Children.Add(firstLED);
            // Copies state before the old WrapPanel is removed from Product_Glitter.
            AssigningProperties(objWrapPanel);
            Product_Glitter.Children.Remove(Product_Glitter.Children.OfType<WrapPanel>().FirstOrDefault());
            Product_Glitter.Children.Add(objWrapPanel);

            backgroundPath.Height = LED_WIDTH;
            backgroundPath.Width = (LEDCount + 2) * LED_WIDTH;
            Product_Glitter.Height = LED_WIDTH;
            Product_Glitter.Width = (LEDCount + 2) * LED_WIDTH;
            this.Height = LED_WIDTH;
            this.Width = Product_Glitter.Width;
            // With setLeft false the control keeps its Canvas.Left even though its width has
            // changed.
            if (setLeft)
            {
                this.SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) - this.Width);
            }

            // A deferred query, so each later enumeration sees whatever Product_Glitter holds at
            // that time.
            allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) &&
           Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
        }
    }
}
