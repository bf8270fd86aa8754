// Stand-in for the configurator host: the prompt that offers to save a changed key assignment.
using System.Windows;

namespace Ixtelin.Synapse3.SaveRemappedButton
{
    /// <summary>Asks whether to save a changed assignment; Result is "Save", "DontSave" or "Cancel".</summary>
    public class SaveRemappedButtonWindow : Window
    {
        public string Result { get; set; } = "Cancel";
    }
}
