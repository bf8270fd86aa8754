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
	public partial class GlitterWireless : UserControl, ControlInterface, IRotateDevice, IAntiClockRotateDevice
	{
		#region RotateLogic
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
				wrapPanel.Height = LEDCount * LED_WIDTH;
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
			if (leftStrip.Width<rightStrip.Width)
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
			if (leftStrip.Width < rightStrip.Width)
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
		#endregion
	}
}
