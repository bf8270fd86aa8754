/*
 * Draws one lighting port of the device as a straight strip, a fan ring or a multi-segment
 * rectangle, and answers selection, effect and preset requests against what it drew.
 * IntializeDevice reads the port's layout and LED settings and builds WPF paths inside
 * Product_Glitter. It tags each path with the LED attached properties Row, Column and TagNumber,
 * and marks the selectable ones with IsLEDProperty. Every other method finds LEDs again by walking
 * Product_Glitter's visual tree and filtering on those tags, skipping paths tagged -1, so the tags
 * are the state they share. GetAllLEDs reports a placeholder grid until IntializeDevice has run.
 */
#region Using Directives

using Contract.Common;

using Ixtelin.Synapse3.ButtonPresets;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CS.Common;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.PresetGroups;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using Device = Contract.Common.Device;

#endregion Using Directives

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
	/// <summary>
	/// Interaction logic for GlitterWireless.xaml
	/// </summary>
	public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, IRotateDevice, IAntiClockRotateDevice
	{
		#region Methods

		/// <summary>
		/// The port arrives as a generic argument and is cast through object, so T must be a
		/// ChromaBoxLib Port or the cast throws InvalidCastException. Only three port shapes draw
		/// anything: a strip with exactly one LED setting and a positive count, a fan with one
		/// setting and a positive count, and a strip with several settings. Any other port leaves
		/// Product_Glitter with its previous panels removed and nothing new drawn.
		/// </summary>
		public void IntializeDevice<T>(int counter, T strip)
		{
			ledStrip = (Contract.ChromaBoxLib.Port)(object)strip;

			// The region id comes from the port id and is also published on the control, so
			// AssignEffectToLED later acts only on effects for this port.
			this.objDevice.RegionId = this.ledStrip.PortID;
			this.SetValue(LED.ChromaRegionId, this.objDevice.RegionId);

			// The exact-type check leaves WrapPanel subclasses alone. Plain WrapPanels from an
			// earlier strip or fan layout are removed so that re-initialising does not stack
			// layouts.
			foreach (WrapPanel chwp in Product_Glitter.FindVisualChildren<WrapPanel>().Where(p => p.GetType() == typeof(WrapPanel)))
			{
				Product_Glitter.Children.Remove(chwp);
			}

			if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 1 && ledStrip.PortSettings["LEDStrip"].LedSettings[0].LedCount > 0)
			{
				int k = 0;
				LEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings[0].LedCount;
				this.SetValue(LED.ChromaRegionId, this.objDevice.RegionId);
				this.SetValue(LED.LEDCount, this.LEDCount);
				WrapPanel chwpLep = new WrapPanel()
				{
					Name = "mainWrapperForStrips",
					Orientation = Orientation.Horizontal
				};
				chwpLep.SetValue(Panel.ZIndexProperty, 0);
				chwpLep.HorizontalAlignment = HorizontalAlignment.Left;
				chwpLep.VerticalAlignment = VerticalAlignment.Top;
				// The panel is two LED widths wider than the LEDs alone, so 10 LEDs give 12 LED
				// widths. The background, the product canvas and the control are later made 40
				// wider than that.
				chwpLep.Width = (LEDCount + 2) * LED_WIDTH;
				// The first, normal and last canvases are looked up by the current rotation angle,
				// so a strip drawn after a rotation uses that angle's artwork.
				Canvas chcsF = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + this.rotatedAngle.ToString());
				chcsF.Name = "LED_STRIP_FIRST_" + this.rotatedAngle.ToString();
				TextBlock stripNo = UtilityFunctions.FindChild(chcsF, "STRIP_NUMBER_" + this.rotatedAngle.ToString()) as TextBlock;
				if (stripNo != null)
				{
					// The number shown to the user counts from 1, while counter counts from 0.
					stripNo.Text = (counter + 1).ToString();
				}
				Button chbtn = (Button)this.TryFindResource("btnChromaRotate");
				chbtn.Name = "btnChromaRotate";
				chbtn.SetValue(Panel.ZIndexProperty, 10);
				chbtn.SetValue(Canvas.LeftProperty, 10d);
				chbtn.SetValue(Canvas.TopProperty, 19d);

				// A WPF element can have only one parent, so the shared rotate button is taken off
				// the canvas it was last placed on before it is added here; adding it while still
				// attached would throw.
				if (chbtn.Parent != null)
				{
					(chbtn.Parent as Canvas).Children.Remove(chbtn);
				}

				chcsF.Children.Add(chbtn);

				this.SetValue(LED.StripNumber, counter + 1);
				chwpLep.Children.Add(chcsF);
				int j = 1;

				// j and k both advance once per LED, so LED i gets column i + 1 and tag i + 1.
				// With 3 LEDs the canvases get columns and tags 1, 2 and 3, and only the third
				// uses the end-cap artwork. GetAllLEDs reports the same row 0 columns.
				for (int i = 0; i < LEDCount; i++)
				{
					if (i == LEDCount - 1)
					{
						//LEDStrip Last right corner Design Added to Wrap Panel and used for end
						Canvas chcsL = (Canvas)this.TryFindResource("LED_STRIP_LAST_" + this.rotatedAngle.ToString());
						k++;
						AssignDependecyPropertiesValues(counter, j, chcsL, k);
						chwpLep.Children.Add(chcsL);
					}
					else
					{
						//Normal LEDStrip Design Added to Wrap Panel
						Canvas chcsN = (Canvas)this.TryFindResource("NORMAL_STRIP_" + this.rotatedAngle.ToString());
						k++;
						AssignDependecyPropertiesValues(counter, j, chcsN, k);
						chwpLep.Children.Add(chcsN);
					}

					j++;
				}

				//Adding Wrap Panel to Product_Glitter Canvas
				Product_Glitter.Children.Add(chwpLep);
				// The background, the product canvas and the control all follow the panel width,
				// so all three grow with the strip.
				backgroundPath.Width = chwpLep.Width + 40;
				Product_Glitter.Width = chwpLep.Width + 40;
				this.Width = chwpLep.Width + 40;

				//Add Group : All LED's Path
				allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>()
					.Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
			}
			else if (ledStrip.Layout == "Fan" && ledStrip.PortSettings["Fan"].LedSettings.Count == 1 && ledStrip.PortSettings["Fan"].LedSettings[0].LedCount > 0)
			{
				InitializeFanDevice(counter, ledStrip);
			}
			else if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
			{
				InitializeRectangleDevice(counter, ledStrip);
			}
		}

		/// <summary>
		/// Every path in the canvas except those tagged -1 gets row 0, the given column and the
		/// tag, so all tagged paths of one LED canvas share one coordinate. Paths tagged -1 keep -1
		/// and stay out of every later query.
		/// </summary>
		private void AssignDependecyPropertiesValues(int i, int j, Canvas normalLed, int tagCounter)
		{
			foreach (Path chPath in normalLed.FindVisualChildren<Path>().Where(c => Convert.ToInt32(c.GetValue(LED.TagNumber)) != -1))
			{
				chPath.SetValue(LED.Row, 0);
				chPath.SetValue(LED.Column, j);
				chPath.SetValue(LED.TagNumber, tagCounter);
			}
		}

		private void AssignDependecyPropertiesForRectangleValues(int row, int column, Canvas normalLed, int tagCounter)
		{
			// As AssignDependecyPropertiesValues, but the rectangle's segments lie on several rows,
			// so the row is given as well as the column.
			foreach (Path chPath in normalLed.FindVisualChildren<Path>().Where(c => Convert.ToInt32(c.GetValue(LED.TagNumber)) != -1))
			{
				chPath.SetValue(LED.Row, row);
				chPath.SetValue(LED.Column, column);
				chPath.SetValue(LED.TagNumber, tagCounter);
			}
		}

		private void InitializeRectangleDevice(int counter, Contract.ChromaBoxLib.Port ledStrip)
		{
			// Segments are matched by LedID as GetRect matches them; a missing segment counts 0 LEDs.
			firstLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 1).FirstOrDefault()?.LedCount ?? 0;
			secondLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 2).FirstOrDefault()?.LedCount ?? 0;
			thirdLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 3).FirstOrDefault()?.LedCount ?? 0;
			fourthLEDCount = ledStrip.PortSettings["LEDStrip"].LedSettings.Where(x => x.LedID == 4).FirstOrDefault()?.LedCount ?? 0;
			// The strip number is read by the first-strip builder, so it is set before drawing.
			this.SetValue(LED.StripNumber, counter + 1);

			// The first layout is drawn at 0 degrees where the host placed the control; there is no
			// earlier layout whose position should be kept.
			ShowRotatedRect_0(false);

			// The grid coordinates are the same at every angle, so they are collected once, in tag
			// order, for GetAllLEDs.
			glitterRectLEDS.Clear();
			foreach (Path objPath in allDeviceLED_LEDProperty.OrderBy(p => Convert.ToInt32(p.GetValue(LED.TagNumber))))
			{
				// Each LED path adds one row and column pair, so the list holds one entry per
				// selectable tagged path.
				glitterRectLEDS.Add(new Tuple<int, int>(Convert.ToInt32(objPath.GetValue(LED.Row)), Convert.ToInt32(objPath.GetValue(LED.Column))));
			}
			// The builders leave LEDCount at the last segment's count; the device's count is the
			// whole rectangle.
			LEDCount = glitterRectLEDS.Count;
			// Publishing the total after the list is built keeps LED.LEDCount equal to the number
			// of entries GetAllLEDs returns for a rectangle.
			this.SetValue(LED.LEDCount, this.LEDCount);
		}

		/// <summary>
		/// The count comes from the single fan setting, which IntializeDevice has already checked
		/// is positive. The strip number has to be set before the ring is drawn, because AddFanRing
		/// reads it for the label.
		/// </summary>
		private void InitializeFanDevice(int counter, Contract.ChromaBoxLib.Port ledStrip)
		{
			LEDCount = ledStrip.PortSettings["Fan"].LedSettings[0].LedCount;
			this.SetValue(LED.LEDCount, this.LEDCount);
			this.SetValue(LED.StripNumber, counter + 1);

			// The fan's LEDs are numbered as on a straight strip, row 0 and columns 1 to LEDCount,
			// clockwise round the ring from the top.
			List<Tuple<int, int>> fanLEDs = new List<Tuple<int, int>>();
			for (int i = 1; i <= LEDCount; i++)
			{
				fanLEDs.Add(new Tuple<int, int>(0, i));
			}
			// The lists are stored under the LED count. The ShowRotatedFan methods and GetAllLEDs
			// look them up again by the current LEDCount, so LEDCount must still hold this value
			// when they run.
			glitterFanLEDS[LEDCount] = fanLEDs;
			// Each turned list holds the same LEDs in the order of the ring's places, from the top.
			// A quarter turn clockwise moves every LED a quarter of the ring on, so the list starts
			// with the LEDs that were a quarter of the ring before the top. For example, with 8 LEDs
			// the 90 degree list starts with columns 7 and 8.
			int quarterTurn = LEDCount / 4;
			glitterFanLEDS_90[LEDCount] = fanLEDs.Skip(LEDCount - quarterTurn).Concat(fanLEDs.Take(LEDCount - quarterTurn)).ToList();
			// Half a turn starts the list halfway round, and three quarters of a turn starts it a
			// quarter after the top. Counts that are not multiples of 4 round down, so with 10
			// LEDs the 90, 180 and 270 degree lists start with columns 9, 6 and 4.
			glitterFanLEDS_180[LEDCount] = fanLEDs.Skip(LEDCount - LEDCount / 2).Concat(fanLEDs.Take(LEDCount - LEDCount / 2)).ToList();
			glitterFanLEDS_270[LEDCount] = fanLEDs.Skip(LEDCount - LEDCount * 3 / 4).Concat(fanLEDs.Take(LEDCount - LEDCount * 3 / 4)).ToList();

			// Drawn unturned, as the strip and the rectangle are.
			ShowRotatedFan_0();
		}

		// A fan turns in place inside its square, so unlike the strips it keeps its position and
		// the position flags the callers pass change nothing.
		private void ShowRotatedFan_0()
		{
			AddFanRing(glitterFanLEDS[LEDCount]);
		}

		/// <summary>
		/// Each turned list puts other columns at the ring's places, so turning the fan redraws the
		/// same LEDs in new positions with their row and column kept.
		/// </summary>
		private void ShowRotatedFan_90()
		{
			AddFanRing(glitterFanLEDS_90[LEDCount]);
		}

		private void ShowRotatedFan_180(bool setLeft = true)
		{
			AddFanRing(glitterFanLEDS_180[LEDCount]);
		}

		private void ShowRotatedFan_270(bool setTop = true)
		{
			AddFanRing(glitterFanLEDS_270[LEDCount]);
		}

		/// <summary>
		/// Replaces the strips with the fan: a ring of LEDs, one per entry of fanLEDs clockwise from
		/// the top, each a fill path that shows its colour under a transparent path that takes the
		/// selection, around the first-LED canvas with the rotate button.
		/// </summary>
		private void AddFanRing(List<Tuple<int, int>> fanLEDs)
		{
			// Each LED takes one LED width of the ring's length. The ring is at least three LEDs
			// across so that the first-LED canvas fits inside it.
			double radius = Math.Max(fanLEDs.Count * LED_WIDTH / (2 * Math.PI), LED_WIDTH * 1.5);
			// One LED width is added to the diameter because each path is placed by its top-left
			// corner on the circle and reaches one LED width further. With 12 LEDs the radius is
			// about 1.91 LED widths and the square about 4.82. With 6 LEDs the radius is raised to
			// the 1.5 minimum, which gives a square of 4.
			double fanSize = 2 * radius + LED_WIDTH;
			Canvas fanCanvas = new Canvas() { Width = fanSize, Height = fanSize };
			fanCanvas.SetValue(LED.IsParentCanvas, true);
			int tagCounter = 0;
			for (int i = 0; i < fanLEDs.Count; i++)
			{
				// Starting a quarter turn back puts LED 0 at the top. Because screen y grows
				// downward, rising angles go clockwise. LED 0 gets left equal to radius and top
				// equal to 0.
				double angle = 2 * Math.PI * i / fanLEDs.Count - Math.PI / 2;
				double left = radius + radius * Math.Cos(angle);
				double top = radius + radius * Math.Sin(angle);
				tagCounter++;

				// The fill path is inset 4 on each side and carries the unlit grey that effects
				// repaint. The transparent path added after it is the only one marked as an LED,
				// so it takes clicks and selection.
				Path fillPath = new Path()
				{
					Data = new EllipseGeometry(new Point(LED_WIDTH / 2, LED_WIDTH / 2), LED_WIDTH / 2 - 4, LED_WIDTH / 2 - 4),
					Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747")),
					Stroke = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#333333"))
				};
				// Width and Height are set on the selection path because CheckClickedLED builds
				// each hit rectangle from them.
				Path ledPath = new Path()
				{
					Data = new EllipseGeometry(new Point(LED_WIDTH / 2, LED_WIDTH / 2), LED_WIDTH / 2, LED_WIDTH / 2),
					Fill = Brushes.Transparent,
					Width = LED_WIDTH,
					Height = LED_WIDTH
				};
				ledPath.SetValue(LED.IsLEDProperty, true);
				foreach (Path chPath in new Path[] { fillPath, ledPath })
				{
					Canvas.SetLeft(chPath, left);
					Canvas.SetTop(chPath, top);
					// Both paths of an LED get the same row, column and tag, which lets
					// ClearEffects reach a fill path by the tag of the selected path.
					chPath.SetValue(LED.Row, fanLEDs[i].Item1);
					chPath.SetValue(LED.Column, fanLEDs[i].Item2);
					chPath.SetValue(LED.TagNumber, tagCounter);
					fanCanvas.Children.Add(chPath);
				}
			}

			// The first-LED canvas, with the strip number and the rotate button, is centred in the
			// ring using its own Width and Height from the resource.
			Canvas firstLED = (Canvas)this.TryFindResource("LED_STRIP_FIRST_" + this.rotatedAngle.ToString());
			firstLED.Name = "LED_STRIP_FIRST_" + this.rotatedAngle.ToString();
			TextBlock stripNo = UtilityFunctions.FindChild(firstLED, "STRIP_NUMBER_" + this.rotatedAngle.ToString()) as TextBlock;
			if (stripNo != null)
			{
				// Reads LED.StripNumber, which InitializeFanDevice sets before drawing. Nothing is
				// shown if the label is absent.
				stripNo.Text = this.GetValue(LED.StripNumber)?.ToString();
			}
			Button chbtn = (Button)this.TryFindResource("btnChromaRotate");
			// The shared rotate button is detached from its previous canvas before it is added here.
			if (chbtn.Parent != null)
			{
				(chbtn.Parent as Canvas).Children.Remove(chbtn);
			}
			chbtn.Name = "btnChromaRotate";
			chbtn.SetValue(Panel.ZIndexProperty, 10);
			chbtn.SetValue(Canvas.LeftProperty, 10d);
			chbtn.SetValue(Canvas.TopProperty, 10d);
			firstLED.Children.Add(chbtn);
			Canvas.SetLeft(firstLED, (fanSize - firstLED.Width) / 2);
			Canvas.SetTop(firstLED, (fanSize - firstLED.Height) / 2);
			fanCanvas.Children.Add(firstLED);

			// The ring sits in a panel like the strips, so re-initialising and rotating remove it
			// with them.
			WrapPanel chwpFan = new WrapPanel()
			{
				Name = "mainWrapperForFan",
				Width = fanSize,
				Height = fanSize
			};
			chwpFan.SetValue(Panel.ZIndexProperty, 0);
			chwpFan.HorizontalAlignment = HorizontalAlignment.Left;
			chwpFan.VerticalAlignment = VerticalAlignment.Top;
			chwpFan.Children.Add(fanCanvas);

			// The new ring takes over selection and effects from the LEDs it replaces.
			AssigningProperties(chwpFan);
			// AssigningProperties runs while the old panels are still in Product_Glitter; only
			// after that are they removed and the ring added.
			RemoveExistingStrips();
			Product_Glitter.Children.Add(chwpFan);
			// The fan is square, so both the width and the height of the background, the product
			// canvas and the control follow the ring.
			backgroundPath.Width = fanSize;
			backgroundPath.Height = fanSize;
			Product_Glitter.Width = fanSize;
			Product_Glitter.Height = fanSize;
			this.Width = fanSize;
			this.Height = fanSize;

			//Add Group : All LED's Path
			allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>()
				.Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1);
		}

		/// <summary>
		/// Acts only when both the product id and the region id match this control. Tagged paths
		/// not marked as LEDs get a colour chosen from the effect and the region. LED paths are
		/// marked as mapped and raised to z index 1. Both kinds store the result of
		/// getDeepCopyProperties as their current effect. Colours are painted only when preview is
		/// off.
		/// </summary>
		public void AssignEffectToLED(KeyValuePair<Device, List<Contract.LightingEffectsLib.DeviceCell>> objSingleDevice, Contract.LightingEffectsLib.EffectRegion objRegion, EffectType objEffectType, Color defaultColor, object effectToBeApplied)
		{
			if (
				this.objDevice.Product_ID == objSingleDevice.Key.Product_ID &&
				objSingleDevice.Key.RegionId == this.objDevice.RegionId
				)
			{
				foreach (Path child in Product_Glitter.FindVisualChildren<Path>().Where(c => Convert.ToInt16(c.GetValue(LED.TagNumber)) != -1))
				{
					if (!Convert.ToBoolean(child.GetValue(LED.IsLEDProperty)))
					{
						if (objRegion.Colors.Count > 0)
						{
							// With colours, wave and rainbow use the fixed colour when random
							// colour is on. Otherwise they use the first colour, or the second
							// when the first is blank. Any other effect uses the first colour, or
							// transparent when it is blank.
							if (objEffectType == EffectType.WAVE || objEffectType == EffectType.RAINBOW)
							{
								if (objRegion.RandomColor)
								{
									if (ChromaSettings.IsPreviewEnabled == false)
									{
										child.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#00ff00"));
									}
								}
								else
								{
									if (!objRegion.Colors[0].IsBlank)
									{
										if (ChromaSettings.IsPreviewEnabled == false)
										{
											child.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
										}
									}
									else
									{
										if (ChromaSettings.IsPreviewEnabled == false)
										{
											child.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[1].Red, objRegion.Colors[1].Green, objRegion.Colors[1].Blue));
										}
									}
								}
							}
							else
							{
								if (objRegion.Colors[0].IsBlank)
								{
									if (ChromaSettings.IsPreviewEnabled == false)
									{
										child.Fill = new SolidColorBrush(Colors.Transparent);
									}
								}
								else
								{
									if (ChromaSettings.IsPreviewEnabled == false)
									{
										child.Fill = new SolidColorBrush(Color.FromRgb(objRegion.Colors[0].Red, objRegion.Colors[0].Green, objRegion.Colors[0].Blue));
									}
								}
							}
						}
						else
						{
							// With no colours, spectrum cycling shows the caller's default colour
							// and a random rainbow shows the fixed colour. A non-random rainbow
							// keeps the current fill. Every other effect returns to the unlit grey
							// also used by AddFanRing and ClearEffects.
							if (objEffectType == EffectType.SPECTRUM_CYCLING)
							{
								if (ChromaSettings.IsPreviewEnabled == false)
								{
									child.Fill = new SolidColorBrush(defaultColor);
								}
							}
							else if (objEffectType == EffectType.RAINBOW)
							{
								if (objRegion.RandomColor)
								{
									if (!ChromaSettings.IsPreviewEnabled)
									{
										child.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#00ff00"));
									}
								}
							}
							else
							{
								if (!ChromaSettings.IsPreviewEnabled)
								{
									child.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747"));
								}
							}
						}
						child.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(effectToBeApplied));
					}
					else
					{
						child.SetValue(LED.IsMapped, true);
						Panel.SetZIndex(child, 1);
						child.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(effectToBeApplied));
					}
				}
			}
		}

		/// <summary>
		/// Returns true for other products. For this product it returns false as soon as a preset
		/// LED matches a selectable path by row and column and that path is not selected. Preset
		/// LEDs with no matching path are skipped, and an empty preset gives true.
		/// </summary>
		public bool checkAllSelected(UInt32 productId, Presets objPreset)
		{
			if (productId != this.objDevice.Product_ID)
			{
				return true;
			}
			foreach (DeviceLED objLED in objPreset.LEDs)
			{
				Path child = Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(p => Convert.ToInt16(p.GetValue(LED.Row)) == objLED.Row && Convert.ToInt16(p.GetValue(LED.Column)) == objLED.Column && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty)));
				if (child != null && !Convert.ToBoolean(child.GetValue(LED.IsSelectedProperty)))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// left and top are the device's offset. Each LED's canvas position is added, and
		/// GetLeftAndTopForLEDInCanvas adjusts the point further. A rectangle of the path's Width
		/// and Height is then tested. The first LED whose rectangle intersects or contains the area
		/// is returned, or null if none does.
		/// </summary>
		public Path CheckClickedLED(double left, double top, Rect selectedArea)
		{
			IEnumerable<Path> childrens = Product_Glitter.FindVisualChildren<Path>().Where(c => Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)));
			Path intersectedChild = null;
			foreach (Path child in childrens)
			{
				double x = 0;
				double y = 0;
				y = top + Canvas.GetTop(child);
				x = left + Canvas.GetLeft(child);

				GetLeftAndTopForLEDInCanvas(child, ref x, ref y);
				Rect childRect = new Rect(x, y, child.Width, child.Height);
				if (selectedArea.IntersectsWith(childRect) || childRect.Contains(selectedArea))
				{
					intersectedChild = child;
					break;
				}
			}
			return intersectedChild;
		}

		/// <summary>
		/// true clears the selection of every tagged LED path, and false selects them all.
		/// </summary>
		public void CheckEverything(bool isChecked)
		{
			IEnumerable<Path> collectionOfLEDsPath = Product_Glitter.FindVisualChildren<Path>().Where(p => Convert.ToInt16(p.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty)));
			if (isChecked)
			{
				collectionOfLEDsPath.ToList().ForEach(p => p.SetValue(LED.IsSelectedProperty, false));
			}
			else
			{
				collectionOfLEDsPath.ToList().ForEach(p => p.SetValue(LED.IsSelectedProperty, true));
			}
		}

		/// <summary>
		/// Ignores presets for other products, and non-logo presets whose strip number differs from
		/// this control's. For any preset that passes, the device's LEDs are selected or cleared as
		/// a whole. The logo entry and the other presets are kept in step.
		/// </summary>
		public void CheckPreset(Presets selectedPreset, PresetGroup selectedGroup, string presetName, bool isChecked)
		{
			if (selectedGroup.PresetDevice.Product_ID != objDevice.Product_ID) return;
			if (presetName != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO) && selectedPreset.StripNumber != Convert.ToInt16(this.GetValue(LED.StripNumber))) return;
			if (isChecked)
			{
				if (presetName != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO))
				{
					foreach (Path objPath in this.Product_Glitter.FindVisualChildren<Path>().Where(p => (Convert.ToInt16(p.GetValue(LED.TagNumber))) != -1))
					{
						if (Convert.ToBoolean(objPath.GetValue(LED.IsLEDProperty)))
							objPath.SetValue(LED.IsSelectedProperty, true);
					}

					// The logo is marked selected only when every other non-logo preset, apart
					// from the one being checked, is already selected.
					bool isLastPresetSelected = true;
					foreach (Presets presets in selectedGroup.PresetsList)
					{
						if (presets.Name != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO) && presets.Name != presetName && !presets.IsSelected)
						{
							isLastPresetSelected = false;
						}
					}
					if (isLastPresetSelected)
					{
						selectedGroup.PresetsList.FirstOrDefault(p => p.Name == UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO)).IsSelected = true;
					}
				}
				else
				{
					// Checking the logo selects every tagged path, fill paths included, and marks
					// all other presets selected.
					this.Product_Glitter.FindVisualChildren<Path>().Where(p => (Convert.ToInt16(p.GetValue(LED.TagNumber))) != -1).ToList()
						.ForEach(p => p.SetValue(LED.IsSelectedProperty, true));
					foreach (Presets presets in selectedGroup.PresetsList)
					{
						if (presets.Name != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO))
							presets.IsSelected = true;
					}
				}
			}
			else
			{
				// Unchecking any preset clears every tagged path. Unchecking a non-logo preset
				// also unmarks the logo, while unchecking the logo unmarks all the others.
				if (presetName != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO))
				{
					this.Product_Glitter.FindVisualChildren<Path>().Where(p => (Convert.ToInt16(p.GetValue(LED.TagNumber))) != -1).ToList()
						.ForEach(p => p.SetValue(LED.IsSelectedProperty, false));

					foreach (Presets presets in selectedGroup.PresetsList)
					{
						if (presets.Name == UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO))
							presets.IsSelected = false;
					}
				}
				else
				{
					this.Product_Glitter.FindVisualChildren<Path>().Where(p => (Convert.ToInt16(p.GetValue(LED.TagNumber))) != -1).ToList()
						.ForEach(p => p.SetValue(LED.IsSelectedProperty, false));

					foreach (Presets presets in selectedGroup.PresetsList)
					{
						if (presets.Name != UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO))
							presets.IsSelected = false;
					}
				}
			}
		}

		/// <summary>
		/// Only selected tagged paths are reset: their effect becomes an empty string, and they are
		/// deselected and unmapped.
		/// </summary>
		public void ClearEffects()
		{
			Product_Glitter.FindVisualChildren<Path>().Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1).ToList().ForEach(c =>
			{
				if (Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)))
				{
					c.SetValue(LED.CurrentEffect, string.Empty);
					c.SetValue(LED.IsSelectedProperty, false);
					c.SetValue(LED.IsMapped, false);
					if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && ChromaSettings.IsPreviewEnabled == false)
					{
						// For an LED path, with preview off, the first path found with the same
						// tag number is painted the unlit grey.
						Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(q => Convert.ToInt32(q.GetValue(LED.TagNumber)) == Convert.ToInt32(c.GetValue(LED.TagNumber))).Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747"));
					}
				}
			});

		}

		public List<DeviceLED> GetAllLEDs(DeviceInfo objDevice)
		{
			List<DeviceLED> ledCoordinates = new List<DeviceLED>();

			// With no port yet, the result is an 81 by 81 grid with rows and columns 0 to 80,
			// which is 6561 entries.
			if (ledStrip == null)
			{
				for (int i = 0; i <= 80; i++)
				{
					for (int j = 0; j <= 80; j++)
					{
						ledCoordinates.Add(new DeviceLED(i, j, System.Windows.Media.Colors.Transparent));
					}
				}
				return ledCoordinates;
			}

			// A strip reports row 0 and columns 1 to LEDCount, matching the drawn columns. A
			// rectangle reports glitterRectLEDS in tag order. A fan reports its unturned list, so
			// the order does not depend on rotation. Any other layout gives an empty list.
			if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count == 1)
			{
				for (int i = 1; i <= LEDCount; i++)
				{
					ledCoordinates.Add(new DeviceLED(0, i, System.Windows.Media.Colors.Transparent));
				}
			}
			else if (ledStrip.Layout == "LEDStrip" && ledStrip.PortSettings["LEDStrip"].LedSettings.Count > 1)
			{
				foreach (Tuple<int, int> tuple in glitterRectLEDS)
				{
					ledCoordinates.Add(new DeviceLED(tuple.Item1, tuple.Item2, System.Windows.Media.Colors.Transparent));
				}
			}
			else if (ledStrip.Layout == "Fan")
			{
				foreach (Tuple<int, int> tuple in glitterFanLEDS[LEDCount])
				{
					ledCoordinates.Add(new DeviceLED(tuple.Item1, tuple.Item2, System.Windows.Media.Colors.Transparent));
				}
			}

			return ledCoordinates;
		}

		/// <summary>
		/// Returns null for other products. Otherwise it builds a group holding one logo preset
		/// that lists the row and column of every selectable tagged path. It also sets objDevice's
		/// name from the application resource keyed by product and edition id, upper-cased, or to
		/// null when that resource is absent.
		/// </summary>
		public PresetGroup getQuickSelection(DeviceInfo objDeviceInfo)
		{
			if (objDeviceInfo.Product_ID != objDevice.Product_ID) return null;
			DeviceInfo tOd = objDevice.ConvertToDeviceInfo();
			objDevice.Name = Application.Current.TryFindResource(string.Format("{0}_{1}", objDeviceInfo.Product_ID, objDeviceInfo.Edition_ID))?.ToString().ToUpper();
			var path = Product_Glitter.FindVisualChildren<Path>().Where(p => Convert.ToInt16(p.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(p.GetValue(LED.IsLEDProperty)));
			PresetGroup objPG = new PresetGroup() { PresetDevice = tOd };
			Presets objPresets = new Presets() { Name = UtilityFunctions.GetLocalizedValue(MouseRegionsTypes.LOGO).ToUpper(), IsSelected = false, LEDs = new List<DeviceLED>() };

			foreach (Path p in path)
			{
				objPresets.LEDs.Add(new DeviceLED(Convert.ToInt16(p.GetValue(LED.Row)), Convert.ToInt16(p.GetValue(LED.Column)), System.Windows.Media.Colors.Transparent));
			}
			objPG.PresetsList.Add(objPresets);
			return objPG;
		}

		#endregion Methods
	}
}
