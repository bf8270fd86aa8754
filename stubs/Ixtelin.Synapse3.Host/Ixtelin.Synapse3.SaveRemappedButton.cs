// Stand-in for the configurator host: the prompt that offers to save a changed key assignment.
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.SaveRemappedButton
{
    /// <summary>Asks whether to save a changed assignment; Result is "Save", "DontSave" or "Cancel".</summary>
    public class SaveRemappedButtonWindow : Window
    {
        public SaveRemappedButtonWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            var buttons = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (string answer in new[] { "Save", "DontSave", "Cancel" })
            {
                var button = new Button { Content = answer };
                button.Click += (sender, e) => { Result = answer; Close(); };
                buttons.Children.Add(button);
            }
            Content = buttons;
        }

        public string Result { get; set; } = "Cancel";
    }
}
