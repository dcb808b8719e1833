/*
 * Wraps five dictionary parameters that describe the noise source for the uncertainty calculator:
 * ENR uncertainty, match, noise source type, match distribution and match spec style. It keeps
 * their enabled state and values in step with the chosen noise source type. Choosing Manual
 * enables all of them for user entry. Any other choice locks them and forces the match spec style
 * to Maximum and the distribution to Rayleigh. Update fills ENR uncertainty and match from the
 * spec container at two frequencies, and does nothing while the source is Manual.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using System;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NFUncertCalcNSParamGroup : IUncertCalcNSParameterGroup
    {
        private IDoubleParameter m_EnrUncertainty;
        public IDoubleParameter EnrUncertainty
        {
            get
            {
                return m_EnrUncertainty;
            }
        }

        private IDoubleParameter m_NSMatch;
        public IDoubleParameter Match
        {
            get
            {
                return m_NSMatch;
            }
        }

        private IEnumParameter m_NoiseSource;
        public IEnumParameter NoiseSourceType
        {
            get
            {
                return m_NoiseSource;
            }
        }

        private IEnumParameter m_NSMatchDist;
        public IEnumParameter MatchDist
        {
            get
            {
                return m_NSMatchDist;
            }
        }

        private IEnumParameter m_NSMatchSpecStyle;
        public IEnumParameter MatchSpecStyle
        {
            get
            {
                return m_NSMatchSpecStyle;
            }
        }

        private INoiseSourceSpecContainer m_NsSpecContainer;

        /// <summary>
        /// All five parameters are fetched by name from the same dictionary. The handler is
        /// attached only to the noise source type parameter, so enabling and forcing happen on
        /// later changes to it, not here at construction.
        /// </summary>
        public NFUncertCalcNSParamGroup(IDataDictionary dic, INoiseSourceSpecContainer noiseSourceSpecContainer)
        {
            this.m_EnrUncertainty = dic.SafeGet<IDoubleParameter>(NameStrings.ENRUncertainty);
            this.m_NSMatch = dic.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
            this.m_NoiseSource = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            this.m_NSMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSourceMatchSpecStyle);
            this.m_NSMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSourceMatchDistribution);
            this.m_NsSpecContainer = noiseSourceSpecContainer;
            m_NoiseSource.ValueChanged += new EventHandler(NoiseSourceValueChanged);
        }

        private void NoiseSourceValueChanged(object sender, EventArgs e)
        {
            if (((NoiseFigureEnums.UncertaintyCalcNoiseSource)m_NoiseSource.Value) == NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual)
            {
                m_NSMatch.Enabled = true;
                m_NSMatchDist.Enabled = true;
                m_NSMatchSpecStyle.Enabled = true;
                m_EnrUncertainty.Enabled = true;                
            }
            else
            {
                m_NSMatch.Enabled = false;
                m_EnrUncertainty.Enabled = false;
                
                // Style and distribution are briefly enabled only when their value must change.
                // Both are then disabled below whether or not a change was made.
                if ((NoiseFigureEnums.UncertCalcSpecStyle)this.m_NSMatchSpecStyle.Value != NoiseFigureEnums.UncertCalcSpecStyle.Maximum)
                {
                    m_NSMatchSpecStyle.Enabled = true;
                    m_NSMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.Maximum;
                }
                if ((NoiseFigureEnums.UncertCalcDistribution)this.m_NSMatchDist.Value != NoiseFigureEnums.UncertCalcDistribution.Rayleigh)
                {
                    m_NSMatchDist.Enabled = true;
                    m_NSMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
                }
                this.m_NSMatchDist.Enabled = false;
                this.m_NSMatchSpecStyle.Enabled = false;
            }
        }

        /// <summary>
        /// Looks each spec up at nsCalFreq and at nsFreq and writes the larger value. For example,
        /// ENR uncertainty 0.10 at nsCalFreq and 0.15 at nsFreq gives 0.15, and match is chosen the
        /// same way.
        /// </summary>
        public void Update(double nsFreq, double nsCalFreq)
        {
            if (((NoiseFigureEnums.UncertaintyCalcNoiseSource)m_NoiseSource.Value) == NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual)
            {
                return;
            }
            // The parameters are enabled around the writes and disabled again afterwards, so all
            // four stay locked while a non-Manual source is chosen.
            this.m_NSMatch.Enabled = true;
            this.m_NSMatchDist.Enabled = true;
            this.m_NSMatchSpecStyle.Enabled = true;
            this.m_EnrUncertainty.Enabled = true;

            double calValue = m_NsSpecContainer.GetEnrUncertainty(nsCalFreq);
            double measValue = m_NsSpecContainer.GetEnrUncertainty(nsFreq);
            EnrUncertainty.Value = calValue > measValue ? calValue : measValue;

            calValue = m_NsSpecContainer.GetMatch(nsCalFreq);
            measValue = m_NsSpecContainer.GetMatch(nsFreq);
            Match.Value = calValue > measValue ? calValue : measValue;
            
            this.m_NSMatch.Enabled = false;
            this.m_NSMatchDist.Enabled = false;
            this.m_NSMatchSpecStyle.Enabled = false;
            this.m_EnrUncertainty.Enabled = false;
        }
    }
}
