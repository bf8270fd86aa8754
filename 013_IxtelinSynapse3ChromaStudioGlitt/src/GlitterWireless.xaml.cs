using Contract.ChromaBoxLib;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.PreviewEffectUtilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;


namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
	/// <summary>
	/// Interaction logic for GlitterWireless.xaml
	/// </summary>
	public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, IRotateDevice, IAntiClockRotateDevice
	{
		#region RotateLogic
		/// <summary>
		/// Rebuilds the preview turned clockwise from the 0 degree layout to 90 degrees. As in
		/// ShowRotatedRect_180, the old first-LED canvas is measured before the strips are replaced,
		/// and the control is then moved so the strip's start stays where it was on screen.
		/// </summary>
		private void ShowRotatedRect_90(bool setMargin = true)
		{
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			// The same order as at 180 degrees, so tags and grid indexes run along the strip.
			WrapPanel leftStrip = AddLeftStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			// As GetRect_90 measures it: the bottom strip plus the first strip's column across, the
			// taller of the two side strips down.
			backgroundPath.Width = bottomStrip.Width + LED_WIDTH;
			backgroundPath.Height = leftStrip.Height > rightStrip.Height ? leftStrip.Height : rightStrip.Height;
			ResetTopMarginIfStrip3HasMoreLED(ledStrip, leftStrip, bottomStrip, rightStrip);
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height = Product_Glitter.Height;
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas);
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// The clockwise turn from 0 degrees keeps the first-LED canvas one LED width to the
				// left of where it was, the same correction GetRect_90 applies.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset) - LED_WIDTH);
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset));
			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}
		/// <summary>
		/// Same as ShowRotatedRect_90, but it starts from the 180 degree layout, so the old origin is
		/// read from LED_STRIP_FIRST_180 and the offsets undo the clockwise turn from 90 to 180.
		/// </summary>
		private void ShowRotatedRectAntiClock_90(bool setMargin = true)
		{
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			WrapPanel leftStrip = AddLeftStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip_90(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			backgroundPath.Width = bottomStrip.Width + LED_WIDTH;
			backgroundPath.Height = leftStrip.Height > rightStrip.Height ? leftStrip.Height : rightStrip.Height;
			ResetTopMarginIfStrip3HasMoreLED(ledStrip, leftStrip, bottomStrip, rightStrip);
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height = Product_Glitter.Height;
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas);
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// The clockwise turn to 180 moves the first-LED canvas one LED width up and left, so
				// turning back moves it one down and right.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset) + LED_WIDTH);
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset) + LED_WIDTH);
			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}
		/// <summary>
		/// 90 degree layout of the first segment: a column on the right, the first-LED canvas on top,
		/// then the LEDs going down to the bend into the bottom strip. Its left margin is the bottom
		/// strip's width, which has a bend on its left end when a third segment follows. Column
		/// indexes count up to the larger of the first and third counts, so the LED beside the bend
		/// has the same column as at 180 degrees. For example, first=5 and third=7 give y = 3 to 7.
		/// </summary>
		private WrapPanel AddLeftStrip_90(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			LEDCount = firstLEDCount;
			int leftMargin = secondLEDCount * LED_WIDTH;
			if (thirdLEDCount != 0)
			{
				leftMargin = leftMargin + LED_WIDTH;
			}
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsLeft_90",
				Orientation = Orientation.Vertical,
				Margin = new Thickness(leftMargin, 0, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			// Room for the first-LED canvas and the LEDs. Another LED width is added once the bend
			// is appended.
			wrapPanel.Width = LED_WIDTH;
			wrapPanel.Height = (firstLEDCount * LED_WIDTH) + LED_WIDTH * 2;
			Canvas firstRectangle = (Canvas)TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
			firstRectangle.Name = "LED_STRIP_FIRST_" + rotatedAngle.ToString();
			TextBlock txtBlkStripNo = (UtilityFunctions.FindChild(firstRectangle, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock);
			if (txtBlkStripNo != null)
				txtBlkStripNo.Text = GetValue(LED.StripNumber)?.ToString();
			Button btnChromaRotate = (Button)TryFindResource("btnChromaRotate");
			// The shared button can have only one parent, so it leaves its previous canvas first.
			if (btnChromaRotate.Parent != null)
			{
				((btnChromaRotate.Parent as Canvas).Children).Remove(btnChromaRotate);
			}
			btnChromaRotate.Name = "btnChromaRotate";
			btnChromaRotate.SetValue(Panel.ZIndexProperty, 10);
			btnChromaRotate.SetValue(Canvas.LeftProperty, 19d);
			btnChromaRotate.SetValue(Canvas.TopProperty, 10d);
			firstRectangle.Children.Add(btnChromaRotate);
			wrapPanel.Children.Add(firstRectangle);
			int x = 0;
			int y = (firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount) - firstLEDCount + 1;
			for (int i = 0; i < firstLEDCount; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, y, rectangle, tagCounter);
				y++;
				wrapPanel.Children.Add(rectangle);
			}
			Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_180");
			wrapPanel.Children.Add(bendRectangle);
			wrapPanel.Height = wrapPanel.Height + LED_WIDTH;
			// Hands the highest column and row 0 to the bottom strip.
			lastColIndex = firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount;
			lastRowIndex = x;
			return wrapPanel;
		}
		/// <summary>
		/// 90 degree layout of the second segment: a row along the bottom, level with the first
		/// strip's bend, running leftwards from it. Rows count up from the bend, one column past the
		/// first strip, so the row furthest left is lastRowIndex + secondLEDCount. With exactly two
		/// segments the left end is the end-cap shape; otherwise it is the bend into the third strip.
		/// </summary>
		private WrapPanel AddBottomStrip_90(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			LEDCount = secondLEDCount;
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsBottom_90",
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(0, (firstLEDCount + 2) * LED_WIDTH, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			wrapPanel.Width = LEDCount * LED_WIDTH;
			wrapPanel.Height = LED_WIDTH;
			int x = lastRowIndex + secondLEDCount;
			int z = lastColIndex + 1;
			bool isSingleRectangle = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 2;
			lastRowIndex = x;
			lastColIndex = z;
			int ledToDraw = secondLEDCount;
			if (!isSingleRectangle)
			{
				Canvas bendCapRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_270");
				wrapPanel.Width += 40;
				wrapPanel.Children.Add(bendCapRectangle);
			}
			else
			{
				Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_180");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
				wrapPanel.Children.Add(lastRectangle);
				ledToDraw--;
				x--;
			}
			for (int i = 0; i < ledToDraw; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_180");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
				wrapPanel.Children.Add(rectangle);
				x--;
			}

			return wrapPanel;
		}
		/// <summary>
		/// At 90 degrees the first and third strips both stand on the bottom strip, so the longer of
		/// the two decides how far down the bottom strip lies. The builders measure from the first
		/// strip; when the third strip has more LEDs it would start above the top edge, so the first
		/// and bottom strips are moved down and the third strip starts at the top. The first strip's
		/// bend and the room AddRightStrip_90 keeps past the third strip's LEDs lie in the bottom
		/// row, so both panels end at its lower edge.
		/// </summary>
		private void ResetTopMarginIfStrip3HasMoreLED(Port ledStrip, WrapPanel leftStrip, WrapPanel bottomStrip, WrapPanel rightStrip)
		{
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 2 && thirdLEDCount > firstLEDCount)
			{
				double bottomStripTop = Math.Max(leftStrip.Height, rightStrip.Height) - LED_WIDTH;
				leftStrip.Margin = new Thickness(leftStrip.Margin.Left, bottomStripTop + LED_WIDTH - leftStrip.Height, 0, 0);
				bottomStrip.Margin = new Thickness(bottomStrip.Margin.Left, bottomStripTop, 0, 0);
				rightStrip.Margin = new Thickness(rightStrip.Margin.Left, bottomStripTop + LED_WIDTH - rightStrip.Height, 0, 0);
			}
		}
		/// <summary>
		/// 90 degree layout of the third segment. Its top margin offsets it by the length
		/// difference between the first and third strips. For example, first=6 and third=4 give 2
		/// LED widths plus 80, less one LED width when a fourth segment exists.
		/// </summary>
		private WrapPanel AddRightStrip_90(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 2)
			{
				LEDCount = thirdLEDCount;
				int topMargin = (firstLEDCount - thirdLEDCount) * LED_WIDTH + 80;
				if (fourthLEDCount != 0)
				{
					topMargin = topMargin - LED_WIDTH;
				}
				// When the third strip is longer, the fourth-segment reduction above is cancelled.
				if (fourthLEDCount != 0 && firstLEDCount < thirdLEDCount)
				{
					topMargin = topMargin + LED_WIDTH;
				}
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsRight_90",
					Orientation = Orientation.Vertical,
					Margin = new Thickness(0, topMargin, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Right;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;

				wrapPanel.Width = LED_WIDTH;
				// When it is longer than the first, the panel holds the bottom strip's row past its
				// LEDs too, as the 270 degree height adds one LED_WIDTH for it.
				wrapPanel.Height = LEDCount * LED_WIDTH + (thirdLEDCount > firstLEDCount ? LED_WIDTH : 0);
				int x = lastRowIndex + 1;
				int y = lastColIndex - LEDCount;
				int ledToDraw = LEDCount;
				lastRowIndex = x;
				lastColIndex = y;
				// With exactly three segments the first LED drawn here is the end cap. Otherwise a
				// bend cap is added with no LED and the panel grows by 40.
				if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count !=3)
				{
					Canvas bendCapRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_0");
					wrapPanel.Children.Add(bendCapRectangle);
					wrapPanel.Height += 40;
				}
				else
				{
					Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_270");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, y, lastRectangle, tagCounter);
					wrapPanel.Children.Add(lastRectangle);
					ledToDraw--;
					y++;
				}
				for (int i = 0; i < ledToDraw; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_270");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, y, rectangle, tagCounter);
					y++;
					wrapPanel.Children.Add(rectangle);
				}
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;

		}
		/// <summary>
		/// 90 degree layout of the fourth segment. It is indented by the first-minus-third length
		/// difference plus one LED, and only when the first strip is not shorter.
		/// </summary>
		private WrapPanel AddTopStrip_90(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex )
		{
			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 3)
			{
				LEDCount = fourthLEDCount;
				int leftMargin = 0;
				if (firstLEDCount >= thirdLEDCount)
					leftMargin = (firstLEDCount-thirdLEDCount)*LED_WIDTH + LED_WIDTH;
				else
					leftMargin = 0;
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsTop_90",
					Orientation = Orientation.Horizontal,
					Margin = new Thickness(40, leftMargin, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;
				wrapPanel.Width = LEDCount * LED_WIDTH;
				wrapPanel.Height = LED_WIDTH;
				int x = lastRowIndex - 1;
				int y = lastColIndex - 1;
				// All but the last LED are normal shapes. The last uses the end-cap shape and
				// still takes a tag.
				for (int i = 0; i < LEDCount - 1; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_0");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, y, rectangle, tagCounter);
					wrapPanel.Children.Add(rectangle);
					x--;
				}
				Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_0");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, y, bendRectangle, tagCounter);
				x--;
				wrapPanel.Children.Add(bendRectangle);
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;
		}

		/// <summary>
		/// Rebuilds the preview turned clockwise from the 90 degree layout to 180 degrees. The
		/// position of the old first-LED canvas is read before the strips are replaced, so the
		/// control can then be moved to keep the strip's starting corner where it was on screen.
		/// </summary>
		private void ShowRotatedRect_180(bool setMargin = true)
		{
			// Taken relative to Product_Glitter and then offset by the control's own Canvas
			// position, so the old and new origins compare in the parent canvas's coordinates.
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			// The order matters. Each builder reads the lastRowIndex and lastColIndex left by the
			// previous one and keeps counting tagCounter, so tag numbers run along the strip from
			// left to bottom to right to top.
			WrapPanel leftStrip = AddLeftStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			// The width is the wider of the left strip and the right strip plus one LED. The
			// height is the bottom strip plus one LED.
			backgroundPath.Width = leftStrip.Width;
			if (leftStrip.Width<=rightStrip.Width)
			{
				backgroundPath.Width = rightStrip.Width + LED_WIDTH;
			}
			backgroundPath.Height = bottomStrip.Height + LED_WIDTH;
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height = Product_Glitter.Height;
			AssigningProperties(leftStrip);
			AssigningProperties(bottomStrip);
			AssigningProperties(rightStrip);
			AssigningProperties(topStrip);
			// Old strips are removed only after the new panels are built and sized. Panels for
			// segments with a zero count are built but never added.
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as Canvas);
				// Layout must run before TransformToAncestor, or the new first-LED canvas would
				// report its position before it has been arranged.
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// Shifts the control by the distance the first-LED canvas moved. For example, an
				// old origin at 300 and a new one at 260 move Left by +40, then by the fixed
				// LED_WIDTH adjustment.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset) - LED_WIDTH);
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset) - LED_WIDTH);

			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}
		/// <summary>
		/// Same as ShowRotatedRect_180, but it starts from the 270 degree layout, so the old origin
		/// is read from LED_STRIP_FIRST_270 and the final offsets differ.
		/// </summary>
		private void ShowRotatedRectAntiClock_180(bool setMargin = true)
		{
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			WrapPanel leftStrip = AddLeftStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip_180(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			backgroundPath.Width = leftStrip.Width;
			if (leftStrip.Width <= rightStrip.Width)
			{
				backgroundPath.Width = rightStrip.Width + LED_WIDTH;
			}
			backgroundPath.Height = bottomStrip.Height + LED_WIDTH;
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height =Product_Glitter.Height;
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_180") as Canvas);
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// The anticlockwise turn uses different corner offsets: two LED widths to the left
				// and one down, where the clockwise turn uses one up and one left.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset) - LED_WIDTH * 2);
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset) + LED_WIDTH);

			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}

		/// <summary>
		/// Builds the first segment as a horizontal row. Its column indexes count down from the
		/// larger of the first and third counts so the columns of the two strips line up. For
		/// example, first=5 and third=7 give y = 7, 6, 5, 4, 3.
		/// </summary>
		private WrapPanel AddLeftStrip_180(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			LEDCount = firstLEDCount;
			// Pushes the row below the vertical bottom strip, plus one LED when a third segment
			// follows.
			int topMargin = secondLEDCount * LED_WIDTH;
			if (thirdLEDCount != 0)
			{
				topMargin = topMargin + LED_WIDTH;
			}
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsLeft",
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(0, topMargin, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			// Room for the LEDs, the bend cap and the first-LED canvas. Another LED width is added
			// once that canvas is appended.
			wrapPanel.Width = (firstLEDCount * LED_WIDTH) + LED_WIDTH * 2;
			wrapPanel.Height = LED_WIDTH;
			Canvas firstRectangle = (Canvas)TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
			firstRectangle.Name = "LED_STRIP_FIRST_" + rotatedAngle.ToString();
			TextBlock txtBlkStripNo = (UtilityFunctions.FindChild(firstRectangle, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock);
			if (txtBlkStripNo != null)
				txtBlkStripNo.Text = GetValue(LED.StripNumber)?.ToString();
			Button btnChromaRotate = (Button)TryFindResource("btnChromaRotate");
			// The button comes from a shared resource and a WPF element can have only one parent,
			// so it is detached from its previous canvas before being re-added.
			if (btnChromaRotate.Parent != null)
			{
				((btnChromaRotate.Parent as Canvas).Children).Remove(btnChromaRotate);
			}
			btnChromaRotate.Name = "btnChromaRotate";
			btnChromaRotate.SetValue(Panel.ZIndexProperty, 10);
			btnChromaRotate.SetValue(Canvas.LeftProperty, 70d);
			btnChromaRotate.SetValue(Canvas.TopProperty, 19d);
			firstRectangle.Children.Add(btnChromaRotate);
			Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_270");
			wrapPanel.Children.Add(bendRectangle);
			int x = 0;
			int y = firstLEDCount;
			if (firstLEDCount < thirdLEDCount)
				y = thirdLEDCount;
			for (int i = 0; i < firstLEDCount; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, y, rectangle, tagCounter);
				y--;
				wrapPanel.Children.Add(rectangle);
			}
			wrapPanel.Children.Add(firstRectangle);
			wrapPanel.Width = wrapPanel.Width + LED_WIDTH;
			// Hands the starting column and row 0 to the bottom strip.
			lastColIndex = firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount;
			lastRowIndex = x;
			return wrapPanel;

		}
		/// <summary>
		/// Builds the second segment as a vertical column one column past the left strip. Row
		/// indexes count down from lastRowIndex + secondLEDCount. For example, lastRowIndex 0 and
		/// four LEDs give rows 4, 3, 2, 1.
		/// </summary>
		private WrapPanel AddBottomStrip_180(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex )
		{
			LEDCount = secondLEDCount;
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsBottom",
				Orientation = Orientation.Vertical,
				Margin = new Thickness(0, 0, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			wrapPanel.Width = LED_WIDTH;
			wrapPanel.Height = LEDCount * LED_WIDTH;
			int x = lastRowIndex;
			int z = lastColIndex + 1;
			// With exactly two segments this is the end of the strip. Its first LED is drawn as
			// the end-cap shape and still takes an index and tag. Otherwise a bend cap with no LED
			// is drawn and the panel grows by 40.
			bool isSingleRectangle = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 2;
			x = x + secondLEDCount;
			lastRowIndex = x;
			lastColIndex = z;
			int ledToDraw = secondLEDCount;
			if (!isSingleRectangle)
			{
				Canvas bendCapRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_0");
				wrapPanel.Height += 40;
				wrapPanel.Children.Add(bendCapRectangle);
			}
			else
			{
				Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_270");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
				wrapPanel.Children.Add(lastRectangle);
				ledToDraw--;
				x--;
			}
			for (int i = 0; i < ledToDraw; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_270");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
				wrapPanel.Children.Add(rectangle);
				x--;
			}
			
			return wrapPanel;
		}
		/// <summary>
		/// Builds the third segment only when there are more than two segments. Otherwise it
		/// returns an empty 0x0 panel so the caller's size calculations still work.
		/// </summary>
		private WrapPanel AddRightStrip_180(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{

			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 2)
			{
				LEDCount = thirdLEDCount;
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsRight_180",
					Orientation = Orientation.Horizontal,
					Margin = new Thickness(LED_WIDTH, 0, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;
				wrapPanel.Width = LEDCount * LED_WIDTH;
				wrapPanel.Height = LED_WIDTH;
				// The next row down from the bottom strip, starting one column back and stepping
				// left per LED.
				int x = lastRowIndex + 1;
				int z = lastColIndex - 1;
				int ledToDraw = LEDCount;
				bool isLastRectangle = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 3;
				// With exactly three segments the last LED is drawn as the end-cap shape, so one
				// fewer normal LED is drawn.
				ledToDraw = isLastRectangle ? LEDCount - 1 : LEDCount;

				for (int i = 0; i < ledToDraw; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_0");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
					z--;
					wrapPanel.Children.Add(rectangle);
				}
				if (!isLastRectangle)
				{
					Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_90");
					wrapPanel.Children.Add(bendRectangle);
					wrapPanel.Width += 40;
				}
				else
				{
					Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_0");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
					wrapPanel.Children.Add(lastRectangle);
					z--;
				}
				lastRowIndex = x;
				// z has already stepped past the last LED, so adding one stores the last column
				// actually used.
				lastColIndex = z + 1;
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;
		}
		/// <summary>
		/// Builds the fourth segment as a vertical column placed past the third strip, with rows
		/// counting down from one above the right strip. Its final LED always uses the end-cap
		/// shape.
		/// </summary>
		private WrapPanel AddTopStrip_180(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 3)
			{
				LEDCount = fourthLEDCount;
				int leftMargin = 0;
				leftMargin = thirdLEDCount * LED_WIDTH + LED_WIDTH;
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsTop_180",
					Orientation = Orientation.Vertical,
					Margin = new Thickness(leftMargin, LED_WIDTH, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;
				wrapPanel.Width = LED_WIDTH;
				wrapPanel.Height = LEDCount * LED_WIDTH;
				int x = lastRowIndex - 1;
				int z = lastColIndex - 1;
				for (int i = 0; i < LEDCount - 1; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_90");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
					wrapPanel.Children.Add(rectangle);
					x--;
				}
				Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_90");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, bendRectangle, tagCounter);
				x--;
				wrapPanel.Children.Add(bendRectangle);
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;
		}

		/// <summary>
		/// Rebuilds the preview turned clockwise from the 270 degree layout to 0 degrees. The old
		/// first-LED canvas is measured before the strips are replaced, and the control is then
		/// moved so the strip's start stays where it was on screen. InitializeRectangleDevice draws
		/// the first layout with setMargin false, as there is no earlier layout to measure.
		/// </summary>
		private void ShowRotatedRect_0(bool setMargin = true)
		{
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_270") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			// The order matters, as at the other angles: each builder reads the indexes the one
			// before it left and keeps counting tags.
			WrapPanel leftStrip = AddLeftStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			// As GetRect_0 measures it: the wider of the top and bottom rows across, the second
			// strip plus the first strip's row down.
			backgroundPath.Width = leftStrip.Width > rightStrip.Width ? leftStrip.Width : rightStrip.Width;
			ResetLeftMarginIfStrip3HasMoreLED(ledStrip, leftStrip, bottomStrip, rightStrip);
			backgroundPath.Height = bottomStrip.Height + LED_WIDTH;
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height = Product_Glitter.Height;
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as Canvas);
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// The clockwise turn from 270 puts the first-LED canvas just below where the old one
				// stood, two LED widths down, the same correction GetRect_0 applies.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset));
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset) + LED_WIDTH * 2);
			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}
		/// <summary>
		/// Same as ShowRotatedRect_0, but it starts from the 90 degree layout, so the old origin is
		/// read from LED_STRIP_FIRST_90 and the offsets undo the clockwise turn from 0 to 90.
		/// </summary>
		private void ShowRotatedRectAntiClock_0(bool setMargin = true)
		{
			Point? backgroundImg = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_90") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
			double? oldLeftMargin = backgroundImg?.X + Canvas.GetLeft(this);
			double? oldTopMargin = backgroundImg?.Y + Canvas.GetTop(this);
			int tagCounter = 0;
			int lastRowIndex = 0;
			int lastColIndex = 0;
			WrapPanel leftStrip = AddLeftStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel bottomStrip = AddBottomStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel rightStrip = AddRightStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);
			WrapPanel topStrip = AddTopStrip(ref tagCounter, ref lastRowIndex, ref lastColIndex);

			backgroundPath.Width = leftStrip.Width > rightStrip.Width ? leftStrip.Width : rightStrip.Width;
			ResetLeftMarginIfStrip3HasMoreLED(ledStrip, leftStrip, bottomStrip, rightStrip);
			backgroundPath.Height = bottomStrip.Height + LED_WIDTH;
			Product_Glitter.Width = backgroundPath.Width;
			Width = Product_Glitter.Width;
			Product_Glitter.Height = backgroundPath.Height;
			Height = Product_Glitter.Height;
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
				Canvas canvasOrigin = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as Canvas);
				Product_Glitter.UpdateLayout();
				Point newPoint = (Point)((canvasOrigin).TransformToAncestor(Product_Glitter)).Transform(new Point(0, 0));
				double oldCurrentCanvasLeftOffset = Canvas.GetLeft(this) + newPoint.X;
				double oldCurrentCanvasTopOffset = Canvas.GetTop(this) + newPoint.Y;
				// The clockwise turn to 90 moves the first-LED canvas one LED width left, so turning
				// back moves it one to the right.
				SetValue(Canvas.LeftProperty, Canvas.GetLeft(this) + (oldLeftMargin - oldCurrentCanvasLeftOffset) + LED_WIDTH);
				SetValue(Canvas.TopProperty, Canvas.GetTop(this) + (oldTopMargin - oldCurrentCanvasTopOffset));
			}

			//To get the top left origin ELement details for child controls to get ref 
			allDeviceLED_LEDProperty = UtilityFunctions.FindVisualChildren<Path>(Product_Glitter).Where(c => Convert.ToBoolean(c.GetValue(CustomProperties.LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}

		/// <summary>
		/// Builds the first segment as a row along the top: the first-LED canvas on the left, then
		/// the LEDs, then the bend into the second segment. Column indexes count up to the larger of
		/// the first and third counts, so the LED beside the bend has the same column at every
		/// angle. For example, first=5 and third=7 give y = 3, 4, 5, 6, 7.
		/// </summary>
		private WrapPanel AddLeftStrip(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			LEDCount = firstLEDCount;
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsLeft_0",
				Orientation = Orientation.Horizontal,
				Margin = new Thickness(0, 0, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			// Room for the first-LED canvas and the LEDs. Another LED width is added once the bend
			// is appended.
			wrapPanel.Width = (firstLEDCount * LED_WIDTH) + LED_WIDTH * 2;
			wrapPanel.Height = LED_WIDTH;
			Canvas firstRectangle = (Canvas)TryFindResource("LED_STRIP_FIRST_" + rotatedAngle.ToString());
			firstRectangle.Name = "LED_STRIP_FIRST_" + rotatedAngle.ToString();
			TextBlock txtBlkStripNo = (UtilityFunctions.FindChild(firstRectangle, "STRIP_NUMBER_" + rotatedAngle.ToString()) as TextBlock);
			if (txtBlkStripNo != null)
				txtBlkStripNo.Text = GetValue(LED.StripNumber)?.ToString();
			Button btnChromaRotate = (Button)TryFindResource("btnChromaRotate");
			// The shared button can have only one parent, so it leaves its previous canvas first.
			if (btnChromaRotate.Parent != null)
			{
				((btnChromaRotate.Parent as Canvas).Children).Remove(btnChromaRotate);
			}
			btnChromaRotate.Name = "btnChromaRotate";
			btnChromaRotate.SetValue(Panel.ZIndexProperty, 10);
			btnChromaRotate.SetValue(Canvas.LeftProperty, 10d);
			btnChromaRotate.SetValue(Canvas.TopProperty, 19d);
			firstRectangle.Children.Add(btnChromaRotate);
			wrapPanel.Children.Add(firstRectangle);
			int x = 0;
			int y = (firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount) - firstLEDCount + 1;
			for (int i = 0; i < firstLEDCount; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_" + rotatedAngle.ToString());
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, y, rectangle, tagCounter);
				y++;
				wrapPanel.Children.Add(rectangle);
			}
			Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_90");
			wrapPanel.Children.Add(bendRectangle);
			wrapPanel.Width = wrapPanel.Width + LED_WIDTH;
			// Hands the highest column and row 0 to the bottom strip.
			lastColIndex = firstLEDCount < thirdLEDCount ? thirdLEDCount : firstLEDCount;
			lastRowIndex = x;
			return wrapPanel;
		}
		/// <summary>
		/// Builds the second segment as a column on the right, under the first strip's bend, one
		/// column past the first strip. Rows count down the column from lastRowIndex + 1. With
		/// exactly two segments the bottom LED is the end-cap shape; otherwise a bend into the third
		/// strip closes the column and the panel grows by 40.
		/// </summary>
		private WrapPanel AddBottomStrip(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			LEDCount = secondLEDCount;
			WrapPanel wrapPanel = new WrapPanel
			{
				Name = "mainWrapperForStripsBottom_0",
				Orientation = Orientation.Vertical,
				Margin = new Thickness((firstLEDCount + 2) * LED_WIDTH, LED_WIDTH, 0, 0)
			};
			wrapPanel.SetValue(Panel.ZIndexProperty, 0);
			wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
			wrapPanel.VerticalAlignment = VerticalAlignment.Top;
			wrapPanel.Width = LED_WIDTH;
			wrapPanel.Height = LEDCount * LED_WIDTH;
			int x = lastRowIndex + 1;
			int z = lastColIndex + 1;
			bool isSingleRectangle = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 2;
			int ledToDraw = isSingleRectangle ? secondLEDCount - 1 : secondLEDCount;
			for (int i = 0; i < ledToDraw; i++)
			{
				Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_90");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
				wrapPanel.Children.Add(rectangle);
				x++;
			}
			if (!isSingleRectangle)
			{
				Canvas bendCapRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_180");
				wrapPanel.Height += 40;
				wrapPanel.Children.Add(bendCapRectangle);
			}
			else
			{
				Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_90");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
				wrapPanel.Children.Add(lastRectangle);
				x++;
			}
			// x has stepped past the last LED, so one is taken off to hand on the last row used.
			lastRowIndex = x - 1;
			lastColIndex = z;
			return wrapPanel;
		}
		/// <summary>
		/// Builds the third segment, when there is one, as a row along the bottom that ends under the
		/// second strip's column and runs leftwards from it. Its left end is the bend into the fourth
		/// segment, or the end-cap shape with exactly three segments. When the third strip is longer
		/// than the first its left margin is negative until ResetLeftMarginIfStrip3HasMoreLED moves
		/// the strips. Otherwise it returns an empty 0x0 panel.
		/// </summary>
		private WrapPanel AddRightStrip(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 2)
			{
				LEDCount = thirdLEDCount;
				bool isLastRectangle = ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 3;
				// The row ends where the first strip's LEDs end. A bend takes one more LED width on
				// the left.
				int leftMargin = (firstLEDCount - thirdLEDCount) * LED_WIDTH + LED_WIDTH * 2;
				if (!isLastRectangle)
				{
					leftMargin = leftMargin - LED_WIDTH;
				}
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsRight_0",
					Orientation = Orientation.Horizontal,
					Margin = new Thickness(leftMargin, (secondLEDCount + 1) * LED_WIDTH, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;
				// When it is longer than the first, the panel holds the second strip's column past its
				// LEDs too, as the 180 degree width adds one LED_WIDTH for it.
				wrapPanel.Width = LEDCount * LED_WIDTH + (thirdLEDCount > firstLEDCount ? LED_WIDTH : 0);
				wrapPanel.Height = LED_WIDTH;
				// The next row down from the second strip. The leftmost LED has the lowest column,
				// so columns count up to one less than the second strip's.
				int x = lastRowIndex + 1;
				int z = lastColIndex - LEDCount;
				lastRowIndex = x;
				lastColIndex = z;
				int ledToDraw = LEDCount;
				if (!isLastRectangle)
				{
					Canvas bendRectangle = (Canvas)TryFindResource("LED_STRIP_BEND_270");
					wrapPanel.Children.Add(bendRectangle);
					wrapPanel.Width += 40;
				}
				else
				{
					Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_180");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
					wrapPanel.Children.Add(lastRectangle);
					ledToDraw--;
					z++;
				}
				for (int i = 0; i < ledToDraw; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_180");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
					z++;
					wrapPanel.Children.Add(rectangle);
				}
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;
		}
		/// <summary>
		/// Builds the fourth segment, when there is one, as a column on the left standing on the third
		/// strip's bend. Its top LED is the end-cap shape, and rows count up to the row above the
		/// third strip. It is indented like the bend: by the first-minus-third length difference plus
		/// one LED, and only when the first strip is not shorter.
		/// </summary>
		private WrapPanel AddTopStrip(ref int tagCounter, ref int lastRowIndex, ref int lastColIndex)
		{
			WrapPanel wrapPanel;
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 3)
			{
				LEDCount = fourthLEDCount;
				int leftMargin = 0;
				if (firstLEDCount >= thirdLEDCount)
					leftMargin = (firstLEDCount - thirdLEDCount) * LED_WIDTH + LED_WIDTH;
				else
					leftMargin = 0;
				int topMargin = (secondLEDCount - fourthLEDCount + 1) * LED_WIDTH;
				wrapPanel = new WrapPanel
				{
					Name = "mainWrapperForStripsTop_0",
					Orientation = Orientation.Vertical,
					Margin = new Thickness(leftMargin, topMargin, 0, 0)
				};
				wrapPanel.SetValue(Panel.ZIndexProperty, 0);
				wrapPanel.HorizontalAlignment = HorizontalAlignment.Left;
				wrapPanel.VerticalAlignment = VerticalAlignment.Top;
				wrapPanel.Width = LED_WIDTH;
				wrapPanel.Height = LEDCount * LED_WIDTH;
				int x = lastRowIndex - LEDCount;
				int z = lastColIndex - 1;
				Canvas lastRectangle = (Canvas)TryFindResource("LED_STRIP_LAST_270");
				tagCounter++;
				AssignDependecyPropertiesForRectangleValues(x, z, lastRectangle, tagCounter);
				x++;
				wrapPanel.Children.Add(lastRectangle);
				for (int i = 0; i < LEDCount - 1; i++)
				{
					Canvas rectangle = (Canvas)TryFindResource("NORMAL_STRIP_270");
					tagCounter++;
					AssignDependecyPropertiesForRectangleValues(x, z, rectangle, tagCounter);
					wrapPanel.Children.Add(rectangle);
					x++;
				}
			}
			else
			{
				wrapPanel = new WrapPanel
				{
					Width = 0,
					Height = 0
				};
			}
			return wrapPanel;
		}
		/// <summary>
		/// At 0 degrees the first and third strips both end at the second strip's column, so the
		/// longer of the two decides where that column stands. The builders measure from the first
		/// strip; when the third strip has more LEDs it would start left of the edge, so the first
		/// and second strips are moved right and the third strip starts at the left edge. The first
		/// strip's bend and the room AddRightStrip keeps past the third strip's LEDs lie in the
		/// second strip's column, so both panels end at its right edge.
		/// </summary>
		private void ResetLeftMarginIfStrip3HasMoreLED(Port ledStrip, WrapPanel leftStrip, WrapPanel bottomStrip, WrapPanel rightStrip)
		{
			if (ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 2 && thirdLEDCount > firstLEDCount)
			{
				double bottomStripLeft = Math.Max(leftStrip.Width, rightStrip.Width) - LED_WIDTH;
				leftStrip.Margin = new Thickness(bottomStripLeft + LED_WIDTH - leftStrip.Width, leftStrip.Margin.Top, 0, 0);
				bottomStrip.Margin = new Thickness(bottomStripLeft, bottomStrip.Margin.Top, 0, 0);
				rightStrip.Margin = new Thickness(bottomStripLeft + LED_WIDTH - rightStrip.Width, rightStrip.Margin.Top, 0, 0);
			}
		}
		/// <summary>
		/// Takes the strip panels of the current layout off the canvas, leaving the background.
		/// </summary>
		private void RemoveExistingStrips()
		{
			foreach (WrapPanel chwp in Product_Glitter.Children.OfType<WrapPanel>().ToList())
			{
				Product_Glitter.Children.Remove(chwp);
			}
		}
		#endregion
	}
}
