/*
 * Applies the Y-axis auto-scale rules to the FFT spectrum trace through the YRefValue,
 * YScalePerDiv, YRefPosition, YAutoScale_FFT and DoYAutoScale_FFT parameters. The reference-level
 * class takes the shared detected burst peak, adds 10 dB, and searches in both directions for the
 * 10 dB window aligned on 50 that holds it, with no open-ended top window. The scale class sets 10
 * per division. The auto-scale class clears YAutoScale_FFT when either of those two starts a pass.
 */
using System;

using BriroDor.Data;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.IbspMeasurement {
    class YScaleRefLevelRfFFTDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelRfFFTDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
            m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        /// <summary>
        /// Rescales when DoYAutoScale_FFT is true or the instigator's Name matches
        /// YAutoScalingRfFFTDepInfo. With neither flag nor instigator, it returns early.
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
                if (name == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    bTrigger = true;
                }
            }
            if (bTrigger && m_YAutoScaling.Value)
            {
                double refLvl_tmp = 50.0;
                bool isMaxPwrFound = false;
                double newPwr = m_MaxCurPwr.Value + 10.0; //add 10 dB headroom

                //If Power Value is out of range (detection issue, return to defaults)
                if (Math.Abs(newPwr) > 500.0 || double.IsNaN(newPwr))
                {
                    // The range test runs after the headroom is added, so a detected peak above
                    // 490 or below -510 also lands here, as do NaN and infinite peaks.
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                }
                else
                {
                    // The windows [refLvl_tmp - 10, refLvl_tmp) do not overlap, so the search
                    // moves in one direction only and stops within 55 passes. A peak of -23
                    // becomes -13 and walks down to refLvl_tmp -10; a peak of 55 becomes 65 and
                    // walks up to 70.
                    while (!isMaxPwrFound)
                    {
                        double minPwr = refLvl_tmp - 10.0;
                        if ((newPwr < refLvl_tmp) && newPwr >= minPwr)
                        {
                            isMaxPwrFound = true;
                        }
                        else if (newPwr >= refLvl_tmp)
                        {
                            refLvl_tmp = refLvl_tmp + 10.0;
                        }
                        else
                        {
                            refLvl_tmp = refLvl_tmp - 10.0;
                        }

                    }

                    // Gives 0 for the -23 peak and 80 for the 55 peak; with the headroom, the
                    // level ends more than 20 and at most 30 above the detected peak.
                    m_YScaleRefLevel.Value = refLvl_tmp + 10.0;
                }
            }
        }

        /// <summary>
        /// The FFT auto-scale class is listed here and lists this class back as a superior.
        /// </summary>
        static private System.Type[] m_superiors = new System.Type[] { typeof(YScaleRefPosRfFFTDepInfo), typeof(YAutoScalingRfFFTDepInfo), typeof(DoYAutoScaleRfFFTDepInfo) };
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IDoubleParameter m_MaxCurPwr;
        private IBooleanParameter m_DoYAutoScale;
    }

    public class YScaleDivRfFFTDepInfo : DataObjDepInfo
    {
        public YScaleDivRfFFTDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
        }

        /// <summary>
        /// Same trigger rule as the FFT reference-level class; when YAutoScale_FFT is on it sets 10
        /// per division.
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
                if (name == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    bTrigger = true;
                }
            }
            if (bTrigger && m_YAutoScaling.Value)
            {
                m_YScaleDiv.Value = 10.0;
            }
        }

        static private System.Type[] m_superiors = new System.Type[] { typeof(YAutoScalingRfFFTDepInfo), typeof(DoYAutoScaleRfFFTDepInfo) };
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;
    }

    /// <summary>
    /// Only registers YRefPosition with the base, with no superiors or Adjust override.
    /// </summary>
    public class YScaleRefPosRfFFTDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfFFTDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IEnumParameter>("YRefPosition"), data)
        {
        }
    }

    public class YAutoScalingRfFFTDepInfo : DataObjDepInfo
    {
        public YAutoScalingRfFFTDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IBooleanParameter>("YAutoScale_FFT"), data, m_superiors)
        {
            m_YAutoScaleRfFFT = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
        }

        /// <summary>
        /// Returns when there is no instigator. A pass started by the FFT scale or reference-level
        /// class, matched by class name, turns YAutoScale_FFT off; other instigators leave it as
        /// is.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string name = _dependencyResolver.Instigator.Name;
            if (name == typeof(YScaleDivRfFFTDepInfo).Name || name == typeof(YScaleRefLevelRfFFTDepInfo).Name)
            {
                m_YAutoScaleRfFFT.Value = false;
            }
        }

        static private System.Type[] m_superiors = new System.Type[] { typeof(YScaleDivRfFFTDepInfo), typeof(YScaleRefLevelRfFFTDepInfo) };
        private IBooleanParameter m_YAutoScaleRfFFT;
    }

    /// <summary>
    /// Only registers DoYAutoScale_FFT; the scale and reference-level classes read the flag
    /// directly.
    /// </summary>
    public class DoYAutoScaleRfFFTDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleRfFFTDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
        : base(data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT"), data)
        {
        }
    }

}
