/*
 * Turns SEM parameters held in a shared parameter dictionary into the settings on a SemInterface
 * MAC object. Initialize must run first: it casts each dictionary entry into a typed field and
 * takes the offset count from the BTS offset-state array. SetupToMac then refreshes the MAC
 * interface and platform database, copies channel settings for the parent mode's radio device, and
 * resolves each filter type to a noise-bandwidth ratio through GetNbwRatio. Next it fills the MAC
 * offset table from either the BTS or the MS arrays through the virtual SetMacOffsetFrequency.
 * Finally InitMergeTraceParams derives spans and trace lengths from the values just written.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using System.Collections;

    using Keysight.SA.Data;

    using static BriroDor.MAC.Sem;
    using BriroDor.MAC.Sequencer;
    using BriroDor.Measurements.Sem;
    using BriroDor.Types;
    using BriroDor.FrameworkCore;

    /// <summary>
    /// SEM measurement.
    /// Contains channel and offset parameters.
    /// </summary>
    internal class FlexCapSemMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Channel arrays such as this one are indexed by radio device, not by offset; SetupToMac
        /// reads them at the parent mode's device index.
        /// </summary>
        private IFrequencyParameterArray m_ChanIntegBW;
        private IFrequencyParameterArray m_ChanSpan;
        private ITimeParameterArray m_ChanSweepTime;
        private IFrequencyParameterArray m_ChanResBW;
        private IFrequencyParameterArray m_ChanVideoBW;
        /// <summary>
        /// Scalar references, copied unchanged for either radio device.
        /// </summary>
        private IAmplitudeParameter m_ChanPwrRef;
        private IAmplitudeParameter m_ChanPSDRef;
        private IAmplitudeParameter m_ChanPeakRef;
        protected IBooleanParameter m_ChanPwrRefAuto;
        private IEnumParameterArray m_ChanRbwFilterType;
        /// <summary>
        /// Sweep-point arrays read by InitMergeTraceParams at offset index plus one, so each must
        /// hold at least m_numberOfOffsets + 1 entries.
        /// </summary>
        private IIntParameterArray m_sweepPointsBts;
        private IIntParameterArray m_sweepPointsMs;

        /// <summary>
        /// Cast to the MAC RefType enum in SetupToMac, so its numeric values must line up with that
        /// enum.
        /// </summary>
        private IEnumParameter m_MeasType;
        private IDoubleParameterArray m_OffsetMinMargin;
        private IDoubleParameterArray m_OffsetMinMarginLevel;
        private IDoubleParameterArray m_OffsetMinMarginLevelRatio;
        private IFrequencyParameterArray m_OffsetMinMarginFrequency;

        /// <summary>
        /// Chooses which set of offset arrays, BTS or MS, is copied into the MAC offset table and
        /// which sweep-point array supplies trace lengths.
        /// </summary>
        protected IEnumParameter<RadioDevice> m_Device;
        private IEnumParameterArray m_OffsetSideArrayBTS;
        private IEnumParameterArray m_OffsetSideArrayMS;
        private IListParameterArray m_OffsetStateListArray;
        private IBooleanParameterArray m_OffsetStateArrayBTS;
        private IBooleanParameterArray m_OffsetStateArrayMS;
        /// <summary>
        /// Unlike the other offset arrays, this one is indexed by radio device index inside
        /// SetMacOffsetFrequency, so every offset of a device shares one frequency-definition mode.
        /// </summary>
        private IEnumParameterArray m_OffsetFreqDefineArray;
        private IFrequencyParameterArray m_OffsetStartFrequencyArrayBTS;
        private IFrequencyParameterArray m_OffsetStartFrequencyArrayMS;
        private IListParameterArray m_OffsetStopFrequencyListArray;
        private IFrequencyParameterArray m_OffsetStopFrequencyArrayBTS;
        private IFrequencyParameterArray m_OffsetStopFrequencyArrayMS;
        private IListParameterArray m_OffsetMeasBWListArray;
        private IIntParameterArray m_OffsetMeasBWArrayBTS;
        private IIntParameterArray m_OffsetMeasBWArrayMS;
        private IFrequencyParameterArray m_OffsetResolutionBWArrayBTS;
        private IFrequencyParameterArray m_OffsetResolutionBWArrayMS;
        private IRelativeAmplitudeParameterArray m_OffsetRelativeAttenuationArrayBTS;
        private IRelativeAmplitudeParameterArray m_OffsetRelativeAttenuationArrayMS;
        private ITimeParameterArray m_OffsetSweepTimeArrayBTS;
        private ITimeParameterArray m_OffsetSweepTimeArrayMS;
        private IEnumParameterArray m_OffsetRbwFilterTypeBTS;
        private IBooleanParameterArray m_OffsetSweepTimeAutoArrayBTS;
        private IBooleanParameterArray m_OffsetSweepTimeAutoArrayMS;
        private IEnumParameterArray m_OffsetRbwFilterTypeMS;
        private IFrequencyParameterArray m_OffsetVideoBWArrayBTS;
        private IFrequencyParameterArray m_OffsetVideoBWArrayMS;
        private IAmplitudeParameterArray m_OffsetLimitAbsStartArrayBTS;
        private IAmplitudeParameterArray m_OffsetLimitAbsStartArrayMS;
        private IAmplitudeParameterArray m_OffsetLimitAbsStopArrayBTS;
        private IAmplitudeParameterArray m_OffsetLimitAbsStopArrayMS;
        private IRelativeAmplitudeParameterArray m_OffsetLimitRelStartArrayBTS;
        private IRelativeAmplitudeParameterArray m_OffsetLimitRelStartArrayMS;
        private IRelativeAmplitudeParameterArray m_OffsetLimitRelStopArrayBTS;
        private IRelativeAmplitudeParameterArray m_OffsetLimitRelStopArrayMS;
        private IEnumParameterArray m_OffsetLimitFailMaskArrayBTS;
        private IEnumParameterArray m_OffsetLimitFailMaskArrayMS;

        /// <summary>
        /// Refreshed at the top of SetupToMac as well as in Initialize; every MAC write in this
        /// class goes through it.
        /// </summary>
        protected SemInterface m_SemMacInterface;
        /// <summary>
        /// Noise-bandwidth tables keyed by RBW. It is set only in SetupToMac, so GetNbwRatio cannot
        /// be used before that method has run.
        /// </summary>
        private Hashtable m_platformDatabase;
        /// <summary>
        /// Offset count shared by the BTS and MS paths. It comes from the BTS state array, so the
        /// MS arrays and the MAC offset table must each have at least this many entries.
        /// </summary>
        private int m_numberOfOffsets;

        /// <summary>
        /// Constructor assigns the parameters and mac interfaces and initializes the nodes.
        /// </summary>
        /// <param name="semInterface">SEM mac interface.</param>
        public FlexCapSemMeasurement(SemInterface semInterface)
            : base("SEM", semInterface)
        {
        }

        /// <summary>
        /// Initiallize all measurement variable. 
        /// </summary>
        protected override void Initialize()
        {
            // Each lookup uses 'as', so an entry of the wrong type leaves its field null and fails
            // only when SetupToMac first reads it.
            m_ChanIntegBW = m_Dict["ChanIntegBW"] as IFrequencyParameterArray;
            m_ChanSpan = m_Dict["ChanSpan"] as IFrequencyParameterArray;
            m_ChanSweepTime = m_Dict["ChanSweepTime"] as ITimeParameterArray;
            m_ChanResBW = m_Dict["ChanResBW"] as IFrequencyParameterArray;
            m_ChanVideoBW = m_Dict["ChanVideoBW"] as IFrequencyParameterArray;
            m_ChanPwrRef = m_Dict["PowerReference"] as IAmplitudeParameter;
            m_ChanPSDRef = m_Dict["PSDReference"] as IAmplitudeParameter;
            m_ChanPeakRef = m_Dict["PeakReference"] as IAmplitudeParameter;
            m_ChanPwrRefAuto = m_Dict["ChanPwrRefAuto"] as IBooleanParameter;
            m_ChanRbwFilterType = m_Dict["ChanFilterType"] as IEnumParameterArray;
            m_sweepPointsBts = m_Dict["SweepPointsBts"] as IIntParameterArray;
            m_sweepPointsMs = m_Dict["SweepPointsMs"] as IIntParameterArray;
            m_MeasType = m_Dict["MeasType"] as IEnumParameter;
            m_Device = m_Dict["Radio Device"] as IEnumParameter<RadioDevice>;
            m_OffsetSideArrayBTS = m_Dict["OffsetSideBTS"] as IEnumParameterArray;
            m_OffsetSideArrayMS = m_Dict["OffsetSideMS"] as IEnumParameterArray;
            m_OffsetStateListArray = m_Dict["m_OffsetStateListArray"] as IListParameterArray;
            m_OffsetStateArrayBTS = m_Dict["OffsetStateBTS"] as IBooleanParameterArray;
            m_OffsetStateArrayMS = m_Dict["OffsetStateMS"] as IBooleanParameterArray;
            m_OffsetFreqDefineArray = m_Dict["OffsetFreqDefineArray"] as IEnumParameterArray;
            m_OffsetStartFrequencyArrayBTS = m_Dict["OffsetStartFrequencyBTS"] as IFrequencyParameterArray;
            m_OffsetStartFrequencyArrayMS = m_Dict["OffsetStartFrequencyMS"] as IFrequencyParameterArray;
            m_OffsetStopFrequencyListArray = m_Dict["OffsetStopFrequencyListArray"] as IListParameterArray;
            m_OffsetStopFrequencyArrayBTS = m_Dict["OffsetStopFrequencyBTS"] as IFrequencyParameterArray;
            m_OffsetStopFrequencyArrayMS = m_Dict["OffsetStopFrequencyMS"] as IFrequencyParameterArray;
            m_OffsetMeasBWListArray = m_Dict["OffsetMeasBWListArray"] as IListParameterArray;
            m_OffsetMeasBWArrayBTS = m_Dict["OffsetMeasBWBTS"] as IIntParameterArray;
            m_OffsetMeasBWArrayMS = m_Dict["OffsetMeasBWMS"] as IIntParameterArray;
            m_OffsetResolutionBWArrayBTS = m_Dict["OffsetResolutionBWBTS"] as IFrequencyParameterArray;
            m_OffsetResolutionBWArrayMS = m_Dict["OffsetResolutionBWMS"] as IFrequencyParameterArray;
            m_OffsetRelativeAttenuationArrayBTS = m_Dict["OffsetRelativeAttenuationBTS"] as IRelativeAmplitudeParameterArray;
            m_OffsetRelativeAttenuationArrayMS = m_Dict["OffsetRelativeAttenuationMS"] as IRelativeAmplitudeParameterArray;
            m_OffsetSweepTimeArrayBTS = m_Dict["OffsetSweepTimeBTS"] as ITimeParameterArray;
            m_OffsetSweepTimeArrayMS = m_Dict["OffsetSweepTimeMS"] as ITimeParameterArray;
            m_OffsetRbwFilterTypeBTS = m_Dict["OffsetResolutionBWFilterTypeBTS"] as IEnumParameterArray;
            m_OffsetRbwFilterTypeMS = m_Dict["OffsetResolutionBWFilterTypeMS"] as IEnumParameterArray;
            m_OffsetSweepTimeAutoArrayBTS = m_Dict["OffsetSweepTimeAutoBTS"] as IBooleanParameterArray;
            m_OffsetSweepTimeAutoArrayMS = m_Dict["OffsetSweepTimeAutoMS"] as IBooleanParameterArray;
            m_OffsetVideoBWArrayBTS = m_Dict["OffsetVideoBWBTS"] as IFrequencyParameterArray;
            m_OffsetVideoBWArrayMS = m_Dict["OffsetVideoBWMS"] as IFrequencyParameterArray;
            m_OffsetLimitAbsStartArrayBTS = m_Dict["OffsetLimitAbsStartBTS"] as IAmplitudeParameterArray;
            m_OffsetLimitAbsStartArrayMS = m_Dict["OffsetLimitAbsStartMS"] as IAmplitudeParameterArray;
            m_OffsetLimitAbsStopArrayBTS = m_Dict["OffsetLimitAbsStopBTS"] as IAmplitudeParameterArray;
            m_OffsetLimitAbsStopArrayMS = m_Dict["OffsetLimitAbsStopMS"] as IAmplitudeParameterArray;
            m_OffsetLimitRelStartArrayBTS = m_Dict["OffsetLimitRelStartBTS"] as IRelativeAmplitudeParameterArray;
            m_OffsetLimitRelStartArrayMS = m_Dict["OffsetLimitRelStartMS"] as IRelativeAmplitudeParameterArray;
            m_OffsetLimitRelStopArrayBTS = m_Dict["OffsetLimitRelStopBTS"] as IRelativeAmplitudeParameterArray;
            m_OffsetLimitRelStopArrayMS = m_Dict["OffsetLimitRelStopMS"] as IRelativeAmplitudeParameterArray;
            m_OffsetLimitFailMaskArrayBTS = m_Dict["OffsetLimitFailMaskBTS"] as IEnumParameterArray;
            m_OffsetLimitFailMaskArrayMS = m_Dict["OffsetLimitFailMaskMS"] as IEnumParameterArray;
            m_OffsetMinMargin = m_Dict["OffsetMinMargin"] as IDoubleParameterArray;
            m_OffsetMinMarginLevel = m_Dict["OffsetMinMarginLevel"] as IDoubleParameterArray;
            m_OffsetMinMarginLevelRatio = m_Dict["OffsetMinMarginLevelRatio"] as IDoubleParameterArray;
            m_OffsetMinMarginFrequency = m_Dict["OffsetMinMarginFrequency"] as IFrequencyParameterArray;
            
            // Initial cast of the MAC interface. SetupToMac repeats it before each use.
            m_SemMacInterface = m_MacInterface as SemInterface;
            
            // Fixed when Initialize runs. A later change to the array size is not seen until
            // Initialize runs again.
            m_numberOfOffsets = m_OffsetStateArrayBTS.Size;
        }

        /// <summary>
        /// Copies SEM parameter values to mac interface.
        /// </summary>
        public override void SetupToMac()
        {
            // Channel values below use the parent mode's device. The offset path chooses its
            // arrays from m_Device instead, so the two can differ.
            int radioDeviceIndex = (int)m_ParentMode.RadioDevice;

            //
            // This is important since when using COP in modes like waveform cap MAC interface may not be valid 
            //
            m_SemMacInterface = m_MacInterface as SemInterface;

            // Must be loaded before the filter switch and SetMacOffsetParameters, because both
            // call GetNbwRatio, which reads this table.
            m_platformDatabase = m_Dict.SafeGet<Hashtable>("PlatformDatabase");
            
            // SetParameterArrayToMac receives the current MAC array and returns the array to
            // store, so the result is assigned back to the same property.
            m_SemMacInterface.SemOffsetMinMargin = FlexCapCommonFunctions.SetParameterArrayToMac<double>
                                                        (m_OffsetMinMargin, m_SemMacInterface.SemOffsetMinMargin);

            m_SemMacInterface.SemOffsetMinMarginLevel = FlexCapCommonFunctions.SetParameterArrayToMac<double>(
                                                    m_OffsetMinMarginLevel, 
                                                    m_SemMacInterface.SemOffsetMinMarginLevel);
            m_SemMacInterface.SemOffsetMinMarginFrequency = FlexCapCommonFunctions.SetParameterArrayToMac<double>(
                                                    m_OffsetMinMarginFrequency, 
                                                    m_SemMacInterface.SemOffsetMinMarginFrequency);
            // Plain numeric cast from the parameter enum to the MAC RefType. No value check is
            // made.
            m_SemMacInterface.SemMeasType = (BriroDor.MAC.Sem.RefType)m_MeasType.Value;
            m_SemMacInterface.SemChanIntegBw = m_ChanIntegBW[radioDeviceIndex].Value;
            m_SemMacInterface.SemChanSpan = m_ChanSpan[radioDeviceIndex].Value;
            m_SemMacInterface.SemChanSweepTime = m_ChanSweepTime[radioDeviceIndex].Value;
            m_SemMacInterface.SemChanResBw = m_ChanResBW[radioDeviceIndex].Value;
            m_SemMacInterface.SemChanVideoBw = m_ChanVideoBW[radioDeviceIndex].Value;
            m_SemMacInterface.SemChanPwrRef = m_ChanPwrRef.Value;
            m_SemMacInterface.SemChanPsdRef = m_ChanPSDRef.Value;
            m_SemMacInterface.SemChanPeakRef = m_ChanPeakRef.Value;
            // The auto flag is passed to the MAC as the power-reference state.
            m_SemMacInterface.SemChanPwrRefState = m_ChanPwrRefAuto.Value;

            // Maps the parameter filter type to the MAC filter type and sets the matching
            // noise-bandwidth ratio for the channel RBW. Any value other than Gaussian or Flattop
            // is treated as Gaussian.
            switch ((FilterType)m_ChanRbwFilterType[radioDeviceIndex].Value)
            {
                case FilterType.Gaussian:
                    m_SemMacInterface.SemChanFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                    m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, m_ChanResBW[radioDeviceIndex].Value);
                    break;
                case FilterType.Flattop:
                    m_SemMacInterface.SemChanFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                    m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Flattop, m_ChanResBW[radioDeviceIndex].Value);
                    break;
                default:
                    m_SemMacInterface.SemChanFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                    m_SemMacInterface.SemChanNoiseBwRatio = GetNbwRatio(FilterType.Gaussian, m_ChanResBW[radioDeviceIndex].Value);
                    break;
            }

            // Runs after the channel values are set, so offset computation can rely on the
            // platform database already loaded.
            SetMacOffsetParameters();
            // Set after the offsets for every call, so the MAC always leaves this path with the
            // flag cleared.
            m_SemMacInterface.SemIsWlan = false;
        }

        /// <summary>
        /// Gets noise bandwidth ratio from platform data table.
        /// </summary>
        /// <param name="filterType">Filter type.</param>
        /// <param name="rbw">Resolution bandwidth.</param>
        /// <returns>Noise bandwidth ratio.</returns>
        private double GetNbwRatio(FilterType filterType, double rbw)
        {
            // Picks one platform table by filter type and looks up the ratio for the exact RBW.
            // Unknown filter types use the Gaussian table.
            Hashtable rbwValues;

            switch (filterType)
            {
                case FilterType.Gaussian:
                    rbwValues = (Hashtable)m_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
                case FilterType.Flattop:
                    rbwValues = (Hashtable)m_platformDatabase["RbwFlattopNoiseBwRatio"];
                    break;
                default:
                    rbwValues = (Hashtable)m_platformDatabase["RbwGaussianNoiseBwFactor"];
                    break;
            }

            // Hashtable matching compares the boxed double with Equals, so the RBW must equal a
            // stored key exactly; a value off by any rounding misses the table. The selected table
            // must exist in the platform database for this call to succeed.
            if (rbwValues.Contains(rbw))
            {
                // Unboxing cast, so the stored value must be a boxed double.
                return (double)rbwValues[rbw];
            }
            else
            {
                // This should not happen (RBWs are hardwired so they are a constant set)
                // Return the most common value (Gaussian)
                return 1.06;
            }
        }

        /// <summary>
        /// Copies all offset parameters to mac interface.
        /// Calculates all relative offset values of the array.
        /// </summary>
        private void SetMacOffsetParameters()
        {
            // Offset entries are written in place into the array returned by
            // SemOffsetParametersTable; both helper calls and InitMergeTraceParams work on this
            // one array.
            OffsetParameters[] offsets = m_SemMacInterface.SemOffsetParametersTable;

            // Any device other than BTS takes the MS arrays. Both branches pass the shared
            // frequency-definition array and the channel span array, which are indexed by device.
            if (m_Device.Value == RadioDevice.BTS)
            {
                // Passing the device as an integer lets the helper index device-keyed arrays,
                // namely the channel span and the frequency-definition mode.
                SetEachMacOffsetParameters(ref offsets,
                                           (int)RadioDevice.BTS,
                                           m_OffsetFreqDefineArray,
                                           m_ChanSpan,
                                           m_OffsetSideArrayBTS,
                                           m_OffsetStateArrayBTS,
                                           m_OffsetStartFrequencyArrayBTS,
                                           m_OffsetStopFrequencyArrayBTS,
                                           m_OffsetMeasBWArrayBTS,
                                           m_OffsetResolutionBWArrayBTS,
                                           m_OffsetRelativeAttenuationArrayBTS,
                                           m_OffsetSweepTimeArrayBTS,
                                           m_OffsetSweepTimeAutoArrayBTS,
                                           m_OffsetRbwFilterTypeBTS,
                                           m_OffsetVideoBWArrayBTS,
                                           m_OffsetLimitAbsStartArrayBTS,
                                           m_OffsetLimitAbsStopArrayBTS,
                                           m_OffsetLimitRelStartArrayBTS,
                                           m_OffsetLimitRelStopArrayBTS,
                                           m_OffsetLimitFailMaskArrayBTS);
            }
            else
            {
                SetEachMacOffsetParameters(ref offsets,
                                           (int)RadioDevice.MS,
                                           m_OffsetFreqDefineArray,
                                           m_ChanSpan,
                                           m_OffsetSideArrayMS,
                                           m_OffsetStateArrayMS,
                                           m_OffsetStartFrequencyArrayMS,
                                           m_OffsetStopFrequencyArrayMS,
                                           m_OffsetMeasBWArrayMS,
                                           m_OffsetResolutionBWArrayMS,
                                           m_OffsetRelativeAttenuationArrayMS,
                                           m_OffsetSweepTimeArrayMS,
                                           m_OffsetSweepTimeAutoArrayMS,
                                           m_OffsetRbwFilterTypeMS,
                                           m_OffsetVideoBWArrayMS,
                                           m_OffsetLimitAbsStartArrayMS,
                                           m_OffsetLimitAbsStopArrayMS,
                                           m_OffsetLimitRelStartArrayMS,
                                           m_OffsetLimitRelStopArrayMS,
                                           m_OffsetLimitFailMaskArrayMS);
            }

            // Must run after the offset loop, since it derives spans from the StartFreq, StopFreq,
            // MeasBw and ResBw values just written.
            InitMergeTraceParams(ref offsets);
        }

        /// <summary>
        /// Copies single offset parameters to mac interface.
        /// </summary>
        /// <param name="offsets">The offset mac parameters.</param>
        /// <param name="radioDeviceIndex">Radio device.</param>
        /// <param name="offsetFreqDefineArray">Offset frequency definition parameter array.</param>
        /// <param name="chanSpan">Channel span parameter array.</param>
        /// <param name="offsetSideArray">Offset sides parameter array.</param>
        /// <param name="offsetStateArray">Offset state parameter array.</param>
        /// <param name="offsetStartFrequencyArray">Offset start frequency parameter array.</param>
        /// <param name="offsetStopFrequencyArray">Offset stop frequency parameter array.</param>
        /// <param name="offsetMeasBWArray">Offset meas bandwidth parameter array.</param>
        /// <param name="offsetResolutionBWArray">Offset resolution bandwidth parameter array.</param>
        /// <param name="offsetRelativeAttenuationArray">Offset relative attenuation parameter array.</param>
        /// <param name="offsetSweepTimeArray">Offset sweep time parameter array.</param>
        /// <param name="offsetSweepTimeAutoArray">Offset auto sweep time parameter array.</param>
        /// <param name="offsetRbwFilterType">Offset filter type parameter array.</param>
        /// <param name="offsetVideoBWArray">Offset video bandwidth parameter array.</param>
        /// <param name="offsetLimitAbsStartArray">Offset absolute limit start parameter array.</param>
        /// <param name="offsetLimitAbsStopArray">Offset absolute limit stop parameter array.</param>
        /// <param name="offsetLimitRelStartArray">Offset relative limit start parameter array.</param>
        /// <param name="offsetLimitRelStopArray">Offset relative limit stop parameter array.</param>
        /// <param name="offsetLimitFailMaskArray">Offset limit fail mask parameter array.</param>
        private void SetEachMacOffsetParameters(ref OffsetParameters[] offsets,
                                                int radioDeviceIndex,
                                                IEnumParameterArray offsetFreqDefineArray,
                                                IFrequencyParameterArray chanSpan,
                                                IEnumParameterArray offsetSideArray,
                                                IBooleanParameterArray offsetStateArray,
                                                IFrequencyParameterArray offsetStartFrequencyArray,
                                                IFrequencyParameterArray offsetStopFrequencyArray,
                                                IIntParameterArray offsetMeasBWArray,
                                                IFrequencyParameterArray offsetResolutionBWArray,
                                                IRelativeAmplitudeParameterArray offsetRelativeAttenuationArray,
                                                ITimeParameterArray offsetSweepTimeArray,
                                                IBooleanParameterArray offsetSweepTimeAutoArray,
                                                IEnumParameterArray offsetRbwFilterType,
                                                IFrequencyParameterArray offsetVideoBWArray,
                                                IAmplitudeParameterArray offsetLimitAbsStartArray,
                                                IAmplitudeParameterArray offsetLimitAbsStopArray,
                                                IRelativeAmplitudeParameterArray offsetLimitRelStartArray,
                                                IRelativeAmplitudeParameterArray offsetLimitRelStopArray,
                                                IEnumParameterArray offsetLimitFailMaskArray)
        {
            // Walks m_numberOfOffsets entries on either device path and writes every offset,
            // whatever its on/off state.
            for (int index = 0; index < m_numberOfOffsets; index++)
            {
                // Frequencies are set first through the virtual hook, so a derived class can
                // change how start and stop are computed without touching the remaining fields.
                SetMacOffsetFrequency(offsets,
                                          radioDeviceIndex,
                                          offsetFreqDefineArray,
                                          chanSpan,
                                          offsetSideArray,
                                          offsetStateArray,
                                          offsetStartFrequencyArray,
                                          offsetStopFrequencyArray,
                                          offsetMeasBWArray,
                                          offsetResolutionBWArray,
                                          index);
                // The remaining fields come straight from the device's arrays at the same offset
                // index.
                offsets[index].RelAtten = offsetRelativeAttenuationArray[index].Value;
                offsets[index].SweepTime = offsetSweepTimeArray[index].Value;
                offsets[index].SweepTimeState = offsetSweepTimeAutoArray[index].Value;
                // Same RBW value that was passed to the frequency calculation above and that
                // InitMergeTraceParams later uses to widen the span.
                offsets[index].ResBw = offsetResolutionBWArray[index].Value;

                // Same mapping as for the channel: Gaussian or Flattop keep their type, any other
                // value falls back to Gaussian, and the ratio is looked up with this offset's RBW.
                switch ((FilterType)offsetRbwFilterType[index].Value)
                {
                    case FilterType.Gaussian:
                        offsets[index].RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                        offsets[index].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 
                                                                    offsetResolutionBWArray[index].Value);
                        break;
                    case FilterType.Flattop:
                        offsets[index].RbwFilterType = BriroDor.MAC.Sem.FilterType.Flattop;
                        offsets[index].NoiseBwRatio = GetNbwRatio(FilterType.Flattop, 
                                                                    offsetResolutionBWArray[index].Value);
                        break;
                    default:
                        offsets[index].RbwFilterType = BriroDor.MAC.Sem.FilterType.Gaussian;
                        offsets[index].NoiseBwRatio = GetNbwRatio(FilterType.Gaussian, 
                                                                    offsetResolutionBWArray[index].Value);
                        break;
                }

                offsets[index].VideoBw = offsetVideoBWArray[index].Value;
                // Integer stored as is. InitMergeTraceParams treats it as a count of RBWs when it
                // widens the frequency range.
                offsets[index].MeasBw = offsetMeasBWArray[index].Value;
                offsets[index].LimitAbsStart = offsetLimitAbsStartArray[index].Value;
                offsets[index].LimitAbsStop = offsetLimitAbsStopArray[index].Value;
                offsets[index].LimitRelStart = offsetLimitRelStartArray[index].Value;
                offsets[index].LimitRelStop = offsetLimitRelStopArray[index].Value;
                // Plain numeric cast to the MAC FailMask enum, so the parameter values must line
                // up with it.
                offsets[index].FailMask = (BriroDor.MAC.Sem.FailMask)offsetLimitFailMaskArray[index].Value;
            }
        }

        /// <summary>
        /// Copies single offset frequency limits to mac interface.
        /// </summary>
        /// <param name="offsets">Offset mac interface parameters.</param>
        /// <param name="radioDeviceIndex">Radio device.</param>
        /// <param name="offsetFreqDefineArray">Offset frequency definition parameter array.</param>
        /// <param name="chanSpan">Channel span parameter array.</param>
        /// <param name="offsetSideArray">Offset sides parameter array.</param>
        /// <param name="offsetStateArray">Offset state parameter array.</param>
        /// <param name="offsetStartFrequencyArray">Offset start frequency parameter array.</param>
        /// <param name="offsetStopFrequencyArray">Offset stop frequency parameter array.</param>
        /// <param name="offsetMeasBWArray">Offset meas bandwidth parameter array.</param>
        /// <param name="offsetResolutionBWArray">Offset resolution bandwidth parameter array.</param>
        /// <param name="index">Index of current offset.</param>
        /// <returns>State of the current offset.</returns>
        protected virtual bool SetMacOffsetFrequency(OffsetParameters[] offsets,
                                                    int radioDeviceIndex,
                                                    IEnumParameterArray offsetFreqDefineArray,
                                                    IFrequencyParameterArray chanSpan,
                                                    IEnumParameterArray offsetSideArray,
                                                    IBooleanParameterArray offsetStateArray,
                                                    IFrequencyParameterArray offsetStartFrequencyArray,
                                                    IFrequencyParameterArray offsetStopFrequencyArray,
                                                    IIntParameterArray offsetMeasBWArray,
                                                    IFrequencyParameterArray offsetResolutionBWArray,
                                                    int index)
        {
            // The state is read once and used both as the MAC state and as the return value.
            bool state = offsetStateArray[index].Value;
            
            // Numeric cast to the MAC OffsetSide enum.
            offsets[index].OffsetSide = (BriroDor.MAC.Sem.OffsetSide)offsetSideArray[index].Value;
            offsets[index].State = state;

            // Out parameters filled by SemUtilities from start, stop, channel span, measurement
            // bandwidth, RBW and the device's frequency-definition mode.
            double relativeStartFreq;
            double relativeStopFreq;

            // Calculate the start and stop frequencies from the relative/absolute frequency array
            SemUtilities.CalcRelativeStartAndStopFreq(offsetStartFrequencyArray[index].Value,
                                                      offsetStopFrequencyArray[index].Value,
                                                      chanSpan[radioDeviceIndex].Value,
                                                      offsetMeasBWArray[index].Value,
                                                      offsetResolutionBWArray[index].Value,
                                                      (OffsetFreqDefineType)offsetFreqDefineArray[radioDeviceIndex].Value,
                                                      out relativeStartFreq,
                                                      out relativeStopFreq);
            
            // The derived frequencies, not the raw parameter values, become the offset's MAC start
            // and stop.
            offsets[index].StartFreq = relativeStartFreq;
            offsets[index].StopFreq = relativeStopFreq;
            // Reset to zero on every setup, so an earlier value in the table never carries over.
            offsets[index].NegFreqDelta = 0.0;
            return state;
        }

        /// <summary>
        /// Initializes the merge trace calculation parameters.
        /// </summary>
        /// <param name="offsets">Offset mac interface parameters.</param>
        private void InitMergeTraceParams(ref OffsetParameters[] offsets)
        {
            // Picks the sweep-point array for trace lengths; it uses the same test as
            // SetMacOffsetParameters, so lengths match the arrays that filled the table.
            bool isBTS = m_Device.Value == RadioDevice.BTS;

            for (int offsetIndex = 0; offsetIndex < m_numberOfOffsets; offsetIndex++)
            {
                // With a measurement bandwidth above one RBW, the range is widened by half of
                // (MeasBw - 1) RBWs on each side. For example, start 2.515 MHz, stop 4.5 MHz,
                // MeasBw 3 and ResBw 30 kHz give an extension of 2 × 30 kHz × 0.5 = 30 kHz, so
                // 2.485 MHz to 4.53 MHz with a span of 2.045 MHz.
                if (offsets[offsetIndex].MeasBw > 1)
                {
                    offsets[offsetIndex].StartFreqMultiRbw = offsets[offsetIndex].StartFreq - 
                                                           (offsets[offsetIndex].MeasBw - 1) * 
                                                           offsets[offsetIndex].ResBw * 0.5;
                    offsets[offsetIndex].StopFreqMultiRbw = offsets[offsetIndex].StopFreq + 
                                                          (offsets[offsetIndex].MeasBw - 1) * 
                                                          offsets[offsetIndex].ResBw * 0.5;
                    // In this branch only the multi-RBW fields are written and Span keeps whatever
                    // value it already had.
                    offsets[offsetIndex].SpanForMultiRbw = offsets[offsetIndex].StopFreqMultiRbw -
                                                         offsets[offsetIndex].StartFreqMultiRbw;
                }
                else
                {
                    // For MeasBw of one or less, only Span is written and the multi-RBW fields
                    // keep their previous values.
                    offsets[offsetIndex].Span = offsets[offsetIndex].StopFreq - offsets[offsetIndex].StartFreq;
                }

                if (isBTS)
                {
                    // Offset i takes sweep-point entry i + 1, so entry 0 is never read here.
                    offsets[offsetIndex].CalcTraceLength = m_sweepPointsBts[offsetIndex + 1].Value;
                }
                else
                {
                    offsets[offsetIndex].CalcTraceLength = m_sweepPointsMs[offsetIndex + 1].Value;
                }
            }
        }
    }
}
