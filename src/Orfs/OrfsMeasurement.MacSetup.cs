using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using BriroDor.Measurements;
using BriroDor.Data;
using BriroDor.Graph;
using BriroDor.Hooks;
using BriroDor.Utility;
using Keysight.SA.Data;

using Keysight.SA.InstConfInterfaces;

using BriroDor.Types;
using MathLib = BriroDor.MAC.MathLib;
using GsmDefs = BriroDor.MAC.GsmDefs;
using MacEnumConverter = BriroDor.MAC.MacEnumConverter;
using BriroDor.MAC.PhysicsEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using GateControl = BriroDor.Types.GateControl;
using PeriodTrigSyncSource = BriroDor.Types.PeriodTrigSyncSource;
using static BriroDor.MAC.Orfs;
using BriroDor.InstInterfaces;
using BurstType = BriroDor.Types.GsmBurstType;
using PhysicsUtil = BriroDor.GPSA.PhysicsUtil;
using EarlyTermUtil = BriroDor.MAC.Orfs.EarlyTermUtil;
using PeakSearch = BriroDor.MAC.Orfs.PeakSearch;
using SA_DspPt = BriroDor.Measurements.DspPt;
using Keysight.SAPhysics.Interfaces30;
using Keysight.NativeMemory.Arrays;
using Misc = Agilent.Common.Misc;
using Ccl = Keysight.Ccl.Api.UI.Scpi;
using Agilent.TMFrameworkInternal;

using System.Threading;
using BriroDor.Instrument.Shared;
using Agilent.Physics;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.Orfs
{
    using BurstType = BriroDor.Types.GsmBurstType;
    using MeasType = BriroDor.MAC.Orfs.MeasType;
    using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;
    /// <summary>
    /// This class represents one iteration of the the MAC.OrfsMeas (ORFS) Measurement.   
    /// </summary>
    public partial class OrfsMeasurement : BriroDor.Application.MeasurementBase
    {

        // This routine resets all the OrfsMeas properties and parameters to the values
        // gotten from the Setup process  (to the values that were in effect when the
        // measurement was initialized)  
        private void ResetMacParametersOnSetup()
        {
            // Copies the setup-time parameter values into the MAC engine (m_macMeas) in a fixed
            // order, so each run starts from the values in effect when the measurement was set up.
            // Method-specific settings are chosen by the MeasMethod switch further down.
            // Parameters that are not assigned here keep whatever value the engine already holds.
            m_macMeas.CenterFrequency = m_centerFreq.Value;
            m_macMeas.CenterFrequencyOffset = m_centerFrequencyOffset.Value;
            m_macMeas.RadioDevice = m_radioDevice.Value;
            m_macMeas.DtdSweptPoints = m_dtdSweptPoints.Value;
            // The average type values are cast through object before being cast to the engine enum
            // types, rather than being converted directly.
            m_macMeas.VbwAvgType = (ModAverage)(object)m_vbwAvgType.Value;
            m_macMeas.VbwAvgTypeAuto = m_vbwAvgTypeAuto.Value;
            m_macMeas.ModAvgMethodLogBts = (ModAvgTypeLogBts)(object)m_modAvgMethodTypeLogBts.Value;
            m_macMeas.ModAvgMethodLogMs = (ModAvgTypeLogMs)(object)m_modAvgMethodTypeLogMs.Value;

            // The reference carrier frequencies are copied element by element into a new array, so
            // the engine receives its own array rather than the parameter container. An empty
            // container gives a zero-length array.
            double[] carrierFrequencyOffsetList = new double[m_refCarrierFreqArray.Value.Count];
            for (int i = 0; i < m_refCarrierFreqArray.Value.Count; i++)
            {
                carrierFrequencyOffsetList[i] = m_refCarrierFreqArray[i].Value;
            }
            m_macMeas.CarrierFrequencyOffsetList = carrierFrequencyOffsetList;

            // set intermod frequency list for LTE
            bool isMultiCarrierSupported = GsmDefs.IsMultiCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value);

            // The intermod frequency list is handed to the engine only for the LTE BTS class. For
            // any other class the engine's list is left as it was.
            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE)
            {
                m_macMeas.InterModFreqList = m_interModFreqList;
            }

            // This array is sized from m_numOfCarriers rather than from the container's count, so
            // the container must hold at least that many entries. With zero carriers the array is
            // empty and the active count stays 0.
            YesNoType[] carrierPwrPresentArray = new YesNoType[m_numOfCarriers.Value];
            int _numOfActiveCarriers = 0;
            for (int i = 0; i < m_numOfCarriers.Value; i++)
            {
                carrierPwrPresentArray[i] = (YesNoType)m_carrierPwrPresentArray[i].Value;
                // Counts the carriers flagged YES. For example, three carriers flagged YES, NO,
                // YES give an active count of 2.
                if ((YesNoType)m_carrierPwrPresentArray[i].Value == YesNoType.YES)
                {
                    _numOfActiveCarriers++;
                }
            }
            // The active-carrier count is kept in the field as well as being sent indirectly
            // through the presence array.
            m_numOfActiveCarriers = _numOfActiveCarriers;
            m_macMeas.CarrierPwrPresentArray = carrierPwrPresentArray;

            // Carrier intervals also use m_numOfCarriers as the length and follow the same
            // copy-to-array pattern as the presence flags.
            double[] carrierIntervalArray = new double[m_numOfCarriers.Value];
            for (int i = 0; i < m_numOfCarriers.Value; i++)
            {
                carrierIntervalArray[i] = m_carrierIntervalArray[i].Value;
            }
            m_macMeas.CarrierIntervalArray = carrierIntervalArray;

            m_macMeas.PhaseNoiseOpt = m_phaseNoiseOption.Value;
            m_macMeas.TimeSlot = m_timeSlot.Value;
            m_macMeas.TimeSlotState = m_timeSlotStateOn.Value;
            m_macMeas.BurstType = (GsmBurstType)m_burstType.Value;
            m_macMeas.RfSyncDelay = m_rfSyncDelay.Value;
            m_macMeas.TscStateAutoDet = m_tscStateAutoDet.Value;

            // With automatic TSC detection the sync mode is Auto and Tsc is not written, so the
            // engine keeps its previous Tsc. Only the Set mode pushes the user's TSC value.
            if (m_tscStateAutoDet.Value)
            {
                m_macMeas.TscSyncMode = (int)GsmTscSyncMode.Auto;
            }
            else
            {
                m_macMeas.TscSyncMode = (int)GsmTscSyncMode.Set;
                m_macMeas.Tsc = m_tsc.Value;
            }

            // Here we must set up the demod flags.  SetDemodFlags() is always called
            // here so that they are set accordingly before any measurements are run.
            SetDemodFlags();

            // This block sets the attenuation and front-end gain path. The IF gain request is
            // forced to 0 and IF high gain is turned off on every reset, whatever was used before.
            m_macMeas.BypassElecAttenuation = m_elecAttBypass.Value;
            m_macMeas.MechAttenuation = m_mechAtten.Value;
            m_macMeas.ElecAttenuation = m_elecAtten.Value;
            m_macMeas.FeGain = m_FeGain.Value;
            m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
            m_macMeas.IqRequestIFGain = 0;
            m_macMeas.IfHighGain = false;

            // Nested choice: if the internal preamp is on and its band is Low, the mode is
            // ON_LOW_BAND. If it is on with any other band, the mode is ON_HIGH_BAND. If it is
            // off, the mode is OFF.
            m_macMeas.PreAmpMode = m_internalPreamp.Value ? m_internalPreampBand.Value.Equals(PreampBand.Low) ? PhysicsEnums.PreAmpMode.ON_LOW_BAND : PhysicsEnums.PreAmpMode.ON_HIGH_BAND : PhysicsEnums.PreAmpMode.OFF;
            // The same external gain value is sent twice: negated as attenuation and unchanged as
            // amplitude adjustment. For example, a 10 dB external gain gives ExternalAtten -10 and
            // AmplitudeAdjustment 10.
            m_macMeas.ExternalAtten = -1 * InputOutputUtility.GetExtGainValue(_dataDictionary, true);
            m_macMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, true);

            // The data source location and simulation type come from the diagnostic acquisition
            // handlers, so the engine reads from the same source those handlers describe.
            m_macMeas.DataSourceLocationType = m_diagDataAcqEventHandlers.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = m_diagDataAcqEventHandlers.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = m_diagDataAcqEventHandlers.SimulationType;

            m_macMeas.PreSelectorOffset = m_preselAdjust.Value;
            // Time corrections are always turned on here, regardless of any parameter.
            m_macMeas.TimeCorrections = OnOff.ON;

            // get low band switch info 
            m_macMeas.UsePreSelector = BriroDor.MAC.Orfs.MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            // The preselector use and low-band switch bypass are both derived from the data
            // dictionary through MicrowavePathStateUtility. They are not read from the fields of
            // this class.
            m_macMeas.LowBandSwitchBypass = BriroDor.MAC.Orfs.MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            // Average Burst
            m_macMeas.AverageBursts = m_orfsAverageBursts.Value;
            // The average state, fast average and fast peak detection flags are copied straight
            // through alongside the burst count.
            m_macMeas.AverageState = m_orfsAverageState.Value;
            m_macMeas.FastAverage = m_fastAverage.Value;
            m_macMeas.FastPeakDet = m_fastPeakDet.Value;

            // Measurement Type, Measurement Method and Measurement Mode
            m_macMeas.MeasModeIsGmsk = m_measMode == MeasMode.GMSK; // the measurement modulation type: GMSK or Non-GMSK (e.g. 8PSK)
            // The type, method and frequency-list selections are stored before the method switch
            // below reads m_measMethod again to choose which method-specific settings to send.
            m_macMeas.MeasTypeSelection = (MeasType)m_measType.Value;
            m_macMeas.MeasMethodSelection = (MeasMethod)m_measMethod.Value;
            m_macMeas.MultiOffsetFrequencyList = (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value;

            // The modulation average method is set separately from the VBW and log average types
            // set earlier.
            m_macMeas.ModulationAverageMethod = (ModAverage)m_modAverageMethod.Value;

            // The transient capture time is sent for every method, not only for the methods that
            // measure transients.
            m_macMeas.TransCaptureTime = m_transCaptureTime.Value;
            // Multicarrier configuration parameter

            if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE)
            {
                // we copy values from the container to the container on PhysicsSpecMask instead of assigning reference since
                // a) the container also needs to be created in OrfsMeasurement.cs for non-GAP out of the box application, and 
                // b) If we make copy explicitly, we no longer need to worry about container may be deleted or created again on DD reload.
                double[] exceptionLowerFreqArray = new double[m_exceptionLowerFreqArray.Value.Count];
                // The band-mode array is sized from its own container. The sort below assumes it
                // is at least as long as the frequency container, because entry j of both is read
                // together.
                int[] exceptionLowerFreqBandModeArray = new int[m_exceptionLowerFreqBandModeArray.Value.Count];

                //sort exception lower freq in ascending order(based on absolute values) to make RBW override as per specified priority .
                List<double> exceptionLowerFreqArrayTemp = new List<double>();
                // The absolute values are sorted so the exceptions are ordered by distance from
                // the carrier. For example, lower offsets {-1.8e6, -0.6e6, -3e6} sort to {0.6e6,
                // 1.8e6, 3e6} and come out as {-0.6e6, -1.8e6, -3e6}, each carrying its own band
                // mode.
                for (int i = 0; i < m_exceptionLowerFreqArray.Value.Count; i++)
                {
                    exceptionLowerFreqArrayTemp.Add(Math.Abs(m_exceptionLowerFreqArray[i].Value));
                }
                exceptionLowerFreqArrayTemp.Sort();

                for (int i = 0; i < exceptionLowerFreqArrayTemp.Count; i++)
                {
                    // For each sorted magnitude, this scans the original entries and takes the one
                    // whose absolute value matches. If two entries share the same magnitude, both
                    // sorted slots receive the last matching entry and its band mode.
                    for (int j = 0; j < m_exceptionLowerFreqArray.Value.Count; j++)
                    {
                        if (exceptionLowerFreqArrayTemp[i] == Math.Abs(m_exceptionLowerFreqArray[j].Value))
                        {
                            exceptionLowerFreqArray[i] = m_exceptionLowerFreqArray[j].Value;
                            exceptionLowerFreqBandModeArray[i] = m_exceptionLowerFreqBandModeArray[j].Value;
                        }
                    }
                }

                // The upper exceptions go through the same magnitude sort and match as the lower
                // exceptions, keeping each frequency paired with its band mode.
                double[] exceptionUpperFreqArray = new double[m_exceptionUpperFreqArray.Value.Count];
                int[] exceptionUpperFreqBandModeArray = new int[m_exceptionUpperFreqBandModeArray.Value.Count];

                //sort exception upper freq in ascending order(based on absolute values) to make RBW override as per specified priority .
                exceptionLowerFreqArrayTemp.Clear();
                // The temporary list that held the lower magnitudes is cleared and reused for the
                // upper magnitudes.
                for (int i = 0; i < m_exceptionUpperFreqArray.Value.Count; i++)
                {
                    exceptionLowerFreqArrayTemp.Add(Math.Abs(m_exceptionUpperFreqArray[i].Value));
                }
                exceptionLowerFreqArrayTemp.Sort();

                for (int i = 0; i < exceptionLowerFreqArrayTemp.Count; i++)
                {
                    for (int j = 0; j < m_exceptionUpperFreqArray.Value.Count; j++)
                    {
                        if (exceptionLowerFreqArrayTemp[i] == Math.Abs(m_exceptionUpperFreqArray[j].Value))
                        {
                            exceptionUpperFreqArray[i] = m_exceptionUpperFreqArray[j].Value;
                            exceptionUpperFreqBandModeArray[i] = m_exceptionUpperFreqBandModeArray[j].Value;
                        }
                    }
                }

                // The sorted copies, not the parameter containers, are what the engine keeps.
                // Reloading or recreating the containers later does not change these arrays.
                m_macMeas.ExceptionLowerFreqArray = exceptionLowerFreqArray;
                m_macMeas.ExceptionUpperFreqArray = exceptionUpperFreqArray;
                m_macMeas.ExceptionLowerFreqBandModeArray = exceptionLowerFreqBandModeArray;
                m_macMeas.ExceptionUpperFreqBandModeArray = exceptionUpperFreqBandModeArray;
                // The multi-carrier limit exception flag and the exception rule type are sent only
                // inside this LTE branch.
                m_macMeas.MultiCarrierLimitException = m_multiCarrierLimitException.Value;
                m_macMeas.TestLimitExceptionRuleType = (BriroDor.MAC.Orfs.TestLimitExceptionType)m_testLimitExceptionType.Value;
            }

            // The method-specific settings follow. MultiOffset sends the per-offset tables,
            // SingleOffset sends two-entry RBW arrays, and SweptList sends the span, gate and
            // sweep time. A method outside these three cases changes nothing in this switch.
            MeasMethod methodSelection = (MeasMethod)m_measMethod.Value;

            switch (methodSelection)
            {
                case MeasMethod.MultiOffset:
                    m_macMeas.MultiOffsetFrequencyList = (MultiOffsetFreqencyList)m_multiOffsetFreqList.Value;
                    // The number of modulation and transient offsets tells the engine how many of
                    // the table entries below to use.
                    m_macMeas.NumModOffsets = m_numModOffsets.Value;
                    m_macMeas.NumTransOffsets = m_numTransOffsets.Value;

                    // Add intermod 3rd offset frequency to sweep list if multi carrier supported
                    // 30-03-16 - We are calculating the frequency list for the cases when the spacing between the carriers are less that 1.8 Mhz.
                    if (isMultiCarrierSupported)
                    {
                        // The left and right IM3 lists are passed to
                        // GetIm3rdOrderOffsetFreqListForLessThan1_8MHz along with the carrier
                        // frequencies, presence flags, carrier count, reference carrier and center
                        // frequency.
                        GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(
                           m_refCarrierFreqArray,
                           m_carrierPwrPresentArray,
                           m_numOfCarriers.Value,
                           m_refCarrier.Value,
                           m_centerFreq.Value,
                           m_leftIm3rdOrderFreqList,
                           m_rightIm3rdOrderFreqList
                           );
                    }

                    // Every per-offset table has exactly 41 entries, so each source container read
                    // in the loop below must hold at least 41 elements.
                    bool[] isModExceptionApplied = new bool[41];
                    double[] modulationOffsetFrequency = new double[41];
                    double[] modulationOffsetRbw = new double[41];
                    double[] modulationCarrierRbw = new double[41];
                    double[] modulationUpperCarrierRbw = new double[41];
                    bool[] isCarrierRbwDifferent = new bool[41];
                    TargetOffset[] targetOffsetArray = new TargetOffset[41];
                    double[] switchingOffsetFrequency = new double[41];
                    double[] switchingOffsetRbw = new double[41];
                    // Modulation exceptions are flagged only for the LTE BTS class. For any other
                    // class every isModExceptionApplied entry is false.
                    bool multiCarrierCheck = ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE);

                    for (int i = 0; i < 41; i++)
                    {
                        modulationOffsetFrequency[i] = m_modOffsetFrequency[i].Value;
                        modulationOffsetRbw[i] = m_modOffsetRbw[i].Value;
                        modulationCarrierRbw[i] = m_modCarrRbw[i].Value;
                        modulationUpperCarrierRbw[i] = m_modUpperCarrRbw[i].Value;
                        isCarrierRbwDifferent[i] = m_isCarrRbwDifferent[i].Value;
                        targetOffsetArray[i] = (TargetOffset)m_modOffsetRbwTarget[i].Value;
                        switchingOffsetFrequency[i] = m_transOffsetFrequency[i].Value;
                        switchingOffsetRbw[i] = m_transOffsetRbw[i].Value;
                        // An offset counts as an exception if either its lower or its upper
                        // exception flag is set. For example, on LTE with the lower flag false and
                        // the upper flag true, the entry becomes true.
                        isModExceptionApplied[i] = (multiCarrierCheck && (m_isModOffsetException[i].Value || m_isModOffsetUpperException[i].Value));
                    }

                    m_macMeas.ModulationOffsetRbw = modulationOffsetRbw;
                    m_macMeas.ModulationOffsetFrequency = modulationOffsetFrequency;
                    m_macMeas.ModCarrRbw = modulationCarrierRbw;
                    m_macMeas.ModUpperCarrRbw = modulationUpperCarrierRbw;
                    m_macMeas.IsCarrRbwDifferent = isCarrierRbwDifferent;
                    m_macMeas.ModOffsetRbwTarget = targetOffsetArray;
                    m_macMeas.IsModExceptionApplied = isModExceptionApplied;
                    m_macMeas.SwitchingOffsetRbw = switchingOffsetRbw;
                    m_macMeas.SwitchingOffsetFrequency = switchingOffsetFrequency;
                    // This sets the lowest offset frequency at which direct time-domain
                    // measurement is used, and it applies only to the multi-offset method.
                    m_macMeas.MinFreqUsingDirectTime = m_minFreqUsingDtd.Value;
                    if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE)
                    {
                        // For LTE the frame trigger period is taken from the shared "Periodic
                        // Timer Period" parameter, so it follows the periodic timer settings.
                        m_macMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                    }
                    break;
                case MeasMethod.SingleOffset:
                    // The single-offset method sends one offset frequency plus reference-power
                    // averaging, then builds two-entry RBW arrays. Entry 0 holds the carrier RBW
                    // and entry 1 holds the RBW at the chosen offset.
                    m_macMeas.SingleOffsetFrequency = m_singleOffsetFreq.Value;
                    m_macMeas.ReferencePowerAverageState = m_refPowerAverageState.Value;
                    m_macMeas.ReferencePowerAverage = m_refPowerAverage.Value;

                    double[] opOffsetRbw = new double[2];
                    double[] switchingOffsetRbwOrfs = new double[2];

                    // Carrier RBWs are looked up by name in the data dictionary through
                    // DDUtil.NullCheck rather than taken from the fields of this class.
                    IFrequencyParameter modCarrierRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModCarrierRbw");
                    IFrequencyParameter transCarRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "TransCarrierRbw");
                    if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE)
                    {
                        if (isMultiCarrierSupported)
                        {
                            // 30-03-16 - We are calculating the frequency list for the cases when the spacing between the carriers are less that 1.8 Mhz.
                            GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(
                                m_refCarrierFreqArray,
                                m_carrierPwrPresentArray,
                                m_numOfCarriers.Value,
                                m_refCarrier.Value,
                                m_centerFreq.Value,
                                m_leftIm3rdOrderFreqList,
                                m_rightIm3rdOrderFreqList
                                );
                        }
                        else
                        {
                            // Without multi-carrier support, both IM3 lists are emptied so they
                            // hold no entries left over from an earlier setup.
                            m_leftIm3rdOrderFreqList.Clear();
                            m_rightIm3rdOrderFreqList.Clear();
                        }

                        // Project: LTE(LTEbts toolkit Orfs Optimization)
                        // PreCondition:Mutli Carrier Limit needs to be enabled and Close Offset frequency/Far Offset frequency is Exception.
                        bool isException = false;
                        int exceptionMode = 0;
                        if (m_multiCarrierLimitException.Value)
                        {
                            //Check whether it is lower or upper exception mask.
                            if (m_singleOffsetFreq.Value < 0)
                            {
                                // A negative offset is looked up in the lower exception table and
                                // a zero or positive offset in the upper table. For example, an
                                // offset of -1.2e6 uses the lower table.
                                GetExceptionInfo(m_singleOffsetFreq.Value, m_exceptionLowerFreqArray, m_exceptionLowerFreqBandModeArray, ref isException, ref exceptionMode);
                            }
                            else
                            {
                                GetExceptionInfo(m_singleOffsetFreq.Value, m_exceptionUpperFreqArray, m_exceptionUpperFreqBandModeArray, ref isException, ref exceptionMode);
                            }

                            m_singleOffsetIsException.Value = isException;
                            m_singleOffsetExceptionMode.Value = exceptionMode;
                        }

                        // A strict comparison against CLOSE_FAR_BOUNDARY chooses the close
                        // settings. An offset exactly at the boundary falls through to the far
                        // checks.
                        if (Math.Abs(m_singleOffsetFreq.Value) < CLOSE_FAR_BOUNDARY)
                        {
                            IFrequencyParameter modCloseOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModCloseOffsetRbw");
                            IFrequencyParameter modFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModFarOffsetRbw");
                            IFrequencyParameter transCloseOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "TransCloseOffsetRbw");
                            // The carrier RBW comes from GetModOffsetRbw, using the auto flag, the
                            // exception state and the ModCarrierRbw value.
                            opOffsetRbw[0] = GetModOffsetRbw(m_modCarrierRbwAuto.Value, isException, modCarrierRbw.Value);
                            switchingOffsetRbwOrfs[0] = transCarRbw.Value;

                            // An exception at a close offset uses the far offset RBW. Otherwise
                            // the close offset RBW is used.
                            opOffsetRbw[1] = isException ? modFarOffsetRbw.Value : modCloseOffsetRbw.Value;

                            // The chained assignment writes the close transient RBW both into the
                            // array sent to the engine and into entry 1 of m_transOffsetRbw, so
                            // the parameter shows the value actually used.
                            switchingOffsetRbwOrfs[1] =
                                m_transOffsetRbw[1].Value =
                                    transCloseOffsetRbw.Value;
                        }
                        else if (Math.Abs(m_singleOffsetFreq.Value) <= CLOSE_FAR2_BOUNDARY)
                        {
                            IFrequencyParameter modFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModFarOffsetRbw");
                            IFrequencyParameter transFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "TransFarOffsetRbw");
                            // The 600000 value is passed as the band width to the intermod check.
                            // When the offset lies in that band, the carrier RBW is computed as if
                            // an exception applied.
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(m_singleOffsetFreq.Value, 600000, m_interModOffsetFreqList))
                            {
                                opOffsetRbw[0] = GetModOffsetRbw(m_modCarrierRbwAuto.Value, true, modCarrierRbw.Value); // Project: LTE(LTEbts toolkit Orfs Optimization).Use the 40KHz RBW only if the offset is within the limit of Inter mod values.
                            }
                            else
                            {
                                opOffsetRbw[0] = GetModOffsetRbw(m_modCarrierRbwAuto.Value, isException, modCarrierRbw.Value);
                            }
                            switchingOffsetRbwOrfs[0] = transCarRbw.Value;
                            opOffsetRbw[1] = modFarOffsetRbw.Value;
                            switchingOffsetRbwOrfs[1] = transFarOffsetRbw.Value;
                            // Entry 1 of the offset RBW parameters is updated to the far values so
                            // the stored parameters match what is sent.
                            m_modOffsetRbw[1].Value = modFarOffsetRbw.Value;
                            m_transOffsetRbw[1].Value = transFarOffsetRbw.Value;
                        }
                        else
                        {
                            // Beyond CLOSE_FAR2_BOUNDARY the carrier RBW is still chosen by
                            // GetModOffsetRbw. The offset RBW then depends on whether the offset
                            // sits near an intermod product.
                            IFrequencyParameter modFarOffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModFarOffsetRbw");
                            IFrequencyParameter modFar2OffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "ModFar2OffsetRbw");
                            IFrequencyParameter transFar2OffsetRbw = (IFrequencyParameter)DDUtil.NullCheck(base.DataDictionary, "TransFarOffsetRbw");
                            //Project: LTE(LTEbts toolkit Orfs Optimization)- Real Time Check: For Inter channel the carrier RBW should always be 40khz in Single Offset.Hence, picking up the correct guard band in GetModOffsetRbw().But for close we already have 40KHz under LTEbts_20MHz_Orfs_RBW_Settings.xml
                            opOffsetRbw[0] = GetModOffsetRbw(m_modCarrierRbwAuto.Value, isException, modCarrierRbw.Value);
                            switchingOffsetRbwOrfs[0] = transCarRbw.Value;
                            if (OrfsUtil.IsWithinGivenBandCenteredAtCentreFreqOfIntermod(m_singleOffsetFreq.Value, 600000, m_interModOffsetFreqList))
                            {
                                // Near an intermod product, an exception uses the far RBW and a
                                // non-exception uses the far2 RBW. The stored parameter entry is
                                // set to far2 in both cases.
                                opOffsetRbw[1] = isException ? modFarOffsetRbw.Value : modFar2OffsetRbw.Value; // Project: LTE(LTEbts toolkit Orfs Optimization).Use the 40KHz RBW only if the offset is within the limit of Inter mod values.
                                m_modOffsetRbw[1].Value = modFar2OffsetRbw.Value;
                            }
                            else
                            {
                                // Away from intermod products, the far RBW is used for both the
                                // engine array and the stored parameter.
                                opOffsetRbw[1] = modFarOffsetRbw.Value;
                                m_modOffsetRbw[1].Value = modFarOffsetRbw.Value;
                            }
                            switchingOffsetRbwOrfs[1] = transFar2OffsetRbw.Value;
                            m_transOffsetRbw[1].Value = transFar2OffsetRbw.Value;
                        }
                    }
                    else
                    {
                        // Outside LTE there is no exception logic. The carrier RBWs are used
                        // directly, and the offset RBWs are picked by name using only the
                        // close/far boundary, with offsets exactly at the boundary counted as far.
                        opOffsetRbw[0] = modCarrierRbw.Value;
                        switchingOffsetRbwOrfs[0] = transCarRbw.Value;
                        bool isClosedOffset = Math.Abs(m_singleOffsetFreq.Value) < CLOSE_FAR_BOUNDARY;
                        String modParamId = isClosedOffset ? "ModCloseOffsetRbw" : "ModFarOffsetRbw";
                        double opOffsetRbw_temp = base.DataDictionary.SafeGetValue<double>(modParamId);
                        String transRbwParamId = isClosedOffset ? "TransCloseOffsetRbw" : "TransFarOffsetRbw";
                        double switchingOffsetRbwOrfs_temp = base.DataDictionary.SafeGetValue<double>(transRbwParamId);
                        // The chained assignments keep entry 1 of the modulation and transient RBW
                        // parameters equal to the values sent in the arrays.
                        opOffsetRbw[1] =
                        m_modOffsetRbw[1].Value = opOffsetRbw_temp;
                        switchingOffsetRbwOrfs[1] =
                            m_transOffsetRbw[1].Value = switchingOffsetRbwOrfs_temp;
                    }


                    // These two-entry arrays replace any longer RBW tables that a multi-offset
                    // setup left in the engine.
                    m_macMeas.ModulationOffsetRbw = opOffsetRbw;
                    m_macMeas.SwitchingOffsetRbw = switchingOffsetRbwOrfs;
                    if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE)
                    {
                        m_macMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                    }
                    m_macMeas.IsSingleOffsetModException = m_singleOffsetIsException.Value;
                    break;
                case MeasMethod.SweptList:
                    // The swept-list method sends the span, RBW, VBW and wideband start frequency,
                    // then maps the trigger settings onto the engine's gate, and finally computes
                    // the sweep time.
                    m_macMeas.SweptSpan = m_span.Value;
                    m_macMeas.WidebandNoise = m_widebandNoise.Value;
                    m_macMeas.ResolutionBW = m_resBw.Value;
                    m_macMeas.VideoBW = m_videoBw.Value;
                    m_macMeas.WidebandSweptStartFreq = m_sweptStartFrequency.Value;

                    TriggerSource trigSrc = m_triggerSource.Value;
                    switch (trigSrc)
                    {
                        // External triggers take their level from the "External Array Trigger
                        // Level" array, using index 0 for External1 and index 1 for External2.
                        case TriggerSource.External1:
                            m_macMeas.GateSource = PhysicsEnums.GateSource.EXT1;
                            m_macMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                            break;
                        case TriggerSource.External2:
                            m_macMeas.GateSource = PhysicsEnums.GateSource.EXT2;
                            m_macMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                            break;
                        // Immediate, AutoRf and PXIStart set only the gate source. The gate level
                        // keeps its previous engine value and is then copied into TriggerLevel
                        // below.
                        case TriggerSource.Immediate:
                            m_macMeas.GateSource = PhysicsEnums.GateSource.IMM;
                            break;
                        case TriggerSource.AutoRf:
                            m_macMeas.GateSource = PhysicsEnums.GateSource.AUTO_RF;
                            break;
                        case TriggerSource.PXIStart:
                            m_macMeas.GateSource = GetGatePxiTrigSource();
                            break;
                        // A periodic trigger gates from the periodic timer. The sync source
                        // selects which level parameter, if any, becomes the gate level.
                        case TriggerSource.Periodic:
                            m_macMeas.GateSource = PhysicsEnums.GateSource.PERIODIC_TIMER;
                            PeriodTrigSyncSource periodicTimerSyncSource = (PeriodTrigSyncSource)m_periodicTimerSyncSource.Value;
                            switch (periodicTimerSyncSource)
                            {
                                case PeriodTrigSyncSource.NONE:
                                    m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.NONE;
                                    break;
                                case PeriodTrigSyncSource.EXT1:
                                    m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.EXT2;
                                    m_macMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;// QMM150564
                                    break;
                                case PeriodTrigSyncSource.EXT2:
                                    m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.EXT1;
                                    m_macMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;// QMM150564
                                    break;
                                case PeriodTrigSyncSource.RFBURST:
                                    m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.RFBURST;
                                    // An RF burst sync source takes its level from
                                    // GetRfbTriggerLevel, the same level source used for the RF
                                    // burst and video triggers.
                                    m_macMeas.GateLevel = GetRfbTriggerLevel();
                                    break;
                                case PeriodTrigSyncSource.PXI:
                                    m_macMeas.FrameTriggerSyncSource = GetPeriodPxiTrigSource();
                                    break;
                                default:
                                    m_macMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.NONE;
                                    break;
                            }
                            // The periodic period comes from the shared dictionary parameter, and
                            // the frame offset is zeroed on every reset.
                            m_macMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            m_macMeas.FrameTriggerOffset = 0;
                            break;
                        case TriggerSource.Microwave:
                            // Microwave triggering uses the periodic timer gate with the RF burst
                            // trigger level.
                            m_macMeas.GateSource = PhysicsEnums.GateSource.PERIODIC_TIMER;
                            m_macMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            m_macMeas.FrameTriggerOffset = 0;
                            m_macMeas.GateLevel = GetRfbTriggerLevel();
                            break;
                        // RF burst, relative RF burst and video triggers set only the gate level.
                        // The gate source is not changed in this switch.
                        case TriggerSource.RFBurst:
                        case TriggerSource.RFBurstRelative:
                        case TriggerSource.Video:
                            {
                                m_macMeas.GateLevel = GetRfbTriggerLevel();
                            }
                            break;
                    }

                    // TriggerLevel is copied before the relative RF burst check below. Replacing
                    // the gate level there therefore does not change TriggerLevel.
                    m_macMeas.TriggerLevel = m_macMeas.GateLevel;

                    // Only the EDGE and LEVEL values are mapped. Any other value leaves the
                    // engine's gate control unchanged.
                    GateControl gateControl = (GateControl)m_gateControl.Value;
                    switch (gateControl)
                    {
                        case GateControl.EDGE:
                            m_macMeas.GateControl = Types.GateControl.EDGE;
                            break;
                        case GateControl.LEVEL:
                            m_macMeas.GateControl = Types.GateControl.LEVEL;
                            break;
                    }

                    // Only the NEGATIVE and POSITIVE slopes are mapped. Any other value leaves the
                    // engine's gate polarity unchanged.
                    Slope gatePolarity = (Slope)m_gatePolarity.Value;
                    switch (gatePolarity)
                    {
                        case Slope.NEGATIVE:
                            m_macMeas.GatePolarity = PhysicsEnums.GatePolarity.NEGATIVE;
                            break;
                        case Slope.POSITIVE:
                            m_macMeas.GatePolarity = PhysicsEnums.GatePolarity.POSITIVE;
                            break;
                    }

                    m_macMeas.GateDelay = m_gateDelay.Value;
                    m_macMeas.GateDuration = m_gateLength.Value;

                    // For relative RF burst triggering, the gate level is replaced by the stored
                    // previous trigger level after TriggerLevel has already been set.
                    if (Misc.TriggerUtils.IsRfBurstRel(m_data))
                    {
                        m_macMeas.GateLevel = m_previousTriggerLevel;
                    }

                    // The physics request factory is taken from the instrument service provider
                    // and cast to the concrete PhysicsRequestFactory that SweepTimeRule is built
                    // with.
                    IPhysicsRequestFactories service = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
                    Agilent.Physics.PhysicsRequestFactory factory = (Agilent.Physics.PhysicsRequestFactory)service.SAPhysicsRequestFactory;

                    // Calculate Sweeptime
                    BriroDor.GPSA.Rules.SweepTimeRule sweepTimeRule = new BriroDor.GPSA.Rules.SweepTimeRule(factory, Utils.DataSource.LocationType.Instrument, false);
                    // The start and stop frequencies and the sweep time start at 0, and no
                    // automatic sweep time rule is applied.
                    double sweepTime = 0;
                    double startFreq = 0;
                    double stopFreq = 0;
                    BriroDor.GPSA.SwpTimeAutoRule sweepTimeAutoRule = BriroDor.GPSA.SwpTimeAutoRule.NONE;


                    Detector detector = Detector.POSPEAK;
                    // Note:There isn't any FFT involved here.
                    if (m_widebandNoise.Value)
                    {
                        // Wideband noise sweeps start at the wideband start frequency. For
                        // example, a start of 900e6 with a 100e6 span gives 900e6 to 1000e6.
                        startFreq = m_macMeas.WidebandSweptStartFreq;
                        stopFreq = m_macMeas.WidebandSweptStartFreq + m_span.Value;
                    }
                    else
                    {
                        // Otherwise the sweep is centered on the carrier. For example, a center of
                        // 935e6 with a 2e6 span gives 934e6 to 936e6.
                        startFreq = m_centerFreq.Value - m_span.Value / 2.0;
                        stopFreq = m_centerFreq.Value + m_span.Value / 2.0;
                    }
                    if (isMultiCarrierSupported)
                    {
                        // 30-03-16 - We are calculating the frequency list for the cases when the spacing between the carriers are less that 1.8 Mhz.
                        GetIm3rdOrderOffsetFreqListForLessThan1_8MHz(
                           m_refCarrierFreqArray,
                           m_carrierPwrPresentArray,
                           m_numOfCarriers.Value,
                           m_refCarrier.Value,
                           m_centerFreq.Value,
                           m_leftIm3rdOrderFreqList,
                           m_rightIm3rdOrderFreqList
                           );
                    }
                    switch ((MeasType)m_measType.Value)
                    {
                        // The Ali type and any unlisted type share this branch. It uses a positive
                        // peak detector and an LO mode derived from the phase noise option and the
                        // sweep width, then passes the gate delay and gate control to the sweep
                        // time calculation.
                        case MeasType.Ali:
                        default:
                            detector = Detector.POSPEAK;
                            bool isAli = true;
                            LOMode loMode = BriroDor.MAC.Utilities.GetLoMode(LOMode.DEFAULT, m_phaseNoiseOption.Value, stopFreq - startFreq, AcquisitionTech.A455, m_platformDatabase);
                            Agilent.Physics.LOMode loModePhysics = BriroDor.MAC.MacEnumConverter.ToPhysicsEnum(loMode);
                            // The LTE class with wideband noise uses id 10001. Every other
                            // combination uses 1001.
                            int measId = ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.LTE && m_widebandNoise.Value) ? 10001 : 1001;

                            //LTE Khz- RBW time
                            sweepTime = sweepTimeRule.CalcSweptAcqSweepTime(
                                startFreq,
                                stopFreq,
                                m_macMeas.ResolutionBW,
                                m_macMeas.VideoBW,
                                measId,
                                detector,
                                sweepTimeAutoRule,
                                GateMethod.LODS,
                                isAli,
                                m_macMeas.GateDelay,
                                (GateControl)m_gateControl.Value,
                                loModePhysics);
                            break;
                        case MeasType.Fast:
                            // The Fast type uses the normal detector and the shorter
                            // CalcSweptAcqSweepTime overload, which takes no gate or LO arguments,
                            // always with id 1001.
                            detector = Detector.NORMAL;
                            sweepTime = sweepTimeRule.CalcSweptAcqSweepTime(
                                startFreq,
                                stopFreq,
                                m_macMeas.ResolutionBW,
                                m_macMeas.VideoBW,
                                1001,
                                detector,
                                sweepTimeAutoRule);
                            break;
                    }

                    // The calculated sweep time is sent only for the swept-list method. The other
                    // methods leave the engine's sweep time as it was.
                    m_macMeas.SweepTime = sweepTime;


                    break;
			}

            // The settings from here on run after the method switch, so every method sends the
            // same reference power values.
            m_macMeas.ModRefPower = this.m_modRefPower.Value;
            m_macMeas.ModRefPowerAuto = this.m_modRefPowerAuto.Value;

            m_macMeas.TransRefPower = this.m_transRefPower.Value;
            m_macMeas.TransRefPowerAuto = this.m_transRefPowerAuto.Value;

            // The BTS class, carrier count, reference carrier and carrier allocation settings are
            // sent unconditionally. For LTE they come after the LTE-only assignments made earlier
            // in the method.
            m_macMeas.TransRefPowerTypeSelection = (TransRefPowerType) this.m_transRefPowerType.Value;
			m_macMeas.BtsClass = (GsmBtsClass) this.m_btsClass.Value;
			m_macMeas.NumOfCarriers = this.m_numOfCarriers.Value;
			m_macMeas.RefCarrier = this.m_refCarrier.Value;
			m_macMeas.PowerRefCarrierType = (PowRefCarrierType) this.m_pwrRefCarrierType.Value;
			m_macMeas.CarrFreqAllocation = (GsmCarrFreqAllocation) this.m_carrFreqAllocation.Value;
			m_macMeas.CarrFreqAllocBreakPt = this.m_carrFreqAllocBreakPoint.Value;
			m_macMeas.CarrFreqAllocSeparation = this.m_carrFreqAllocSeparation.Value;
			m_macMeas.NonContiguousRegionSelection = (NonContiguousRegion) this.m_nonContiguousRegion.Value;
			// The carrier and offset RBW fields are sent as scalars alongside the RBW arrays
			// already set by the method-specific code.
			m_macMeas.ModCarrierRbw = this.m_modCarrierRbw.Value;
			m_macMeas.ModCarrierRbwAuto = this.m_modCarrierRbwAuto.Value;
			m_macMeas.ModCloseOffsetRbw = this.m_modCloseOffsetRbw.Value;
			m_macMeas.ModFarOffsetRbw = this.m_modFarOffsetRbw.Value;
			m_macMeas.ModFar2OffsetRbw = this.m_modFar2OffsetRbw.Value;
			// Noise corrections are enabled when the noise floor extension is On. If the
			// extension parameter does not exist, the engine setting is left unchanged.
			if (m_noiseFloorExtension != null)
				m_macMeas.NoiseCorrections = m_noiseFloorExtension.Value.Equals(Keysight.SA.Data.OnOffValue.On);
        }
    }


}
