using System.Windows.Controls;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// Tutorial page 3 (a blank placeholder: its content is not in the repository).
    /// </summary>
    public class Tutorial3 : UserControl
    {
    }
}
