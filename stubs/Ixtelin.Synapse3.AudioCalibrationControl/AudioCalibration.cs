// Stand-in for the configurator host: its audio calibration view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AudioCalibrationControl
{
    public class AudioCalibration : UserControl
    {
    }
}
