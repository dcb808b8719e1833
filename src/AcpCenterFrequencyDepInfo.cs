/*
 * Keeps the ACP centre frequency consistent with the carrier layout when the dependency resolver
 * processes a change to it. FirstChange turns on the reference carrier frequency state of the
 * active device. Adjust picks the same device (Base when the measurement mode is 0, otherwise the
 * device selection). If that device's state is on, Adjust only re-limits the centre frequency
 * against span and platform database. Otherwise it rebuilds the centre frequency from the
 * reference carrier frequency and that device's carrier spacings, using the two private spacing
 * sums.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependents: FixedCfStepDepInfo, SpanDepInfo, and 4 ReferenceCarrierState's.
    /// </summary>
    public class AcpCenterFrequencyDepInfo : DataObjDepInfo
    {
        IFrequencyParameter m_centerFrequency;
        IFrequencyParameter m_centerFrequencyUI;
        IFrequencyParameter m_cfStep;
        IFrequencyParameter m_span;
        /// <summary>
        /// Indexed by (int)RadioDevice, like the other per-device arrays here; Adjust reads the
        /// entry for the active device to choose between its two paths.
        /// </summary>
        IBooleanParameterArray m_referenceCarrierFrequencyStateArray;
        IFrequencyParameterArray m_referenceCarrierFrequencyArray;
        IFrequencyParameterArray m_carrierSpacingArrayBS;
        IFrequencyParameterArray m_carrierSpacingArrayMS;
        /// <summary>
        /// Carrier count per device; only TotalCarrierSpacing reads it, to bound its loop.
        /// </summary>
        IIntParameterArray m_numberOfCarriers;
        /// <summary>
        /// One-based reference carrier number per device, which is why Adjust subtracts 1 before
        /// indexing the spacing array.
        /// </summary>
        IIntParameterArray m_referenceCarrierNumberArray;
        IEnumParameter m_deviceSelection;
        Hashtable m_platformDatabase;
        /// <summary>
        /// A value of 0 forces the Base device in both FirstChange and Adjust, ignoring the device
        /// selection.
        /// </summary>
        MeasMode m_measMode;

        /// <summary>
        /// Initializes a new instance of the AcpCenterFrequencyDepInfo class.
        /// </summary>
        public AcpCenterFrequencyDepInfo(IFrequencyParameter centerFrequency,
                                            IFrequencyParameter centerFrequencyUI,
                                            IFrequencyParameter cfStep,
                                            IFrequencyParameter span,
                                            IBooleanParameterArray referenceCarrierFrequencyStateArray,
                                            IFrequencyParameterArray referenceCarrierFrequencyArray,
                                            IFrequencyParameterArray carrierSpacingArrayBS, IFrequencyParameterArray carrierSpacingArrayMS, IIntParameterArray numberOfCarriers, IIntParameterArray referenceCarrierNumberArray, IEnumParameter deviceSelection, Hashtable platformDatabase, MeasMode measMode)
        : base(centerFrequency, typeof(FixedCfStepDepInfo), typeof(SpanDepInfo),
         typeof(NumberOfCarriersDepInfo_BS), typeof(NumberOfCarriersDepInfo_MS),
           typeof(ReferenceCarrierFrequencyDepInfo_BS), typeof(ReferenceCarrierFrequencyDepInfo_MS))
        {
            _name = typeof(CenterFreqDepInfo).Name;
            this.m_centerFrequency = centerFrequency;
            this.m_centerFrequencyUI = centerFrequencyUI;
            this.m_cfStep = cfStep;
            this.m_span = span;
            this.m_referenceCarrierFrequencyStateArray = referenceCarrierFrequencyStateArray;
            this.m_referenceCarrierFrequencyArray = referenceCarrierFrequencyArray;
            this.m_carrierSpacingArrayBS = carrierSpacingArrayBS;
            this.m_carrierSpacingArrayMS = carrierSpacingArrayMS;
            this.m_numberOfCarriers = numberOfCarriers;
            this.m_referenceCarrierNumberArray = referenceCarrierNumberArray;
            this.m_deviceSelection = deviceSelection;
            m_measMode = measMode;
            this.m_platformDatabase = platformDatabase;
        }

        ///<summary>
        ///See <see cref="BaseInstigatorDepInfo.FirstChange()"/>
        ///</summary>
        public override void FirstChange()
        {
            // Any centre frequency change marks the reference carrier frequency state of the
            // device that Adjust uses as on.
            m_referenceCarrierFrequencyStateArray[((int)m_measMode) == 0 ? (int)RadioDevice.Base : (int)m_deviceSelection.Value].Value = true;
        }

        ///<summary>
        ///See <see cref="BaseInstigatorDepInfo.Adjust()"/>
        ///</summary>
        public override void Adjust()
        {
            // With no instigator recorded, Adjust changes nothing.
            if (_dependencyResolver.Instigator is null) { return; }

            RadioDevice radioDev = ((int)m_measMode) == 0 ? RadioDevice.Base : (RadioDevice)m_deviceSelection.Value;
            
            // When the state is on, the current centre frequency is kept and only limited, so no
            // spacing values are read.
            if (m_referenceCarrierFrequencyStateArray[(int)radioDev].Value) //if Reference carrier's state is on
            {
                FreqAdjUtilities.AdjustCenterFreq(m_centerFrequency, m_span, m_platformDatabase);
                return; //then just adjust the cf
            }

            // Defaults to the BS spacings, so a device value other than Base or Mobile still gets
            // an array.
            IFrequencyParameterArray carrierSpacingArray = m_carrierSpacingArrayBS;
            switch (radioDev)
            {
                case RadioDevice.Base:
                    carrierSpacingArray = m_carrierSpacingArrayBS;
                    break;
                case RadioDevice.Mobile:
                    carrierSpacingArray = m_carrierSpacingArrayMS;
                    break;
            }

            //else CF should be adjusted so that the RefCarrier is centered.
            double refCfBeforeAdjust = m_referenceCarrierFrequencyArray[(int)radioDev].Value -
                       carrierSpacingArray[m_referenceCarrierNumberArray[(int)radioDev].Value - 1].Value / 2;
            // Steps back over the spacings of all carriers before the reference to find the lower
            // edge of the first carrier.
            double whereToStart = refCfBeforeAdjust - SumOfCarrierSpacing(carrierSpacingArray, m_referenceCarrierNumberArray[(int)radioDev].Value);
            // Example: spacings 5, 5, 5 MHz, 3 carriers, reference carrier 2 at 1000 MHz gives
            // 1000 - 2.5 = 997.5, start 997.5 - 5 = 992.5, centre 992.5 + 15/2 = 1000 MHz.
            double cfCalc = whereToStart + TotalCarrierSpacing(carrierSpacingArray, (int)radioDev) / 2;
            //under the condition the the CF ends up being less than span/2
            //I didn't want to change the span to a negative value so I put a condition
            //to deal with that situation
            double temp = m_span.Value / 2;
            // Clamps the centre frequency to at least span/2 so the low edge, centre minus half
            // the span, does not go below zero; for example a span of 20 with a computed 4 gives
            // 10.
            m_centerFrequency.Value = (temp > cfCalc) ? temp : cfCalc;
            // Gives the centre frequency a fixed step equal to the current CF step value.
            m_centerFrequency.StepProvider = new ConstantStepProvider(m_cfStep.Value);
            // Same final limiting as the early-return path, applied after the recalculation.
            FreqAdjUtilities.AdjustCenterFreq(m_centerFrequency, m_span, m_platformDatabase);
        }

        /// <summary>
        /// Adds the spacings of the first m_numberOfCarriers[radioDev] carriers; the second
        /// argument is a device index, not a carrier count.
        /// </summary>
        private double TotalCarrierSpacing(IFrequencyParameterArray carrierSpacingArray, int radioDev)
        {
            double carrierSpacing = 0;
            for (int i = 0; i < m_numberOfCarriers[radioDev].Value; i++)
            {
                carrierSpacing += carrierSpacingArray[i].Value;
            }
            return carrierSpacing;
        }

        private double SumOfCarrierSpacing(IFrequencyParameterArray carrierSpacingArray, int uptoCarrierNumber)
        {
            double carrierSpacing = 0;

            // Stops one short of the reference carrier number, so reference 1 (or less) gives 0
            // and reference 3 adds indices 0 and 1.
            for (int i = 0; i < uptoCarrierNumber - 1; i++)
            {
                carrierSpacing += carrierSpacingArray[i].Value;
            }

            return carrierSpacing;
        }
    }
}
