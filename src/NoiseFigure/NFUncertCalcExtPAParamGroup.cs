/*
 * Wraps the uncertainty calculator's external-preamp parameters, fetched by name from a data
 * dictionary, and keeps their enabled state in step with the preamp type. The constructor
 * subscribes to the type parameter, so each type change runs the handler. Manual enables the six
 * parameters. Auto first forces the match distribution and spec style to fixed choices and then
 * disables everything. Any other type only disables them. Update fills the values from the USB
 * preamp service's calibration tables at a given frequency. It enables the parameters around the
 * writes and disables them afterward.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Interfaces;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NFUncertCalcExtPAParamGroup : IUncertCalcExtPreampParameterGroup
    {
        IRelativeAmplitudeParameter m_NF;
        IRelativeAmplitudeParameter m_Gain;
        IDoubleParameter m_InputMatch;
        IRelativeAmplitudeParameter m_NfeImprv;
        IEnumParameter m_InputMatchSpecStyle;
        IEnumParameter m_InputMatchDist;

        IEnumParameter m_UncertCalcExtPreamp;
        /// <summary>
        /// Resolved from the service provider on each Update call rather than in the constructor,
        /// so a freshly supplied service is picked up every time.
        /// </summary>
        IUsbPreampService m_UsbPreampService;

        public IRelativeAmplitudeParameter NF
        {
            get { return m_NF; }
        }

        public IRelativeAmplitudeParameter Gain
        {
            get { return m_Gain; }
        }

        public IDoubleParameter InputMatch
        {
            get { return m_InputMatch; }
        }

        public IRelativeAmplitudeParameter NfeImprv
        {
            get { return m_NfeImprv; }
        }

        public IEnumParameter InputMatchSpecStyle
        {
            get { return m_InputMatchSpecStyle; }
        }

        public IEnumParameter InputMatchDist
        {
            get { return m_InputMatchDist; }
        }

        public IEnumParameter ExtPreampType
        {
            get { return m_UncertCalcExtPreamp; }
        }

        public NFUncertCalcExtPAParamGroup(IDataDictionary dic)
        {
            m_NF = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNF);
            m_Gain = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampGain);
            m_InputMatch = dic.SafeGet<IDoubleParameter>(NameStrings.UncertaintyCalcExtPreampInputMatch);
            m_NfeImprv = dic.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcExtPreampNfeImprv);
            m_InputMatchSpecStyle = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreampMatchSpecStyle);
            m_InputMatchDist = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreampMatchDist);

            m_UncertCalcExtPreamp = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);
            // Nothing in the constructor sets Enabled. The handler runs only when the type value
            // changes, and the subscription is never removed here.
            m_UncertCalcExtPreamp.ValueChanged += new EventHandler(UncertCalcExtPreampValueChanged);
        }

        private void UncertCalcExtPreampValueChanged(object sender, EventArgs e)
        {
            // The cast assumes the enum parameter holds a UncertaintyCalcExtPreamp value.
            NoiseFigureEnums.UncertaintyCalcExtPreamp type = (NoiseFigureEnums.UncertaintyCalcExtPreamp)m_UncertCalcExtPreamp.Value;
            if (type == NoiseFigureEnums.UncertaintyCalcExtPreamp.Manual)
            {
                EnableParams();
            }

            //Set data in order to make readonly in GUI
            else
            {
                if (type == NoiseFigureEnums.UncertaintyCalcExtPreamp.Auto)
                {
                    if (((NoiseFigureEnums.UncertCalcDistribution)InputMatchDist.Value) != NoiseFigureEnums.UncertCalcDistribution.Rayleigh)
                    {
                        // Enabled is turned on before the forced write, the same enable-then-write
                        // pattern Update uses. The write is skipped when the value already equals
                        // the forced choice.
                        InputMatchDist.Enabled = true;
                        InputMatchDist.Value = NoiseFigureEnums.UncertCalcDistribution.Rayleigh;
                    }
                    if (((NoiseFigureEnums.UncertCalcSpecStyle)InputMatchSpecStyle.Value) != NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent)
                    {
                        InputMatchSpecStyle.Enabled = true;
                        InputMatchSpecStyle.Value = NoiseFigureEnums.UncertCalcSpecStyle.NinetyFivePercent;
                    }
                }
                // Reached for Auto and for every other non-Manual type, so anything but Manual
                // ends with all six parameters disabled.
                DisableParams();
            }
        }

        /// <summary>
        /// NF, gain and input match are looked up in the calibration data's frequency table at
        /// freq. The NFE improvement comes from the data object's own method. Because DisableParams
        /// runs last, Update leaves the parameters disabled even while the type is Manual, until
        /// the type next changes.
        /// </summary>
        public void Update(double freq)
        {
            EnableParams();
            m_UsbPreampService = InstrumentServiceProvider.GetService<IUsbPreampService>();
            IUsbPACalData data = m_UsbPreampService.Data;
            NF.Value = UncertCalcUtils.GetSpecValueFromTable<double>(freq, data.FreqTable, data.NFTable);
            Gain.Value = UncertCalcUtils.GetSpecValueFromTable<double>(freq, data.FreqTable, data.GainTable);
            InputMatch.Value = UncertCalcUtils.GetSpecValueFromTable<double>(freq, data.FreqTable, data.MatchTable);
            NfeImprv.Value = data.GetNfeImprovement(freq);
            DisableParams();
        }

        /// <summary>
        /// Enable Parameters
        /// </summary>
        private void EnableParams()
        {
            // The chained assignment evaluates right to left, giving all six parameters the same
            // value.
            NF.Enabled =
                Gain.Enabled =
                InputMatch.Enabled =
                InputMatchDist.Enabled =
                InputMatchSpecStyle.Enabled =
                NfeImprv.Enabled = true;
        }

        /// <summary>
        /// Disable Parameters
        /// </summary>
        private void DisableParams()
        {
            NF.Enabled =
                Gain.Enabled =
                InputMatch.Enabled =
                InputMatchDist.Enabled =
                InputMatchSpecStyle.Enabled =
                NfeImprv.Enabled = false;
        }
    }
}
