using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Encapsulates device under test related parameters for uncertainty calculation sweep.
    /// </summary>
    public class NFUncertCalcSweepDutParameterGroup : IUncertCalcSweepDutParameterGroup
    {
        /// <summary>
        /// The properties that are not being swept read through this wrapped group, so only the
        /// swept one ever comes from m_SweepParam.
        /// </summary>
        IUncertCalcDutParameterGroup m_Dut;     //Wrapped non-sweep DUT parameter group
        /// <summary>
        /// This is the same dictionary entry that NFUncertCalcSweepParameters steps in Next and
        /// Reset, so stepping the sweep changes the value that the matching DUT property returns
        /// here.
        /// </summary>
        private IDoubleParameter m_SweepParam;  //The parameter that is being swept

        /// <summary>
        /// DUT Noise Figure - retrieved from the non-sweep object if not being swept
        /// </summary>
        public IDoubleParameter NF { get { return (SweepParamType == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNF) ? m_SweepParam : m_Dut.NF; } }

        /// <summary>
        /// DUT Gain - retrieved from the non-sweep object if not being swept 
        /// </summary>
        public IDoubleParameter Gain { get { return (SweepParamType == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain) ? m_SweepParam : m_Dut.Gain; } }

        /// <summary>
        /// Input match of DUT - retrieved from the non-sweep object if not being swept
        /// </summary>
        public IDoubleParameter InputMatch { get { return (SweepParamType == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch) ? m_SweepParam : m_Dut.InputMatch; } }

        /// <summary>
        /// Output match of DUT - retrieved from the non-sweep object if not being swept
        /// </summary>
        public IDoubleParameter OutputMatch { get { return (SweepParamType == NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch) ? m_SweepParam : m_Dut.OutputMatch; } }

        /// <summary>
        /// Specification style (simple, complex) used for input match
        /// </summary>
        public IEnumParameter InputMatchSpecStyle { get { return m_Dut.InputMatchSpecStyle; } }
        /// <summary>
        /// Specification style (simple, complex) used for output match
        /// </summary>
        public IEnumParameter OutputMatchSpecStyle { get { return m_Dut.OutputMatchSpecStyle; } }
        /// <summary>
        /// Output match distribution
        /// </summary>
        public IEnumParameter OutputMatchDist { get { return m_Dut.OutputMatchDist; } }
        /// <summary>
        /// Input match distribution
        /// </summary>
        public IEnumParameter InputMatchDist { get { return m_Dut.InputMatchDist; } }

        /// <summary>
        /// What param is being swept
        /// </summary>
        public NoiseFigureEnums.UncertaintyCalcSweepParamType SweepParamType { get; set; }

        /// <summary>
        ///  Initializes an instance of the <see cref="NFUncertCalcSweepDutParameterGroup"/> class.
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="dutParamGroup"></param>
        public NFUncertCalcSweepDutParameterGroup(BriroDor.InstInterfaces.IDataDictionary dic, IUncertCalcDutParameterGroup dutParamGroup)
        {
            // SafeGet is used on the dictionary, but the getters dereference m_SweepParam and
            // m_Dut without a check, so both must be present before any property is read.
            m_SweepParam = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcSweepValue);
            // SweepParamType starts at its enum default until the owner sets it, and it decides
            // which property is redirected to the sweep value.
            m_Dut = dutParamGroup;
        }

        /// <summary>
        /// Not used -- ignore
        /// </summary>
        /// <param name="freq"></param>
        public void Update(double freq)
        {

        }
    }
}
