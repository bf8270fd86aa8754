using Contract.ChromaBoxLib;
using Contract.LightingEffectsLib;
using Ixtelin.Synapse3.ButtonPresets;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CustomProperties;
using Ixtelin.Synapse3.PresetGroups;
using Ixtelin.Synapse3.Logging;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;
using Ixtelin.Synapse3.ChromaStudio.ChromaUtilities;
using Application = System.Windows.Application;
using LP = System.Windows.Controls.Label;
using System.Windows.Media.Animation;
using Contract.Common;

namespace Ixtelin.Synapse3.ChromaStudio.GlitterWireless
{
    /// <summary>
    /// Interaction logic for GlitterWireless.xaml
    /// </summary>
    public partial class GlitterWireless : UserControl, ControlInterface.ControlInterface, ControlInterface.IRotateDevice, ControlInterface.IAntiClockRotateDevice
    {
        #region  Member Variables And Properties



        private CancellationTokenSource _cancellationToken = new CancellationTokenSource();

        private DeviceInfo objDevice;

        private LightingsHub _lighitngClient;

        /// <summary>The port the device is drawn for; its layout decides strip, fan or rectangle.</summary>
        private Port ledStrip;

        /// <summary>
        /// The LEDs of the straight strip or the fan. The rectangle builders set it to the count of
        /// the segment they are drawing.
        /// </summary>
        private int LEDCount;

        private int firstLEDCount;

        private int secondLEDCount;

        private int thirdLEDCount;

        private int fourthLEDCount;

        /// <summary>The layout's turn in degrees: 0, 90, 180 or 270.</summary>
        private uint rotatedAngle;

        /// <summary>Set while a turn is anticlockwise, so the layout keeps its place from the other side.</summary>
        private bool isFromAntiClock;

        /// <summary>The side of one LED piece, in pixels.</summary>
        private const int LED_WIDTH = 40;

        /// <summary>The LED paths of the current layout; a query, so it follows the canvas.</summary>
        private System.Collections.Generic.IEnumerable<System.Windows.Shapes.Path> allDeviceLED_LEDProperty;


        #endregion

        /// <summary>
        /// Bounding rectangle of the device after a 270-degree anticlockwise turn, measured by
        /// laying the left, bottom and right strips out on the hidden dummy canvas.
        /// </summary>
        public Rect GetRectAntiClock_270()
        {

            // Null when LED_STRIP_FIRST_0 is not found, and then xvalue and yvalue are null as
            // well.
            var innerPointcanvas = (UtilityFunctions.FindChild(Product_Glitter, "LED_STRIP_FIRST_0") as Canvas)?.TransformToAncestor(Product_Glitter).Transform(new Point(0, 0));
            double? xvalue = Canvas.GetLeft(this) + innerPointcanvas?.X;
            double? yvalue = Canvas.GetTop(this) + innerPointcanvas?.Y;
            int count = 0;
            int prevsegsLEDcount = 0;
            int segLED = 0;
            // The three strips share count, prevsegsLEDcount and segLED by ref, so they must be
            // built in this order: left, bottom, right.
            var canvasLstLeft = AddLeftStrip_270(ref count, ref prevsegsLEDcount, ref segLED);
            var canvaBottom = AddBottomStrip_270(ref count, ref prevsegsLEDcount, ref segLED);
            var canvasRight = AddRightStrip_270(ref count, ref prevsegsLEDcount, ref segLED);

            double height = canvaBottom.Width + 40;
            // Only the right strip's height gets the 40 margin. With left 300 and right 200 the
            // width is 300; with right 320 it is 360.
            double width = (canvasLstLeft.Height <= canvasRight.Height) ? canvasRight.Height + 40 : canvasLstLeft.Height;
            dummyCanvas.Children.Clear();
            dummyCanvas.Children.Add(canvasLstLeft);
            dummyCanvas.Children.Add(canvaBottom);
            // The right strip is measured for the width but only placed on the canvas when
            // thirdLEDCount is positive.
            if (thirdLEDCount > 0)
                dummyCanvas.Children.Add(canvasRight);
            // The layout pass must run before the child is looked up and measured.
            dummyCanvas.UpdateLayout();
            var targetMainCanvas = (UtilityFunctions.FindChild(dummyCanvas, "LED_STRIP_FIRST_0") as Canvas);
            return PassRectFromdummyCanvas(xvalue + LED_WIDTH, yvalue, dummyCanvas, targetMainCanvas, height, width);
        }

    }
}
