/*
 * Finishes one on-board memory save: it drops this save's id from the shared pending-id set, hides
 * the customize tab's busy animation once that set is empty, and re-enables the memory slot whose
 * Index matches. On success it clears any error recorded for that slot and refreshes the stored
 * macros list. On failure it records the slot index in the shared error list and shows an error
 * tooltip for it. All four fields must be set before Complete is called.
 */
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.CommonViews.Customize;
using Ixtelin.Synapse3.CommonViews.Helper;
using Ixtelin.Synapse3.CommonViews.Lighting;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.ControllerAssignmentModel;
using Ixtelin.Synapse3.GamingModeModel;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.LightingBrightnessModel;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.Windows8CharmsModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Ixtelin.MayaMiniAnalog.UI
{
  public partial class MainControl : 
    UserControl,
    CommonNavigationalPropertiesInterface,
    Ixtelin.Synapse3.Common.IMacro
  {
    private sealed class OnBoardMemorySaveCompletion
    {
      public Guid guid;
      public MainControl owner;
      public bool success;
      public int index;

      internal async void Complete()
      {
        try
        {
          UtilityFunctions.OBMProcessingProfilesIds.Remove(this.guid);
          // With two saves in flight, the first completion leaves a count of 1, so the animation
          // stays until the second save finishes.
          if (UtilityFunctions.OBMProcessingProfilesIds.Count == 0)
            this.owner.customizeTabBusyAnimation.Visibility = Visibility.Collapsed;
          ObservableCollection<MayaMiniAnalogOnBoardMemory> memoryList = this.owner.objMayaMiniAnalogVM.GetMayaMiniAnalog.MayaMiniAnalogOnBoardMemoryList;
          if (this.success)
          {
            // The tooltip is refreshed only when this slot actually had a recorded error.
            if (UtilityFunctions.OBMErrorsInfoList.Contains(this.index))
            {
              UtilityFunctions.OBMErrorsInfoList.Remove(this.index);
              this.owner.UpdateOBMErrorTooltip();
            }
            MayaMiniAnalogOnBoardMemory memory = memoryList.FirstOrDefault<MayaMiniAnalogOnBoardMemory>(d => d.Index == this.index);
            // The slot is re-enabled whether the save succeeded or failed; if no slot matches the
            // index, nothing is re-enabled.
            if (memory != null)
              memory.IsEnabled = true;
            this.owner.objMayaMiniAnalogVM.UpdateStoredMacrosList();
          }
          else
          {
            MayaMiniAnalogOnBoardMemory memory = memoryList.Where<MayaMiniAnalogOnBoardMemory>(d => d.Index == this.index).FirstOrDefault<MayaMiniAnalogOnBoardMemory>();
            if (memory != null)
              memory.IsEnabled = true;
            // Recording the index lets a later successful save for the same slot remove it and
            // refresh the tooltip.
            UtilityFunctions.OBMErrorsInfoList.Add(this.index);
            this.owner.ShowOBMErrorTooltip(this.index);
          }
        }
        catch (Exception)
        {
        }
      }
    }
  }
}
