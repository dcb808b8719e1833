/*
 * Turns measurement settings into an acquisition and calculation plan for the carrier EVM engine.
 * Execute holds the data lock and runs four steps in order. First it copies front-end settings
 * such as attenuation, preamp, path and trigger to the engine. Next it rebuilds one acquisition
 * config and one calc engine per measured carrier, using the NB-IoT helper or the LTE helper as
 * each carrier's bandwidth type decides. Then it applies diagnostic file sources to the
 * acquisition configs just built, and finally it runs the setup assistant. The two carrier helpers
 * own per-carrier parameter caches, and GetParameterDataForCC reads them back per carrier.
 */
using System;
using System.Collections;
using System.IO;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.Msr;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using PA = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.LteAdvCevm
{
    internal class MacSetupHelper :BriroDor.Measurements.LteAdvEvmCommon.IMacSetupHelper
    {
        private IDataDictionary _dataDic;
        private MsrCevmMac _macMeas;
        private LteAdvCevmMeasurement _meas;

        /// <summary>
        /// One helper per carrier type. Each carrier is routed by whether its bandwidth value is
        /// NBIOT.
        /// </summary>
        private CarrierSetupHelperLte _carrierSetupHelperLte;
        private CarrierSetupHelperNBIoT _carrierSetupHelperNBIoT;
        private SetupAssistant _setupAssistant;
        /// <summary>
        /// Read once in the constructor. Each later setup reads the current value of element i to
        /// classify carrier i.
        /// </summary>
        private IEnumParameterArray _BWArray;
        #region IMacSetupHelper Members

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">Input data dictionary</param>
        /// <param name="mac">Input Mac engine</param>
        /// <param name="isTdd">If TDD or FDD</param>
        public MacSetupHelper(LteAdvCevmMeasurement meas, IDataDictionary data, MsrCevmMac mac, bool isTdd)
        {
            _dataDic = data;
            _macMeas = mac;
            _meas = meas;

            //Instantiate
            _carrierSetupHelperLte = new CarrierSetupHelperLte(data, mac, isTdd);
            _carrierSetupHelperNBIoT = new CarrierSetupHelperNBIoT(data, mac);
            // The setup assistant must exist before the amplitude-correction utilities are
            // initialized with it.
            _setupAssistant = new SetupAssistant(meas, _macMeas);
            AmplitudeCorrectionUtilities.InitSetupAssistant(_setupAssistant, _macMeas.AmpcorHandler, meas.MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(_macMeas.AmpcorHandler, meas.MeasConfig);

            _BWArray = _dataDic.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
        }

        /// <summary>
        /// Initialize resource
        /// </summary>
        public void PrepareResources()
        {
            _carrierSetupHelperLte.PrepareResources();
            _carrierSetupHelperNBIoT.PrepareResources();
        }
        /// <summary>
        /// Dispose resource
        /// </summary>
        public void ReleaseResources()
        {
            _carrierSetupHelperLte.ReleaseResources();
            _carrierSetupHelperNBIoT.ReleaseResources();
        }

        /// <summary>
        /// Perform setup of acquisition and calculation setup
        /// </summary>
        public void Execute()
        {
            // The steps run under DataObject.SyncRoot in this order. SetupDiagnosticParameters
            // writes file paths into the AcqConfigs that SetupComponentCarriers has just rebuilt,
            // so swapping those two calls would leave the paths on stale or missing configs.
            lock (DataObject.SyncRoot)
            {
                SetupIQAcqHandlerParams();
                SetupComponentCarriers();
                SetupDiagnosticParameters();
                _setupAssistant.Run();
            }
        }

        #endregion

        /// <summary>
        /// Setup IQAcq Hanlder
        /// </summary>
        private void SetupIQAcqHandlerParams()
        {
            _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_dataDic, false);
            _macMeas.ElecAttenuation = _dataDic.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            _macMeas.ElecAttBypass = _dataDic.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            _macMeas.MechAttenuation = _dataDic.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
            _macMeas.BbiqIRange = (BbiqGainRange)_dataDic.SafeGet<IEnumParameter>("BBIQ I Range").Value;
            _macMeas.BbiqQRange = (BbiqGainRange)_dataDic.SafeGet<IEnumParameter>("BBIQ Q Range").Value;
            // Preamp stays Off unless the internal preamp is on. When it is on, a Low band maps to
            // Low and every other band maps to Mid.
            var preampMode = PA.PreAmpMode.Off;
            if (_dataDic.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                var iPreampBand = (PreampBand)_dataDic.SafeGet<IEnumParameter>("Internal Preamp Band").Value;
                preampMode = (iPreampBand == PreampBand.Low) ? PA.PreAmpMode.Low : PA.PreAmpMode.Mid;
            }
            _macMeas.PreAmpMode = preampMode;
            // The external gain value is negated before being stored as attenuation.
            _macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDic, true);
            //RF Path State
            _macMeas.PreSelectorOffset = _dataDic.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

            _macMeas.UsePreSelector = (MicrowavePathStateUtility.SetupUsePreselector(_dataDic));
            _macMeas.LowBandSwitchBypass = (MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDic));

            //Set Triggering parameters
            TriggerUtils.SetMacParameters(_macMeas, _dataDic);
        }

        /// <summary>
        /// Setup the diagnostic parameters for the acquisition data source
        /// </summary>
        private void SetupDiagnosticParameters()
        {
            // Diagnostic trace enabled
            _macMeas.DiagTraceEnabled = _dataDic.SafeGet<IBooleanParameter>("DiagTraceEnabled").Value;
            var locType = (PA.LocationType)_dataDic.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType").Value;
            _macMeas.DataSourceLocationType = locType;
            _macMeas.DataSourceSimulationType = (PA.SimulationType)_dataDic.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceSimulationType").Value;
            // File sourcing needs one file name per component carrier. For example, three carriers
            // with two names falls back to Local and posts an error before any path is assigned.
            if (locType == PA.LocationType.File)
            {
                var ccCount = _dataDic.SafeGet<IIntParameter>("NumComponentCarriers").Value;
                var fileNames = (ListValue)_dataDic.SafeGet<IListParameter>("DiagAcq_FileSourceName").Value;
                if (fileNames.Length < ccCount)
                {
                    _macMeas.DataSourceLocationType = PA.LocationType.Local;
                    IMessageService msgServ = InstrumentServiceProvider.GetService<IMessageService>();
                    msgServ.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.CommandError, "File name not provided.");
                    return;
                }

                var measureCarrier = _dataDic.SafeGet<IBooleanParameterArray>("MeasureCarrier");
                var baseDir = _dataDic.SafeGet<IStringParameter>("DiagAcq_BaseDirectory").Value;
                // count advances only for measured carriers, which matches how
                // SetupComponentCarriers adds configs. With MeasureCarrier = [true, false, true],
                // name 0 goes to AcqConfigs[0] and name 2 goes to AcqConfigs[1].
                int count = 0;
                for (var i = 0; i < ccCount; i++)
                {
                    if (measureCarrier[i].Value)
                    {
                        var fileName = Path.Combine(baseDir, fileNames[i].ToString());
                        if (File.Exists(fileName))
                        {
                            ((IQAcqConfig)_macMeas.AcqConfigs[count]).DataSourceLocation = fileName;
                        }
                        else
                        {
                            // A missing file switches the source back to Local and stops. Paths
                            // already written to earlier configs stay in place.
                            _macMeas.DataSourceLocationType = PA.LocationType.Local;
                            IMessageService msgServ = InstrumentServiceProvider.GetService<IMessageService>();
                            msgServ.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.CommandError, "File not found.");
                            return;
                        }
                        count++;
                    }
                }
            }
        }

        /// <summary>
        /// Set up the component carrier Acquisition and calculation engine
        /// </summary>
        private void SetupComponentCarriers()
        {
            //Invalid all cached parameter data.
            for (var i = 0; i < 5; i ++)
            {
                // Marks every cached carrier parameter set as stale before the carriers are
                // rebuilt.
                _carrierSetupHelperNBIoT.CacheValidFlags[i] = false;
                _carrierSetupHelperLte.CacheValidFlags[i] = false;
            }
            var nCarr = _dataDic.SafeGet<IIntParameter>("NumComponentCarriersAtSetup").Value;
            // This is only a debug assertion. The loop below still runs for nCarr carriers.
            AssertUtil.DebugAssert("LteAdvCevm.MacSetupHelper", nCarr <= 5, "Number of component carriers out of bound!", "", null);
            var meas_cc = _dataDic.SafeGet<IBooleanParameterArray>("MeasureCarrier");
            // Clears the lists so they hold only this setup's measured carriers, in carrier order.
            _macMeas.AcqConfigs.Clear();
            _macMeas.CalcEngines.Clear();
            _macMeas.BebopOutputList.Clear();
            for (var i = 0; i < nCarr; i++)
            {
                bool isNBIotCarrier = (LteBWType)_BWArray[i].Value == LteBWType.NBIOT;
                if (meas_cc[i].Value)
                {
                    AcqConfigBase currentAcqConfig;
                    CalcEngineBase currentCalcEngine;
                    if (isNBIotCarrier)
                    {
                        _carrierSetupHelperNBIoT.GetCompCarrierConfig(i, out currentAcqConfig, out currentCalcEngine);
                    }
                    else
                    {
                        _carrierSetupHelperLte.GetCompCarrierConfig(i, out currentAcqConfig, out currentCalcEngine);
                    }
                    // Attenuation is applied after the helper has built the config.
                    // SetComponentCarrierAcqConfigAttenuation casts the config to
                    // IQAcqConfigWithAtten.
                    SetComponentCarrierAcqConfigAttenuation(i, currentAcqConfig);
                    var currentBebopCalcEngine = currentCalcEngine as BebopCalcEngine;
                    if (currentBebopCalcEngine != null)
                    {
                        var bopConfig = currentBebopCalcEngine.BopConfiguration;
                        var ht = _macMeas.GetThreadData(0);
                        // Only pipeline 0 is checked for the BOP key. When it is absent, output
                        // data is created for every pipeline, with a separate
                        // CreateBebopOutputData call for each one. When it is present, none are
                        // recreated.
                        if (!ht.ContainsKey(bopConfig))
                        {
                            ht[bopConfig] = isNBIotCarrier ? _carrierSetupHelperNBIoT.CreateBebopOutputData(bopConfig) :  _carrierSetupHelperLte.CreateBebopOutputData(bopConfig);
                            for (var j = 1; j < MsrCevmMac.PipelineCount; j++)
                            {
                                ht = _macMeas.GetThreadData(j);
                                ht[bopConfig] = isNBIotCarrier ? _carrierSetupHelperNBIoT.CreateBebopOutputData(bopConfig) : _carrierSetupHelperLte.CreateBebopOutputData(bopConfig);
                            }
                        }
                        // Only Bebop engines add an entry here, so BebopOutputList can be shorter
                        // than CalcEngines.
                        _macMeas.BebopOutputList.Add(currentBebopCalcEngine.CalcEngineOutputData);
                    }
                    _macMeas.AcqConfigs.Add(currentAcqConfig);
                    _macMeas.CalcEngines.Add(currentCalcEngine);
                }
            }

            // Fills the initial pipeline slots by repeating each engine RunNumber times, in order,
            // until PipelineCount slots are used. For example, engines A (RunNumber 3) and B
            // (RunNumber 2) with a pipeline count of 4 give A, A, A, B, and the second B is
            // dropped.
            var cntr = 0;
            bool breakCalcEngs = false;
            for (var i = 0; i < _macMeas.CalcEngines.Count; i++)
            {
                var ce = _macMeas.CalcEngines[i];
                for (var j = 0; j < ce.RunNumber; j++)
                {
                    if (cntr < MsrCevmMac.PipelineCount)
                    {
                        _macMeas.InitCalcEngines[cntr] = ce;
                        ++cntr;
                    }
                    else
                    {
                        breakCalcEngs = true;
                        break;
                    }
                }
                if (breakCalcEngs)
                {
                    break;
                }
            }
            // Any slots left unfilled are set to null, so no engine from a previous setup remains.
            for (var i = cntr; i < MsrCevmMac.PipelineCount; i++)
            {
                _macMeas.InitCalcEngines[i] = null;
            }
        }

        /// <summary>
        /// With the Cached pre-adjust method, the carrier takes the current front-panel
        /// attenuation, and electrical attenuation is 0 when bypassed. Otherwise it uses auto-range
        /// pairs (Item1 electrical, Item2 mechanical). With more than one pair, the pair is indexed
        /// by the carrier index. With exactly one pair, every carrier shares it. With none, it
        /// falls back to the front-panel values.
        /// </summary>
        private void SetComponentCarrierAcqConfigAttenuation(int ccID, AcqConfigBase inputAcqConfig)
        {
            var iqAcqConfigWithAtten = (IQAcqConfigWithAtten)inputAcqConfig;
            if ((PreAdjustAttenMethod)_dataDic.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value == PreAdjustAttenMethod.Cached)
            {
                if (!_dataDic.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value)
                {
                    iqAcqConfigWithAtten.ElecAttenuation = _dataDic.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                }
                else
                {
                    iqAcqConfigWithAtten.ElecAttenuation = 0d;
                }
                iqAcqConfigWithAtten.MechAttenuation = _dataDic.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
            }
            else
            {
                // Indexed by ccID, the carrier's position among all carriers rather than among
                // measured ones.
                if ((_meas._autoRangeValues.Count) > 1)
                {
                    iqAcqConfigWithAtten.ElecAttenuation = _meas._autoRangeValues[ccID].Item1;
                    iqAcqConfigWithAtten.MechAttenuation = _meas._autoRangeValues[ccID].Item2;
                }
                else if (_meas._autoRangeValues.Count == 1)
                {
                    iqAcqConfigWithAtten.ElecAttenuation = _meas._autoRangeValues[0].Item1;
                    iqAcqConfigWithAtten.MechAttenuation = _meas._autoRangeValues[0].Item2;
                }
                else
                {
                    if (!_dataDic.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value)
                    {
                        iqAcqConfigWithAtten.ElecAttenuation = _dataDic.SafeGet<IDoubleParameter>("Electrical Atten").Value;
                    }
                    else
                    {
                        iqAcqConfigWithAtten.ElecAttenuation = 0d;
                    }
                    iqAcqConfigWithAtten.MechAttenuation = _dataDic.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
                }
            }
        }

        /// <summary>
        /// Selects the NB-IoT or LTE helper's cache entry for carrier ccID from its bandwidth type.
        /// It returns that entry's ParameterData, or null when the entry holds none.
        /// </summary>
        public Hashtable GetParameterDataForCC(int ccID)
        {
            Hashtable paramData = null;
            BebopParameterDataWrapper paramDataWrapper = null;
            bool isNBIotCarrier = (LteBWType)_BWArray[ccID].Value == LteBWType.NBIOT;
            if (isNBIotCarrier)
            {
                if (this._carrierSetupHelperLte.BebopParamCache != null)
                {
                    paramDataWrapper = this._carrierSetupHelperNBIoT.BebopParamCache[ccID];
                }
            }
            else 
            { 
                if (this._carrierSetupHelperLte.BebopParamCache != null)
                {
                    paramDataWrapper = this._carrierSetupHelperLte.BebopParamCache[ccID];
                }
            }
            if (paramDataWrapper.ParameterData != null)
            {
                paramData = paramDataWrapper.ParameterData;
            }
            return paramData;
        }
    }
}
