/*
 * Copies the flexible-capture measurement's settings into the sequencer measurement object
 * m_macMeas in one pass. Most values are read by name from DataDictionary, cast to the type
 * m_macMeas expects, and assigned in place. A few are fixed constants, and a few are derived: the
 * LO mode comes from the platform LO mapping, the channel sweep time from the offset RBW, and
 * noise-bandwidth ratios from a platform lookup table. The six-entry PSD offset table is filled
 * from parallel list parameters, and its spans are then recomputed. Last, the per-standard mode
 * objects are synced with the sharing table, and each one flagged as present pushes its own
 * settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC.PhysicsEnums;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
	#region FlexibleCaptureMeasurement
	
	 public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
	{
         # region Base Setup

        /// <summary>
        /// Takes no arguments and returns nothing; its whole effect is the assignments to
        /// m_macMeas. Each call rewrites every value, so it can be run again after any setting
        /// changes. The Discrete PAvT arrays are the exception: they are reused between calls
        /// unless the step count changes.
        /// </summary>
        private void SetParametersToMac()
        {
            // This start trace pairs with the completion trace at the end of the method. It is
            // written only when TimeStampEnabled is set, but the message string, including the
            // DateTimeNowString call, is built on every call because C# evaluates arguments before
            // the call.
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SetParametersToMac() Start", @"LSEQ Time Stamp");
            m_macMeas.ListSequencerMechAtten = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten").Value;
            
            // From PXA:
            // [PhaseNoiseOptValue is ONLY used for calculating LO mode in Ms/s.]

            IIntParameter phaseNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // The LO mapping object is looked up in the platform hashtable. If the key is missing
            // or holds another type, the `as` cast yields null and the Mapping call below throws
            // NullReferenceException.
            Hashtable platformDb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            ILoMapping loMappingObj = platformDb["LOMapping"] as ILoMapping;
            // The mapping is asked for analog acquisition with the phase noise option value, a
            // zero argument, NaN, and the A50 table, and its result is converted to the MAC enum.
            m_macMeas.ListSequencerLOMode = loMappingObj.Mapping(phaseNoiseOpt.Value, AcquisitionTech.AnalogMS, 0, double.NaN, PNOMappingTable.A50).ToMacEnum();
            ISystemApplication systemService = InstrumentServiceProvider.GetService<ISystemApplication>();
            // The mapped LO mode is kept unless the model name contains this substring. In that
            // case it is replaced outright with LowPhaseNoise, whatever the phase noise option
            // says.
            if (systemService.ModelName.Contains("PXA"))
            {
                m_macMeas.ListSequencerLOMode = LOMode.LowPhaseNoise;
            }

            ((MacLseqMeasBase)m_macMeas).AutoRfRangeMode = DataDictionary.SafeGet<IBooleanParameter>("Auto RF Range Mode").Value;
            // The auto RF range mode is set through a cast to MacLseqMeasBase, so m_macMeas must
            // really be that type or the cast throws. Auto set RF levels, the enum rules selecting
            // how levels are set, and the minimum SNR margin follow.
            m_macMeas.AutoSetRfLevels = DataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels").Value;
            m_macMeas.AutoSetRfLevelRules = (ListSequencerAutoRfLevelRules)(int)DataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules").Value;
            m_macMeas.MinSnrMargin = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Min SNR Margin").Value;

            // OR-8215 [With Peak Power Mode ON] When Keysight 808 is ON, margin should be +5dB high by default. When user change state/value, using SA setting only. 
            bool peakPowerMarginOffsetState = DataDictionary.SafeGet<IBooleanParameter>("Peak Power Margin Offset State").Value;
            // When the offset state is on, a fixed 5 is added to the user's Peak Power Margin. For
            // example, a stored 10 becomes 15. When the state is off, the stored value passes
            // through unchanged.
            if (peakPowerMarginOffsetState)
            {
                m_macMeas.PeakPowerMargin = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak Power Margin").Value + 5;    // +5dB
            }
            else
            {
                m_macMeas.PeakPowerMargin = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak Power Margin").Value;
            }

            // Maximum mixer level, trigger timeout and its enable state, whether the source is
            // included, and the two abort flags are copied one to one. The enum parameters are
            // cast through int to the MAC enums.
            m_macMeas.MaxMixerLevel = (double)DataDictionary.SafeGet<IAmplitudeParameter>("Max Mixer Level").Value;
            m_macMeas.TriggerTimeout = (double)DataDictionary.SafeGet<ITimeParameter>("Trigger Timeout").Value;
            m_macMeas.TriggerTimeoutState = DataDictionary.SafeGet<IBooleanParameter>("Trigger Timeout State").Value;
            m_macMeas.IncludeSource = (YesNo)(int)DataDictionary.SafeGet<IEnumParameter>("Include Source").Value;
            m_macMeas.AbortOnLimitFail = DataDictionary.SafeGet<IBooleanParameter>("Abort On Limit Fail").Value;
            m_macMeas.AbortOnError = DataDictionary.SafeGet<IBooleanParameter>("Abort On Error").Value;

            // The IF gain enum is cast through int. Its member order must match
            // ListSequencerIFGain for the cast to select the right gain.
            m_macMeas.ListSeqIFGain = (ListSequencerIFGain)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq IF Gain").Value;

            // Per-source trigger slopes and external trigger levels follow, then holdoff state,
            // type and time, then the result type. Holdoff type is cast directly to the enum
            // without the int step the others use.
            m_macMeas.RFBurstTrigSlope = (Slope)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq RF Burst Trig Slope").Value;
            m_macMeas.VideoTrigSlope = (Slope)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq Video Trig Slope").Value;
            m_macMeas.Ext1TrigSlope = (Slope)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq Ext1 Trig Slope").Value;
            m_macMeas.Ext2TrigSlope = (Slope)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq Ext2 Trig Slope").Value;
            m_macMeas.Ext1TrigLevel = (double)DataDictionary.SafeGet<IAmplitudeParameter>("List Seq Ext1 Trig Level").Value;
            m_macMeas.Ext2TrigLevel = (double)DataDictionary.SafeGet<IAmplitudeParameter>("List Seq Ext2 Trig Level").Value;
            m_macMeas.TrigHoldoffState = DataDictionary.SafeGet<IBooleanParameter>("List Seq Trig Holdoff State").Value;
            m_macMeas.TrigHoldoffType = (ListSequencerTrigHoldoffType)DataDictionary.SafeGet<IEnumParameter>("List Seq Trig Holdoff Type").Value;
            m_macMeas.TrigHoldoffTime = (double)DataDictionary.SafeGet<ITimeParameter>("List Seq Trig Holdoff Time").Value;
            m_macMeas.ResultType = (ListSequencerResultType)(int)DataDictionary.SafeGet<IEnumParameter>("List Seq Result Type").Value;

            // The preparing state for initiation is copied as a boolean.
            m_macMeas.InitPreparingState = DataDictionary.SafeGet<IBooleanParameter>("List Seq Init Preparing State").Value;

            // Both input-mode settings map onto the same ListSequencerParmMode enum.
            m_macMeas.MPAdapterInputMode = (ListSequencerParmMode)(int)DataDictionary.SafeGet<IEnumParameter>("Multiport Adapter Input Mode").Value;
            m_macMeas.SequencerInputMode = (ListSequencerParmMode)(int)DataDictionary.SafeGet<IEnumParameter>("Sequencer Input Mode").Value;

            // The additional RF loss is unboxed straight to double. If the active database stores
            // it as another boxed type, such as float or int, the unboxing cast throws
            // InvalidCastException.
            ActiveDatabase actDb = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
            ((MacLseqMeasBase)m_macMeas).RFIOLoss = ((double)actDb["AdditionalRfLoss"]);

            // Basic phase/frequency error and IQ data settings are copied. The IQ data input
            // impedance is taken from the shared Impedance parameter rather than a Basic-prefixed
            // one.
            m_macMeas.BasicPhaseFreqErrorDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic Phase Frequency Error Digital IF BW").Value;
            m_macMeas.BasicFreqErrorLimit = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic Freq Error Limit").Value;
            m_macMeas.BasicFreqErrorLimitState = DataDictionary.SafeGet<IBooleanParameter>("Basic Freq Error Limit State").Value;
            m_macMeas.BasicDiscretePAvTFilterType = (ListSequencerDiscretePAvTFilterType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic Discrete PAvT Filter Type").Value;
            m_macMeas.BasicDiscretePAvTMeasType = (ListSequencerBasicDiscretePAvTMeasType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic Discrete PAvT Measurement Type").Value;
            m_macMeas.BasicIQDataMeasType = (ListSequencerBasicIQDataMeasType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic IQ Data Measurement Type").Value;
            m_macMeas.BasicIQDataDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic IQ Data Digital IF BW").Value;
            m_macMeas.BasicIQDataRFInputImpedance = (double)DataDictionary.SafeGet<IImpedanceParameter>("Impedance").Value;

            // TxPower limits and their enable states are copied. The states decide whether each
            // limit is applied.
            m_macMeas.BasicTxPowerUpperLimit = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Basic TxPower Upper Limit").Value;
            m_macMeas.BasicTxPowerLowerLimit = (double)DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Basic TxPower Lower Limit").Value;
            m_macMeas.BasicTxPowerUpperLimitState = DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Upper Limit State").Value;
            m_macMeas.BasicTxPowerLowerLimitState = DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Lower Limit State").Value;

            // There are six TxPower variants (None, GsmEdge, WcdmaHspa, Cdma2000, OnexEvdo,
            // Tdscdma), each with a digital IF BW, filter selection, filter BW and alpha.
            // WcdmaHspa and Tdscdma take an RRC on/off state instead of a filter-type enum.
            m_macMeas.BasicTxPowerNoneDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower None Digital IF BW").Value;
            m_macMeas.BasicTxPowerGsmEdgeDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower GsmEdge Digital IF BW").Value;
            m_macMeas.BasicTxPowerWcdmaHspaDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower WcdmaHspa Digital IF BW").Value;
            m_macMeas.BasicTxPowerCdma2000DigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower Cdma2000 Digital IF BW").Value;
            m_macMeas.BasicTxPowerOnexEvdoDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower OnexEvdo Digital IF BW").Value;
            m_macMeas.BasicTxPowerTdscdmaDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower Tdscdma Digital IF BW").Value;
            m_macMeas.BasicTxPowerNoneFilterType = (ListSequencerBandwidthFilterType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic TxPower None Filter Type").Value;
            m_macMeas.BasicTxPowerGsmEdgeFilterType = (ListSequencerBandwidthFilterType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic TxPower GsmEdge Filter Type").Value;
            m_macMeas.BasicTxPowerWcdmaHspaRRCFilterState = DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower WcdmaHspa RRC Filter State").Value;
            m_macMeas.BasicTxPowerCdma2000FilterType = (ListSequencerBandwidthFilterType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic TxPower Cdma2000 Filter Type").Value;
            m_macMeas.BasicTxPowerOnexEvdoFilterType = (ListSequencerBandwidthFilterType)(int)DataDictionary.SafeGet<IEnumParameter>("Basic TxPower OnexEvdo Filter Type").Value;
            m_macMeas.BasicTxPowerTdscdmaRRCFilterState = DataDictionary.SafeGet<IBooleanParameter>("Basic TxPower Tdscdma RRC Filter State").Value;
            m_macMeas.BasicTxPowerNoneFilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower None Filter BW").Value;
            m_macMeas.BasicTxPowerGsmEdgeFilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower GsmEdge Filter BW").Value;
            m_macMeas.BasicTxPowerWcdmaHspaFilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower WcdmaHspa Filter BW").Value;
            m_macMeas.BasicTxPowerCdma2000FilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower Cdma2000 Filter BW").Value;
            m_macMeas.BasicTxPowerOnexEvdoFilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower OnexEvdo Filter BW").Value;
            m_macMeas.BasicTxPowerTdscdmaFilterBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic TxPower Tdscdma Filter BW").Value;
            m_macMeas.BasicTxPowerNoneFilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower None Filter Alpha").Value;
            m_macMeas.BasicTxPowerGsmEdgeFilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower GsmEdge Filter Alpha").Value;
            m_macMeas.BasicTxPowerWcdmaHspaFilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower WcdmaHspa Filter Alpha").Value;
            m_macMeas.BasicTxPowerCdma2000FilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower Cdma2000 Filter Alpha").Value;
            m_macMeas.BasicTxPowerOnexEvdoFilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower OnexEvdo Filter Alpha").Value;
            m_macMeas.BasicTxPowerTdscdmaFilterAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic TxPower Tdscdma Filter Alpha").Value;

            // The center-time and width arrays are fetched before the resize check so the copy
            // loop below can index them.
            ITimeParameterArray DataDicDPavTIntervalCenterTime = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Center Time");
            ITimeParameterArray DataDicDPavTIntervalWidth = DataDictionary.SafeGet<ITimeParameterArray>("Basic Discrete PAvT Interval Width");
            // OR-6588 TxPower&Discrete PAvT shared filter parameter
            var DataDicDPavTCommonFilterType = DataDictionary.SafeGet<IEnumParameter>("Filter Type"); 
            // Discrete PAvT takes its filter type, BW and alpha from the shared Filter Type,
            // Filter BW and Filter Alpha parameters, not from Discrete-PAvT-specific names.
            var DataDicDPavTCommonFilterBW = DataDictionary.SafeGet<IFrequencyParameter>("Filter BW"); 
            var DataDicDPavTCommonFilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
            m_macMeas.BasicDiscretePAvTCommonFilterType = (ListSequencerBandwidthFilterType)(int)DataDicDPavTCommonFilterType.Value; 
            m_macMeas.BasicDiscretePAvTCommonFilterAlpha = (double)DataDicDPavTCommonFilterAlpha.Value; 
            m_macMeas.BasicDiscretePAvTCommonFilterBW = (double)DataDicDPavTCommonFilterBW.Value; 

            // The arrays are reallocated only when one is still null or the step count in the
            // dictionary differs from the stored one. For example, with a stored count of 4 and a
            // new value of 6, two fresh length-6 arrays are made; with 4 again, the existing
            // arrays are kept and overwritten.
            if ((m_macMeas.BasicDiscretePAvTIntervalCenterTime == null) || (m_macMeas.BasicDiscretePAvTIntervalWidth == null) || (m_macMeas.BasicDiscretePAvTStepCount != DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value))
            {
                m_macMeas.BasicDiscretePAvTStepCount = (int)DataDictionary.SafeGet<IIntParameter>("Basic Discrete PAvT Step Count").Value;
                m_macMeas.BasicDiscretePAvTIntervalCenterTime = new double[m_macMeas.BasicDiscretePAvTStepCount];
                m_macMeas.BasicDiscretePAvTIntervalWidth = new double[m_macMeas.BasicDiscretePAvTStepCount];
            }

            // Copies one center time and one width per step. Both dictionary arrays must hold at
            // least BasicDiscretePAvTStepCount entries.
            for (int lpLoop = 0; lpLoop < (int)m_macMeas.BasicDiscretePAvTStepCount; lpLoop++)
            {
                m_macMeas.BasicDiscretePAvTIntervalCenterTime[lpLoop] = (double)DataDicDPavTIntervalCenterTime[lpLoop].Value;
                m_macMeas.BasicDiscretePAvTIntervalWidth[lpLoop] = (double)DataDicDPavTIntervalWidth[lpLoop].Value;
            }

            // EVM digital IF BW, modulation format, symbol rate and measurement interval come from
            // the dictionary.
            m_macMeas.BasicEvmDigitalIFBW = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic Evm Digital IFBW").Value;
            m_macMeas.BasicEvmFlexModulationFormat = (ListSequencerBasicEvmModulationFormat)(int)DataDictionary.SafeGet<IEnumParameter>("Basic Evm Modulation Format").Value;
            m_macMeas.BasicEvmSymbolRate = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic Evm Symbol Rate").Value;
            m_macMeas.BasicEvmMeasInterval = (int)DataDictionary.SafeGet<IIntParameter>("Basic Evm Meas Interval").Value;

            // FlexCap Spin#3 fixed value 
            m_macMeas.BasicEvmCompensateIQOffset = false;
            // IQ offset compensation and code word length are pinned here and are not read from
            // the dictionary.
            m_macMeas.BasicEvmCodeWordLength = 2;

            // The EVM limits for frequency error, symbol clock error and RMS EVM are copied as
            // plain doubles, along with the reference filter and its alpha.
            m_macMeas.BasicEvmLimitFreqError = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Freq Error").Value;
            m_macMeas.BasicEvmLimitSymbolClockError = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Symbol Error").Value;
            m_macMeas.BasicEvmLimitRmsEvm = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic Evm Limit Rms Evm").Value;
            m_macMeas.BasicEvmRefFilter = (ListSequencerBasicEvmRefFilter)(int)DataDictionary.SafeGet<IEnumParameter>("Basic Evm Ref Filter").Value;
            m_macMeas.BasicEvmAlpha = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic Evm Filter Alpha").Value;

            // OR-8568 Both true/false setting is valid now.
            if (!DataDictionary.SafeGet<IBooleanParameter>("Basic Evm Burst Search Mode").Value)
            {
                // The boolean burst search mode is mapped to a numeric sync mode: false gives 0
                // (continuous) and true gives 1 (burst).
                m_macMeas.BasicEvmSyncMode = 0; // continus
            }
            else
            {
                m_macMeas.BasicEvmSyncMode = 1; // burst
            }

            // The three PSD minimum-margin arrays are read as parallel parameter arrays.
            IDoubleParameterArray powerSpectrumMinMarginParmArray = DataDictionary.SafeGet<IDoubleParameterArray>("Basic PSD Min Margin");
            IDoubleParameterArray powerSpectrumMinMarginLevelParmArray = DataDictionary.SafeGet<IDoubleParameterArray>("Basic PSD Min Margin Level");
            IDoubleParameterArray powerSpectrumMinMarginFrequencyParmArray = DataDictionary.SafeGet<IDoubleParameterArray>("Basic PSD Min Margin Frequency");

            // Each helper call receives the current m_macMeas array along with the dictionary
            // array, and its return value replaces that array.
            m_macMeas.SemOffsetMinMargin = FlexCapCommonFunctions.SetParameterArrayToMac(powerSpectrumMinMarginParmArray, m_macMeas.SemOffsetMinMargin);
            m_macMeas.SemOffsetMinMarginLevel = FlexCapCommonFunctions.SetParameterArrayToMac(powerSpectrumMinMarginLevelParmArray, m_macMeas.SemOffsetMinMarginLevel);
            m_macMeas.SemOffsetMinMarginFrequency = FlexCapCommonFunctions.SetParameterArrayToMac(powerSpectrumMinMarginFrequencyParmArray, m_macMeas.SemOffsetMinMarginFrequency);
         
            // The SEM reference type is always OffsetPower here, whatever the user settings are.
            m_macMeas.SemMeasType = BriroDor.MAC.Sem.RefType.OffsetPower; // Step4 -  Fixed setting
            int basicPowerSpectrumOffsetSelection = (int)DataDictionary.SafeGet<IEnumParameter>("Basic PSD Offset Selection").Value;
            double basicPowerSpectrumOffsetResBw = (double)DataDictionary.SafeGet<IFrequencyParameter>("Basic PSD Offset Resolution BW").Value;
            m_macMeas.SemChanIntegBw = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic PSD Integration BW").Value;
            m_macMeas.SemChanSpan = (double)DataDictionary.SafeGet<IDoubleParameter>("Basic PSD Span").Value;
            // The channel sweep time is the reciprocal of the offset RBW. For example, 30 kHz
            // gives 1/30000 ≈ 33.3 µs. A zero RBW gives positive infinity, since double division
            // does not throw.
            m_macMeas.SemChanSweepTime = 1 / basicPowerSpectrumOffsetResBw;
            // The channel RBW and VBW are both set to the same offset RBW value.
            m_macMeas.SemChanResBw = basicPowerSpectrumOffsetResBw;
            m_macMeas.SemChanVideoBw = basicPowerSpectrumOffsetResBw;
            // The channel power, PSD and peak references are fixed at -200, with the power
            // reference state on.
            m_macMeas.SemChanPwrRef = -200;                                 // Step5 - Fixed setting
            m_macMeas.SemChanPsdRef = -200;
            m_macMeas.SemChanPeakRef = -200;
            m_macMeas.SemChanPwrRefState = true;
            m_macMeas.SemChanFilterType = BriroDor.MAC.Sem.FilterType.Gauss;
            // Gets the RBW-to-noise-bandwidth table from the platform database. If the key is
            // missing, the hashtable cast gives null and the Contains call below throws.
            Hashtable pDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            Hashtable GssFilTbl = (Hashtable)pDB["RbwGaussianNoiseBwFactor"];
            double gssFilVal = 1.06;
            // The lookup key is the boxed double RBW, so only an exact value match hits. For
            // example, 30000.0 matches a 30000.0 key but 30000.0001 does not, and the fallback of
            // 1.06 is kept.
            if (GssFilTbl.Contains(basicPowerSpectrumOffsetResBw))
            {
                gssFilVal = (double)GssFilTbl[basicPowerSpectrumOffsetResBw];
            }
            m_macMeas.SemChanNoiseBwRatio = gssFilVal;

            // The offset table is fetched once, edited entry by entry below, and not assigned back
            // to m_macMeas afterward.
            BriroDor.MAC.Sem.OffsetParameters[] nOffsetParametersTable = m_macMeas.SemOffsetParametersTable;
            IListParameter dBasicPowerSpectrumOffsetStateList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset State List");
            IListParameter dBasicPowerSpectrumOffsetStartFrequencyList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Start Frequency List");
            IListParameter dBasicPowerSpectrumOffsetStopFrequencyList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Stop Frequency List");
            IListParameter dBasicPowerSpectrumOffsetResolutionBWList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Resolution BW List");
            IListParameter dBasicPowerSpectrumOffsetMeasBwList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Meas BW List");
            IListParameter dBasicPowerSpectrumOffsetLimitAbsStartList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Start List");
            IListParameter dBasicPowerSpectrumOffsetLimitAbsStopList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Limit Abs Stop List");
            IListParameter dBasicPowerSpectrumOffsetLimitRelStartList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Start List");
            IListParameter dBasicPowerSpectrumOffsetLimitRelStopList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Limit Rel Stop List");
            IListParameter dBasicPowerSpectrumOffsetLimitFailMaskList = DataDictionary.SafeGet<IListParameter>("Basic PSD Offset Limit Fail Mask List");
            // Each list parameter is turned into an array. Every array is indexed 0 through 5
            // below, so each must hold at least six entries.
            bool[] nBasicPowerSpectrumOffsetStateList = (bool[])dBasicPowerSpectrumOffsetStateList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetStartFrequencyList = (double[])dBasicPowerSpectrumOffsetStartFrequencyList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetStopFrequencyList = (double[])dBasicPowerSpectrumOffsetStopFrequencyList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetResolutionBWList = (double[])dBasicPowerSpectrumOffsetResolutionBWList.Value.ToArray();
            int[] nBasicPowerSpectrumOffsetMeasBwList = (int[])dBasicPowerSpectrumOffsetMeasBwList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetLimitAbsStartList = (double[])dBasicPowerSpectrumOffsetLimitAbsStartList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetLimitAbsStopList = (double[])dBasicPowerSpectrumOffsetLimitAbsStopList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetLimitRelStartList = (double[])dBasicPowerSpectrumOffsetLimitRelStartList.Value.ToArray();
            double[] nBasicPowerSpectrumOffsetLimitRelStopList = (double[])dBasicPowerSpectrumOffsetLimitRelStopList.Value.ToArray();
            // OR-7751 Fail Mask
            var nBasicPowerSpectrumOffsetLimitFailMaskList = (BriroDor.MAC.Sem.FailMask[])dBasicPowerSpectrumOffsetLimitFailMaskList.Value.ToArray();

            // Fills exactly six offset entries. The offset table and all ten source arrays must
            // therefore have at least six elements, or indexing throws IndexOutOfRangeException.
            for (int lpLoop = 0; lpLoop < 6; lpLoop++)
            {
                // Every offset is set to the negative side with no negative frequency delta, no
                // relative attenuation, and a fixed sweep time with its state off.
                nOffsetParametersTable[lpLoop].OffsetSide = BriroDor.MAC.Sem.OffsetSide.Neg;      // Step6 - Fixed value
                nOffsetParametersTable[lpLoop].State = nBasicPowerSpectrumOffsetStateList[lpLoop];
                nOffsetParametersTable[lpLoop].StartFreq = nBasicPowerSpectrumOffsetStartFrequencyList[lpLoop];
                nOffsetParametersTable[lpLoop].StopFreq = nBasicPowerSpectrumOffsetStopFrequencyList[lpLoop];
                nOffsetParametersTable[lpLoop].NegFreqDelta = 0;                                    // Step7 -  Fixed value
                nOffsetParametersTable[lpLoop].RelAtten = 0;
                nOffsetParametersTable[lpLoop].SweepTime = 0.001;
                nOffsetParametersTable[lpLoop].SweepTimeState = false;
                // Start, stop and RBW come per offset from the lists; the filter type is fixed to
                // Gaussian.
                nOffsetParametersTable[lpLoop].ResBw = nBasicPowerSpectrumOffsetResolutionBWList[lpLoop];
                nOffsetParametersTable[lpLoop].RbwFilterType = BriroDor.MAC.Sem.FilterType.Gauss;   // step8 - Fixed value
                // The noise-bandwidth ratio for every offset is looked up with the channel RBW,
                // not with the entry's own RBW, and falls back to 1.06 on a miss.
                if (GssFilTbl.Contains(basicPowerSpectrumOffsetResBw))
                {
                    nOffsetParametersTable[lpLoop].NoiseBwRatio = (double)GssFilTbl[basicPowerSpectrumOffsetResBw];
                }
                else
                {
                    nOffsetParametersTable[lpLoop].NoiseBwRatio = 1.06;
                }     
                // Each offset's VBW is set equal to that offset's own RBW.
                nOffsetParametersTable[lpLoop].VideoBw = nBasicPowerSpectrumOffsetResolutionBWList[lpLoop];
                // Measurement bandwidth and the absolute and relative start/stop limits are copied
                // per offset.
                nOffsetParametersTable[lpLoop].MeasBw = nBasicPowerSpectrumOffsetMeasBwList[lpLoop];
                nOffsetParametersTable[lpLoop].LimitAbsStart = nBasicPowerSpectrumOffsetLimitAbsStartList[lpLoop];
                nOffsetParametersTable[lpLoop].LimitAbsStop = nBasicPowerSpectrumOffsetLimitAbsStopList[lpLoop];
                nOffsetParametersTable[lpLoop].LimitRelStart = nBasicPowerSpectrumOffsetLimitRelStartList[lpLoop];
                nOffsetParametersTable[lpLoop].LimitRelStop = nBasicPowerSpectrumOffsetLimitRelStopList[lpLoop];

                // OR-7751 Fail Mask
                nOffsetParametersTable[lpLoop].FailMask = nBasicPowerSpectrumOffsetLimitFailMaskList[lpLoop];
            }

            //## Re-Calculate
            for (int lpLoop = 0; lpLoop < 6; lpLoop++)
            {
                // This pass must run after the fill loop because span is derived from the
                // StartFreq and StopFreq just written. For example, a start of 1e6 and a stop of
                // 2.5e6 give a span of 1.5e6.
                nOffsetParametersTable[lpLoop].Span = nOffsetParametersTable[lpLoop].StopFreq - nOffsetParametersTable[lpLoop].StartFreq;
                // Every offset's calculated trace length is fixed at 3001 points.
                nOffsetParametersTable[lpLoop].CalcTraceLength = 3001;      // Step9 - Fixed value
            }
            // Copies the GSM flag for ignoring errors in the average.
            m_macMeas.GsmIgnorErrorInAverage = DataDictionary.SafeGet<IBooleanParameter>("Gsm Ingore Error in Average").Value;

            // ARGo
            m_macMeas.SeqAnalyzerOpMode = (ListSequencerOperationMode)m_SeqAnalyzerOpMode.Value;
            // The operation mode, slow IQ storing path and simulation state are read from this
            // measurement's own parameter fields instead of DataDictionary. The simulation file
            // type and path still come from the dictionary.
            m_macMeas.SlowIQStoringPath = m_SlowIQStoringPath.Value;
            m_macMeas.SimulationState = (ListSequencerSimulationState)m_SimulationState.Value;
            m_macMeas.SimulationFileType = (ListSequencerSimulationFileType)DataDictionary.SafeGet<IEnumParameter>("Simulation File Type").Value;
            m_macMeas.SimulationFilePath = DataDictionary.SafeGet<IStringParameter>("Simulation File Path").Value;

            // LSEQ Exp Settings
            m_macMeas.ReAdjustIFBWState = DataDictionary.SafeGet<IBooleanParameter>("Re-Adjust IFBW State").Value;
            // Selects the FFT method separately for ACP, SEM and OBW spectrum measurements, then
            // sets the spectrum time-stamp state and the acceleration level.
            m_macMeas.SepctrumMeasFftMethodAcp = (ListSequencerSpectrumFftMethod)(int)DataDictionary.SafeGet<IEnumParameter>("Sepctrum Meas Fft method for ACP").Value;
            m_macMeas.SepctrumMeasFftMethodSem = (ListSequencerSpectrumFftMethod)(int)DataDictionary.SafeGet<IEnumParameter>("Sepctrum Meas Fft method for SEM").Value;
            m_macMeas.SepctrumMeasFftMethodObw = (ListSequencerSpectrumFftMethod)(int)DataDictionary.SafeGet<IEnumParameter>("Sepctrum Meas Fft method for OBW").Value;
            m_macMeas.SpectrumTimeStampState = DataDictionary.SafeGet<IBooleanParameter>("Spectrum Time Stamp State").Value; 
            m_macMeas.AccelerateLevel = (int)DataDictionary.SafeGet<IIntParameter>("Accelerate Level").Value;
            // OR-8350 Start the validation process in MacLayer, not in Application level.
            m_macMeas.OverlapAcqState = DataDictionary.SafeGet<IBooleanParameter>("Overlap Acquistion State").Value;

            // OR-4205 Re-capture pnoise data each step for IQ Analyzer (WLAN;Continuous Mode) 
            m_macMeas.OverlappedSpectrumState = DataDictionary.SafeGet<IBooleanParameter>("Overlapped Spectrum State").Value;
            // Copies the diagnostic flag for logging the named parameters.
            m_macMeas.DiagLogBebopParameters = DataDictionary.SafeGet<IBooleanParameter>("DiagLogBebopParameters").Value;
            
            // set parameters for measurement-mode
            SyncUpSharingTable(new FlexCapLeasedModeBase[] { m_Cdma2KMode, m_EvdoMode, m_WcdmaMode, m_GsmMode, m_LteFddMode, m_LteTddMode, m_TdscdmaMode, m_wlanMode, m_BluetoothMode },
                                  new bool[] { m_HasCdma2kMeas, m_HasEvdoMeas, m_HasWcdmaMeas, m_HasGsmMeas, m_HasLteMeas, m_HasLteTddMeas, m_HasTdscdmaMeas, m_hasWlanMeas, m_HasBluetoothMeas});
            // These calls come after SyncUpSharingTable, which received the nine mode objects and
            // nine flags as parallel arrays in matching order. Only modes whose flag is true push
            // their settings, and they do so after all the common parameters above are already on
            // m_macMeas.
            if (m_HasCdma2kMeas) m_Cdma2KMode.SetupToMac();
            if (m_HasEvdoMeas) m_EvdoMode.SetupToMac();
            if (m_HasWcdmaMeas) m_WcdmaMode.SetupToMac();
            if (m_HasGsmMeas) m_GsmMode.SetupToMac();
            if (m_HasLteMeas) m_LteFddMode.SetupToMac();
            if (m_HasLteTddMeas) m_LteTddMode.SetupToMac();
            if (m_HasTdscdmaMeas) m_TdscdmaMode.SetupToMac();
            if (m_hasWlanMeas) m_wlanMode.SetupToMac();
            if (m_HasBluetoothMeas) m_BluetoothMode.SetupToMac();
            // Closes the timestamp pair opened at the start of the method. Because nothing here
            // catches exceptions, this line is skipped if any step above throws.
            Trace.WriteLineIf(DiagHelper.TimeStampEnabled, DiagHelper.DateTimeNowString() + ": [Application] SetParametersToMac() Complete", @"LSEQ Time Stamp");

        }
        
        # endregion
    }
    #endregion
}
