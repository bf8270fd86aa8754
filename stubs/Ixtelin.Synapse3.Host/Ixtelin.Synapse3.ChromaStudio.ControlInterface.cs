// Stand-in for the configurator host: the contract Chroma Studio drives its device views through.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CS.Common;
using Ixtelin.Synapse3.PresetGroups;

namespace Ixtelin.Synapse3.ChromaStudio.ControlInterface
{
    public interface ControlInterface
    {
        void IntializeDevice<T>(int regIndex, T strip);
        void AssignEffectToLED(KeyValuePair<Contract.Common.Device, List<DeviceCell>> objSingleDevice, EffectRegion objRegion, EffectType objEffectType, Color defaultColor, object effectToBeApplied);
        bool checkAllSelected(uint productId, Presets objPreset);
        Path CheckClickedLED(double left, double top, Rect selectedArea);
        void CheckEverything(bool isChecked);
        void CheckPreset(Presets selectedPreset, PresetGroup selectedGroup, string presetName, bool isChecked);
        void ClearEffects();
        List<DeviceLED> GetAllLEDs(DeviceInfo objDevice);
        PresetGroup getQuickSelection(DeviceInfo objDeviceInfo);
        PresetGroup getQuickSelection(DeviceInfo objDevice, List<int> connectedStrips);
        EffectPropertiesBase.EffectPropertiesBase getSelectedLEDEffect();
        DeviceInfo getSelectedLightZones(object appliedEffect);
        void HighlightSameEffectLED(Path selectedLED);
        void RemoveSelection();
        void ResetCanvas();
        void ResetCnavasDevicesOnChangeEffect(object effectToBeApplied, SolidColorBrush objBrush);
        DeviceInfo ResetKeyboardControl();
        void SelectLED(double left, double top, Rect selectedArea);
        void toggleHoverStyle(bool addStyle);
        void UpdateEffectOnLightZone(SolidColorBrush effectColor, object appliedEffect);
        void Rotate();
        DevPos GetPositioning();
        void SetPositioning(DevPos objPosition);
        List<object> GetProperties();
        void SelectLEDForPenTool(double left, double top, Point selectedPoint);
        void SelectLEDForPaintTool(double left, double top, Point selectedPoint);
        void HighlightSameEffectLEDForPaintTool(Path selectedLED);
        void UndoRedoSelection(DeviceInfo objDevice, bool applySelection);
        DeviceInfo GetSelectedLEDs();
        void UpdateEffectOnLightZone_UndoRedo(DeviceInfo objDevice, SolidColorBrush effectColor, object appliedEffect);
        void updateStateOfLEDs_UndoRedo(DeviceInfo objDevice);
    }

    /// <summary>A device view the studio can turn in 90° steps.</summary>
    public interface IRotateDevice
    {
        Rect GetRect(uint angle);
        uint GetNextAngle();
    }

    /// <summary>A device view the studio can also turn anticlockwise.</summary>
    public interface IAntiClockRotateDevice
    {
        uint GetNextAngleAntiClock();
        void AntiClockRotate();
    }

    /// <summary>A device view that other devices can be placed on.</summary>
    public interface IControlInterface2
    {
        Canvas GetCanvasBasedOnLayout(uint layout);
    }

    /// <summary>A device view's size, place and rotate-button place at one angle.</summary>
    public class Dimensions
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double RotateLeft { get; set; }
        public double RotateTop { get; set; }
    }
}
