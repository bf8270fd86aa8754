/*
 * Tracks selection, effect assignment and stacking order for the LED shapes drawn inside
 * Product_Glitter, storing every piece of state as LED attached properties on WPF Path elements. A
 * zone is drawn by Paths that share a TagNumber: one flagged IsLEDProperty, which is selected and
 * stacked, and one without that flag, whose Fill shows the zone color. Paths tagged -1 take no
 * part. SelectLED and RemoveSelection change the selection, UpdateEffectOnLightZone writes an
 * effect onto the selected zones, and getSelectedLightZones and ResetKeyboardControl turn the
 * marked LEDs into a DeviceInfo built from objDevice. ZIndex is set to 2 for selected, 1 for
 * mapped but unselected, and 0 otherwise.
 */
using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CS.Common;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.EffectPropertiesBase;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.PreviewEffectUtilities;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Ixtelin.Synapse3.ChromaStudio.ControlInterface;
using Ixtelin.Synapse3.ChromaStudioViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
	public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, IRotateDevice, IAntiClockRotateDevice
	{

		/// <summary>
		/// Returns the effect of the first selected Path in visual-tree order, or null when nothing
		/// is selected or that Path holds the empty-string marker that ResetCanvas uses for "no
		/// effect".
		/// </summary>
		public EffectPropertiesBase.EffectPropertiesBase getSelectedLEDEffect()
		{
			List<Path> allLEDSelected = Product_Glitter.FindVisualChildren<Path>().ToList().FindAll(p => Convert.ToBoolean(p.GetValue(LED.IsSelectedProperty)) == true);

			if (allLEDSelected.Count() > 0 && allLEDSelected[0].GetValue(LED.CurrentEffect).ToString() != string.Empty)
				return (EffectPropertiesBase.EffectPropertiesBase)allLEDSelected[0].GetValue(LED.CurrentEffect);
			else
				return null;
		}

		/// <summary>
		/// Builds a DeviceInfo for every Path that is either selected or mapped. It returns null
		/// when no such Path exists, so callers must handle a missing result.
		/// </summary>
		public DeviceInfo getSelectedLightZones(object appliedEffect)
		{
			DeviceInfo info = null;
			IEnumerable<Path> LED_lsts = Product_Glitter.FindVisualChildren<Path>().Where((Path c) => { return Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)) == true || Convert.ToBoolean(c.GetValue(LED.IsMapped)); });

			if (LED_lsts.Count() > 0)
			{
				info = objDevice.ConvertToDeviceInfo();
				foreach (Path objSingleLED in LED_lsts)
				{
					if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)))
					{
						info.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), appliedEffect, Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)), Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped))));
					}
					else
					{
						// An unselected but mapped Path keeps its own stored effect. It is added
						// only if a non-LED Path with the same TagNumber exists, so the lookup
						// acts as a filter.
						Path selectedLED = Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(c => c.GetValue(LED.TagNumber).Equals((objSingleLED.GetValue(LED.TagNumber))) && Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) == false);
						if (selectedLED != null)
						{
							// Selected Paths receive appliedEffect, while this branch keeps the
							// effect already stored on the Path. A mapped zone therefore keeps its
							// earlier effect when another zone is edited.
							info.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), (int)objSingleLED.GetValue(LED.Column), objSingleLED.GetValue(LED.CurrentEffect), Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)), Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped))));
						}
					}
				}
			}

			return info;
		}

		/// <summary>
		/// Selects every LED Path whose effect compares equal to selectedLED's, using Compare with
		/// false as its second argument. Non-matching Paths are not deselected; only their ZIndex
		/// is lowered.
		/// </summary>
		public void HighlightSameEffectLED(Path selectedLED)
		{
			Product_Glitter.FindVisualChildren<Path>().Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)) == true).ToList().ForEach(c =>
			{
				// A string value, including string.Empty after a reset, means the Path has no
				// effect, so the cast below is attempted only for real effect objects.
				if (c.GetValue(LED.CurrentEffect).GetType() != typeof(string) && (c.GetValue(LED.CurrentEffect).ToString() != string.Empty))
				{
					if (((EffectPropertiesBase.EffectPropertiesBase)c.GetValue(LED.CurrentEffect)).Compare(selectedLED.GetValue(LED.CurrentEffect), false))
					{
						c.SetValue(LED.IsSelectedProperty, true);
						Panel.SetZIndex(c, 2);
					}
					else if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
					{
						Panel.SetZIndex(c, 1);
					}
				}
				else
				{
					Panel.SetZIndex(c, 0);
				}
			});
		}

		/// <summary>
		/// While either Ctrl key is held, this method changes nothing, which keeps the existing
		/// selection so a Ctrl gesture can add to it.
		/// </summary>
		public void RemoveSelection()
		{
			var allDeviceLED_LEDProperty_On_Remove_Selectioj = Product_Glitter.FindVisualChildren<Path>().Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)) == true);
			bool CTRLDown = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
			allDeviceLED_LEDProperty_On_Remove_Selectioj.ToList().ForEach(c =>
			{
				if (!CTRLDown && Convert.ToBoolean(c.GetValue(LED.IsSelectedProperty)))
				{
					c.SetValue(LED.IsSelectedProperty, false);
					if (Convert.ToBoolean(c.GetValue(LED.IsMapped)))
					{
						// A mapped LED falls back to layer 1 so it stays above unmapped LEDs,
						// which drop to 0.
						Panel.SetZIndex(c, 1);
					}
					else
					{
						Panel.SetZIndex(c, 0);
					}
				}

			});

		}

		public void ResetCanvas()
		{
			RzLogger.WriteLogs($"Device Name: {ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name}" + System.Environment.NewLine + $"Operation: Resetting Chroma Studio Canvas");
			// Covers every tagged Path, not only LED Paths, so the partner Paths that hold effects
			// are cleared too.
			Product_Glitter.FindVisualChildren<Path>().Where(z => !(System.Convert.ToInt16(z.GetValue(LED.TagNumber)) == -1)).ToList().ForEach((Path c) =>
			{
				if (System.Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)))
				{
					Panel.SetZIndex(c, 0);
				}

				c.SetValue(LED.CurrentEffect, string.Empty);
				c.SetValue(LED.IsSelectedProperty, false);
				c.SetValue(LED.IsMapped, false);

				if (System.Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) && !ChromaSettings.IsPreviewEnabled)
				{
					// Looks up the first Path with the same TagNumber among all Paths, which may
					// be the LED Path itself. With preview enabled, the Fill is left unchanged.
					Path selectedLED = Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(q => (System.Convert.ToInt32(q.GetValue(LED.TagNumber)) == System.Convert.ToInt32(c.GetValue(LED.TagNumber))));

					selectedLED.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor("#474747"));


				}
			});
		}

		/// <summary>
		/// Replaces the effect on every tagged Path that currently holds a non-empty one. Each Path
		/// gets its own result from getDeepCopyProperties, so later edits on one Path do not touch
		/// another.
		/// </summary>
		public void ResetCnavasDevicesOnChangeEffect(object effectToBeApplied, SolidColorBrush objBrush)
		{
			// The null check comes first because the ToString call below would fail on a null
			// value.
			Product_Glitter.FindVisualChildren<Path>().Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && z.GetValue(LED.CurrentEffect) != null).ToList().ForEach(c =>
			{
				if (c.GetValue(LED.CurrentEffect).ToString() != string.Empty)
				{
					c.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(effectToBeApplied));
					if (Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)))
					{
						Path selectedLED = Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(q => (System.Convert.ToInt32(q.GetValue(LED.TagNumber)) == System.Convert.ToInt32(c.GetValue(LED.TagNumber))));
						if (selectedLED != null && !ChromaSettings.IsPreviewEnabled)
						{
							selectedLED.Fill = objBrush;
						}
					}


				}

			});
		}

		/// <summary>
		/// Collects the LEDs flagged CTRl_Selected from the allDeviceLED_LEDProperty collection and
		/// returns null when none are flagged. It then clears IsPartofSelection on all tagged
		/// Paths, ready for the next Ctrl drag in SelectLED.
		/// </summary>
		public DeviceInfo ResetKeyboardControl()
		{
			DeviceInfo deviceInfo = null;
			var allDeviceLEDs = Product_Glitter.FindVisualChildren<Path>().Where(z => !(System.Convert.ToInt16(z.GetValue(LED.TagNumber)) == -1));

			int keyselectedcount = allDeviceLED_LEDProperty.Where(p => Convert.ToBoolean(p.GetValue(LED.CTRl_Selected))).Count();

			if (keyselectedcount > 0)
			{
				deviceInfo = objDevice.ConvertToDeviceInfo();
				foreach (Path objSingleLED in allDeviceLED_LEDProperty.Where(p => Convert.ToBoolean(p.GetValue(LED.CTRl_Selected))))
				{
					deviceInfo.LEDs.Add(new DeviceLED((int)objSingleLED.GetValue(LED.Row), ((int)objSingleLED.GetValue(LED.Column)), objSingleLED.GetValue(LED.CurrentEffect)));
				}
			}

			allDeviceLEDs.ToList().ForEach(c => c.SetValue(LED.IsPartofSelection, false));
			return deviceInfo;
		}

		/// <summary>
		/// Adds the WrapPanel layout offset to an LED position when the LED's Canvas is not the
		/// top-level one flagged IsParentCanvas. The LED's parent must be a Canvas. For example,
		/// with left-to-right flow, p.X 40 and a left margin of 5, a start value of 110 becomes
		/// 155.
		/// </summary>
		static void GetLeftAndTopForLEDInCanvas(Path objSingleLED, ref double objSingleLED_Left, ref double objSingleLED_Top)
		{

			if (!Convert.ToBoolean((objSingleLED.Parent as Canvas).GetValue(LED.IsParentCanvas)))
			{

				Point p = (objSingleLED.Parent as Canvas).TransformToAncestor((objSingleLED.Parent as Canvas).Parent as WrapPanel)
				.Transform(new Point(0, 0));

				// With right-to-left flow, p.X is measured against a mirrored panel, so the left
				// edge is taken from the right: panel Left plus ActualWidth minus p.X minus the
				// LED width.
				if ((((objSingleLED.Parent as Canvas).Parent as WrapPanel).FlowDirection) == FlowDirection.RightToLeft)
				{
					objSingleLED_Left += Canvas.GetLeft(((objSingleLED.Parent as Canvas).Parent as WrapPanel).Parent as Canvas) +
					(((objSingleLED.Parent as Canvas).Parent as WrapPanel).ActualWidth - p.X - objSingleLED.Width); ;
				}
				else
				{
					objSingleLED_Left += (p.X + ((objSingleLED.Parent as Canvas).Parent as WrapPanel).Margin.Left);
				}

				// The vertical offset is the same in both flow directions, since the flow direction
				// only mirrors horizontally.
				objSingleLED_Top += (p.Y + ((objSingleLED.Parent as Canvas).Parent as WrapPanel).Margin.Top);

			}

		}

		/// <summary>
		/// Hit-tests each LED against the drag rectangle in the coordinates given by left and top.
		/// Without Ctrl, the selection becomes exactly the LEDs inside the rectangle. With Ctrl,
		/// each LED the rectangle touches is toggled once per drag, and IsPartofSelection marks
		/// that it has already been toggled.
		/// </summary>
		public void SelectLED(double left, double top, Rect selectedArea)
		{

			foreach (Path objSingleLED in allDeviceLED_LEDProperty)
			{
				double objSingleLED_Left = 0.00;
				double objSingleLED_Top = 0.00;

				// The LED's own Canvas offset is added to the caller's origin before
				// GetLeftAndTopForLEDInCanvas adds any nested WrapPanel offset.
				objSingleLED_Top = top + Canvas.GetTop(objSingleLED);
				objSingleLED_Left = left + Canvas.GetLeft(objSingleLED);



				GetLeftAndTopForLEDInCanvas(objSingleLED, ref objSingleLED_Left, ref objSingleLED_Top);

				Rect selectedLEDArea = new Rect(objSingleLED_Left, objSingleLED_Top, objSingleLED.Width, objSingleLED.Height);
				
				if (selectedArea.IntersectsWith(selectedLEDArea) || selectedLEDArea.Contains(selectedArea))
				{
					if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
					{
						// This check stops an LED from flipping back and forth on each mouse move
						// while the rectangle keeps covering it.
						if (!Convert.ToBoolean(objSingleLED.GetValue(LED.IsPartofSelection)))
						{
							if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)))
							{
								objSingleLED.SetValue(LED.IsSelectedProperty, false);
								if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped)))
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
								objSingleLED.SetValue(LED.IsSelectedProperty, true);
								Panel.SetZIndex(objSingleLED, 2);
							}
							objSingleLED.SetValue(LED.IsPartofSelection, true);
						}
					}
					else
					{
						objSingleLED.SetValue(LED.IsSelectedProperty, true);
						Panel.SetZIndex(objSingleLED, 2);
					}
				}
				else if ((!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl)))
				{
					objSingleLED.SetValue(LED.IsSelectedProperty, false);
					if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped)))
					{
						Panel.SetZIndex(objSingleLED, 1);
					}
					else
					{
						Panel.SetZIndex(objSingleLED, 0);
					}
				}
				else if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsPartofSelection)))
				{
					objSingleLED.SetValue(LED.IsSelectedProperty, false);
					if (Convert.ToBoolean(objSingleLED.GetValue(LED.IsMapped)))
					{
						Panel.SetZIndex(objSingleLED, 1);
					}
					else
					{
						Panel.SetZIndex(objSingleLED, 0);
					}
					objSingleLED.SetValue(LED.IsPartofSelection, false);
				}
			}

		}

		/// <summary>
		/// Shows or hides the rotate button, the hover style on backgroundPath and the LED mask
		/// together. addStyle true turns them on and false turns them off, after which the button's
		/// ellipse stroke is set to a fixed color.
		/// </summary>
		public void toggleHoverStyle(bool addStyle)
		{
			Button rotate_button = Product_Glitter.FindVisualChildren<Button>().FirstOrDefault(p => p.Name == "btnChromaRotate");

			rotate_button.Cursor = ChromaUtilities.ChromaUtilities.GetRotateCursorRGBStrip((DataContext as ChromaStudioVM).DpiPixelSize);

			// This local list shadows the allDeviceLED_LEDProperty collection used by other
			// methods and is rebuilt from the visual tree on each call.
			IEnumerable<Path> allDeviceLED_LEDProperty = Product_Glitter.FindVisualChildren<Path>().Where(z => Convert.ToInt16(z.GetValue(LED.TagNumber)) != -1 && Convert.ToBoolean(z.GetValue(LED.IsLEDProperty)) == true);
			if (addStyle)
			{
				Style myHoverStyle = FindResource("RectangleMosuseOver") as Style;
				if (myHoverStyle != null)
				{
					backgroundPath.Style = myHoverStyle;

				}

				if (rotate_button != null)
				{
					rotate_button.Visibility = Visibility.Visible;
				}


				allDeviceLED_LEDProperty.ToList().ForEach(c =>
				{
					c.SetValue(LED.DefaultLEDMask, (bool)true);
				});
			}
			else
			{
				backgroundPath.Style = null;
				if (rotate_button != null)
				{
					rotate_button.Visibility = Visibility.Collapsed;
					// Relies on the button's Content being a Canvas whose second child is an
					// Ellipse.
					Ellipse ellipse = ((rotate_button.Content as Canvas).Children[1] as Ellipse);
					ellipse.Stroke = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF71B800"));
				}

				allDeviceLED_LEDProperty.ToList().ForEach(c =>
				{
					c.SetValue(LED.DefaultLEDMask, (bool)false);
				});

			}


		}
		
		/// <summary>
		/// Only selected LEDs that have a non-LED partner Path are updated. Both Paths get separate
		/// deep copies of appliedEffect, and the LED is marked mapped so it keeps layer 1 after
		/// deselection.
		/// </summary>
		public void UpdateEffectOnLightZone(SolidColorBrush effectColor, object appliedEffect)
		{
			foreach (Path objSingleLED in allDeviceLED_LEDProperty)
			{
				Path selectedLED = Product_Glitter.FindVisualChildren<Path>().FirstOrDefault(c => c.GetValue(LED.TagNumber).Equals((objSingleLED.GetValue(LED.TagNumber))) && Convert.ToBoolean(c.GetValue(LED.IsLEDProperty)) == false);
				if (selectedLED != null && Convert.ToBoolean(objSingleLED.GetValue(LED.IsSelectedProperty)))
				{
					// With preview enabled, the Fill is left alone and only the effect data
					// changes.
					if (!ChromaSettings.IsPreviewEnabled)
					{
						selectedLED.Fill = effectColor;
					}

					selectedLED.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(appliedEffect));
					objSingleLED.SetValue(LED.IsMapped, true);
					objSingleLED.SetValue(LED.CurrentEffect, ChromaUtilities.ChromaUtilities.getDeepCopyProperties(appliedEffect));
					Panel.SetZIndex(objSingleLED, 2);

				}
			}
		}
				
	}
}
