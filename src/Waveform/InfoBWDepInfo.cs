/*
 * Owns the waveform information bandwidth parameter and keeps its limits, default, step behavior
 * and value consistent with the active IF database, IF path selection, filter shape and sample
 * rate. The constructor builds one step provider per filter shape from platform tables extended
 * for baseband IQ, and hooks the data dictionary's Presetting event. On first change the IF path
 * is chosen from the bandwidth. Each adjust refreshes the maximum, then SelectiveIFBw dispatches
 * on the instigator name: external-path handling, step provider switching, the sample-rate-derived
 * bandwidth, and finally the minimum.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using System.Collections.Generic;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Waveform
{
    public class InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Key under which a dictionary of waveform default values, indexed by parameter name, is
        /// read in UpdateForExtPath.
        /// </summary>
        private const String WAV_DEF_VALUES = "Waveform Default Values";

        private IEnumParameter m_IFBwType = null;
        private IFrequencyParameter _IFBW = null;
        private double m_MaxIFBW;
        private IFrequencyParameter m_SampleRate = null;
        private ExplicitSequenceProvider m_GausStepProvider = null;
        private ExplicitSequenceProvider m_FlattopStepProvider = null;
        private IEnumParameter _ifPathSelection;
        private ActiveIFDatabase m_ActiveIFDB = null;
        private Dictionary<string, double> _defaultValueData = null;
        private List<string> _extDifInstigators = null;

        protected bool m_IsPresettingFlag = false;

        // superior list
        static private Type[] m_superiors = {
            typeof(InfoBWTypeDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo),
            typeof(IFPathSelectionDepInfo),
            typeof(SampleRateDepInfo)
        };

        public InfoBWDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("WAV_InfoBw"), data, m_superiors)
        {
            _IFBW = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_IFBwType = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            m_SampleRate = data.SafeGet<IFrequencyParameter>("WAV_SampleRate");
            _ifPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            _extDifInstigators = ExternalDifStateHelpers.GetExtDifInstigators();

            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);

            // set up an StepProvider for the Flattop InfoBW
            double[] tempSeq = (double[])m_ActiveIFDB.PDB["RbwFlattopTable"];
            // Both shape sequences are extended with six-points-per-decade steps before wrapping;
            // SwitchStepRpgProviderForFiterType compares against these exact provider instances
            // with Equals.
            double[] flatTopSequence = InfoBwUtils.ExtendSequenceForBBIQ(
                tempSeq, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            m_FlattopStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(flatTopSequence));

            // set up an StepProvider for the Gaus InfoBW
            double[] gaussTemp = (double[])m_ActiveIFDB.PDB["RbwSetTenPercent"];
            double[] gausSequence = InfoBwUtils.ExtendSequenceForBBIQ(
                gaussTemp, m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            m_GausStepProvider = new ExplicitSequenceProvider(new ExplicitSequence(gausSequence));

            // Each preset of the data dictionary resets the bandwidth minimum to 10 Hz through
            // OnData_Presetting.
            data.Presetting += OnData_Presetting;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The IF path is picked from the bandwidth just entered and written before
            // SelectiveIFBw, which reads the path selection in UpdateForExtPath.
            IFPathSelection ifPath = m_ActiveIFDB.GetIfPathFromBw(_IFBW.Value);
            _ifPathSelection.Value = ifPath;

            SelectiveIFBw();
        }

        public override void Adjust()
        {
            InfoBwUtils.AdjustMaxValue(_IFBW, m_ActiveIFDB);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_ActiveIFDB);
            SelectiveIFBw();
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        private void OnData_Presetting(object sender, EventArgs e)
        {
            FreqAdjUtilities.SafeSetMinValue(_IFBW, 10.0);
        }

        private void SelectiveIFBw()
        {
            if (_dependencyResolver.Instigator == null) return;

            string sender = _dependencyResolver.Instigator.Name;

            // UpdateForExtPath runs before the provider switch, so any value it sets is the one
            // re-sent by the forced notification there.
            if (_extDifInstigators.Contains(sender))
            {
                UpdateForExtPath();
            }

            // switch StepProvider if the filter type has been changed
            SwitchStepRpgProviderForFiterType();

            // bug fix 6-25-2009
            if (sender == typeof(SampleRateDepInfo).Name)
            {
                // With RF input the sample rate does not drive the bandwidth, and this return also
                // skips CheckMinIFBw for the pass.
                if ((SignalInput)IoUtils.InputPortValue == SignalInput.Rf) return;

                if (IFPathStateHelpers.IsArbitrarySampleRateActive(_data))
                {
                    double oversample_ratio = m_ActiveIFDB.GetOverSampleRatio(m_SampleRate.Value, true);
                    AssertUtil.DebugAssert(
                            "Waveform InfoBwDepInfo. OverSampleRatio should NOT be 0",
                            oversample_ratio != 0.0);
                    // Bandwidth is the sample rate divided by the oversample ratio; for example 10
                    // MHz at a ratio of 1.25 gives 8 MHz.
                    _externalObj.Value = m_SampleRate.Value / oversample_ratio;
                }
            }

            CheckMinIFBw();
        }

        private void UpdateForExtPath()
        {
            IFPathSelection pathSelection = (IFPathSelection)_ifPathSelection.Value;
            IFPathSelection prePathSelection = (IFPathSelection)_ifPathSelection.PreviousValue;

            // Fast and slower IF paths pin both value and default to the maximum and return, so no
            // stored default is restored while on those paths.
            if (pathSelection == IFPathSelection.FastIf
                || pathSelection == IFPathSelection.SlowerIf)
            {
                _IFBW.Value = _IFBW.MaxValue;
                _IFBW.DefaultValue = _IFBW.MaxValue;
                return;
            }

            // restore defaul value after switching from fast/slow-if
            if (_defaultValueData == null)
            {
                // The defaults dictionary is looked up once and cached; if it is absent the method
                // returns with the default unchanged.
                _defaultValueData = _data[WAV_DEF_VALUES] as Dictionary<string, double>;
            }

            if (_defaultValueData == null) return;

            double ifbw = _defaultValueData["WAV_InfoBw"];
            if (_IFBW.DefaultValue != ifbw)
            {
                _IFBW.DefaultValue = ifbw;
            }

            // The stored default becomes the value only when leaving fast or slower IF; other path
            // changes keep the current bandwidth.
            if (prePathSelection == IFPathSelection.FastIf
                || prePathSelection == IFPathSelection.SlowerIf)
            {
                _IFBW.Value = ifbw;
            }
        }

        private void CheckMinIFBw()
        {
            double min_ifbw = 1.0;
            // With no MinIFBw entry on the current path the minimum stays 1 Hz; an entry below 10
            // is raised to 10, so 3 becomes 10 while 50 stays 50.
            if (m_ActiveIFDB.CurrentPath["MinIFBw"] != null)
            {
                min_ifbw = (double)m_ActiveIFDB.CurrentPath["MinIFBw"];

                // CCL writer insists on using a minimum value of 10 hz for RF paths, rather than 1 hz
                if (min_ifbw < 10) min_ifbw = 10;
            }

            FreqAdjUtilities.SafeSetMinValue(_IFBW, min_ifbw);
        }

        private void SwitchStepRpgProviderForFiterType()
        {
            double val = 0;

            val = _IFBW.Value;

            if (IFPathStateHelpers.IsArbitrarySampleRateActive(_data) == false)
            {
                // normal situation
                if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Gaussian)
                {
                    if (false == _IFBW.StepProvider.Equals(m_GausStepProvider))
                    {
                        _IFBW.StepProvider = m_GausStepProvider;
                        _IFBW.RpgProvider = m_GausStepProvider;
                        _IFBW.EntryQuantizer = m_GausStepProvider;
                    }
                }
                else if ((ChannelFilterType)m_IFBwType.Value == ChannelFilterType.Flattop)
                {
                    if (false == _IFBW.StepProvider.Equals(m_FlattopStepProvider))
                    {
                        _IFBW.StepProvider = m_FlattopStepProvider;
                        _IFBW.RpgProvider = m_FlattopStepProvider;
                        _IFBW.EntryQuantizer = m_FlattopStepProvider;
                    }
                }

                // force notification
                _IFBW.Value = val - 1.0;
                // The preceding assignment of val - 1 makes this one a real change, so listeners
                // are notified even if val equals the current value; 1 MHz goes to 999999 Hz and
                // back.
                _IFBW.Value = val;
            }
            else
            {
                // arbitary sample rate condition, Use 6 PPD steps for changing InfoBw.
                if (false == _IFBW.StepProvider.Equals(StepFactory.PPD(SequenceTypeEnum.SixPPD)))
                {
                    // With an arbitrary sample rate, steps are six per decade, the knob uses 24
                    // per decade, and the entry quantizer is cleared.
                    _IFBW.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                    _IFBW.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                    _IFBW.EntryQuantizer = null;
                }
            }
        }
    }
}
