namespace Ixtelin.Synapse3.Mouse
{
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.Advanced.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Common;
    using System.Threading;
    using Contract.MacroLib;
    using Contract.MappingsLib;

    public partial class MouseTopViewControl : UserControl, ICustomizeView
    {
        private BrushConverter converter;
        /// <summary>
        /// Name of the pointer circle belonging to the tile that currently carries the coloured
        /// connector lines. UpdateSelectionStyle sets it, AssignmentBinding resets it to null for
        /// unmapped buttons, and UpdateCircleColors skips the circle with this name when clearing
        /// strokes, so hovering over or leaving other tiles keeps the selected circle coloured.
        /// </summary>
        private string selectedCircle;
        /// <summary>
        /// True when the control is hosted for macro assignment. In that mode the click handler
        /// compares a button's assignment with MacroName before deciding whether to move focus, and
        /// it applies the selection styles without waiting for the dirty-changes check.
        /// SetIsFromMacro writes it here and into the mouse model together.
        /// </summary>
        public bool IsFromMacro;
        /// <summary>
        /// Name of the macro being assigned in macro mode. The click handler compares it with a
        /// button's AssignmentValue: a button already holding this macro, or holding nothing,
        /// receives the focus flag instead of being treated like a normal click. It starts as an
        /// empty string.
        /// </summary>
        public string MacroName;
        /// <summary>
        /// Macro service client that GetKeyMappings creates inside a using block, so the instance
        /// held here is disposed once each macro lookup finishes and is not meant to be used after
        /// that block.
        /// </summary>
        private MacroClient objMacroClient = null;
        /// <summary>
        /// Mapping list that GetKeyMappings enumerates. It starts null and has to hold a loaded
        /// list before GetKeyMappings runs, because that method reads its MappingList directly.
        /// </summary>
        Contract.MappingsLib.Mappings objKeyMappingList = null;
        MappingClient objMappingClient = null;
        #region Events
        public delegate bool CheckDirtyChangesEvent();
        /// <summary>
        /// Raised by the click handler before it styles a tile as selected. A handler returning
        /// false lets the tile be styled. If a handler returns true, or nothing is subscribed (the
        /// null-conditional call then yields null), the tile is styled only through the macro-mode
        /// branch.
        /// </summary>
        public event CheckDirtyChangesEvent CheckDirtyChanges;
        #endregion
        /// <summary>
        /// InitializeComponent has to run before anything else, because every named Border,
        /// TextBlock and line shape used by the other methods is created by the XAML it loads. The
        /// control starts outside macro mode with an empty macro name.
        /// </summary>
        public MouseTopViewControl()
        {
            this.InitializeComponent();
            converter = new System.Windows.Media.BrushConverter();
            this.IsFromMacro = false;
            this.MacroName = string.Empty;

        }

        /// <summary>
        /// Locks the tile of the one button whose assignment is a left click, so that tile takes no
        /// mouse input, and otherwise re-enables all seven tiles. Afterwards, in dual mode, it also
        /// locks the top-view tile assigned to hyper-shift. Assignments are compared with spaces
        /// removed and in upper case. SetEnableState calls this method again outside dual mode,
        /// which is how a tile it has just enabled can be locked again in the same call.
        /// </summary>
        public void SetDisabledState()
        {

            // Gathers the ButtonKey of every button, across every group of the selected profile,
            // whose assignment matches the localized LeftClick resource text. Only the count and
            // the first entry are used afterwards.
            List<string> buttonKeys = new List<string>();
            // With no DataContext the list stays empty, so the count is zero and the else branch
            // below re-enables every tile.
            if (this.DataContext != null)
            {
                foreach (ButtonGroup item in ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup)
                {
                    foreach (ButtonModel objButtonModel in item.ButtonList)
                    {
                        // Both sides are normalised the same way, so 'Left click' and 'LEFTCLICK'
                        // both become 'LEFTCLICK' and match. ToString is called on the
                        // TryFindResource result, so the LeftClick resource has to be present in
                        // the application resources.
                        if (objButtonModel.AssignmentValue.Replace(" ", "").ToUpper() == Application.Current.TryFindResource("LeftClick").ToString().Replace(" ", "").ToUpper())
                        {
                            buttonKeys.Add(objButtonModel.ButtonKey);
                        }
                    }
                }
            }
            // Exactly one left click remains. For example, LeftClick='Left Click' and
            // RightClick='Right Click' give buttonKeys = [LeftClick], so the LeftClick tile is
            // locked. If two buttons both hold a left click, or none does, the count is 2 or 0 and
            // every tile is re-enabled instead.
            if (buttonKeys.Count == 1)
            {
                // Finds the model behind that key in two steps: first the first group holding any
                // left-click button, then the entry in that group whose key is buttonKeys[0].
                // Setting IsDisabled marks the model itself as locked, alongside the Border.
                var remappedPreview = ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup.Where(p => p.ButtonList.Any(q => q.AssignmentValue.Replace(" ", "").ToUpper() == Application.Current.TryFindResource("LeftClick").ToString().Replace(" ", "").ToUpper())).FirstOrDefault().ButtonList.Where(p => p.ButtonKey == buttonKeys[0]).FirstOrDefault();
                if (remappedPreview != null) remappedPreview.IsDisabled = true;

                // removeStyles runs before disabling, so a hover background is cleared from the
                // tile being locked. A tile that already carries the selected background keeps it,
                // because removeStyles leaves that case untouched.
                switch (buttonKeys[0])
                {
                    case "LeftClick":
                        removeStyles(this.LeftClickBorder);
                        this.LeftClickBorder.IsEnabled = false;
                        break;
                    case "ScrollClick":
                        removeStyles(this.ScrollClickBorder);
                        this.ScrollClickBorder.IsEnabled = false;
                        break;
                    case "ScrollUp":
                        removeStyles(this.ScrollUpBorder);
                        this.ScrollUpBorder.IsEnabled = false;
                        break;
                    case "ScrollDown":
                        removeStyles(this.ScrollDownBorder);
                        this.ScrollDownBorder.IsEnabled = false;
                        break;
                    case "MouseButton5":
                        removeStyles(this.MouseButton5Border);
                        this.MouseButton5Border.IsEnabled = false;
                        break;
                    case "MouseButton4":
                        removeStyles(this.MouseButton4Border);
                        this.MouseButton4Border.IsEnabled = false;
                        break;
                    case "RightClick":
                        removeStyles(this.RightClickBorder);
                        this.RightClickBorder.IsEnabled = false;
                        break;
                }
            }
            else
            {
                // Not exactly one left click, so every tile becomes clickable again, which undoes
                // a lock set by an earlier call when the assignments have since changed.
                LeftClickBorder.IsEnabled = true;
                ScrollClickBorder.IsEnabled = true;
                ScrollUpBorder.IsEnabled = true;
                ScrollDownBorder.IsEnabled = true;
                MouseButton5Border.IsEnabled = true;
                MouseButton4Border.IsEnabled = true;
                RightClickBorder.IsEnabled = true;
            }


            // From here on the method expects a MouseVM DataContext whose profile has a TOP VIEW
            // group. It looks for the top-view button whose upper-cased assignment equals the
            // hyper-shift assignment text.
            var bottomView = ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup.Where(a => a.GroupName.Equals("TOP VIEW")).FirstOrDefault().ButtonList.Where(x => x.AssignmentValue.ToUpper() == Common.UtilityFunctions.GetStringValue(HyperShiftAssignmentType.IxtelinHyperShift).ToUpper()).FirstOrDefault();
            if (bottomView != null)
            {
                // The hyper-shift tile is locked only in dual mode. Outside dual mode, the tile's
                // enabled state comes from the left-click rule above alone.
                if (((MouseVM)this.DataContext).SelectedProfile.IsDualMode == true)
                {
                    // Same tile-by-key switch as above: the matching tile loses its hover style
                    // and is disabled. Any key not listed here changes nothing.
                    switch (bottomView.ButtonKey)
                    {
                        case "LeftClick":
                            removeStyles(this.LeftClickBorder);
                            this.LeftClickBorder.IsEnabled = false;
                            break;
                        case "ScrollClick":
                            removeStyles(this.ScrollClickBorder);
                            this.ScrollClickBorder.IsEnabled = false;
                            break;
                        case "ScrollUp":
                            removeStyles(this.ScrollUpBorder);
                            this.ScrollUpBorder.IsEnabled = false;
                            break;
                        case "ScrollDown":
                            removeStyles(this.ScrollDownBorder);
                            this.ScrollDownBorder.IsEnabled = false;
                            break;
                        case "MouseButton5":
                            removeStyles(this.MouseButton5Border);
                            this.MouseButton5Border.IsEnabled = false;
                            break;
                        case "MouseButton4":
                            removeStyles(this.MouseButton4Border);
                            this.MouseButton4Border.IsEnabled = false;
                            break;
                        case "RightClick":
                            removeStyles(this.RightClickBorder);
                            this.RightClickBorder.IsEnabled = false;
                            break;
                    }

                }
            }


        }

        private void MouseTopViewControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Copies the TOP VIEW group's button models into the tiles. Mapped buttons get label text
        /// and colour, the invalid marker, a device tooltip and their enabled state; unmapped
        /// buttons get their default label and cleared lines. The focused button is captured before
        /// the loop, because the per-button style calls overwrite tile backgrounds, and the final
        /// step either restores the selected look for it or clears every background. Nothing
        /// happens when DataContext is null or the group is missing.
        /// </summary>
        public void AssignmentBinding()
        {
            if (this.DataContext != null)
            {
                ButtonGroup objButtonGroup = ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup.Where(a => a.GroupName.Equals("TOP VIEW")).FirstOrDefault();
                if (objButtonGroup != null)
                {
                    // Taken before any styling. If several buttons carry IsFocused, only the first
                    // one is used.
                    ButtonModel focusedButton = objButtonGroup.ButtonList.Where(obj => obj.IsFocused).FirstOrDefault();
                    // The mouse model is read once and reused for every button's colour. Its
                    // SelectedProfile is the object that SetSelectedProfile also places on the
                    // view model.
                    MouseModel objSelectedMouseModel = ((MouseVM)this.DataContext).GetMouse;
                    // Tooltips go back to empty strings first, so only buttons that are still
                    // inter-device assignments get a device tooltip in this pass. The
                    // ToolTipOpening handler then cancels the empty ones.
                    ResetTooltips();

                    foreach (ButtonModel objButtonModel in objButtonGroup.ButtonList)
                    {
                        // IsMapped decides between showing the stored assignment and restoring the
                        // tile's default label. GetKeyMappings sets it for non-default mappings.
                        if (objButtonModel.IsMapped)
                        {
                            switch (objButtonModel.ButtonKey)
                            {
                                case "LeftClick":
                                    // An assignment flagged IsInvalidForOBM shows the tile's
                                    // invalid marker with the MacroInvalidMessage resource as its
                                    // tooltip. Otherwise the marker is collapsed, so a warning
                                    // from an earlier binding does not stay visible.
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        LeftClickInvalid.Visibility = Visibility.Visible;
                                        LeftClickInvalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        LeftClickInvalid.Visibility = Visibility.Collapsed;
                                    }
                                    // Only inter-device assignments get a tooltip, built from the
                                    // selected device and its connected flag. Other tiles keep the
                                    // empty tooltip set by ResetTooltips.
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        LeftClickBorder.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    LeftClicktxt.Text = objButtonModel.AssignmentValue;
                                    // The colour depends on dual mode, the assignment text and the
                                    // connection flag. Dual mode is read here through the mouse
                                    // model's profile, while the lock checks read
                                    // MouseVM.SelectedProfile; SetSelectedProfile assigns one
                                    // object to both, which keeps the two reads in agreement.
                                    LeftClicktxt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                // The remaining six cases repeat the LeftClick steps for their own
                                // tile, marker and text block. A new button needs a case here and
                                // in every other switch on ButtonKey or Border name in this class.
                                case "ScrollClick":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        ScrollClickInvalid.Visibility = Visibility.Visible;
                                        ScrollClickInvalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        ScrollClickInvalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        ScrollClickBorder.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    ScrollClicktxt.Text = objButtonModel.AssignmentValue;
                                    ScrollClicktxt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                case "ScrollUp":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        ScrollUpInvalid.Visibility = Visibility.Visible;
                                        ScrollUpInvalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        ScrollUpInvalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        ScrollUpBorder.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    ScrollUptxt.Text = objButtonModel.AssignmentValue;
                                    ScrollUptxt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                case "ScrollDown":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        ScrollDownInvalid.Visibility = Visibility.Visible;
                                        ScrollDownInvalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        ScrollDownInvalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        ScrollDownBorder.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    ScrollDowntxt.Text = objButtonModel.AssignmentValue;
                                    ScrollDowntxt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                case "MouseButton5":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        MouseButton5Invalid.Visibility = Visibility.Visible;
                                        MouseButton5Invalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        MouseButton5Invalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        MouseButton5Border.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    MouseButton5txt.Text = objButtonModel.AssignmentValue;
                                    MouseButton5txt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                case "MouseButton4":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        MouseButton4Invalid.Visibility = Visibility.Visible;
                                        MouseButton4Invalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        MouseButton4Invalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        MouseButton4Border.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    MouseButton4txt.Text = objButtonModel.AssignmentValue;
                                    MouseButton4txt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                                case "RightClick":
                                    if (objButtonModel.IsInvalidForOBM)
                                    {
                                        RightClickInvalid.Visibility = Visibility.Visible;
                                        RightClickInvalid.ToolTip = objButtonModel.IsMacro ? Application.Current.TryFindResource("MacroInvalidMessage") : Application.Current.TryFindResource("MacroInvalidMessage");
                                    }
                                    else
                                    {
                                        RightClickInvalid.Visibility = Visibility.Collapsed;
                                    }
                                    if (objButtonModel.ButtonAssignmentModel != null && objButtonModel.ButtonAssignmentModel is InterdeviceModel)
                                    {
                                        RightClickBorder.ToolTip = UtilityFunctions.GetInterDeviceTooltip(((InterdeviceModel)objButtonModel.ButtonAssignmentModel).SelectedDevice.Device, objButtonModel.IsInterDeviceNotConnected);
                                    }
                                    RightClicktxt.Text = objButtonModel.AssignmentValue;
                                    RightClicktxt.Foreground = UtilityFunctions.SetMouseButtonAssignmentColor(objSelectedMouseModel.SelectedProfile.IsDualMode, objButtonModel.AssignmentValue, objButtonModel.IsInterDeviceNotConnected);
                                    break;
                            }
                            // Runs after the label is set. In dual mode it locks a tile assigned
                            // to hyper-shift; in every other case SetEnableState enables the tile,
                            // and outside dual mode that re-runs SetDisabledState for each mapped
                            // button, so the single-left-click lock is recomputed repeatedly
                            // during the loop.
                            DisableHyperShiftButton(objButtonModel, objButtonModel.ButtonKey);
                        }
                        else
                        {
                            // For an unmapped button, updateStyleOnProfileChange restores the
                            // default label (swapped for left-handed mice) and gives this tile the
                            // selected background. UpdateSelectionStyle(null) then clears all
                            // connector lines, SetEnableState re-enables the tile, and
                            // selectedCircle is reset so no circle stays coloured on hover.
                            updateStyleOnProfileChange(objButtonModel);
                            this.UpdateSelectionStyle(null);
                            SetEnableState(objButtonModel.ButtonKey);
                            selectedCircle = null;
                        }


                    }

                    // Reapplies the selected look to the focused tile. removeStyles and
                    // UpdateHoverStyle run first; updateSelectedStyle then clears every other
                    // tile's background, and UpdateSelectionStyle colours the connector lines and
                    // records selectedCircle. For example, focus on ScrollUp leaves only
                    // ScrollUpBorder with the tile background and only the ScrollUp line set
                    // coloured.
                    if (focusedButton != null)
                    {
                        switch (focusedButton.ButtonKey)
                        {
                            case "LeftClick":
                                removeStyles(this.LeftClickBorder);
                                UpdateHoverStyle(this.LeftClickBorder);
                                updateSelectedStyle(this.LeftClickBorder);
                                this.UpdateSelectionStyle(this.LeftClickBorder.Name);
                                break;
                            case "ScrollClick":
                                removeStyles(this.ScrollClickBorder);
                                UpdateHoverStyle(this.ScrollClickBorder);
                                updateSelectedStyle(this.ScrollClickBorder);
                                this.UpdateSelectionStyle(this.ScrollClickBorder.Name);
                                break;
                            case "ScrollUp":
                                removeStyles(this.ScrollUpBorder);
                                UpdateHoverStyle(this.ScrollUpBorder);
                                updateSelectedStyle(this.ScrollUpBorder);
                                this.UpdateSelectionStyle(this.ScrollUpBorder.Name);
                                break;
                            case "ScrollDown":
                                removeStyles(this.ScrollDownBorder);
                                UpdateHoverStyle(this.ScrollDownBorder);
                                updateSelectedStyle(this.ScrollDownBorder);
                                this.UpdateSelectionStyle(this.ScrollDownBorder.Name);
                                break;
                            case "MouseButton5":
                                removeStyles(this.MouseButton5Border);
                                UpdateHoverStyle(this.MouseButton5Border);
                                updateSelectedStyle(this.MouseButton5Border);
                                this.UpdateSelectionStyle(this.MouseButton5Border.Name);
                                break;
                            case "MouseButton4":
                                removeStyles(this.MouseButton4Border);
                                UpdateHoverStyle(this.MouseButton4Border);
                                updateSelectedStyle(this.MouseButton4Border);
                                this.UpdateSelectionStyle(this.MouseButton4Border.Name);
                                break;
                            case "RightClick":
                                removeStyles(this.RightClickBorder);
                                UpdateHoverStyle(this.RightClickBorder);
                                updateSelectedStyle(this.RightClickBorder);
                                this.UpdateSelectionStyle(this.RightClickBorder.Name);
                                break;
                        }
                    }
                    else
                    {
                        // With no focused button, all seven backgrounds are cleared. This also
                        // removes the selected background that updateStyleOnProfileChange left on
                        // unmapped tiles during the loop, so after the loop no tile appears
                        // selected.
                        this.updateStylesOnLoad();
                    }
                }
            }
        }

        /// <summary>
        /// Empties all seven tile tooltips. AssignmentBinding calls it before its loop, so each
        /// tooltip comes only from the current assignments.
        /// </summary>
        private void ResetTooltips()
        {
            LeftClickBorder.ToolTip = string.Empty;
            ScrollClickBorder.ToolTip = string.Empty;
            ScrollUpBorder.ToolTip = string.Empty;
            ScrollDownBorder.ToolTip = string.Empty;
            MouseButton5Border.ToolTip = string.Empty;
            MouseButton4Border.ToolTip = string.Empty;
            RightClickBorder.ToolTip = string.Empty;
        }

        /// <summary>
        /// Locks the tile only when the profile is in dual mode and the button's assignment equals
        /// the hyper-shift text (compared in upper case). Every other case goes through
        /// SetEnableState, which enables the tile by key and, outside dual mode, reapplies the
        /// single-left-click lock.
        /// </summary>
        private void DisableHyperShiftButton(ButtonModel objButtonModel, string btnKey)
        {
            if (((MouseVM)this.DataContext).SelectedProfile.IsDualMode)
            {
                if (objButtonModel.AssignmentValue.ToUpper() == Common.UtilityFunctions.GetStringValue(HyperShiftAssignmentType.IxtelinHyperShift).ToUpper())
                {
                    switch (btnKey)
                    {
                        case "LeftClick":
                            removeStyles(this.LeftClickBorder);
                            this.LeftClickBorder.IsEnabled = false;
                            break;
                        case "ScrollClick":
                            removeStyles(this.ScrollClickBorder);
                            this.ScrollClickBorder.IsEnabled = false;
                            break;
                        case "ScrollUp":
                            removeStyles(this.ScrollUpBorder);
                            this.ScrollUpBorder.IsEnabled = false;
                            break;
                        case "ScrollDown":
                            removeStyles(this.ScrollDownBorder);
                            this.ScrollDownBorder.IsEnabled = false;
                            break;
                        case "MouseButton5":
                            removeStyles(this.MouseButton5Border);
                            this.MouseButton5Border.IsEnabled = false;
                            break;
                        case "MouseButton4":
                            removeStyles(this.MouseButton4Border);
                            this.MouseButton4Border.IsEnabled = false;
                            break;
                        case "RightClick":
                            removeStyles(this.RightClickBorder);
                            this.RightClickBorder.IsEnabled = false;
                            break;
                    }

                }
                else
                {
                    SetEnableState(btnKey);
                }
            }
            else
            {
                SetEnableState(btnKey);
            }
        }

        /// <summary>
        /// Enables one tile by key; an unknown key enables nothing. The non-dual branch then calls
        /// SetDisabledState, so a tile enabled here can be locked again in the same call if it
        /// holds the only left click. SetDisabledState does not call back into this method, so the
        /// two do not recurse.
        /// </summary>
        private void SetEnableState(string key)
        {
            switch (key)
            {
                case "LeftClick":
                    this.LeftClickBorder.IsEnabled = true;
                    break;
                case "ScrollClick":
                    this.ScrollClickBorder.IsEnabled = true;
                    break;
                case "MouseButton5":
                    this.MouseButton5Border.IsEnabled = true;
                    break;
                case "ScrollUp":
                    this.ScrollUpBorder.IsEnabled = true;
                    break;
                case "ScrollDown":
                    this.ScrollDownBorder.IsEnabled = true;
                    break;
                case "MouseButton4":
                    this.MouseButton4Border.IsEnabled = true;
                    break;
                case "RightClick":
                    this.RightClickBorder.IsEnabled = true;
                    break;
            }
            if (!((MouseVM)this.DataContext).SelectedProfile.IsDualMode)
            {
                SetDisabledState();
            }

        }

        /// <summary>
        /// Restores the default look of an unmapped button: the default label, the standard text
        /// brush, a collapsed invalid marker, and the selected background on its tile. For a
        /// left-handed mouse (IsRightHanded false) the two click buttons swap labels, so the
        /// LeftClick tile shows the Right_Click resource and the RightClick tile shows Left_Click.
        /// </summary>
        private void updateStyleOnProfileChange(ButtonModel objFocusedButton)
        {
            if (!((MouseVM)this.DataContext).GetMouse.IsRightHanded)
            {
                switch (objFocusedButton.ButtonKey)
                {
                    case "LeftClick":
                        // The resource text is lower-cased and then title-cased with the current
                        // culture, so 'RIGHT CLICK' becomes 'Right Click'. The cast and ToLower
                        // need the resource to exist as a string.
                        this.LeftClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Right_Click")).ToLower());
                        this.LeftClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush ;
                        this.LeftClickInvalid.Visibility = Visibility.Collapsed;
                        // The three calls in this order leave this tile with the selected
                        // background and clear the backgrounds and effects of the other six tiles.
                        removeStyles(this.LeftClickBorder);
                        UpdateHoverStyle(this.LeftClickBorder);
                        updateSelectedStyle(this.LeftClickBorder);
                        break;
                    // The scroll and side-button labels use the same resources in both branches;
                    // only the two click buttons depend on handedness.
                    case "ScrollClick":
                        this.ScrollClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Click")).ToLower());
                        this.ScrollClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollClickInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollClickBorder);
                        UpdateHoverStyle(this.ScrollClickBorder);
                        updateSelectedStyle(this.ScrollClickBorder);
                        break;
                    case "ScrollUp":
                        this.ScrollUptxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Up")).ToLower());
                        this.ScrollUptxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollUpInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollUpBorder);
                        UpdateHoverStyle(this.ScrollUpBorder);
                        updateSelectedStyle(this.ScrollUpBorder);
                        break;
                    case "ScrollDown":
                        this.ScrollDowntxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Down")).ToLower());
                        this.ScrollDowntxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollDownInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollDownBorder);
                        UpdateHoverStyle(this.ScrollDownBorder);
                        updateSelectedStyle(this.ScrollDownBorder);
                        break;
                    case "MouseButton5":
                        this.MouseButton5txt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Mouse_Button_5")).ToLower());
                        this.MouseButton5txt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.MouseButton5Invalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.MouseButton5Border);
                        UpdateHoverStyle(this.MouseButton5Border);
                        updateSelectedStyle(this.MouseButton5Border);
                        break;
                    case "MouseButton4":
                        this.MouseButton4txt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Mouse_Button_4")).ToLower());
                        this.MouseButton4txt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.MouseButton4Invalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.MouseButton4Border);
                        UpdateHoverStyle(this.MouseButton4Border);
                        updateSelectedStyle(this.MouseButton4Border);
                        break;
                    case "RightClick":
                        // Counterpart of the swap above: in left-handed mode the RightClick tile
                        // shows the Left_Click resource.
                        this.RightClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Left_Click")).ToLower());
                        this.RightClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.RightClickInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.RightClickBorder);
                        UpdateHoverStyle(this.RightClickBorder);
                        updateSelectedStyle(this.RightClickBorder);
                        break;
                }
            }
            else
            {
                // Right-handed mouse: every tile shows the label named after its own key.
                switch (objFocusedButton.ButtonKey)
                {
                    case "LeftClick":
                        this.LeftClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Left_Click")).ToLower());
                        this.LeftClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.LeftClickInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.LeftClickBorder);
                        UpdateHoverStyle(this.LeftClickBorder);
                        updateSelectedStyle(this.LeftClickBorder);
                        break;
                    case "ScrollClick":
                        this.ScrollClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Click")).ToLower());
                        this.ScrollClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollClickInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollClickBorder);
                        UpdateHoverStyle(this.ScrollClickBorder);
                        updateSelectedStyle(this.ScrollClickBorder);
                        break;
                    case "MouseButton5":
                        this.MouseButton5txt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Mouse_Button_5")).ToLower());
                        this.MouseButton5txt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.MouseButton5Invalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.MouseButton5Border);
                        UpdateHoverStyle(this.MouseButton5Border);
                        updateSelectedStyle(this.MouseButton5Border);
                        break;
                    case "ScrollUp":
                        this.ScrollUptxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Up")).ToLower());
                        this.ScrollUptxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollUpInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollUpBorder);
                        UpdateHoverStyle(this.ScrollUpBorder);
                        updateSelectedStyle(this.ScrollUpBorder);
                        break;
                    case "ScrollDown":
                        this.ScrollDowntxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Scroll_Down")).ToLower());
                        this.ScrollDowntxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.ScrollDownInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.ScrollDownBorder);
                        UpdateHoverStyle(this.ScrollDownBorder);
                        updateSelectedStyle(this.ScrollDownBorder);
                        break;
                    case "MouseButton4":
                        this.MouseButton4txt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Mouse_Button_4")).ToLower());
                        this.MouseButton4txt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.MouseButton4Invalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.MouseButton4Border);
                        UpdateHoverStyle(this.MouseButton4Border);
                        updateSelectedStyle(this.MouseButton4Border);
                        break;
                    case "RightClick":
                        this.RightClicktxt.Text = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(((string)Application.Current.TryFindResource("Right_Click")).ToLower());
                        this.RightClicktxt.Foreground = Application.Current.TryFindResource("solidStandardText") as Brush;
                        this.RightClickInvalid.Visibility = Visibility.Collapsed;
                        removeStyles(this.RightClickBorder);
                        UpdateHoverStyle(this.RightClickBorder);
                        updateSelectedStyle(this.RightClickBorder);
                        break;
                }
            }
        }

        private void BtnAssignment1txt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        # region Border Methods
        /// <summary>
        /// Clears the stroke and opacity of all seven connector line sets, then colours the set of
        /// the tile whose Border name is passed. The stroke uses one hex colour in dual mode and
        /// another otherwise, and in dual mode one of the two pointer segments keeps its cleared
        /// stroke. Passing null, or a name that is not listed, leaves every set cleared and
        /// selectedCircle unchanged.
        /// </summary>
        private void UpdateSelectionStyle(string text)
        {
            bool isDualMode = false;
            // ClearValue removes the local value, so each shape falls back to the stroke and
            // opacity that its XAML or style supplies.
            this.Line1.ClearValue(Shape.StrokeProperty);
            this.Line1.ClearValue(UIElement.OpacityProperty);
            this.Line1Pointer2.ClearValue(Shape.StrokeProperty);
            this.Line1Pointer1.ClearValue(Shape.StrokeProperty);
            this.Line1Pointercircle.ClearValue(Shape.StrokeProperty);

            this.ScrollClickLine.ClearValue(Shape.StrokeProperty);
            this.ScrollClickLine.ClearValue(UIElement.OpacityProperty);
            this.ScrollClickLinePointer2.ClearValue(Shape.StrokeProperty);
            this.ScrollClickLinePointer1.ClearValue(Shape.StrokeProperty);
            this.ScrollClickLineCircle.ClearValue(Shape.StrokeProperty);

            this.MouseButton5Line.ClearValue(Shape.StrokeProperty);
            this.MouseButton5Line.ClearValue(UIElement.OpacityProperty);
            this.MouseButton5Pointer2.ClearValue(Shape.StrokeProperty);
            this.MouseButton5LinePointer1.ClearValue(Shape.StrokeProperty);
            this.MouseButton5Circle.ClearValue(Shape.StrokeProperty);

            this.MouseButton4Line.ClearValue(Shape.StrokeProperty);
            this.MouseButton4Line.ClearValue(UIElement.OpacityProperty);
            this.MouseButton4Pointer2.ClearValue(Shape.StrokeProperty);
            this.MouseButton4LinePointer1.ClearValue(Shape.StrokeProperty);
            this.MouseButton4Circle.ClearValue(Shape.StrokeProperty);

            this.RightClickLine.ClearValue(Shape.StrokeProperty);
            this.RightClickLine.ClearValue(UIElement.OpacityProperty);
            this.RightClickLinePointer1.ClearValue(Shape.StrokeProperty);
            this.RightClickLinePointer2.ClearValue(Shape.StrokeProperty);
            this.RightClickLinePointerCircle.ClearValue(Shape.StrokeProperty);

            this.ScrollUpLine.ClearValue(Shape.StrokeProperty);
            this.ScrollUpLine.ClearValue(UIElement.OpacityProperty);
            this.ScrollUpLinePointer1.ClearValue(Shape.StrokeProperty);
            this.ScrollUpPointer2.ClearValue(Shape.StrokeProperty);
            this.ScrollUpLinePointerCircle.ClearValue(Shape.StrokeProperty);

            this.ScrollDownLine.ClearValue(Shape.StrokeProperty);
            this.ScrollDownLine.ClearValue(UIElement.OpacityProperty);
            this.ScrollDownLinePointer1.ClearValue(Shape.StrokeProperty);
            this.ScrollDownPointer2.ClearValue(Shape.StrokeProperty);
            this.ScrollDownLinePointerCircle.ClearValue(Shape.StrokeProperty);


            // Dual mode is read from MouseVM.SelectedProfile on every call, so after a dual-mode
            // change the next selection is drawn in the other colour.
            if (((MouseVM)this.DataContext).SelectedProfile.IsDualMode)
            {
                isDualMode = true;
            }

            // A new brush is built on each call and shared by every shape of the chosen set.
            SolidColorBrush stroke = isDualMode ? new SolidColorBrush(UtilityFunctions.ConvertStringToColor("e59400")) : new SolidColorBrush(UtilityFunctions.ConvertStringToColor("44D62C"));
            if (text != null)
            {
                switch (text)
                {
                    case "LeftClickBorder":
                        this.Line1.Stroke = stroke;
                        this.Line1.Opacity = 1;
                        this.Line1Pointer2.Stroke = stroke;
                        this.Line1Pointercircle.Stroke = stroke;
                        // Recording the circle name lets UpdateCircleColors keep this circle
                        // coloured when the pointer hovers over or leaves other tiles.
                        this.selectedCircle = "Line1Pointercircle";
                        // In dual mode Line1Pointer1 keeps its cleared stroke, so only the line,
                        // Line1Pointer2 and the circle are coloured.
                        if (!isDualMode)
                        {
                            this.Line1Pointer1.Stroke = stroke;
                        }
                        break;
                    case "ScrollClickBorder":
                        this.ScrollClickLine.Stroke = stroke;
                        this.ScrollClickLine.Opacity = 1;
                        this.ScrollClickLinePointer2.Stroke = stroke;
                        this.ScrollClickLineCircle.Stroke = stroke;
                        this.selectedCircle = "ScrollClickLineCircle";
                        if (!isDualMode)
                        {
                            this.ScrollClickLinePointer1.Stroke = stroke;
                        }
                        break;
                    // For ScrollUp, ScrollDown and RightClick the segment left uncoloured in dual
                    // mode is Pointer2; for the other four tiles it is Pointer1.
                    case "ScrollUpBorder":
                        this.ScrollUpLine.Stroke = stroke;
                        this.ScrollUpLine.Opacity = 1;
                        this.ScrollUpLinePointer1.Stroke = stroke;
                        this.ScrollUpLinePointerCircle.Stroke = stroke;
                        this.selectedCircle = "ScrollUpLinePointerCircle";
                        if (!isDualMode)
                        {
                            this.ScrollUpPointer2.Stroke = stroke;
                        }
                        break;
                    case "ScrollDownBorder":
                        this.ScrollDownLine.Stroke = stroke;
                        this.ScrollDownLine.Opacity = 1;
                        this.ScrollDownLinePointer1.Stroke = stroke;
                        this.ScrollDownLinePointerCircle.Stroke = stroke;
                        this.selectedCircle = "ScrollDownLinePointerCircle";
                        if (!isDualMode)
                        {
                            this.ScrollDownPointer2.Stroke = stroke;
                        }
                        break;
                    case "MouseButton5Border":
                        this.MouseButton5Line.Stroke = stroke;
                        this.MouseButton5Line.Opacity = 1;
                        this.MouseButton5Pointer2.Stroke = stroke;
                        this.MouseButton5Circle.Stroke = stroke;
                        this.selectedCircle = "MouseButton5Circle";
                        if (!isDualMode)
                        {
                            this.MouseButton5LinePointer1.Stroke = stroke;
                        }
                        break;
                    case "MouseButton4Border":
                        this.MouseButton4Line.Stroke = stroke;
                        this.MouseButton4Line.Opacity = 1;
                        this.MouseButton4Pointer2.Stroke = stroke;
                        this.MouseButton4Circle.Stroke = stroke;
                        this.selectedCircle = "MouseButton4Circle";
                        if (!isDualMode)
                        {
                            this.MouseButton4LinePointer1.Stroke = stroke;
                        }
                        break;
                    case "RightClickBorder":
                        this.RightClickLine.Stroke = stroke;
                        this.RightClickLine.Opacity = 1;
                        this.RightClickLinePointer1.Stroke = stroke;
                        this.RightClickLinePointerCircle.Stroke = stroke;
                        this.selectedCircle = "RightClickLinePointerCircle";
                        if (!isDualMode)
                        {
                            this.RightClickLinePointer2.Stroke = stroke;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Turns a tile's TextBlock name into the ButtonKey used by the button models; for example
        /// 'MouseButton5txt' gives 'MouseButton5' and 'Nexttxt' gives 'Button5'. Any name not
        /// listed returns an empty string, and the click handler then finds no matching button.
        /// </summary>
        public string GetButtonActionName(string ButtonName)
        {
            string foundMapping = "";
            switch (ButtonName)
            {
                case "LeftClicktxt":
                    foundMapping = "LeftClick";
                    break;
                case "ScrollClicktxt":
                    foundMapping = "ScrollClick";
                    break;
                case "SensitivityStageUptxt":
                    foundMapping = "SensitivityStageUp";
                    break;
                case "MouseButton5txt":
                    foundMapping = "MouseButton5";
                    break;
                case "MouseButton4txt":
                    foundMapping = "MouseButton4";
                    break;
                case "SensitivityStageDowntxt":
                    foundMapping = "SensitivityStageDown";
                    break;
                case "RightClicktxt":
                    foundMapping = "RightClick";
                    break;
                case "ScrollUptxt":
                    foundMapping = "ScrollUp";
                    break;
                case "ScrollDowntxt":
                    foundMapping = "ScrollDown";
                    break;
                case "Nexttxt":
                    foundMapping = "Button5";
                    break;
                case "Previoustxt":
                    foundMapping = "Button4";
                    break;
            }
            return foundMapping;
        }

        /// <summary>
        /// Shared left-button handler for the tiles. It takes the action name from the Border's
        /// TextBlock child, pushes it to the mouse model's ButtonActionName and, in macro mode, can
        /// move the IsFocused flag to the clicked button. It styles the tile as selected when the
        /// dirty-changes handler returns false or when in macro mode. The Border's child must be a
        /// TextBlock.
        /// </summary>
        private void LeftClickborder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Nothing happens without a selected profile on the view model.
            if (((MouseVM)this.DataContext).SelectedProfile != null)
            {
                Border currentElement = (Border)sender;
                TextBlock txtName = currentElement.Child as TextBlock;
                var actionName = GetButtonActionName(txtName.Name);

                // Finds the button in the TOP VIEW group by key, ignoring case. radioClicked is
                // null when the name mapped to an empty string or the key is absent; in that case
                // only the styling steps below run.
                var radioClicked = ((MouseVM)this.DataContext).SelectedProfile.GetSetButtonGroup.Where(a => a.GroupName.Equals("TOP VIEW")).FirstOrDefault().ButtonList.Where(u => u.ButtonKey.ToLower() == actionName.ToLower()).FirstOrDefault();
                if (radioClicked != null)
                {
                    // Outside macro mode the action name is always pushed. It is first set to
                    // 'dummy' and then to the real name, so the second assignment changes the
                    // value even when the same tile is clicked twice in a row, and anything that
                    // reacts to a changed value sees every click.
                    if (!IsFromMacro)
                    {
                        ((MouseVM)this.DataContext).GetMouse.ButtonActionName = "dummy";
                        ((MouseVM)this.DataContext).GetMouse.ButtonActionName = actionName;
                    }
                    else
                    {
                        // In macro mode, a button mapped to something other than this macro is
                        // handled like a normal click. A button that is unmapped, or already holds
                        // this macro, receives the focus instead.
                        if (radioClicked.IsMapped && (radioClicked.AssignmentValue != this.MacroName))
                        {
                            ((MouseVM)this.DataContext).GetMouse.ButtonActionName = "dummy";
                            ((MouseVM)this.DataContext).GetMouse.ButtonActionName = actionName;
                        }
                        else
                        {
                            // IsFocused is cleared on every button of every group before it is set
                            // on the clicked one, so at most one button is focused.
                            // AssignmentBinding later reads that flag to restore the selected
                            // tile.
                            foreach (ButtonGroup item in ((MouseVM)this.DataContext).SelectedProfile.GetSetButtonGroup)
                            {
                                // ToList gives a List, so its ForEach method can be used to clear
                                // the flag on every button in the group.
                                item.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                            }
                            radioClicked.IsFocused = true;
                            ((MouseVM)this.DataContext).GetMouse.ButtonActionName = "dummy";
                            ((MouseVM)this.DataContext).GetMouse.ButtonActionName = actionName;
                        }
                    }
                }
                UpdateZIndex(currentElement.Name);
                // CheckDirtyChanges?.Invoke() yields null when nothing is subscribed, and null ==
                // false is false, so without a handler this branch never styles the tile. A
                // handler must return false for the selected look to be applied here.
                if (CheckDirtyChanges?.Invoke() == false)
                {
                    UpdateHoverStyle(currentElement);
                    updateSelectedStyle(currentElement);
                    this.UpdateSelectionStyle(currentElement.Name);
                }
                // Macro mode styles the tile regardless of the dirty-changes check; when both
                // conditions hold, the same three calls run twice and give the same result.
                if (IsFromMacro)
                {
                    UpdateHoverStyle(currentElement);
                    updateSelectedStyle(currentElement);
                    this.UpdateSelectionStyle(currentElement.Name);
                }
            }
        }

        /// <summary>
        /// Hover feedback. The tile gets the hover background unless it is selected, its pointer
        /// circle takes the stroke colour, and every other circle except the selected one is
        /// cleared.
        /// </summary>
        private void LeftClickBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            if (((MouseVM)this.DataContext).SelectedProfile != null)
            {

                Border currentElement = (Border)sender;
                UpdateHoverStyle(currentElement);
                this.UpdateCircleColors(currentElement.Name);
                UpdateZIndex(currentElement.Name);
            }
        }


        public void UpdateZIndex(string text)
        {
            ButtonModel popUpOpened = ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(x => x.IsFocused).FirstOrDefault();
            if(text != "SensitivityStageUpBorder")
            {
                if (popUpOpened?.ButtonKey == "SensitivityStageUp" && popUpOpened?.IsFocused == true)
                {
                   
                }
            }
        }

        /// <summary>
        /// Clears the stroke of every pointer circle except the one named in selectedCircle, then
        /// colours the circle of the named tile with the same dual-mode stroke that
        /// UpdateSelectionStyle uses. For example, with ScrollUp selected, hovering
        /// RightClickBorder leaves both the ScrollUp and RightClick circles coloured, and leaving
        /// it (null) clears the RightClick circle again.
        /// </summary>
        private void UpdateCircleColors(string text)
        {
            bool isDualMode = false;

            // selectedCircle holds a shape name, so the comparison is by Name. When it is null,
            // every circle is cleared.
            if (this.selectedCircle != this.Line1Pointercircle.Name)
            {
                this.Line1Pointercircle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.ScrollClickLineCircle.Name)
            {
                this.ScrollClickLineCircle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.MouseButton5Circle.Name)
            {
                this.MouseButton5Circle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.MouseButton4Circle.Name)
            {
                this.MouseButton4Circle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.RightClickLinePointerCircle.Name)
            {
                this.RightClickLinePointerCircle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.ScrollUpLinePointerCircle.Name)
            {
                this.ScrollUpLinePointerCircle.ClearValue(Shape.StrokeProperty);
            }
            if (this.selectedCircle != this.ScrollDownLinePointerCircle.Name)
            {
                this.ScrollDownLinePointerCircle.ClearValue(Shape.StrokeProperty);
            }


            // Read on every hover, like in UpdateSelectionStyle, so hover and selection strokes
            // always share the current mode's colour.
            if (((MouseVM)this.DataContext).SelectedProfile.IsDualMode)
            {
                isDualMode = true;
            }

            SolidColorBrush stroke = isDualMode ? new SolidColorBrush(UtilityFunctions.ConvertStringToColor("e59400")) : new SolidColorBrush(UtilityFunctions.ConvertStringToColor("44D62C"));
            if (text != null)
            {
                switch (text)
                {
                    case "LeftClickBorder":
                        this.Line1Pointercircle.Stroke = stroke;
                        break;
                    case "ScrollClickBorder":
                        this.ScrollClickLineCircle.Stroke = stroke;
                        break;
                    case "MouseButton5Border":
                        this.MouseButton5Circle.Stroke = stroke;
                        break;
                    case "MouseButton4Border":
                        this.MouseButton4Circle.Stroke = stroke;
                        break;
                    case "RightClickBorder":
                        this.RightClickLinePointerCircle.Stroke = stroke;
                        break;
                    case "ScrollUpBorder":
                        this.ScrollUpLinePointerCircle.Stroke = stroke;
                        break;
                    case "ScrollDownBorder":
                        this.ScrollDownLinePointerCircle.Stroke = stroke;
                        break;
                }
            }
        }

        /// <summary>
        /// Makes the given tile the only one with a background: every other tile becomes
        /// transparent and loses its effect, then the given tile gets the solidTileBackground
        /// resource. removeStyles and UpdateHoverStyle look for that brush to recognise the
        /// selected tile, so it has to stay different from the hover brush.
        /// </summary>
        private void updateSelectedStyle(Border currentElement)
        {
            if (currentElement.Name != this.LeftClickBorder.Name)
            {
                this.LeftClickBorder.Background = Brushes.Transparent;
                this.LeftClickBorder.Effect = null;
            }
            if (currentElement.Name != this.ScrollClickBorder.Name)
            {
                this.ScrollClickBorder.Background = Brushes.Transparent;
                this.ScrollClickBorder.Effect = null;
            }
            if (currentElement.Name != this.MouseButton5Border.Name)
            {
                this.MouseButton5Border.Background = Brushes.Transparent;
                this.MouseButton5Border.Effect = null;
            }
            if (currentElement.Name != this.MouseButton4Border.Name)
            {
                this.MouseButton4Border.Background = Brushes.Transparent;
                this.MouseButton4Border.Effect = null;
            }

            if (currentElement.Name != this.RightClickBorder.Name)
            {
                this.RightClickBorder.Background = Brushes.Transparent;
                this.RightClickBorder.Effect = null;
            }

            if (currentElement.Name != this.ScrollUpBorder.Name)
            {
                this.ScrollUpBorder.Background = Brushes.Transparent;
                this.ScrollUpBorder.Effect = null;
            }

            if (currentElement.Name != this.ScrollDownBorder.Name)
            {
                this.ScrollDownBorder.Background = Brushes.Transparent;
                this.ScrollDownBorder.Effect = null;
            }
             // This exact brush object is what removeStyles and UpdateHoverStyle compare against,
             // which lets them leave the selected tile alone.
             currentElement.Background = Application.Current.TryFindResource("solidTileBackground") as Brush;
            
        }


        /// <summary>
        /// removeStyles first resets the tile unless it is selected. A tile that is not selected
        /// then gets the hover background and corners rounded to 5; a selected tile keeps its tile
        /// background unchanged.
        /// </summary>
        private void UpdateHoverStyle(Border currentElement)
        {
             removeStyles(currentElement);
            // Brush has no equality override, so != compares references. The test therefore
            // depends on the border holding the same brush instance that TryFindResource returns
            // for solidTileBackground.
            if (currentElement.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                currentElement.Background = Application.Current.TryFindResource("solidCustomizedControlBackground") as Brush;
                currentElement.CornerRadius = new CornerRadius(5);
            }
        }
        /// <summary>
        /// On leaving, the tile's hover background is removed while a selected tile keeps its
        /// background, and UpdateCircleColors(null) clears every circle except the selected one.
        /// </summary>
        private void LeftClickBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            if (((MouseVM)this.DataContext).SelectedProfile != null)
            {
                Border currentElement = (Border)sender;
                removeStyles(currentElement);
                this.UpdateCircleColors(null);
                UpdateZIndex(null);
            }

        }



        /// <summary>
        /// Resets only the tile whose Name matches the argument, and only when that tile does not
        /// carry the selected background, so hover changes never remove the selection. Each check
        /// compares names, so nothing changes unless the argument is one of the seven tile Borders.
        /// </summary>
        private void removeStyles(Border currentElement)
        {
            if (currentElement.Name == LeftClickBorder.Name && this.LeftClickBorder.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                LeftClickBorder.Background = Brushes.Transparent;
                LeftClickBorder.Effect = null;
            }
            if (currentElement.Name == ScrollClickBorder.Name && this.ScrollClickBorder.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                ScrollClickBorder.Background = Brushes.Transparent;
                ScrollClickBorder.Effect = null;
            }
            if (currentElement.Name == MouseButton5Border.Name && this.MouseButton5Border.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                MouseButton5Border.Background = Brushes.Transparent;
                MouseButton5Border.Effect = null;
            }
            if (currentElement.Name == MouseButton4Border.Name && this.MouseButton4Border.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                MouseButton4Border.Background = Brushes.Transparent;
                MouseButton4Border.Effect = null;
            }


            if (currentElement.Name == RightClickBorder.Name && this.RightClickBorder.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                RightClickBorder.Background = Brushes.Transparent;
                RightClickBorder.Effect = null;
            }
            if (currentElement.Name == ScrollUpBorder.Name && this.ScrollUpBorder.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                ScrollUpBorder.Background = Brushes.Transparent;
                ScrollUpBorder.Effect = null;
            }
            if (currentElement.Name == ScrollDownBorder.Name && this.ScrollDownBorder.Background != Application.Current.TryFindResource("solidTileBackground") as Brush)
            {
                ScrollDownBorder.Background = Brushes.Transparent;
                ScrollDownBorder.Effect = null;
            }
            
        }


        /// <summary>
        /// Sets all seven tiles to transparent with no effect, including the selected one. After
        /// this call removeStyles and UpdateHoverStyle treat every tile as unselected until
        /// updateSelectedStyle runs again.
        /// </summary>
        private void updateStylesOnLoad()
        {
            this.LeftClickBorder.Background = Brushes.Transparent;
            this.LeftClickBorder.Effect = null;
            this.ScrollClickBorder.Background = Brushes.Transparent;
            this.ScrollClickBorder.Effect = null;
            this.MouseButton5Border.Background = Brushes.Transparent;
            this.MouseButton5Border.Effect = null;
            this.MouseButton4Border.Background = Brushes.Transparent;
            this.MouseButton4Border.Effect = null;
            this.RightClickBorder.Background = Brushes.Transparent;
            this.RightClickBorder.Effect = null;
            this.ScrollUpBorder.Background = Brushes.Transparent;
            this.ScrollUpBorder.Effect = null;
            this.ScrollDownBorder.Background = Brushes.Transparent;
            this.ScrollDownBorder.Effect = null;
        }
        # endregion

        private void btnCacelConfirmation_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        private void btnSaveConfirmation_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Decides whether a tile's tooltip may open. A disabled tile whose label equals the
        /// LeftClick resource (ignoring case) gets the LeftClickToolTip text and may open.
        /// Otherwise opening is cancelled through e.Handled when the tooltip is null or empty, or
        /// is neither a TextBlock with text nor a string different from LeftClickToolTip.
        /// </summary>
        private void ScrollClickBorder_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // This branch covers the tile that SetDisabledState locked because it holds the last
            // left click. Its label text is compared with the resource in lower case.
            if (!(sender as Border).IsEnabled && ((TextBlock)((sender as Border).Child)).Text.ToLower() == ((string)Application.Current.TryFindResource("LeftClick")).ToLower())
            {
                (sender as Border).ToolTip = (string)Application.Current.TryFindResource("LeftClickToolTip");
                return;
            }
            // Because && binds tighter than ||, the test reads: null, OR empty text, OR (not a
            // non-empty TextBlock AND not a string other than LeftClickToolTip). So a device
            // tooltip string opens, the empty string from ResetTooltips is cancelled, and a
            // LeftClickToolTip string left on a tile that is enabled again is cancelled.
            if ((sender as Border).ToolTip == null || string.IsNullOrEmpty((sender as Border).ToolTip.ToString()) || (!((sender as Border).ToolTip is TextBlock) || string.IsNullOrEmpty(((TextBlock)(sender as Border).ToolTip).Text)) && (!((sender as Border).ToolTip is string) || ((sender as Border).ToolTip as string).ToLower() == ((string)Application.Current.TryFindResource("LeftClickToolTip")).ToLower()))
                e.Handled = true;

        }
        #region ICustomize View Methods
        /// <summary>
        /// Stores the macro flag on this control and copies it into the mouse model of the given
        /// data context. GetIsFromMacro reads it back from the model, not from this field, so the
        /// two are set together.
        /// </summary>
        public void SetIsFromMacro(bool isFromMacro, object datacontext)
        {
            this.IsFromMacro = isFromMacro;
            ((MouseVM)datacontext).GetMouse.IsFromMacro = this.IsFromMacro;
        }

        /// <summary>
        /// The click handler compares button assignments with this name while in macro mode.
        /// </summary>
        public void SetMacroName(string macroName)
        {
            this.MacroName = macroName;
        }

        public UserControl GetUserContrl()
        {
            return this;
        }

        /// <summary>
        /// Empties the view model's GetProfileList, which needs DataContext to already hold a
        /// MouseVM.
        /// </summary>
        public void ClearProfileList()
        {
            ((MouseVM)this.DataContext).GetProfileList.Clear();
        }

        /// <summary>
        /// Wraps the contract profile in a new MouseProfile, copying its Name into
        /// ProfileNameLocal, and assigns that one object to both the mouse model and the view
        /// model. Dual-mode checks read MouseVM.SelectedProfile while assignments are read through
        /// GetMouse.SelectedProfile, so both need to point at the same profile object.
        /// </summary>
        public void SetSelectedProfile(Contract.Common.Profile objProfile, object datacontext)
        {
            Model.MouseProfile objSelectedProfile = new Model.MouseProfile();
            objSelectedProfile.DeviceProfile = objProfile;
            objSelectedProfile.ProfileNameLocal = objProfile.Name;
            ((MouseVM)datacontext).GetMouse.SelectedProfile = objSelectedProfile;
            ((MouseVM)datacontext).SelectedProfile = objSelectedProfile;
        }

        /// <summary>
        /// Methods that read DataContext cast it to MouseVM, so the object set here needs to be
        /// one.
        /// </summary>
        public void SetDataContext(object objDataContext)
        {
            this.DataContext = objDataContext;
        }

        /// <summary>
        /// Returns the contract profile held by the selected MouseProfile, which is the object
        /// stored there by SetSelectedProfile or SetProfileOnProfileChangeMapping.
        /// </summary>
        public Contract.Common.Profile GetSelectedProfile()
        {
            return ((MouseVM)this.DataContext).GetMouse.SelectedProfile.DeviceProfile;
        }

        public object GetDeviceObject()
        {
            return ((MouseVM)this.DataContext).GetMouse;
        }

        /// <summary>
        /// Adds a new MouseProfile wrapper for the profile to the mouse model's list, which
        /// SetProfileOnProfileChangeMapping later searches by ProfileId. Adding the same profile
        /// twice gives two wrappers, and that lookup takes the first.
        /// </summary>
        public void AddProfileInProfileList(Contract.Common.Profile objProfile, object datacontext)
        {
            Model.MouseProfile objSelectedProfile = new Model.MouseProfile();
            objSelectedProfile.DeviceProfile = objProfile;
            objSelectedProfile.ProfileNameLocal = objProfile.Name;
            ((MouseVM)datacontext).GetMouse.GetProfileList.Add(objSelectedProfile);
        }

        /// <summary>
        /// Reads the flag that SetIsFromMacro wrote into the model of the given context.
        /// </summary>
        public bool GetIsFromMacro(object datacontext)
        {
            return ((MouseVM)datacontext).GetMouse.IsFromMacro;
        }

        /// <summary>
        /// Adopts the passed data context when none is set yet, then returns the action name from
        /// the passed context's mouse model; the click handler sets that value after its 'dummy'
        /// step.
        /// </summary>
        public string GetButtonActionName(object datacontext)
        {
            if (this.DataContext == null)
            {
                this.DataContext = datacontext;
            }
            return ((MouseVM)datacontext).GetMouse.ButtonActionName;
        }


        /// <summary>
        /// Returns the selected profile's button groups from this control's own DataContext; the
        /// argument is not read.
        /// </summary>
        public object GetSetButtonGroup(object datacontext)
        {
            return ((MouseVM)this.DataContext).GetMouse.SelectedProfile.GetSetButtonGroup;
        }

        /// <summary>
        /// Sets dual mode on the view model's selected profile. UpdateSelectionStyle,
        /// UpdateCircleColors, SetEnableState and the hyper-shift checks read it on their next run;
        /// the tiles are not restyled here.
        /// </summary>
        public void SetIsDual(bool isDual, object datacontext)
        {
            ((MouseVM)datacontext).SelectedProfile.IsDualMode = isDual;
        }

        /// <summary>
        /// Turns stored mappings into button-model state. For each mapping whose IsHyperShift
        /// matches the argument, and for each group, it derives a ButtonKey from the hardware
        /// input, finds the matching buttons and, on the first one, sets AssignmentValue, the
        /// selected FunctionList entry, ButtonAssignmentModel and Assignment. Default mappings set
        /// only text and the default function; non-default ones also set IsMapped.
        /// objKeyMappingList must be loaded first.
        /// </summary>
        private void GetKeyMappings(System.Collections.ObjectModel.ObservableCollection<ButtonGroup> objGroups, bool isHyperShift)
        {

            // Filtering on IsHyperShift lets the same routine fill either the normal or the
            // hyper-shift layer of the given groups.
            foreach (Contract.MappingsLib.Mapping objMapping in this.objKeyMappingList.MappingList.Where(p => p.IsHyperShift == isHyperShift))
            {
                foreach (ButtonGroup objGrp in objGroups)
                {
                    // ButtonKey starts empty and stays empty when no input below matches; in that
                    // case only a button whose key is empty after removing spaces would be picked.
                    string ButtonKey = string.Empty;
                    // Mouse inputs (clicks, scrolls, thumb buttons) are tested first through
                    // MouseInput, and the DKMInput sensitivity inputs only when none of them
                    // matches. For example, a mapping whose MouseInput text equals the
                    // ThumbButtonForward string targets the MouseButton5 key.
                    if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.LeftClick))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.LeftClick);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.Scroll))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClick);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.ScrollUp))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.ScrollUp);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.ScrollDown))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.ScrollDown);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.ThumbButtonForward))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.MouseButton5);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.ThumbButtonBackward))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.MouseButton4);
                    }
                    else if (objMapping.MouseInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.RightClick))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.RightClick);
                    }
                    else if (objMapping.DKMInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.DPIStageUp))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.SensitivityStageUp);
                    }
                    else if (objMapping.DKMInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.DPICycle))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.SensitivityStageDown);
                    }
                    else if (objMapping.DKMInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.DPIStageTarget))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.SensitivityStageTarget);
                    }
                    else if (objMapping.DKMInput.ToString() == Common.UtilityFunctions.GetStringValue(HardwareKeyType.DPIStageDirect))
                    {
                        ButtonKey = Common.UtilityFunctions.GetStringValue(ButtonKeyType.SensitivityStageDirect);
                    }


                    // Spaces are removed from the model's key before comparing, so a stored key
                    // with spaces still matches the space-free key string.
                    IEnumerable<ButtonModel> picked = objGrp.ButtonList.Where(p => p.ButtonKey.Replace(" ", "").Equals(ButtonKey));


                    // Only the first matching button is updated, even when several match.
                    if (picked.Count() > 0)
                    {
                        // This lookup of the default function ignores case, while the loops below
                        // compare FunctionName exactly with upper-case names such as 'DEFAULT'.
                        IEnumerable<AssignmentFunctions> picked2 = picked.FirstOrDefault().FunctionList.Where(p => p.FunctionName.ToLower().Equals("default"));
                        // Default mappings are applied only when the button offers a 'default'
                        // function, and they do not set IsMapped.
                        if (objMapping.IsDefault)
                        {
                            if (picked2.Count() > 0)
                            {

                                // Sensitivity defaults take their text from the sensitivity
                                // assignment, select the DEFAULT function, and get a fresh
                                // DefaultModel with the default Assignment string.
                                if (objMapping.MappingGroup == MappingGroup.SensitivityGroup)
                                {
                                    if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensorResolutionX)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityX);
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensorResolutionY)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityY);
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageDown)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageDown);
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageDownCycle)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageDownNoCycle);
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageUp)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageUp);
                                    }
                                    else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageUpCycle)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageUpNoCycle);
                                    }
                                    // Selects only the functions named exactly 'DEFAULT' and
                                    // clears the rest, so a single function is shown as chosen.
                                    foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                    {
                                        if (assignment.FunctionName != "DEFAULT")
                                        {
                                            assignment.IsSelected = false;
                                        }
                                        else
                                        {
                                            assignment.IsSelected = true;
                                        }
                                    }
                                    picked.FirstOrDefault().ButtonAssignmentModel = new Model.DefaultModel();
                                    picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.DefaultAssignment);
                                }
                                else
                                {
                                    // Other defaults select the first 'default' function and take
                                    // the text of the mouse assignment; a mouse assignment not
                                    // listed leaves AssignmentValue as it was.
                                    picked2.First().IsSelected = true;
                                    if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.LeftClick)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.LeftClick);
                                    }
                                    if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MiddleClick)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MiddleClick);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.RightClick)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.RightClick);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseButton4)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MouseButton4);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseButton5)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MouseButton5);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseScrollDown)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ScrollDown);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseScrollUp)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ScrollUp);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.ClickNoCycle)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ClickNoCycle);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.RightClickNoCycle)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.RightClickNoCycle);
                                    }
                                    else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.DoubleClick)
                                    {
                                        picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.DoubleClick);
                                    }
                                }

                            }
                        }
                        else
                        {
                            // Non-default mappings: each MappingGroup sets the text, selects only
                            // the functions with the group's upper-case name and clears the
                            // others, then stores a new assignment model and Assignment string. A
                            // group not listed here still reaches IsMapped = true with the
                            // button's earlier values.
                            if (objMapping.MappingGroup == MappingGroup.SensitivityGroup)
                            {
                                if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensorResolutionX)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityX);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensorResolutionY)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityY);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageDown)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageDown);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageDownCycle)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageDownNoCycle);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageUp)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageUp);
                                }
                                else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.SensitivityStageUpCycle)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(SensitivityAssignmentType.SensitivityStageUpNoCycle);
                                }
                                // Same selection rule as the other groups, keyed on the name
                                // 'SENSITIVITY'.
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "SENSITIVITY")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                // The sensitivity model is built with false passed to its
                                // constructor and then given the mapping's Independent flag and X
                                // and Y values, so the button carries the stored stage values
                                // rather than the model's defaults.
                                Model.SensitivityModel objSensitivity = new Model.SensitivityModel(Convert.ToBoolean(false));
                                objSensitivity.Stage.IsXYSensitivityEnabled = objMapping.SensitivityGroup.Independent;
                                objSensitivity.Stage.XValue = Convert.ToInt32(objMapping.SensitivityGroup.X);
                                objSensitivity.Stage.YValue = Convert.ToInt32(objMapping.SensitivityGroup.Y);
                                picked.FirstOrDefault().ButtonAssignmentModel = objSensitivity;
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Sensitivity);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.MouseGroup)
                            {
                                // Mouse assignments select the 'MOUSE' function before the text is
                                // chosen below.
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "MOUSE")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                // An assignment not listed keeps the previous AssignmentValue but
                                // still selects MOUSE and sets the mouse Assignment string.
                                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.LeftClick)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.LeftClick);
                                }
                                if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MiddleClick)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MiddleClick);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.RightClick)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.RightClick);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseButton4)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MouseButton4);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseButton5)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.MouseButton5);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseScrollDown)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ScrollDown);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.MouseScrollUp)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ScrollUp);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.ClickNoCycle)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.ClickNoCycle);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.RightClickNoCycle)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.RightClickNoCycle);
                                }
                                else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.DoubleClick)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MouseAssignmentType.DoubleClick);
                                }
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.MouseAssignment);
                                // Mouse assignments also copy turbo state: IsTurbo becomes
                                // TurboMode.IsEnabled and KeysPerSecond becomes TurboSpeed.
                                picked.FirstOrDefault().TurboMode.IsEnabled = objMapping.MouseGroup.TurboMode.IsTurbo;
                                picked.FirstOrDefault().TurboMode.TurboSpeed = objMapping.MouseGroup.TurboMode.KeysPerSecond;
                            }

                            else if (objMapping.MappingGroup == MappingGroup.Windows8CharmsGroup)
                            {
                                // Each charm assignment maps to its own display string; the stored
                                // model is a fresh Windows8CharmsModel, so the text alone tells
                                // which charm is set.
                                if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.None)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.None);
                                }
                                if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.OpenCharmsBar)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.OpenCharmsBar);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.DeviceCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.DeviceCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.GameClipCommandCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.GameClipCommandCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.ScreenCaptureCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.ScreenCaptureCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.GameBroadcastingCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.GameBroadcastingCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.SearchCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.SearchCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.ShareCharm)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.ShareCharm);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.ShowExtendedQuickLaunchCharmLeft)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.ShowExtendedQuickLaunchCharmLeft);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.ShowExtendedQuickLaunchCharmRight)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.ShowExtendedQuickLaunchCharmRight);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.WindowsStartScreen)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.WindowsStartScreen);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.WindowsSwitcherLeft)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.WindowsSwitcherLeft);
                                }
                                else if (objMapping.Windows8CharmsGroup.Windows8CharmsAssignment == Windows8CharmsAssignment.WindowsSwitcherRight)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(Windows8CharmsAssignmentType.WindowsSwitcherRight);
                                }
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "WINDOWS 8 CHARMS")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.Windows8CharmsModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Windows8Charms);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.WindowsShortcutsGroup)
                            {
                                // Shortcut text comes from the assignment; the model is a fresh
                                // WindowsShortcutsModel, so here too the text alone identifies
                                // which shortcut is set.
                                if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.TaskViewWindowsshortcut)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.TaskView);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.DisplaySwitcherWindowsshortcut)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.DisplaySwitcher);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.VoiceCapture)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.VoiceCapture);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Settings)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.Settings);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.None)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.None);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.SearchWindows)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.SearchWindows);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.OpenWindows)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.OpenWindows);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.FileExplorer)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.FileExplorer);
                                }
                                else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.All)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(WindowsShortcutAssignmentType.All);
                                }
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "WINDOWS SHORTCUTS")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.WindowsShortcutsModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.WindowsShortcut);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.ProfileGroup)
                            {
                                // Switch-profile mappings show the target profile's Name as stored
                                // in the mapping.
                                picked.FirstOrDefault().AssignmentValue = objMapping.ProfileGroup.Name;
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "SWITCH PROFILE")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.SwitchProfileModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Profile);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.MacroGroup)
                            {
                                // The macro client is opened only for macro mappings and is
                                // disposed at the end of the block. The name lookup matches on the
                                // macro's Guid; when nothing matches, AssignmentValue keeps its
                                // earlier text while the MACRO function and model are still
                                // applied.
                                using (objMacroClient = new MacroClient())
                                {
                                    List<Macro> objMacroList = new List<Macro>();
                                    objMacroList = objMacroClient.GetAllNameAndIdOnly();
                                    if (objMacroList.Find(p => p.Guid == objMapping.MacroGroup.Id) != null)
                                        picked.FirstOrDefault().AssignmentValue = objMacroList.Find(p => p.Guid == objMapping.MacroGroup.Id).Name;
                                    foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                    {
                                        if (assignment.FunctionName != "MACRO")
                                        {
                                            assignment.IsSelected = false;
                                        }
                                        else
                                        {
                                            assignment.IsSelected = true;
                                        }
                                    }
                                    MacrosConfigrationModel objMacroParam = new MacrosConfigrationModel();
                                    {
                                        // RepeatCount is copied as stored. An option not listed
                                        // below leaves SelectedPlybackOption as the model's
                                        // constructor set it.
                                        objMacroParam.RepeatCount = objMapping.MacroGroup.RepeatCount;
                                        // The model shows the playback option saved in the mapping.
                                        if (objMapping.MacroGroup.MacroPlaybackOption == MacroPlaybackOption.UntilReleases)
                                        {
                                            objMacroParam.SelectedPlybackOption = new PlaybackOptionDetails { Option = Common.UtilityFunctions.GetStringValue(PlayBackOptionsEnum.UntilRelease) };
                                        }
                                        else if (objMapping.MacroGroup.MacroPlaybackOption == MacroPlaybackOption.DontRepeat)
                                        {
                                            objMacroParam.SelectedPlybackOption = new PlaybackOptionDetails { Option = Common.UtilityFunctions.GetStringValue(PlayBackOptionsEnum.DontRepeat) };
                                        }
                                        else if (objMapping.MacroGroup.MacroPlaybackOption == MacroPlaybackOption.RepeatSpecific)
                                        {
                                            objMacroParam.SelectedPlybackOption = new PlaybackOptionDetails { Option = Common.UtilityFunctions.GetStringValue(PlayBackOptionsEnum.RepeatX) };
                                        }
                                        else if (objMapping.MacroGroup.MacroPlaybackOption == MacroPlaybackOption.RepeatUntilReleases)
                                        {
                                            objMacroParam.SelectedPlybackOption = new PlaybackOptionDetails { Option = Common.UtilityFunctions.GetStringValue(PlayBackOptionsEnum.RepeatUntilRelease) };
                                        }
                                        else if (objMapping.MacroGroup.MacroPlaybackOption == MacroPlaybackOption.Repeat)
                                        {
                                            objMacroParam.SelectedPlybackOption = new PlaybackOptionDetails { Option = Common.UtilityFunctions.GetStringValue(PlayBackOptionsEnum.RepeatUnlimited) };
                                        }
                                        picked.FirstOrDefault().ButtonAssignmentModel = objMacroParam;
                                        picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Macro);
                                    }
                                }

                            }
                            else if (objMapping.MappingGroup == MappingGroup.MultimediaGroup)
                            {

                                // Multimedia text comes from the assignment; LaunchMedia and
                                // CalculatorLaunch both produce the launch-media text.
                                if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.PlayPauseMedia)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.PlayPause);
                                }
                                if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.StopMedia)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.StopMedia);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.MuteVolume)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.MuteVolume);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.NextTrack)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.NextTrack);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.PreviousTrack)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.PrevTrack);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.VolumeDown)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.VolumeDown);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.VolumeUp)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.VolumeUp);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.LaunchMedia || objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.CalculatorLaunch)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.LaunchMedia);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.ChangeMediaApp)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.MediaApp);
                                }
                                else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.WebBrowser)
                                {
                                    picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(MultimediaAssignmentType.WebBrowser);
                                }
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "MULTIMEDIA")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.WindowsShortcutsModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Multimedia);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.KeyGroup)
                            {
                                // The scancode goes through Convert.ToUInt16, which throws
                                // OverflowException for values outside 0 to 65535, and KeyHelper
                                // turns it into the label text. Turbo settings are then copied as
                                // for mouse assignments.
                                picked.FirstOrDefault().AssignmentValue = new KeyHelper().GetAssignmentText(Convert.ToUInt16(objMapping.KeyGroup.KeyAssignment.Scancode));
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "KEYBOARD FUNCTION")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.KeyboardFunctionModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.KeyboardFunction);
                                picked.FirstOrDefault().TurboMode.IsEnabled = objMapping.KeyGroup.TurboMode.IsTurbo;
                                picked.FirstOrDefault().TurboMode.TurboSpeed = objMapping.KeyGroup.TurboMode.KeysPerSecond;
                            }
                            else if (objMapping.MappingGroup == MappingGroup.DisableGroup)
                            {
                                // Disabled buttons show the literal text 'Disable', not a resource
                                // string.
                                picked.FirstOrDefault().AssignmentValue = "Disable";
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "DISABLE")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.DisableModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.Disable);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.LaunchGroup)
                            {
                                // Launch mappings prefer the path and show only the part after the
                                // last backslash: 'C:\Tools\app.exe' gives 'app.exe', and
                                // SelectedProgram is set. With an empty path the URL is shown and
                                // SelectedWebsite is set. If both are empty the text is left
                                // unchanged, and a path without any backslash is shown whole.
                                Model.LaunchProgramsModel objProgram = new Model.LaunchProgramsModel();
                                if (objMapping.LaunchGroup.Path != "")
                                {
                                    string[] assignmentVal = objMapping.LaunchGroup.Path.Split('\\');
                                    var assignment = assignmentVal[(assignmentVal.Length) - 1];
                                    picked.FirstOrDefault().AssignmentValue = assignment;
                                    objProgram.SelectedProgram = true;
                                }
                                else if (objMapping.LaunchGroup.Url != "")
                                {
                                    picked.FirstOrDefault().AssignmentValue = objMapping.LaunchGroup.Url;
                                    objProgram.SelectedWebsite = true;
                                }
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "LAUNCH PROGRAM")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }

                                picked.FirstOrDefault().ButtonAssignmentModel = objProgram;
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.LanchProgram);
                            }
                            else if (objMapping.MappingGroup == MappingGroup.HyperShift_Group)
                            {
                                // Hyper-shift mappings take the text that SetDisabledState and
                                // DisableHyperShiftButton look for when they lock the hyper-shift
                                // tile in dual mode.
                                picked.FirstOrDefault().AssignmentValue = Common.UtilityFunctions.GetStringValue(HyperShiftAssignmentType.IxtelinHyperShift);
                                foreach (AssignmentFunctions assignment in picked.FirstOrDefault().FunctionList)
                                {
                                    if (assignment.FunctionName != "IXTELIN HYPERSHIFT")
                                    {
                                        assignment.IsSelected = false;
                                    }
                                    else
                                    {
                                        assignment.IsSelected = true;
                                    }
                                }
                                picked.FirstOrDefault().ButtonAssignmentModel = new Model.HypershiftModel();
                                picked.FirstOrDefault().Assignment = Common.UtilityFunctions.GetStringValue(AssignmentType.IxtelinHyperShift);
                            }

                            // Set for every non-default mapping whatever its group, so
                            // AssignmentBinding then shows this button's stored text instead of
                            // its default label.
                            picked.FirstOrDefault().IsMapped = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs its work on the UI thread through Dispatcher.Invoke, which blocks the caller until
        /// it finishes, so it can be called from another thread. It finds the profile with the
        /// given ID in this control's mouse profile list and, as SetSelectedProfile does, installs
        /// a fresh MouseProfile wrapping the same DeviceProfile on both the mouse model and the
        /// passed view model. The ID has to be in that list, as filled by AddProfileInProfileList.
        /// </summary>
        public void SetProfileOnProfileChangeMapping(Guid profileID, object datacontext)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The lookup uses this control's DataContext, while the results are written to the
                // datacontext argument.
                var modelProfile = ((MouseVM)this.DataContext).GetMouse.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == profileID);
                Model.MouseProfile objSelectedProfile = new Model.MouseProfile();
                objSelectedProfile.DeviceProfile = modelProfile.DeviceProfile;
                objSelectedProfile.ProfileNameLocal = modelProfile.DeviceProfile.Name;
                ((MouseVM)datacontext).GetMouse.SelectedProfile = objSelectedProfile;
                ((MouseVM)datacontext).SelectedProfile = objSelectedProfile;
            }));
        }
        #endregion

    }
}
