using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Dependency resolver class for YScaleDivRF
    /// </summary>
    public class YScaleDivRfFFTDepInfo: DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IBooleanParameter m_DoYAutoScale;

        #region Constructors
        public YScaleDivRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv"), data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            m_DoYAutoScale = data.SafeGet<IBooleanParameter>("DoYAutoScale_FFT");
        }
        #endregion

        #region Property

        #endregion

        #region Public methods
        /// <summary>
        /// Same trigger rules as the reference-level resolver, so both scale values are reset
        /// together when auto-scaling applies.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            bool _DoAutoScale = false;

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
                // If YAutoScaling mode changed to True, adjust YScaleDiv to the optimal value.
                if (_InstigatorName == typeof(YAutoScalingRfFFTDepInfo).Name)
                {
                    _DoAutoScale = true;
                }
            }

            if (_DoAutoScale && m_YAutoScaling.Value)
            {
                // Auto-scale always uses 10 dB per division, matching the 10 dB bands used for the
                // reference level.
                m_YScaleDiv.Value = 10;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Only the auto-scaling mode and the DoYAutoScale flag cause this scale to be readjusted.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {
            typeof(YAutoScalingRfFFTDepInfo), 
            typeof(DoYAutoScaleRfFFTDepInfo)
        };

        #endregion
    }
}
