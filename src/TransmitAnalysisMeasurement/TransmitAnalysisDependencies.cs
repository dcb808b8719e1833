/*
 * Defines dependency objects that tie reference level, scale per division, reference position and
 * auto-scale settings together for two display groups: RF envelope, read from "_RF" keys, and FFT,
 * read from "_FFT" keys. Each class fetches its parameters from the shared data dictionary and
 * passes its controlled parameter, the dictionary and an optional list of related dependency types
 * to DataObjDepInfo. When auto-scale is on, the reference-level classes snap the level to a 10 dB
 * grid above the detected peak, and the division classes force 10 per division. The auto-scaling
 * classes switch auto-scale off when the resolver reports that a division or reference-level
 * object of the same group started the change.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        /// <summary>
        /// The detected peak power is the only input the auto-scale search uses; the FFT class
        /// reads the same key.
        /// </summary>
        private IDoubleParameter m_MaxCurPwr;
        /// <summary>
        /// Auto-scaling lists this type among its own related types, so the two groups reference
        /// each other in both directions.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(YScaleRefPosRfEnvDepInfo), typeof(YAutoScalingRfEnvDepInfo),typeof(YScaleDivRfEnvDepInfo) };

        /// <summary>
        /// The base receives the same reference-level parameter that the constructor stores in the
        /// field below.
        /// </summary>
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data) :base(data.SafeGet<IDoubleParameter>("ReferenceLevel_RF"), data, m_superiors)
        {
            this.m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_RF");
            this.m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            this.m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition_RF");
            this.m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
            this.m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        public override void Adjust()
        {
            base.Adjust();
            // With auto-scale off, the reference level is left at whatever value it already holds.
            if (m_YAutoScaling.Value)
            {
                // The search starts at 50 on a grid of whole multiples of 10, so the stepping
                // stays exact in floating point.
                double curValue = 50;
                bool inRange = false;
                double YMax = m_MaxCurPwr.Value;

                // The loop below steps by 10 from 50 toward the peak, so a value beyond ±500 or NaN
                // would loop very long or never end; such values fall back to the default level.
                if (Math.Abs(YMax) > 500 || double.IsNaN(Math.Abs(YMax)))
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                    //如果数据量很大则直接设置默认值不循环
                }
                // Because the peak is bounded to ±500, the loop ends within 54 steps; the worst
                // case is a peak of -500, which settles at curValue -490.
                while (!inRange)
                {
                    double minValue = curValue - 10;

                    // Finds the 10 dB band [curValue - 10, curValue) containing the peak; the loop
                    // steps up or down toward the peak until a band matches.
                    if (YMax < curValue && YMax >= minValue)
                    {
                        inRange = true;

                    }
                    else
                    {
                        // A peak at or above the band's top steps the band up; otherwise it steps
                        // down. Example: peak 23 goes 50, 40, 30, then matches [20, 30).
                        curValue += YMax >= curValue ? 10 : -10;
                    }
                }

                // Puts the reference level one band above the band holding the peak. Peak 23 gives
                // 40, an exact peak of 30 gives 50, and a peak of 55 gives 70.
                curValue += 10;
                m_YScaleRefLevel.Value = curValue;
            }
        }
    }

    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;

        private static Type[] m_superiors = new Type[] { typeof(YAutoScalingRfEnvDepInfo)};

        /// <summary>
        /// Auto-scaling is the only related type given for the division parameter.
        /// </summary>
        public YScaleDivRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF"), data, m_superiors)
        {
            this.m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            this.m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Forcing the division runs after base.Adjust and only while auto-scale is on; a
            // manual division is kept otherwise.
            if (this.m_YAutoScaling.Value && m_YAutoScaling.Value)
            {
                //set the y scale div value to 10;
                this.m_YScaleDiv.Value = 10;
            }
        }
    }

    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The reference position has no Adjust override and no related types, so it relies
        /// entirely on the base behaviour.
        /// </summary>
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("YRefPosition_RF"), data)
        { 
        }
    }

    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_YAutoScaleRfEnv;

        private static Type[] m_superiors = new Type[] { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };

        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("YAutoScale_RF"), 
                  data, m_superiors)
        {
            this.m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>("YAutoScale_RF");
        }

        public override void Adjust()
        {
            base.Adjust();

            // With no instigator recorded, the auto-scale flag is left unchanged.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            Type instigator = this._dependencyResolver.Instigator;
            // Types are matched by simple name rather than by identity, so any type sharing one of
            // these names would also turn auto-scale off.
            if (instigator.Name == typeof(YScaleDivRfEnvDepInfo).Name
                || instigator.Name == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                //if y-scale ref level or scale div has changed, auto scaling is turned off.
                this.m_YAutoScaleRfEnv.Value = false;

            }
        }

    }
    #region RFBurst
    /// <summary>
    /// This class mirrors the RF-envelope reference-level logic on the FFT parameters; unlike its
    /// siblings it is internal.
    /// </summary>
    internal class YScaleRefLevelRfFFTDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IDoubleParameter m_MaxCurPwr;
        private static Type[] m_superiors = new Type[] { typeof(YScaleRefPosRfFFTDepInfo), typeof(YAutoScalingRfFFTDepInfo), typeof(YScaleDivRfFFTDepInfo) };

        public YScaleRefLevelRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("ReferenceLevel_FFT"), data, m_superiors)
        {
            this.m_YScaleRefLevel = data.SafeGet<IDoubleParameter>("ReferenceLevel_FFT");
            this.m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_FFT");
            this.m_YScaleRefPos = data.SafeGet<IEnumParameter>("YRefPosition_FFT");
            this.m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
            // Reads the same burst peak key as the RF envelope group, so both displays auto-scale
            // from one detected value.
            this.m_MaxCurPwr = data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_YAutoScaling.Value)
            {
                // Example: a peak of 23 becomes 13 after the offset, the search matches [10, 20)
                // at curValue 20, and the reference level ends at 30.
                double curValue = 50;
                bool inRange = false;
                double YMax = m_MaxCurPwr.Value - 10;//采用dB显示搜查需要减去10

                // The ±500 bound is checked after the 10 dB offset, so a peak of up to 510 is
                // still searched.
                if (Math.Abs(YMax) > 500 || double.IsNaN(Math.Abs(YMax)))
                {
                    m_YScaleRefLevel.Value = m_YScaleRefLevel.DefaultValue;
                    return;
                    //如果数据量很大则直接设置默认值不循环
                }
                while (!inRange)
                {
                    double minValue = curValue - 10;

                    if (YMax < curValue && YMax >= minValue)
                    {
                        inRange = true;

                    }
                    else
                    {
                        curValue += YMax >= curValue ? 10 : -10;
                    }
                }

                // As in the RF envelope case, the level is placed one band above the matched
                // band's top.
                curValue += 10;
                m_YScaleRefLevel.Value = curValue;
            }
        }
    }

    public class YScaleDivRfFFTDepInfo : DataObjDepInfo
    {
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;

        private static Type[] m_superiors = new Type[] { typeof(YAutoScalingRfFFTDepInfo) };

        public YScaleDivRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_FFT"), data, m_superiors)
        {
            this.m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_FFT");
            this.m_YAutoScaling = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
        }

        public override void Adjust()
        {
            base.Adjust();

            // The auto-scale flag is tested once here, and the division is then set to 10 as in
            // the RF envelope group.
            if (this.m_YAutoScaling.Value)
            {
                //set the y scale div value to 10;
                this.m_YScaleDiv.Value = 10;
            }
        }
    }

    public class YScaleRefPosRfFFTDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfFFTDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("YRefPosition_FFT"), data)
        {
        }
    }

    public class YAutoScalingRfFFTDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_YAutoScaleRfFFT;

        /// <summary>
        /// Like the RF envelope auto-scaling class, this one names both the division and
        /// reference-level types of its own group.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(YScaleDivRfFFTDepInfo), typeof(YScaleRefLevelRfFFTDepInfo) };

        public YAutoScalingRfFFTDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("YAutoScale_FFT"),
                  data, m_superiors)
        {
            this.m_YAutoScaleRfFFT = data.SafeGet<IBooleanParameter>("YAutoScale_FFT");
        }

        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator, the FFT auto-scale flag stays as it is.
            if (this._dependencyResolver.Instigator == null)
            {
                return;
            }

            Type instigator = this._dependencyResolver.Instigator;
            // A manual change to the FFT division or reference level clears only the FFT
            // auto-scale flag and leaves the RF envelope flag untouched.
            if (instigator.Name == typeof(YScaleDivRfFFTDepInfo).Name
                || instigator.Name == typeof(YScaleRefLevelRfFFTDepInfo).Name)
            {
                //if y-scale ref level or scale div has changed, auto scaling is turned off.
                this.m_YAutoScaleRfFFT.Value = false;

            }
        }

    }
    #endregion

}
