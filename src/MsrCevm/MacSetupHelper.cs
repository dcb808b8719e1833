/*
 * Turns the user settings held in a data dictionary into input-path, carrier and diagnostic
 * settings on an MsrCevmMac object. The constructor builds one carrier setup helper per radio
 * format and direction, and all of them share the same dictionary and mac. Execute holds the
 * DataObject.SyncRoot lock while it copies attenuation, preamp and trigger settings. It then
 * chooses a helper for each measured carrier, collects that helper's acquisition config and calc
 * engine into slots chosen by DetermineOrder, and fills the pipeline start table. Last, it points
 * the acquisitions at diagnostic files; this step reads the AcqConfigs built by the step before
 * it. DoAutoAttenIfRequired is called separately and runs the auto attenuator, then writes its
 * results back into the dictionary.
 */
using System;
using System.Collections;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.Msr;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements.Misc;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// Maps per-carrier radio format, device type and parameter-set choices onto the helper objects
    /// that produce the acquisition and calculation settings placed on the mac.
    /// </summary>
    internal class MacSetupHelper
    {
        #region Private Data Field

        /// <summary>
        /// Source of every setting read here, and the target of the auto-attenuation results; the
        /// WCDMA and cdma2000 parameter sets are read from its Parent.
        /// </summary>
        private IDataDictionary _data;
        /// <summary>
        /// Receives the acquisition configs, calc engines, Bebop outputs, per-pipeline thread data
        /// and front-end settings built by this class.
        /// </summary>
        private MsrCevmMac _mac;

        // Carrier setup helper instances
        private CarrierSetupHelperLteFdd _carrierSetupHelperLteFdd;
        /// <summary>
        /// Three WCDMA helpers share one class and differ only in the MsrBopConfiguration they are
        /// built with; SetupCarrierParameters picks one from the device type and the mobile sync
        /// type.
        /// </summary>
        private CarrierSetupHelperWcdma _carrierSetupHelperWcdmaDownlink;
        private CarrierSetupHelperWcdma _carrierSetupHelperWcdmaUplink;
        private CarrierSetupHelperWcdma _carrierSetupHelperWcdmaUplinkSyncEvm;
        private CarrierSetupHelperGsm _carrierSetupHelperGsm;
        private CarrierSetupHelperCdma2kDownlink _carrierSetupHelperCdma2kDownlink;
        private CarrierSetupHelperCdma2kUplinkC2k _carrierSetupHelperCdma2kUplinkC2k;
        private CarrierSetupHelperCdma2kUplinkIS95 _carrierSetupHelperCdma2kUplinkIS95;
        private CarrierSetupHelperEvdoFwd _carrierSetupHelperEvdoFwd;
        private CarrierSetupHelperEvdoRev _carrierSetupHelperEvdoRev;
        private CarrierSetupHelperLteTdd _carrierSetupHelperLteTdd;
        private CarrierSetupHelperTdscdma _carrierSetupHelperTdscdma;

        #endregion

        /// <summary>
        /// Constructor, creates carrier setup helper instances.
        /// </summary>
        /// <param name="data">IDataDictionary instance.</param>
        /// <param name="mac">MsrCevmMac instance.</param>
        public MacSetupHelper(IDataDictionary data, MsrCevmMac mac)
        {
            _data = data;
            _mac = mac;

            // Create carrier setup helper instances
            _carrierSetupHelperLteFdd = new CarrierSetupHelperLteFdd(data, mac);
            // The downlink helper is used when the radio device is BTS, and the sync-EVM helper is
            // used for mobile carriers set to PRACH preamble sync.
            _carrierSetupHelperWcdmaDownlink = new CarrierSetupHelperWcdma(data, mac, MsrBopConfiguration.WCDMA_RX);
            _carrierSetupHelperWcdmaUplink = new CarrierSetupHelperWcdma(data, mac, MsrBopConfiguration.WCDMA_TX);
            _carrierSetupHelperWcdmaUplinkSyncEvm = new CarrierSetupHelperWcdma(data, mac, MsrBopConfiguration.WCDMA_TX_SYNC_EVM);
            _carrierSetupHelperGsm = new CarrierSetupHelperGsm(data, mac);        
            _carrierSetupHelperCdma2kDownlink = new CarrierSetupHelperCdma2kDownlink(data, mac);
            _carrierSetupHelperCdma2kUplinkC2k = new CarrierSetupHelperCdma2kUplinkC2k(data, mac);
            _carrierSetupHelperCdma2kUplinkIS95 = new CarrierSetupHelperCdma2kUplinkIS95(data, mac);
            _carrierSetupHelperEvdoFwd = new CarrierSetupHelperEvdoFwd(data, mac);
            _carrierSetupHelperEvdoRev = new CarrierSetupHelperEvdoRev(data, mac);
            _carrierSetupHelperLteTdd = new CarrierSetupHelperLteTdd(data, mac);
            _carrierSetupHelperTdscdma = new CarrierSetupHelperTdscdma(data, mac);
        }

        #region Resource Management

        /// <summary>
        /// Prepares the resources (ie. unmanaged objects) required for operations.
        /// </summary>
        public void PrepareResources()
        {
            // ReleaseResources below calls the same helpers in the same order, so a helper added
            // to one list should be added to the other as well.
            _carrierSetupHelperLteFdd.PrepareResources();
            _carrierSetupHelperWcdmaDownlink.PrepareResources();
            _carrierSetupHelperWcdmaUplink.PrepareResources();
            _carrierSetupHelperGsm.PrepareResources();
            _carrierSetupHelperCdma2kDownlink.PrepareResources();
            _carrierSetupHelperCdma2kUplinkC2k.PrepareResources();
            _carrierSetupHelperCdma2kUplinkIS95.PrepareResources();
            _carrierSetupHelperEvdoFwd.PrepareResources();
            _carrierSetupHelperEvdoRev.PrepareResources();
            _carrierSetupHelperLteTdd.PrepareResources();
            _carrierSetupHelperTdscdma.PrepareResources();
        }

        /// <summary>
        /// Releases the unmanaged resources (ie. unmanaged objects) used.
        /// </summary>
        public void ReleaseResources()
        {
            _carrierSetupHelperLteFdd.ReleaseResources();
            _carrierSetupHelperWcdmaDownlink.ReleaseResources();
            _carrierSetupHelperWcdmaUplink.ReleaseResources();
            _carrierSetupHelperGsm.ReleaseResources();
            _carrierSetupHelperCdma2kDownlink.ReleaseResources();
            _carrierSetupHelperCdma2kUplinkC2k.ReleaseResources();
            _carrierSetupHelperCdma2kUplinkIS95.ReleaseResources();
            _carrierSetupHelperEvdoFwd.ReleaseResources();
            _carrierSetupHelperEvdoRev.ReleaseResources();
            _carrierSetupHelperLteTdd.ReleaseResources();
            _carrierSetupHelperTdscdma.ReleaseResources();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Configures the measurement component with user configured parameters
        /// </summary>
        /// <exception cref="Agilent.Physics.PhysicsException">An error with configuring Physics.</exception>
        public void Execute()
        {
            // lock data dictionary access to prevent GUI thread from accessing while updating.
            lock (DataObject.SyncRoot)
            {
                // Setup non-acquisition derived object.
                SetupIQAcqHandlerParams();

                // Setup acquisition derived object.
                SetupCarrierParameters();

                // Setup file source for diagnostic acquisition
                SetupDiagnosticParameters();
            }
        }

        /// <summary>
        /// Rebuilds the mac's carrier lists from scratch on every call. For each carrier index
        /// whose MeasureCarrier entry is set, it chooses a helper from the radio format, the device
        /// type and the carrier's parameter set. It asks that helper for an acquisition config and
        /// a calc engine and stores both at slot order[index]. Carriers that are skipped leave null
        /// slots, and these are dropped before the lists are filled.
        /// </summary>
        private void SetupCarrierParameters()
        {
            // Runs on every call, before any GetSettings request, and sets entries 0 to 2 of the
            // invalid flags on the helpers listed; the bound of 3 means each flag array must hold
            // at least three entries.
            for (int index = 0; index < 3; index++)
            {
                _carrierSetupHelperLteFdd.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperWcdmaDownlink.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperWcdmaUplink.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperGsm.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperCdma2kDownlink.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperCdma2kUplinkC2k.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperCdma2kUplinkIS95.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperEvdoFwd.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperEvdoRev.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperLteTdd.ParameterDataInvalidFlags[index] = true;
                _carrierSetupHelperTdscdma.ParameterDataInvalidFlags[index] = true;
            }

            // These values are read once for the whole loop; numberOfCarriers sizes the local
            // arrays and bounds the indexing into the three per-carrier parameter arrays.
            RadioDevice radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            int numberOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers").Value;
            IBooleanParameterArray measureCarrierArray = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            IEnumParameterArray carrierRadioFormatArray = _data.SafeGet<IEnumParameterArray>("CarrierRadioFormat");
            IEnumParameterArray carrierRadioFormatAndSetArray = _data.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");

            // Clearing the lists first keeps entries from an earlier Execute from mixing with the
            // new ones, because the results below are appended.
            _mac.AcqConfigs.Clear();
            _mac.CalcEngines.Clear();
            _mac.BebopOutputList.Clear();

            // One slot per carrier; a slot stays null when its carrier is not measured, not
            // licensed or has an unhandled format.
            AcqConfigBase[] acqConfigArray = new AcqConfigBase[numberOfCarriers];
            CalcEngineBase[] calcEngineArray = new CalcEngineBase[numberOfCarriers];
            // order[index] gives the slot, and so the position in AcqConfigs and CalcEngines, for
            // carrier index; without sequence optimization it is the identity.
            int[] order = DetermineOrder(numberOfCarriers);

            for (int index = 0; index < numberOfCarriers; index++)
            {
                if (measureCarrierArray[index].Value)
                {
                    CarrierSetupHelperBase currentHelper;
                    // Every handled case overwrites this, so the initial true is only a starting
                    // value.
                    bool licensed = true;

                    MsrRadioFormat radioFormat = (MsrRadioFormat)carrierRadioFormatArray[index].Value;
                    switch (radioFormat)
                    {
                        case MsrRadioFormat.LteFdd:
                            licensed = MsrLicenseUtil.IsLteFddLicensed;
                            currentHelper = _carrierSetupHelperLteFdd;
                            break;

                        case MsrRadioFormat.WCDMA:
                            licensed = MsrLicenseUtil.IsWcdmaLicensed;
                            // The carrier's parameter set picks which WCDMA parameter dictionary
                            // supplies the sync type; for example, WCDMA3 reads WcdmaParamSet[2],
                            // and any value other than WCDMA2 or WCDMA3 falls back to entry 0.
                            string parameterSetKey = "";
                            var set = (MsrRadioFormatAndPSet)carrierRadioFormatAndSetArray[index].Value;
                            switch (set)
                            {
                                case MsrRadioFormatAndPSet.WCDMA1:
                                default:
                                    parameterSetKey = MsrKeyStrings.WcdmaParamSet[0];
                                    break;
                                case MsrRadioFormatAndPSet.WCDMA2:
                                    parameterSetKey = MsrKeyStrings.WcdmaParamSet[1];
                                    break;
                                case MsrRadioFormatAndPSet.WCDMA3:
                                    parameterSetKey = MsrKeyStrings.WcdmaParamSet[2];
                                    break;
                            }

                            // The parameter-set dictionaries are read from the parent dictionary,
                            // not from this measurement's own _data.
                            var dd = _data.Parent.SafeGet<DataDictionary>(parameterSetKey);
                            BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs demodSyncTypeMobileStation =
                                (BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs)dd.SafeGet<IEnumParameter>("Sync Type for MS").Value;

                            // BTS takes precedence, so the mobile sync type only matters for
                            // non-BTS devices; the PRACH_PREAMBLE case then gets the sync-EVM
                            // helper, and all other mobile cases get the plain uplink helper.
                            if (IsBts())
                            {
                                currentHelper = _carrierSetupHelperWcdmaDownlink;
                            }
                            else if (demodSyncTypeMobileStation == BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.PRACH_PREAMBLE)
                            {
                                currentHelper = _carrierSetupHelperWcdmaUplinkSyncEvm;
                            }
                            else
                            {
                                currentHelper = _carrierSetupHelperWcdmaUplink;
                            }
                            break;

                        case MsrRadioFormat.GSM:
                            licensed = MsrLicenseUtil.IsGsmLicensed;
                            currentHelper = _carrierSetupHelperGsm; 
                            break;

                        case MsrRadioFormat.Cdma2k:
                            licensed = MsrLicenseUtil.IsCdma2kLicensed;
                            // Base stations always use the downlink helper; for other devices, the
                            // Radio Config of the carrier's cdma2000 parameter set picks between
                            // the two uplink helpers.
                            if (radioDevice == RadioDevice.BTS)
                            {
                                currentHelper = _carrierSetupHelperCdma2kDownlink;
                            }
                            else
                            {
                                string cdma2kParameterSetKey;
                                var setKeyValue = (MsrRadioFormatAndPSet)carrierRadioFormatAndSetArray[index].Value;
                                // As with WCDMA, a value other than Cdma2k2 or Cdma2k3 falls back
                                // to parameter set entry 0.
                                switch (setKeyValue)
                                {
                                    case MsrRadioFormatAndPSet.Cdma2k1:
                                    default:
                                        cdma2kParameterSetKey = MsrKeyStrings.Cdma2kParamSet[0];
                                        break;
                                    case MsrRadioFormatAndPSet.Cdma2k2:
                                        cdma2kParameterSetKey = MsrKeyStrings.Cdma2kParamSet[1];
                                        break;
                                    case MsrRadioFormatAndPSet.Cdma2k3:
                                        cdma2kParameterSetKey = MsrKeyStrings.Cdma2kParamSet[2];
                                        break;
                                }

                                var cdma2kDataDictionary = _data.Parent.SafeGet<DataDictionary>(cdma2kParameterSetKey);
                                BriroDor.Measurements.Cdma2kEnums.RadioConfig radioConfig =
                                    (BriroDor.Measurements.Cdma2kEnums.RadioConfig)cdma2kDataDictionary.SafeGet<IEnumParameter>("Radio Config").Value;
                                // RC1 selects the C2k uplink helper and any other radio config
                                // selects the IS95 helper.
                                if (radioConfig == BriroDor.Measurements.Cdma2kEnums.RadioConfig.RC1)
                                {
                                    currentHelper = _carrierSetupHelperCdma2kUplinkC2k;
                                }
                                else
                                {
                                    currentHelper = _carrierSetupHelperCdma2kUplinkIS95;
                                }
                            }
                            break;

                        case MsrRadioFormat.Evdo:
                            licensed = MsrLicenseUtil.IsEvdoLicensed;
                            // The forward helper is used for BTS and the reverse helper is used
                            // for any other radio device.
                            if (IsBts())
                            {
                                currentHelper = _carrierSetupHelperEvdoFwd;
                            }
                            else
                            {
                                currentHelper = _carrierSetupHelperEvdoRev;
                            }
                            break;

                        case MsrRadioFormat.LteTdd:
                            licensed = MsrLicenseUtil.IsLteTddLicensed;
                            currentHelper = _carrierSetupHelperLteTdd;
                            break;

                        case MsrRadioFormat.TDSCDMA:
                            licensed = MsrLicenseUtil.IsTdscdmaLicensed;
                            currentHelper = _carrierSetupHelperTdscdma;
                            break;

                        default:
                            // Inside the switch, continue moves the for loop on to the next
                            // carrier, so an unhandled format leaves its slot null and skips the
                            // licence check.
                            continue;
                    }

                    // An unlicensed format leaves both slots null, so that carrier disappears from
                    // the mac's lists without raising an error.
                    if (licensed)
                    {
                        // GetSettings receives the carrier index, not the reordered slot.
                        currentHelper.GetSettings(index, out AcqConfigBase acqConfig, out CalcEngineBase calcEngine);
                        acqConfigArray[order[index]] = acqConfig;
                        calcEngineArray[order[index]] = calcEngine;

                        // Bebop output data is kept per pipeline and keyed by BOP configuration.
                        // It is created only when pipeline 0 does not yet hold the key, and then
                        // each pipeline from 0 to PipelineCount-1 gets its own instance from
                        // CreateBebopOutputData. Carriers that share a configuration reuse the
                        // entries made for the first one.
                        if (calcEngine is BebopCalcEngine bebopCalcEngine)
                        {
                            MsrBopConfiguration boc = bebopCalcEngine.BopConfiguration;
                            var threadData = _mac.GetThreadData(0);
                            if (!threadData.ContainsKey(boc))
                            {
                                threadData[boc] = currentHelper.CreateBebopOutputData(boc);
                                for (int i = 1; i < MsrCevmMac.PipelineCount; ++i)
                                {
                                    threadData = _mac.GetThreadData(i);
                                    threadData[boc] = currentHelper.CreateBebopOutputData(boc);
                                }
                            }

                            // This runs once per Bebop carrier, in carrier index order rather than
                            // slot order.
                            _mac.BebopOutputList.Add(bebopCalcEngine.CalcEngineOutputData);
                        }
                    }
                }
            }

            // Where drops the null slots while keeping slot order, so AcqConfigs and CalcEngines
            // follow the execution order and can be shorter than numberOfCarriers.
            _mac.AcqConfigs.AddRange(acqConfigArray.Where(value => value != null));
            _mac.CalcEngines.AddRange(calcEngineArray.Where(value => value != null));

            // Fills InitCalcEngines by repeating each engine RunNumber times, stopping at
            // PipelineCount entries. For example, with PipelineCount 4, engine A with RunNumber 2
            // and engine B with RunNumber 3 give A, A, B, B; the third B finds the table full,
            // sets the flag, and both loops stop. An engine with RunNumber 0 adds nothing.
            int numberOfInitCalcEngines = 0;
            bool maxCalcEnginesNeeded = false;
            for (int index = 0; index < _mac.CalcEngines.Count; ++index)
            {
                CalcEngineBase calcEngine = _mac.CalcEngines[index];

                for (int runCount = 0; runCount < calcEngine.RunNumber; ++runCount)
                {
                    if (numberOfInitCalcEngines < MsrCevmMac.PipelineCount)
                    {
                        _mac.InitCalcEngines[numberOfInitCalcEngines] = calcEngine;
                        ++numberOfInitCalcEngines;
                    }
                    else
                    {
                        maxCalcEnginesNeeded = true;
                        break;
                    }
                }

                // The inner break only leaves the run loop, so this second break is needed to stop
                // the outer loop once the table is full.
                if (maxCalcEnginesNeeded)
                {
                    break;
                }
            }

            // Clears the unused tail so that engines placed there by an earlier call do not stay
            // in the table.
            for (int index = numberOfInitCalcEngines; index < MsrCevmMac.PipelineCount; ++index)
            {
                _mac.InitCalcEngines[index] = null;
            }
        }

        /// <summary>
        /// Copies the front-end settings from the dictionary onto the mac: attenuation, preamp
        /// mode, external gain, preselector and low-band switch state, and trigger settings.
        /// </summary>
        private void SetupIQAcqHandlerParams()
        {
            _mac.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            _mac.ElecAttBypass = _data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            _mac.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;

            // The preamp stays NoAmp unless Internal Preamp is on; then HighBand selects HighBand
            // and any other band value selects LowBand.
            PhysicsEnums.PreAmpMode preAmpMode = PhysicsEnums.PreAmpMode.NoAmp;
            if (_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                if ((PreampBand)_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value == PreampBand.HighBand)
                {
                    preAmpMode = PhysicsEnums.PreAmpMode.HighBand;
                }
                else
                {
                    preAmpMode = PhysicsEnums.PreAmpMode.LowBand;
                }
            }
            _mac.PreAmpMode = preAmpMode;

            double externalGain = InputOutputUtility.GetExtGainValue(_data, true);
            // External gain is stored as a negative attenuation; for example, a gain of 10 gives
            // ExternalAtten -10.
            _mac.ExternalAtten = -1 * externalGain;

            _mac.PreSelectorOffset = _data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            _mac.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_data);
            _mac.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_data);

            // Trigger setup is handed to TriggerUtils, which takes both the mac and the
            // dictionary.
            TriggerUtils.SetMacParameters(_mac, _data);
        }

        /// <summary>
        /// Sets up the diagnostic data source. When the location type is File, it points each
        /// measured carrier's acquisition at a file in the base directory. If a file name is
        /// missing or a file does not exist, it switches the source back to AgilentTester, posts
        /// error 100 and returns.
        /// </summary>
        private void SetupDiagnosticParameters()
        {
            _mac.DiagTraceEnabled = _data.SafeGet<IBooleanParameter>("DiagTraceEnabled").Value;
            PhysicsEnums.LocationType lt = (PhysicsEnums.LocationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType").Value;
            _mac.DataSourceLocationType = lt;
            _mac.DataSourceSimulationType = (PhysicsEnums.SimulationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceSimulationType").Value;

            if (lt == PhysicsEnums.LocationType.File)
            {
                int numberOfCarriers = _data.SafeGet<IIntParameter>("NumOfCarriers").Value;
                ListValue fileNames = _data.SafeGet<IListParameter>("DiagAcq_FileSourceName").Value;

                // File names are indexed by carrier index, unmeasured carriers included, so there
                // must be at least NumOfCarriers names; for example, three carriers with two names
                // is rejected even if the third carrier is not measured.
                if (fileNames.Length < numberOfCarriers)
                {
                    _mac.DataSourceLocationType = PhysicsEnums.LocationType.AgilentTester;
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ERROR_100_COMMAND, "File name not provided.");

                    return;
                }

                IBooleanParameterArray measureCarrierArray = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                string baseDirectory = _data.SafeGet<IStringParameter>("DiagAcq_BaseDirectory").Value;
                // Counts the measured carriers whose file exists, so the k-th such carrier, in
                // carrier index order, is written to AcqConfigs[k].
                int reorderedIndex = 0;

                for (int index = 0; index < numberOfCarriers; index++)
                {
                    if (measureCarrierArray[index].Value)
                    {
                        // Each file name is combined with DiagAcq_BaseDirectory before the
                        // existence check.
                        string file = System.IO.Path.Combine(baseDirectory, fileNames[index].ToString());
                        if (System.IO.File.Exists(file))
                        {
                            // AcqConfigs can hold fewer entries than there are measured carriers,
                            // because unlicensed or unhandled formats were dropped; the check
                            // stops indexing past its end. Each entry it reaches must be an
                            // IQAcqConfig, or the cast throws.
                            if (_mac.AcqConfigs.Count > reorderedIndex)
                            {
                                ((IQAcqConfig)_mac.AcqConfigs[reorderedIndex]).DataSourceLocation = file;
                            }
                            reorderedIndex++;
                        }
                        else
                        {
                            // Locations already written for earlier carriers stay on their
                            // configs; only the location type is switched back.
                            _mac.DataSourceLocationType = PhysicsEnums.LocationType.AgilentTester;
                            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                            messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.ERROR_100_COMMAND, "File not found.");

                            return;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Returns the slot for each carrier index. With SequenceOptimization on, carriers are
        /// ranked by their parameter set using _executionOrder; otherwise each carrier keeps its
        /// own index.
        /// </summary>
        private int[] DetermineOrder(int numberOfCarriers)
        {
            int[] order = new int[numberOfCarriers];

            if (_data.SafeGet<IBooleanParameter>("SequenceOptimization").Value)
            {
                IEnumParameterArray parameterSetArray = _data.SafeGet<IEnumParameterArray>("CarrierRadioFormatAndSet");
                var setArray = new MsrRadioFormatAndPSet[numberOfCarriers];
                for (int index = 0; index < numberOfCarriers; index++)
                {
                    setArray[index] = (MsrRadioFormatAndPSet)parameterSetArray[index].Value;
                }

                SortCarriers(numberOfCarriers, order, setArray);
            }
            else
            {
                for (int index = 0; index < numberOfCarriers; index++)
                {
                    order[index] = index;
                }
            }

            return order;
        }

        /// <summary>
        /// Walks _executionOrder from highest priority to lowest and hands out slots 0, 1, 2 and so
        /// on to matching carriers; carriers with the same set keep their index order. For example,
        /// sets [GSM1, LteFdd1, WCDMA2] with 3 carriers give order [2, 0, 1]: LteFdd1 gets 3-3=0,
        /// WCDMA2 gets 3-2=1 and GSM1 gets 3-1=2.
        /// </summary>
        private void SortCarriers(int numberOfCarriers, int[] order, MsrRadioFormatAndPSet[] parameterSetArray)
        {
            int reorderedIndex = numberOfCarriers;

            for (int priorityIndex = 0; priorityIndex < _executionOrder.Length; priorityIndex++)
            {
                for (int index = 0; index < numberOfCarriers; index++)
                {
                    if (parameterSetArray[index] == _executionOrder[priorityIndex])
                    {
                        order[index] = numberOfCarriers - reorderedIndex;
                        reorderedIndex--;
                    }
                }

                // Stops once every carrier has a slot, so lower-priority entries are not scanned.
                if (reorderedIndex == 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Reads Radio Device each time it is called, so it reflects the current dictionary value.
        /// </summary>
        private bool IsBts()
        {
            RadioDevice radioDevice = _data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;

            if (radioDevice == RadioDevice.BTS)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This function executes auto attenuation if it is required and resets
        /// all required attenutation and atten state side effect parameters.
        /// </summary>
        /// <param name="autoAttenuator"></param>
        internal void DoAutoAttenIfRequired(AutoAttenuator autoAttenuator)
        {
            // AttenParamFactory.AutoAttenRequired decides from the platform database and these
            // flags. When it returns true, auto attenuation runs and _EnforceAutoAtten is cleared
            // afterwards, so a forced run happens only once per request.
            var AttenuatorEquippedParam = _data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            var elecAttenStateParam = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            var enforceAutoAttParam = _data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var preAdjustAttenParam = _data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            bool doAutoAtten = AttenParamFactory.AutoAttenRequired(
                platformDatabase,
                AttenuatorEquippedParam.Value,
                elecAttenStateParam.Value,
                enforceAutoAttParam.Value,
                ((PreAdjustAttenMethod)preAdjustAttenParam.Value),
                _data.SafeGet<IBooleanParameter>("Internal Preamp").Value,
                _data.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value);
            // _EnforceAutoAtten is cleared even when DoAutoAttenuation returns early because there
            // is no attenuator.
            if (doAutoAtten)
            {
                // Perform the auto attenuation.
                this.DoAutoAttenuation(autoAttenuator, preAdjustAttenParam, enforceAutoAttParam);

                // OK, turn off EnforceAutoAtten variable.
                enforceAutoAttParam.Value = false;
            }
        }

        /// <summary>
        /// This function does the Auto Attenuation.
        /// </summary>
        /// <param name="autoAttenuator"></param>
        /// <param name="preAdjustAtten"></param>
        /// <param name="enforceAutoAtten"></param>
        private void DoAutoAttenuation(AutoAttenuator autoAttenuator, IEnumParameter preAdjustAtten, IBooleanParameter enforceAutoAtten)
        {
            // With no attenuator there is nothing to run, and no dictionary value is changed here.
            if (autoAttenuator == null)
                return;
            // The peak-to-mean ratio for the standard is passed to the attenuator setup together
            // with the mechanical attenuation and the external gain.
            IRelativeAmplitudeParameter peakToMeanRatioParam = _data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");

            // Setup the auto attenuator.
            lock (DataObject.SyncRoot)
            {
                // Setup runs under the dictionary lock because it reads several parameters.
                // Operate below runs without the lock, so other threads can reach the dictionary
                // while the attenuator measures.
                autoAttenuator.GeneralSetup(MeasMode.MSR, 0d, _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value,
                    peakToMeanRatioParam.Value, false, InputOutputUtility.GetExtGainValue(_data, true), 1e+08);
            }

            // Launch the auto attenuator, then get results.
            AutoAttenuator.AttenAndMaxPowerValueResult autoAttenResult = autoAttenuator.Operate();
           
            // The computed attenuations are written only when pre-adjust is not Off or auto
            // attenuation was forced; enforceAutoAtten is still true here because the caller
            // clears it after this method returns.
            lock (DataObject.SyncRoot)
            {
                if (((PreAdjustAttenMethod)preAdjustAtten.Value) != PreAdjustAttenMethod.Off ||
                     enforceAutoAtten.Value)
                {
                    _data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = autoAttenResult.EAttenValue;
                    _data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = autoAttenResult.MAttenValue;
                }
            }

            // The detected peak power is always stored, whatever the pre-adjust setting, and this
            // write happens outside the lock.
            IDoubleParameter powerLvlRFBurstRelParam = _data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            powerLvlRFBurstRelParam.Value = autoAttenResult.PeakPower;
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Priority table used by SortCarriers: a parameter set's position is its rank, so every
        /// LTE FDD set runs before every WCDMA set, and None comes last. Each format lists its
        /// three parameter sets in set order.
        /// </summary>
        private static readonly MsrRadioFormatAndPSet[] _executionOrder =
        {
             MsrRadioFormatAndPSet.LteFdd1,
             MsrRadioFormatAndPSet.LteFdd2,
             MsrRadioFormatAndPSet.LteFdd3,
             MsrRadioFormatAndPSet.WCDMA1,
             MsrRadioFormatAndPSet.WCDMA2,
             MsrRadioFormatAndPSet.WCDMA3,
             MsrRadioFormatAndPSet.Evdo1,
             MsrRadioFormatAndPSet.Evdo2,
             MsrRadioFormatAndPSet.Evdo3,
             MsrRadioFormatAndPSet.Cdma2k1,
             MsrRadioFormatAndPSet.Cdma2k2,
             MsrRadioFormatAndPSet.Cdma2k3,
             MsrRadioFormatAndPSet.GSM1,
             MsrRadioFormatAndPSet.GSM2,
             MsrRadioFormatAndPSet.GSM3,
             MsrRadioFormatAndPSet.LteTdd1,
             MsrRadioFormatAndPSet.LteTdd2,
             MsrRadioFormatAndPSet.LteTdd3,
             MsrRadioFormatAndPSet.TDSCDMA1,
             MsrRadioFormatAndPSet.TDSCDMA2,
             MsrRadioFormatAndPSet.TDSCDMA3,
             MsrRadioFormatAndPSet.None
        };

        #endregion
    }
}
