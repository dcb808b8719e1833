/*
 * Resets the IQ Y reference level to 0.0 when auto scaling applies. It runs on a one-shot
 * DoYAutoScale request or when the auto-scaling object instigates the pass. It pairs with the IQ
 * per-division calculation, which sizes the scale around the trace peak.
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
    /// This class calulates the YScaleRefLevel Value dependencies for IQ Vs Time mode
    /// </summary>
    public class YScaleRefLevelIQDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Reference position is listed as a superior, but only the auto-scaling instigator or the
        /// one-shot request leads to a change here.
        /// </summary>
        private static Type[] m_superiors = 
        { 
            typeof(YScaleRefPosIQDepInfo),
            typeof(YAutoScalingIQDepInfo),
            typeof(DoYAutoScaleIQDepInfo)
        };

        private IDoubleParameter m_YScaleRefLevel;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        /// <summary>
        /// Initializes a new instance of the <see cref="YScaleRefLevelIQDepInfo" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public YScaleRefLevelIQDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("WAV_YRefLevel_IQ"),
            data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("WAV_YRefLevel_IQ");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("WAV_YAutoScale_IQ");

            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("WAV_DoYAutoScale_IQ");
        }

        /// <summary>
        /// Adjust the Y Scale Ref for IQ Mode
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            Boolean doAdjust = false;

            // The one-shot request takes effect even when no instigator is set.
            if (m_DoYAutoScale.Value == true)
            {
                doAdjust = true;
            }

            if (doAdjust != true)
            {
                if (this._dependencyResolver.Instigator == null)
                {
                    // With no request and no instigator, the current reference level is kept.
                    return;
                }

                string caller = this._dependencyResolver.Instigator.Name;
                if (caller == typeof(YAutoScalingIQDepInfo).Name)
                {
                    doAdjust = true;
                }
            }

            // With auto scaling off, neither trigger changes the reference level.
            if (doAdjust && m_YAutoScaling.Value)
            {
                m_YScaleRefLevel.Value = 0.0;
            }
        }
    }
}
