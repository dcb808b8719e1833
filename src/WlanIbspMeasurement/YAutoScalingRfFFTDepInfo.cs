/*
 * Dependency info for the "YAutoScale_FFT" flag, with the Y scale-per-division and reference-level
 * infos as superiors. After the base adjustment, if the change was instigated by either of those
 * two, auto scaling is switched off. A manual change to the Y scale or reference level therefore
 * cancels auto scaling.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using System;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    public class YAutoScalingRfFFTDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_YAutoScaleRfFFT;
        private static Type[] m_superiors = { typeof(YScaleDivRfFFTDepInfo),
                                            typeof(YScaleRefLevelRfFFTDepInfo) };

        public YAutoScalingRfFFTDepInfo(IDataDictionary data) :
            base(data.SafeGet<IBooleanParameter>("YAutoScale_FFT"), data, m_superiors)
        {
            m_YAutoScaleRfFFT = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator, there is no manual scale change to react to.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string sName = _dependencyResolver.Instigator.Name;

            // The instigator is matched by type name, so only those two infos clear the flag.
            if (sName == typeof(YScaleDivRfFFTDepInfo).Name || sName == typeof(YScaleRefLevelRfFFTDepInfo).Name)
            {
                m_YAutoScaleRfFFT.Value = false;
            }
        }
    }
}
