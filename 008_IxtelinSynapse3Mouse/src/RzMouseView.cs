using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixtelin.Synapse3.Mouse
{
  public class RzMouseView : IRzConfiguratorPlugin
  {
    public String AppPath
    {
      get;
      set;
    }

    MouseTopViewControl _Panel;
    public RzMouseView()
    {
      // The panel is built once here, so the constructor must run on a WPF UI thread, and that
      // thread becomes the one GetDispatcher reports.
      this._Panel = new MouseTopViewControl();
    }

    public System.Windows.Controls.UserControl GetUiContent()
    {
      // Every call returns the same panel instance.
      return _Panel;
    }

    public ICustomizeView GetCustomizeView()
    {
      // The panel is the customize view the host drives.
      return _Panel;
    }

    public Dispatcher GetDispatcher()
    {
      return _Panel.Dispatcher;
    }

    public void OnPluginStart()
    {
    }

    public void OnPluginStop()
    {
    }

    public void OnPluginStateChanged(Boolean isMaximized, TabControl objtab)
    {
    }
  }
}
