using System.Windows.Controls;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// Tutorial page 3.
    /// </summary>
    public class Tutorial3 : UserControl
    {
    }
}
