namespace BriroDor.Measurements.Rtsa
{
    using BriroDor.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.SA.Data;

    /// <summary>
    /// Computes Rbw value to populate core Rbw.
    /// </summary>
    internal class RbwDepInfo : global::Common.DR.DataObjDepInfo
    {
        static string[] m_superiors = { "SpanRbwRatioDepInfo", "SpanDepInfo", "FftPerSpanDepInfo", "FftWidthDepInfo", "SweepPointsDepInfo" };
        IFrequencyParameter m_rbw;
        IFrequencyParameter m_rbwx;
        private IDoubleParameter m_spanRatio;
        private ITimeParameter m_sampleInterval;
       

        /// <summary>
        /// Constructor sets up dependencies
        /// </summary>
        /// <param name="dict"></param>
        public RbwDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Resolution Band Width"), dict, m_superiors, "RBWDepInfo")
        {
            m_rbw = (IFrequencyParameter)_externalObj;
            m_rbwx = _data.SafeGet<IFrequencyParameter>("Gaussian3dBRbw");
            m_spanRatio = _data.SafeGet<IDoubleParameter>("Span Rbw Ratio");
            m_sampleInterval = _data.SafeGet<ITimeParameter>("SampleIntervalfromPhysics");
        }

        /// <summary>
        /// Uses sample interval and span rbw ratio to calculate rbw.
        /// </summary>
        public override void Adjust()
        {
            // RBW equals 0.8017578125 divided by the product of sample interval and span-RBW
            // ratio. For example, a 1 µs interval and a ratio of 1 give about 801.76 kHz. A zero
            // product makes the result infinite.
            m_rbw.Value = .8017578125/(m_sampleInterval.Value*m_spanRatio.Value);
            // The Gaussian 3 dB RBW always mirrors the computed RBW.
            m_rbwx.Value = m_rbw.Value;
        }
    }
}
