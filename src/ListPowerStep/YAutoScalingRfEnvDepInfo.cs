/*
 * Keeps the RF envelope Y auto-scale flag in step with manual scale edits. The base class gets the
 * flag parameter and the per-division and reference-level dependency types as superiors. Adjust
 * turns the flag off when the resolver reports one of those as the instigator.
 */
using System;
using Common.DR;
using IDictionary = BriroDor.InstInterfaces.IDataDictionary;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// Class to handle Y Auto scaling.
    /// </summary>
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        #region Fields

        private IBooleanParameter m_YAutoScaleRfEnv;

        #endregion

        #region Constructor

        /// <summary>
        /// Initialize new instance of YAutoScalingRfEnvDependencyInfo
        /// </summary>
        /// <param name="data"></param>
        public YAutoScalingRfEnvDepInfo(IDictionary data)
            : base(data.SafeGet<IBooleanParameter>("LPS_YAutoScale_RfEnv"), data,
                m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("LPS_YAutoScale_RfEnv");
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overridden to adjust YAutoScaling Parameter
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // With no instigator there is nothing to react to, so the flag is left unchanged here.
            if (_dependencyResolver.Instigator == null)
                return;

            string instigator = _dependencyResolver.Instigator.Name;

            // Names are compared with the superior type names, so renaming either class changes
            // which edits switch auto-scale off.
            if (instigator == typeof(YScaleDivRfEnvDepInfo).Name
                || instigator == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                m_YAutoScaleRfEnv.Value = false;
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Static, so it is already set when the constructor passes it to the base class.
        /// </summary>
        private static Type[] m_superiors = new Type[]{ 
            typeof(YScaleDivRfEnvDepInfo),
            typeof(YScaleRefLevelRfEnvDepInfo)};
        #endregion
    }
}
