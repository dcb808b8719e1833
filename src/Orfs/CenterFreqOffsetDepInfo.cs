/*
 * Computes the CenterFrequencyOffset parameter from the GSM carrier layout when Adjust is called.
 * The constructor looks up the carrier count, interval array, reference carrier, allocation mode,
 * break point, separation and BTS class in the data dictionary and keeps them for Adjust. Adjust
 * places each carrier at a cumulative offset from the first one, takes the midpoint of the whole
 * span, and stores how far that midpoint lies from the reference carrier.
 */
namespace BriroDor.Measurements.Orfs
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// A class to track the dependencies for the CenterFreqOffset
    /// </summary>
    public class CenterFreqOffsetDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The value Adjust writes; the base class is given the same dictionary entry.
        /// </summary>
        private IFrequencyParameter m_centerFrequencyOffset;
        private IIntParameter m_numOfCarriers;
        private IFrequencyParameterArray m_carrierIntervalArray;
        private IIntParameter m_refCarrier;
        private IEnumParameter m_carrFreqAllocation;
        private IIntParameter m_carrFreqAllocBreakPoint;
        private IFrequencyParameter m_carrFreqAllocSeparation;
        private IEnumParameter m_btsClass;

        /// <summary>
        /// Superiors listed by name, one for each of the seven inputs Adjust reads, passed to the
        /// base along with this entry's own name.
        /// </summary>
        private static string[] m_superiors ={ "GsmNumOfCarriersDepInfo", "GsmCarrierIntervalArrayDepInfo","GsmRefCarrierDepInfo",
                        "GsmCarrierFreqAllocationDepInfo","GsmCarrFreqAllocBreakPointDepInfo","GsmCarrFreqAllocSeparationDepInfo","GsmBtsClassDepInfo" };

        /// <summary>
        /// Initializes a new instance of the CenterFreqOffsetDepInfo class
        /// </summary>
        /// <param name="dict">The data dictionary interface for the measurement</param>
        public CenterFreqOffsetDepInfo(IDataDictionary dict) : base(dict.SafeGet<IFrequencyParameter>("CenterFrequencyOffset"), m_superiors, "CenterFreqOffsetDepInfo")
        {
            m_numOfCarriers = dict.SafeGet<IIntParameter>("NumOfCarriers");
            m_carrierIntervalArray = dict.SafeGet<IFrequencyParameterArray>("CarrierIntervalArray");
            m_centerFrequencyOffset = dict.SafeGet<IFrequencyParameter>("CenterFrequencyOffset");
            m_refCarrier = dict.SafeGet<IIntParameter>("RefCarrier");
            m_carrFreqAllocation = dict.SafeGet<IEnumParameter>("CarrierFreqAllocation");
            m_carrFreqAllocBreakPoint = dict.SafeGet<IIntParameter>("CarrierFreqAllocBreakPoint");
            m_carrFreqAllocSeparation = dict.SafeGet<IFrequencyParameter>("CarrierFreqAllocSeparation");
            m_btsClass = dict.SafeGet<IEnumParameter>("BtsClass");
        }

        #region Overrides of DataObjDepInfo

        /// <summary>
        /// Adjusts the center frequency offset to account for target carrier being outside of the
        /// device's range
        /// </summary>
        public override void Adjust()
        {
            // With no carriers there is no layout, so the offset keeps its previous value.
            if (m_numOfCarriers.Value <= 0)
                return;

            // Only a local BTS with more than one carrier and non-symmetrical allocation uses the
            // break point; every other case goes through the plain or wide-area path below.
            if (m_numOfCarriers.Value > 1 && (GsmBtsClass)m_btsClass.Value == GsmBtsClass.BtsLocal && (GsmCarrFreqAllocation)m_carrFreqAllocation.Value == GsmCarrFreqAllocation.NonSymmetrical_200)                                    //<S-GSM TRX-17569>
            {
                double[] xFrequencyInterval = new double[m_numOfCarriers.Value];
                xFrequencyInterval[0] = 0;

                // The new array is zero-filled, so each += just sets the next carrier's offset
                // from carrier 1; the interval array needs NumOfCarriers-1 entries.
                for (int i = 0; i < m_numOfCarriers.Value - 1; i++)
                {
                    // The break point is 1-based, and the gap after that carrier uses the
                    // separation instead of its interval. For example, 4 carriers, break point 2,
                    // 200 kHz intervals and 1 MHz separation give 0, 200 kHz, 1.2 MHz and 1.4 MHz.
                    if (i == m_carrFreqAllocBreakPoint.Value - 1)
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrFreqAllocSeparation.Value);
                    else
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrierIntervalArray[i].Value);
                }

                double CenterCarrierOffset = xFrequencyInterval[m_numOfCarriers.Value - 1] / 2;

                // RefCarrier is 1-based and must lie in 1..NumOfCarriers; with the layout above,
                // RefCarrier 3 gives 700 kHz - 1.2 MHz = -500 kHz.
                m_centerFrequencyOffset.Value = CenterCarrierOffset - xFrequencyInterval[m_refCarrier.Value - 1];
            }
            else
            {
                // A wide-area BTS lands here even with several carriers, and its offset is always
                // zero.
                if ((GsmBtsClass)m_btsClass.Value == GsmBtsClass.BtsWide)
                {
                    m_centerFrequencyOffset.Value = 0;
                }
                else
                {
                    double[] xFrequencyInterval = new double[m_numOfCarriers.Value];
                    xFrequencyInterval[0] = 0;

                    for (int i = 0; i < m_numOfCarriers.Value - 1; i++)
                        xFrequencyInterval[i + 1] += (xFrequencyInterval[i] + m_carrierIntervalArray[i].Value);

                    double CenterCarrierOffset = xFrequencyInterval[m_numOfCarriers.Value - 1] / 2;

                    // Intervals of 200 kHz and 400 kHz give 0, 200 and 600 kHz with a 300 kHz
                    // midpoint, so RefCarrier 1 yields 300 kHz; a single carrier gives 0.
                    m_centerFrequencyOffset.Value = CenterCarrierOffset - xFrequencyInterval[m_refCarrier.Value - 1];
                }
            }
        }
        #endregion

    }
}
