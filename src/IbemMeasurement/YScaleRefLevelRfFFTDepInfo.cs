/*
 * Keeps the FFT window's Y reference value and recomputes it from the latest detected peak power
 * when auto-scaling applies. Adjust recalculates when DoYAutoScale_FFT is set or when the
 * YAutoScaling resolver instigated the change, and only while YAutoScale_FFT is true. It then
 * places the reference on a multiple of 10, more than 10 and at most 20 dB above the peak plus a
 * 10 dB margin. The peak comes from DetectedPeakPowerLevelRFBurstRel, which the FFT results
 * manager updates.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Dependency resolver class for YScaleRefLevel
    /// </summary>
    internal class YScaleRefLevelRfFFTDepInfo: DataObjDepInfo
    {
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        /// <summary>
        /// Holds the latest peak power written by the results manager; the target reference adds 10
        /// dB to it.
        /// </summary>
        private IDoubleParameter m_MaxCurPwr;
        private IBooleanParameter m_DoYAutoScale;

        #region Constructors
        public YScaleRefLevelRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("YRefValue"), data, m_superiors)
        {
            m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("YRefValue");
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
            m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }
        #endregion

        #region Property

        #endregion

        #region Public methods
        public override void Adjust()
        {
            base.Adjust();
            bool _DoAutoScale = false;

            // DoYAutoScale_FFT forces recomputation whatever the instigator is, including the
            // first pass when no instigator is set.
            if (m_DoYAutoScale.Value)
            {
                _DoAutoScale = true;
            }

            if (!_DoAutoScale)
            {
                // If instigator is null then return. If instigator is not set that means this adjust executes the first time. m_DoYAutoScale gets true in blaster so defaultvalue can work.
                if (_dependencyResolver.Instigator == null)
                {
                    return;
                }

                string _InstigatorName = _dependencyResolver.Instigator.Name;
                // If YAutoScaling mode changed to True, adjust YScaleRefLevel to the optimal value.
                if (_InstigatorName == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    _DoAutoScale = true;
                }
            }

            // With YAutoScale_FFT false, the reference value the user set is kept unchanged.
            if (_DoAutoScale && m_YAutoScaling.Value)
            {
                double powerBase = 50;
                bool powerLevelFit = false;
                double margin = 10;
                // Example: a peak of -23.4 gives a target of -13.4. The loop walks down from 50
                // until powerBase is -10, whose band [-20, -10) contains the target, and the
                // reference becomes 0.
                double targetRefLevel = m_MaxCurPwr.Value + margin;

                // NaN or a magnitude over 500 falls back to the default value; this bound also
                // keeps the band search below to a few dozen steps.
                if (double.IsNaN(targetRefLevel) || Math.Abs(targetRefLevel) > 500)
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                }

                // Steps in 10 dB bands from 50 (up for targets at or above the band, down otherwise)
                // until the target falls in [powerBase-10, powerBase).
                while (true)
                {
                    double lowerLimit = powerBase - 10;
                    if (targetRefLevel < powerBase && targetRefLevel >= lowerLimit)
                    {
                        powerLevelFit = true;
                        break;
                    }
                    else
                    {
                        // A target exactly on a band top moves up: a target of 50 is not below 50,
                        // so powerBase becomes 60, the band [50, 60) fits, and the reference ends
                        // at 70.
                        powerBase = targetRefLevel >= powerBase ? powerBase + 10 : powerBase - 10;
                    }
                }

                if (powerLevelFit)
                {
                    // The loop exits only through the fit branch, so this runs every time and sets
                    // the reference one band above the band containing the target.
                    powerBase = powerBase + 10;
                    m_YScaleRefLevel.Value = powerBase;
                }
            }
        }
        #endregion

        #region Private methods
        

        /// <summary>
        /// These types are passed to the base class as superiors. Adjust checks only the
        /// YAutoScaling resolver by name, so a change instigated by YScaleRefPos recalculates only
        /// while DoYAutoScale_FFT is set.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(YScaleRefPosRfFFTDepInfo),
            typeof(YAutoScalingRfFFTDepInfo),
            typeof(DoYAutoScaleRfFFTDepInfo)
        };

        #endregion
    }
}
