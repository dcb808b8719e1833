using System;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.Utils;
using KeysightDataObjects = Keysight.SA.Data;
using Common.DR;
using Agilent.Common.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class calculates the YScaleDiv Value dependencies for IQ mode
    /// </summary>
    public class YScaleDivIQDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Number of vertical grid divisions that the full Y span is spread over.
        /// </summary>
        private const int NUM_Y_DIVISION = 10;

        private IAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        private NativeSingleListParameter m_ITrace;
        private NativeSingleListParameter m_QTrace;

        private static Type[] m_superiors = 
        { 
            typeof(YAutoScalingIQDepInfo),
            typeof(DoYAutoScaleIQDepInfo)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="YScaleDivIQDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YScaleDivIQDepInfo(IDataDictionary data)
            : base(data.SafeGet<IAmplitudeParameter>("WAV_YScalePerDiv_IQ"),
            data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IAmplitudeParameter>("WAV_YScalePerDiv_IQ");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_IQ");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_IQ");

            m_ITrace = (NativeSingleListParameter)_data.SafeGet<NativeSingleListParameter>("WAV_ITrace");
            m_QTrace = (NativeSingleListParameter)_data.SafeGet<NativeSingleListParameter>("WAV_QTrace");
        }
        /// <summary>
        /// Adjust the YScale Div  IQ 
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            Boolean doAdjust = false;

            // A pending one-shot auto-scale request forces the calculation regardless of which
            // object started the pass.
            if (m_DoYAutoScale.Value == true)
            {
                doAdjust = true;
            }

            if (doAdjust != true)
            {
                if (this._dependencyResolver.Instigator == null)
                {
                    return;
                }
                string caller = this._dependencyResolver.Instigator.Name;
                // Switching auto scaling on also triggers a recalculation. Other instigators do
                // not.
                if (caller == typeof(YAutoScalingIQDepInfo).Name)
                {
                    doAdjust = true;
                }
            }

            // Nothing changes while auto scaling is off, even if DoYAutoScale is set.
            if (doAdjust && m_YAutoScaling.Value)
            {
                double IMax = ArrayUtil.AbsMax(m_ITrace.Value);
                double QMax = ArrayUtil.AbsMax(m_QTrace.Value);
                double max = (IMax > QMax) ? IMax : QMax;
                // All-zero traces would give a zero scale, so the default per-division value is
                // used instead.
                if (max <= double.Epsilon)
                {
                    m_YScaleDiv.Value = m_YScaleDiv.DefaultValue;
                    return;
                }
                // The span 2·max covers 90% of the ten divisions. Example: a peak of 0.45 gives
                // 0.9 / 10 / 0.9 = 0.1 per division.
                m_YScaleDiv.Value = max * 2.0 / NUM_Y_DIVISION / .9;
            }
        }
    }
}
