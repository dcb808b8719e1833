/*
 * Multi-carrier ACP setup in which boundaries, base frequencies and total carrier width come from
 * the current entry of the "CarrierInfoCollection" data object instead of a single carrier width.
 * Initialize has to run first, because it looks up that collection. The power-reference type
 * selected on the measurement is mapped onto the ACP interface. The manual power and PSD
 * references are then read per radio device from dictionary arrays.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements.Acpr;
    using BriroDor.MAC;
    using BriroDor.MAC.Sequencer;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;

    class FlexCapMcAcpMeasurement : FlexCapAcpMeasurement
    {
        /// <summary>
        /// Null until Initialize runs; every boundary and base-frequency calculation dereferences
        /// it.
        /// </summary>
        protected IMcAcpCarrierInfoCollection _carrierInfoCollection;

        public FlexCapMcAcpMeasurement(AcpInterface acpInterface)
            : base(acpInterface)
        {
        }

        protected override void Initialize()
        {
            base.Initialize();

            _carrierInfoCollection = DataDictionary.SafeGet<IMcAcpCarrierInfoCollection>("CarrierInfoCollection");
        }

        /// <summary>
        /// Both boundaries are read straight from the carrier info, so the 0 passed as width has no
        /// effect on them.
        /// </summary>
        protected override void OnSetupForCalcBoundaryFreq(RadioDevice deviceSelection, out double upperSideBoundaryFreq, out double lowerSideBoundaryFreq)
        {
            lowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(0);
            upperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(0);
        }

        protected override void OnSetupForPowerRefType(RadioDevice deviceSelection)
        {
            AcpInterface acpInterface = m_MacInterface as AcpInterface;

            // Each type sets the interface's reference selection and auto mode. A type not listed
            // leaves both as they were.
            PowerRefTypeStateFactory.PowerRefType type = (PowerRefTypeStateFactory.PowerRefType)CarrierPowerRefType.Value;
            if (type == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier)
            {
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.Automatic;
                acpInterface.ReferenceAutoMode = false;
            }
            else if (type == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrier)
            {
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.MaximumCarrier;
                acpInterface.ReferenceAutoMode = true;
            }
            else if (type == PowerRefTypeStateFactory.PowerRefType.CarrierIndex)
            {
                // When power reference type is specified carrier index, 
                // referenceAutoMode should be set true 
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.Carrier;
                // Automatic reference is on here, so the interface follows the carrier marked as
                // the reference in the channel table.
                acpInterface.ReferenceAutoMode = true;
            }
            else if (type == PowerRefTypeStateFactory.PowerRefType.Manual)
            {
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.Manual;
                // Manual is the one listed type that turns automatic reference off.
                acpInterface.ReferenceAutoMode = false;
            }
            else if (type == PowerRefTypeStateFactory.PowerRefType.MaxPwrCarrierInSubBlock)
            {
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.MaximumCarrier;
                acpInterface.ReferenceAutoMode = true;
            }
            else if (type == PowerRefTypeStateFactory.PowerRefType.AggregatedChanBandwidth)
            {
                // Same interface settings as CarrierIndex; the aggregated-channel entry built by
                // the LTE-Advanced subclass is then the carrier marked as the reference.
                acpInterface.PowerRefType = (AclrPowerRefTypeSelection)AclrPowerRefType.Carrier;
                acpInterface.ReferenceAutoMode = true;
            }

            // The manual power and PSD values are written for every type, not only for Manual.
            acpInterface.PowerReference = GetManualPowerReference(deviceSelection);
            acpInterface.PsdReference = GetManualPsdReferenceInDbmPerHz(deviceSelection);
        }

        /// <summary>
        /// The overloads without arguments use the measurement's current device selection.
        /// </summary>
        protected double GetManualPowerReference()
        {
            return GetManualPowerReference(m_deviceSelection);
        }

        protected double GetManualPowerReference(RadioDevice deviceSelection)
        {
            IAmplitudeParameterArray parameterArray = DataDictionary.SafeGet<IAmplitudeParameterArray>("AcpPowerReferenceArray");
            // The array is indexed by the device enum's integer value, one stored reference per
            // device.
            double power = parameterArray[(int)deviceSelection].Value;

            return power;
        }

        protected double GetManualPsdReferenceInDbmPerHz()
        {
            return GetManualPsdReferenceInDbmPerHz(m_deviceSelection);
        }

        /// <summary>
        /// The stored value is converted to dBm/Hz when the PSD unit is dBm/MHz. Example: -30
        /// dBm/MHz becomes -90 dBm/Hz, because 1 MHz is 60 dB above 1 Hz.
        /// </summary>
        protected double GetManualPsdReferenceInDbmPerHz(RadioDevice deviceSelection)
        {
            IDoubleParameterArray paramArray = DataDictionary.SafeGet<IDoubleParameterArray>("AcpPsdReferenceArray");

            double psd = paramArray[(int)deviceSelection].Value;

            // Values in any other PSD unit are returned as stored.
            if ((PowerSpectralDensityUnit)this.m_psdUnit.Value == PowerSpectralDensityUnit.dBm_MHz)
            {
                psd -= 60.0;
            }
            return psd;
        }

        protected override double CalcTotalCarrierWidth()
        {
            double globalUpperSideBoundaryFreq = CalcUpperSideBoundaryFrequency(0);
            double globalLowerSideBoundaryFreq = CalcLowerSideBoundaryFrequency(0);

            // Example: a lower boundary of 1900 MHz and an upper boundary of 1980 MHz give a total
            // carrier width of 80 MHz.
            double totalCarrierWidth = globalUpperSideBoundaryFreq - globalLowerSideBoundaryFreq;

            return totalCarrierWidth;
        }

        protected override double CalcUpperSideBoundaryFrequency(double totalCarrierWidth)
        {
            // The boundary is taken from the current carrier info for the selected
            // offset-frequency definition.
            return _carrierInfoCollection.CurrentCarrierInfo.UpperSideBoundaryFreq((OffsetFreqDefineType)OffsetFreqDefine.Value);
        }

        protected override double CalcLowerSideBoundaryFrequency(double totalCarrierWidth)
        {
            return _carrierInfoCollection.CurrentCarrierInfo.LowerSideBoundaryFreq((OffsetFreqDefineType)OffsetFreqDefine.Value);
        }

        protected override double CalcUpperSideBaseFrequency(double upperSideBoundaryFreq)
        {
            // Moves half of the upper carrier's channel spacing inward. Example: a 2000 MHz
            // boundary with 20 MHz spacing gives 1990 MHz.
            return upperSideBoundaryFreq - _carrierInfoCollection.CurrentCarrierInfo.UpperCarrierChanSpacing / 2.0;
        }

        protected override double CalcLowerSideBaseFrequency(double lowerSideBoundaryFreq)
        {
            // Mirror of the upper case: half the lower carrier's spacing is added, so 1900 MHz
            // with 20 MHz spacing gives 1910 MHz.
            return lowerSideBoundaryFreq + _carrierInfoCollection.CurrentCarrierInfo.LowerCarrierChanSpacing / 2.0;
        }

    }  // FlexCapMcAcpMeasurement

}  // namespace BriroDor.Measurements.FlexibleCaptureMeasurement
