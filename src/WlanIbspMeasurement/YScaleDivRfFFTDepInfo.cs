/*
 * Dependency info for "YScalePerDiv", with the auto-scaling flag and the "DoYAutoScale_FFT"
 * trigger as superiors. Adjust applies the fixed auto scale only when auto scaling is on and a
 * readjust is wanted.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YScaleDivRfFFTDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        private static Type[] m_superiors = { typeof(YAutoScalingRfFFTDepInfo),
                                                typeof(DoYAutoScaleRfFFTDepInfo) };

        public YScaleDivRfFFTDepInfo(IDataDictionary data) :
            base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
        }

        public override void Adjust()
        {
            base.Adjust();
            bool doReadjustYScaleDiv = false;

            // The trigger forces a readjust whatever the instigator.
            if (m_DoYAutoScale.Value == true)
            {
                doReadjustYScaleDiv = true;
            }

            if (!doReadjustYScaleDiv)
            {
                // Without the trigger, only an auto-scaling change instigated by
                // YAutoScalingRfFFTDepInfo asks for a readjust. With no instigator, nothing
                // changes.
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }
                string sName = _dependencyResolver.Instigator.Name;
                if (sName == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    doReadjustYScaleDiv = true;
                }
            }

            // Even with a readjust requested, the value is left alone unless "YAutoScale_FFT" is
            // true.
            if ((doReadjustYScaleDiv == true) && (m_YAutoScaling.Value))
            {
                m_YScaleDiv.Value = 10;
            }
        }
    }
}
