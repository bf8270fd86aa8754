// Stand-in for the configurator host: the device's button-assignment observer.
namespace Ixtelin.Synapse3.MayaMiniAnalogViewModel
{
    /// <summary>Keeps the primary and secondary panels' actuation in step.</summary>
    public class ButtonAssignmentObserver
    {
        public static bool AllowSyncUp { get; set; }
        public static bool AllowSecondaryActuationSyncUp { get; set; }
        public static bool LimitSecondaryActuation { get; set; }
    }
}
