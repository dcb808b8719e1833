namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    using System;
    using global::Common.DR;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;

    /// <summary>
    /// This class handles the y scaling operations for demod display.
    /// Feel free to haggle its abilities with other scaling parameters 
    /// that don't have an effect on the acutal result of this parameter.
    /// It is desired to avoid too many adjust calls in the system.
    /// </summary>
    public class YAutoScalingDemodDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_YAutoScaleDemod = null;

        private static Type[] m_superiors = new Type[]
        {
            typeof(YScaleDivDemodDepInfo),
            typeof(YScaleRefLevelDemodDepInfo)
        };

        /// <summary>
        /// CTOR
        /// </summary>
        public YAutoScalingDemodDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(ParameterNames.YAutoScale_Demod), data, m_superiors)
        {
            m_YAutoScaleDemod = data.SafeGet<IBooleanParameter>(ParameterNames.YAutoScale_Demod);
        }

        /// <summary>
        /// Adjust 
        /// </summary>
        public override void Adjust()
        {
            // execute dependincy framework adjustment
            base.Adjust();

            // Without an instigator no manual scale edit happened, so auto scaling keeps its
            // state.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // The instigator is matched by type name, so renaming either class breaks this check.
            string instigatorName = _dependencyResolver.Instigator.Name;
            // A direct edit of the division or reference level switches auto scaling off so the
            // manual value is kept.
            if (instigatorName == typeof(YScaleDivDemodDepInfo).Name ||
                    instigatorName == typeof(YScaleRefLevelDemodDepInfo).Name)
            {
                m_YAutoScaleDemod.Value = false;
            }
        }
    }
}
