/*
 * Resets the RF-envelope Y scale per division to a fixed 10 when auto scaling applies. It is
 * triggered by a one-shot DoYAutoScale request, or by the auto-scaling object instigating the
 * dependency pass.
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
    /// This class calculates the YScaleDiv dependencies for RF Envelope
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Dependency pass order runs from the auto-scaling flag and the one-shot request down to
        /// this value.
        /// </summary>
        private static Type[] m_superiors = 
        { 
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)
        };

        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;

        private IBooleanParameter m_DoYAutoScale;

        /// <summary>
        /// Initializes a new instance of the <see cref="YScaleDivRfEnvDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("WAV_YScalePerDiv_RfEnv"),
            data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("WAV_YScalePerDiv_RfEnv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_RfEnv");

            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_RfEnv");
        }

        /// <summary>
        /// Adjust the YScaleDiv
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
           
            Boolean doAdjust = false;

            // A pending one-shot request makes the adjustment run no matter which object started
            // the pass.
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
                // Turning auto scaling on is the only instigator that triggers the reset.
                if (caller == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    doAdjust = true;
                }
            }


            if (doAdjust && m_YAutoScaling.Value)
            {
               // Unlike the IQ case, the scale does not depend on trace data; it is always 10 per
               // division.
               m_YScaleDiv.Value = 10.0;
            }
        }
    }
}
