// Stand-in for the configurator host: its audio calibration control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AudioCalibrationControlV2
{
    public class AudioCalibrationControlV2 : UserControl
    {
    }
}
