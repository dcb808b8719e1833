using System;
using BriroDor.Utils;
using Common.DR;
using Agilent.SAPhysics.IQPairs;
using Keysight.SA.Data;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Dependency node for the waveform sample rate. Its default follows the bandwidth default, and
    /// its maximum follows the bandwidth maximum.
    /// </summary>
    public class SampleRateDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter       m_SampleRate = null;
        private IFrequencyParameter       m_InfoBw = null;
        private IBooleanParameter          m_PrioritizeSampleRate = null;
        private ActiveIFDatabase          m_ActiveIFDB  = null;
        private IIntParameter m_HwAvg = null;

        //superior list
        static private Type[] m_superiors = {
        typeof(InfoBWDepInfo),
        typeof(IFPathSelectionDepInfo)
        };

        public SampleRateDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base((IParameter)data.SafeGet<IFrequencyParameter>("WAV_SampleRate"), data, m_superiors)
        {
            m_SampleRate = data.SafeGet<IFrequencyParameter>("WAV_SampleRate");
            m_InfoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_PrioritizeSampleRate = data.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            m_HwAvg = data.SafeGet<IIntParameter>("HwAveraging");

            m_InfoBw.MaxValueChanged += OnInfoBw_MaxValueChanged;
            m_InfoBw.DefaultValueChanged += OnInfoBw_DefaultValueChanged;

            // Called once here so the sample-rate default is correct before any bandwidth default
            // change is raised.
            OnInfoBw_DefaultValueChanged(this, EventArgs.Empty);
        }

        private void OnInfoBw_DefaultValueChanged(object sender, EventArgs e)
        {
            // Default sample rate = default bandwidth × oversample ratio. For example, 8 MHz ×
            // 1.25 gives 10 MHz.
            m_SampleRate.DefaultValue = m_InfoBw.DefaultValue *
                                        m_ActiveIFDB.GetOverSampleRatio(m_InfoBw.DefaultValue, false);
        }

        private void OnInfoBw_MaxValueChanged(object sender, EventArgs e)
        {
            // calculate new sample rate. Sample interval = m_SampleRate if no signal processing is now running
            bool ifpathmodeauto = true;
            // When the IFPathModeAuto parameter is absent, auto mode is assumed.
            IBooleanParameter bParam = _data["IFPathModeAuto"] as IBooleanParameter;
            if (bParam != null)
            {
                ifpathmodeauto = bParam.Value;
            }
            CompleteEventArgs info = WavStateHelpers.DoPreviewSettings(_data, m_InfoBw.MaxValue, ifpathmodeauto);
            double new_sampleRate = IFBwUtilities.GetSampleRate(info.SampleInterval);

            // A non-positive preview result leaves the limits unchanged.
            if (new_sampleRate <= 0.0) 
                return;

            // The minimum is lowered first when needed, so setting the maximum never leaves it
            // below the minimum.
            if (new_sampleRate < m_SampleRate.MinValue)
            {
                FreqAdjUtilities.SafeSetMinValue(m_SampleRate, new_sampleRate);
            }

            FreqAdjUtilities.SafeSetMaxValue(m_SampleRate, new_sampleRate);
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // InfoBW is told to update SampleRate.  We don't want to act on
            //  this notification because we are not the instigator in this case.
            //  We bypass to avoid changing InfoBW
            m_PrioritizeSampleRate.Value = true;

            // check max hw averaging rate
            if (WavStateHelpers.IsHwAvgOn(_data) &&
                !HwAvgUtilities.CheckHwAvgCondition(_data, "WAV_SampleRate", "WAV_CaptureTime"))
            {
                double maxHwAvgSampleRate = m_ActiveIFDB.GetMaxHwAvgSampleRate();
                // With hardware averaging on and its condition failing, the rate is only ever
                // lowered to the averaging limit, never raised.
                if (m_SampleRate.Value > maxHwAvgSampleRate)
                {
                    m_SampleRate.Value = maxHwAvgSampleRate;
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // If physics is going to re-render it will be much faster if it doesn't have to interpolate, which
            // is what happens whenever the actual IF bandwidth does not match the desired IF bandwidth.

            var evArgs = WavStateHelpers.DoPreviewSettings(_data, m_InfoBw.Value, false);
            double newInfoBw = evArgs.ActualIFBW;
            // The rate is recomputed from the bandwidth the hardware actually achieves, not the
            // bandwidth requested.
            m_SampleRate.Value = IFBwUtilities.GetSampleRateFromIFBW(m_ActiveIFDB, newInfoBw);
        }
    }
}
