/*
 * Supplies noise-source ENR uncertainty and match to the uncertainty calculation. On each Update
 * it looks up both quantities in a SignalPathNsSpecContainer at the measurement and calibration
 * ENR frequencies and keeps the larger of each pair. The match spec style is fixed at Maximum and
 * its distribution at Rayleigh, both excluded from save and recall. The starting values 0.2 and
 * 1.15 hold only until the first Update.
 */
using Keysight.SA.Data;
using RecallType = Keysight.SA.Data.SettingMeta.RecallType;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Encapsulate the NS uncertainty parameters
    /// </summary>
    internal class SignalPathUncertCalcNsParamGroup : IUncertCalcNSParameterGroup
    {
        /// <summary>
        /// Built from the data dictionary and queried by frequency on every Update.
        /// </summary>
        private INoiseSourceSpecContainer _nsSpecContainer;
        private IDoubleParameter _enrUncertainty;
        private IDoubleParameter _nsMatch;
        private IEnumParameter _nsMatchDist;
        private IEnumParameter _nsMatchSpecStyle;

        #region IUncertCalcNSParameterGroup Members
        public IDoubleParameter EnrUncertainty
        {
            get { return _enrUncertainty; }
        }

        public IDoubleParameter Match
        {
            get { return _nsMatch; }
        }

        public IEnumParameter MatchDist
        {
            get { return _nsMatchDist; }
        }

        public IEnumParameter MatchSpecStyle
        {
            get { return _nsMatchSpecStyle; }
        }

        /// <summary>
        /// Not used on this path: reading it triggers a debug assertion and returns null.
        /// </summary>
        public IEnumParameter NoiseSourceType
        {
            get { 
                AssertUtil.DebugAssert("Signal Path Config Noise Source Data", false, "Should never access NoiseSourceType property");
                return null;
            }
        }

        public SignalPathUncertCalcNsParamGroup(IDataDictionary data)
        {
            _nsSpecContainer = new SignalPathNsSpecContainer(data);

            // A relative amplitude parameter holding the ENR uncertainty. The 0.2 default stands
            // until Update overwrites it.
            _enrUncertainty = new RelativeAmplitudeParameter();
            _enrUncertainty.DefaultValue = 0.2;
            _enrUncertainty.Value = 0.2;
            _enrUncertainty.SaveRecallType = RecallType.None;

            // Plain double parameter for the match, starting at 1.15 until Update overwrites it.
            _nsMatch = new DoubleParameter();
            _nsMatch.DefaultValue = 1.15;
            _nsMatch.Value = 1.15;
            _nsMatch.SaveRecallType = RecallType.None;

            // Match is treated as a maximum spec with a Rayleigh distribution, and neither setting
            // is saved or recalled.
            _nsMatchSpecStyle = new EnumParameter<NoiseFigureEnums.UncertCalcSpecStyle>(true, null);
            _nsMatchSpecStyle.DefaultValue = NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
            _nsMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
            _nsMatchSpecStyle.SaveRecallType = RecallType.None;

            _nsMatchDist = new EnumParameter<NoiseFigureEnums.UncertCalcDistribution>(true, null);
            _nsMatchDist.DefaultValue = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            _nsMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
            _nsMatchDist.SaveRecallType = RecallType.None;
        }

        /// <summary>
        /// Takes the worse case of measurement and calibration frequencies for each value. For
        /// example, an uncertainty of 0.09 at the calibration frequency and 0.08 at the measurement
        /// frequency gives 0.09. When both frequencies are equal, the result is simply that lookup.
        /// </summary>
        public void Update(double nsFreq, double nsCalFreq)
        {
            double uncertanityCal = _nsSpecContainer.GetEnrUncertainty(nsCalFreq);
            double uncertanity = _nsSpecContainer.GetEnrUncertainty(nsFreq);
            EnrUncertainty.Value = uncertanityCal > uncertanity ? uncertanityCal : uncertanity;

            double matchCal = _nsSpecContainer.GetMatch(nsCalFreq);
            double match = _nsSpecContainer.GetMatch(nsFreq);
            Match.Value = matchCal > match ? matchCal : match;
        }
        #endregion
    }
}
