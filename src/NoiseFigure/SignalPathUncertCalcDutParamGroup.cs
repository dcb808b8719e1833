/*
 * Supplies DUT-side inputs to the uncertainty calculation. Noise figure, gain, and input and
 * output match come live from data-dictionary parameters. The spec style and distribution of both
 * matches are local parameters fixed at Fixed and excluded from save and recall. Update does
 * nothing, so the calculation always reads the current dictionary values for every frequency.
 */
using Keysight.SA.Data;
using RecallType = Keysight.SA.Data.SettingMeta.RecallType;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Encapsulate the DUT uncertainty parameters 
    /// </summary>
    internal class SignalPathUncertCalcDutParamGroup : IUncertCalcDutParameterGroup
    {
        /// <summary>
        /// The four double parameters are shared references from the data dictionary, not copies,
        /// so user edits are seen on the next calculation.
        /// </summary>
        private IDoubleParameter _nf;
        private IDoubleParameter _gain;
        private IDoubleParameter _inputMatch;
        private IDoubleParameter _outputMatch;
        /// <summary>
        /// The four enum fields are created here and never registered in the dictionary.
        /// </summary>
        private IEnumParameter _inputMatchSpecStyle;
        private IEnumParameter _inputMatchDist;
        private IEnumParameter _outputMatchSpecStyle;
        private IEnumParameter _outputMatchDist;

        public IDoubleParameter NF
        {
            get { return _nf; }
        }

        public IDoubleParameter Gain
        {
            get { return _gain; }
        }

        public IDoubleParameter InputMatch
        {
            get { return _inputMatch; }
        }

        public IDoubleParameter OutputMatch
        {
            get { return _outputMatch; }
        }

        public IEnumParameter InputMatchSpecStyle
        {
            get { return _inputMatchSpecStyle; }
        }

        public IEnumParameter OutputMatchSpecStyle
        {
            get { return _outputMatchSpecStyle; }
        }

        public IEnumParameter OutputMatchDist
        {
            get { return _outputMatchDist; }
        }

        public IEnumParameter InputMatchDist
        {
            get { return _inputMatchDist; }
        }

        public SignalPathUncertCalcDutParamGroup(IDataDictionary data)
        {
            // Signal-path-specific expected DUT noise figure and gain, and the DUT match values,
            // fetched by name.
            _nf = data.SafeGet<IDoubleParameter>(NameStrings.SignalPathConfigExpDutNF);
            _gain = data.SafeGet<IDoubleParameter>(NameStrings.SignalPathConfigExpDutGain);
            _inputMatch = data.SafeGet<IDoubleParameter>(NameStrings.SignalPathConfigDutInMatch);
            _outputMatch = data.SafeGet<IDoubleParameter>(NameStrings.SignalPathConfigDutOutMatch);

            // Both input match settings are set to Fixed as default and value. RecallType.None
            // keeps them out of saved state, so a recall cannot change them.
            _inputMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            _inputMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _inputMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _inputMatchSpecStyle.SaveRecallType = RecallType.None;

            // Output match uses the same Fixed spec style and is likewise excluded from save and
            // recall.
            _outputMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            _outputMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _outputMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.Fixed;
            _outputMatchSpecStyle.SaveRecallType = RecallType.None;

            // Distribution parameters follow the same pattern with UncertCalcDistribution.Fixed.
            _inputMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            _inputMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _inputMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _inputMatchDist.SaveRecallType = RecallType.None;

            _outputMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            _outputMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _outputMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Fixed;
            _outputMatchDist.SaveRecallType = RecallType.None;
        }

        /// <summary>
        /// No per-frequency work for the DUT group. The argument is ignored and the DUT values stay
        /// the same across frequencies.
        /// </summary>
        public void Update(double index)
        {
            // Nothing to update
        }
    }
}
