// Stand-in for the configurator host: the keyboard-function editor helper of the button-assignment panel.
using System;

namespace Ixtelin.Synapse3.ButtonAssignment
{
    public class KeyboardFunctionCommon
    {
        public KeyboardFunctionCommon(Action enableCancelSaveButton, Action disableCancelSaveButton)
        {
        }

        public int MappingIndex { get; set; }
    }

    /// <summary>An editor of one assignment function.</summary>
    public interface BtnAssignmentScreenInterface
    {
    }

    public static class ButtonAssignmentFactory
    {
    }
}
