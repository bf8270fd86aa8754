using System.Windows.Controls;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// Tutorial page 2.
    /// </summary>
    public class Tutorial2 : UserControl
    {
    }
}
