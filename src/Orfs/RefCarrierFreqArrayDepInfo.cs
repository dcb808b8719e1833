/*
 * Fills RefCarrierFreqArray with each carrier's frequency relative to the midpoint of the carrier
 * group, using the same layout rules as the center offset calculation. The constructor fetches the
 * carrier count, interval array, allocation mode, break point, separation and BTS class from the
 * data dictionary. Adjust reads them on each call and writes the first NumOfCarriers entries of
 * the output array. Cumulative offsets from the first carrier are built, then shifted down by half
 * the total span so the group centers on zero.
 */
namespace BriroDor.Measurements.Orfs
{
    using System;

    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// A class to track the dependencies for the RefCarrierFreqArray
    /// </summary>
    public class RefCarrierFreqArrayDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The output array; Adjust writes indexes 0 to NumOfCarriers-1, so it must hold at least
        /// that many entries.
        /// </summary>
        private IFrequencyParameterArray m_frequencyParameterArray;
        private IIntParameter m_numOfCarriers;
        private IFrequencyParameterArray m_carrierIntervalArray;
        private IEnumParameter m_carrFreqAllocation;
        private IIntParameter m_carrFreqAllocBreakPoint;
        private IFrequencyParameter m_carrFreqAllocSeparation;
        private IEnumParameter m_btsClass;

        /// <summary>
        /// Superiors are given here as types, one per input Adjust reads; there is no reference
        /// carrier entry, since every carrier is written.
        /// </summary>
        private static Type[] m_superiors ={
                    typeof(GsmNumOfCarriersDepInfo),
             typeof(GsmCarrierIntervalArrayDepInfo),
                    typeof (GsmCarrierFreqAllocationDepInfo),
                    typeof(GsmCarrFreqAllocBreakPointDepInfo),
                    typeof (GsmCarrFreqAllocSeparationDepInfo),
                    typeof(GsmBtsClassDepInfo)
            };

        /// <summary>
        /// Initializes a new instance of the RefCarrierFreqArrayDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public RefCarrierFreqArrayDepInfo(IDataDictionary dict) : base(dict.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray"), m_superiors)
        {
            m_numOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            m_carrierIntervalArray = dict.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            m_carrFreqAllocation = dict.SafeGet<IEnumParameter>("CarrierFreqAllocation");
            m_carrFreqAllocBreakPoint = dict.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            m_carrFreqAllocSeparation = dict.SafeGet<IFrequencyParameter>("CarrierFreqAllocSeparation");
            m_frequencyParameterArray = dict.SafeGet<IFrequencyParameterArray>("RefCarrierFreqArray");
            m_btsClass = dict.SafeGet<IEnumParameter>("BtsClass");
        }

        #region Overrides of ParameterArrayDepInfo

        /// <summary>
        /// Computes the frequency of each carrier relative to the center of the carrier group
        /// </summary>
        public override void Adjust()
        {
            // A non-positive carrier count leaves the array untouched.
            if (m_numOfCarriers.Value <= 0)
                return;

            // The break-point layout applies only to a local BTS with several carriers and
            // non-symmetrical allocation.
            if (m_numOfCarriers.Value > 1 && (GsmBtsClass)m_btsClass.Value == GsmBtsClass.BtsLocal && (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonSymmetrical_200)                                    //<S-GSM TRX-17569>
            {
                double[] xFrequencyInterval = new double[m_numOfCarriers.Value];
                xFrequencyInterval[0] = 0;

                // The zero-filled array makes each += set the next cumulative offset from carrier
                // 1, reading NumOfCarriers-1 interval entries.
                for (int i = 0; i < m_numOfCarriers.Value - 1; i++)
                {
                    // The 1-based break point swaps in the separation for one gap. With 4
                    // carriers, break point 2, 200 kHz intervals and 1 MHz separation, the offsets
                    // are 0, 200 kHz, 1.2 MHz and 1.4 MHz.
                    if (i == m_carrFreqAllocBreakPoint.Value - 1)
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrFreqAllocSeparation.Value);
                    else
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrierIntervalArray[i].Value);
                }

                double CenterCarrierOffset = xFrequencyInterval[m_numOfCarriers.Value - 1] / 2;

                // Subtracting the 700 kHz half span gives -700, -500, 500 and 700 kHz; entry
                // RefCarrier-1 is the negative of the value CenterFreqOffsetDepInfo stores.
                for (int j = 0; j < m_numOfCarriers.Value; ++j)
                    m_frequencyParameterArray[j].Value = xFrequencyInterval[j] - CenterCarrierOffset;
            }
            else
            {
                // A wide-area BTS zeroes only entry 0; any other entries keep their earlier
                // values.
                if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.BtsWide)
                {
                    m_frequencyParameterArray[0].Value = 0;
                }
                else
                {
                    double[] xFrequencyInterval = new double[m_numOfCarriers.Value];
                    xFrequencyInterval[0] = 0;

                    // This is the same cumulative build, without the break point.
                    for (int i = 0; i < m_numOfCarriers.Value - 1; i++)
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrierIntervalArray[i].Value);

                    double CenterCarrierOffset = xFrequencyInterval[m_numOfCarriers.Value - 1] / 2;

                    // For example, 3 carriers at 200 kHz and 400 kHz spacing give offsets 0, 200
                    // and 600 kHz; the 300 kHz half span yields -300, -100 and 300 kHz. A single
                    // carrier gives 0.
                    for (int j = 0; j < m_numOfCarriers.Value; ++j)
                        m_frequencyParameterArray[j].Value = xFrequencyInterval[j] - CenterCarrierOffset;
                }
            }
        }
        #endregion

    }
}
