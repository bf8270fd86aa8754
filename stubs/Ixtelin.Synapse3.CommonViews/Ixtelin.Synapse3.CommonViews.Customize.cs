// Stand-in for the configurator host: the customize screen's shared views.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.Customize
{
    /// <summary>The host's button-assignment panel; its DataContext is a ButtonAssignmentsVM.</summary>
    public class ButtonAssignments : UserControl
    {
    }
}
