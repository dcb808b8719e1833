/*
 * Declares the stored state of the results-generator partial class: handles to measurement
 * settings and limit parameters, list parameters for result traces, scalar result parameters in
 * average, peak-hold, per-slot and display sets, and plain doubles, ints, arrays and flags used as
 * working values. Most groups repeat one shape for the pilot, MAC, data and preamble channels,
 * plus two combined sets named all1/all2 or Overall1/Overall2, so a member added to one channel's
 * set usually has matching members in the others. No field here has an initializer, so each starts
 * at its type's default value, such as 0 or 0.0 for numbers, false for flags and null for
 * interface references and arrays. Every field is private, whether marked or not, so only members
 * of this class, in any of its partial declarations, can read or set them.
 */
using System;
using System.Linq;
using Keysight.SA.Data;


namespace BriroDor.Measurements.RhoCdma1xev
{
    public partial class RhoCdma1xevResultsGenerator
    {
        /// <summary>
        /// Declared without an access modifier, which in a C# class makes it private, the same as
        /// the fields marked private below; the type is written fully qualified, so it needs no
        /// using directive.
        /// </summary>
        BriroDor.MAC.RhoCdma1xevMac m_MacMeas;
        /// <summary>
        /// Held through the IDataDictionary interface rather than a concrete type, so any
        /// implementation of that interface can be stored here; like every reference field in this
        /// class it is null until assigned.
        /// </summary>
        BriroDor.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Stores an ArrayManagerObserver reference; it stays null until set, so any member access
        /// through it before assignment throws NullReferenceException.
        /// </summary>
        BriroDor.MAC.ArrayManagerObserver            m_arrManObserver;
        /// <summary>
        /// Starts at 0.0, so any value multiplied by it gives 0.0 until a real coefficient is
        /// stored; for example 2.5 times the default gives 0.0, not a milliwatt figure.
        /// </summary>
        private double m_CoefficientVoltSqrToMilliW;    // Coefficient to convert from volt square to milliwatt
        
        #region Temporary Members for Average
        /// <summary>
        /// Each channel type (pilot, MAC, data, preamble) and each of two overall combinations
        /// keeps its rho numerator and denominator as a separate pair of doubles rather than as one
        /// ratio. Both start at 0.0, and in C# floating-point division 0.0 / 0.0 gives NaN instead
        /// of throwing, so a ratio formed before anything is stored reads as NaN; with 3.0 and 4.0
        /// stored, the ratio would be 0.75.
        /// </summary>
        private double m_avgRhoNumerator_Pilot;
        private double m_avgRhoDenominator_Pilot;

        private double m_avgRhoNumerator_MAC;
        private double m_avgRhoDenominator_MAC;

        private double m_avgRhoNumerator_Data;
        private double m_avgRhoDenominator_Data;

        private double m_avgRhoNumerator_Preamble;
        private double m_avgRhoDenominator_Preamble;

        /// <summary>
        /// The Overall1 and Overall2 pairs are independent of each other and of the per-channel
        /// pairs above; nothing in these declarations ties their values together, so updating one
        /// pair leaves the other untouched.
        /// </summary>
        private double m_avgRhoNumerator_Overall1;
        private double m_avgRhoDenominator_Overall1;

        private double m_avgRhoNumerator_Overall2;
        private double m_avgRhoDenominator_Overall2;

        /// <summary>
        /// An int count, distinct from the double accumulators, that starts at 0; integer division
        /// by it at 0 would throw DivideByZeroException, while dividing a double by it converts it
        /// to 0.0 and yields infinity or NaN.
        /// </summary>
        private int m_avgNumForPreamble;

        //Average Time Offset
        private double m_avgTimeOffset_pilot;

        // Peak Hold Time Offset
        private double m_peakHoldTimeOffset_pilot;


        //New members for IQ offset maskel test
        private double m_slotCDPRefPower_Pilot;
        /// <summary>
        /// Slot CDP reference powers come as four doubles, one each for pilot (declared just
        /// above), MAC, data and preamble; there is no overall reference power to match the single
        /// overall total power further down.
        /// </summary>
        private double m_slotCDPRefPower_MAC;
        private double m_slotCDPRefPower_Data;
        private double m_slotCDPRefPower_Preamble;

        /// <summary>
        /// Slot total powers mirror the four reference powers channel for channel, giving each of
        /// pilot, MAC, data and preamble a reference and total power pair.
        /// </summary>
        private double m_slotTotalPower_Pilot;
        private double m_slotTotalPower_MAC;
        private double m_slotTotalPower_Data;
        private double m_slotTotalPower_Preamble;

        /// <summary>
        /// Only one overall total power is kept, with no overall counterpart among the reference
        /// powers; like the per-channel powers it starts at 0.0.
        /// </summary>
        private double m_slotTotalPower_Overall;
        #endregion Temporary Members for Average
        /// <summary>
        /// The members from here down to the limits are typed parameter handles, each an interface
        /// such as IBooleanParameter or IIntParameter, so every one is a reference that stays null
        /// until assigned.
        /// </summary>
        private IBooleanParameter m_averageState;
        private IIntParameter m_averageCounter;
        private IIntParameter m_averageNumber;
        /// <summary>
        /// The averaging mode uses IExpRepeatParameter, a type distinct from the boolean state and
        /// the int counter and number declared beside it.
        /// </summary>
        private IExpRepeatParameter m_averageMode;
        /// <summary>
        /// Channel display type, slot type, sub-type, measurement type, trigger source and code
        /// order are all held as IEnumParameter, while the measurement offset among them is an
        /// IIntParameter.
        /// </summary>
        private IEnumParameter m_DisplayChType;
        private IEnumParameter m_MeasSlotType;
        private IIntParameter m_MeasOffset;

        private IEnumParameter m_SubType;

        private IEnumParameter m_MeasType;
        /// <summary>
        /// IQ combined bar, the multi-channel estimator and overall rho state are IOnOffParameter
        /// switches, a different interface from the IBooleanParameter used for the average state.
        /// </summary>
        private IOnOffParameter m_IQCombinedBar;
        private IOnOffParameter m_multiChannelEstimator; //multi-channel estimator
        private IOnOffParameter m_RhoOverallState;
        private IEnumParameter m_TriggerSource;
        private IEnumParameter m_CodeOrder;
        /// <summary>
        /// The limits are IDoubleParameter handles except the pilot offset and timing limits, which
        /// use ITimeParameter, so those two carry a time type rather than a bare double.
        /// </summary>
        private IDoubleParameter m_rhoPilotLimit;
        private IDoubleParameter m_rhoMACLimit;
        private IDoubleParameter m_rhoDataLimit;
        private IDoubleParameter m_freqErrorLimit;
        private ITimeParameter m_pilotOffsetLimit;
        private IDoubleParameter m_maxMACInactivePwrLimit;
        private IDoubleParameter m_maxDataActivePwrLimit;
        private IDoubleParameter m_minDataActivePwrLimit;
        private IDoubleParameter m_rhoOverallLimit;
        private IDoubleParameter m_rhoPreambleLimit;
        private IDoubleParameter m_rmsEVMLimit;
        private IDoubleParameter m_peakEVMLimit;
        private ITimeParameter m_timingLimit;
        private IDoubleParameter m_phaseLimit ;
        /// <summary>
        /// The only boolean among the limit-related parameters; it is held as an IBooleanParameter
        /// like the average state.
        /// </summary>
        private IBooleanParameter m_calcClimitsFailResult;

        #region Raw result trace Members for Average
        //  Traces  "By Average"
        SAListParameter<double> m_vresScalarResults;
        /// <summary>
        /// Burst traces come as four lists, EVM, magnitude error, phase error and decision points,
        /// following the scalar-results list declared just above; all are
        /// SAListParameter&lt;double&gt;, so every trace in this region is a list of doubles.
        /// </summary>
        SAListParameter<double> m_vresEvmTraceBurst;
        SAListParameter<double> m_vresMagErrTraceBurst;
        SAListParameter<double> m_vresPhaseErrTraceBurst;
        SAListParameter<double> m_vresDecPntsTraceBurst;
        /// <summary>
        /// The all1 and all2 sets each hold the same four traces (EVM, magnitude error, phase
        /// error, measured IQ); they are separate lists, so filling one set leaves the other as it
        /// was.
        /// </summary>
        SAListParameter<double> m_vresEvm_all1;
        SAListParameter<double> m_vresMagErr_all1;
        SAListParameter<double> m_vresPhaseErr_all1;
        SAListParameter<double> m_vresMeasIQ_all1;
        SAListParameter<double> m_vresEvm_all2;
        SAListParameter<double> m_vresMagErr_all2;
        SAListParameter<double> m_vresPhaseErr_all2;
        SAListParameter<double> m_vresMeasIQ_all2;
        /// <summary>
        /// The descrambled IQ trace and the pass/fail trace below are single lists not split by
        /// channel; a separate pass/fail display list appears at the end of this region.
        /// </summary>
        SAListParameter<double> m_vresDescrambledIqTrace;
        SAListParameter<double> m_vresPassFailTrace;
        //// For Pilot 
        SAListParameter<double> m_vresEvm_pilot;
        /// <summary>
        /// Each of the pilot, MAC, data and preamble groups declares six lists with the same
        /// suffixes: EVM, magnitude error, phase error, measured IQ, slot CDP and active channels;
        /// the pilot EVM list heads this group on the line above.
        /// </summary>
        SAListParameter<double> m_vresMagErr_pilot;
        SAListParameter<double> m_vresPhaseErr_pilot;
        SAListParameter<double> m_vresMeasIQ_pilot;
        /// <summary>
        /// Slot CDP and active-channel lists exist for the four channel groups only; the all1 and
        /// all2 sets carry no such lists.
        /// </summary>
        SAListParameter<double> m_vresSlotCDP_pilot;
        SAListParameter<double> m_vresActCh_pilot;
        //// For MAC
        SAListParameter<double> m_vresEvm_MAC;
        SAListParameter<double> m_vresMagErr_MAC;
        SAListParameter<double> m_vresPhaseErr_MAC;
        SAListParameter<double> m_vresMeasIQ_MAC;
        SAListParameter<double> m_vresSlotCDP_MAC;
        SAListParameter<double> m_vresActCh_MAC;
        //// For Data 
        SAListParameter<double> m_vresEvm_data;
        SAListParameter<double> m_vresMagErr_data;
        SAListParameter<double> m_vresPhaseErr_data;
        SAListParameter<double> m_vresMeasIQ_data;
        SAListParameter<double> m_vresSlotCDP_data;
        SAListParameter<double> m_vresActCh_data;
        //// For Preamble
        SAListParameter<double> m_vresEvm_preamble;
        SAListParameter<double> m_vresMagErr_preamble;
        SAListParameter<double> m_vresPhaseErr_preamble;
        SAListParameter<double> m_vresMeasIQ_preamble;
        SAListParameter<double> m_vresSlotCDP_preamble;
        SAListParameter<double> m_vresActCh_preamble;

        /// <summary>
        /// Average and peak scalar summaries are single lists, while the average, peak and slot
        /// scalar lists that follow each come as six, one per pilot, MAC, data, preamble, all1 and
        /// all2.
        /// </summary>
        SAListParameter<double> m_vresAvgScalarSummary;
        SAListParameter<double> m_vresPkScalarSummary;

        SAListParameter<double> m_vresAvgScalar_pilot;
        SAListParameter<double> m_vresAvgScalar_MAC;
        SAListParameter<double> m_vresAvgScalar_data;
        SAListParameter<double> m_vresAvgScalar_preamble;
        SAListParameter<double> m_vresAvgScalar_all1;
        SAListParameter<double> m_vresAvgScalar_all2;

        SAListParameter<double> m_vresPkScalar_pilot;
        SAListParameter<double> m_vresPkScalar_MAC;
        SAListParameter<double> m_vresPkScalar_data;
        SAListParameter<double> m_vresPkScalar_preamble;
        SAListParameter<double> m_vresPkScalar_all1;
        SAListParameter<double> m_vresPkScalar_all2;

        /// <summary>
        /// Slot scalar lists repeat the six-way split of the average and peak lists, giving
        /// eighteen per-channel scalar lists across the three sets.
        /// </summary>
        SAListParameter<double> m_vresSlotScalar_pilot;
        SAListParameter<double> m_vresSlotScalar_MAC;
        SAListParameter<double> m_vresSlotScalar_data;
        SAListParameter<double> m_vresSlotScalar_preamble;
        SAListParameter<double> m_vresSlotScalar_all1;
        SAListParameter<double> m_vresSlotScalar_all2;

        /// <summary>
        /// The three _disp lists carry EVM, magnitude error and phase error with no channel suffix,
        /// unlike the per-channel lists above.
        /// </summary>
        SAListParameter<double> m_vresEvm_disp;
        SAListParameter<double> m_vresMagErr_disp;
        SAListParameter<double> m_vresPhaseErr_disp;

        SAListParameter<double> m_vresIqDispTrace;
        SAListParameter<double> m_vresIqCompensatedVector;  // for Vector display
        SAListParameter<double> m_IPolarVector;  // for Vector display
        SAListParameter<double> m_QPolarVector;  // for Vector display
        SAListParameter<double> m_IFullPolarVector;  // for Vector display
        SAListParameter<double> m_QFullPolarVector;  // for Vector display
        SAListParameter<double> m_vresIqWaveformTrace;  // for waveform display

        /// <summary>
        /// The chip power trace and the slot CDP, slot CDP active, bar width, code rate and
        /// active-channel display lists are separate SAListParameter&lt;double&gt; handles with no
        /// channel suffix.
        /// </summary>
        SAListParameter<double> m_vresChipPowerTrace;
        SAListParameter<double> m_vresSlotCDP_disp;
        SAListParameter<double> m_vresSlotCdpActive_disp;

        SAListParameter<double> m_vresSlotCdpBarWidth_disp;
        SAListParameter<double> m_vresSlotCdpCodeRate_disp;

        SAListParameter<double> m_vresActCh_disp;

        /// <summary>
        /// Descrambled measured IQ lists follow the six-way split used elsewhere: pilot, MAC, data,
        /// preamble, all1 and all2.
        /// </summary>
        SAListParameter<double> m_vresMeasDscrmblIQ_pilot;
        SAListParameter<double> m_vresMeasDscrmblIQ_MAC;
        SAListParameter<double> m_vresMeasDscrmblIQ_data;
        SAListParameter<double> m_vresMeasDscrmblIQ_preamble;
        SAListParameter<double> m_vresMeasDscrmblIQ_all1;
        SAListParameter<double> m_vresMeasDscrmblIQ_all2;

        /// <summary>
        /// Slot CDP active lists cover the four channels only, with no all1 or all2 entries; the
        /// pass/fail display list after them closes the trace region.
        /// </summary>
        SAListParameter<double> m_vresSlotCdpActive_pilot;
        SAListParameter<double> m_vresSlotCdpActive_MAC;
        SAListParameter<double> m_vresSlotCdpActive_data;
        SAListParameter<double> m_vresSlotCdpActive_preamble;
        SAListParameter<double> m_vresPassFailTrace_disp;
        #endregion Raw result trace Members for Average





        #region Scalar result Members for Average
        /// <summary>
        /// The scalar results pick an interface per unit: IRelativeAmplitudeParameter for IQ
        /// offset, IFrequencyParameter for frequency error, IIntParameter for active-channel counts
        /// and slot numbers, and IDoubleParameter for the rest. This unsuffixed set also has active
        /// channels and time offset, which the All1 and All2 sets below lack.
        /// </summary>
        IDoubleParameter m_sresEvmRms;
        IDoubleParameter m_sresEvmPeak;

        IDoubleParameter m_sresMagError;
        IDoubleParameter m_sresPhaseError;
        IRelativeAmplitudeParameter m_sresIqOffset;
        IFrequencyParameter m_sresFrequencyError;
        IDoubleParameter m_sresRho;
        IIntParameter m_sresActiveChannels;
        IDoubleParameter m_sresTimeOffset;

        /// <summary>
        /// The All1 and All2 sets each have seven members, EVM RMS and peak, magnitude and phase
        /// error, IQ offset, frequency error and rho, matching each other one for one.
        /// </summary>
        IDoubleParameter m_sresEvmRmsAll1;
        IDoubleParameter m_sresEvmPeakAll1;

        IDoubleParameter m_sresMagErrorAll1;
        IDoubleParameter m_sresPhaseErrorAll1;
        IRelativeAmplitudeParameter m_sresIqOffsetAll1;
        IFrequencyParameter m_sresFrequencyErrorAll1;
        IDoubleParameter m_sresRhoAll1;

        IDoubleParameter m_sresEvmRmsAll2;
        IDoubleParameter m_sresEvmPeakAll2;

        IDoubleParameter m_sresMagErrorAll2;
        IDoubleParameter m_sresPhaseErrorAll2;
        IRelativeAmplitudeParameter m_sresIqOffsetAll2;
        IFrequencyParameter m_sresFrequencyErrorAll2;
        IDoubleParameter m_sresRhoAll2;




        /// <summary>
        /// Active-channel counts exist separately for pilot, MAC and data, with no preamble count
        /// in this group; the first slot number is also an int, and the mean power a double.
        /// </summary>
        IIntParameter m_sresActiveChannelsPilot;
        IIntParameter m_sresActiveChannelsMac;
        IIntParameter m_sresActiveChannelsData;
        IIntParameter m_sresFirstSlotNum;
        IDoubleParameter m_sresMeanPower;

        //// For Pilot 
        IDoubleParameter m_sresAvgEvmRms_pilot;
        /// <summary>
        /// Each per-channel average set has fourteen members: the seven modulation results (EVM RMS
        /// and peak, magnitude and phase error, IQ offset, frequency error, rho) plus time offset,
        /// peak CDE with three int coordinates, and maximum channel timing and phase offsets. The
        /// pilot, MAC, data and preamble sets repeat this exact layout.
        /// </summary>
        IDoubleParameter m_sresAvgEvmPeak_pilot;
        IDoubleParameter m_sresAvgMagError_pilot;
        IDoubleParameter m_sresAvgPhaseError_pilot;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_pilot;
        IFrequencyParameter m_sresAvgFrequencyError_pilot;
        IDoubleParameter m_sresAvgRho_pilot;

        IDoubleParameter m_sresAvgTimeOffset_pilot;
        /// <summary>
        /// The peak CDE double comes with three separate int handles named code index, level and
        /// axis; the four are distinct parameters rather than one combined structure.
        /// </summary>
        IDoubleParameter m_sresAvgPkCDE_pilot;
        IIntParameter m_sresAvgPkCDECodeIndex_pilot;
        IIntParameter m_sresAvgPkCDECodeLevel_pilot;
        IIntParameter m_sresAvgPkCDECodeAxis_pilot;
        IDoubleParameter m_sresAvgMaxChTimingOffset_pilot;
        IDoubleParameter m_sresAvgMaxChPhaseOffset_pilot;

        //// For MAC
        IDoubleParameter m_sresAvgEvmRms_MAC;
        IDoubleParameter m_sresAvgEvmPeak_MAC;
        IDoubleParameter m_sresAvgMagError_MAC;
        IDoubleParameter m_sresAvgPhaseError_MAC;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_MAC;
        IFrequencyParameter m_sresAvgFrequencyError_MAC;
        IDoubleParameter m_sresAvgRho_MAC;

        IDoubleParameter m_sresAvgTimeOffset_MAC;
        IDoubleParameter m_sresAvgPkCDE_MAC;
        IIntParameter m_sresAvgPkCDECodeIndex_MAC;
        IIntParameter m_sresAvgPkCDECodeLevel_MAC;
        IIntParameter m_sresAvgPkCDECodeAxis_MAC;
        IDoubleParameter m_sresAvgMaxChTimingOffset_MAC;
        IDoubleParameter m_sresAvgMaxChPhaseOffset_MAC;

        //// For Data
        IDoubleParameter m_sresAvgEvmRms_data;
        IDoubleParameter m_sresAvgEvmPeak_data;
        IDoubleParameter m_sresAvgMagError_data;
        IDoubleParameter m_sresAvgPhaseError_data;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_data;
        IFrequencyParameter m_sresAvgFrequencyError_data;
        IDoubleParameter m_sresAvgRho_data;

        IDoubleParameter m_sresAvgTimeOffset_data;
        IDoubleParameter m_sresAvgPkCDE_data;
        IIntParameter m_sresAvgPkCDECodeIndex_data;
        IIntParameter m_sresAvgPkCDECodeLevel_data;
        IIntParameter m_sresAvgPkCDECodeAxis_data;
        IDoubleParameter m_sresAvgMaxChTimingOffset_data;
        IDoubleParameter m_sresAvgMaxChPhaseOffset_data;


        //// For Preamble
        IDoubleParameter m_sresAvgEvmRms_preamble;
        IDoubleParameter m_sresAvgEvmPeak_preamble;
        IDoubleParameter m_sresAvgMagError_preamble;
        IDoubleParameter m_sresAvgPhaseError_preamble;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_preamble;
        IFrequencyParameter m_sresAvgFrequencyError_preamble;
        IDoubleParameter m_sresAvgRho_preamble;

        IDoubleParameter m_sresAvgTimeOffset_preamble;
        IDoubleParameter m_sresAvgPkCDE_preamble;
        IIntParameter m_sresAvgPkCDECodeIndex_preamble;
        IIntParameter m_sresAvgPkCDECodeLevel_preamble;
        IIntParameter m_sresAvgPkCDECodeAxis_preamble;
        IDoubleParameter m_sresAvgMaxChTimingOffset_preamble;
        IDoubleParameter m_sresAvgMaxChPhaseOffset_preamble;

        //// For ALL1
        IDoubleParameter m_sresAvgEvmRms_all1;
        /// <summary>
        /// The all1 and all2 average sets have eight members: the seven modulation results plus
        /// time offset, without peak CDE or maximum channel offsets.
        /// </summary>
        IDoubleParameter m_sresAvgEvmPeak_all1;
        IDoubleParameter m_sresAvgMagError_all1;
        IDoubleParameter m_sresAvgPhaseError_all1;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_all1;
        IFrequencyParameter m_sresAvgFrequencyError_all1;
        IDoubleParameter m_sresAvgRho_all1;
        IDoubleParameter m_sresAvgTimeOffset_all1;

        //// For ALL2
        IDoubleParameter m_sresAvgEvmRms_all2;
        IDoubleParameter m_sresAvgEvmPeak_all2;
        IDoubleParameter m_sresAvgMagError_all2;
        IDoubleParameter m_sresAvgPhaseError_all2;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_all2;
        IFrequencyParameter m_sresAvgFrequencyError_all2;
        IDoubleParameter m_sresAvgRho_all2;
        IDoubleParameter m_sresAvgTimeOffset_all2;

        //PN Power Measurement
        IDoubleParameter m_sresAvgMaxMacInactivePower;
        /// <summary>
        /// Each of the three PN power extremes, maximum MAC inactive, maximum data active and
        /// minimum data active, stores one double power and three int coordinates named level,
        /// index and axis.
        /// </summary>
        IIntParameter m_sresAvgMaxMacInactiveLevel;
        IIntParameter m_sresAvgMaxMacInactiveIndex;
        IIntParameter m_sresAvgMaxMacInactiveAxis;

        IDoubleParameter m_sresAvgMaxDataActivePower;
        IIntParameter m_sresAvgMaxDataActiveLevel;
        IIntParameter m_sresAvgMaxDataActiveIndex;
        IIntParameter m_sresAvgMaxDataActiveAxis;

        IDoubleParameter m_sresAvgMinDataActivePower;
        IIntParameter m_sresAvgMinDataActiveLevel;
        IIntParameter m_sresAvgMinDataActiveIndex;
        IIntParameter m_sresAvgMinDataActiveAxis;



        //// For Pilot 
        IDoubleParameter m_sresPkHoldEvmRms_pilot;
        /// <summary>
        /// The peak-hold sets from here down mirror the average sets member for member: fourteen
        /// per channel, eight each for all1 and all2, and the same three PN power extremes with
        /// their int coordinates.
        /// </summary>
        IDoubleParameter m_sresPkHoldEvmPeak_pilot;
        IDoubleParameter m_sresPkHoldMagError_pilot;
        IDoubleParameter m_sresPkHoldPhaseError_pilot;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_pilot;
        IFrequencyParameter m_sresPkHoldFrequencyError_pilot;
        IDoubleParameter m_sresPkHoldRho_pilot;

        IDoubleParameter m_sresPkHoldTimeOffset_pilot;
        IDoubleParameter m_sresPkHoldPkCDE_pilot;
        IIntParameter m_sresPkHoldPkCDECodeIndex_pilot;
        IIntParameter m_sresPkHoldPkCDECodeLevel_pilot;
        IIntParameter m_sresPkHoldPkCDECodeAxis_pilot;
        IDoubleParameter m_sresPkHoldMaxChTimingOffset_pilot;
        IDoubleParameter m_sresPkHoldMaxChPhaseOffset_pilot;

        //// For MAC
        IDoubleParameter m_sresPkHoldEvmRms_MAC;
        IDoubleParameter m_sresPkHoldEvmPeak_MAC;
        IDoubleParameter m_sresPkHoldMagError_MAC;
        IDoubleParameter m_sresPkHoldPhaseError_MAC;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_MAC;
        IFrequencyParameter m_sresPkHoldFrequencyError_MAC;
        IDoubleParameter m_sresPkHoldRho_MAC;

        IDoubleParameter m_sresPkHoldTimeOffset_MAC;
        IDoubleParameter m_sresPkHoldPkCDE_MAC;
        IIntParameter m_sresPkHoldPkCDECodeIndex_MAC;
        IIntParameter m_sresPkHoldPkCDECodeLevel_MAC;
        IIntParameter m_sresPkHoldPkCDECodeAxis_MAC;
        IDoubleParameter m_sresPkHoldMaxChTimingOffset_MAC;
        IDoubleParameter m_sresPkHoldMaxChPhaseOffset_MAC;


        //// For Data
        IDoubleParameter m_sresPkHoldEvmRms_data;
        IDoubleParameter m_sresPkHoldEvmPeak_data;
        IDoubleParameter m_sresPkHoldMagError_data;
        IDoubleParameter m_sresPkHoldPhaseError_data;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_data;
        IFrequencyParameter m_sresPkHoldFrequencyError_data;
        IDoubleParameter m_sresPkHoldRho_data;

        IDoubleParameter m_sresPkHoldTimeOffset_data;
        IDoubleParameter m_sresPkHoldPkCDE_data;
        IIntParameter m_sresPkHoldPkCDECodeIndex_data;
        IIntParameter m_sresPkHoldPkCDECodeLevel_data;
        IIntParameter m_sresPkHoldPkCDECodeAxis_data;
        IDoubleParameter m_sresPkHoldMaxChTimingOffset_data;
        IDoubleParameter m_sresPkHoldMaxChPhaseOffset_data;


        //// For Preamble
        IDoubleParameter m_sresPkHoldEvmRms_preamble;
        IDoubleParameter m_sresPkHoldEvmPeak_preamble;
        IDoubleParameter m_sresPkHoldMagError_preamble;
        IDoubleParameter m_sresPkHoldPhaseError_preamble;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_preamble;
        IFrequencyParameter m_sresPkHoldFrequencyError_preamble;
        IDoubleParameter m_sresPkHoldRho_preamble;

        IDoubleParameter m_sresPkHoldTimeOffset_preamble;
        IDoubleParameter m_sresPkHoldPkCDE_preamble;
        IIntParameter m_sresPkHoldPkCDECodeIndex_preamble;
        IIntParameter m_sresPkHoldPkCDECodeLevel_preamble;
        IIntParameter m_sresPkHoldPkCDECodeAxis_preamble;
        IDoubleParameter m_sresPkHoldMaxChTimingOffset_preamble;
        IDoubleParameter m_sresPkHoldMaxChPhaseOffset_preamble;

        //// For ALL1
        IDoubleParameter m_sresPkHoldEvmRms_all1;
        IDoubleParameter m_sresPkHoldEvmPeak_all1;
        IDoubleParameter m_sresPkHoldMagError_all1;
        IDoubleParameter m_sresPkHoldPhaseError_all1;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_all1;
        IFrequencyParameter m_sresPkHoldFrequencyError_all1;
        IDoubleParameter m_sresPkHoldRho_all1;
        IDoubleParameter m_sresPkHoldTimeOffset_all1;

        //// For ALL2
        IDoubleParameter m_sresPkHoldEvmRms_all2;
        IDoubleParameter m_sresPkHoldEvmPeak_all2;
        IDoubleParameter m_sresPkHoldMagError_all2;
        IDoubleParameter m_sresPkHoldPhaseError_all2;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_all2;
        IFrequencyParameter m_sresPkHoldFrequencyError_all2;
        IDoubleParameter m_sresPkHoldRho_all2;
        IDoubleParameter m_sresPkHoldTimeOffset_all2;

        //PN Power Measurement
        IDoubleParameter m_sresPkHoldMaxMacInactivePower;
        IIntParameter m_sresPkHoldMaxMacInactiveLevel;
        IIntParameter m_sresPkHoldMaxMacInactiveIndex;
        IIntParameter m_sresPkHoldMaxMacInactiveAxis;

        IDoubleParameter m_sresPkHoldMaxDataActivePower;
        IIntParameter m_sresPkHoldMaxDataActiveLevel;
        IIntParameter m_sresPkHoldMaxDataActiveIndex;
        IIntParameter m_sresPkHoldMaxDataActiveAxis;

        IDoubleParameter m_sresPkHoldMinDataActivePower;
        IIntParameter m_sresPkHoldMinDataActiveLevel;
        IIntParameter m_sresPkHoldMinDataActiveIndex;
        IIntParameter m_sresPkHoldMinDataActiveAxis;





        //// For Pilot 
        IDoubleParameter m_sresSlotEvmRms_pilot;
        /// <summary>
        /// Slot sets differ by channel. Pilot has the seven modulation results, an active-channel
        /// count, time offset and peak CDE with coordinates, but no maximum channel timing or phase
        /// offset.
        /// </summary>
        IDoubleParameter m_sresSlotEvmPeak_pilot;
        IDoubleParameter m_sresSlotMagError_pilot;
        IDoubleParameter m_sresSlotPhaseError_pilot;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_pilot;
        IFrequencyParameter m_sresSlotFrequencyError_pilot;
        IDoubleParameter m_sresSlotRho_pilot;
        IIntParameter m_sresSlotNumActiveCh_pilot;

        IDoubleParameter m_sresSlotTimeOffset_pilot;
        IDoubleParameter m_sresSlotPkCDE_pilot;
        IIntParameter m_sresSlotPkCDECodeIndex_pilot;
        IIntParameter m_sresSlotPkCDECodeLevel_pilot;
        IIntParameter m_sresSlotPkCDECodeAxis_pilot;

        //// For MAC
        IDoubleParameter m_sresSlotEvmRms_MAC;
        IDoubleParameter m_sresSlotEvmPeak_MAC;
        IDoubleParameter m_sresSlotMagError_MAC;
        IDoubleParameter m_sresSlotPhaseError_MAC;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_MAC;
        IFrequencyParameter m_sresSlotFrequencyError_MAC;
        IDoubleParameter m_sresSlotRho_MAC;
        IIntParameter m_sresSlotNumActiveCh_MAC;

        IDoubleParameter m_sresSlotTimeOffset_MAC;
        IDoubleParameter m_sresSlotPkCDE_MAC;
        IIntParameter m_sresSlotPkCDECodeIndex_MAC;
        IIntParameter m_sresSlotPkCDECodeLevel_MAC;
        IIntParameter m_sresSlotPkCDECodeAxis_MAC;
        /// <summary>
        /// Unlike pilot, the MAC slot set carries maximum channel timing and phase offsets, as the
        /// data set does.
        /// </summary>
        IDoubleParameter m_sresSlotMaxChTimingOffset_MAC;
        IDoubleParameter m_sresSlotMaxChPhaseOffset_MAC;

        //// For Data
        IDoubleParameter m_sresSlotEvmRms_data;
        IDoubleParameter m_sresSlotEvmPeak_data;
        IDoubleParameter m_sresSlotMagError_data;
        IDoubleParameter m_sresSlotPhaseError_data;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_data;
        IFrequencyParameter m_sresSlotFrequencyError_data;
        IDoubleParameter m_sresSlotRho_data;
        IIntParameter m_sresSlotNumActiveCh_data;

        IDoubleParameter m_sresSlotTimeOffset_data;
        IDoubleParameter m_sresSlotPkCDE_data;
        IIntParameter m_sresSlotPkCDECodeIndex_data;
        IIntParameter m_sresSlotPkCDECodeLevel_data;
        IIntParameter m_sresSlotPkCDECodeAxis_data;
        IDoubleParameter m_sresSlotMaxChTimingOffset_data;
        IDoubleParameter m_sresSlotMaxChPhaseOffset_data;
        /// <summary>
        /// Only the data slot set has a modulation scheme, stored as an int.
        /// </summary>
        IIntParameter m_sresSlotModScheme_data;

        //// For Preamble
        IDoubleParameter m_sresSlotEvmRms_preamble;
        IDoubleParameter m_sresSlotEvmPeak_preamble;
        IDoubleParameter m_sresSlotMagError_preamble;
        IDoubleParameter m_sresSlotPhaseError_preamble;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_preamble;
        IFrequencyParameter m_sresSlotFrequencyError_preamble;
        IDoubleParameter m_sresSlotRho_preamble;

        IDoubleParameter m_sresSlotTimeOffset_preamble;
        IDoubleParameter m_sresSlotPkCDE_preamble;
        IIntParameter m_sresSlotPkCDECodeIndex_preamble;
        IIntParameter m_sresSlotPkCDECodeLevel_preamble;
        IIntParameter m_sresSlotPkCDECodeAxis_preamble;
        /// <summary>
        /// The preamble slot set adds preamble length and preamble index ints and an active-channel
        /// count, and omits the maximum channel offsets.
        /// </summary>
        IIntParameter m_sresSlotPreambleLength;
        IIntParameter m_sresSlotPreambleIndex;
        IIntParameter m_sresSlotNumActiveCh_preamble;

        //// For ALL1
        IDoubleParameter m_sresSlotEvmRms_all1;
        /// <summary>
        /// The all1 and all2 slot sets have the same eight members as their average and peak-hold
        /// counterparts.
        /// </summary>
        IDoubleParameter m_sresSlotEvmPeak_all1;
        IDoubleParameter m_sresSlotMagError_all1;
        IDoubleParameter m_sresSlotPhaseError_all1;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_all1;
        IFrequencyParameter m_sresSlotFrequencyError_all1;
        IDoubleParameter m_sresSlotRho_all1;
        IDoubleParameter m_sresSlotTimeOffset_all1;

        //// For ALL2
        IDoubleParameter m_sresSlotEvmRms_all2;
        IDoubleParameter m_sresSlotEvmPeak_all2;
        IDoubleParameter m_sresSlotMagError_all2;
        IDoubleParameter m_sresSlotPhaseError_all2;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_all2;
        IFrequencyParameter m_sresSlotFrequencyError_all2;
        IDoubleParameter m_sresSlotRho_all2;
        IDoubleParameter m_sresSlotTimeOffset_all2;

        //PN Power Measurement
        IDoubleParameter m_sresSlotMaxMacInactivePower;
        /// <summary>
        /// Slot PN power extremes mirror the average and peak-hold ones: a double power with level,
        /// index and axis ints for each of the three.
        /// </summary>
        IIntParameter m_sresSlotMaxMacInactiveLevel;
        IIntParameter m_sresSlotMaxMacInactiveIndex;
        IIntParameter m_sresSlotMaxMacInactiveAxis;

        IDoubleParameter m_sresSlotMaxDataActivePower;
        IIntParameter m_sresSlotMaxDataActiveLevel;
        IIntParameter m_sresSlotMaxDataActiveIndex;
        IIntParameter m_sresSlotMaxDataActiveAxis;

        IDoubleParameter m_sresSlotMinDataActivePower;
        IIntParameter m_sresSlotMinDataActiveLevel;
        IIntParameter m_sresSlotMinDataActiveIndex;
        IIntParameter m_sresSlotMinDataActiveAxis;

        /// <summary>
        /// Latest values form six ints: active-channel counts for the four channels, preamble
        /// length and preamble MAC index; a matching set of six plain int fields appears among the
        /// temporary members.
        /// </summary>
        IIntParameter m_sresLatestNumActiveCh_pilot;
        IIntParameter m_sresLatestNumActiveCh_MAC;
        IIntParameter m_sresLatestNumActiveCh_data;
        IIntParameter m_sresLatestNumActiveCh_preamble;
        IIntParameter m_sresLatestPreambleLen;
        IIntParameter m_sresLatestPreambleMacIndex;

        //// For Disp
        IDoubleParameter m_sresAvgEvmRms_disp;
        /// <summary>
        /// Display average and peak-hold sets use the same fourteen-member layout as a per-channel
        /// average set, without a channel suffix.
        /// </summary>
        IDoubleParameter m_sresAvgEvmPeak_disp;
        IDoubleParameter m_sresAvgMagError_disp;
        IDoubleParameter m_sresAvgPhaseError_disp;
        IRelativeAmplitudeParameter m_sresAvgIqOffset_disp;
        IFrequencyParameter m_sresAvgFrequencyError_disp;
        IDoubleParameter m_sresAvgRho_disp;

        IDoubleParameter m_sresAvgTimeOffset_disp;
        IDoubleParameter m_sresAvgPkCDE_disp;
        IIntParameter m_sresAvgPkCDECodeIndex_disp;
        IIntParameter m_sresAvgPkCDECodeLevel_disp;
        IIntParameter m_sresAvgPkCDECodeAxis_disp;
        IDoubleParameter m_sresAvgMaxChTimingOffset_disp;
        IDoubleParameter m_sresAvgMaxChPhaseOffset_disp;

        IDoubleParameter m_sresPkHoldEvmRms_disp;
        IDoubleParameter m_sresPkHoldEvmPeak_disp;
        IDoubleParameter m_sresPkHoldMagError_disp;
        IDoubleParameter m_sresPkHoldPhaseError_disp;
        IRelativeAmplitudeParameter m_sresPkHoldIqOffset_disp;
        IFrequencyParameter m_sresPkHoldFrequencyError_disp;
        IDoubleParameter m_sresPkHoldRho_disp;

        IDoubleParameter m_sresPkHoldTimeOffset_disp;
        IDoubleParameter m_sresPkHoldPkCDE_disp;
        IIntParameter m_sresPkHoldPkCDECodeIndex_disp;
        IIntParameter m_sresPkHoldPkCDECodeLevel_disp;
        IIntParameter m_sresPkHoldPkCDECodeAxis_disp;
        IDoubleParameter m_sresPkHoldMaxChTimingOffset_disp;
        IDoubleParameter m_sresPkHoldMaxChPhaseOffset_disp;

        /// <summary>
        /// The display slot set keeps the fourteen members and adds a boolean active state and an
        /// int active-channel number.
        /// </summary>
        IDoubleParameter m_sresSlotEvmRms_disp;
        IDoubleParameter m_sresSlotEvmPeak_disp;
        IDoubleParameter m_sresSlotMagError_disp;
        IDoubleParameter m_sresSlotPhaseError_disp;
        IRelativeAmplitudeParameter m_sresSlotIqOffset_disp;
        IFrequencyParameter m_sresSlotFrequencyError_disp;
        IDoubleParameter m_sresSlotRho_disp;

        IDoubleParameter m_sresSlotTimeOffset_disp;
        IDoubleParameter m_sresSlotPkCDE_disp;
        IIntParameter m_sresSlotPkCDECodeIndex_disp;
        IIntParameter m_sresSlotPkCDECodeLevel_disp;
        IIntParameter m_sresSlotPkCDECodeAxis_disp;
        IDoubleParameter m_sresSlotMaxChTimingOffset_disp;
        IDoubleParameter m_sresSlotMaxChPhaseOffset_disp;
        IBooleanParameter m_sresSlotActiveState;
        IIntParameter m_sresSlotActChNum_disp;

        /// <summary>
        /// A single slot total power parameter, held as an IDoubleParameter, separate from the
        /// plain double total powers near the top of the class.
        /// </summary>
        IDoubleParameter m_sresSlotTotalPower;
        #endregion Scalar result Members for Average






        /// CDP member arrays
        private double[] m_CdpVPilot, m_CdpActivePilot;
        /// <summary>
        /// Each line declares a value array and an active array for one channel, both double[],
        /// with pilot on the line above and overall below; all are null until assigned, so indexing
        /// one or reading its Length before then throws NullReferenceException.
        /// </summary>
        private double[] m_CdpVMac, m_CdpActiveMac;
        private double[] m_CdpVData, m_CdpActiveData;
        private double[] m_CdpVPreamble, m_CdpActivePreamble;

        private double[] m_CdpVOverall, m_CdpActiveOverall;

        private double[] m_CdeITraceForAveragePilot;
        private double[] m_CdeQTraceForAveragePilot;

        private double[] m_CdeITraceForAverageMac;
        private double[] m_CdeQTraceForAverageMac;

        private double[] m_CdeITraceForAverageData;
        private double[] m_CdeQTraceForAverageData;
        private double[] m_CdeITraceForAveragePreamble;
        private double[] m_CdeQTraceForAveragePreamble;


        private double[] m_CdpITraceForAverageMac;
        private double[] m_CdpQTraceForAverageMac;
        private double[] m_CdpITraceForAverageData;
        private double[] m_CdpQTraceForAverageData;
        private bool[] m_CdpIActiveTraceForAverageMac;
        private bool[] m_CdpQActiveTraceForAverageMac;
        private bool[] m_CdpIActiveTraceForAverageData;
        private bool[] m_CdpQActiveTraceForAverageData;

        #region Temporary Members for Peak Hold

        //// For Pilot 
        private double m_TmpAvgEvmRmsPilot;
        /// <summary>
        /// The pilot temporaries hold the modulation results as plain doubles, a rho numerator and
        /// a separate peak-hold rho, time offset, peak CDE with int coordinates, two CdpResult
        /// accumulators and maximum channel offsets.
        /// </summary>
        private double m_TmpAvgEvmPeakPilot;
        private double m_TmpAvgMagErrorPilot;
        private double m_TmpAvgPhaseErrorPilot;
        private double m_TmpAvgIqOffsetPilot;
        private double m_TmpAvgFrequencyErrorPilot;
        private double m_TmpAvgRhoNumeratorPilot;
        private double m_TmpPkHoldRhoPilot;

        private double m_TmpAvgTimeOffsetPilot;
        private double m_TmpAvgPkCdePilot;
        private int m_TmpAvgPkCdeCodeIndexPilot;
        private int m_TmpAvgPkCdeCodeLevelPilot;
        private int m_TmpAvgPkCdeCodeAxisPilot;
        private CdpResult m_AccPkHoldAbsPkCdePilot;   /// for Absolute PeakHold CDP(i,j)
        private CdpResult m_AccPkHoldRelPkCdePilot;   /// for Relative PeakHold CDP(i,j)
        private double m_TmpAvgMaxChTimingOffsetPilot;
        private double m_TmpAvgMaxChPhaseOffsetPilot;


        //// For MAC
        private double m_TmpAvgEvmRmsMac;
        /// <summary>
        /// The MAC, data and preamble temporaries share the pilot layout except that none of them
        /// has a time offset field.
        /// </summary>
        private double m_TmpAvgEvmPeakMac;
        private double m_TmpAvgMagErrorMac;
        private double m_TmpAvgPhaseErrorMac;
        private double m_TmpAvgIqOffsetMac;
        private double m_TmpAvgFrequencyErrorMac;
        private double m_TmpAvgRhoNumeratorMac;
        private double m_TmpPkHoldRhoMac;

        private double m_TmpAvgPkCdeMac;
        /// <summary>
        /// Absolute and relative CdpResult accumulators come in pairs: one pair each for pilot,
        /// MAC, data and preamble and one for each of the three PN power extremes, seven pairs in
        /// all.
        /// </summary>
        private CdpResult m_AccPkHoldAbsPkCdeMac;
        private CdpResult m_AccPkHoldRelPkCdeMac;
        private int m_TmpAvgPkCdeCodeIndexMac;
        private int m_TmpAvgPkCdeCodeLevelMac;
        private int m_TmpAvgPkCdeCodeAxisMac;
        private double m_TmpAvgMaxChTimingOffsetMac;
        private double m_TmpAvgMaxChPhaseOffsetMac;

        //// For Data
        private double m_TmpAvgEvmRmsData;
        private double m_TmpAvgEvmPeakData;
        private double m_TmpAvgMagErrorData;
        private double m_TmpAvgPhaseErrorData;
        private double m_TmpAvgIqOffsetData;
        private double m_TmpAvgFrequencyErrorData;
        private double m_TmpAvgRhoNumeratorData;
        private double m_TmpPkHoldRhoData;

        private double m_TmpAvgPkCdeData;
        private CdpResult m_AccPkHoldAbsPkCdeData;
        private CdpResult m_AccPkHoldRelPkCdeData;
        private int m_TmpAvgPkCdeCodeIndexData;
        private int m_TmpAvgPkCdeCodeLevelData;
        private int m_TmpAvgPkCdeCodeAxisData;
        private double m_TmpAvgMaxChTimingOffsetData;
        private double m_TmpAvgMaxChPhaseOffsetData;

        //// For Preamble
        private double m_TmpAvgEvmRmsPreamble;
        private double m_TmpAvgEvmPeakPreamble;
        private double m_TmpAvgMagErrorPreamble;
        private double m_TmpAvgPhaseErrorPreamble;
        private double m_TmpAvgIqOffsetPreamble;
        private double m_TmpAvgFrequencyErrorPreamble;
        private double m_TmpAvgRhoNumeratorPreamble;
        private double m_TmpPkHoldRhoPreamble;

        private double m_TmpAvgPkCdePreamble;
        private CdpResult m_AccPkHoldAbsPkCdePreamble;
        private CdpResult m_AccPkHoldRelPkCdePreamble;
        private int m_TmpAvgPkCdeCodeIndexPreamble;
        private int m_TmpAvgPkCdeCodeLevelPreamble;
        private int m_TmpAvgPkCdeCodeAxisPreamble;
        private double m_TmpAvgMaxChTimingOffsetPreamble;
        private double m_TmpAvgMaxChPhaseOffsetPreamble;

        //// For ALL1
        private double m_TmpAvgEvmRmsAll1;
        /// <summary>
        /// The all1 and all2 temporaries have only six error values, a rho numerator and a
        /// peak-hold rho, with no CDE, CdpResult or time offset fields.
        /// </summary>
        private double m_TmpAvgEvmPeakAll1;
        private double m_TmpAvgMagErrorAll1;
        private double m_TmpAvgPhaseErrorAll1;
        private double m_TmpAvgIqOffsetAll1;
        private double m_TmpAvgFrequencyErrorAll1;
        private double m_TmpAvgRhoNumeratorAll1;
        private double m_TmpPkHoldRhoAll1;


        //// For ALL2
        private double m_TmpAvgEvmRmsAll2;
        private double m_TmpAvgEvmPeakAll2;
        private double m_TmpAvgMagErrorAll2;
        private double m_TmpAvgPhaseErrorAll2;
        private double m_TmpAvgIqOffsetAll2;
        private double m_TmpAvgFrequencyErrorAll2;
        private double m_TmpAvgRhoNumeratorAll2;
        private double m_TmpPkHoldRhoAll2;

        //PN Power Measurement
        private double m_TmpAvgMaxMacInactivePower;
        /// <summary>
        /// Each PN power extreme has a double temporary, an absolute and relative CdpResult pair
        /// and three int coordinates.
        /// </summary>
        private CdpResult m_AccPkHoldAbsMaxMacInactivePower;
        private CdpResult m_AccPkHoldRelMaxMacInactivePower;
        private int m_TmpAvgMaxMacInactiveLevel;
        private int m_TmpAvgMaxMacInactiveIndex;
        private int m_TmpAvgMaxMacInactiveAxis;

        private double m_TmpAvgMaxDataActivePower;
        private CdpResult m_AccPkHoldAbsMaxDataActivePower;
        private CdpResult m_AccPkHoldRelMaxDataActivePower;
        private int m_TmpAvgMaxDataActiveLevel;
        private int m_TmpAvgMaxDataActiveIndex;
        private int m_TmpAvgMaxDataActiveAxis;

        private double m_TmpAvgMinDataActivePower;
        private CdpResult m_AccPkHoldAbsMinDataActivePower;
        private CdpResult m_AccPkHoldRelMinDataActivePower;
        private int m_TmpAvgMinDataActiveLevel;
        private int m_TmpAvgMinDataActiveIndex;
        private int m_TmpAvgMinDataActiveAxis;



        /// <summary>
        /// These six ints mirror the six latest-value parameters one for one and start at 0.
        /// </summary>
        private int m_TmpLatestNumActiveChPilot;
        private int m_TmpLatestNumActiveChMac;
        private int m_TmpLatestNumActiveChData;
        private int m_TmpLatestNumActiveChPreamble;
        private int m_TmpLatestPreambleLen;
        private int m_TmpLatestPreambleMacIndex;
        #endregion Temporary Members for Average

        #region Accumulate Flags for Average
        /// <summary>
        /// Ten flags are named AveragedAtLeastOneTime: one general, one each for pilot, MAC, data,
        /// preamble and overall, and timing and phase flags for MAC and data only. All start false,
        /// as does the ExpMetAverageNumber flag after them.
        /// </summary>
        private bool m_AveragedAtLeastOneTime;

        //For Pilot results
        private bool m_PilotAveragedAtLeastOneTime;

        //For MAC results
        private bool m_MacAveragedAtLeastOneTime;

        //For Data results
        private bool m_DataAveragedAtLeastOneTime;

        //For Preamble results
        private bool m_PreambleAveragedAtLeastOneTime;

        //For Overall results
        private bool m_OverallAveragedAtLeastOneTime;

        //For Timing MAC results
        private bool m_TimingMacAveragedAtLeastOneTime;

        //For Timing DATA results
        private bool m_TimingDataAveragedAtLeastOneTime;

        //For Phase MAC results
        private bool m_PhaseMacAveragedAtLeastOneTime;

        //For Phase DATA results
        private bool m_PhaseDataAveragedAtLeastOneTime;

        //Other for average properties
        private bool m_ExpMetAverageNumber;






        /// <summary>
        /// Sync-error and aborted flags are plain bools, both false until set.
        /// </summary>
        private bool m_IsSyncError;
        private bool m_IsAborted;
        #endregion Accumulate Flags

        #region Local members copied from Measurement Class
        /// <summary>
        /// Pass/fail is an IBooleanParameter handle, not a plain bool like the flags above.
        /// </summary>
        private IBooleanParameter m_PassFail;
        // Setup 
        private IIntParameter m_ChipOffset;
        /// <summary>
        /// Setup handles: chip offset, IQ chips and points per chip are IIntParameter, while
        /// interpolation, 45-degree rotation, full vector and chip descrambling are IOnOffParameter
        /// switches.
        /// </summary>
        private IIntParameter m_IqChips;
        private IOnOffParameter m_Interpolation;
        private IOnOffParameter m_FortyfiveDegRot;
        private IOnOffParameter m_FullVector;
        private IOnOffParameter m_ChipDescrambling;
        private IIntParameter m_PointsPerChip;
        // Preamble 
        private readonly double[] m_ImpulseResponse;
        /// <summary>
        /// The impulse-response array above is readonly, so only a field initializer or a
        /// constructor of this class can assign it, and without one it stays null; this flag, by
        /// contrast, is a writable bool that starts false.
        /// </summary>
        private bool m_IsPassOnPostProcess;

        #endregion Local members copied from Measurement Class

    }
}
