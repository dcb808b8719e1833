/*
 * Copies measurement settings from the data dictionary onto a combined WLAN measurement object
 * before acquisition. SetMacParametersOnSetup is the entry point. It first copies burst ranges,
 * limits and flags. It then either runs auto attenuation or reuses a stored peak power to set
 * trigger parameters. Under DataObject.SyncRoot it then sets the acquisition parameters
 * (attenuation, preamp, IF path, the per-burst list and its timing, gate level and polarity) and
 * the OFDM or DSSS demodulation parameters. The burst list arrays are kept between calls, rebuilt
 * only when the burst count changes, and handed to the measurement object by reference.
 */
using System;
using System.Collections;
using System.Diagnostics;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.ListInfo;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.SystemInternal;
using BriroDor.Types;
using Keysight.SA.Data;
using IRelativeAmplitudeParameter = Keysight.SA.Data.IRelativeAmplitudeParameter;
using IBooleanParameterArray = Keysight.SA.Data.IBooleanParameterArray;
using IEnumParameter = Keysight.SA.Data.IEnumParameter;
using IEnumParameterArray = Keysight.SA.Data.IEnumParameterArray;
using IIntegerParameter = Keysight.SA.Data.IIntegerParameter;
using IRelativeAmplitudeParameterArray = Keysight.SA.Data.IRelativeAmplitudeParameterArray;
using ITimeParameterArray = Keysight.SA.Data.ITimeParameterArray;
using IAmplitudeParameterArray = Keysight.SA.Data.IAmplitudeParameterArray;
using IFrequencyParameterArray = Keysight.SA.Data.IFrequencyParameterArray;
using IDoubleParameter = Keysight.SA.Data.IDoubleParameter;
using IDataObject = Keysight.SA.Data.IDataObject;
using IAmplitudeParameter = Keysight.SA.Data.IAmplitudeParameter;
using IBooleanParameter = Keysight.SA.Data.IBooleanParameter;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    ///   Handles the setting of mac parameters on setup.
    /// </summary>
    public class SetupMac
    {
        /// <summary>
        /// Target of every setting in this class; SetFrequencyHoppingList also hands it
        /// m_listIqInfo and m_cumulativeAcqTimeList as array references.
        /// </summary>
        private readonly MAC.CombinedWlan m_macMeas;
        private readonly IDataDictionary m_data;
        /// <summary>
        /// DoAutoAttenation configures this operation and calls Operate, whose peak power drives
        /// the trigger setup.
        /// </summary>
        private readonly AutoAttenuator m_autoAttenMop;
        /// <summary>
        /// May be null; SetAcqHandlerParameters then skips copying the diagnostic data source
        /// settings into its Variables.
        /// </summary>
        private readonly IMacSyncEngine m_CommonIqAcq;
        /// <summary>
        /// Read for the auto attenuation decision and for the maximum IF gain.
        /// </summary>
        private readonly Hashtable m_platformDB;
        /// <summary>
        /// Kept across calls and reallocated only when BurstCount differs from its length, so
        /// repeated setups with the same count overwrite the same ListIqInfo objects in place.
        /// </summary>
        private ListIqInfo[] m_listIqInfo;
        /// <summary>
        /// Start time of each burst: entry 0 is the capture offset and each later entry adds the
        /// previous burst's prefix plus length. It follows the same reuse rule as m_listIqInfo.
        /// </summary>
        private double[] m_cumulativeAcqTimeList;

        /// <summary>
        /// These cached parameter references are filled once by GetReferenceOfExtGains in the
        /// constructor and read by GetExtGainValue. Each stays null when its dictionary entry is
        /// not of the expected type.
        /// </summary>
        private IRelativeAmplitudeParameter m_extGainPreamp = null;
        private IRelativeAmplitudeParameter m_extGainMS = null;
        private IRelativeAmplitudeParameter m_extGainBTS = null;
        private IEnumParameter m_extGainValueSelection = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupMac"/> class.
        /// </summary>
        public SetupMac(MAC.CombinedWlan macMeas, IMacSyncEngine commonAcqHandler, AutoAttenuator autoAttenMop, IDataDictionary data, Hashtable platformDB)
        {
            m_macMeas = macMeas;
            m_CommonIqAcq = commonAcqHandler;
            m_autoAttenMop = autoAttenMop;
            m_data = data;
            m_platformDB = platformDB;
            // Runs after m_data is assigned because it reads the external gain entries from it.
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Sets the Mac parameters at the time of setup.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            // Output values are copied before any setting below. An exception in this part of the
            // method, before the try block, is not caught here and reaches the caller.
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);
            /* Set RADIO STD */
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(m_data, "RadioStd");
            // The same RadioStd value is cast to two enums: the local one chooses the limit layout
            // below, and this one is stored on the measurement.
            m_macMeas.RadioStd = (MAC.CombinedWlan.RadioStandType)(DDUtil.ExtractEnumVal(m_data, "RadioStd"));
            m_macMeas.BurstType = (MAC.CombinedWlan.BurstTypeMode)(DDUtil.ExtractEnumVal(m_data, "BurstType"));
            m_macMeas.MeasOptimization = (MAC.CombinedWlan.MeasOpt)DDUtil.ExtractEnumVal(m_data, "MeasOptimization");

            m_macMeas.TxOutputSpecOn = DDUtil.ExtractBoolVal(m_data, "TxOutputSpecOn");
            m_macMeas.ModAccuracyOn = DDUtil.ExtractBoolVal(m_data, "ModAccuracyOn");
            // The dictionary holds 1-based burst numbers and the measurement expects 0-based
            // indices, so each is lowered by one. For example, EvmStartBurst 1 and EvmStopBurst 3
            // become 0 and 2.
            m_macMeas.ModAccuracyStartBurst = DDUtil.ExtractIntVal(m_data, "EvmStartBurst") - 1;
            m_macMeas.ModAccuracyStopBurst = DDUtil.ExtractIntVal(m_data, "EvmStopBurst") - 1;
            m_macMeas.TxPowerStartBurst = DDUtil.ExtractIntVal(m_data, "TxPowerStartBurst") - 1;
            m_macMeas.TxPowerStopBurst = DDUtil.ExtractIntVal(m_data, "TxPowerStopBurst") - 1;
            m_macMeas.TxPowerAverageState = DDUtil.ExtractBoolVal(m_data, "TxPowerAverageState");
            m_macMeas.TxOutputStartBurst = DDUtil.ExtractIntVal(m_data, "TxOutputStartBurst")-1;
            m_macMeas.TxOutputStopBurst = DDUtil.ExtractIntVal(m_data, "TxOutputToBurst") - 1;

            m_macMeas.FartherOffsetEnable = DDUtil.ExtractBoolVal(m_data, "FartherOffsetEnable");
            m_macMeas.TxOutputLimitState = DDUtil.ExtractBoolVal(m_data, "TxOutputLimitState");
            m_macMeas.RfEnvelopeOn = DDUtil.ExtractBoolVal(m_data, "RfEnvelopeOn");
            m_macMeas.ATU = DDUtil.ExtractDoubleVal(m_data, "Arrival Time Uncertainty");

            // The offset limit array must hold at least five entries. Both layouts below are built
            // before the standard is checked, and the first one reads index 4.
            IRelativeAmplitudeParameterArray limitArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>("TxOutputOffsetLimitArray");
            // OFDM layout of ten slots: two leading zeros, then L0 once, L1 to L3 each twice and
            // L4 once. For example, limits {-20,-28,-40,-42,-50} give
            // {0,0,-20,-28,-28,-40,-40,-42,-42,-50}.
            double[] limitValueArray = new double[] { 0, 0, limitArray[0].Value, limitArray[1].Value, limitArray[1].Value, limitArray[2].Value, limitArray[2].Value, limitArray[3].Value, limitArray[3].Value, limitArray[4].Value };
            // Layout for the other standards: two leading zeros, then L0 to L3 each twice. The
            // same limits give {0,0,-20,-20,-28,-28,-40,-40,-42,-42}, and L4 is not used.
            double[] limitValueArray_F = new double[] { 0, 0, limitArray[0].Value, limitArray[0].Value, limitArray[1].Value, limitArray[1].Value, limitArray[2].Value, limitArray[2].Value, limitArray[3].Value, limitArray[3].Value };
            // Only G_OFDM and STD_A take the first layout; STD_N and every other standard take the
            // second.
            if (radioStd == WlanModeParamFactory.RadioStd.G_OFDM || radioStd == WlanModeParamFactory.RadioStd.STD_A)
            {
                m_macMeas.LimitValueRelArray = limitValueArray; 
            }
            else
            {
                m_macMeas.LimitValueRelArray = limitValueArray_F;
            }
            
            // The same BurstCount key later sizes the burst list in SetFrequencyHoppingList.
            int burstNum = DDUtil.ExtractIntVal(m_data, "BurstCount");
            IAmplitudeParameterArray evmUpperLimitArray = m_data.SafeGet<IAmplitudeParameterArray>("EvmUpperLimitArray");
            IAmplitudeParameterArray evmLowerLimitArray = m_data.SafeGet<IAmplitudeParameterArray>("EvmLowerLimitArray");
            // Only the first element of each EVM limit array is used, and it is copied to every
            // burst index from 0 to BurstCount-1. The measurement's limit arrays must therefore
            // hold at least BurstCount entries. With BurstCount 0 or less, nothing is written.
            for (int i = 0; i < burstNum; ++i)
            {
                m_macMeas.EVMUpperLimitArray[i] = evmUpperLimitArray[0].Value;
                m_macMeas.EVMLowerLimitArray[i] = evmLowerLimitArray[0].Value;
            }
            
            
            // An exception from the attenuation, trigger, acquisition or demodulation setup is
            // caught and only its message is logged. The method then returns normally, keeping
            // whatever settings were applied before the failing step.
            try
            {
                // Runs outside the lock. DoAutoAttenation takes DataObject.SyncRoot only around
                // its dictionary reads and writes, so the lock is not held while the attenuator
                // runs.
                SetupAutoAttenAndTriggerParams();
                // Acquisition parameters are set before demodulation parameters, and both run
                // under one lock. Other code that locks DataObject.SyncRoot cannot interleave with
                // their many dictionary reads.
                lock (DataObject.SyncRoot)
                {
                    SetAcqHandlerParameters();
                    SetBebopParameters();
                }
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish(
                    "CombinedWlan.SetMacParametersOnSetup",
                    EventLogEntryType.Error,
                    new[] { ex.Message.ToString() }
                );
            }
        }
        
        /// <summary>
        /// Either measures the peak power with the auto attenuator or reuses the stored detected
        /// peak power. In both cases the trigger parameters are then set from that power through
        /// TriggerUtils.SetMacParameters.
        /// </summary>
        private void SetupAutoAttenAndTriggerParams()
        {
            IBooleanParameter elecAttenAvl = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IBooleanParameter elecAttenState = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter preAmpState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preAdjustMethodParam = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IDoubleParameter peakPwrParamRel = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // The decision combines the platform database with electrical attenuation availability
            // and state, the enforce flag, the pre-adjust method and the preamp state.
            bool isAutoAtten = AttenParamFactory.AutoAttenRequired(m_platformDB, elecAttenAvl.Value, elecAttenState.Value,
                                                                    enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustMethodParam.Value, preAmpState.Value, true);

            if (isAutoAtten)
            {
                // Derived from the same inputs as the decision above, apart from the platform
                // database and the preamp state.
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(elecAttenAvl.Value, elecAttenState.Value,
                                                                  enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustMethodParam.Value);
                DoAutoAttenation(attCombType);
                // The enforce flag is cleared only after DoAutoAttenation returns, so inside it
                // the flag still reads true and the computed attenuation is written back. A later
                // setup does not force auto attenuation again unless the flag is set anew.
                enforceAutoAtten.Value = false;
            }
            else
            {
                peakPwrParamRel.Value = (double)m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                // Without auto attenuation, the trigger setup uses the peak power already stored
                // in the dictionary.
                TriggerUtils.SetMacParameters(m_macMeas, m_data, peakPwrParamRel.Value);
            }
        }

        /// <summary>
        /// Loads the auto attenuator with current dictionary values plus fixed acquisition settings
        /// and runs it. It then stores the resulting attenuation values when allowed and sets
        /// trigger parameters from the measured peak power.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            // Dictionary reads are grouped under the lock; the fixed settings below need no
            // dictionary access and are set outside it.
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, "Center Frequency");
                m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");
                m_autoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal(m_data, "IFGain");
                m_autoAttenMop.InfoBw = DDUtil.ExtractDoubleVal(m_data, "Cwlan InfoBw");
                m_autoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal(m_data, "Peak To Mean Ratio For Standard");
                // The external gain is passed with its own sign here, while
                // SetAcqHandlerParameters uses its negation as external attenuation.
                m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, false);
            }
            // Fixed settings follow: IQ pairs, average power search, a 25 MHz IF bandwidth (25 ×
            // 1,000,000 Hz) and a 0.005 s (5 ms) acquisition. Dithering is off, and the
            // peak-to-mean ratio is measured.
            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
            m_autoAttenMop.IfBw = 25 * 1000000;
            m_autoAttenMop.IqAcqTime = 0.005;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;

            // Operate runs without holding DataObject.SyncRoot. Its result supplies both the
            // attenuation values and the peak power used below.
            AutoAttenuator.AttenAndMaxPowerValueResult autoAttenResult = m_autoAttenMop.Operate();
            lock (DataObject.SyncRoot)
            {
                IEnumParameter preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
                // The computed attenuations are written back unless the pre-adjust method is
                // MANUAL and auto attenuation is not enforced. For example, MANUAL with the
                // enforce flag set still writes them.
                if (!(preAdjustAtten.Value.Equals(PreAdjustAttenMethod.MANUAL)) || enforceAutoAtten.Value)
                {
                    m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = (double)autoAttenResult.EAttenValue;
                    m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = (double)autoAttenResult.MAttenValue;
                }
            }
                
            // Trigger parameters use the peak power just measured rather than the stored detected
            // level.
            TriggerUtils.SetMacParameters(m_macMeas, m_data, autoAttenResult.PeakPower);
        }
        
        /// <summary>
        /// Sets the mac variables that are associated with the
        /// Acq Handler.Note that the Instance is an Physics acq handler.
        /// </summary>
        private void SetAcqHandlerParameters()
        {

            // Each setup sets the pre-filter to bypass.
            m_macMeas.PreFilterEnable = MAC.PhysicsEnums.PreFilterEnable.FilterBypass;

            // With IF gain on, the platform's maximum IF gain in dB is used; with it off, the gain
            // is 0.
            if (DDUtil.ExtractBoolVal(m_data, "IFGain"))
            {
                double maxIfGainInDb = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIfGainInDb;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }

            // Electrical attenuation is used in physics.Physics will internally turn OFF electrical 
            //attenuation in case of 40MHz and Wide Bandwidth IF path and RC-3509 coupler.
            m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(m_data, "Electrical Atten");
            m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(m_data, "Electrical Atten Bypass");
            m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");

            // Must run after the attenuation assignments above. In list mode it may replace
            // ElecAttBypass and ElecAttenuation, and calling it earlier would let those
            // assignments overwrite its values.
            SetFrequencyHoppingList();

            /* Set preamp state and band */
            if (m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                // Preamp on with the low band selects Low, and preamp on with any other band
                // selects Full; preamp off selects Disabled.
                if ((PreampBand)m_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value == PreampBand.PreampLow)
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Low;
                else
                    m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Full;
            }
            else
            {
                m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Disabled;
            }

            /* This is Pre-Selector Adjust - a user given value*/
            m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(m_data, "Preselector Adjust");
            // External gain is applied as negative external attenuation; for example, a 10 dB
            // external gain gives ExternalAtten -10.
            m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, false);

            
            // Get diagnostic data from data dictionary to pass it into physics (for mac)        
            var physicsSourceSimulationType = (PhysicsEnums.SimulationType)(DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceSimulationType"));
            var physicsSourceLocation = (m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value);
            var physicsSourceLocationType = (PhysicsEnums.LocationType)(DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceLocationType"));

            // Physics offers us various mechanisms to create IQ Data.
            // Load the physics specific diagnostic data into the acquisition
            m_macMeas.DataSourceSimulationType = physicsSourceSimulationType;
            m_macMeas.DataSourceLocation = physicsSourceLocation;
            m_macMeas.DataSourceLocationType = physicsSourceLocationType;

            // The diagnostic data source settings go to the measurement and, when the engine is
            // present, to the engine as well, so both are given the same IQ source.
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = physicsSourceSimulationType;
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = physicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = physicsSourceLocationType;
            }
        }
        
        /// <summary>
        /// Sets the burst list and acquisition timing of the mac.
        /// </summary>
        private void SetFrequencyHoppingList()
        {
            // Every per-burst array is indexed from 0 to BurstCount-1 below, so each must hold at
            // least BurstCount entries. The same holds for the measurement's prefix and length
            // arrays.
            IEnumParameter burstType = m_data.SafeGet<IEnumParameter>("BurstType");
            IFrequencyParameterArray burstCenterFreqArray = m_data.SafeGet<IFrequencyParameterArray>("BurstCenterFreqArray");
            IRelativeAmplitudeParameterArray burstAttenArray = m_data.SafeGet<IRelativeAmplitudeParameterArray>("BurstAttenuationArray");
            IEnumParameterArray burstGateSourceArray = m_data.SafeGet<IEnumParameterArray>("BurstGateSourceArray");
            ITimeParameterArray burstPrefixTimeArray = m_data.SafeGet<ITimeParameterArray>("BurstPrefixArray");
            ITimeParameterArray burstLengthTimeArray = m_data.SafeGet<ITimeParameterArray>("BurstLengthArray");
            ITimeParameterArray burstSuffixTimeArray = m_data.SafeGet<ITimeParameterArray>("BurstSuffixArray");

            // Starts as None and takes the first burst's gate source in the loop below.
            // SetIqMacGateParams then uses it to pick the gate level and polarity.
            var source = ListSweepGateSource.None;
            m_macMeas.VideoDecimation = 1;

            int numOfBursts = DDUtil.ExtractIntVal(m_data, "BurstCount");
            double captureOffset = DDUtil.ExtractDoubleVal(m_data, "CaptureOffset");
            // The capture offset is stored on the measurement. It also starts the cumulative time
            // list and, in list mode, lengthens the first list entry.
            m_macMeas.CaptureOffset = captureOffset;
            
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(m_data, "RadioStd");
            m_macMeas.ModAccuracyOn = DDUtil.ExtractBoolVal(m_data, "ModAccuracyOn");
            // STD_N switches to the 40 MHz wideband path only when arbitrary sample rate and a 40
            // MHz or wideband IF option are both available; otherwise it leaves the IF settings
            // unchanged. Other standards use 25 MHz with the fifty-MHz IF type when arbitrary
            // sample rate is available, and the information bandwidth otherwise.
            if (radioStd == WlanModeParamFactory.RadioStd.STD_N)
            {

                if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
                {
                    var currentTransferIFPath =
                        (IFPathSelection)(m_data.SafeGet<IEnumParameter>("IFPathSelection").Value);

                    if (Is40MHzPathOrWBPathAvailable(m_data))
                    {
                        // The bandwidth is 40 × 1,000,000 Hz = 40 MHz, with a rectangular channel
                        // filter and arbitrary sample rate on.
                        m_macMeas.IFBW = 40 * 1000000;
                        m_macMeas.IFType = Agilent.Physics.IFTypes.WIDEBAND_UNFILTERED;
                        m_macMeas.ArbitrarySampleRate = true;
                        m_macMeas.ChannelFilterShape = PhysicsEnums.ChannelFilterShapeEnum.Rectangular;
                        currentTransferIFPath = IFPathSelection.ArbitraryIf;
                    }
                }
            }
            else
            {
                if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
                {
                    var currentTransferIFPath =
                        (IFPathSelection)(m_data.SafeGet<IEnumParameter>("IFPathSelection").Value);

                    currentTransferIFPath = IFPathSelection.DualBand;
                    // The bandwidth is 25 × 1,000,000 Hz = 25 MHz, with arbitrary sample rate off.
                    m_macMeas.IFBW = 25 * 1000000;
                    m_macMeas.IFType = Agilent.Physics.IFTypes.FIFTY_MHZ;
                    m_macMeas.ArbitrarySampleRate = false;
                }
                else
                {
                    // Without arbitrary sample rate, the IF bandwidth is the information bandwidth
                    // from the dictionary.
                    m_macMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, "Cwlan InfoBw");
                }
            }

            m_macMeas.NumOfBursts = DDUtil.ExtractIntVal(m_data, "BurstCount");
            // The prefix and length copies also feed the list-mode acquisition time computed
            // below.
            for (int i = 0; i < numOfBursts; ++i)
            {
                m_macMeas.BurstPrefixTimeArray[i] = burstPrefixTimeArray[i].Value;
            }
            for (int i = 0; i < numOfBursts; ++i)
            {
                m_macMeas.BurstLengthTimeArray[i] = burstLengthTimeArray[i].Value;
            }
            // Entries are reallocated only when the burst count changes; otherwise the existing
            // objects are overwritten in place.
            if (m_listIqInfo == null || m_listIqInfo.Length != numOfBursts)
            {
                m_listIqInfo = new ListIqInfo[numOfBursts];
                for (int i = 0; i < numOfBursts; ++i)
                {
                    m_listIqInfo[i] = new ListIqInfo();
                }
            }
            // Each entry's Time is prefix plus length and is recomputed on every call. The capture
            // offset added to entry 0 in list mode therefore does not build up across calls.
            for (int i = 0; i < numOfBursts; ++i)
            {
                m_listIqInfo[i].EAtten = burstAttenArray[i].Value;
                m_listIqInfo[i].Frequency = burstCenterFreqArray[i].Value;
                // A negative suffix is clamped to zero for gate recovery; for example, -2 µs gives
                // 0 and 3 µs stays 3 µs.
                m_listIqInfo[i].GateRecovery = Math.Max(burstSuffixTimeArray[i].Value, (double)0);
                m_listIqInfo[i].GateSource = convGateSource((ListSweepGateSource)burstGateSourceArray[i].Value);
                m_listIqInfo[i].Time = burstPrefixTimeArray[i].Value + burstLengthTimeArray[i].Value;
                // Only burst 0's gate source is read here, and source takes it while source still
                // holds the enum's zero value. Later bursts' gate sources go into their list
                // entries but do not affect the shared gate level and polarity.
                if (source == 0 && source != (ListSweepGateSource)burstGateSourceArray[0].Value)
                    source = (ListSweepGateSource)burstGateSourceArray[0].Value;
            }

            // Reallocated only when the burst count changes; every entry is rewritten below.
            if (m_cumulativeAcqTimeList == null || m_cumulativeAcqTimeList.Length != numOfBursts)
            {
                m_cumulativeAcqTimeList = new double[numOfBursts];
            }
            else
            {
                m_cumulativeAcqTimeList.Initialize();
            }

            // BurstCount must be at least 1 because index 0 is written unconditionally; with 0
            // bursts this throws, and SetMacParametersOnSetup catches and logs it. For example, an
            // offset of 10 µs and burst times of 100, 200 and 150 µs give start times of 10, 110
            // and 310 µs.
            m_cumulativeAcqTimeList[0] = DDUtil.ExtractDoubleVal(m_data, "CaptureOffset");
            for (int i = 1; i < numOfBursts; ++i)
            {
                m_cumulativeAcqTimeList[i] = m_cumulativeAcqTimeList[i - 1] + m_listIqInfo[i - 1].Time;
            }
            m_macMeas.CumulativeAcqTimeList = m_cumulativeAcqTimeList;

            // A single acquisition is used when the burst type is NONE or there is only one burst.
            // There is then no hardware list, the centre frequency comes from burst 0, and the
            // span is the last start time plus that burst's time, e.g. 10 + 100 = 110 µs.
            if ((WlanModeParamFactory.BurstType)burstType.Value == WlanModeParamFactory.BurstType.NONE || numOfBursts == 1)
            {
                m_macMeas.HWAccListIqConfig = null;
                m_macMeas.CenterFrequency = burstCenterFreqArray[0].Value;
                m_macMeas.AcquisitionTime = m_cumulativeAcqTimeList[numOfBursts - 1] + m_listIqInfo[numOfBursts - 1].Time;
                m_macMeas.GateMethod = PhysicsEnums.PhysicsGateMethod.Trigger;
            }
            else
            {
                // In list mode the acquisition ends at the last burst's start time plus its prefix
                // and length; in the example above that is 310 + 150 = 460 µs.
                m_macMeas.GateRecoveryMode = PhysicsEnums.AutoManual.Manual;
                m_macMeas.AcquisitionTime = m_cumulativeAcqTimeList[numOfBursts - 1] + burstPrefixTimeArray[numOfBursts - 1].Value +
                                            burstLengthTimeArray[numOfBursts - 1].Value;
                // The first entry is lengthened by the capture offset only after the start times
                // were computed, so those start times are unaffected. In the example, entry 0
                // becomes 100 + 10 = 110 µs.
                m_listIqInfo[0].Time = burstPrefixTimeArray[0].Value + burstLengthTimeArray[0].Value + captureOffset;
                // The measurement receives this same array instance, so later in-place updates to
                // m_listIqInfo change what it holds.
                m_macMeas.HWAccListIqConfig = m_listIqInfo;
                m_macMeas.GateMethod = PhysicsEnums.PhysicsGateMethod.ListTrigger;
                // A nonzero attenuation on the first burst turns electrical attenuation on with a
                // value of 20. This replaces the values set earlier in SetAcqHandlerParameters.
                if (m_listIqInfo[0].EAtten != 0)
                {
                    m_macMeas.ElecAttBypass = false;
                    m_macMeas.ElecAttenuation = (double)20;
                }
            }
            // Gate level and polarity come from the first burst's gate source collected above.
            SetIqMacGateParams(source);
            m_macMeas.AcquisitionTime = m_macMeas.AcquisitionTime;
            // The gate recovery mode ends as Manual in both branches.
            m_macMeas.GateRecoveryMode = PhysicsEnums.AutoManual.Manual;
        }

        /// <summary>
        /// Sets the trigger parameters for iq mac.
        /// </summary>
        private void SetIqMacGateParams(ListSweepGateSource source)
        {
            // Stays null for the periodic, none, line, video and unlisted sources, which makes the
            // polarity Positive below.
            IEnumParameter triggerSlope = null;
            switch (source)
            {
                case ListSweepGateSource.RFBurst:
                    //SA_GATE_SOURCE_RFBURST
                    m_macMeas.GateLevel = m_data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    triggerSlope = m_data.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
                    break;
                // The external trigger arrays hold the rear input at index 0 and the front input
                // at index 1.
                case ListSweepGateSource.ExtRear:
                    //SA_GATE_SOURCE_EXT_REAR
                    m_macMeas.GateLevel = m_data.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    triggerSlope = m_data.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[0];
                    break;
                case ListSweepGateSource.ExtFront:
                    //SA_GATE_SOURCE_EXT_FRNT
                    m_macMeas.GateLevel = m_data.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                    triggerSlope = m_data.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[1];
                    break;
                // For the periodic source, the level comes from the trigger that the sync source
                // names, and other sync sources leave GateLevel unchanged. No slope is read, so
                // the polarity becomes Positive.
                case ListSweepGateSource.Period:
                    //SA_GATE_SOURCE_PERIODIC
                    IEnumParameter periodicSource = m_data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    switch ((PeriodTrigSyncSource)((IDataObject)periodicSource).Value)
                    {
                        case PeriodTrigSyncSource.External1:
                            m_macMeas.GateLevel = m_data.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.External2:
                            m_macMeas.GateLevel = m_data.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.RfBurst:
                            m_macMeas.GateLevel = m_data.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                            break;
                        case PeriodTrigSyncSource.External3:
                            m_macMeas.GateLevel = m_data.SafeGet<IDoubleParameter>("External3 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.External4:
                            m_macMeas.GateLevel = m_data.SafeGet<IDoubleParameter>("External4 Trigger Level").Value;
                            break;
                        default:
                            break;
                    }
                    break;
                // These sources leave GateLevel at its previous value.
                case ListSweepGateSource.None:
                    //SA_GATE_SOURCE_NONE
                    break;
                case ListSweepGateSource.LineTrigger:
                    //SA_GATE_SOURCE_LINE
                    break;
                case ListSweepGateSource.Video:
                    //SA_GATE_SOURCE_VIDEO
                    break;
                default:
                    break;
            }

            // A slope other than Positive or Negative leaves GatePolarity at its previous value;
            // no slope at all sets Positive.
            if (triggerSlope != null)
            {
                switch ((Slope)triggerSlope.Value)
                {
                    case Slope.Positive:
                        m_macMeas.GatePolarity = PhysicsEnums.GatePolarity.Positive;
                        break;
                    case Slope.Negative:
                        m_macMeas.GatePolarity = PhysicsEnums.GatePolarity.Negative;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                m_macMeas.GatePolarity = PhysicsEnums.GatePolarity.Positive;
            }
        }

        /// <summary>
        /// Conversion from ListSweepGateSource to ListInfoGateSource.
        /// </summary>
        // Signal & Spectrum Analyzer  : {None    | Video | ExtFront | ExtRear | RFBurst | Period  }
        // Physics Params Description  : {Unknown | Video | ExtFront | ExtRear | RFBurst | Periodic}
        // Physics Params Value        : {0       | 2     | 3        | 4       | 5       | 6       }
        private ListInfoGateSource convGateSource(ListSweepGateSource source)
        {
            // Defaults to Unknown, which also covers None and any source without a case here, such
            // as LineTrigger.
            ListInfoGateSource dest = ListInfoGateSource.Unknown;
            switch (source)
            {
                case ListSweepGateSource.None:
                    dest = ListInfoGateSource.Unknown;
                    break;
                case ListSweepGateSource.ExtFront:
                    dest = ListInfoGateSource.External_FRNT;
                    break;
                case ListSweepGateSource.ExtRear:
                    dest = ListInfoGateSource.External_REAR;
                    break;
                case ListSweepGateSource.Period:
                    dest = ListInfoGateSource.Periodic;
                    break;
                case ListSweepGateSource.RFBurst:
                    dest = ListInfoGateSource.RfBurst;
                    break;
                case ListSweepGateSource.Video:
                    dest = ListInfoGateSource.Video;
                    break;
                default:
                    dest = ListInfoGateSource.Unknown;
                    break;
            }
            return dest;
        }

        /// <summary>Sets the bebop parameters.</summary>       
        private void SetBebopParameters()
        {
            // G_OFDM, STD_A and STD_N configure the OFDM demodulator; every other standard
            // configures DSSS.
            WlanModeParamFactory.RadioStd radioStd = (WlanModeParamFactory.RadioStd)DDUtil.ExtractEnumVal(m_data, "RadioStd");
            m_macMeas.ModAccuracyOn = DDUtil.ExtractBoolVal(m_data, "ModAccuracyOn");

            if (radioStd == WlanModeParamFactory.RadioStd.G_OFDM || radioStd == WlanModeParamFactory.RadioStd.STD_A ||
                radioStd == WlanModeParamFactory.RadioStd.STD_N)
            {
                //Set OFDM measurement parameters
                m_macMeas.OFDMMeasInterval = DDUtil.ExtractIntVal(m_data, "MeasInterval");
                m_macMeas.OFDMMeasOffset = DDUtil.ExtractIntVal(m_data, "MeasOffset");
                m_macMeas.OFDMFFTLength = DDUtil.ExtractIntVal(m_data, "FFTLength");
                SenseStateFactory.GuardIntervalType guardInt = (SenseStateFactory.GuardIntervalType)DDUtil.ExtractEnumVal(m_data,
                                                        "GuardInterval");
                // The guard interval enum becomes a fraction through GetGuardInt; for example,
                // R1BY8 gives 0.125.
                m_macMeas.OFDMGuardIntervalLength = GetGuardInt(guardInt);
                SenseStateFactory.ModFormatType modFormat = (SenseStateFactory.ModFormatType)DDUtil.ExtractEnumVal(m_data,
                                                                                "ModFormat");
                // AUTO and any format without a case turn automatic detection on with BPSK (0) as
                // the input format. Explicit formats turn it off and map BPSK, QPSK, QAM16 and
                // QAM64 to 0 through 3.
                switch (modFormat)
                {
                    case SenseStateFactory.ModFormatType.AUTO:
                        m_macMeas.OFDMDataModAuto = true;
                        m_macMeas.OFDMDataModFmtIn = 0; //ofdm_DataModulation_BPSK
                        break;
                    case SenseStateFactory.ModFormatType.BPSK:
                        m_macMeas.OFDMDataModAuto = false;
                        m_macMeas.OFDMDataModFmtIn = 0;//ofdm_DataModulation_BPSK
                        break;
                    case SenseStateFactory.ModFormatType.QPSK:
                        m_macMeas.OFDMDataModAuto = false;
                        m_macMeas.OFDMDataModFmtIn = 1; //ofdm_DataModulation_QPSK
                        break;
                    case SenseStateFactory.ModFormatType.QAM16:
                        m_macMeas.OFDMDataModAuto = false;
                        m_macMeas.OFDMDataModFmtIn = 2; //ofdm_DataModulation_QAM16
                        break;
                    case SenseStateFactory.ModFormatType.QAM64:
                        m_macMeas.OFDMDataModAuto = false;
                        m_macMeas.OFDMDataModFmtIn = 3; //ofdm_DataModulation_QAM64
                        break;
                    default:
                        m_macMeas.OFDMDataModAuto = true;

                        m_macMeas.OFDMDataModFmtIn = 0;//ofdm_DataModulation_BPSK
                        break;
                }
                m_macMeas.OFDMEqTraining = (int)DDUtil.ExtractEnumVal(m_data, "EqTraining");
                m_macMeas.OFDMSymTimeAdj = DDUtil.ExtractDoubleVal(m_data, "SymbolTimeAdjust");
                SenseStateFactory.SpectrumType spectrumType = (SenseStateFactory.SpectrumType)DDUtil.ExtractEnumVal(m_data,
                                                                                "MirrorFreq");
                // The mirror flag is false only for an INVERT spectrum and true for every other
                // value.
                m_macMeas.OFDMMirrorFreq = spectrumType == SenseStateFactory.SpectrumType.INVERT ? false : true;
                bool isResultLenInAuto = DDUtil.ExtractBoolVal(m_data, "ResultLengthInAuto");
                if (isResultLenInAuto == true)
                {
                    m_macMeas.OFDMResultLengthAuto = true;
                }
                else
                {
                    m_macMeas.OFDMResultLengthAuto = false;
                }

                m_macMeas.OFDMMaximumResultLength = DDUtil.ExtractIntVal(m_data, "MaxResultLength");
                m_macMeas.OFDMResLenIn = DDUtil.ExtractIntVal(m_data, "ResultLengthIn");
                m_macMeas.OFDMSubcarrierSel = (int)DDUtil.ExtractEnumVal(m_data, "SubCarrierSel");
                m_macMeas.OFDMSubcarrierIndex = DDUtil.ExtractIntVal(m_data, "SubCarrierNum");
                m_macMeas.OFDMTrkAmp = DDUtil.ExtractBoolVal(m_data, "TrkAmplitude");
                m_macMeas.OFDMTrkPhase = DDUtil.ExtractBoolVal(m_data, "TrkPhase");
                m_macMeas.OFDMTrkTiming = DDUtil.ExtractBoolVal(m_data, "TrkTiming");
            }
            else
            {
                m_macMeas.DSSSChipRate = DDUtil.ExtractDoubleVal(m_data, "ChipRate");
                m_macMeas.DSSSClockAdjust = DDUtil.ExtractDoubleVal(m_data, "ClockAdjust");
                m_macMeas.DSSSEqFilt = DDUtil.ExtractBoolVal(m_data, "EqFilter");
                m_macMeas.DSSSEqFiltAlpha = DDUtil.ExtractDoubleVal(m_data, "EqFilterAlpha");
                m_macMeas.DSSSEqFiltLen = DDUtil.ExtractIntVal(m_data, "EqFiltLen");
                m_macMeas.DSSSMeasInterval = DDUtil.ExtractIntVal(m_data, "MeasInterval");
                m_macMeas.DSSSMeasOffset = DDUtil.ExtractIntVal(m_data, "MeasOffset");
                SenseStateFactory.SpectrumType spectrumType = (SenseStateFactory.SpectrumType)DDUtil.ExtractEnumVal(m_data,
                                                                                 "MirrorFreq");
                // Like the OFDM branch, this branch stores the mirror flag in OFDMMirrorFreq:
                // false only for INVERT.
                m_macMeas.OFDMMirrorFreq = spectrumType == SenseStateFactory.SpectrumType.INVERT ? false : true;
                m_macMeas.DSSSResLenIn = DDUtil.ExtractIntVal(m_data, "ResultLengthIn");
                m_macMeas.DSSSResLenMax = DDUtil.ExtractIntVal(m_data, "MaxResultLength");
                bool isResultLenInAuto = DDUtil.ExtractBoolVal(m_data, "ResultLengthInAuto");
                if (isResultLenInAuto == true)
                {
                    m_macMeas.DSSSResultLengthAuto = true;
                }
                else
                {
                    m_macMeas.DSSSResultLengthAuto = false;
                }
                m_macMeas.DSSSTrkPhase = DDUtil.ExtractBoolVal(m_data, "TrkPhase");
                m_macMeas.DSSSDescramble = (int)DDUtil.ExtractEnumVal(m_data, "Descramble");
                m_macMeas.DSSSMeasFilter = (int)DDUtil.ExtractEnumVal(m_data, "MeasFilterType");
                m_macMeas.DSSSRefFilter = (int)DDUtil.ExtractEnumVal(m_data, "RefFilterType");
                SenseStateFactory.ModFormatType modFormatType = (SenseStateFactory.ModFormatType)DDUtil.ExtractEnumVal(m_data, "ModFormat");
                // The codes are not in case order: CCK5_5 maps to 2 and CCK11 to 3, between
                // Barker2 (1) and PBCC5_5 (4). AUTO and unlisted formats enable auto detection
                // with Barker1 (0).
                switch(modFormatType)
                {
                    case SenseStateFactory.ModFormatType.AUTO:
                        m_macMeas.DSSSDataModAuto = true;
                        m_macMeas.DSSSDataModFmtIn = 0;//dsss_DataModulation_Barker1
                        break;
                    case SenseStateFactory.ModFormatType.BAKER1:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 0;//dsss_DataModulation_Barker1
                        break;
                    case SenseStateFactory.ModFormatType.BAKER2:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 1;//dsss_DataModulation_Barker2
                        break;
                    case SenseStateFactory.ModFormatType.CCK11:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 3;//dsss_DataModulation_CCK11Mbs
                        break;
                    case SenseStateFactory.ModFormatType.CCK5_5:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 2;//dsss_DataModulation_CCK5_5Mbs
                        break;
                    case SenseStateFactory.ModFormatType.PBCC5_5:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 4;//dsss_DataModulation_PBCC5_5Mbs
                        break;
                    case SenseStateFactory.ModFormatType.PBCC11:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 5;//dsss_DataModulation_PBCC11Mbs
                        break;
                    case SenseStateFactory.ModFormatType.PBCC22:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 6;//dsss_DataModulation_PBCC22Mbs
                        break;
                    case SenseStateFactory.ModFormatType.PBCC33:
                        m_macMeas.DSSSDataModAuto = false;
                        m_macMeas.DSSSDataModFmtIn = 7;//dsss_DataModulation_PBCC33Mbs
                        break;
                    default:
                        m_macMeas.DSSSDataModAuto = true;
                        m_macMeas.DSSSDataModFmtIn = 0;//dsss_DataModulation_Barker1
                        break;
                }
            }
        }

        /// <summary>
        /// Maps guard interval enum to actual value.
        /// </summary>
        /// <param name="guardInt">
        /// Guard interval Enum value.
        /// </param>
        /// <returns>
        /// Double value representing the Guard int.
        /// </returns>
        private double GetGuardInt(SenseStateFactory.GuardIntervalType guardInt)
        {
            // Starts at 0.25, so any value without a case returns the same as R1BY4; HTS gives 0.
            double guardIntLength = (double)0.25;
            switch (guardInt)
            {
                case SenseStateFactory.GuardIntervalType.R1BY4:
                    guardIntLength = (double)0.25;
                    break;
                case SenseStateFactory.GuardIntervalType.R1BY8:
                    guardIntLength = (double)0.125;
                    break;
                case SenseStateFactory.GuardIntervalType.HTS:
                    guardIntLength = (double)0.0;
                    break;
                default:
                    break;
            }
            return guardIntLength;
        }

        /// <summary>
        /// Checks if the input data based on platform DB provides 40MHz path or wide bandwidth IF path.
        /// </summary>
        /// <param name="data">Active measurement data dictionary</param>
        /// <returns>true if 40MHz IF path or wide bandwidth IF path is supported by settings in accordance to 
        /// input data.</returns>
        private bool Is40MHzPathOrWBPathAvailable(IDataDictionary data)
        {
            // True when either option is present; for example, no 40 MHz path but a wideband path
            // gives true.
            bool is40MHzPathOrWBPathAvailable = false;
            // Reads the platform database stored in the passed dictionary, not m_platformDB. Both
            // keys must be present: the Hashtable indexer returns null for a missing key, and
            // unboxing null to bool throws, which SetMacParametersOnSetup catches and logs.
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            bool dif40MHzavil = (bool)platformDatabase["DIFB40MAvailable"];
            bool difWBavil = (bool)platformDatabase["WBDIFAvailable"];

            // return false if neither 40MHz path nor wb path are supported hardware options
            if (!dif40MHzavil && !difWBavil)
            {
                is40MHzPathOrWBPathAvailable = false;
            }
            else
            {
                is40MHzPathOrWBPathAvailable = true;
            }
            return is40MHzPathOrWBPathAvailable;
        }

        /// <summary>
        /// Caches the external gain parameters once at construction. Each as cast leaves its field
        /// null when the entry is not of the expected parameter type.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = m_data["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = m_data["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = m_data["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = m_data["ExternalGainValueSelection"] as IEnumParameter;
        }

        /// <summary>
        /// Returns the gain chosen by the selection: PREAMP gives the preamp gain, BTS the BTS gain
        /// and any other selection the MS gain. A null selection or a null chosen parameter gives
        /// 0.
        /// </summary>
        private double GetExtGainValue()
        {
            if(m_extGainValueSelection != null)
            {
                if((ExtGain)(m_extGainValueSelection.Value) == ExtGain.CONSTANT_EXT_GAIN_PREAMP)
                {
                    if(m_extGainPreamp == null) return 0;
                    return (double)(m_extGainPreamp.Value);
                }
                else if((ExtGain)(m_extGainValueSelection.Value) == ExtGain.CONSTANT_EXT_GAIN_BTS)
                {
                    if(m_extGainBTS == null) return 0;
                    return (double)(m_extGainBTS.Value);
                }
                else
                {
                    if(m_extGainMS == null) return 0;
                    return (double)(m_extGainMS.Value);
                }
            }
            return 0;
        }
    }
}
