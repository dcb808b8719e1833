/*
 * Turns RF-envelope X auto scaling off when a manual X scale change drives the dependency pass.
 * The superiors list ties it to the X scale per division, X reference level and used capture time
 * objects.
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
    /// This class calculates the XAutoScaling dependencies for RF Envelope mode
    /// </summary>
    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Bound to the same "WAV_XAutoScale_RfEnv" parameter that is handed to the base class.
        /// </summary>
        private IBooleanParameter m_XAutoScaleRfEnv;
        private static Type[] m_superiors = 
        { 
            typeof(XScaleDivRfEnvDepInfo),
            typeof(XScaleRefLevelRfEnvDepInfo),
            typeof(UsedCaptureTimeDepInfo)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="XAutoScalingRfEnvDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("WAV_XAutoScale_RfEnv"),
            data, m_superiors)
        {
            m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("WAV_XAutoScale_RfEnv");
        }

        /// <summary>
        /// Adjust the XAutoScale
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
          
            // Without an instigator there is no manual change to react to, so the flag is left
            // alone.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            string caller = this._dependencyResolver.Instigator.Name;
           
            // Only X scale division or reference level edits clear the flag. A change arriving
            // from UsedCaptureTimeDepInfo leaves auto scaling on.
            if ((caller == typeof(XScaleRefLevelRfEnvDepInfo).Name) ||
                 (caller == typeof(XScaleDivRfEnvDepInfo).Name))
                {
                    m_XAutoScaleRfEnv.Value = false;
                }
        }
    }
}
