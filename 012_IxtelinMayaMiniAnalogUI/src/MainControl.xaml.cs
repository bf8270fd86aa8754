/*
 * Drives the customization view for one device, keeping on-board memory (OBM) profile slots in
 * step with results the device reports. The constructor that takes a string builds the view model
 * and service clients and loads button groups. It then loads profiles and key mappings on a
 * background worker and raises a macro-data-loaded event when that work ends. The device event
 * handlers drop events for any other product ID and marshal onto the UI thread. There they update
 * the shared sets of pending OBM operation ids and error indexes, hiding the busy animation once
 * nothing is pending. Language, theme and plugged-device changes refresh translations, icon colors
 * and assignment bindings from the selected profile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Threading;
using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.LightingEffectsLib;
using Contract.MappingsLib;
using Contract.MappingState;
using Ixtelin.MayaMiniAnalog.UI;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonView;
using Ixtelin.Synapse3.CommonViews.Customize;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.CommonVMs.Peripheral;
using Ixtelin.Synapse3.GamingModeControl;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.MultimediaInterface;
using Ixtelin.Synapse3.Profile;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.ViewModel;
using UTIL = Ixtelin.Synapse3.Common.UtilityFunctions;
using Ixtelin.Synapse3.TurboModePopUp;
using Ixtelin.Synapse3.CommonVMs.Lighting;
using Ixtelin.Synapse3.CommonViews.LightingEffect;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.Logging;
using Synapse3.Macros.Common.Utilities;
using Ixtelin.Synapse3.CommonViews.Brightness;
using Wpf.AdvancedLightingEffects.UC;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.CommonVMs.QuickMapping;
using Ixtelin.Synapse3.Lighting;
namespace Ixtelin.MayaMiniAnalog.UI
{
	/// <summary>
	/// Interaction logic for MainControl.xaml
	/// </summary>
	public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
	{
		/// <summary>
		/// Win32 call returning the handle of the window that currently has the foreground.
		/// </summary>
		[DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
		static extern IntPtr GetForegroundWindow();
		/// <summary>
		/// Win32 call returning the thread id that owns a window and writing the owning process id
		/// to processId.
		/// </summary>
		[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
		static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

		public Boolean IsFirstRun { get; set; }
		private bool isMouseUp;
		private bool isMouseDown;
		public bool IsMouseDown
		{
			get
			{
				return this.isMouseDown;
			}
			set
			{
				this.isMouseDown = value;
			}
		}
		public bool IsMouseUp
		{
			get
			{
				return this.isMouseUp;
			}
			set
			{
				this.isMouseUp = value;
			}
		}


		List<ushort> scanCode = new List<ushort>();
		List<ushort> virtualKey = new List<ushort>();
		List<ExtendedKey> extendedKey = new List<ExtendedKey>();
		List<Modifier> modifier = new List<Modifier>();
		List<String> pressedKeyName = new List<String>();
		List<string> originalCombination = new List<String>();
		List<Profile> objProfileList = new List<Profile>();
		/// <summary>
		/// Runs at field initialization, before either constructor body, so the current device must
		/// already be set when the control is created, or the Product_ID access throws. The product
		/// ID fills both placeholders, so the resource assembly name and the image file name both
		/// follow the device.
		/// </summary>
		String topViewImage = string.Format("pack://application:,,,/Ixtelin.Synapse3_{0}_0.Resources;component/Images/{1}_0_1.png", ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID, ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID);
		List<string> _keysofNotSupportedForTurbo = new List<string>() { "MEDIA_PREV", "MEDIA_PAUSE_PLAY", "MEDIA_NEXT", "DIAL_CLICK", "DIAL_RIGHT_ROTATION", "DIAL_LEFT_ROTATION" };
		/// <summary>
		/// Built from GetStringValue of the hardware key types in the order BUTTON_1 to BUTTON_4,
		/// then BUTTON_7, then BUTTON_5; BUTTON_6 is not included.
		/// </summary>
		List<String> dkmkeys = new List<string> { UTIL.GetStringValue(HardwareKeyType.BUTTON_1), UTIL.GetStringValue(HardwareKeyType.BUTTON_2),
												   UTIL.GetStringValue(HardwareKeyType.BUTTON_3),UTIL.GetStringValue(HardwareKeyType.BUTTON_4),
												   UTIL.GetStringValue(HardwareKeyType.BUTTON_7),UTIL.GetStringValue(HardwareKeyType.BUTTON_5)};

		List<string> _nonAnalogKeys = new List<String> { "DIRECTION_UP", "DIRECTION_LEFT", "DIRECTION_DOWN", "DIRECTION_RIGHT", "BUTTON_UP", "BUTTON_DOWN", "BUTTON_LEFT",
														"BUTTON_RIGHT", "BUTTON_UPLEFT", "BUTTON_UPRIGHT", "BUTTON_DOWNLEFT", "BUTTON_DOWNRIGHT", "ScrollUp" ,"ScrollDown","ScrollClick",  "Key_Alt"};

		/// <summary>
		/// Function category names compared as plain strings, so spelling and case must match
		/// exactly; "DISABLE" appears twice in this list.
		/// </summary>
		List<string> _secondaryPanelFilterCriteria = new List<string>
													{
															"DEFAULT",
															"CONTROLLER (ANALOG)",
															"JOYSTICK (ANALOG)",
															"IXTELIN HYPERSHIFT",
															"INTER-DEVICE",
															"DISABLE",
															"MOUSE FUNCTION",
															"MACRO",
															"SWITCH PROFILE",
															"SWITCH LIGHTING",
															"LAUNCH PROGRAM",
															"MULTIMEDIA",
															"WINDOWS SHORTCUTS",
															"TEXT FUNCTION",
															"DISABLE",
															"DEVICE BRIGHTNESS"
													  };

		/// <summary>
		/// Holds the same entries as the list above minus "CONTROLLER (ANALOG)", "JOYSTICK
		/// (ANALOG)" and "MOUSE FUNCTION".
		/// </summary>
		List<string> _secondaryAnalogPanelFilterCriteria = new List<string>
													{
															"DEFAULT",
															"IXTELIN HYPERSHIFT",
															"INTER-DEVICE",
															"DISABLE",
															"MACRO",
															"SWITCH PROFILE",
															"SWITCH LIGHTING",
															"LAUNCH PROGRAM",
															"MULTIMEDIA",
															"WINDOWS SHORTCUTS",
															"TEXT FUNCTION",
															"DISABLE",
															"DEVICE BRIGHTNESS"
													  };

		/// <summary>
		/// These are the two analog categories left out of the analog panel list above.
		/// </summary>
		List<string> _analogSecondaryMappingFunction = new List<string>
													{		"CONTROLLER (ANALOG)",
															"JOYSTICK (ANALOG)"
												   };

		/// <summary>
		/// Entries are spelled identically to the category names above, so string comparisons
		/// against either list line up.
		/// </summary>
		List<string> _allowsecondaryMappingFunctions = new List<string> {"KEYBOARD FUNCTION",  "CONTROLLER (ANALOG)", "JOYSTICK (ANALOG)" };

		List<string> _notAllowActuationSettingsForFunctions = new List<string> 
													{
															"DISABLE"
														};

		/// <summary>
		/// Starts empty, so no key counts as current until one is assigned.
		/// </summary>
		string _currentSecondaryMappingFunctionKey = "";

		public int IsBackForward
		{
			get
			{
				return this.isBackForward;
			}
			set
			{
				this.isBackForward = value;
			}
		}
		/// <summary>
		/// Write-only; setting it selects the sub-menu tab at that index.
		/// </summary>
		public int SelectedTab
		{
			set
			{
				this.tbPluginSubMenu.SelectedIndex = value;
			}
		}

		/// <summary>
		/// The setter discards the value, so assigning it changes nothing.
		/// </summary>
		public string SelectedGrid
		{
			set
			{
			}
		}

		int isBackForward;
		BrushConverter converter = new System.Windows.Media.BrushConverter();
		UserNavigationHistory objUserNavigationHistory = new UserNavigationHistory();

		bool selectedTabIndexInitialized = false;
		bool bCustomizeTab = false;
		bool bLightingTab = false;
		bool _isMacro = false;

		public PluginModel PluginModelObject{ get; set; }
		ICustomizeView m_MayaMiniAnalogCustomizeViewControl;
		List<LightingEffects> objLightPacks = new List<LightingEffects>();

		/// <summary>
		/// Keyed by assignment index, matching positions in ButtonAssignmentsVMList; the language
		/// handler reads both this and the old-action dictionary at the same index.
		/// </summary>
		private Dictionary<int, IBaseModel> getSetObjIBaseModel;

		private Dictionary<int, IBaseModel> oldButtonActionBaseModel;
		DeviceEventsClient dec;

		bool IsFromRemap = false;
		bool isCancelRemap = false;
		bool isFromWheel = false;
		ProfileControllerClient objProfileControllerClient;
		MappingClient objMappingClient;
		MacroClient objMacroClient;
		IKeyboardMouseEvents globalHook;

		DefaultMappings _defaultMappings;
		DefaultMappingClient _defaultMappingsClient;
		KeyHelper _keyHelper;

		string btnGroupListJson;
        Mappings objKeyMappingList;
		Profile objCurrentSelectedProfile;
		LightingEffectsClient effectsClient;
		TurboModeModel objLocalMouseModel;
		TurboModeModel objLocalKeyboardModel;
		MayaMiniAnalogVM objMayaMiniAnalogVM;
		MappingStateClient _mappingStateClient;
		KeyboardKeysClient _keyLib;
		ButtonModel lastSelectedButtonModel = null;
		private bool IsAnimationOnGoing = false;
		List<KeyboardFunctionCommon> _keyboardFunctionCommon;
		private System.Timers.Timer _timer;
		private List<SaveButtonStatus> _lastSaveButtonStatusList;
		private CMapCtrlRecorder _mapCtrlRecorder;
		private Device _device;
		private IQuickMappingClient quickMappingClient;
		/// <summary>
		/// Both workers allow cancellation; their DoWork and completion handlers are wired only in
		/// the parameterless constructor.
		/// </summary>
		private BackgroundWorker worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
		private BackgroundWorker workerLighting = new BackgroundWorker() { WorkerSupportsCancellation = true };

		/// <summary>
		/// Wires the Loaded and Unloaded handlers and both background workers. It creates no view
		/// model or service clients, and leaves _isMacro false.
		/// </summary>
		public MainControl()
		{
			_isMacro = false;
			InitializeComponent();
			this.Loaded += MainControl_Loaded;
			this.Unloaded += MainControl_Unloaded;
			worker.DoWork += Worker_DoWork;
			worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
			workerLighting.DoWork += WorkerLighting_DoWork;
			workerLighting.RunWorkerCompleted += WorkerLighting_RunWorkerCompleted;
		}

		public ICustomizeView GetCustomizeView
		{
			get { return m_MayaMiniAnalogCustomizeViewControl; }
		}

		/// <summary>
		/// Used for macro work: sets _isMacro true and needs Application.Current.MainWindow to
		/// exist for the SizeChanged subscription. Button groups and the assignments panel load
		/// synchronously here. Profiles and mappings load afterwards on a separate worker, so
		/// callers should wait for the macro-data-loaded event before relying on them.
		/// </summary>
		public MainControl(string forMacro)
		{
			lastSelectedButtonModel = null;
			// The view model is given the busy animation and memory icon elements and becomes the
			// DataContext that later handlers cast back to MayaMiniAnalogVM.
			objMayaMiniAnalogVM = new MayaMiniAnalogVM(customizeTabBusyAnimation, this, memoryIcon);
			this.DataContext = objMayaMiniAnalogVM;
			objProfileControllerClient = new ProfileControllerClient();
			objMappingClient = new MappingClient();
			objKeyMappingList = new Mappings();
			objCurrentSelectedProfile = new Profile();
			objMacroClient = new MacroClient();
			objLightPacks = new List<LightingEffects>();
			objLocalMouseModel = new TurboModeModel();
			objLocalKeyboardModel = new TurboModeModel();
            _keyHelper = new KeyHelper();
            _defaultMappingsClient = new DefaultMappingClient();
            effectsClient = new LightingEffectsClient();
			_mappingStateClient = new MappingStateClient();
			_keyLib = new KeyboardKeysClient();
			Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
			_isMacro = true;

			m_MayaMiniAnalogCustomizeViewControl = TopViewFactory.GetObject(ApplicationSetting._instance.CurrentDevice);

			LoadButtonGroups();
			InitButtonAssignmentsPanel();

			// This worker is local, not one of the field workers; when created on the UI thread
			// its completion handler runs back on that thread.
			BackgroundWorker bgWorker = new BackgroundWorker();
			bgWorker.DoWork += Worker_LoadMacroData;
			bgWorker.RunWorkerCompleted += Worker_MacroDataLoaded;
			bgWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Fires after Worker_LoadMacroData in every case, including its early return and its
		/// caught exceptions, because that method never lets an exception escape.
		/// </summary>
		private void Worker_MacroDataLoaded(object sender, RunWorkerCompletedEventArgs e)
		{
			UTIL.RaiseMacroDataLoadedEvent();
		}

		/// <summary>
		/// Runs on a background thread. If no profile is selected after LoadProfiles, it returns
		/// before fetching mappings, and objKeyMappingList keeps the empty Mappings created in the
		/// constructor.
		/// </summary>
		private void Worker_LoadMacroData(object sender, DoWorkEventArgs e)
		{
			try
			{
				LoadProfiles();
				if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile == null)
				{
					return;
				}
				((ObservableCollection<Device>)ApplicationSetting.GetApplicationSettingInstance().PlugedDevices).CollectionChanged -= new NotifyCollectionChangedEventHandler(PlugedDevices_CollectionChanged);
    			ApplicationSetting._instance.ActiveProfile = objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                // Started on the thread pool and not awaited, so default mappings may still be
                // loading when the mappings below are fetched and the completion event fires.
                Task.Run(() => SetDefaultMappings());
				// Replaces the empty list with the mappings stored for the current device's
				// handle.
				objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);

			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the completion event still runs.
				RzLogger.WriteLine("exception:" + ex);
 			}
		}

		/// <summary>
		/// Recolors the memory icon from the selected profile; it assumes a profile is selected.
		/// </summary>
		private void UtilityFunctions_ThemeChange(SynapseUiTheme obj)
		{
			objMayaMiniAnalogVM.SetMemoryIconColor(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile);
		}

		/// <summary>
		/// Refreshes key status, icon color, each assignment model's translations, drag-here text,
		/// every OBM slot's profile and lighting effect names. Every step reads the selected
		/// profile, so one must be selected.
		/// </summary>
		private void UtilityFunctions_LanguageChanged()
		{
			LoadKeysStatus(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
			objMayaMiniAnalogVM.SetMemoryIconColor(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile);

			// Both dictionaries need a key for every index from 0 to Count - 1, or the indexer
			// throws KeyNotFoundException.
			for (int index = 0; index < ButtonAssignmentsVMList.Count; index++)
			{
				if (GetSetObjIBaseModel[index] != null)
				{
					// Any model type other than DefaultModel, InterdeviceModel included, takes
					// this branch.
					if (GetSetObjIBaseModel[index].GetType() != typeof(DefaultModel))
					{
						GetSetObjIBaseModel[index].UpdateTranslations();
						// Only the current model is null-checked, so the old model at this index
						// must also be non-null.
						oldButtonActionBaseModel[index].UpdateTranslations();
					}
					else if (GetSetObjIBaseModel[index] is DefaultModel)
					{
						// A default assignment's text depends on the button's default value, taken
						// from the button GetButtonModel returns.
						ButtonModel button = GetButtonModel();
						(GetSetObjIBaseModel[index] as DefaultModel).UpdateTranslations(button.DefaultValue);
						(oldButtonActionBaseModel[index] as DefaultModel).UpdateTranslations(button.DefaultValue);
					}
					else if (GetSetObjIBaseModel[index] is InterdeviceModel)
					{
						(GetSetObjIBaseModel[index] as InterdeviceModel).UpdateTranslations();

					}
				}
				else
				{
					// A null entry means nothing to translate at this index.
					continue;
				}
			}

			//add "drag here" or "executing" text in the assignment boxes
			objMayaMiniAnalogVM.AddDragHereText();
			// Each OBM slot holds its own profile object, so each is translated separately.
			foreach (MayaMiniAnalogOnBoardMemory memory in objMayaMiniAnalogVM.GetMayaMiniAnalog.MayaMiniAnalogOnBoardMemoryList)
			{
				memory.Profile.UpdateTranslations();
			}

			LightingEffects.UtilityFunctions_LanguageChanged();
		}

		/// <summary>
		/// Does nothing without a DataContext. At most one refresh happens per event, because each
		/// branch returns after the first matching button.
		/// </summary>
		void PlugedDevices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (DataContext == null)
				return;

			// On Add, a refresh runs only if some button of the selected profile is flagged
			// IsInterDeviceNotConnected.
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (ButtonGroup buttonGroup in ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.SelectedProfile.GetSetButtonGroup)
				{
					foreach (ButtonModel button in buttonGroup.ButtonList)
					{
						if ((button.IsInterDeviceNotConnected))
						{
							LoadKeysStatus(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
							m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
							return;
						}
					}
				}

			}
			else
			{
				// For every other action (Remove, Replace, Reset and so on), a refresh runs if any
				// button has an InterdeviceModel at any assignment index.
				foreach (ButtonGroup buttonGroup in ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.SelectedProfile.GetSetButtonGroup)
				{
					foreach (ButtonModel button in buttonGroup.ButtonList)
					{
						// Each button's ButtonAssignmentModelList must have at least
						// ButtonAssignmentsVMList.Count entries, or indexing throws.
						for (int index = 0; index < ButtonAssignmentsVMList.Count; index++)
						{
							if (button.ButtonAssignmentModelList[index] is InterdeviceModel)
							{
								LoadKeysStatus(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
								m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
								return;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Handles a mapping write result for OBM slot index. If guid was the last pending
		/// operation, the busy animation collapses. On success the slot leaves the error list and
		/// the tooltip is rebuilt; on failure the slot is added and its tooltip shown.
		/// </summary>
		private void Dec_OnEventSetMappingsChanged(Device device, int index, Guid guid, Mappings mappings, bool success)
		{
			if (device.Product_ID != ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID)
			{
				return;
			}
			// The async lambda becomes an async void Action, so Invoke returns at the first await
			// and the macro list refresh may finish after this handler has returned.
			Application.Current.Dispatcher.Invoke(new Action(async () =>
			{
				try
				{
					UTIL.OBMProcessingProfilesIds.Remove(guid);
					if (UTIL.OBMProcessingProfilesIds.Count == 0)
						customizeTabBusyAnimation.Visibility = Visibility.Collapsed;
					if (success)
					{
						//remove index for obm errors list
						if (UTIL.OBMErrorsInfoList.Contains(index))
						{
							UTIL.OBMErrorsInfoList.Remove(index);
							UpdateOBMErrorTooltip();
						}
					}
					else
					{
						UTIL.OBMErrorsInfoList.Add(index);
						ShowOBMErrorTooltip(index);
					}
				}
				catch (Exception ex)
				{
				}

				finally
				{
					// Runs whether the result succeeded or the try block threw; exceptions from
					// the try block are swallowed.
					await objMayaMiniAnalogVM.UpdateStoredMacrosList();
				}

			}));

		}
		/// <summary>
		/// Same bookkeeping as the mapping result, but with no try/catch: an exception inside the
		/// lambda is rethrown by Dispatcher.Invoke to whoever raised the event.
		/// </summary>
		private void Dec_OnEventAddProfileChanged(Device device, int index, Guid guid, bool success)
		{
			if (device.Product_ID != ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID)
			{
				return;
			}

			Application.Current.Dispatcher.Invoke(new Action(() =>
			{


				UTIL.OBMProcessingProfilesIds.Remove(guid);

				if (UTIL.OBMProcessingProfilesIds.Count == 0)
					customizeTabBusyAnimation.Visibility = Visibility.Hidden;
				if (success)
				{

					//remove index for obm errors list
					if (UTIL.OBMErrorsInfoList.Contains(index))
					{
						UTIL.OBMErrorsInfoList.Remove(index);
						UpdateOBMErrorTooltip();
					}
				}
				else
				{
					UTIL.OBMErrorsInfoList.Add(index);
					ShowOBMErrorTooltip(index);
				}

			}));
		}

		/// <summary>
		/// Same flow as the mapping result handler, but the macro list refresh in finally is not
		/// awaited; its task runs on unobserved.
		/// </summary>
		private void Dec_OnEventDeleteProfileChanged(Device device, int index, Guid guid, bool success)
		{
			if (device.Product_ID != ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID)
			{
				return;
			}

			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				try
				{
					UTIL.OBMProcessingProfilesIds.Remove(guid);

					if (UTIL.OBMProcessingProfilesIds.Count == 0)
						customizeTabBusyAnimation.Visibility = Visibility.Collapsed;
					if (success)
					{
						//remove index for obm errors list
						if (UTIL.OBMErrorsInfoList.Contains(index))
						{
							UTIL.OBMErrorsInfoList.Remove(index);
							UpdateOBMErrorTooltip();
						}
					}
					else
					{
						UTIL.OBMErrorsInfoList.Add(index);
						ShowOBMErrorTooltip(index);
					}
				}
				catch (Exception ex)
				{
				}
				finally
				{
					objMayaMiniAnalogVM.UpdateStoredMacrosList();
				}
			}));

		}

		/// <summary>
		/// The event carries no slot index, so errors are recorded under slot 0. Each OBM slot
		/// whose profile id equals guid then copies its name and device profile from the currently
		/// selected profile, whichever profile the guid names.
		/// </summary>
		private void Dec_OnEventRenameProfileChanged(Device device, Guid guid, bool success)
		{
			if (device.Product_ID != ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID)
			{
				return;
			}
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				try
				{
					// Fixed at 0, so success and failure are both tracked under OBM slot 0.
					int index = 0;

					UTIL.OBMProcessingProfilesIds.Remove(guid);

					if (UTIL.OBMProcessingProfilesIds.Count == 0)
						customizeTabBusyAnimation.Visibility = Visibility.Collapsed;
					if (success)
					{
						//remove index for obm errors list
						if (UTIL.OBMErrorsInfoList.Contains(index))
						{
							UTIL.OBMErrorsInfoList.Remove(index);
							UpdateOBMErrorTooltip();
						}
					}
					else
					{
						UTIL.OBMErrorsInfoList.Add(index);
						ShowOBMErrorTooltip(index);
					}

					foreach (MayaMiniAnalogOnBoardMemory list in objMayaMiniAnalogVM.GetMayaMiniAnalog.MayaMiniAnalogOnBoardMemoryList)
					{
						if (guid == list.Profile.DeviceProfile.ProfileId)
						{
							list.Profile.DeviceProfile.Name = ((MayaMiniAnalogVM)this.DataContext).SelectedProfile.ProfileNameLocal;
							list.Profile.ProfileNameLocal = ((MayaMiniAnalogVM)this.DataContext).SelectedProfile.ProfileNameLocal;
							list.Profile.DeviceProfile = ((MayaMiniAnalogVM)this.DataContext).SelectedProfile.DeviceProfile;
						}
					}
				}
				catch (Exception ex)
				{

				}
			}));
		}


		/// <summary>
		/// Error tracking uses slot 0 as the rename handler does. A successful result
		/// re-initializes the OBM view from the device; a failure leaves it unchanged.
		/// </summary>
		private void Dec_OnEventSetProfileChanged(Device device, Guid guid, bool success)
		{
			if (device.Product_ID != ((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Product_ID)
			{
				return;
			}

			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				
				try
				{
					int index = 0;
					UTIL.OBMProcessingProfilesIds.Remove(guid);

					// Hidden rather than Collapsed, as in the add-profile handler.
					if (UTIL.OBMProcessingProfilesIds.Count == 0)
						customizeTabBusyAnimation.Visibility = Visibility.Hidden;

					if (success)
					{
						//remove index for obm errors list
						if (UTIL.OBMErrorsInfoList.Contains(index))
						{
							UTIL.OBMErrorsInfoList.Remove(index);
							UpdateOBMErrorTooltip();
						}
						objMayaMiniAnalogVM.InitializeOBM();
					}
					else
					{
						UTIL.OBMErrorsInfoList.Add(index);
						ShowOBMErrorTooltip(index);
					}
				}
				catch (Exception ex)
				{

				}

			}));
		}
	}

}
