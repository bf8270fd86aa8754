// Stand-in for the configurator host: the device's customize (top) view.
using System;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.MayaMiniAnalogCustomizeView
{
    public class MayaMiniAnalogCustomizeView : UserControl, Ixtelin.Synapse3.Common.ICustomizeView
    {
        /// <summary>The quick-mapping buttons: each maps its keys, or unmaps them when mapped, through the DataContext's QuickMappingVm.</summary>
        public MayaMiniAnalogCustomizeView()
        {
            var wasd = new Button { Content = "Map/Unmap WASD" };
            wasd.Click += (sender, e) => QuickMappingVm?.ToggleWasd();
            var qe = new Button { Content = "Map/Unmap QE" };
            qe.Click += (sender, e) => QuickMappingVm?.ToggleQe();
            Content = new StackPanel { Orientation = Orientation.Horizontal, Children = { wasd, qe } };
        }

        private Ixtelin.Synapse3.CommonVMs.QuickMapping.QuickMappingVm QuickMappingVm
        {
            get { return (DataContext as Ixtelin.Synapse3.ViewModel.MayaMiniAnalogVM)?.QuickMappingVm; }
        }

        public void AssignmentBinding() { }

        public void SetIsFromMacro(bool isFromMacro, object datacontext) { }

        public void SetMacroName(string macroName) { }

        public UserControl GetUserContrl() { return this; }

        public void ClearProfileList() { }

        public void SetSelectedProfile(Contract.Common.Profile objProfile, object datacontext) { }

        public void SetDataContext(object objDataContext) { DataContext = objDataContext; }

        public Contract.Common.Profile GetSelectedProfile() { return new Contract.Common.Profile(); }

        public object GetDeviceObject() { return null; }

        public void AddProfileInProfileList(Contract.Common.Profile objProfile, object datacontext) { }

        public bool GetIsFromMacro(object datacontext) { return false; }

        public string GetButtonActionName(object datacontext) { return string.Empty; }

        public object GetSetButtonGroup(object datacontext) { return null; }

        public void SetIsDual(bool isDual, object datacontext) { }

        public void SetProfileOnProfileChangeMapping(Guid profileID, object datacontext) { }
    }
}
