/*
 * Sets the RF envelope Y scale per division to 10.0 when auto-scale is on and a rescale is called
 * for. The constructor fetches the per-division, auto-scale and do-auto-scale parameters and
 * registers the auto-scale and do-auto-scale types as superiors. Adjust runs the base adjustment
 * first, then rescales if the do-auto-scale flag is set or the auto-scale class instigated the
 * change.
 */
using System;
using Common.DR;
using IDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    ///  Summary description for YScaleDivRfEnvDepInfo.
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        #region Fields

        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize new instance of YScaleDivRfEnvDependencyInfo class.
        /// </summary>
        /// <param name="data"></param>
        public YScaleDivRfEnvDepInfo(IDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("LPS_YScalePerDiv_RfEnv"), data,
                m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("LPS_YScalePerDiv_RfEnv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("LPS_YAutoScale_RfEnv");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("LPS_DoYAutoScale_RfEnv");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overriden to adjust YScaleDiv Paramter
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool doAdjustment = false;
            if (m_DoYAutoScale.Value)
                doAdjustment = true;

            // The instigator is checked only when the do-auto-scale flag is off, and a null
            // instigator leaves doAdjustment false.
            if (!doAdjustment && _dependencyResolver.Instigator != null)
            {
                string instigator = _dependencyResolver.Instigator.Name;
                if (instigator == typeof(YAutoScalingRfEnvDepInfo).Name)
                    doAdjustment = true;
            }

            // A request alone does nothing while auto-scale is off: DoYAutoScale true with
            // YAutoScale false leaves the value unchanged.
            if (doAdjustment && m_YAutoScaling.Value)
            {
                m_YScaleDiv.Value = 10.0;
            }
        }

        #endregion

        #region Private Members

        private static Type[] m_superiors = new Type[]{ 
            typeof(YAutoScalingRfEnvDepInfo),
            typeof(DoYAutoScaleDepInfo)};

        #endregion
    }
}
