using System.Windows.Controls;

namespace Ixtelin.MayaMiniAnalog.UI.Tutorial
{
    /// <summary>
    /// Tutorial page 2 (a blank placeholder: its content is not in the repository).
    /// </summary>
    public class Tutorial2 : UserControl
    {
    }
}
