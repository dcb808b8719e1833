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
    /// This class calculates the YScalAuto dependencies for RF Envelope mode
    /// </summary>
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// A change to either scale value triggers this rule, which then turns auto-scaling off.
        /// </summary>
        private static Type[] m_superiors = 
        { 
            typeof(YScaleDivRfEnvDepInfo),
            typeof(YScaleRefLevelRfEnvDepInfo)
        };

        private IBooleanParameter m_YAutoScaleRfEnv;

        /// <summary>
        /// Initializes a new instance of the <see cref="YAutoScalingRfEnvDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_YAutoScale_RfEnv"),
            data, m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_RfEnv");
        }

        /// <summary>
        /// Adjust the Y Scaling Auto
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            
            // With no instigator there is no user edit, so the auto-scale state is kept.
            if(this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string caller = this._dependencyResolver.Instigator.Name;

            // Setting the divisor or reference level by hand turns RF envelope auto-scaling off.
            if ((caller == typeof(YScaleDivRfEnvDepInfo).Name) ||
                (caller == typeof(YScaleRefLevelRfEnvDepInfo).Name))
            {
                    m_YAutoScaleRfEnv.Value = false;
            }
        }
    }
}
