using System.Windows.Controls;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.MayaMiniAnalog.UI
{
	public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, Ixtelin.Synapse3.Common.IMacro
	{
	}
}
