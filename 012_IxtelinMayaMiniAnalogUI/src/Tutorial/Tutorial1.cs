using System.Windows.Controls;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// Tutorial page 1.
    /// </summary>
    public class Tutorial1 : UserControl
    {
    }
}
