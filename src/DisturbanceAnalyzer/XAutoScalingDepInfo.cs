using System;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Dependency class to handle Ref-Level, ScalePerDiv with auto scale for Mxt
    /// </summary>
    public class XAutoScalingDepInfo : DataObjDepInfo
    {
        //Added for Dependency Info  to enable the field for AutoScalling
        private Keysight.SA.Data.IBooleanParameter m_XAutoScale;
        /// <summary>
        /// Both scale classes are superiors so that a change to either one reaches Adjust here as
        /// the instigator.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(XScaleDivDepInfo), typeof(XScaleRefLevelDepInfo) };
        private Keysight.SA.Data.ITimeParameter m_UsedCaptureTime;

        /// <summary>
        /// Constructor.
        /// </summary>
        public XAutoScalingDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale), data, m_superiors)
        {
            m_XAutoScale = data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.XAutoScale);           
            m_UsedCaptureTime = (Keysight.SA.Data.ITimeParameter)_data[NameStrings.MeasTime];
        }

        /// <summary>
        ///  Executed when something else has changed, and
        /// they need to adjust themselves...but this is the dependency DataObject
        /// so...
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            // Without an instigator nothing was changed by the user, so auto scaling stays as it
            // is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            string instigator = _dependencyResolver.Instigator.Name;

            // X-Scaling Per div triggers Autoscaling Off
            if (instigator == typeof(XScaleRefLevelDepInfo).Name
                || instigator == typeof(XScaleDivDepInfo).Name)
            {
                // A manual reference level or scale per division would otherwise be overwritten by
                // the auto-scaled value in XScaleRefLevelDepInfo.Adjust.
                m_XAutoScale.Value = false;
            }
        }
    }
}
