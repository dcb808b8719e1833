/*
 * Dependency info for "YRefValue", with the reference position, auto-scaling flag and
 * "DoYAutoScale_FFT" trigger as superiors. When auto scaling is on and either the trigger is set
 * or the auto-scaling info instigated the change, Adjust derives a reference level from
 * "DetectedPeakPowerLevelRFBurstRel". Otherwise the level stays as it is.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    internal class YScaleRefLevelRfFFTDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IDoubleParameter m_MaxCurPwr;
        private IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = { typeof(YScaleRefPosRfFFTDepInfo),
                                                typeof(YAutoScalingRfFFTDepInfo),
                                                typeof(DoYAutoScaleRfFFTDepInfo) };

        public YScaleRefLevelRfFFTDepInfo(IDataDictionary data) :
            base(data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
            m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        public override void Adjust()
        {
            base.Adjust();
            bool doReadjustYRefLevel = false;

            if (m_DoYAutoScale.Value == true)
            {
                doReadjustYRefLevel = true;
            }

            if (!doReadjustYRefLevel)
            {
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
                string sName = _dependencyResolver.Instigator.Name;
                if (sName == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    doReadjustYRefLevel = true;
                }
            }

            if ((doReadjustYRefLevel == true) && (m_YAutoScaling.Value))
            {
                double curLevel = 50;
                // 10 dB of headroom is added above the detected peak before the search.
                double maxPower = m_MaxCurPwr.Value + 10;

                // Bounds the search so the loop ends. A NaN or infinite peak fails this test and
                // gets the default level instead.
                if (Math.Abs(maxPower) <= 500)
                {
                    bool bFoundRefLevel = false;
                    // Steps from 50 in 10 dB steps until curLevel - 10 <= maxPower < curLevel. A
                    // peak of -23 gives maxPower -13, so the search stops at -10; a peak of 45
                    // gives 55 and stops at 60.
                    while (bFoundRefLevel == false)
                    {
                        if (maxPower < curLevel)
                        {
                            if (maxPower >= (curLevel - 10))
                            {
                                bFoundRefLevel = true;
                            }
                            else
                            {
                                curLevel -= 10;
                            }
                        }
                        else
                        {
                            curLevel += 10;
                        }
                    }

                    // One more 10 dB step above the bracket, so the examples give 0 and 70.
                    curLevel += 10;
                    m_YScaleRefLevel.Value = curLevel;
                }
                else
                {
                    // An out-of-range peak gives the parameter's default level.
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                }
            }
        }
    }
}
