// Stand-in for the configurator host: what Chroma Studio calls on each device view it shows.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.ButtonPresets;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CS.Common;
using Ixtelin.Synapse3.PresetGroups;

namespace Ixtelin.Synapse3.ChromaStudio.ControlInterface
{
    public interface ControlInterface
    {
        void IntializeDevice<T>(int counter, T strip);
        void AssignEffectToLED(KeyValuePair<Contract.Common.Device, List<DeviceCell>> objSingleDevice, EffectRegion objRegion, EffectType objEffectType, Color defaultColor, object effectToBeApplied);
        bool checkAllSelected(uint productId, Presets objPreset);
        Path CheckClickedLED(double left, double top, Rect selectedArea);
        void CheckEverything(bool isChecked);
        void CheckPreset(Presets selectedPreset, PresetGroup selectedGroup, string presetName, bool isChecked);
        void ClearEffects();
        List<DeviceLED> GetAllLEDs(DeviceInfo objDevice);
        PresetGroup getQuickSelection(DeviceInfo objDeviceInfo);
        PresetGroup getQuickSelection(DeviceInfo objDeviceInfo, List<int> connectedStrips);
        Ixtelin.Synapse3.EffectPropertiesBase.EffectPropertiesBase getSelectedLEDEffect();
        DeviceInfo getSelectedLightZones(object appliedEffect);
        void HighlightSameEffectLED(Path selectedLED);
        void HighlightSameEffectLEDForPaintTool(Path selectedLED);
        void RemoveSelection();
        void ResetCanvas();
        void ResetCnavasDevicesOnChangeEffect(object effectToBeApplied, SolidColorBrush objBrush);
        DeviceInfo ResetKeyboardControl();
        void SelectLED(double left, double top, Rect selectedArea);
        void SelectLEDForPenTool(double left, double top, Point selectedPoint);
        void SelectLEDForPaintTool(double left, double top, Point selectedPoint);
        void toggleHoverStyle(bool addStyle);
        void UpdateEffectOnLightZone(SolidColorBrush effectColor, object appliedEffect);
        void UndoRedoSelection(DeviceInfo objDevice, bool applySelection);
        DeviceInfo GetSelectedLEDs();
        void UpdateEffectOnLightZone_UndoRedo(DeviceInfo objDevice, SolidColorBrush effectColor, object appliedEffect);
        void updateStateOfLEDs_UndoRedo(DeviceInfo objDevice);
        void Rotate();
        DevPos GetPositioning();
        void SetPositioning(DevPos objPosition);
        List<object> GetProperties();
    }

    /// <summary>A view that can turn clockwise and tell the host the box it will take.</summary>
    public interface IRotateDevice
    {
        uint GetNextAngle();
        Rect GetRect(uint angle);
    }

    /// <summary>A view that can also turn anticlockwise.</summary>
    public interface IAntiClockRotateDevice
    {
        uint GetNextAngleAntiClock();
        void AntiClockRotate();
    }
}
