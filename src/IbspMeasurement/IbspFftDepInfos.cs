/*
 * Keeps the RF envelope trace's Y axis in step through dependency-info objects, each bound to one
 * data-dictionary parameter and given the dep-info types it depends on as superiors. When
 * YAutoScale_RF is on, the reference-level class snaps the reference level to a 10 dB step above
 * the detected burst peak, and the scale class sets 10 per division. Both act only if
 * DoYAutoScale_RF is set or the auto-scale dep info started the pass. A pass started by either of
 * those two classes turns YAutoScale_RF off instead. The peak comes from
 * DetectedPeakPowerLevelRFBurstRel, which IbspFftResultsManager writes.
 */
using System;

using BriroDor.Data;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.IbspMeasurement
{
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelRfEnvDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IDoubleParameter>("ReferenceLevel_RF"), data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_RF");
            m_YScaleDiv      = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_YScaleRefPos   = data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_YAutoScaling   = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
            m_DoYAutoScale   = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
            m_MaxCurPwr      = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        /// <summary>
        /// A set DoYAutoScale_RF triggers the rescale whatever started the pass. Otherwise the
        /// instigator's Name must equal the YAutoScalingRfEnvDepInfo class name. With no instigator
        /// and the flag clear, it returns before touching any value.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool bTrigger = false;
            if (m_DoYAutoScale.Value)
            {
                bTrigger = true;
            }
            if (!bTrigger)
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
                string name = _dependencyResolver.Instigator.Name;
                if (name == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    bTrigger = true;
                }
            }
            if (bTrigger && m_YAutoScaling.Value)
            {
                // Search starts at 50 and walks down; a peak of 50 or more is matched by the
                // first window.
                double refLvl_tmp = 50.0;
                bool isMaxPwrFound = false;
                double newPwr      = m_MaxCurPwr.Value;

                //If Power Value is out of range (detection issue, return to defaults)
                if (Math.Abs(newPwr) > 500.0 || double.IsNaN(newPwr))
                {
                    // NaN and both infinities land here too, since Math.Abs of an infinity exceeds
                    // 500.
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                }
                else{ 
                    // The check above keeps newPwr at or above -500, so the downward walk always
                    // finds a window, after at most 55 passes (down to refLvl_tmp -490).
                    while (!isMaxPwrFound)
                    {
                        // Each step tests the window [refLvl_tmp - 10, refLvl_tmp), the first one
                        // having no upper bound; for example a peak of -23 stops at refLvl_tmp -20.
                        double minPwr = refLvl_tmp - 10.0;
                        if ((newPwr < refLvl_tmp || refLvl_tmp == 50.0) && newPwr >= minPwr)
                        {
                            isMaxPwrFound = true;
                        }
                        else
                        {
                            refLvl_tmp = refLvl_tmp - 10.0;
                        }
                        
                    }

                    // Sets the reference one step above the matched window. The -23 peak gives
                    // -10, a peak of 39.9 gives 50, and any peak from 40 up gives 60, so the level
                    // sits more than 10 and at most 20 above the peak below the top window.
                    m_YScaleRefLevel.Value = refLvl_tmp + 10.0;
                }

            }
        }

        /// <summary>
        /// Static, so it is initialized before the constructor hands it to the base.
        /// YAutoScalingRfEnvDepInfo is listed here and lists this class back as its own superior.
        /// </summary>
        static private System.Type[] m_superiors = new System.Type[] { typeof(YScaleRefPosRfEnvDepInfo), typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IDoubleParameter m_MaxCurPwr;
        private IBooleanParameter m_DoYAutoScale;
    }

    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleDivRfEnvDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF"), data, m_superiors)
        {
            m_YScaleDiv    = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_RF");
        }

        /// <summary>
        /// Uses the same trigger rule as the reference-level class. When triggered and
        /// YAutoScale_RF is on, it fixes the scale at 10 per division.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool bTrigger = false;
            if (m_DoYAutoScale.Value)
            {
                bTrigger = true;
            }
            if (!bTrigger)
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
                string name = _dependencyResolver.Instigator.Name;
                if (name == typeof(YAutoScalingRfEnvDepInfo).Name)
                {
                    bTrigger = true;
                }
            }
            if (bTrigger && m_YAutoScaling.Value)
            {
                m_YScaleDiv.Value = 10.0;
            }
        }

        static private System.Type[] m_superiors = new System.Type[] { typeof(YAutoScalingRfEnvDepInfo), typeof(DoYAutoScaleDepInfo) };
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;
    }

    /// <summary>
    /// Has no superiors and no Adjust override, so it only registers YRefPosition_RF with the base;
    /// the reference-level class names it as a superior.
    /// </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfEnvDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IEnumParameter>("YRefPosition_RF"), data)
        {
        }
    }

    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        public YAutoScalingRfEnvDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IBooleanParameter>("YAutoScale_RF"), data, m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
        }

        /// <summary>
        /// Returns when there is no instigator. A pass started by the scale-per-division or
        /// reference-level class, matched by class name, clears YAutoScale_RF; any other instigator
        /// leaves it unchanged.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string name = _dependencyResolver.Instigator.Name;
            if (name == typeof(YScaleDivRfEnvDepInfo).Name || name == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                m_YAutoScaleRfEnv.Value = false;
            }
        }

        static private System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };
        private IBooleanParameter m_YAutoScaleRfEnv;
    }

    /// <summary>
    /// Only registers DoYAutoScale_RF; the reference-level and scale classes read that flag
    /// directly as their trigger.
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_RF"), data)
        {
        }
    }
}
