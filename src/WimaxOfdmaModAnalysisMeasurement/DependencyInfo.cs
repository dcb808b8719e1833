using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.InstInterfaces;
using BriroDor.UI;
using BriroDor.Vsa;
using Keysight.SA.Data;
using SA = BriroDor;
using SignalAnalyzer = BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    public class DepInfoSubchannelGroupBitMaskMui : global::Common.DR.ParameterArrayDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoSubchannelGroupBitMaskMui(IDataDictionary dic)
            : base(dic.SafeGet<IBooleanParameterArray>("MuiSubchGroupBitMask"), dic, new Type[] { typeof(DepInfoSubchannelGroupBitMask) })
        {
        }

        /// <summary>
        /// The MUI checkboxes drive the setup bit mask when they change first; Adjust copies the
        /// other way when the setup mask is the source.
        /// </summary>
        public override void FirstChange()
        {
            //When this function is overriden and calls UpdateDependency, "Adjust" must also be overriden.
            IBooleanParameterArray muiSelections = _data.SafeGet<IBooleanParameterArray>("MuiSubchGroupBitMask");

            // Only the first six mask entries are copied; the MUI array and the bit-mask list must
            // each hold at least six items or indexing fails.
            ListValue selected = new ListValue(new bool[]
                                     {
                                         muiSelections[0].Value,
                                         muiSelections[1].Value,
                                         muiSelections[2].Value,
                                         muiSelections[3].Value,
                                         muiSelections[4].Value,
                                         muiSelections[5].Value
                                     }); 
            IListParameter bitmaskSelected = _data.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
            bitmaskSelected.Value = selected;
        }

        /// <summary>
        /// Mirrors FirstChange in reverse so the six checkboxes follow a changed
        /// SetupSubChanGroupBitMask; the list values must be bool.
        /// </summary>
        public override void Adjust()
        {
            IListParameter bitmaskListPar = _data.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
            IBooleanParameterArray muiSelections = _data.SafeGet<IBooleanParameterArray>("MuiSubchGroupBitMask");

			// Only uses the first 6 bits.
            muiSelections[0].Value = (bool)bitmaskListPar.Value[0];
            muiSelections[1].Value = (bool)bitmaskListPar.Value[1];
            muiSelections[2].Value = (bool)bitmaskListPar.Value[2];
            muiSelections[3].Value = (bool)bitmaskListPar.Value[3];
            muiSelections[4].Value = (bool)bitmaskListPar.Value[4];
            muiSelections[5].Value = (bool)bitmaskListPar.Value[5];
        }
    }

    public class DepInfoEqTraining : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoEqTraining(IDataDictionary dic)
            : base(dic["SetupEqualizerTraining"], dic, new Type[] { typeof(DepInfoRadioDeviceChange)})
        {
        }

        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];
                IEnumParameter setupEqTraining = (IEnumParameter)_data["SetupEqualizerTraining"];

                bool isDownLink = radioDevice.Value.Equals(RadioDevice.BS);
                if (isDownLink)
                {
                    setupEqTraining.Value = EqualizerTraining.PreambleData;
                }
                else
                {
                    setupEqTraining.Value = EqualizerTraining.PreambleData;
                }
            }
        }
    }

    public class DepInfoPilotTrkAmp : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoPilotTrkAmp(IDataDictionary dic)
            : base(dic["SetupPilotTrackAmplitude"], dic, new Type[] { typeof(DepInfoRadioDeviceChange)})
        {
        }

        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IBooleanParameter setupPilotTrkAmp = _data.SafeGet<IBooleanParameter>("SetupPilotTrackAmplitude");
                // Amplitude tracking is turned on for every radio device that Utilities.IsBase
                // does not report as base.
                setupPilotTrkAmp.Value = !Utilities.IsBase(_data);
            }
        }
    }

    public class DepInfoPilotTrkPhase : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoPilotTrkPhase(IDataDictionary dic)
            : base(dic["SetupPilotTrackPhase"], dic, new Type[] { typeof(DepInfoRadioDeviceChange)})
        {
        }

        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IBooleanParameter setupPilotTrkPhase = _data.SafeGet<IBooleanParameter>("SetupPilotTrackPhase");
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];

				// Phase tracking is forced on whenever the radio device changes, whatever the
				// device.
				setupPilotTrkPhase.Value = true;
            }
        }
    }

    public class DepInfoPilotTrkTiming : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoPilotTrkTiming(IDataDictionary dic)
            : base(dic["SetupPilotTrackTiming"], dic, new Type[] { typeof(DepInfoRadioDeviceChange)})
        {
        }

        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IBooleanParameter setupPilotTrkTiming = _data.SafeGet<IBooleanParameter>("SetupPilotTrackTiming");
                IEnumParameter radioDevice = _data.SafeGet<IEnumParameter>("Radio Device");
				// Timing tracking is likewise forced on on each radio device change.
				setupPilotTrkTiming.Value = true;
            }
        }
    }

    /// <summary>
    /// Sets the default downlink subchannel interval of the current auto or manual map from the FFT
    /// size.
    /// </summary>
    public class DepInfoDlManualMapDefaultVsFftSize : global::Common.DR.DependencyInfo
    {

        private IDataDictionary m_Data;
        

        public DepInfoDlManualMapDefaultVsFftSize(IDataDictionary dic)
            : base(new Type[] { typeof(DepInfoFftSize) })
        {
            m_Data = dic;
            
        }

        //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                IIntParameter fftSize = m_Data.SafeGet<IIntParameter>("WimaxOfdmaFFTSize");
                string curPrefix = Utilities.GetAutoManPrefix(m_Data);
                IListParameter subChannelInterval = m_Data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_SubchannelInterval");
                // FFT sizes below 512 take an interval of 1, all others 4; only the default
                // changes, not the current value.
                if (fftSize.Value < 512)
                {
                    subChannelInterval.DefaultValue = 1;
                }
                else 
                {
                    subChannelInterval.DefaultValue = 4;
                }
            }
        }
    }

    /// <summary>
    /// Has no dependencies of its own; it exists so other entries can depend on the number of
    /// bursts.
    /// </summary>
    public class DepInfoNumberOfBursts : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoNumberOfBursts(IDataDictionary dic) : base(dic["SetupScpiNumberOfBursts"], dic, new Type[] {  })
        {
        }
    }

    public class DepInfoSelectedBurstNumber : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoSelectedBurstNumber(IDataDictionary dic)
            : base(dic["SetupScpiSelectedBurstNumber"], dic, new Type[] { typeof(DepInfoNumberOfBursts) })
        {

        }
        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IIntParameter setupNumberOfBursts = (IIntParameter)_data["SetupScpiNumberOfBursts"];
                IIntParameter setupSelectedBurstNumber = (IIntParameter)_data["SetupScpiSelectedBurstNumber"];
                // The selectable burst number may not exceed the number of bursts; a count of 0
                // makes the maximum 0.
                setupSelectedBurstNumber.MaxValue = setupNumberOfBursts.Value;
            }
        }
    }

    public class DepInfoDataBurstSelect : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoDataBurstSelect(IDataDictionary dic)
            : base(dic["SetupDataBurstSelect"], dic, new Type[] { typeof(DepInfoMapUpdating), typeof(DepInfoPanelDataBurstSelectState)})
        {

        }

        /// <summary>
        /// Runs when the selection is the first change, so a selection restored before the maps
        /// were loaded is masked against the loaded map.
        /// </summary>
        public override void FirstChange()
        {
            // This is done because maps get updated after the setup panel values are retrieved from the 'specan.captingconf' file.
            // The source of the dependency info triggers self.

            if (_dependencyResolver.Instigator != null)
            {
                //When this function is overriden and calls UpdateDependency, "Adjust" must also be overriden.
                IListParameter setupDataBurstSelect = _data.SafeGet<IListParameter>("SetupDataBurstSelect");
                int panelDataBurstSelectIndex = _data.SafeGet<IIntParameter>("PanelDataBurstSelectIndex").Value;
                bool panelDataBurstSelectState = _data.SafeGet<IBooleanParameter>("PanelDataBurstSelectState").Value;
                int selectedZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;
                IEnumParameter setupBurstAnalysisMethod = _data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
                BurstAnalysisMethod analysisMethod = (BurstAnalysisMethod)setupBurstAnalysisMethod.Value;

                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];

                bool isDownLink = radioDevice.Value.Equals(RadioDevice.BS);

                // Only the uplink burst-map case needs work at first change: it masks the saved
                // selection by burst type once the maps are loaded, so downlink and the other
                // analysis methods fall through untouched.
                if(!isDownLink && analysisMethod == BurstAnalysisMethod.BurstMap)
                {
                    IEnumParameter setupBurstMapSelect = _data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                    bool fchOnlyMap = setupBurstMapSelect.Value.Equals(BurstMapSelection.FchOnly);
                    // The prefix picks the auto or manual copy of the map parameters.
                    string curPrefix = Utilities.GetAutoManPrefix(_data);
                    IListParameter burstCount = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstCount");
                    IListParameter burstActive = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstActive");


                    int offset = 0;
                    int currentZoneNumBursts = 0;
                    int selZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;

                    // these parameters are updated in the specan.captureconf file after the instrument has been powered on. 
                    // So this code is to prevent an error when the specan.captureconf file specifies a value of selectedZone that is greater than the length of the array since the array is constructed, originally, with one element.
                    // ie, specan.captureconf has the setting for 'UI_Mod_SetupZoneNumber' that is set to 5 but the array has not been constructed to a length of greater than 5. So, the length of the array is insufficient for the specified index, selectedZone-1
                    if (Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length < selZone)
                    {
                        selZone = Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length;
                        _data.SafeGet<IIntParameter>("SetupZoneNumber").Value = selZone;
                    }
                    // A map with no zones leaves selZone at 0, so currentZoneNumBursts stays 0 and
                    // the loop below adds nothing.
                    if (selZone > 0)
                    {
                        currentZoneNumBursts = (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[selZone-1];
                    }
                    offset = 0;
                    // The offset is the sum of burst counts of all zones before the selected one,
                    // which places this zone's bursts inside the flat per-burst lists. For counts
                    // {3, 2, 4} and zone 3 the offset is 5 and the zone uses entries 5 to 8.
                    for (int i = 0; i < selZone - 1; i++)
                    {
                        offset += (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[i];
                    }

					// The copy runs only when the active list reaches past this zone's last burst,
					// offset plus currentZoneNumBursts; otherwise SetupDataBurstSelect is left as
					// it was.
					if (burstActive.Value.Length >= currentZoneNumBursts + offset)
					{
						bool[] burstActiveArray = (bool[])setupDataBurstSelect.Value.ToArray();

						IListParameter burstType = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstType");

						// Both the type list and the current selection must cover the zone, or
						// indexing by i + offset or by i would go out of range; when either is
						// short the selection is written back with only the clamping above.
						if (burstType.Value.Length >= currentZoneNumBursts + offset && burstActiveArray.Length >= currentZoneNumBursts)
						{
							for (int i = 0; i < currentZoneNumBursts; i++)
							{
								// Each selection survives only if its uplink burst type is Normal,
								// so a burst of any other type in this zone is always deselected
								// here, whatever the panel said.
								burstActiveArray[i] &= burstType.Value[i + offset].Equals(VsaOFDMAUplinkBurstType.Normal);
							}
						}

						setupDataBurstSelect.Value = new ListValue(burstActiveArray);
					}
                }
            }
        }

        /// <summary>
        /// Rebuilds SetupDataBurstSelect from the analysis method, the map of the selected zone and
        /// the panel index and state.
        /// </summary>
        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IListParameter setupDataBurstSelect = _data.SafeGet<IListParameter>("SetupDataBurstSelect");
                int panelDataBurstSelectIndex = _data.SafeGet<IIntParameter>("PanelDataBurstSelectIndex").Value;
                bool panelDataBurstSelectState = _data.SafeGet<IBooleanParameter>("PanelDataBurstSelectState").Value;
                int selectedZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;
                IEnumParameter setupBurstAnalysisMethod = _data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
                BurstAnalysisMethod analysisMethod = (BurstAnalysisMethod)setupBurstAnalysisMethod.Value;

                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];

                bool isDownLink = radioDevice.Value.Equals(RadioDevice.BS);

                // Starts as a one-element list so All and SingleBurst always publish exactly one
                // selection, taken from the panel state.
                bool[] listValBool = new bool[1] { true };
                switch (analysisMethod)
                {

                    case BurstAnalysisMethod.All:
                    case BurstAnalysisMethod.SingleBurst:
                        listValBool[0] = panelDataBurstSelectState;
                        setupDataBurstSelect.Value = new ListValue(listValBool);
                        break;

                    case BurstAnalysisMethod.BurstMap:

                        IEnumParameter setupBurstMapSelect = _data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                        bool fchOnlyMap = setupBurstMapSelect.Value.Equals(BurstMapSelection.FchOnly);

                        if (isDownLink)
                        {


                            //We select the DL burst map for the current zone
                            IListParameter burstCount;
                            IListParameter burstActive;
                            string curPrefix = Utilities.GetAutoManPrefix(_data);
                            // The burst count and active lists are fetched together under the
                            // shared data lock so both come from the same map state.
                            lock (DataObject.SyncRoot)
                            {

                                burstCount = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_BurstCount");
                                burstActive = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_BurstActive");

                            }
                            


                            int offset = 0;
                            int currentZoneNumBursts = 0;
                            int selZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;

                            // these parameters are updated in the specan.captureconf file after the instrument has been powered on. 
                            // So this code is to prevent an error when the specan.captureconf file specifies a value of selectedZone that is greater than the length of the array since the array is constructed, originally, with one element.
                            // ie, specan.captureconf has the setting for 'UI_Mod_SetupZoneNumber' that is set to 5 but the array has not been constructed to a length of greater than 5. So, the length of the array is insufficient for the specified index, selectedZone-1
                            if (Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length < selZone)
                            {
                                selZone = Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length;
                                _data.SafeGet<IIntParameter>("SetupZoneNumber").Value = selZone;
                            }

                            if (selZone > 0)
                            {
                                currentZoneNumBursts = (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[selZone - 1];
                            }
                            offset = 0;
                            for (int i = 0; i < selZone - 1; i++)
                            {
                                offset += (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[i];
                            }
                            // When the active list is shorter than offset plus the zone's bursts,
                            // the downlink branch keeps the old selection rather than indexing
                            // past the end.
                            if (burstActive.Value.Length >= currentZoneNumBursts + offset)
                            {
                                // The output array is resized to exactly the zone's burst count,
                                // so SetupDataBurstSelect always has one entry per burst of the
                                // selected zone in burst-map mode.
                                if (listValBool == null || listValBool.Length != currentZoneNumBursts)
                                {
                                    listValBool = new bool[currentZoneNumBursts];
                                }
                                for (int i = 0; i < currentZoneNumBursts; i++)
                                {
                                    listValBool.SetValue(burstActive.Value[i+offset], i);
                                }
                                // The panel index is one-based; 0 means no burst is picked. The
                                // length test is made against the new selection list.
                                if ((panelDataBurstSelectIndex > 0) && (listValBool.Length >= panelDataBurstSelectIndex))
                                {
                                    listValBool[panelDataBurstSelectIndex-1] = panelDataBurstSelectState;
                                }

                                setupDataBurstSelect.Value = new ListValue(listValBool);
                            }
                        }
                        else //Uplink
                        {
                            IListParameter burstCount;
                            IListParameter burstActive;
                            string curPrefix = Utilities.GetAutoManPrefix(_data);
                            // Taken under the same lock as the downlink lists for the same reason.
                            lock (DataObject.SyncRoot)
                            {
                                burstCount = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstCount");
                                burstActive = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstActive");
                            }

                            int offset = 0;
                            int currentZoneNumBursts = 0;
                            int selZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;

                            // these parameters are updated in the specan.captureconf file after the instrument has been powered on. 
                            // So this code is to prevent an error when the specan.captureconf file specifies a value of selectedZone that is greater than the length of the array since the array is constructed, originally, with one element.
                            // ie, specan.captureconf has the setting for 'UI_Mod_SetupZoneNumber' that is set to 5 but the array has not been constructed to a length of greater than 5. So, the length of the array is insufficient for the specified index, selectedZone-1
                            if (Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length < selZone)
                            {
                                selZone = Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap).Length;
                                _data.SafeGet<IIntParameter>("SetupZoneNumber").Value = selZone;
                            }

                            if (selZone > 0)
                            {
                                currentZoneNumBursts = (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[selZone - 1];
                            }
                            offset = 0;
                            for (int i = 0; i < selZone - 1; i++)
                            {
                                offset += (int)Utilities.GetListValueFromMapParameters(burstCount, fchOnlyMap)[i];
                            }
							// Same guard as downlink, but here it leaves Adjust at once, so
							// neither the selection nor the panel state is changed.
							if (burstActive.Value.Length < currentZoneNumBursts + offset)
							{
								return;
							}

                            if (listValBool == null || listValBool.Length != currentZoneNumBursts)
                            {
                                listValBool = new bool[currentZoneNumBursts];
                            }
							for (int i = 0; i < currentZoneNumBursts; i++)
							{
								listValBool.SetValue(burstActive.Value[i + offset], i);
							}
							// The panel choice is applied before the burst-type mask, so a panel
							// selection of a non-Normal burst is cleared again by the loop below.
							if (panelDataBurstSelectIndex > 0 && listValBool.Length >= panelDataBurstSelectIndex)
							{
								listValBool[panelDataBurstSelectIndex-1] = panelDataBurstSelectState;
							}

                            IListParameter burstType = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstType");

							if (burstType.Value.Length >= currentZoneNumBursts + offset && listValBool.Length >= currentZoneNumBursts)
							{
								for (int i = 0; i < currentZoneNumBursts; i++)
								{
									listValBool[i] &= burstType.Value[i + offset].Equals(VsaOFDMAUplinkBurstType.Normal);
									// The panel state is written back from the masked value,
									// keeping the checkbox consistent with what actually gets
									// selected.
									if (i == panelDataBurstSelectIndex - 1)
									{
										_data.SafeGet<IBooleanParameter>("PanelDataBurstSelectState").Value = listValBool[i];
									}
								}
							}
                            // Written even when the burst-type check is skipped, so the selection
                            // still carries the active flags and panel choice.
                            setupDataBurstSelect.Value = new ListValue(listValBool);
                        }
                        break;

                    // Other analysis methods leave the selection unchanged.
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the panel burst index within the number of bursts.
    /// </summary>
    public class DepInfoPanelDataBurstSelectIndex : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoPanelDataBurstSelectIndex(IDataDictionary dic)
            : base(dic.SafeGet<IIntParameter>("PanelDataBurstSelectIndex"), dic, new Type[] { typeof(DepInfoNumberOfBursts) })
        {

        }
        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IIntParameter setupNumberOfBursts = (IIntParameter)_data["SetupScpiNumberOfBursts"];
                IIntParameter panelDataBurstSelectIndex = _data.SafeGet<IIntParameter>("PanelDataBurstSelectIndex");
                // The panel index may not exceed the number of bursts; its minimum is left
                // unchanged.
                panelDataBurstSelectIndex.MaxValue = setupNumberOfBursts.Value;
            }
        }
    }

    /// <summary>
    /// Refreshes the panel state from the selection for the chosen burst, after the selection or
    /// index changes.
    /// </summary>
    public class DepInfoPanelDataBurstSelectState : global::Common.DR.DataObjDepInfo
    {
        // Do not change the prefix; it is for an easy identification of dependency conditions here.
        public DepInfoPanelDataBurstSelectState(IDataDictionary dic)
            : base(dic["PanelDataBurstSelectState"], dic, new Type[] { typeof(DepInfoDataBurstSelect), typeof(DepInfoPanelDataBurstSelectIndex)})
        {

        }
        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IListParameter setupDataBurstSelect = _data.SafeGet<IListParameter>("SetupDataBurstSelect");
                int panelDataBurstSelectIndex = _data.SafeGet<IIntParameter>("PanelDataBurstSelectIndex").Value;
                int selectedZone = _data.SafeGet<IIntParameter>("SetupZoneNumber").Value;
                int burstCount = 1;
                IEnumParameter setupBurstAnalysisMethod = _data.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
                if (setupBurstAnalysisMethod.Value.Equals(BurstAnalysisMethod.BurstMap))
                {
                    // Chooses the downlink or uplink burst counts by radio device, matching the
                    // lists DepInfoDataBurstSelect used.
                    IListParameter burstCountList = getMapBurstCount();

                    // these parameters are updated in the specan.captureconf file after the instrument has been powered on. 
                    // So this code is to prevent an error when the specan.captureconf file specifies a value of selectedZone that is greater than the length of the array since the array is constructed, originally, with one element.
                    // ie, specan.captureconf has the setting for 'UI_Mod_SetupZoneNumber' that is set to 5 but the array has not been constructed to a length of greater than 5. So, the length of the array is insufficient for the specified index, selectedZone-1
                    if (burstCountList.Value.Length < selectedZone)
                    {
                        selectedZone = burstCountList.Value.Length;
                        _data.SafeGet<IIntParameter>("SetupZoneNumber").Value = selectedZone;
                    }
                    if (selectedZone > 0)
                    {
                        burstCount = (int)burstCountList.Value[selectedZone-1];
                    }
                }
                // The panel index is clamped to the zone's burst count only locally; the stored
                // PanelDataBurstSelectIndex is not changed. Outside burst-map mode the limit is 1.
                if (panelDataBurstSelectIndex > burstCount)
                {
                    panelDataBurstSelectIndex = burstCount;
                }
                // A one-based index of 0, or one past the selection list, leaves the panel state
                // as it is.
                if ((panelDataBurstSelectIndex > 0) && (setupDataBurstSelect.Value.Length >= panelDataBurstSelectIndex))
                {
                    bool panelDataBurstSelectState = (bool)setupDataBurstSelect.Value[panelDataBurstSelectIndex - 1];
                    _data.SafeGet<IBooleanParameter>("PanelDataBurstSelectState").Value = panelDataBurstSelectState;
                }
                
            }
        }
        /// <summary>
        /// Returns the map's per-zone burst count list for the current radio device and auto or
        /// manual map prefix.
        /// </summary>
        private IListParameter getMapBurstCount()
        {
            string curPrefix = Utilities.GetAutoManPrefix(_data);
            IListParameter burstCount;
            IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)_data["Radio Device"];
            bool dlRadioDevice = radioDevice.Value.Equals(RadioDevice.BS);
            if (dlRadioDevice)
            {
                burstCount = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_BurstCount");
            }
            else
            {
                burstCount = _data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstCount");
            }
            return burstCount;
        }
    }

    /// <summary>
    /// This is a DependencyInfo is used to make sure MapActive array reflects the burst active parmeters correctly
    /// </summary>
    public class DepInfoMapActive : global::Common.DR.DependencyInfo
    {
        private IDataDictionary m_data;
        private WimaxOfdmaModAnalysisMeasurement m_ParentMeas;

        public DepInfoMapActive(WimaxOfdmaModAnalysisMeasurement meas)
            : base(new Type[] { typeof(DepInfoDataBurstSelect)})
        {
            m_ParentMeas = meas;
            m_data = m_ParentMeas.DataDictionary;
        }

        public override void Adjust()
        {
            //When this function is overriden and calls UpdateDependency, "FirstChange" must also be overriden.
            if (_dependencyResolver.Instigator != null)
            {
                IEnumParameter<RadioDevice> radioDevice = (IEnumParameter<RadioDevice>)m_data["Radio Device"];

                bool isDownLink = radioDevice.Value.Equals(RadioDevice.BS);

                IEnumParameter setupBurstMapSelect = m_data.SafeGet<IEnumParameter>("SetupBurstMapSelect");
                // Only custom and auto-detected maps are written back; other map selections keep
                // their own active flags.
                if (setupBurstMapSelect.Value.Equals(BurstMapSelection.CustomMap) || setupBurstMapSelect.Value.Equals(BurstMapSelection.AutoDetectedMap))
                {
                    IListParameter setupDataBurstSelect = m_data.SafeGet<IListParameter>("SetupDataBurstSelect");

                    IListParameter generic;
                    IListParameter burstCount;

                    string curPrefix = Utilities.GetAutoManPrefix(m_data);
                    if (isDownLink)
                    {
                        generic = m_data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_BurstActive");
                        burstCount = m_data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_DL_BurstCount");
                    }

                    else
                    {
                        generic = m_data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstActive");
                        burstCount = m_data.SafeGet<IListParameter>(curPrefix + "DemodOfdmaMap_UL_BurstCount");
                    }

                    int offset = 0;
                    int currentZoneNumBursts = 0;
                    int selectedZone = m_data.SafeGet<IIntParameter>("SetupZoneNumber").Value;

                    // these parameters are updated in the specan.captureconf file after the instrument has been powered on. 
                    // So this code is to prevent an error when the specan.captureconf file specifies a value of selectedZone that is greater than the length of the array since the array is constructed, originally, with one element.
                    // ie, specan.captureconf has the setting for 'UI_Mod_SetupZoneNumber' that is set to 5 but the array has not been constructed to a length of greater than 5. So, the length of the array is insufficient for the specified index, selectedZone-1
                    if (burstCount.Value.Length < selectedZone)
                    {
                        selectedZone = burstCount.Value.Length;
                        m_data.SafeGet<IIntParameter>("SetupZoneNumber").Value = selectedZone;
                    }
                    if (selectedZone > 0)
                    {
                        currentZoneNumBursts = (int)burstCount.Value[selectedZone - 1];
                    }

                    // At this point the zone has been clamped to the list length, so the assertion
                    // holds unless the list changed in between.
                    BriroDor.Utils.AssertUtil.DebugAssert("DepInfoMapActive", (burstCount.Value.Length >= selectedZone), String.Format("List Length = {0:D}, selectedZone = {1:D}", burstCount.Value.Length, selectedZone), "", null);
                    offset = 0;
                    for (int i = 0; i < selectedZone - 1; i++)
                    {
                        offset += (int)burstCount.Value[i];
                    }

                    // The whole active list is copied, then only this zone's span, starting at
                    // offset, is overwritten with the current selection; flags of other zones are
                    // kept.
                    bool[] burstActiveArray = (bool[])generic.Value.ToArray();

                    // The zone's span must fit inside the active list. For offset 5 and 4 selected
                    // entries the list needs at least 9 items, otherwise nothing is written and
                    // the map is not refreshed.
                    if (burstActiveArray.Length >= setupDataBurstSelect.Value.Length + offset)
                    {
                        for (int i = 0; i < setupDataBurstSelect.Value.Length; i++)
                        {
                            burstActiveArray.SetValue(setupDataBurstSelect.Value[i], i + offset);
                        }

                        generic.Value = new ListValue(burstActiveArray);

                        // The map is refreshed only after the active list has actually been
                        // replaced.
                        m_ParentMeas.UpdateMap(this, EventArgs.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Subscribes OnChanged to the six base-station single-burst settings so a change to any of
    /// them is reported; it declares no dependencies.
    /// </summary>
    public class DepInfoSingleBParamChangedBs : global::Common.DR.DependencyInfo
    {
        public DepInfoSingleBParamChangedBs(IDataDictionary dic)
            : base(new String[0])
        {
            // These are direct casts, so a missing or differently typed parameter throws here
            // during construction.
            IEnumParameter setupModTypeBs = (IEnumParameter)dic["SetupSingleBurstModTypeBs"];
            IEnumParameter setupShapeBs = (IEnumParameter)dic["SetupSingleBurstShapeBs"];
            IIntParameter setupSubChanIntervalBs = (IIntParameter)dic["SetupSingleBurstSubChanIntervalBs"];
            IIntParameter setupSubChanOffsetBs = (IIntParameter)dic["SetupSingleBurstSubChanOffsetBs"];
            IIntParameter setupSymbolIntervalBs = (IIntParameter)dic["SetupSingleBurstSymbolIntervalBs"];
            IIntParameter setupSymbolOffsetBs = (IIntParameter)dic["SetupSingleBurstSymbolOffsetBs"];
            setupModTypeBs.ValueChanged += OnChanged;
            setupShapeBs.ValueChanged += OnChanged;
            setupSubChanIntervalBs.ValueChanged += OnChanged;
            setupSubChanOffsetBs.ValueChanged += OnChanged;
            setupSymbolIntervalBs.ValueChanged += OnChanged;
            setupSymbolOffsetBs.ValueChanged += OnChanged;
        }
    }

}
