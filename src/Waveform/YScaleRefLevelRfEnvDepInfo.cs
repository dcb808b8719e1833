/*
 * Picks an RF-envelope Y reference level from the current maximum power when auto scaling applies.
 * It uses the same trigger rule as the other Y scale objects: a one-shot DoYAutoScale request, or
 * the auto-scaling object instigating the pass. The level is snapped to a 10 dB step above the
 * peak, plus one further 10 dB step.
 */
using System;
using BriroDor.Instrument;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using KeysightDataObjects = Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// This class calculates the YScaleRefLevel dependencies for RFEnv mode 
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The superiors include the reference position, the auto-scaling flag and the one-shot
        /// request.
        /// </summary>
        private static Type[] m_superiors = 
        { 
            typeof(YScaleRefPosRfEnvDepInfo),
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)
        };

        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IAmplitudeParameter m_MaxCurPwr;

        private IBooleanParameter m_DoYAutoScale;

        /// <summary>
        /// Initializes a new instance of the <see cref="YScaleRefLevelRfEnvDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("WAV_YRefLevel_RfEnv"),
            data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("WAV_YRefLevel_RfEnv");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("WAV_YScalePerDiv_RfEnv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("WAV_YRefPosition_RfEnv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_RfEnv");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_RfEnv");
            m_MaxCurPwr = data.SafeGet<IAmplitudeParameter>("WAV_MaxCurPwr");
        }

        /// <summary>
        /// Adjust the Y Scale Ref level
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            Boolean doAdjust = false;

            // A pending one-shot request forces the calculation whatever started the pass.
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
                string caller  = this._dependencyResolver.Instigator.Name;
                // Only switching auto scaling on triggers the calculation when no request is
                // pending.
                if (caller == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    doAdjust = true; 
                }
            }

            if (doAdjust && m_YAutoScaling.Value)
            {
                // The search starts at 500 and steps down in 10 dB decades.
                double refLeVal = 500.0;
                Boolean isPowerSet = false;
                double maxPwrVal = m_MaxCurPwr.Value;
                // Peaks of 500 or more in magnitude fall outside the search range, so the default
                // level is used. This also keeps the downward loop bounded.
                if (Math.Abs(maxPwrVal) >= 500.0)
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                }

                // Steps down until the peak lies in [ref - 10, ref). Example: a peak of -23.4
                // stops at ref -20, because -23.4 < -20 and -23.4 >= -30.
                while (!isPowerSet)
                {
                    double range10Db = refLeVal - 10.0;
                    if ((maxPwrVal < refLeVal) && (maxPwrVal >= range10Db))
                    {
                        isPowerSet = true;
                    }
                    else
                    {
                        refLeVal = refLeVal - 10.0;
                    } 
                }

                // Adds one more 10 dB step of headroom, so the -23.4 example ends at a reference
                // level of -10.
                refLeVal = refLeVal + 10.0;

                m_YScaleRefLevel.Value = refLeVal;
            }
        }
    }
}
