using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IbemMeasurement
{
    /// <summary>
    /// Dependency resolver class for YAutoScaling for RF.
    /// </summary>
    public class YAutoScalingRfFFTDepInfo: DataObjDepInfo
    {
        #region Member Variables
        private IBooleanParameter m_YAutoScaleRfFFT;
        #endregion

        #region Constructors
        public YAutoScalingRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("YAutoScale_FFT"), data, m_superiors)
        {
            m_YAutoScaleRfFFT = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
        }
        #endregion

        #region Property

        #endregion


        #region Public methods
        /// <summary>
        /// Turns auto-scaling off when the user edits scale per division or reference level, so a
        /// manual value is not overwritten by the next auto-scale pass.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // If instigator is null then return. If instigator is not set that means this adjust executes the first time.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string _InstigatorName = _dependencyResolver.Instigator.Name;
            // Changed to manual mode, if user tries to change the YScalePerDiv or YScaleRefVal
            if (_InstigatorName == typeof(YScaleDivRfFFTDepInfo).Name ||
               _InstigatorName == typeof(YScaleRefLevelRfFFTDepInfo).Name)
            {
                // Setting false here does not trigger a scale change, because the scale resolvers
                // act only when auto-scaling is true.
                m_YAutoScaleRfFFT.Value = false;
            }

        }
        #endregion

        #region Private methods
        

        private static Type[] m_superiors = new Type[]
        {
            typeof(YScaleDivRfFFTDepInfo), 
            typeof(YScaleRefLevelRfFFTDepInfo)
        };


        #endregion
    }
}
