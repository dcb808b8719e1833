/*
 * Copies the measurement's data-dictionary settings onto the LTE-Advanced EVM MAC object and
 * builds its per-carrier acquisition setup, handing each of the five carrier slots to either an
 * LTE or an NB-IoT carrier helper according to IsNBIoTCarriers. Execute does the work under the
 * DataObject.SyncRoot lock: input-path and trigger settings, the data source type, the per-carrier
 * acquisition configs and calculation engines, the diagnostic file sources, and finally the setup
 * assistant. The aggregate cache properties and the ccID-based methods merge or route the two
 * helpers' per-carrier state slot by slot. IsNBIoTCarriers must be assigned before any of these
 * run, because nothing in this class sets it.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.MAC;
using BriroDor.MAC.LteAdv;
using BriroDor.MAC.Msr;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using Agilent.SAPhysics;
using BriroDor.Measurements.Misc;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using MiscEnums = BriroDor.MAC.MiscEnums;


namespace BriroDor.Measurements.LteAdvEvm
{
    internal class MacSetupHelper : IMacSetupHelper
    {
        private const MsrBopConfiguration BEBOP_CONFIG = MsrBopConfiguration.LteAdv_Evm_2019;
        private IDataDictionary _data;
        private LteAdvEvmMeasurement _meas;
        private LteAdvEvmMac _mac;
        private SetupAssistant m_setupAssistant;
        private bool _isTDD;
        private CarrierSetupHelperLte _carrierSetupHelperLte;
        private CarrierSetupHelperNBIoT _carrierSetupHelperNBIoT;

        /// <summary>
        /// Per-carrier selector between the NB-IoT helper (true) and the LTE helper (false). Slots
        /// 0 to 4 are read directly, so the array needs at least five entries. It stays null until
        /// a caller assigns it.
        /// </summary>
        public Boolean[] IsNBIoTCarriers { get; set; }

        /// <summary>
        /// Builds a new five-element array on every read, taking each slot from whichever helper
        /// owns that carrier. Replacing an entry in the returned array does not change either
        /// helper's cache.
        /// </summary>
        public BebopParameterDataWrapper[] BebopParamCache
        {
            get {
                BebopParameterDataWrapper[] returnVal = new BebopParameterDataWrapper[5];
                for (int i = 0; i < 5; i++)
                {
                    returnVal[i] = IsNBIoTCarriers[i] ? _carrierSetupHelperNBIoT.BebopParamCache[i] : _carrierSetupHelperLte.BebopParamCache[i];
                }
                return returnVal;
            }
        }

        /// <summary>
        /// Same per-slot merge as BebopParamCache, but over the helpers' non-BOP hashtables, again
        /// into a newly built array.
        /// </summary>
        public Hashtable[] NonBebopParamCache
        {
            get
            {
                Hashtable[] returnVal = new Hashtable[5];
                for (int i = 0; i < 5; i++)
                {
                    returnVal[i] = IsNBIoTCarriers[i] ? _carrierSetupHelperNBIoT.NonBebopParamCache[i] : _carrierSetupHelperLte.NonBebopParamCache[i];
                }
                return returnVal;
            }
        }

        /// <summary>
        /// The getter merges the helpers' flags into a new array. The setter writes each value[i]
        /// back into the owning helper's slot, so the assigned array must have at least five
        /// entries.
        /// </summary>
        public bool[] IsCopyAutoToManualVectorsCachedV
        {
            get
            {
                bool[] returnVal = new bool[5];
                for (int i = 0; i < 5; i++)
                {
                    returnVal[i] = IsNBIoTCarriers[i] ? _carrierSetupHelperNBIoT.IsCopyAutoToManualVectorsCachedV[i] : _carrierSetupHelperLte.IsCopyAutoToManualVectorsCachedV[i];
                }
                return returnVal;
            }
            set
            {
                for (int i = 0; i < 5; i++)
                {
                    if (IsNBIoTCarriers[i])
                    {
                        _carrierSetupHelperNBIoT.IsCopyAutoToManualVectorsCachedV[i] = value[i];
                    }
                    else
                    {
                        _carrierSetupHelperLte.IsCopyAutoToManualVectorsCachedV[i] = value[i];
                    }
                }
            }
        }


        /// <summary>
        /// Placeholder added to BebopOutputList for each carrier that is not set up. It keeps list
        /// positions equal to carrier indices. The same instance is shared by every skipped slot.
        /// </summary>
        Hashtable _emptyHashtable = new Hashtable();

        /// <summary>
        /// Both helpers receive the same dictionary, measurement and MAC, and their trace groups
        /// are refreshed straight away. Only the LTE helper is told about TDD. Amplitude correction
        /// is wired to the setup assistant before its apply state is set.
        /// </summary>
        public MacSetupHelper(LteAdvEvmMeasurement meas, IDataDictionary data, LteAdvEvmMac mac,
            ViewCCConfig[] viewCCCfgs, bool isTdd)
        {
            _data = data;
            _meas = meas;
            _mac = mac;
            _isTDD = isTdd;

            _carrierSetupHelperLte = new CarrierSetupHelperLte(data, meas, mac, viewCCCfgs, isTdd);
            _carrierSetupHelperLte.UpdateTraceGroup();

            _carrierSetupHelperNBIoT = new CarrierSetupHelperNBIoT(data, meas, mac, viewCCCfgs);
            _carrierSetupHelperNBIoT.UpdateTraceGroup();

            m_setupAssistant = new SetupAssistant(meas, _mac);
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, _mac.AmpcorHandler,
                meas.MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(_mac.AmpcorHandler, meas.MeasConfig);
        }

        /// <summary>
        /// Forwards to both helpers, LTE first, whichever carriers are currently NB-IoT.
        /// </summary>
        public void PrepareResources()
        {
            _carrierSetupHelperLte.PrepareResources();
            _carrierSetupHelperNBIoT.PrepareResources();
        }

        /// <summary>
        /// Releases both helpers' resources in the same order as PrepareResources.
        /// </summary>
        public void ReleaseResources()
        {
            _carrierSetupHelperLte.ReleaseResources();
            _carrierSetupHelperNBIoT.ReleaseResources();
        }

        /// <summary>
        /// The order matters. SetupLocationType sets the data source type, which
        /// SetupDiagnosticParameters may later downgrade to Simulate. SetupComponentCarriers must
        /// fill AcqConfigs before SetupDiagnosticParameters assigns file paths into it.
        /// </summary>
        public void Execute()
        {
            lock (DataObject.SyncRoot)
            {
                SetupIQAcqHandlerParams();
                SetupLocationType();
                SetupComponentCarriers();
                SetupDiagnosticParameters();
                m_setupAssistant.Run();
            }
        }

        /// <summary>
        /// Copies the source location and simulation types unconditionally. A missing diagnostic
        /// file later replaces the location type with Simulate.
        /// </summary>
        private void SetupLocationType()
        {
            var locationType = (PhysicsEnums.LocationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType").Value;
            _mac.DataSourceLocationType = locationType;
            _mac.DataSourceSimulationType = (PhysicsEnums.SimulationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceSimulationType").Value;
        }

        /// <summary>
        /// Transfers attenuation, baseband IQ ranges, preamp, preselector, trigger and IF path
        /// settings to the MAC.
        /// </summary>
        private void SetupIQAcqHandlerParams()
        {
            _mac.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);
            _mac.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            _mac.ElecAttBypass = _data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            _mac.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
            _mac.BbiqIRange = (BbiqGainRange)_data.SafeGet<IEnumParameter>("BBIQ I Range").Value;
            _mac.BbiqQRange = (BbiqGainRange)_data.SafeGet<IEnumParameter>("BBIQ Q Range").Value;

            // The preamp stays Off unless "Internal Preamp" is true. When it is on, a Low band
            // gives PreAmpMode.Low and any other band gives High.
            PhysicsEnums.PreAmpMode preAmpMode = PhysicsEnums.PreAmpMode.Off;
            if (_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                var preampBand = (PreampBand)_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value;
                preAmpMode = preampBand == PreampBand.Low ? PhysicsEnums.PreAmpMode.Low : PhysicsEnums.PreAmpMode.High;
            }
            _mac.PreAmpMode = preAmpMode;

            // External attenuation is the negated external gain, so a gain of 10 dB becomes an
            // attenuation of -10 dB.
            _mac.ExternalAtten = -InputOutputUtility.GetExtGainValue(_data, true);
            _mac.PreSelectorOffset = _data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

            _mac.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_data);
            _mac.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_data);
            TriggerUtils.SetMacParameters(_mac, _data);

            _mac.IFPathSelectionScheme = (MiscEnums.IFPathSelectionScheme)DDUtil.ExtractEnumVal(_data, "IfPathSelectionScheme");
        }

        /// <summary>
        /// Acts only when the source is a file. It points each acquisition config at a file under
        /// the base directory. On any failure it switches the MAC to simulated data and posts a
        /// SCPI data error.
        /// </summary>
        private void SetupDiagnosticParameters()
        {
            _mac.DiagTraceEnabled = _data.SafeGet<IBooleanParameter>("DiagTraceEnabled").Value;
            PhysicsEnums.LocationType locationType = (PhysicsEnums.LocationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType").Value;

            if (locationType == PhysicsEnums.LocationType.File)
            {
                int numCarrier = _data.SafeGet<IIntParameter>("NumComponentCarriers").Value;
                LteAdvAcquisitionMode acqMode = _data.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");

                ListValue filenameList = _data.SafeGet<IListParameter>("DiagAcq_FileSourceName").Value;
                IBooleanParameterArray measureCarrier = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                string diagBaseDir = _data.SafeGet<IStringParameter>("DiagAcq_BaseDirectory").Value;

                // Sequenced mode needs one file name per configured carrier, matched by carrier
                // index.
                if (acqMode == LteAdvAcquisitionMode.Sequenced)
                {
                    // Fewer names than carriers aborts before any path is assigned.
                    if (filenameList.Length < numCarrier)
                    {
                        _mac.DataSourceLocationType = PhysicsEnums.LocationType.Simulate;
                        IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                        service.PostErrorMsg(ScpiStatusNumber.UnqualifiedMessageCode_ExecError_DataError, "File name not provided.");
                        return;
                    }

                    // cIndex counts only measured carriers, because SetupComponentCarriers adds
                    // one AcqConfig per measured carrier. For example, with carriers 0 and 2
                    // measured out of 3, the files for 0 and 2 go into AcqConfigs[0] and
                    // AcqConfigs[1].
                    int cIndex = 0;
                    for (int i = 0; i < numCarrier; i++)
                    {
                        if (measureCarrier[i].Value)
                        {
                            string filename1 = Path.Combine(diagBaseDir, filenameList[i].ToString());

                            if (File.Exists(filename1))
                            {
                                _mac.AcqConfigs[cIndex].DataSourceLocation = filename1;
                            }
                            else
                            {
                                // The first missing file stops the loop. Paths already assigned to
                                // earlier configs stay in place.
                                _mac.DataSourceLocationType = PhysicsEnums.LocationType.Simulate;
                                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                                service.PostErrorMsg(ScpiStatusNumber.UnqualifiedMessageCode_ExecError_DataError,
                                    "File not found.");
                                return;
                            }
                            cIndex++;
                        }
                    }
                }
                else // acqMode == LteAdvAcquisitionMode.Synchronous
                {
                    // Synchronous mode uses a single aggregated-bandwidth acquisition, so only the
                    // first file name is used and it goes into AcqConfigs[0].
                    string filename1 = Path.Combine(diagBaseDir, filenameList[0].ToString());
                    if (File.Exists(filename1))
                    {
                        _mac.AcqConfigs[0].DataSourceLocation = filename1;
                    }
                    else
                    {
                        _mac.DataSourceLocationType = PhysicsEnums.LocationType.Simulate;
                        IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                        service.PostErrorMsg(ScpiStatusNumber.UnqualifiedMessageCode_ExecError_DataError, "File not found.");
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the MAC's acquisition configs, calculation engines and BOP output list from
        /// scratch on each run. It then fills the pipeline's initial engine slots.
        /// </summary>
        private void SetupComponentCarriers()
        {
            // Marks every cached carrier parameter set as stale in both helpers before the
            // carriers are rebuilt.
            for (int i = 0; i < 5; i++)
            {
                _carrierSetupHelperNBIoT.CacheValidFlags[i] = false;
                _carrierSetupHelperLte.CacheValidFlags[i] = false;
            }

            int numCarrier = _data.SafeGet<IIntParameter>("NumComponentCarriersAtSetup").Value;
            // The loops below always walk five slots, and slots at or beyond numCarrier are
            // treated as unmeasured.
            AssertUtil.DebugAssert(
                "LteAdvCevm.MacSetupHelper", numCarrier <= 5,
                "Number of component carriers out of bound!");
            IBooleanParameterArray measureCarrier = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");

            _mac.AcqConfigs.Clear();
            _mac.CalcEngines.Clear();
            _mac.BebopOutputList.Clear();

            var lteAdvAcqMode = _data.SafeGetValue<LteAdvAcquisitionMode>("LteAdvAcquisitionMode");
            var enableNlen = _data.SafeGet<IBooleanParameter>("NMeasureEnabled").Value;

            _carrierSetupHelperNBIoT.UpdateTraceGroup();
            _carrierSetupHelperLte.UpdateTraceGroup();

            int masterIndex = 0;
            for (int i = 0; i < 5; i++)
            {
                // A slot is skipped when the carrier is not measured, lies beyond the configured
                // count, or is NB-IoT while NMeasureEnabled is false. A skipped slot is cleared
                // and still gets an output placeholder.
                if (!measureCarrier[i].Value || i >= numCarrier || (IsNBIoTCarriers[i] && !enableNlen))
                {
                    _mac.Clear(i);
                    _mac.BebopOutputList.Add(_emptyHashtable);
                }
                else
                {
                    IQAcqConfigWithAtten acqCfg;
                    BebopCalcEngineLteAdv calcEngine;

                    if (IsNBIoTCarriers[i])
                    {
                        _carrierSetupHelperNBIoT.GetCompCarrierConfigAggregatedBW(i, out acqCfg, out calcEngine);
                    }
                    else
                    {
                        _carrierSetupHelperLte.GetCompCarrierConfigAggregatedBW(i, out acqCfg, out calcEngine);
                    }

                    calcEngine.CurrentCC = i;
                    // In synchronous mode every engine works inside the aggregated bandwidth.
                    calcEngine.AcqInAggregatedBW = (lteAdvAcqMode == LteAdvAcquisitionMode.Synchronous);

                    if (calcEngine is BebopCalcEngineLteAdv)
                    {
                        var thisCalcEngine = calcEngine as BebopCalcEngineLteAdv;
                        MsrBopConfiguration config = thisCalcEngine.BopConfiguration;
                        // Each BOP configuration gets an entry in every pipeline's thread data.
                        // Only pipeline 0 is checked, so all pipelines gain the entry together the
                        // first time it is seen.
                        Hashtable hash = _mac.GetThreadData(0);
                        if (!hash.ContainsKey(config))
                        {
                            hash[config] = new Hashtable();
                            for (int j = 1; j < LteAdvEvmMac.PipelineCount; j++)
                            {
                                hash = _mac.GetThreadData(j);
                                hash[config] = new Hashtable();
                            }
                        }

                        _mac.BebopOutputList.Add(thisCalcEngine.CalcEngineOutputData);

                        if (lteAdvAcqMode == LteAdvAcquisitionMode.Sequenced)
                        {
                            // In sequenced mode each pipeline's thread-data list is topped up. Any
                            // list with fewer than five hashtables gets five more appended, so a
                            // list of 3 becomes 8.
                            IList<Hashtable> list = _mac.GetThreadDataList(0);
                            if (list.Count < 5)
                            {
                                for (int iii = 0; iii < 5; iii++)
                                {
                                    list.Add(new Hashtable());
                                }
                            }
                            for (int j = 1; j < LteAdvEvmMac.PipelineCount; j++)
                            {
                                // make sure there is enough number of hashtables in the lists
                                list = _mac.GetThreadDataList(j);
                                if (list.Count < 5)
                                {
                                    for (int iii = 0; iii < 5; iii++)
                                    {
                                        list.Add(new Hashtable());
                                    }
                                }
                            }
                        }
                    }

                    if (lteAdvAcqMode == LteAdvAcquisitionMode.Sequenced)
                    {
                        // In sequenced mode each measured carrier adds an acquisition config, and
                        // only the first becomes master. Every engine shares the CalcEngines list,
                        // so the master can reach the other carriers.
                        _mac.AcqConfigs.Add(acqCfg);
                        // masterIndex stops at 1, so only the first measured carrier's engine
                        // becomes master.
                        if (masterIndex < 1)
                        {
                            calcEngine.IsMaster = true;
                            masterIndex++;
                        }
                        calcEngine.CalcEngineList = _mac.CalcEngines;
                    }
                    else
                    {
                        _mac.AcqConfigs.Add(acqCfg);
                    }
                    _mac.CalcEngines.Add(calcEngine);
                }
            }

            // Mirrors the per-engine AcqInAggregatedBW flag at MAC level.
            _mac.IsAcqInAggregatedBW = (lteAdvAcqMode == LteAdvAcquisitionMode.Synchronous);

            // fill the init calcEngine array
            int calcEngineIndex = 0;
            bool exitOuterLoop = false;
            // Each engine is placed RunNumber times in order, and filling stops once PipelineCount
            // slots are used. For example, with 4 slots, engine A with RunNumber 2 and engine B
            // with RunNumber 3 give A, A, B, B, and B's third run is dropped.
            for (int cIndex = 0; cIndex < _mac.CalcEngines.Count; cIndex++)
            {
                BebopCalcEngineLteAdv calcEngine = _mac.CalcEngines[cIndex];
                for (int repeat = 0; repeat < calcEngine.RunNumber; repeat++)
                {
                    if (calcEngineIndex < LteAdvEvmMac.PipelineCount)
                    {
                        _mac.InitCalcEngines[calcEngineIndex] = calcEngine;
                        calcEngineIndex++;
                    }
                    else
                    {
                        exitOuterLoop = true;
                        break;
                    }
                }
                if (exitOuterLoop) { break; }
            }

            // Unused pipeline slots are nulled so engines from an earlier setup do not remain.
            for (int i = calcEngineIndex; i < LteAdvEvmMac.PipelineCount; i++)
            {
                _mac.InitCalcEngines[i] = null;
            }
        }

        /// <summary>
        /// Returns the cached BOP parameter hashtable for a carrier from its owning helper. The
        /// result is null when that helper's cache array or the entry's ParameterData is null.
        /// </summary>
        public Hashtable GetParameterDataForCC(int ccID)
        {
            Hashtable returnVal = null;
            if (IsNBIoTCarriers[ccID])
            {
                if (_carrierSetupHelperNBIoT.BebopParamCache != null)
                {
                    BebopParameterDataWrapper bpdw = _carrierSetupHelperNBIoT.BebopParamCache[ccID];
                    if (bpdw.ParameterData != null)
                    {
                        returnVal = bpdw.ParameterData;
                    }
                }
            }
            else
            {
                if (_carrierSetupHelperLte.BebopParamCache != null)
                {
                    BebopParameterDataWrapper bpdw = _carrierSetupHelperLte.BebopParamCache[ccID];
                    if (bpdw.ParameterData != null)
                    {
                        returnVal = bpdw.ParameterData;
                    }
                }
            }
            return returnVal;
        }

        public void UpdateTraceGroup()
        {
            _carrierSetupHelperNBIoT.UpdateTraceGroup();
            _carrierSetupHelperLte.UpdateTraceGroup();
        }

        /// <summary>
        /// Only the LTE helper is updated, so NB-IoT carriers' engine parameters are not touched by
        /// a recomputation request here.
        /// </summary>
        public void UpdateCalcEngineLteAdvParameters(RecomputationRequest rr)
        {
            _carrierSetupHelperLte.UpdateCalcEngineLteAdvParameters(rr);
        }

        /// <summary>
        /// Routes to the helper that owns the carrier, using the current IsNBIoTCarriers flag.
        /// </summary>
        public void ClearTraceState(int ccID)
        {
            if (IsNBIoTCarriers[ccID])
            {
                _carrierSetupHelperNBIoT.ClearTraceState(ccID);
            }
            else
            {
                _carrierSetupHelperLte.ClearTraceState(ccID);
            }
        }

        /// <summary>
        /// Same routing as ClearTraceState, so flipping a carrier's NB-IoT flag changes which
        /// helper's trace state is updated.
        /// </summary>
        public void UpdateTraceState(int ccID)
        {
            if (IsNBIoTCarriers[ccID])
            {
                _carrierSetupHelperNBIoT.UpdateTraceState(ccID);
            }
            else
            {
                _carrierSetupHelperLte.UpdateTraceState(ccID);
            }
        }

        /// <summary>
        /// Updates the owning helper's cached copy-auto-to-manual flag for this carrier only.
        /// </summary>
        public void UpdateCopyAutoToManualVectorsCached(int ccID)
        {
            if (IsNBIoTCarriers[ccID])
            {
                _carrierSetupHelperNBIoT.UpdateCopyAutoToManualVectorsCached(ccID);
            }
            else
            {
                _carrierSetupHelperLte.UpdateCopyAutoToManualVectorsCached(ccID);
            }
        }
    }
}
