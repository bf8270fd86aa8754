/*
 * Computes the rectangle the glitter control will cover at a target quarter-turn angle, and
 * applies a counter-clockwise turn. GetNextAngle and GetNextAngleAntiClock pick the target angle
 * and record the direction in isFromAntiClock, which GetRect then reads to choose between
 * clockwise and anticlockwise geometry. A single-segment strip gets a closed-form rectangle from
 * LEDCount and LED_WIDTH. For two to four segments, the GetRect_* builders lay out the rotated
 * strip panels in dummyCanvas. PassRectFromdummyCanvas then shifts the result so the first strip's
 * anchor canvas stays where it currently sits. The clockwise builders leave rotatedAngle one step
 * before their target, which selects the final offset; the anticlockwise builders use rotatedAngle
 * as they find it.
 */
using Contract.ChromaBoxLib;
using Contract.Common;
using Ixtelin.Synapse3.ChromaStudio;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Ixtelin.Synapse3.ChromaStudio.Base.View;
using Ixtelin.Synapse3.Logging;

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
    public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, IRotateDevice, IAntiClockRotateDevice
    {
        /// <summary>
        /// Returns the rectangle for the target angle. A Fan layout keeps its current bounds, and
        /// so does a strip whose segment count is outside one to four, including zero. Which side
        /// the rectangle grows toward depends on isFromAntiClock, so it follows whichever of
        /// GetNextAngle, GetNextAngleAntiClock or AntiClockRotate ran last. The clockwise
        /// multi-segment path also rewrites rotatedAngle, and GetRect_0 rewrites LEDCount.
        /// </summary>
        public Rect GetRect(uint angle)
        {
            // The per-segment LED counts are reloaded from the settings with LedID 1 to 4 on every
            // call, so the builders below see current values. A missing ID counts as 0, and with
            // duplicate IDs the first setting wins.
            firstLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 1).FirstOrDefault()?.LedCount ?? 0;
            secondLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 2).FirstOrDefault()?.LedCount ?? 0;
            thirdLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 3).FirstOrDefault()?.LedCount ?? 0;
            fourthLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 4).FirstOrDefault()?.LedCount ?? 0;
            // Any layout other than Fan, including null, falls through to the strip geometry.
            switch (ledStrip.Layout)
            {
                case "Fan":
                    return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), this.Width, this.Height);
                case "LEDStrip":
                default:
                    // Dispatch is on how many segment settings exist, not on their LED counts, so
                    // a segment with zero LEDs still counts here.
                    switch (ledStrip.PortSettings["LEDStrip"].LedSettings.Count)
                    {
                        // A single segment is a straight bar: its length is LEDCount plus two LED
                        // widths and its thickness is one LED_WIDTH. Here 'left' and 'top' hold
                        // the bar's two dimensions, swapped between branches, rather than
                        // coordinates. This path reads the LEDCount field as it stands, since the
                        // refresh above does not touch it.
                        case 1:
                            double left, top;
                            if (angle == 90)
                            {
                                // At 90 the bar stands upright, with width LED_WIDTH and height
                                // equal to its length; with LEDCount 10 the height is 12 LED
                                // widths. An anticlockwise turn moves it right by that length,
                                // while a clockwise one keeps the current corner.
                                left = (LEDCount + 2) * LED_WIDTH;
                                top = LED_WIDTH;
                                if (isFromAntiClock)
                                {
                                    return new Rect(Canvas.GetLeft(this) + left, Canvas.GetTop(this), top, left);
                                }
                                return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), top, left);
                            }
                            if (angle == 180)
                            {
                                // At 180 the bar lies flat and is shifted left by its full length;
                                // the anticlockwise variant also moves it down by the same amount.
                                left = LED_WIDTH;
                                top = (LEDCount + 2) * LED_WIDTH;
                                if (isFromAntiClock)
                                {
                                    return new Rect(Canvas.GetLeft(this) - top, Canvas.GetTop(this) + top, top, left);
                                }
                                return new Rect(Canvas.GetLeft(this) - top, Canvas.GetTop(this), top, left);
                            }
                            if (angle == 270)
                            {
                                // At 270 the bar stands upright and is raised by its length; the
                                // clockwise variant is also moved right by that length.
                                left = (LEDCount + 2) * LED_WIDTH;
                                top = LED_WIDTH;
                                if (isFromAntiClock)
                                {
                                    return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this) - left, top, left);
                                }
                                return new Rect(Canvas.GetLeft(this) + left, Canvas.GetTop(this) - left, top, left);
                            }
                            // Any other angle, 0 included, gives a flat bar one LED_WIDTH longer
                            // than the other cases, (LEDCount + 3) widths; with LEDCount 10 that
                            // is 13 widths. The clockwise variant places it below the current
                            // corner by that length.
                            left = LED_WIDTH;
                            top = (LEDCount + 2) * LED_WIDTH + LED_WIDTH;
                            if (isFromAntiClock)
                            {
                                return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), top, left);
                            }
                            return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this) + top, top, left);
                        // Two to four segments form a bent shape whose bounds are measured by
                        // building it in dummyCanvas, with a clockwise and an anticlockwise
                        // builder per angle. Any angle other than 90, 180 or 270 is treated as 0.
                        case 2:
                        case 3:
                        case 4:
                            if (angle == 90)
                            {
                                if (!isFromAntiClock)
                                {
                                    return GetRect_90();
                                }
                                else
                                {
                                    return GetRectAntiClock_90();
                                }
                            }
                            else if (angle == 180)
                            {
                                if (!isFromAntiClock)
                                {
                                    return GetRect_180();
                                }
                                else
                                {
                                    return GetRectAntiClock_180();
                                }
                            }
                            else if (angle == 270)
                            {
                                if (!isFromAntiClock)
                                {
                                    return GetRect_270();
                                }
                                else
                                {
                                    return GetRectAntiClock_270();
                                }
                            }
                            else
                            {
                                if (!isFromAntiClock)
                                {
                                    return GetRect_0();
                                }
                                else
                                {
                                    return GetRectAntiClock_0();
                                }
                            }
                        default:
                            return new Rect(Canvas.GetLeft(this), Canvas.GetTop(this), this.Width, this.Height);
                    }
            }
        }

        /// <summary>
        /// Returns the next clockwise quarter angle without changing rotatedAngle, wrapping 270 to
        /// 0, and marks the pending turn as clockwise for GetRect.
        /// </summary>
        public uint GetNextAngle()
        {
            uint nextAngle = rotatedAngle + 90;
            isFromAntiClock = false;
            return nextAngle == 360 ? 0 : nextAngle;
        }

        /// <summary>
        /// This is the counter-clockwise counterpart: 0 wraps to 270, and otherwise 90 is
        /// subtracted, so 180 gives 90. rotatedAngle itself is left unchanged.
        /// </summary>
        public uint GetNextAngleAntiClock()
        {
            int nextAngle = rotatedAngle != 0 ? (int)rotatedAngle - 90 : 270;
            isFromAntiClock = true;
            return (uint)nextAngle;
        }

        /// <summary>
        /// Applies a counter-clockwise quarter turn: rotatedAngle steps back by 90, with 0 wrapping
        /// to 270, and then the strip is redrawn for the new angle. The 0 and 90 redraws receive
        /// true, while 180 and 270 use their OnRotate variants. A value matching no branch is not
        /// redrawn, but the hover style is still toggled.
        /// </summary>
        public void AntiClockRotate()
        {
            isFromAntiClock = true;
            if (rotatedAngle == 0)
            {
                rotatedAngle = 270;
            }
            else
            {
                rotatedAngle = rotatedAngle - 90;
            }

            if (rotatedAngle == 0)
            {
                ShowRoatatedStrip_0(true);
            }
            else if (rotatedAngle == 90)
            {
                ShowRoatatedStrip_90(true);
            }
            else if (rotatedAngle == 180)
            {
                ShowRoatatedStripOnRotate_180();
            }
            else if (rotatedAngle == 270)
            {
                ShowRoatatedStripOnRotate_270();
            }
            toggleHoverStyle(true);
        }

        /// <summary>
        /// Measures the shape for a clockwise turn to 0, building four panels. It sets rotatedAngle
        /// to 0 before the panels are built and to 270 before placement, and it resets LEDCount to
        /// the first segment's count.
        /// </summary>
        public Rect GetRect_0()
        {
            rotatedAngle = 0;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            // The origin of LED_STRIP_FIRST_270 relative to Product_Glitter is the anchor in the
            // current layout. If that child is absent, point is null and both initial coordinates
            // become null, which makes PassRectFromdummyCanvas fall back to 0.
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            LEDCount = firstLEDCount;
            // The running totals are passed by ref through the builders in a fixed order (left,
            // bottom, right, top), so each builder can read and update the totals left by the ones
            // before it.
            var stackPanelLeft = AddLeftStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelTop = AddTopStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            // The scratch canvas is emptied first, so panels from an earlier measurement are not
            // part of this layout.
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            dummyCanvas.Children.Add(stackPanelRight);
            dummyCanvas.Children.Add(stackPanelTop);
            // Width is the wider of the left and right panels, taken before
            // ResetLeftMarginIfStrip3HasMoreLED runs. Height is the bottom panel plus a fixed 40.
            double width = stackPanelLeft.Width > stackPanelRight.Width ? stackPanelLeft.Width : stackPanelRight.Width;
            ResetLeftMarginIfStrip3HasMoreLED(ledStrip, stackPanelLeft, stackPanelBottom, stackPanelRight);
            double height = stackPanelBottom.Height + 40;
            // UpdateLayout forces a synchronous layout pass, so the transforms read during
            // placement reflect the new panels.
            dummyCanvas.UpdateLayout();
            // This is set to 270 only after the panels are built, so the builders ran with 0 while
            // the placement switch sees 270.
            rotatedAngle = 270;
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_0") as Canvas;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// For the anticlockwise turn to 0, the anchor is LED_STRIP_FIRST_90 in both the current
        /// and the scratch layout. rotatedAngle is not written, so placement applies the offset for
        /// whatever angle it already holds.
        /// </summary>
        public Rect GetRectAntiClock_0()
        {
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            LEDCount = firstLEDCount;
            var stackPanelLeft = AddLeftStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelTop = AddTopStrip(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            dummyCanvas.Children.Add(stackPanelRight);
            dummyCanvas.Children.Add(stackPanelTop);
            double width = stackPanelLeft.Width > stackPanelRight.Width ? stackPanelLeft.Width : stackPanelRight.Width;
            ResetLeftMarginIfStrip3HasMoreLED(ledStrip, stackPanelLeft, stackPanelBottom, stackPanelRight);
            double height = stackPanelBottom.Height + 40;
            // Both starting coordinates move one LED_WIDTH right and down before placement; with a
            // null anchor they stay null.
            initialLeft = initialLeft + LED_WIDTH;
            initialTop = initialTop + LED_WIDTH;
            dummyCanvas.UpdateLayout();
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_90") as Canvas;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// Sizes dummyCanvas and places a rectangle so the start canvas in the scratch layout lands
        /// where the anchor was in the real one, then applies an offset chosen by rotatedAngle. For
        /// example, a control at left 100 with the old anchor at X 30 and the new anchor at X 50
        /// gives 100 + (130 - 150) = 80 before the offset. startCanvasNew is dereferenced without a
        /// check, so the named child must exist in dummyCanvas. The dummyCanvas parameter hides the
        /// field of the same name.
        /// </summary>
        private Rect PassRectFromdummyCanvas(double? initialLeft, double? initialTop, Canvas dummyCanvas, Canvas startCanvasNew, double width, double height)
        {
            dummyCanvas.Width = width;
            dummyCanvas.Height = height;
            // Size is set and layout refreshed before the transform is read, so the start canvas
            // position reflects the final canvas size.
            startCanvasNew.UpdateLayout();
            var startCanvasNewPoint = startCanvasNew.TransformToAncestor(dummyCanvas).Transform(new Point(0, 0));
            var finalLeft = Canvas.GetLeft(this) + startCanvasNewPoint.X;
            var finalTop = Canvas.GetTop(this) + startCanvasNewPoint.Y;
            double left, top;
            // The ?? applies to the whole sum, so a null initial coordinate yields 0 rather than
            // the control's position. Otherwise the control's own position cancels out: left
            // equals its left plus the old anchor X minus the new anchor X.
            left = Canvas.GetLeft(this) + (initialLeft - finalLeft) ?? 0;
            top = Canvas.GetTop(this) + (initialTop - finalTop) ?? 0;
            // dummyCanvas is emptied here, which is why the 90-degree builders add to it without
            // clearing first.
            dummyCanvas.Children.Clear();
            // The offset is picked by rotatedAngle: 0 moves left by one LED_WIDTH; 90 moves left
            // and up by one; 180 moves right by two and up by one; 270 moves down by two. Any
            // other value adds nothing.
            switch (rotatedAngle)
            {
                case 0:
                    left = left - LED_WIDTH;
                    break;
                case 90:
                    left = left - LED_WIDTH;
                    top = top - LED_WIDTH;
                    break;
                case 180:
                    left = left + 2 * LED_WIDTH;
                    top = top - LED_WIDTH;
                    break;
                case 270:
                    top = top + 2 * LED_WIDTH;
                    break;
            }
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// For the clockwise turn to 90, the anchors are LED_STRIP_FIRST_0 in the current layout
        /// and LED_STRIP_FIRST_90 in the scratch one, and only three panels are built. rotatedAngle
        /// ends at 0, so placement shifts left by one LED_WIDTH.
        /// </summary>
        public Rect GetRect_90()
        {
            rotatedAngle = 90;
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var stackPanelLeft = AddLeftStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            // Width is the bottom panel plus 40. Height is the taller of the left and right
            // panels, measured before ResetTopMarginIfStrip3HasMoreLED runs.
            double width = stackPanelBottom.Width + 40;
            double height = stackPanelLeft.Height > stackPanelRight.Height ? stackPanelLeft.Height : stackPanelRight.Height;
            ResetTopMarginIfStrip3HasMoreLED(ledStrip, stackPanelLeft, stackPanelBottom, stackPanelRight);
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            // The right panel joins the scratch layout only when the third segment has LEDs, yet
            // its height was already counted above.
            if (thirdLEDCount > 0)
            {
                dummyCanvas.Children.Add(stackPanelRight);
            }
            dummyCanvas.UpdateLayout();
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_90") as Canvas;
            rotatedAngle = 0;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// The anticlockwise turn to 90 uses LED_STRIP_FIRST_180 as the anchor in both layouts and
        /// leaves rotatedAngle as found.
        /// </summary>
        public Rect GetRectAntiClock_90()
        {
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var stackPanelLeft = AddLeftStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip_90(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            double width = stackPanelBottom.Width + 40;
            double height = stackPanelLeft.Height > stackPanelRight.Height ? stackPanelLeft.Height : stackPanelRight.Height;
            ResetTopMarginIfStrip3HasMoreLED(ledStrip, stackPanelLeft, stackPanelBottom, stackPanelRight);
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            if (thirdLEDCount > 0)
            {
                dummyCanvas.Children.Add(stackPanelRight);
            }
            // The starting point moves two LED widths right and one down before placement.
            initialLeft = initialLeft + LED_WIDTH * 2;
            initialTop = initialTop + LED_WIDTH;
            dummyCanvas.UpdateLayout();
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_180") as Canvas;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// For the clockwise turn to 180, the anchors are LED_STRIP_FIRST_90 in the current layout
        /// and LED_STRIP_FIRST_180 in the scratch one. rotatedAngle ends at 90, so placement moves
        /// one LED_WIDTH left and up. No margin reset is called at this angle.
        /// </summary>
        public Rect GetRect_180()
        {
            rotatedAngle = 180;
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var stackPanelLeft = AddLeftStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            double width = stackPanelLeft.Width;
            // One LED_WIDTH is added when the right panel is at least as wide. Otherwise the
            // left panel's width is used as is.
            if (stackPanelLeft.Width <= stackPanelRight.Width)
            {
                width = stackPanelRight.Width + LED_WIDTH;
            }
            // Height is the bottom panel plus one LED_WIDTH, rather than the fixed 40 used by the
            // 0, 90 and 270 builders.
            double height = stackPanelBottom.Height + LED_WIDTH;
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            if (thirdLEDCount > 0)
            {
                dummyCanvas.Children.Add(stackPanelRight);
            }
            rotatedAngle = 90;
            dummyCanvas.UpdateLayout();
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_180") as Canvas;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// The anticlockwise turn to 180 is anchored on LED_STRIP_FIRST_270 in both layouts, and
        /// rotatedAngle is left as found.
        /// </summary>
        public Rect GetRectAntiClock_180()
        {
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var stackPanelLeft = AddLeftStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip_180(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            double width = stackPanelLeft.Width;
            if (stackPanelLeft.Width <= stackPanelRight.Width)
            {
                width = stackPanelRight.Width + LED_WIDTH;
            }
            double height = stackPanelBottom.Height + LED_WIDTH;
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            if (thirdLEDCount > 0)
            {
                dummyCanvas.Children.Add(stackPanelRight);
            }
            dummyCanvas.UpdateLayout();
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_270") as Canvas;
            // The starting point moves two LED widths left and one up. Doing this after
            // UpdateLayout changes nothing, since only locals are touched.
            initialLeft = initialLeft - 2 * LED_WIDTH;
            initialTop = initialTop - LED_WIDTH;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }

        /// <summary>
        /// For the clockwise turn to 270, the anchors are LED_STRIP_FIRST_180 in the current layout
        /// and LED_STRIP_FIRST_270 in the scratch one. rotatedAngle ends at 180, so placement adds
        /// two LED widths to the left and subtracts one from the top.
        /// </summary>
        public Rect GetRect_270()
        {
            rotatedAngle = 270;
            var point = (Common.UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? initialLeft = Canvas.GetLeft(this) + point?.X;
            double? initialTop = Canvas.GetTop(this) + point?.Y;
            int firstStripTotalLED = 0, secondStripTotalLED = 0, thirdStripTotalLED = 0;
            var stackPanelLeft = AddLeftStrip_270(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelBottom = AddBottomStrip_270(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            var stackPanelRight = AddRightStrip_270(ref firstStripTotalLED, ref secondStripTotalLED, ref thirdStripTotalLED);
            double width = stackPanelBottom.Width + 40;
            // When the right panel is at least as tall it gets an extra 40-pixel cap. The left
            // panel's height is used without one.
            double height = stackPanelLeft.Height <= stackPanelRight.Height
                ? stackPanelRight.Height + 40
                : stackPanelLeft.Height;
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(stackPanelLeft);
            dummyCanvas.Children.Add(stackPanelBottom);
            if (thirdLEDCount > 0)
            {
                dummyCanvas.Children.Add(stackPanelRight);
            }
            dummyCanvas.UpdateLayout();
            rotatedAngle = 180;
            var startCanvasNew = Common.UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_270") as Canvas;
            return PassRectFromdummyCanvas(initialLeft, initialTop, dummyCanvas, startCanvasNew, width, height);
        }
    }
}
