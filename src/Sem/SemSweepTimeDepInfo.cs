/*
 * Keeps the SEM sweep time parameter within the limits of the active sweep type. Adjust copies the
 * minimum, entry quantizer, step provider and RPG provider from either the FFT or the swept time
 * limit. In auto it adopts that limit's value; otherwise it requantizes the current value.
 * FirstChange turns auto off and, under the dynamic range rule, switches an automatically chosen
 * FFT sweep to swept so that a manual time is possible.
 */
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Used to update Sweep Time
    /// </summary>
    public class SemSweepTimeDepInfo : DataObjDepInfo
    {
        protected readonly IBooleanParameter _sweepTimeAuto;
        private readonly ITimeParameter _sweepTimeLimit;
        private readonly ITimeParameter _fftTimeLimit;
        protected readonly IEnumParameter _sweepType;
        protected readonly IBooleanParameter _sweepTypeAuto;
        protected readonly IEnumParameter _sweepTypeRule;
        /// <summary>
        /// When false, Adjust uses the non-sweeping branch whatever _sweepType says.
        /// </summary>
        protected readonly bool _loCanSweep = false;

        public SemSweepTimeDepInfo(ITimeParameter sweepTime, IBooleanParameter sweepTimeAuto, ITimeParameter sweepTimeLimit, ITimeParameter fftTimeLimit, 
            IEnumParameter sweepType, IBooleanParameter sweepTypeAuto, IEnumParameter sweepTypeRule,
            string[] superiors, string depInfoName, bool loCanSweep)
            : base(sweepTime, superiors, depInfoName)
        {
            _sweepTimeAuto = sweepTimeAuto;
            _sweepTimeLimit = sweepTimeLimit;
            _fftTimeLimit = fftTimeLimit;
            _sweepType = sweepType;
            _sweepTypeAuto = sweepTypeAuto;
            _sweepTypeRule = sweepTypeRule;
            _loCanSweep = loCanSweep;
        }

        public override void FirstChange()
        {
            _sweepTimeAuto.Value = false;
            // All four conditions must hold; a manually chosen FFT sweep type is left as FFT.
            if (((SemSweepTypeRule)_sweepTypeRule.Value == SemSweepTypeRule.DynamicRange)
                && _sweepTypeAuto.Value
                && _loCanSweep
                && (SemSweepType)_sweepType.Value == SemSweepType.Fft)
            {
                _sweepType.Value = SemSweepType.Swept;

                ITimeParameter st = (ITimeParameter)_externalObj;
                st.MinValue = _sweepTimeLimit.MinValue;
                st.EntryQuantizer = _sweepTimeLimit.EntryQuantizer;
                st.StepProvider = _sweepTimeLimit.StepProvider;
                st.RpgProvider = _sweepTimeLimit.RpgProvider;
                // The quantizer is replaced before requantizing, so the current value snaps to the
                // swept limit's grid.
                st.Value = st.EntryQuantizer.AdjustValue(st.Value);
            }
        }

        public override void Adjust()
        {
            ITimeParameter st = (ITimeParameter)_externalObj;
            if (_loCanSweep)
            {
                if ((SemSweepType)_sweepType.Value == SemSweepType.Fft)
                {
                    st.MinValue = _fftTimeLimit.MinValue;
                    st.EntryQuantizer = _fftTimeLimit.EntryQuantizer;
                    st.StepProvider = _fftTimeLimit.StepProvider;
                    st.RpgProvider = _fftTimeLimit.RpgProvider;
                    // In FFT mode a manual value is kept as is and is not requantized, unlike the
                    // other two branches.
                    if (_sweepTimeAuto.Value)
                    {
                        st.Value = _fftTimeLimit.Value;
                    }
                }
                else
                {
                    st.MinValue = _sweepTimeLimit.MinValue;
                    st.EntryQuantizer = _sweepTimeLimit.EntryQuantizer;
                    st.StepProvider = _sweepTimeLimit.StepProvider;
                    st.RpgProvider = _sweepTimeLimit.RpgProvider;
                    if (_sweepTimeAuto.Value)
                    {
                        st.Value = _sweepTimeLimit.Value;
                    }
                    else
                    {
                        st.Value = st.EntryQuantizer.AdjustValue(st.Value);
                    }
                }
            }
            else
            {
                // This branch mixes the two limits: the minimum comes from the FFT limit, while
                // the quantizer, step and RPG providers and the auto value come from the swept
                // limit.
                st.MinValue = _fftTimeLimit.MinValue;
                st.EntryQuantizer = _sweepTimeLimit.EntryQuantizer;
                st.StepProvider = _sweepTimeLimit.StepProvider;
                st.RpgProvider = _sweepTimeLimit.RpgProvider;
                if (_sweepTimeAuto.Value)
                {
                    st.Value = _sweepTimeLimit.Value;
                }
                else
                {
                    st.Value = st.EntryQuantizer.AdjustValue(st.Value);
                }
            }
        }
    }
}
