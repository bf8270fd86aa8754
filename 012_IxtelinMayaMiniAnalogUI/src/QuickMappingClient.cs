using Contract.DefaultMappingsLib;
using Contract.MappingsLib;
using Ixtelin.Synapse3.CommonModels.QuickMapping;
using Ixtelin.Synapse3.CommonVMs.QuickMapping;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixtelin.MayaMiniAnalog.UI
{
    // This client is used to map Wasd and Qe Keys 
    public class QuickMappingClient : IQuickMappingClient
    {
        #region private member variables

        private Contract.Common.Device _device;
        private readonly int _totalMappingPanel;
        private readonly IMappingClient _mappingClient;
        private readonly DefaultMappings _defaultMappings;
        private QuickMapping _quickMapping = null;

        #endregion

        #region public events

        /// <summary>
        /// event to notify if WASD keys are mapped successfully
        /// </summary>
        public event System.Action<bool> OnIsWasdMappingChanged;

        /// <summary>
        /// event to notify if QE keys are mapped
        /// </summary>
        public event System.Action<bool>  OnIsQeMappingChanged;

        /// <summary>
        /// event to notify if WASD key mapping is successfull
        /// </summary>
        public event System.Action<bool> OnWasdMappingChanged;

        /// <summary>
        /// function to query whether dual mode is on
        /// </summary>
        public event System.Func<bool> OnWasdMappingStarted;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructs the Quick Mapping Client
        /// </summary>
        /// <param name="quickMapping">Quick Mapping Model</param>
        /// <param name="mappingClient">Mapping client used for bulk mapping</param>
        /// <param name="totalMappingPanel">TotalPanelContainer</param>
        /// <param name="defaultMappings">Default Mapping objects</param>
        public QuickMappingClient(QuickMapping quickMapping, IMappingClient mappingClient, int totalMappingPanel, DefaultMappings defaultMappings)
        {
            _quickMapping = quickMapping;
            _totalMappingPanel = totalMappingPanel;
            _mappingClient = mappingClient;
            _defaultMappings = defaultMappings;
            _device = Ixtelin.Synapse3.Common.UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
        }

        #endregion
        #region public methods         
        /// <summary>
        /// Passing true restores the movement keys' defaults where they are currently analog; false
        /// binds them to analog control.
        /// </summary>
        public async Task<bool> MapWasd(bool isWasdMapped)
        {
            return await DoQuickMapping(isWasdMapped, _quickMapping.WasdList);
        }
        #endregion
        /// <summary>
        /// Writes one Set call per key in the list, each holding a single key mapping with its
        /// actuation levels rebuilt from the device's current mapping.
        /// </summary>
        private async Task<bool> DoQuickMapping(bool isWasdMapped, List<ButtonModel> quickMappingList)
        {
            //Retrieve the device Mappinglist 
            Mappings objMappingList = await _mappingClient.GetByDeviceHandleAsync(_device.Handle);
            //Check if dual mode is ON
            bool isDualMode = OnWasdMappingStarted != null && OnWasdMappingStarted.Invoke();

            //Iterate for quick mapping list
            foreach (var wasdMapping in quickMappingList)
            {
                // Intialize mapping input input
                var newItemsList = new Mappings
                {
                    Device = _device,
                    Profile = ApplicationSetting.GetApplicationSettingInstance().ActiveProfile
                };

                //Get the existing mapping for key based on dual toggle button
                IEnumerable<Mapping>  mappingList = objMappingList.MappingList.Where(p => p.KeyInputAnalog.HID_Id == Convert.ToUInt16(wasdMapping.HID) && p.KeyInputAnalog.HID_Page == Convert.ToUInt16(wasdMapping.PageID));
                // Null when the device has no mapping for this key's HID id and page; the Mapping
                // copy and GetNewMapping below depend on an entry being present.
                var objItemMapping = mappingList.FirstOrDefault();

                //If dual mode toggle button is on then the mapping input should be hypershift
                if (isDualMode)
                {
                    // Dual mode prefers the hypershift entry for the key; if none exists, the
                    // first matching entry is kept, so a normal-layer mapping is used as the base.
                    if (mappingList.Any(p => p.IsHyperShift))
                    {
                        objItemMapping = mappingList.FirstOrDefault(p => p.IsHyperShift);
                    }
                }

                //Create mapping object
                var objKeyMapping = new Mapping(objItemMapping)
                {
                    InputType = InputType.KEY,
                    ActuationMappingList = new List<Mapping>()
                };

                #region Quick mapping page and actuation panel

                // _totalMappingPanel to get value of total mapping rows
                for (int mappingIndex = 0; mappingIndex < _totalMappingPanel; mappingIndex++)
                {
                    //Get the mapping 
                    var objMapping = GetNewMapping(objItemMapping, mappingIndex);

                    //Increment the criteria
                    objMapping.Level = (uint)(mappingIndex + 1);

                    //for last row no need for criteria
                    if (mappingIndex >= _totalMappingPanel - 1)
                    {
                        // The last level gets a mapping object but is never added, so the key ends
                        // up with _totalMappingPanel - 1 actuation entries; with 3 panels, levels
                        // 1 and 2 are written.
                        break;
                    }


                    //true if both wasd key user input radio button is checked
                    if (isWasdMapped)
                    {
                        //Get the default mapping for both the key
                        var objDefaultMapping = GetDefaultMapping(wasdMapping, objMappingList);

                        //Use the default mapping if one was found
                        if (objDefaultMapping != null)
                        {
                            // The default replaces the copied mapping outright, so the Level set
                            // above is lost and the default's own level is kept.
                            objMapping = objDefaultMapping;
                        }
                    }
                    else
                    {
                        //Default mapping flag set to false
                        objMapping.IsDefault = false;
                        //Bind WASD
                        BindWasd(objMapping, wasdMapping);
                    }


                    // Every actuation level takes the layer of the current toggle, overriding
                    // whatever layer the copied or default mapping had.
                    objMapping.IsHyperShift = isDualMode;
                    objKeyMapping.ActuationMappingList.Add(objMapping);
                }

                #endregion

                objKeyMapping.IsHyperShift = isDualMode;

                //Add the key mapping to new input list                      
                newItemsList.MappingList.Add(objKeyMapping);

                //Set the mapping
                _mappingClient.Set(newItemsList);
            }

            // Raised with true after the loop runs to the end; Set is not awaited and its result
            // is not checked.
            OnWasdMappingChanged?.Invoke(true);
            return true;
        }

        /// <summary>
        /// Method to get new mapping
        /// </summary>
        /// <param name="objItemMapping">Existing Mapping</param>
        /// <param name="mappingIndex">index of mapping</param>
        /// <returns>Returns mapping object</returns>
        private Mapping GetNewMapping(Mapping objItemMapping, int mappingIndex)
        {
            if (objItemMapping.ActuationMappingList != null && objItemMapping.ActuationMappingList.Count > 0)
            {
                // Levels are 1-based while mappingIndex is 0-based, so index 0 looks for Level 1.
                Mapping objMapping = objItemMapping.ActuationMappingList.FirstOrDefault(a => (int)a.Level == (mappingIndex + 1));
                if (objMapping == null)
                {
                    // When no entry has this level, the first actuation entry is copied, so every
                    // level starts from the same settings.
                    objMapping = objItemMapping.ActuationMappingList[0];
                }
                // Returns a copy so that changes to the new mapping leave the device's fetched
                // list as it was.
                return new Mapping(objMapping);
            }
            else
            {
                return new Mapping(objItemMapping);
            }
        }

        /// <summary>
        /// Method to bind wasd to the mapping value input
        /// </summary>
        /// <param name="objMapping">mapping</param>
        /// <param name="wasdMapping">wasd key ButtonModel</param>
        private void BindWasd(Mapping objMapping, ButtonModel wasdMapping)
        {
            objMapping.MappingGroup = MappingGroup.AnalogMode;
            objMapping.IsDefault = false;
            objMapping.ControllerGroup = new ControllerGroup()
            {
                AnalogMode = new AnalogMode()
                {
                    IsAnalog = true
                },
                ControllerAssignment = (Contract.MappingsLib.ControllerAssignment)Enum.Parse(typeof(Contract.MappingsLib.ControllerAssignment), wasdMapping.AssignmentValue),
                AnalogSensitivityType = AnalogSensitivityType.DEFAULT,
                AnalogSensitivityList = new List<AnalogSensitivityAssignment>()
            };
            // Sensitivity curve points from 0,0 to 255,255 in the order they are added; the middle
            // points sit one below the diagonal on y.
            objMapping.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment() { x = 0, y = 0 });
            objMapping.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment() { x = 87, y = 86 });
            objMapping.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment() { x = 177, y = 176 });
            objMapping.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment() { x = 255, y = 255 });
        }

        /// <summary>
        /// Method to get default mapping of key from default mapping file
        /// </summary>
        /// <param name="wasdMapping">Wasd key ButtonModel</param>
        /// <param name="objKeyMappingList">Mapping List</param>
        /// <returns>Returns mapping if get default else null</returns>
        private Mapping GetDefaultMapping(Ixtelin.Synapse3.Model.ButtonModel wasdMapping, Mappings objKeyMappingList)
        {
            // Defaults are restored only for a key that still holds this client's analog
            // assignment, so a mapping the user set up differently is left alone.
            if (IsWasdMappedForSingleKey(wasdMapping, objKeyMappingList))
            {
                var keyIndex = _defaultMappings.MappingList.FindIndex(x =>
                     Convert.ToString(x.KeyInputAnalog.HID_Id) == wasdMapping.HID &&
                     Convert.ToString(x.KeyInputAnalog.HID_Page) == wasdMapping.PageID);

                if (keyIndex >= 0)
                {
                    // Keys with no actuation levels in the defaults return the whole mapping;
                    // otherwise the first level is returned. A copy keeps the shared defaults
                    // unchanged.
                    return _defaultMappings.MappingList[keyIndex].ActuationMappingList.Count == 0
                               ? _defaultMappings.MappingList[keyIndex].Copy()
                               : _defaultMappings.MappingList[keyIndex].ActuationMappingList.FirstOrDefault().Copy();
                }
            }
            else
            {
                // Null is returned here, and the caller then keeps the mapping copied from the
                // device.
                RzLogger.WriteLogs("Not Mapping WASD Key because different Mapping present For  " + wasdMapping.ButtonKey);
            }

            return null;
        }

        /// <summary>
        /// Check if WASD mapping already present for single key
        /// </summary>
        /// <param name="wasdMapping">Wasd Key Mapping</param>
        /// <param name="objKeyMappingList">Actual MappingList object</param>
        /// <returns>Returns true if the analog WASD mapping is present</returns>
        private bool IsWasdMappedForSingleKey(Ixtelin.Synapse3.Model.ButtonModel wasdMapping, Mappings objKeyMappingList)
        {
            //Check if dual mode is ON
            bool isDualMode = OnWasdMappingStarted != null && OnWasdMappingStarted.Invoke();
            //Filter the WASD Mapping input from device
            var objKeyMap = objKeyMappingList.MappingList.Where(p => p.KeyInputAnalog.HID_Id == Convert.ToUInt16(wasdMapping.HID) && p.KeyInputAnalog.HID_Page == Convert.ToUInt16(wasdMapping.PageID))
                                                        .Where(p => p.IsHyperShift == isDualMode).FirstOrDefault();
            // No entry for this key on the current layer means it is not mapped.
            if (objKeyMap != null)
            {
                // A key counts as mapped only when its first actuation entry is in analog mode
                // with this key's own assignment. A key with no actuation entries is not mapped.
                var firstActuation = objKeyMap.ActuationMappingList?.FirstOrDefault();
                return firstActuation?.MappingGroup == MappingGroup.AnalogMode && firstActuation?.ControllerGroup.ControllerAssignment == (Contract.MappingsLib.ControllerAssignment)Enum.Parse(typeof(Contract.MappingsLib.ControllerAssignment), wasdMapping.AssignmentValue);
            }
            return false;
        }

        /// <summary>
        /// set UI according to quick mapping
        /// </summary>
        /// <param name="objKeyMappingList"></param>
        public void SetQuickMapping(Mappings objKeyMappingList)
        {
            SetWasdMapping(objKeyMappingList);
            SetQeMapping(objKeyMappingList);
        }

        private void SetQeMapping(Mappings objKeyMappingList)
        {
            bool isQeMapped = false;
            //Set Map/UnMap button visibility according to qe key mapping
            foreach (var qeMapping in _quickMapping.QeList)
            {
                // One key mapped is enough for the whole group to count as mapped, so the loop
                // stops at the first match.
                isQeMapped = IsWasdMappedForSingleKey(qeMapping, objKeyMappingList);

                if (isQeMapped)
                {
                    break;
                }
            }

            OnIsQeMappingChanged?.Invoke(isQeMapped);
        }

        private void SetWasdMapping(Mappings objKeyMappingList)
        {
            bool isWasdMapped = false;
            //Set Map/UnMap button visibility according to wasd key mapping
            foreach (var wasdMapping in _quickMapping.WasdList)
            {
                // Same rule as the other group: the first mapped key decides the state and ends
                // the search.
                isWasdMapped = IsWasdMappedForSingleKey(wasdMapping, objKeyMappingList);

                if (isWasdMapped)
                {
                    break;
                }
            }

            OnIsWasdMappingChanged?.Invoke(isWasdMapped);
        }


        public async Task<bool> MapQe(bool isQeMapped)
        {
            return await DoQuickMapping(isQeMapped, _quickMapping.QeList);
        }
    }
}
