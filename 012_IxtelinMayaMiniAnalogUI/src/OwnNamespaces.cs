// The part's own namespaces that its files import; nothing of the part lives in them.
namespace Ixtelin.MayaMiniAnalog.UI.BinderControls { }
namespace Ixtelin.MayaMiniAnalog.UI.Common { }
namespace Ixtelin.MayaMiniAnalog.UI.Helpers { }
namespace Ixtelin.MayaMiniAnalog.UI.ViewModels { }
namespace MayaMiniAnalog { }
