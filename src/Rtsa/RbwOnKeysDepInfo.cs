/*
 * Fills six key RBW parameters from the sample interval and the max span-RBW ratio. The first key
 * is a constant divided by their product, and the rest are 2, 4, 8, 16 and 32 times the first.
 */
namespace BriroDor.Measurements.Rtsa
{
    using BriroDor.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// Sets rbwOnKeys values for rbw parameters (RBW1-RBW3X) based on max span rbw ratio
    /// </summary>
    internal class RbwOnKeysDepInfo : global::Common.DR.DataObjDepInfo
    {
        static string[] m_superiors = { "SpanRbwRatioDepInfo", "SpanDepInfo", "FftPerSpanDepInfo", "SweepPointsDepInfo" };
        IFrequencyParameter m_rbwOnKeys1;
        IFrequencyParameter m_rbwOnKeys2;
        IFrequencyParameter m_rbwOnKeys3;
        IFrequencyParameter m_rbwOnKeys4;
        IFrequencyParameter m_rbwOnKeys5;
        IFrequencyParameter m_rbwOnKeys6;
        /// <summary>
        /// SpanRbwRatioDepInfo.Adjust writes this value from the 1024-length window, and that
        /// dependency is listed among this class's superiors.
        /// </summary>
        IDoubleParameter m_maxRatio;
        ITimeParameter m_sampleInterval;
       

        /// <summary>
        /// Constructor sets up dependencies
        /// </summary>
        /// <param name="dict"></param>
        public RbwOnKeysDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("RtsaRbwOnKeys1"), dict, m_superiors, "RbwOnKeysDepInfo")
        {
            m_rbwOnKeys1 = (IFrequencyParameter)_externalObj;
            m_rbwOnKeys2 = _data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys2");
            m_rbwOnKeys3 = _data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys3");
            m_rbwOnKeys4 = _data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys4");
            m_rbwOnKeys5 = _data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys5");
            m_rbwOnKeys6 = _data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys6");
            m_maxRatio = _data.SafeGet<IDoubleParameter>("RtsaMaxRatio");
            m_sampleInterval = _data.SafeGet<ITimeParameter>("SampleIntervalfromPhysics");
        }

        /// <summary>
        /// Uses sample interval and span rbw ratio to calculate rbw values on key
        /// </summary>
        public override void Adjust()
        {
            // If the product of the two values is zero, double division yields infinity rather
            // than throwing.
            m_rbwOnKeys1.Value = .8017578125 / (m_sampleInterval.Value * m_maxRatio.Value);
            // The multiples are taken from the stored key-1 value read back after assignment. For
            // example, if key 1 is 1 kHz, keys 2 to 6 are 2, 4, 8, 16 and 32 kHz.
            m_rbwOnKeys2.Value = m_rbwOnKeys1.Value*2;
            m_rbwOnKeys3.Value = m_rbwOnKeys1.Value * 4;
            m_rbwOnKeys4.Value = m_rbwOnKeys1.Value * 8;
            m_rbwOnKeys5.Value = m_rbwOnKeys1.Value * 16;
            m_rbwOnKeys6.Value = m_rbwOnKeys1.Value * 32;
        }
    }
}
