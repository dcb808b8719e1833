/*
 * Turns the ACP parameters held in the parameter dictionaries into a configuration on an
 * AcpInterface for a flexible-capture measurement. Initialize caches parameter handles once.
 * SetupToMac then records the radio device, picks the BS or MS offset arrays, copies the limits,
 * sweep settings and a filter-dependent noise bandwidth ratio, and sets the power reference. It
 * next computes the edges of the carrier block, adds one channel entry per carrier, and places
 * twelve offset entries (offsets A to F, lower and upper) relative to the outermost carrier
 * centers before handing the table to the interface. m_deviceSelection, the offset handles and the
 * two base frequencies are written during SetupToMac, and the helpers and BS/MS properties read
 * them, so those helpers depend on that call having run in its set order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;


using Keysight.SA.Data;
using Keysight.SA.FrameworkCommon;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.Utils;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// The class declares neither m_Dict, DataDictionary, m_MacInterface nor m_ParentMode, so it
    /// gets them from FlexCapLeasedMeasurementBase. Most values are read through those dictionaries
    /// each time they are needed rather than being copied into fields.
    /// </summary>
    class FlexCapAcpMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Cap applied by NumberOfCarriers alone: a stored count of 15 reads back as 12, and a
        /// count of 8 reads back as 8. The setup loops read m_numberOfCarriers directly.
        /// </summary>
        public const int MAX_SUPPORTED_CARRIER_NUMBER = 12;

        /// <summary>
        /// Ratio written to NoiseBandwidthRatio when Resolution Bandwidth Shape is neither Gaussian
        /// nor Flattop. The next two constants cover those two shapes. The fields are static but
        /// not readonly, and nothing in this class writes them.
        /// </summary>
        private static double NoiseBW_Factor_Default = 1.06;
        private static double FFT_NormFactor_Flattop = 1.013;
        private static double FFT_NormFactor_Guassian = 1.0559;

        /// <summary>
        /// Center of the highest carrier: the upper boundary minus half the last carrier's spacing.
        /// SetupToMac zeroes it, OnSetupForCarrierParams sets it, and
        /// CalculateOffsetCenterFrequency reads it for positive-side offsets.
        /// </summary>
        protected double m_upperSideBaseFrequency;
        /// <summary>
        /// Center of the lowest carrier: the lower boundary plus half of carrier 0's spacing. It
        /// has the same lifecycle as the upper field and is the origin for negative-side offset
        /// centers.
        /// </summary>
        protected double m_lowerSideBaseFrequency;

        // params
        private IIntParameterArray m_numberOfCarriers;
        /// <summary>
        /// Raw measurement type enum, exposed after a cast through the MeasType property and sent
        /// to the interface in SetupToMac.
        /// </summary>
        private IEnumParameter m_MeasType;
        /// <summary>
        /// Copied from the parent mode at the start of SetupToMac. CarrierSpacing,
        /// CarrierPwrPresent, CarrierMethodSelection and the other switching properties read it, so
        /// they reflect the device of the most recent SetupToMac call.
        /// </summary>
        protected RadioDevice m_deviceSelection;
        protected IEnumParameter m_measurementMethodSelection;
        private IBooleanParameterArray m_powerReferenceModeArray;
        private IAmplitudeParameterArray m_powerReferenceArray;
        protected IEnumParameter m_psdUnit;
        private IDoubleParameterArray m_psdReferenceArray;
        /// <summary>
        /// Per-device reference carrier number, counted from 1. OnSetupForCarrierParams marks
        /// carrier i as the reference when this value equals i + 1.
        /// </summary>
        protected IIntParameterArray m_referenceCarrierArray;
        protected IFrequencyParameterArray m_referenceCarrierFrequencyArray;
        protected IBooleanParameterArray m_referenceCarrierFrequencyStateArray;
        private IBooleanParameterArray m_referenceCarrierModeArray;
        /// <summary>
        /// Fetched in Initialize and checked there only by a debug assertion. SetupToMac and
        /// LimitTest dereference it without further checks.
        /// </summary>
        private IBooleanParameter m_limitTest;
        private IAmplitudeParameterArray m_offsetAbsLimitArrayBS;
        private IAmplitudeParameterArray m_offsetAbsLimitArrayMS;
        private IEnumParameterArray m_offsetFailConditionArrayBS;
        private IEnumParameterArray m_offsetFailConditionArrayMS;
        private IRelativeAmplitudeParameterArray positiveOffsetLimitArrayBS;
        private IRelativeAmplitudeParameterArray negativeOffsetLimitArrayBS;
        private IRelativeAmplitudeParameterArray positiveOffsetLimitArrayMS;
        private IRelativeAmplitudeParameterArray negativeOffsetLimitArrayMS;
        private IRelativeAmplitudeParameterArray psdRelativeLimitArrayBS;
        private IRelativeAmplitudeParameterArray psdRelativeLimitArrayMS;
        protected IEnumParameter m_filterType;

        // offset params
        private IBooleanParameterArray OffsetFrequencyState;
        /// <summary>
        /// OffsetFrequencyState, this field and the other offset handles down to OffsetFilterAlpha
        /// are not set in Initialize. SetupToMac fills them from either the BS or the MS parameter
        /// arrays, and until that first call they are null for IsOffsetEnable,
        /// CalculateOffsetCenterFrequency and SetupChannelParameters.
        /// </summary>
        private IEnumParameterArray OffsetSide;
        /// <summary>
        /// A single enum element rather than an array. SetupToMac takes element 0 of
        /// AcpOffsetFreqDefineArray for BS and element 1 for MS, and every offset's center
        /// calculation switches on this one value.
        /// </summary>
        protected IEnumParameter OffsetFreqDefine;
        private IFrequencyParameterArray OffsetIntegrationBandWidth;
        private IFrequencyParameterArray OffsetFrequency;
        private IBooleanParameterArray OffsetRbwMode;
        private IFrequencyParameterArray OffsetRbwHW;
        private IFrequencyParameterArray OffsetVideoBandwidth;
        private IEnumParameterArray OffsetFilterType;
        private IBooleanParameterArray OffsetMethod;
        private IDoubleParameterArray OffsetFilterAlpha;

        /// <summary>
        /// Reassigned each time CarrierPowerRefType is read; nothing else in this class writes it.
        /// </summary>
        protected IEnumParameterArray m_powerRefTypeArray;     

		/// <summary>
		/// Does no work beyond passing the fixed measurement name and the interface to the base.
		/// Parameter handles are fetched later in Initialize.
		/// </summary>
		public FlexCapAcpMeasurement(AcpInterface acpInterface)
            : base("ACP", acpInterface)
		{
		}

		// commands/params used here
        //  Center Frequency
        //  Resolution Band Width
        //  AcpCarrierSpacingArray_BS
        //  AcpCarrierSpacingArray_MS
        //  AcpNumberOfCarriers
        //  AcpMeasurementType
        //  Video Bandwidth
        //  AcpMeasurementMethod
        //  PSD Unit
        //  AcpCarrierPowerPresentArrayBS
        //  AcpCarrierPowerPresentArrayMS
        //  AcpCarrierMeasurementNoiseBandwidthArray_BS
        //  AcpCarrierMeasurementNoiseBandwidthArray_MS
        //  AcpCarrierMethodArray_BS
        //  PowerReferenceType
        //  PSD Reference
        //  AcpFilterAlphaArray_BS
        //  AcpFilterAlphaArray_MS
        //  AcpPowerReferenceModeArray
        //  Power Reference
        //  AcpReferenceCarrierArray
        //  AcpReferenceCarrierModeArray
        //  AcpReferenceCarrierFrequencyArray
        //  AcpReferenceCarrierFrequencyStateArray
        //  Resolution Bandwidth Shape
        //  AcpLimitTest
        //  AcpOffsetAbsoluteLimitArrayBS
        //  AcpOffsetAbsoluteLimitArrayMS
        //  AcpOffsetFailConditionArrayBS
        //  AcpOffsetFailConditionArrayMS
        //  AcpPositiveOffsetLimitArrayBS
        //  AcpNegativeOffsetLimitArrayBS
        //  AcpPositiveOffsetLimitArrayMS
        //  AcpNegativeOffsetLimitArrayMS
        //  AcpOffsetPsdRelativeLimitArrayMS
        //  AcpOffsetPsdRelativeLimitArrayBS
        //  AcpOffsetMethodArray
        //  Resolution Bandwidth Shape
        //  AcpOffsetFrequencyStateArrayBS
        //  AcpOffsetSideArrayBS
        //  AcpOffsetFreqDefineArray
        //  AcpOffsetFrequencyArray_BS
        //  AcpOffsetIntegrationBandwidthArray_BS
        //  AcpOffsetResolutionBandwidthModeArrayBS
        //  AcpOffsetResolutionBandwidthArrayHW_BS
        //  AcpOffsetVideoBandwidthArray_BS
        //  AcpOffsetFilterTypeArrayBS
        //  AcpOffsetMethodArrayBS
        //  AcpOffsetFilterAlphaArrayBS
        //  AcpOffsetFrequencyStateArrayMS
        //  AcpOffsetSideArrayMS
        //  AcpOffsetFreqDefineArray
        //  AcpOffsetFrequencyArray_MS
        //  AcpOffsetIntegrationBandwidthArray_MS
        //  AcpOffsetResolutionBandwidthModeArrayMS
        //  AcpOffsetResolutionBandwidthArrayHW_MS
        //  AcpOffsetVideoBandwidthArray_MS
        //  AcpOffsetFilterTypeArrayMS
        //  AcpOffsetMethodArrayMS
        //  AcpOffsetFilterAlphaArrayMS
        protected override void Initialize()
		{
            // Each lookup uses an as cast, so a key whose parameter has a different type gives a
            // null field instead of an exception here. Apart from m_limitTest, which is asserted
            // below, such a null shows up only when the field is first dereferenced during setup.
            m_numberOfCarriers = m_Dict["AcpNumberOfCarriers"] as IIntParameterArray;
            m_MeasType = m_Dict["AcpMeasurementType"] as IEnumParameter;
            m_measurementMethodSelection = m_Dict["AcpMeasurementMethod"] as IEnumParameter;
            m_powerReferenceModeArray = m_Dict["AcpPowerReferenceModeArray"] as IBooleanParameterArray;
            m_powerReferenceArray = m_Dict["AcpPowerReferenceArray"] as IAmplitudeParameterArray;
            m_psdUnit = m_Dict["PSD Unit"] as IEnumParameter;
            m_psdReferenceArray = m_Dict["AcpPsdReferenceArray"] as IDoubleParameterArray;
            // These four lookups use DataDictionary instead of m_Dict. The reference-carrier
            // handles feed the IsReference and ReferenceToIndex values in OnSetupForCarrierParams
            // and the mode test in OnSetupForPowerRefType.
            m_referenceCarrierArray = DataDictionary["AcpReferenceCarrierArray"] as IIntParameterArray;
            m_referenceCarrierModeArray = DataDictionary["AcpReferenceCarrierModeArray"] as IBooleanParameterArray;
            m_referenceCarrierFrequencyArray = DataDictionary["AcpReferenceCarrierFrequencyArray"] as IFrequencyParameterArray;
            m_referenceCarrierFrequencyStateArray = DataDictionary["AcpReferenceCarrierFrequencyStateArray"] as IBooleanParameterArray;
            m_filterType = DataDictionary["Resolution Bandwidth Shape"] as IEnumParameter;
            m_limitTest = m_Dict["AcpLimitTest"] as IBooleanParameter;
            AssertUtil.DebugAssert("SequenceAnalyzer", m_limitTest != null, "Couldn't get Limit Test", "");
            m_offsetAbsLimitArrayBS = m_Dict["AcpOffsetAbsoluteLimitArrayBS"] as IAmplitudeParameterArray;
            m_offsetAbsLimitArrayMS = m_Dict["AcpOffsetAbsoluteLimitArrayMS"] as IAmplitudeParameterArray;
            m_offsetFailConditionArrayBS = m_Dict["AcpOffsetFailConditionArrayBS"] as IEnumParameterArray;
            m_offsetFailConditionArrayMS = m_Dict["AcpOffsetFailConditionArrayMS"] as IEnumParameterArray;
            positiveOffsetLimitArrayBS = m_Dict["AcpPositiveOffsetLimitArrayBS"] as IRelativeAmplitudeParameterArray;
            negativeOffsetLimitArrayBS = m_Dict["AcpNegativeOffsetLimitArrayBS"] as IRelativeAmplitudeParameterArray;
            positiveOffsetLimitArrayMS = m_Dict["AcpPositiveOffsetLimitArrayMS"] as IRelativeAmplitudeParameterArray;
            negativeOffsetLimitArrayMS = m_Dict["AcpNegativeOffsetLimitArrayMS"] as IRelativeAmplitudeParameterArray;
            psdRelativeLimitArrayMS = m_Dict["AcpOffsetPsdRelativeLimitArrayMS"] as IRelativeAmplitudeParameterArray;
            psdRelativeLimitArrayBS = m_Dict["AcpOffsetPsdRelativeLimitArrayBS"] as IRelativeAmplitudeParameterArray;
		}

        /// <summary>
        /// Pushes the whole ACP configuration onto the interface on each call. The order matters:
        /// the device is captured first because every BS/MS property reads m_deviceSelection;
        /// boundaries are computed before carriers; and the carrier step sets the base frequencies
        /// that SetupChannelParameters needs to place offsets. A new Hashtable is built on every
        /// call, so repeated setups never reuse keys in Hashtable.Add.
        /// </summary>
        public override void SetupToMac()
        {
            // If m_MacInterface is not an AcpInterface, the as cast gives null and the first
            // write, to acpI.LimitTest, throws.
            AcpInterface acpI = m_MacInterface as AcpInterface;
            RadioDevice deviceSelection = m_ParentMode.RadioDevice;
            this.m_deviceSelection = deviceSelection;

            // Any device value other than BS takes the MS branch here. GetDeviceSelectedObject
            // throws for such values, and the BS/MS properties return null for them.
            if (m_deviceSelection == RadioDevice.BS)
            {
                OffsetFrequencyState = m_Dict["AcpOffsetFrequencyStateArrayBS"] as IBooleanParameterArray;
                OffsetSide = m_Dict["AcpOffsetSideArrayBS"] as IEnumParameterArray;
                OffsetFreqDefine = (m_Dict["AcpOffsetFreqDefineArray"] as IEnumParameterArray)[0];
                OffsetFrequency = m_Dict["AcpOffsetFrequencyArray_BS"] as IFrequencyParameterArray;
                OffsetIntegrationBandWidth = m_Dict["AcpOffsetIntegrationBandwidthArray_BS"] as IFrequencyParameterArray;
                OffsetRbwMode = m_Dict["AcpOffsetResolutionBandwidthModeArrayBS"] as IBooleanParameterArray;
                OffsetRbwHW = m_Dict["AcpOffsetResolutionBandwidthArrayHW_BS"] as IFrequencyParameterArray;
                OffsetVideoBandwidth = m_Dict["AcpOffsetVideoBandwidthArray_BS"] as IFrequencyParameterArray;
                OffsetFilterType = m_Dict["AcpOffsetFilterTypeArrayBS"] as IEnumParameterArray;
                OffsetMethod = m_Dict["AcpOffsetMethodArrayBS"] as IBooleanParameterArray;
                OffsetFilterAlpha = m_Dict["AcpOffsetFilterAlphaArrayBS"] as IDoubleParameterArray;
            }
            else
            {
                OffsetFrequencyState = m_Dict["AcpOffsetFrequencyStateArrayMS"] as IBooleanParameterArray;
                OffsetSide = m_Dict["AcpOffsetSideArrayMS"] as IEnumParameterArray;
                OffsetFreqDefine = (m_Dict["AcpOffsetFreqDefineArray"] as IEnumParameterArray)[1];
                OffsetFrequency = m_Dict["AcpOffsetFrequencyArray_MS"] as IFrequencyParameterArray;
                OffsetIntegrationBandWidth = m_Dict["AcpOffsetIntegrationBandwidthArray_BS"] as IFrequencyParameterArray;
                OffsetIntegrationBandWidth = m_Dict["AcpOffsetIntegrationBandwidthArray_MS"] as IFrequencyParameterArray;
                OffsetRbwMode = m_Dict["AcpOffsetResolutionBandwidthModeArrayMS"] as IBooleanParameterArray;
                OffsetRbwHW = m_Dict["AcpOffsetResolutionBandwidthArrayHW_MS"] as IFrequencyParameterArray;
                OffsetVideoBandwidth = m_Dict["AcpOffsetVideoBandwidthArray_MS"] as IFrequencyParameterArray;
                OffsetFilterType = m_Dict["AcpOffsetFilterTypeArrayMS"] as IEnumParameterArray;
                OffsetMethod = m_Dict["AcpOffsetMethodArrayMS"] as IBooleanParameterArray;
                OffsetFilterAlpha = m_Dict["AcpOffsetFilterAlphaArrayMS"] as IDoubleParameterArray;
            }

            // Limits for both devices are sent whatever device is selected. Each
            // SetParameterArrayToMac call receives the parameter array together with the
            // interface's current array, and its return value replaces that array.
            acpI.LimitTest = m_limitTest.Value;
            acpI.OffsetAbsLimitArrayBS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(m_offsetAbsLimitArrayBS, acpI.OffsetAbsLimitArrayBS);
            acpI.OffsetAbsLimitArrayMS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(m_offsetAbsLimitArrayMS, acpI.OffsetAbsLimitArrayMS);
            acpI.OffsetFailConditionArrayBS = FlexCapCommonFunctions.SetParameterArrayToMac<int>(m_offsetFailConditionArrayBS, acpI.OffsetFailConditionArrayBS);
            acpI.OffsetFailConditionArrayMS = FlexCapCommonFunctions.SetParameterArrayToMac<int>(m_offsetFailConditionArrayMS, acpI.OffsetFailConditionArrayMS);
            acpI.PositiveOffsetLimitArrayBS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(positiveOffsetLimitArrayBS, acpI.PositiveOffsetLimitArrayBS);
            acpI.NegativeOffsetLimitArrayBS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(negativeOffsetLimitArrayBS, acpI.NegativeOffsetLimitArrayBS);
            acpI.PositiveOffsetLimitArrayMS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(positiveOffsetLimitArrayMS, acpI.PositiveOffsetLimitArrayMS);
            acpI.NegativeOffsetLimitArrayMS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(negativeOffsetLimitArrayMS, acpI.NegativeOffsetLimitArrayMS);
            acpI.PsdRelativeLimitArrayBS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(psdRelativeLimitArrayBS, acpI.PsdRelativeLimitArrayBS);
            acpI.PsdRelativeLimitArrayMS = FlexCapCommonFunctions.SetParameterArrayToMac<double>(psdRelativeLimitArrayMS, acpI.PsdRelativeLimitArrayMS);

            // Sweep settings are read through SafeGet on every setup and are not cached by
            // Initialize, so they reflect the current parameter values.
            acpI.Span = m_Dict.SafeGet<IFrequencyParameter>("Span").Value;
            acpI.ResolutionBW = m_Dict.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
            acpI.VideoBW = m_Dict.SafeGet<IFrequencyParameter>("Video Bandwidth").Value;
            // The interface receives the shape as the name string of the enum member.
            // NoiseBandwidthRatio below is derived from the same parameter.
            acpI.ResolutionBWType = ((FilterType)m_Dict.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value).ToString();
            acpI.DetectorMode = (Detector)DDUtil.ExtractEnumVal(m_Dict, "Detector");

            // Maps the shape to a ratio: Gaussian gives 1.0559 and Flattop gives 1.013. Any other
            // value trips the debug assertion and falls back to 1.06 instead of throwing, so
            // release builds continue with the default.
            FilterType ft = (FilterType)(m_Dict["Resolution Bandwidth Shape"] as IEnumParameter).Value;
            double resBWCorrFactor;
            switch (ft)
            {
                case FilterType.Gaussian:
                    resBWCorrFactor = FFT_NormFactor_Guassian;
                    break;
                case FilterType.Flattop:
                    resBWCorrFactor = FFT_NormFactor_Flattop;
                    break;
                default:
                    AssertUtil.DebugAssert("SequenceAnalyzer",
                        false, "Unexpected FilterType","");
                    resBWCorrFactor = NoiseBW_Factor_Default;
                    break;
            }
            acpI.NoiseBandwidthRatio = resBWCorrFactor;
            // MeasType casts the raw enum value without a range check, so an out-of-range stored
            // value reaches the interface as it is.
            acpI.MeasurementType = this.MeasType;
            // The PSD unit is read again here, although m_psdUnit holds the same key.
            // OnSetupForPowerRefType uses the cached handle to decide on the PSD reference offset.
            acpI.PsdUnit = (PowerSpectralDensityUnit)m_Dict.SafeGet<IEnumParameter>("PSD Unit").Value;

            // SA-10464
            List<double> boundaryFreqList = new List<double>();
            // Starting at the infinities means the first enabled lower-side offset always raises
            // the lower bound and the first enabled upper-side offset always lowers the upper
            // bound. If no offset on a side is enabled, that side's bound stays infinite.
            double lowerOffsetBoundary = double.NegativeInfinity;
            double upperOffsetBoundary = double.PositiveInfinity;

            // Called before the channel tables are built. It sets ReferenceAutoMode, PowerRefType,
            // PowerReference and PsdReference, and because it is virtual a subclass can replace
            // that reference logic.
            OnSetupForPowerRefType(deviceSelection);

            // Integration is sent to the interface as IBW, and every other selection is passed
            // through by casting the same raw value. The carrier and offset builders still test
            // the raw selection for Integration when they choose video bandwidths.
            switch ((AclrEnumMeasurementMethod)m_measurementMethodSelection.Value)
            {
                case AclrEnumMeasurementMethod.Integration:
                    acpI.MeasurementMethod = AclrEnumMeasurementMethod.IBW; // SA-36497: actual meas method is IBW
                    break;
                default:
                    acpI.MeasurementMethod = (AclrEnumMeasurementMethod)m_measurementMethodSelection.Value;
                    break;
            }

            // Forced off on every setup without consulting any parameter.
            acpI.NoiseCorrection = false; // SA-29875

            // call + or - wings as A (lower wing) and B
            Hashtable channelParametersTable = new Hashtable();

            #region Setup Channel Parameters


            // These initial zeros are overwritten because the out parameters must be assigned by
            // OnSetupForCalcBoundaryFreq. Example: center 1 GHz and two carriers spaced 5 MHz give
            // an upper boundary of 1.005 GHz and a lower boundary of 0.995 GHz.
            double upperSideBoundaryFreq = 0;
            double lowerSideBoundaryFreq = 0;
            OnSetupForCalcBoundaryFreq(deviceSelection,
                                       out upperSideBoundaryFreq,
                                       out lowerSideBoundaryFreq);

            // Reset before the carrier step so values from a previous setup cannot survive into
            // this one. If an override of OnSetupForCarrierParams does not set them, the offsets
            // are placed relative to 0 Hz.
            m_upperSideBaseFrequency = 0;
            m_lowerSideBaseFrequency = 0;
            // Adds entries Carrier0 to CarrierN-1 to the table and two band-edge frequencies per
            // carrier to boundaryFreqList, then sets both base frequencies.
            OnSetupForCarrierParams(deviceSelection, 
                                    upperSideBoundaryFreq, 
                                    lowerSideBoundaryFreq,
                                    channelParametersTable, 
                                    boundaryFreqList);

            // Adds twelve offset entries, two for each of offsets A to F, and narrows the two ref
            // bounds. It must follow the carrier step because every offset center is measured from
            // the base frequencies set there.
            SetupChannelParameters(channelParametersTable,
                                   ref lowerOffsetBoundary,
                                   ref upperOffsetBoundary);

            #endregion

            // The table is attached only after all carrier and offset entries are in it. The
            // one-button center frequency comes from the CenterFrequency property, which
            // subclasses can override.
            acpI.ChannelParametersTable = channelParametersTable;
            acpI.OneButtonMeasurementCentreFrequency = CenterFrequency.Value;
        }

        /// <summary>
        /// Returns the BS or the MS argument according to m_deviceSelection, and throws
        /// InvalidDataException for any other device value. It only chooses between the arguments
        /// and does not check them for null.
        /// </summary>
        protected T GetDeviceSelectedObject<T>(T paramBs, T paramMs) where T : class
        {
            switch (m_deviceSelection)
            {
                case RadioDevice.BS:
                    return (paramBs);
                case RadioDevice.MS:
                    return (paramMs);
                default:
                    throw new InvalidDataException("Unexpected device value.");
            }
        }

        /// <summary>
        /// True when the offset's state element is on and its side parameter covers the requested
        /// side, with Both covering either side. Example: side parameter Pos with query Neg gives
        /// false, and side parameter Both with query Pos gives true. When the state is off it
        /// returns false without looking at offsetSide, so even a query of Both passes silently.
        /// When the state is on, a query of Both or any value other than Neg or Pos throws
        /// ArgumentException after the debug assertion.
        /// </summary>
        private static bool IsOffsetEnable(BriroDor.Measurements.Acpr.Offset offsetSelection, BriroDor.Measurements.Acpr.OffsetSideSelection offsetSide, IEnumParameterArray offsetSideParams, IBooleanParameterArray offsetStateParams)
        {
            bool isEnable = false;

            if (offsetStateParams[(int)offsetSelection].Value == true)
            {
                BriroDor.Measurements.Acpr.OffsetSideSelection offsetSideSelection = (BriroDor.Measurements.Acpr.OffsetSideSelection)offsetSideParams[(int)offsetSelection].Value;
                switch (offsetSide)
                {
                    case BriroDor.Measurements.Acpr.OffsetSideSelection.Neg:
                        if (offsetSideSelection == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                            offsetSideSelection == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                        {
                            isEnable = true;
                        }
                        break;
                    case BriroDor.Measurements.Acpr.OffsetSideSelection.Pos:
                        if (offsetSideSelection == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                            offsetSideSelection == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                        {
                            isEnable = true;
                        }
                        break;
                    case BriroDor.Measurements.Acpr.OffsetSideSelection.Both:
                    default:
                        AssertUtil.DebugAssert("AcprMeasurement.IsOffsetEnable", false,
                            "Invalid Argument",
                            "offsetSide must be Neg or Pos. But actual value was : " + offsetSide);
                        throw new ArgumentException("Invalid Argument: offsetSide = " + offsetSide);
                }
            }

            return isEnable;
        }

        /// <summary>
        /// Binds the static check to the device-specific arrays chosen in SetupToMac, so it depends
        /// on that call having assigned OffsetSide and OffsetFrequencyState.
        /// </summary>
        protected bool IsOffsetEnable(BriroDor.Measurements.Acpr.Offset offsetSelection, BriroDor.Measurements.Acpr.OffsetSideSelection offsetSide)
        {
            IEnumParameterArray offsetSideParam = OffsetSide;
            IBooleanParameterArray offsetState = OffsetFrequencyState;
            return IsOffsetEnable(offsetSelection, offsetSide, offsetSideParam, offsetState);
        }

        /// <summary>
        /// Negative-side centers are measured downward from m_lowerSideBaseFrequency and
        /// positive-side centers upward from m_upperSideBaseFrequency. Example on the negative side
        /// with base 997.5 MHz, first spacing 5 MHz, offset 5 MHz and integration bandwidth 3.84
        /// MHz: OffsetCenter gives 992.5; LowerWingStart gives 997.5 − (5 + 1.92) = 990.58;
        /// CarrierEdge gives 997.5 − 2.5 − 5 = 990; NextCarrierEdge gives 997.5 − 2.5 − 6.92 =
        /// 988.08 MHz. A side of Both or another value throws ArgumentException, and an unknown
        /// define type throws InvalidOperationException.
        /// </summary>
        protected double CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset offsetSelection, BriroDor.Measurements.Acpr.OffsetSideSelection offsetSide)
        {
            switch (offsetSide)
            {
                case BriroDor.Measurements.Acpr.OffsetSideSelection.Neg:
                    switch ((OffsetFreqDefineType)OffsetFreqDefine.Value)
                    {
                        case OffsetFreqDefineType.OffsetCenter:
                            return (m_lowerSideBaseFrequency - OffsetFrequency[(int)offsetSelection].Value);
                        case OffsetFreqDefineType.LowerWingStart:
                            return (m_lowerSideBaseFrequency - (OffsetFrequency[(int)offsetSelection].Value +
                                                                OffsetIntegrationBandWidth[(int)offsetSelection].Value / 2));
                        case OffsetFreqDefineType.CarrierEdge:
                            // On the lower side, carrier 0 is adjacent, so the half-spacing that
                            // moves the origin from the carrier center out to the carrier edge
                            // uses CarrierSpacing[0].
                            return (m_lowerSideBaseFrequency - (CarrierSpacing[0].Value / 2) - OffsetFrequency[(int)offsetSelection].Value);
                        case OffsetFreqDefineType.NextCarrierEdge:
                            return (m_lowerSideBaseFrequency - (CarrierSpacing[0].Value / 2) - (OffsetFrequency[(int)offsetSelection].Value + OffsetIntegrationBandWidth[(int)offsetSelection].Value / 2));
                        default:
                            AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false,
                                "Unknown OffsetFreqDefineType",
                                "Unknown OffsetFreqDefineType : " + OffsetFreqDefine.Value);
                            throw new InvalidOperationException("Unknown OffsetFreqDefineType : " + OffsetFreqDefine.Value);
                    }
                case BriroDor.Measurements.Acpr.OffsetSideSelection.Pos:
                    // Captured only to index m_numberOfCarriers. The last carrier's spacing is at
                    // index count − 1, so these edge modes expect at least one carrier.
                    RadioDevice deviceSelection = m_deviceSelection;
                    switch ((OffsetFreqDefineType)OffsetFreqDefine.Value)
                    {
                        case OffsetFreqDefineType.OffsetCenter:
                            return (m_upperSideBaseFrequency + OffsetFrequency[(int)offsetSelection].Value);
                        case OffsetFreqDefineType.LowerWingStart:
                            return (m_upperSideBaseFrequency + (OffsetFrequency[(int)offsetSelection].Value +
                                                                OffsetIntegrationBandWidth[(int)offsetSelection].Value / 2));
                        case OffsetFreqDefineType.CarrierEdge:
                            // Mirror of the lower-side CarrierEdge case. Example: upper base
                            // 1002.5 MHz, last spacing 5 MHz and offset 5 MHz give 1002.5 + 2.5 +
                            // 5 = 1010 MHz.
                            return (m_upperSideBaseFrequency + (CarrierSpacing[m_numberOfCarriers[(int)deviceSelection].Value - 1].Value / 2) + OffsetFrequency[(int)offsetSelection].Value);
                        case OffsetFreqDefineType.NextCarrierEdge:
                            return (m_upperSideBaseFrequency + (CarrierSpacing[m_numberOfCarriers[(int)deviceSelection].Value - 1].Value / 2) + (OffsetFrequency[(int)offsetSelection].Value + OffsetIntegrationBandWidth[(int)offsetSelection].Value / 2));
                        default:
                            AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false,
                                "Unknown OffsetFreqDefineType",
                                "Unknown OffsetFreqDefineType : " + OffsetFreqDefine.Value);
                            throw new InvalidOperationException("Unknown OffsetFreqDefineType : " + OffsetFreqDefine.Value);
                    }
                case BriroDor.Measurements.Acpr.OffsetSideSelection.Both:
                default:
                    AssertUtil.DebugAssert("AcprMeasurement.CalculateOffsetCenterFrequency", false,
                        "Invalid Argument",
                        "offsetSide must be Neg or Pos. But actual value was : " + offsetSide);
                    throw new ArgumentException("Invalid Argument: offsetSide = " + offsetSide);
            }
        }

        /// <summary>
        /// Builds the same record for each of offsets A to F on each side: enable flag, center,
        /// integration bandwidth, RBW mode and value, VBW, filter type and RRC settings, all
        /// indexed by the offset enum. Entries are added even when disabled, with IsEnable false.
        /// The ref bounds end as the highest upper edge among enabled lower-side offsets and the
        /// lowest lower edge among enabled upper-side offsets.
        /// </summary>
        private void SetupChannelParameters(Hashtable channelParametersTable,
                                            ref double lowerOffsetBoundary, 
                                            ref double upperOffsetBoundary)
        {
            #region ChannelA
            // Channel A - Negative Side Offset ............................................................................
            AcpChannelParameters chA = new AcpChannelParameters();
            // Keys follow the offset letter and side, not the local variable: chA and chB are
            // offset A, chC and chD are offset B, and so on to chK and chL for offset F.
            // Hashtable.Add throws on a repeated key, so every name here and in the carrier
            // entries must stay unique.
            chA.Name = "ChannelA_Lower";
            chA.IsLeftSideOffset = true;
            // The boolean test further down repeats this same state-and-side rule inline, so
            // changing one without the other would make the bounds disagree with the enable flags.
            chA.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.A, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chA.IsCarrier = false;
            chA.IsReference = false;
            chA.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            chA.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.A, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);                        
            chA.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chA.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chA.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            // In Integration mode the VBW comes from the detector rule in CalcVbw_RbwMethod
            // applied to the integration bandwidth. Otherwise the offset's own video bandwidth
            // parameter is used.
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chA.VideoBW = CalcVbw_RbwMethod(chA.IntegBW);
            }
            else
            {
                chA.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            }
            // The cast works on the numeric value, so the parameter's filter enum and
            // AclrEnum.FilterType must keep matching numbers for the mapping to hold.
            chA.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chA.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chA.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            channelParametersTable.Add(chA.Name, chA);


            // For an enabled lower-side offset centered at 992.5 MHz with 3.84 MHz bandwidth, the
            // upper edge is 994.42 MHz. lowerOffsetBoundary keeps the largest such edge, which is
            // the one closest to the carriers.
            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.A].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.A].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.A].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    double tempBoundaryFreq = chA.CenterFrequency + chA.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelB
            // Channel B - Positive Side Offset ............................................................................
            AcpChannelParameters chB = new AcpChannelParameters();
            // Upper twin of the offset A entry: the same offset A parameters, but centered on the
            // positive side and flagged IsRightSideOffset instead of IsLeftSideOffset.
            chB.Name = "ChannelA_Upper";
            chB.IsRightSideOffset = true;
            chB.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.A, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chB.IsCarrier = false;
            chB.IsReference = false;
            chB.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            // The positive side is measured from m_upperSideBaseFrequency. With upper base 1002.5
            // MHz and OffsetCenter mode at 5 MHz, this entry lands at 1007.5 MHz.
            chB.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.A, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chB.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chB.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chB.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chB.VideoBW = CalcVbw_RbwMethod(chB.IntegBW);
            }
            else
            {
                chB.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            }
            chB.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chB.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            chB.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.A].Value;
            channelParametersTable.Add(chB.Name, chB);


            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.A].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.A].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.A].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // Lower edge of an upper-side offset. For example, a center of 1007.5 MHz with
                    // 3.84 MHz bandwidth gives 1005.58 MHz, and upperOffsetBoundary keeps the
                    // smallest such edge.
                    double tempBoundaryFreq = chB.CenterFrequency - chB.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region Channel C
            // Channel C - Negative Side Offset ............................................................................
            AcpChannelParameters chC = new AcpChannelParameters();
            // Offset B begins here. The record is built as for offset A, except that every
            // parameter index is Offset.B.
            chC.Name = "ChannelB_Lower";
            chC.IsLeftSideOffset = true;
            chC.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.B, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chC.IsCarrier = false;
            chC.IsReference = false;
            chC.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            // With OffsetCenter mode, a lower base of 997.5 MHz and a 10 MHz offset B, this center
            // is 987.5 MHz.
            chC.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.B, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chC.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chC.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chC.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chC.VideoBW = CalcVbw_RbwMethod(chC.IntegBW);
            }
            else
            {
                chC.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            }
            chC.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chC.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chC.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            channelParametersTable.Add(chC.Name, chC);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.B].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.B].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.B].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    // Only raises the bound. If offset A's edge at 994.42 MHz is already stored,
                    // an offset B edge at 989.42 MHz leaves it unchanged.
                    double tempBoundaryFreq = chC.CenterFrequency + chC.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelD
            // Channel D - Positive Side Offset ............................................................................
            AcpChannelParameters chD = new AcpChannelParameters();
            // Offset B's upper entry. Its key ends in _Upper to match the lower entry above, and
            // the variable letter D plays no part in the key.
            chD.Name = "ChannelB_Upper";
            chD.IsRightSideOffset = true;
            chD.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.B, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chD.IsCarrier = false;
            chD.IsReference = false;
            chD.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            chD.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.B, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chD.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chD.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chD.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chD.VideoBW = CalcVbw_RbwMethod(chD.IntegBW);
            }
            else
            {
                chD.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            }
            chD.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chD.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            chD.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.B].Value;
            channelParametersTable.Add(chD.Name, chD);


            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.B].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.B].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.B].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // Example: a 10 MHz offset B above a 1002.5 MHz base, centered at 1012.5 MHz
                    // with 3.84 MHz bandwidth, gives 1010.58 MHz. This is larger than an offset A
                    // edge of 1005.58, so the bound stays at the offset A edge.
                    double tempBoundaryFreq = chD.CenterFrequency - chD.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelE
            // Channel E - Negative Side Offset ............................................................................
            AcpChannelParameters chE = new AcpChannelParameters();
            // Offset C's lower entry. Like every offset entry it has IsCarrier false, so
            // carrier-only flags such as IsReference stay false here.
            chE.Name = "ChannelC_Lower";
            chE.IsLeftSideOffset = true;
            chE.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.C, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chE.IsCarrier = false;
            chE.IsReference = false;
            chE.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            chE.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.C, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chE.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.C].Value; 
            chE.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chE.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chE.VideoBW = CalcVbw_RbwMethod(chE.IntegBW);
            }
            else
            {
                chE.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            }
            chE.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chE.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chE.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            channelParametersTable.Add(chE.Name, chE);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.C].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.C].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.C].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    // The enable test reads OffsetFrequencyState and OffsetSide for offset C.
                    // Those are the device-specific arrays assigned in SetupToMac, not the BS
                    // arrays.
                    double tempBoundaryFreq = chE.CenterFrequency + chE.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelF
            // Channel F - Positive Side Offset ............................................................................
            AcpChannelParameters chF = new AcpChannelParameters();
            // Offset C's upper entry, keyed ChannelC_Upper.
            chF.Name = "ChannelC_Upper";
            chF.IsRightSideOffset = true;
            chF.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.C, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chF.IsCarrier = false;
            chF.IsReference = false;
            chF.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            chF.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.C, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chF.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chF.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chF.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chF.VideoBW = CalcVbw_RbwMethod(chF.IntegBW);
            }
            else
            {
                chF.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            }
            chF.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chF.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.C].Value;
            chF.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.C].Value;            
            channelParametersTable.Add(chF.Name, chF);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.C].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.C].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.C].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // A disabled offset, or one whose side parameter is Neg, skips this block, so
                    // it cannot move the upper bound even though its entry was still added to the
                    // table.
                    double tempBoundaryFreq = chF.CenterFrequency - chF.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelG
            // Channel G - Negative Side Offset ............................................................................
            AcpChannelParameters chG = new AcpChannelParameters();
            // Offset D's lower entry. Its VBW, filter and RRC values come from the offset D
            // elements of the arrays chosen for the current device.
            chG.Name = "ChannelD_Lower";
            chG.IsLeftSideOffset = true;
            chG.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.D, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chG.IsCarrier = false;
            chG.IsReference = false;
            chG.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            chG.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.D, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chG.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chG.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chG.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chG.VideoBW = CalcVbw_RbwMethod(chG.IntegBW);
            }
            else
            {
                chG.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            }
            chG.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chG.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chG.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            channelParametersTable.Add(chG.Name, chG);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.D].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.D].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.D].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    // Each lower-side check compares against the value already carried in from the
                    // earlier offsets, so the order of offsets has no effect on the final maximum.
                    double tempBoundaryFreq = chG.CenterFrequency + chG.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelH
            // Channel H - Positive Side Offset ............................................................................
            AcpChannelParameters chH = new AcpChannelParameters();
            // Offset D's upper entry, keyed ChannelD_Upper.
            chH.Name = "ChannelD_Upper";
            chH.IsRightSideOffset = true;
            chH.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.D, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chH.IsCarrier = false;
            chH.IsReference = false;
            chH.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            chH.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.D, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chH.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chH.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chH.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chH.VideoBW = CalcVbw_RbwMethod(chH.IntegBW);
            }
            else
            {
                chH.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            }
            chH.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chH.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            chH.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.D].Value;
            channelParametersTable.Add(chH.Name, chH);


            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.D].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.D].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.D].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // As with the earlier upper-side checks, the order of offsets does not change
                    // the final minimum.
                    double tempBoundaryFreq = chH.CenterFrequency - chH.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelI
            // Channel I - Negative Side Offset ............................................................................
            AcpChannelParameters chI = new AcpChannelParameters();
            // Offset E's lower entry, keyed ChannelE_Lower. Offset E's elements of every offset
            // array must exist for the current device, or these reads fail.
            chI.Name = "ChannelE_Lower";
            chI.IsLeftSideOffset = true;
            chI.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.E, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chI.IsCarrier = false;
            chI.IsReference = false;
            chI.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            chI.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.E, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chI.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chI.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chI.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chI.VideoBW = CalcVbw_RbwMethod(chI.IntegBW);
            }
            else
            {
                chI.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            }
            chI.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chI.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chI.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            channelParametersTable.Add(chI.Name, chI);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.E].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.E].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.E].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    // Same running maximum as above, now including offset E's upper edge when that
                    // offset is enabled on the negative side.
                    double tempBoundaryFreq = chI.CenterFrequency + chI.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelJ
            // Channel J - Positive Side Offset ............................................................................
            AcpChannelParameters chJ = new AcpChannelParameters();
            // Offset E's upper entry, keyed ChannelE_Upper.
            chJ.Name = "ChannelE_Upper";
            chJ.IsRightSideOffset = true;
            chJ.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.E, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chJ.IsCarrier = false;
            chJ.IsReference = false;
            chJ.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            chJ.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.E, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chJ.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chJ.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chJ.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chJ.VideoBW = CalcVbw_RbwMethod(chJ.IntegBW);
            }
            else
            {
                chJ.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            }
            chJ.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chJ.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            chJ.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.E].Value;
            channelParametersTable.Add(chJ.Name, chJ);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.E].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.E].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.E].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // Same running minimum, now including offset E's lower edge when that offset
                    // is enabled on the positive side.
                    double tempBoundaryFreq = chJ.CenterFrequency - chJ.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelK
            // Channel K - Negative Side Offset ............................................................................
            AcpChannelParameters chK = new AcpChannelParameters();
            // Offset F's lower entry, keyed ChannelF_Lower. With it, the method adds its eleventh
            // entry to the table.
            chK.Name = "ChannelF_Lower";
            chK.IsLeftSideOffset = true;
            chK.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.F, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chK.IsCarrier = false;
            chK.IsReference = false;
            chK.IsCarrierPowerPresent = false; //put NO to make sure leaked power is measured
            chK.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.F, BriroDor.Measurements.Acpr.OffsetSideSelection.Neg);
            chK.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chK.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chK.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chK.VideoBW = CalcVbw_RbwMethod(chK.IntegBW);
            }
            else
            {
                chK.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            }
            chK.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chK.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chK.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            channelParametersTable.Add(chK.Name, chK);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.F].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.F].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.F].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                {
                    // The last lower-side check. After it, lowerOffsetBoundary is the highest
                    // upper edge among all enabled negative-side offsets, or negative infinity if
                    // there are none.
                    double tempBoundaryFreq = chK.CenterFrequency + chK.IntegBW / 2;
                    if (lowerOffsetBoundary < tempBoundaryFreq)
                    {
                        lowerOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion

            #region ChannelL
            // Channel L - Positive Side Offset ............................................................................
            AcpChannelParameters chL = new AcpChannelParameters();
            // Offset F's upper entry, the twelfth and final one added by this method.
            chL.Name = "ChannelF_Upper";
            chL.IsRightSideOffset = true;
            chL.IsEnable = IsOffsetEnable(BriroDor.Measurements.Acpr.Offset.F, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chL.IsCarrier = false;
            chL.IsReference = false;
            chL.IsCarrierPowerPresent = false; // put NO to make sure leaked power is measured
            chL.CenterFrequency = CalculateOffsetCenterFrequency(BriroDor.Measurements.Acpr.Offset.F, BriroDor.Measurements.Acpr.OffsetSideSelection.Pos);
            chL.IntegBW = OffsetIntegrationBandWidth[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chL.InfoBwMode = OffsetRbwMode[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chL.InfoBW = OffsetRbwHW[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
            {
                chL.VideoBW = CalcVbw_RbwMethod(chL.IntegBW);
            }
            else
            {
                chL.VideoBW = OffsetVideoBandwidth[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            }
            chL.FilterType = (BriroDor.MAC.AclrEnum.FilterType)OffsetFilterType[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chL.RrcFilterState = OffsetMethod[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            chL.RrcFilterAlpha = OffsetFilterAlpha[(int)BriroDor.Measurements.Acpr.Offset.F].Value;
            channelParametersTable.Add(chL.Name, chL);

            if (OffsetFrequencyState[(int)BriroDor.Measurements.Acpr.Offset.F].Value == true)
            {
                if ((BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.F].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                    (BriroDor.Measurements.Acpr.OffsetSideSelection)OffsetSide[(int)BriroDor.Measurements.Acpr.Offset.F].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                {
                    // The last upper-side check. After it, upperOffsetBoundary is the lowest lower
                    // edge among all enabled positive-side offsets, or positive infinity if there
                    // are none.
                    double tempBoundaryFreq = chL.CenterFrequency - chL.IntegBW / 2;
                    if (upperOffsetBoundary > tempBoundaryFreq)
                    {
                        upperOffsetBoundary = tempBoundaryFreq;
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Composes three virtual steps: the total width of all carriers, then the boundaries at
        /// the center frequency plus and minus half that width. The width step reads the device
        /// through m_deviceSelection, not through the deviceSelection argument.
        /// </summary>
        protected virtual void OnSetupForCalcBoundaryFreq(RadioDevice deviceSelection,
                                                          out double upperSideBoundaryFreq,
                                                          out double lowerSideBoundaryFreq)
        {
            double totalCarrierWidth = 0;
            totalCarrierWidth = CalcTotalCarrierWidth();
            upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(totalCarrierWidth);
            lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(totalCarrierWidth);
        }

        /// <summary>
        /// Sums the spacings of carriers 0 to count − 1. Spacings of 5, 5 and 10 MHz give 20 MHz,
        /// and a count of 0 gives 0, which puts both boundaries at the center frequency.
        /// </summary>
        protected virtual double CalcTotalCarrierWidth()
        {
            double totalCarrierWidth = 0;
            for (int i = 0; i < m_numberOfCarriers[(int)m_deviceSelection].Value; i++)
            {
                totalCarrierWidth += CarrierSpacing[i].Value;
            }
            return totalCarrierWidth;
        }

        /// <summary>
        /// Example: a 1 GHz center with a 20 MHz total width gives 1.010 GHz.
        /// </summary>
        protected virtual double CalcUpperSideBoundaryFrequency(double totalCarrierWidth)
        {
            double upperSideBoundaryFreq = 0;
            upperSideBoundaryFreq = CenterFrequency.Value + (totalCarrierWidth / 2);
            return upperSideBoundaryFreq;
        }

        /// <summary>
        /// Example: a 1 GHz center with a 20 MHz total width gives 0.990 GHz.
        /// </summary>
        protected virtual double CalcLowerSideBoundaryFrequency(double totalCarrierWidth)
        {
            double lowerSideBoundaryFreq = 0;
            lowerSideBoundaryFreq = CenterFrequency.Value - (totalCarrierWidth / 2);
            return lowerSideBoundaryFreq;
        }

        /// <summary>
        /// Center of the last carrier: the boundary minus half its spacing, so 1010 MHz with a last
        /// spacing of 10 MHz gives 1005 MHz. OnSetupForCarrierParams in this class computes the
        /// same value inline rather than calling this method.
        /// </summary>
        protected virtual double CalcUpperSideBaseFrequency(double upperSideBoundaryFreq)
        {
            double upperSideBaseFrequency = 0;
            upperSideBaseFrequency = upperSideBoundaryFreq - (CarrierSpacing[m_numberOfCarriers[(int)m_deviceSelection].Value - 1].Value / 2);
            return upperSideBaseFrequency;
        }

        /// <summary>
        /// Center of the first carrier: the boundary plus half its spacing, so 990 MHz with a first
        /// spacing of 5 MHz gives 992.5 MHz. Like the upper version, this method is overridable but
        /// not called by the setup path in this class.
        /// </summary>
        protected virtual double CalcLowerSideBaseFrequency(double lowerSideBoundaryFreq)
        {
            double lowerSideBaseFrequency = 0;
            lowerSideBaseFrequency = lowerSideBoundaryFreq + (CarrierSpacing[0].Value / 2);
            return lowerSideBaseFrequency;
        }

        /// <summary>
        /// Each carrier's left edge is the lower boundary plus the spacings of all earlier
        /// carriers, and its center is that edge plus half its own spacing. Example with a lower
        /// boundary of 990 MHz and spacings of 5, 5 and 10 MHz: the edges are 990, 995 and 1000,
        /// and the centers are 992.5, 997.5 and 1005 MHz. After the loop, the method writes the two
        /// base-frequency fields that offset placement depends on.
        /// </summary>
        protected virtual void OnSetupForCarrierParams(RadioDevice deviceSelection, 
                                                       double upperSideBoundaryFreq,
                                                       double lowerSideBoundaryFreq,
                                                       System.Collections.Hashtable carrierParamTable,
                                                       List<double> carrierBoundaryFreqList)
        {
            for (int i = 0; i < m_numberOfCarriers[(int)deviceSelection].Value; i++)
            {
                // The inner loop below sums the spacings from zero for each carrier, so tempFreq
                // is the carrier's left edge with no running total carried across iterations.
                double tempFreq = lowerSideBoundaryFreq;
                for (int j = 0; j < i; j++)
                {
                    tempFreq = tempFreq + CarrierSpacing[j].Value;
                }

                AcpChannelParameters channel = new AcpChannelParameters();
                // The names Carrier0, Carrier1 and so on cannot collide with the
                // ChannelX_Lower/Upper offset keys that are later added to the same table.
                channel.Name = "Carrier" + i;
                channel.IsEnable = true;
                channel.IsCarrier = true;
                channel.CarrierIndex = i;
                // The reference number is counted from 1: a stored value of 2 makes Carrier1 the
                // reference. Every carrier also receives that stored value unchanged as
                // ReferenceToIndex.
                channel.IsReference = m_referenceCarrierArray[(int)deviceSelection].Value == (i + 1) ? true : false;
                channel.ReferenceToIndex = m_referenceCarrierArray[(int)deviceSelection].Value;
                // Yes maps to true and any other value maps to false. The array is chosen by
                // device through CarrierPwrPresent.
                channel.IsCarrierPowerPresent = ((YesNoType)CarrierPwrPresent[i].Value == YesNoType.Yes) ? true : false;
                // Both outermost flags are cleared for every carrier, and nothing in this method
                // marks a carrier as leftmost or rightmost.
                channel.IsLeftmostCarrier = false;
                channel.IsRightmostCarrier = false;
                channel.CenterFrequency = tempFreq + CarrierSpacing[i].Value / 2;
                // Carriers integrate over their measurement noise bandwidth, which can differ from
                // their spacing. The spacing is used only to position the carrier centers.
                channel.IntegBW = CarrierMeasurementNoiseBandwidth[i].Value;
                // Unlike the offsets, carriers get a fixed mode of true and a bandwidth of 0.0
                // instead of per-carrier RBW parameters.
                channel.InfoBwMode = true;
                channel.InfoBW = 0.0;
                // Outside Integration mode the carrier VBW is sent as 0.0, whereas the offsets
                // send their own VBW parameters.
                if ((AclrEnum.MeasurementMethod)m_measurementMethodSelection.Value == AclrEnum.MeasurementMethod.Integration)
                {
                    channel.VideoBW = CalcVbw_RbwMethod(channel.IntegBW);
                }
                else
                {
                    channel.VideoBW = 0.0;
                }
                // Uses the shape handle cached in Initialize. Unlike SetupToMac, an unexpected
                // shape here falls back to Gaussian silently, with no assertion.
                FilterType ft = (FilterType)m_filterType.Value;
                switch (ft)
                {
                    case FilterType.Gaussian:
                        channel.FilterType = AclrEnum.FilterType.Gaussian;
                        break;
                    case FilterType.Flattop:
                        channel.FilterType = AclrEnum.FilterType.Flattop;
                        break;
                    default:
                        channel.FilterType = AclrEnum.FilterType.Gaussian;
                        break;
                }
                // RRC filtering is on only when this carrier's method is RRC. The alpha is sent
                // either way.
                channel.RrcFilterState = ((BriroDor.Measurements.Acpr.CarrierMethod)CarrierMethodSelection[i].Value == BriroDor.Measurements.Acpr.CarrierMethod.RRC) ? true : false;
                channel.RrcFilterAlpha = CarrierFilterAlpha[i].Value;
                carrierParamTable.Add(channel.Name, channel);

                // Records the carrier's measured band edges, lower then upper. A center of 992.5
                // MHz with a 3.84 MHz noise bandwidth adds 990.58 and 994.42 MHz, so the list
                // grows by two values per carrier.
                carrierBoundaryFreqList.Add(tempFreq + CarrierSpacing[i].Value / 2 - CarrierMeasurementNoiseBandwidth[i].Value / 2);
                carrierBoundaryFreqList.Add(tempFreq + CarrierSpacing[i].Value / 2 + CarrierMeasurementNoiseBandwidth[i].Value / 2);
            }

            // Set after the loop, from the boundaries and the outermost spacings only. Boundaries
            // of 1010 and 990 MHz with a last spacing of 10 MHz and a first spacing of 5 MHz give
            // bases of 1005 and 992.5 MHz. These values must exist before SetupChannelParameters
            // runs.
            m_upperSideBaseFrequency = upperSideBoundaryFreq - (CarrierSpacing[m_numberOfCarriers[(int)deviceSelection].Value - 1].Value / 2);
            m_lowerSideBaseFrequency = lowerSideBoundaryFreq + (CarrierSpacing[0].Value / 2);
        }

        /// <summary>
        /// If the power reference mode is off, the type is Absolute. If it is on, the
        /// reference-carrier mode picks ReferenceCarrier, and otherwise ReferenceFrequency is used.
        /// The mode and reference arrays are fetched again through SafeGet, while the
        /// reference-carrier mode uses the handle cached in Initialize.
        /// </summary>
        protected virtual void OnSetupForPowerRefType(RadioDevice deviceSelection)
        {
            AcpInterface acpI = m_MacInterface as AcpInterface;

            // Where deviceSelection:
            //      0 is for BS
            //      1 is for MS
            IBooleanParameterArray powerReferenceModeArray = DataDictionary.SafeGet<IBooleanParameterArray>("AcpPowerReferenceModeArray");

            acpI.ReferenceAutoMode = powerReferenceModeArray[(int)deviceSelection].Value;
            if (powerReferenceModeArray[(int)deviceSelection].Value == false)
            {
                acpI.PowerRefType = AclrPowerRefTypeSelection.Absolute;
            }
            else
            {
                if (m_referenceCarrierModeArray[(int)deviceSelection].Value == true)
                {
                    acpI.PowerRefType = AclrPowerRefTypeSelection.ReferenceCarrier;
                }
                else
                {
                    acpI.PowerRefType = AclrPowerRefTypeSelection.ReferenceFrequency;
                }
            }

            IAmplitudeParameterArray powerReferenceArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            acpI.PowerReference = powerReferenceArray[(int)deviceSelection].Value;

            IDoubleParameterArray psdReferenceArray = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");
            // When the PSD unit is dBm_MHz, the stored reference is sent unchanged. For any other
            // unit it is lowered by 60 first, so a stored value of −20 is sent as −80.
            if ((PowerSpectralDensityUnit)m_psdUnit.Value == PowerSpectralDensityUnit.dBm_MHz)
            {
                acpI.PsdReference = psdReferenceArray[(int)deviceSelection].Value;
            }
            else
            {
                acpI.PsdReference = psdReferenceArray[(int)deviceSelection].Value - 60;
            }
        }

        /// <summary>
        /// Reads the device from the Radio Device parameter rather than from m_deviceSelection, so
        /// it works before SetupToMac and follows the parameter's current value. Any value other
        /// than BS uses the MS arrays. If that parameter is not an
        /// IEnumParameter&lt;RadioDevice&gt;, the as cast gives null and the Value read throws.
        /// </summary>
        public bool GetAcpChannelEnabled(int channel, bool isLower)
        {
            IBooleanParameterArray offsetStateParam = null;
            IEnumParameterArray offsetSideParam = null;

            IEnumParameter<RadioDevice> RadioDeviceParam = m_Dict["Radio Device"] as IEnumParameter<RadioDevice>;

            if (RadioDeviceParam.Value == RadioDevice.BS)
            {
                offsetStateParam = m_Dict["AcpOffsetFrequencyStateArrayBS"] as IBooleanParameterArray;
                offsetSideParam = m_Dict["AcpOffsetSideArrayBS"] as IEnumParameterArray;
            }
            else
            {
                offsetStateParam = m_Dict["AcpOffsetFrequencyStateArrayMS"] as IBooleanParameterArray;
                offsetSideParam = m_Dict["AcpOffsetSideArrayMS"] as IEnumParameterArray;
            }
            return GetAcpChannelEnabled(offsetStateParam, offsetSideParam, channel, isLower);
        }

        /// <summary>
        /// Same rule as the static IsOffsetEnable, but the side is passed as a bool, so there is no
        /// invalid side to reject and it never throws on that argument. If the state is off, it
        /// returns false without reading the side element.
        /// </summary>
        private bool GetAcpChannelEnabled(IBooleanParameterArray stateParamter, IEnumParameterArray offsetSideParameter, int channel, bool isLower)
        {
            bool isEnable = false;
            if (stateParamter[channel].Value == true)
            {
                if (isLower)
                {
                    if ((BriroDor.Measurements.Acpr.OffsetSideSelection)offsetSideParameter[channel].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                        (BriroDor.Measurements.Acpr.OffsetSideSelection)offsetSideParameter[channel].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Neg)
                    {
                        isEnable = true;
                    }
                }
                else
                {
                    if ((BriroDor.Measurements.Acpr.OffsetSideSelection)offsetSideParameter[channel].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Both ||
                        (BriroDor.Measurements.Acpr.OffsetSideSelection)offsetSideParameter[channel].Value == BriroDor.Measurements.Acpr.OffsetSideSelection.Pos)
                    {
                        isEnable = true;
                    }
                }
            }
            return isEnable;
        }

        /// <summary>
        /// Scales the integration bandwidth by a detector-dependent ratio: Normal gives 1, Peak
        /// gives 10, and any other detector gives 0.1. A 3.84 MHz bandwidth therefore gives 3.84
        /// MHz, 38.4 MHz or 384 kHz. The Detector parameter is looked up again for each comparison.
        /// </summary>
        protected double CalcVbw_RbwMethod(double integBw)
        {
            double ratioVbwRbw;
            // if detector = normal(0)
            if ((Detector)(m_Dict["Detector"] as IEnumParameter).Value == Detector.Normal)
            {
                ratioVbwRbw = 1;
            }
            // if detector = peak(1)
            else if ((Detector)(m_Dict["Detector"] as IEnumParameter).Value == Detector.Peak)
            {
                ratioVbwRbw = 10;
            }
            // any other detector
            else
            {
                ratioVbwRbw = 0.1;
            }

            double rtvbw = integBw * ratioVbwRbw;

            // Only the Peak ratio of 10 can satisfy this. For example, 1 MHz × 10 = 10 MHz is
            // above 3 MHz, so 50 MHz is returned, while 200 kHz × 10 = 2 MHz is returned
            // unchanged.
            if ((rtvbw > 3e6) && (ratioVbwRbw >= 10))
            {
                rtvbw = 5e7;
            }
            return rtvbw;
        }

        /// <summary>
        /// Casts the raw AcpMeasurementType value on each read. Nothing is cached, so the result
        /// follows the current parameter.
        /// </summary>
        public AclrMeasurementType MeasType
        {
            get { return (AclrMeasurementType)(m_MeasType.Value); }
        }

        /// <summary>
        /// Virtual, and both boundary calculations and the one-button center go through it, so an
        /// override moves every carrier and offset together.
        /// </summary>
        protected virtual IFrequencyParameter CenterFrequency
        {
            get { return m_Dict.SafeGet<IFrequencyParameter>("Center Frequency"); }
        }

        /// <summary>
        /// Picks the spacing array for the current device and returns null for any other device
        /// value. Callers index the result directly, so a null reaches them as an exception.
        /// </summary>
        private IFrequencyParameterArray CarrierSpacing
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return CarrierSpacingBS;
                    case RadioDevice.MS:
                        return CarrierSpacingMS;
                    default:
                        return null;
                }
            }
        }

        private IFrequencyParameterArray CarrierSpacingBS
        {
            get { return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_BS"); }
        }

        private IFrequencyParameterArray CarrierSpacingMS
        {
            get { return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierSpacingArray_MS"); }
        }

        /// <summary>
        /// Per-device Yes/No array consulted once per carrier when setting IsCarrierPowerPresent.
        /// It is null for devices other than BS or MS.
        /// </summary>
        private IEnumParameterArray CarrierPwrPresent
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayBS");
                    case RadioDevice.MS:
                        return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierPowerPresentArrayMS");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Per-device bandwidths that set each carrier's IntegBW and its two entries in the
        /// boundary list.
        /// </summary>
        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidth
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return CarrierMeasurementNoiseBandwidthBS;
                    case RadioDevice.MS:
                        return CarrierMeasurementNoiseBandwidthMS;
                    default:
                        return null;
                }
            }
        }

        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidthBS
        {
            get { return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_BS"); }
        }

        public IFrequencyParameterArray CarrierMeasurementNoiseBandwidthMS
        {
            get { return DataDictionary.SafeGet<IFrequencyParameterArray>("AcpCarrierMeasurementNoiseBandwidthArray_MS"); }
        }

        /// <summary>
        /// Per-device method array. Only the RRC value turns on a carrier's RRC filter in
        /// OnSetupForCarrierParams.
        /// </summary>
        public IEnumParameterArray CarrierMethodSelection
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return CarrierMethodSelectionBS;
                    case RadioDevice.MS:
                        return CarrierMethodSelectionMS;
                    default:
                        return null;
                }
            }
        }

        public IEnumParameterArray CarrierMethodSelectionBS
        {
            get { return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_BS"); }
        }

        public IEnumParameterArray CarrierMethodSelectionMS
        {
            get { return DataDictionary.SafeGet<IEnumParameterArray>("AcpCarrierMethodArray_MS"); }
        }

        /// <summary>
        /// Each read refetches the PowerReferenceType array into m_powerRefTypeArray before
        /// choosing element 0 for BS or element 1 for MS. Any other device returns null after that
        /// assignment.
        /// </summary>
        public IEnumParameter CarrierPowerRefType
        {
            get
            {
                m_powerRefTypeArray = DataDictionary.SafeGet<IEnumParameterArray>("PowerReferenceType");
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return m_powerRefTypeArray[0];
                    case RadioDevice.MS:
                        return m_powerRefTypeArray[1];
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Per-device alpha values copied into each carrier's RrcFilterAlpha whether or not RRC is
        /// selected.
        /// </summary>
        public IDoubleParameterArray CarrierFilterAlpha
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_BS");
                    case RadioDevice.MS:
                        return DataDictionary.SafeGet<IDoubleParameterArray>("AcpCarrierFilterAlphaArray_MS");
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Caps the selected device's count at MAX_SUPPORTED_CARRIER_NUMBER and throws
        /// InvalidDataException for a device that is neither BS nor MS.
        /// </summary>
        public int NumberOfCarriers
        {
            get
            {
                switch (m_deviceSelection)
                {
                    case RadioDevice.BS:
                        return Math.Min(m_numberOfCarriers[0].Value, MAX_SUPPORTED_CARRIER_NUMBER);
                    case RadioDevice.MS:
                        return Math.Min(m_numberOfCarriers[1].Value, MAX_SUPPORTED_CARRIER_NUMBER);
                    default:
                        throw new InvalidDataException("Unexpected device value.");
                }
            }
        }

        /// <summary>
        /// Casts the raw MeasurementMode value on each read. CarrierIndex reads it up to four times
        /// per access.
        /// </summary>
        public MeasMode MeasurementMode
        {
            get { return (MeasMode)DataDictionary.SafeGet<IEnumParameter>("MeasurementMode").Value; }
        }

        /// <summary>
        /// In MSR mode this reads the CarrierIndex array. In the LTE-Advanced FDD/TDD and NR5G
        /// modes it reuses the ACP reference carrier array, and any other mode gives null. Within
        /// either array, element 0 serves BS and element 1 serves MS.
        /// </summary>
        public IIntParameter CarrierIndex
        {
            get
            {
                if (MeasurementMode == MeasMode.MSR)
                {
                    IIntParameterArray CarrierIndexParam = DataDictionary.SafeGet<IIntParameterArray>("CarrierIndex");
                    switch (m_deviceSelection)
                    {
                        case RadioDevice.BS:
                            return CarrierIndexParam[0];
                        case RadioDevice.MS:
                            return CarrierIndexParam[1];
                        default:
                            return null;
                    }
                }
                else if (MeasurementMode == MeasMode.FDDLTEADV || MeasurementMode == MeasMode.TDDLTEADV || MeasurementMode == MeasMode.NR5G)
                {
                    IIntParameterArray AcpReferenceCarrierArray = DataDictionary.SafeGet<IIntParameterArray>("AcpReferenceCarrierArray");
                    switch (m_deviceSelection)
                    {
                        case RadioDevice.BS:
                            return AcpReferenceCarrierArray[0];
                        case RadioDevice.MS:
                            return AcpReferenceCarrierArray[1];
                        default:
                            return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reads the handle cached in Initialize. The value reflects the current parameter, not the
        /// value sent during the last SetupToMac call.
        /// </summary>
        public bool LimitTest
        {
            get { return m_limitTest.Value; }
        }
    }
}
