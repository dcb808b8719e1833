/*
 * Fits each trace view's Y-axis reference value to its trace data while auto-scaling is on. Each
 * YScaleRef*DepInfo class wraps one view's reference parameter and names, by type, the
 * reference-position, auto-scaling and scale-per-division dependency infos it depends on. The
 * small wrapper classes give those parameters distinct types for that purpose. When the resolver
 * runs Adjust with an instigator and auto-scaling is on, the class reads the trace extremes
 * through YAutoScalingUtilities, computes a new reference and clamps it to the parameter's limits.
 * A change that reaches the reference through FirstChange turns auto-scaling off instead.
 * YAutoScalingUtilities also picks a scale per division and checks whether the current scale or
 * reference still fits the trace.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary>
    /// Reference dependency for one view. The three types passed to the base constructor are the
    /// dependency infos this reference depends on.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleRefMagErrorDepInfo(
            IDoubleParameter yScaleRef,
            IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosMagErrorDepInfo), typeof(YAutoScalingMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_traceVector = traceVector;
        }

        /// <summary>
        /// Auto-scaling is switched off before the base handling. Adjust only acts while
        /// auto-scaling is on, so it will not replace a reference value that arrives this way.
        /// </summary>
        public override void FirstChange()
        {
            if (this.m_yAutoScaling.Value)
                this.m_yAutoScaling.Value = false;

            base.FirstChange();
        }

        public override void Adjust()
        {
            // Without an instigator there is no triggering dependency, and the reference is left
            // as it is.
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value)
            {
                // Example: a trace from -20 to 0 with 5 per division and a top reference gives 15.
                // A value outside the parameter's MinValue..MaxValue is pinned to the nearer
                // limit.
                double value = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);

                if (value < m_yScaleRef.MinValue)
                    value = m_yScaleRef.MinValue;
                else if (value > m_yScaleRef.MaxValue)
                    value = m_yScaleRef.MaxValue;

                m_yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Same behavior as YScaleRefMagErrorDepInfo, bound to the phase-error dependency types.
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleRefPhaseErrorDepInfo(
            IDoubleParameter yScaleRef,
            IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YAutoScalingPhaseErrorDepInfo), typeof(YScaleDivPhaseErrorDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (this.m_yAutoScaling.Value)
                this.m_yAutoScaling.Value = false;

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value)
            {
                double value = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);

                if (value < m_yScaleRef.MinValue)
                    value = m_yScaleRef.MinValue;
                else if (value > m_yScaleRef.MaxValue)
                    value = m_yScaleRef.MaxValue;

                m_yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Same behavior as YScaleRefMagErrorDepInfo, bound to the EVM dependency types.
    /// </summary>
    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleRefEvmDepInfo(
            IDoubleParameter yScaleRef,
            IDoubleParameter yScaleDiv,
            IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosEvmDepInfo), typeof(YAutoScalingEvmDepInfo), typeof(YScaleDivEvmDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (this.m_yAutoScaling.Value)
                this.m_yAutoScaling.Value = false;

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value)
            {
                double value = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);
                
                if (value < m_yScaleRef.MinValue)
                    value = m_yScaleRef.MinValue;
                else if (value > m_yScaleRef.MaxValue)
                    value = m_yScaleRef.MaxValue;

                m_yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// CDP variant. It also depends on NormalizeDepInfo, keeps the reference's unit suffix in line
    /// with the normalize flag, and uses the CDP reference formula.
    /// </summary>
    public class YScaleRefCdpDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IRelativeAmplitudeParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly IBooleanParameter m_normalize;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleRefCdpDepInfo(
            IDoubleParameter yScaleRef,
            IRelativeAmplitudeParameter yScaleDiv,
            IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling,
            IBooleanParameter isNormalize,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCdpDepInfo), typeof(YAutoScalingCdpDepInfo), typeof(NormalizeDepInfo), typeof(YScaleDivCdpDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_normalize = isNormalize;
            m_traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (this.m_yAutoScaling.Value)
                this.m_yAutoScaling.Value = false;

            base.FirstChange();
        }

        public override void Adjust()
        {
            // With no instigator only the unit suffix is refreshed: dB when normalized, dBm
            // otherwise.
            if (this._dependencyResolver.Instigator == null)
            {
                if (m_normalize.Value)
                {
                    m_yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    m_yScaleRef.FormattedValueSuffix = "dBm";
                }
                return;
            }
            // A normalize change is recognized by the instigator's type name. It only switches the
            // suffix and does not recompute the reference, even with auto-scaling on.
            if (this._dependencyResolver.Instigator.Name == typeof(NormalizeDepInfo).Name)
            {
                if (m_normalize.Value)
                {
                    m_yScaleRef.FormattedValueSuffix = "dB";
                }
                else
                {
                    m_yScaleRef.FormattedValueSuffix = "dBm";
                }

                return;
            }

            if (m_yAutoScaling.Value)
            {
                // Example: a CDP trace from -50 to -10 with 10 per division and a top reference
                // gives 0, one division above the maximum. The result is clamped as in the other
                // views.
                double value = YAutoScalingUtilities.CalculateCdpRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);

                if (value < m_yScaleRef.MinValue)
                    value = m_yScaleRef.MinValue;
                else if (value > m_yScaleRef.MaxValue)
                    value = m_yScaleRef.MaxValue;

                m_yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Same behavior as YScaleRefMagErrorDepInfo, bound to the capture-time dependency types, with
    /// a relative-amplitude scale per division.
    /// </summary>
    public class YScaleRefCapTimeDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IRelativeAmplitudeParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yAutoScaling;
        private readonly SAListParameter<double> m_traceVector;

        public YScaleRefCapTimeDepInfo(
            IDoubleParameter yScaleRef,
            IRelativeAmplitudeParameter yScaleDiv,
            IEnumParameter yScaleRefPos,
            IBooleanParameter yAutoScaling,
            SAListParameter<double> traceVector)
            : base(yScaleRef, typeof(YScaleRefPosCapTimeDepInfo), typeof(YAutoScalingCapTimeDepInfo), typeof(YScaleDivCapTimeDepInfo))
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yAutoScaling = yAutoScaling;
            m_yScaleDiv = yScaleDiv;
            m_traceVector = traceVector;
        }

        public override void FirstChange()
        {
            if (this.m_yAutoScaling.Value)
                this.m_yAutoScaling.Value = false;

            base.FirstChange();
        }

        public override void Adjust()
        {
            if (this._dependencyResolver.Instigator == null)
                return;

            if (m_yAutoScaling.Value)
            {
                double value = YAutoScalingUtilities.CalculateRefValue(m_yScaleDiv.Value, m_yScaleRefPos, m_traceVector);

                if (value < m_yScaleRef.MinValue)
                    value = m_yScaleRef.MinValue;
                else if (value > m_yScaleRef.MaxValue)
                    value = m_yScaleRef.MaxValue;

                m_yScaleRef.Value = value;
            }
        }
    }

    /// <summary>
    /// Reference-position dependency on an enum parameter, with no added behavior.
    /// </summary>
    public class YScaleRefPosDepInfo : DataObjDepInfo
    {
        public YScaleRefPosDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    /// <summary>
    /// These wrappers add no behavior. Each is a distinct type that the matching YScaleRef*DepInfo
    /// lists among its dependencies.
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosCdpDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCdpDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    public class YScaleRefPosCapTimeDepInfo : DataObjDepInfo
    {
        public YScaleRefPosCapTimeDepInfo(IEnumParameter yScaleRefPos)
            : base(yScaleRefPos)
        {
        }
    }

    /// <summary>
    /// Turns the requester's YAutoScalingRequested event into a dependency change by subscribing
    /// OnChanged in the constructor.
    /// </summary>
    public class YTraceUpdatedDepInfo : DependencyInfo
    {
        public YTraceUpdatedDepInfo(IYAutoScalingRequester requester)
        {
            requester.YAutoScalingRequested += OnChanged;
        }
    }

    /// <summary>
    /// Wraps the normalize flag. YScaleRefCdpDepInfo.Adjust matches this type's name to tell a
    /// normalize change apart from others.
    /// </summary>
    public class NormalizeDepInfo : DataObjDepInfo
    {
        public NormalizeDepInfo(IBooleanParameter isNormalize)
            : base(isNormalize)
        {}
    }

    public class YAutoScalingUtilities
    {
        /// <summary>
        /// Mantissas tried in order within each power of ten, giving the sequence 0.1, 0.2, 0.5,
        /// 0.8, 1, 2, 5, 8, 10 and so on.
        /// </summary>
        private static readonly double[] PossibleYScaleDivs = new double[] { 1.0, 2.0, 5.0, 8.0 };

        /// <summary>
        /// Computes a reference that centres the trace vertically. positionPolicy is fixed to
        /// MINIMUM_MAXIMUM, so in each branch only the midpoint formula runs.
        /// </summary>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos, SAListParameter<double> traceVec)
        {
            YRefPosition positionPolicy = YRefPosition.YS_REFPOS_MINIMUM_MAXIMUM;
            YRefPosition yRefPosition = (YRefPosition)yScaleRefPos.Value;

            double minimum = GetMinimumOnListValue(traceVec.Value);
            double maximum = GetMaximumOnListValue(traceVec.Value);

            double resultRefValue;
            // Because it is multiplied by scaleDiv, this constant acts as a count of 10 divisions,
            // with 5 on each side of the midpoint.
            const int numberOfPixelsAboveRef = 10;

            // Example for min -20, max 0 and scaleDiv 5: the midpoint is -10, so top gives -10 +
            // 25 = 15, middle gives -10 and bottom gives -35. An empty trace gives min
            // double.MaxValue and max double.MinValue, whose sum is exactly 0, so the midpoint is
            // 0.
            if (yRefPosition == YRefPosition.YS_REFPOS_TOP)
            {
                if (positionPolicy == YRefPosition.YS_REFPOS_TOP)
                    resultRefValue = maximum;
                else if (positionPolicy == YRefPosition.YS_REFPOS_MINIMUM_MAXIMUM)
                    resultRefValue = (maximum + minimum) / 2.0 + scaleDiv * (numberOfPixelsAboveRef / 2.0);
                else
                    resultRefValue = minimum + (scaleDiv * numberOfPixelsAboveRef);
            }
            else if (yRefPosition == YRefPosition.YS_REFPOS_MIDDLE)
            {
                if (positionPolicy == YRefPosition.YS_REFPOS_TOP)
                    resultRefValue = maximum - (scaleDiv * (numberOfPixelsAboveRef / 2.0));
                else if (positionPolicy == YRefPosition.YS_REFPOS_MINIMUM_MAXIMUM)
                    resultRefValue = (maximum + minimum) / 2.0;
                else
                    resultRefValue = minimum + (scaleDiv * (numberOfPixelsAboveRef / 2.0));
            }
            else
            {
                if (positionPolicy == YRefPosition.YS_REFPOS_TOP)
                    resultRefValue = maximum - (scaleDiv * numberOfPixelsAboveRef);
                else if (positionPolicy == YRefPosition.YS_REFPOS_MINIMUM_MAXIMUM)
                    resultRefValue = (maximum + minimum) / 2.0 - (scaleDiv * (numberOfPixelsAboveRef / 2.0));
                else
                    resultRefValue = minimum;
            }

            return resultRefValue;
        }

        /// <summary>
        /// CDP reference from the trace extremes. Top puts the maximum one division below the
        /// reference, middle puts the minimum four divisions below it, and bottom puts the minimum
        /// one division above it. For min -50, max -10 and 10 per division: top 0, middle -10,
        /// bottom -60. An empty trace yields values near double.MinValue or double.MaxValue, which
        /// the callers here clamp.
        /// </summary>
        public static double CalculateCdpRefValue(double scaleDiv, IEnumParameter yScaleRefPos, SAListParameter<double> traceVec)
        {
            YRefPosition yRefPosition = (YRefPosition)yScaleRefPos.Value;
            double minimum = GetMinimumOnListValue(traceVec.Value);
            double maximum = GetMaximumOnListValue(traceVec.Value);

            double resultRefValue;

            if (yRefPosition == YRefPosition.YS_REFPOS_TOP)
                resultRefValue = maximum + scaleDiv;
            else if (yRefPosition == YRefPosition.YS_REFPOS_MIDDLE)
                resultRefValue = minimum + (4 * scaleDiv);
            else
                resultRefValue = minimum - scaleDiv;

            return resultRefValue;
        }

        /// <summary>
        /// Peak-to-peak span of the trace. For an empty trace, double.MinValue - double.MaxValue
        /// overflows to negative infinity.
        /// </summary>
        public static double CalculateRange(SAListParameter<double> traceVec, IEnumParameter refPos)
        {
            double minimum = GetMinimumOnListValue(traceVec.Value);
            double maximum = GetMaximumOnListValue(traceVec.Value);

            double range = maximum - minimum;

            return range;
        }

        /// <summary>
        /// Same span, also handing back the extremes for the reference checks below.
        /// </summary>
        public static double CalculateRange(SAListParameter<double> traceVec, IEnumParameter refPos, out double min, out double max)
        {            
            min = GetMinimumOnListValue(traceVec.Value);
            max = GetMaximumOnListValue(traceVec.Value);

            double range = max - min;

            return range;
        }

        /// <summary>
        /// Picks the smallest step from 0.1, 0.2, 0.5, 0.8, 1, 2 and onward whose 7 divisions cover
        /// the range. For range 30, 2 x 7 = 14 is too small and 5 x 7 = 35 fits, so the result is
        /// 5. A range of zero or below returns 0.1.
        /// </summary>
        public static double CalculateScaleDiv(double range)
        {
            bool found = false;
            double scaleDiv = 1;
            var exponent = 0.1;

            // When no step up to 8e10 fits, including for a NaN range, the loop tries one more
            // decade and then stops on the bound, returning about 8e11.
            while (!found && scaleDiv <= 100000000000)
            {
                for (int i = 0; !found && i < PossibleYScaleDivs.Length; i++)
                {
                    scaleDiv = PossibleYScaleDivs[i] * exponent;
                    if (range <= scaleDiv * 7.0)
                        found = true;
                }
                exponent *= 10;
            }
            return scaleDiv;
        }

        /// <summary>
        /// CDP variant allowing 8 divisions instead of 7. Range 15 gives 2 here, since 16 covers
        /// it, but 5 from CalculateScaleDiv, since 14 does not.
        /// </summary>
        public static double CalculateCdpScaleDiv(double range)
        {
            bool found = false;
            double scaleDiv = 1;
            double exponent = 0.1;

            while (!found && scaleDiv <= 100000000000)
            {
                for (int i = 0; !found && i < PossibleYScaleDivs.Length; i++)
                {
                    scaleDiv = PossibleYScaleDivs[i] * exponent;
                    if (range <= scaleDiv * 8.0)
                        found = true;
                }
                exponent *= 10;
            }
            return scaleDiv;
        }
		
        /// <summary>
        /// Asks for a new scale when the auto switch instigated the pass, or when the range falls
        /// outside 5 to 9 divisions. With 5 per division, ranges of 20 and 50 need adjusting and 30
        /// does not.
        /// </summary>
        public static bool CheckIfAdjustNeeded(IDependencyResolver dr, double range, double yScaleDiv)
        {
            bool cond1 = dr.Instigator is AutoSwitchDepInfo;
            bool cond2 = range > (yScaleDiv * 9.0);
            bool cond3 = range < (yScaleDiv * 5.0);

            bool adjustNeeded = cond1 || cond2 || cond3;
            return adjustNeeded;
        }

        /// <summary>
        /// Uses the same thresholds as CheckIfAdjustNeeded.
        /// </summary>
        public static bool CheckCdpIfAdjustNeeded(IDependencyResolver dr, double range, double yScaleDiv)
        {
            bool cond1 = dr.Instigator is AutoSwitchDepInfo;
            bool cond2 = range > (yScaleDiv * 9.0);
            bool cond3 = range < (yScaleDiv * 5.0);

            bool adjustNeeded = cond1 || cond2 || cond3;
            return adjustNeeded;
        }

        /// <summary>
        /// Asks for a new reference when the auto switch instigated the pass, or when the trace
        /// leaves the band for its reference position. Top needs min at least ref - 9.5 div and max
        /// at most ref - 0.5 div. Middle allows ±4.5 div around ref. Bottom allows ref + 0.5 div to
        /// ref + 9.5 div. With top, ref 0 and div 10, a maximum of -3 or a minimum of -96 triggers
        /// it.
        /// </summary>
        public static bool CheckIfRefAdjustNeeded(
            IDependencyResolver dr, 
            double min, 
            double max, 
            double yScaleDiv, 
            double yScaleRef, 
            YRefPosition yScaleRefPos)
        {
            bool cond1 = dr.Instigator is AutoSwitchDepInfo;

            // cond 2
            bool cond2;
            if (yScaleRefPos == YRefPosition.YS_REFPOS_TOP)
                cond2 = (min < (yScaleRef - (9.5 * yScaleDiv)) || max > (yScaleRef - (0.5 * yScaleDiv)));
            else if (yScaleRefPos == YRefPosition.YS_REFPOS_MIDDLE)
                cond2 = (min < (yScaleRef - (4.5 * yScaleDiv)) || max > (yScaleRef + (4.5 * yScaleDiv)));
            else
                cond2 = (min < (yScaleRef + (0.5 * yScaleDiv)) || max > (yScaleRef + (9.5 * yScaleDiv)));

            bool adjustNeeded = cond1 || cond2;
            return adjustNeeded;
        }

        /// <summary>
        /// CDP bands are narrower: top allows ref - 5 div to ref - 0.5 div, middle ref to ref + 4.5
        /// div, and bottom ref + 5 div to ref + 9.5 div. With middle, ref -10 and div 10, a minimum
        /// of -12 triggers it.
        /// </summary>
        public static bool CheckCdpIfRefAdjustNeeded(
            IDependencyResolver dr,
            double min,
            double max,
            double yScaleDiv,
            double yScaleRef,
            YRefPosition yScaleRefPos)
        {
            bool cond1 = dr.Instigator is AutoSwitchDepInfo;

            // cond 2
            bool cond2;
            if (yScaleRefPos == YRefPosition.YS_REFPOS_TOP)
                cond2 = (min < (yScaleRef - (5 * yScaleDiv)) || max > (yScaleRef - (0.5 * yScaleDiv)));
            else if (yScaleRefPos == YRefPosition.YS_REFPOS_MIDDLE)
                cond2 = (min < (yScaleRef) || max > (yScaleRef + (4.5 * yScaleDiv)));
            else
                cond2 = (min < (yScaleRef + (5 * yScaleDiv)) || max > (yScaleRef + (9.5 * yScaleDiv)));

            bool adjustNeeded = cond1 || cond2;
            return adjustNeeded;
        }

        /// <summary>
        /// Largest sample, starting from double.MinValue, which is also the result for an empty
        /// trace. Math.Max lets a NaN sample carry through to the result.
        /// </summary>
        private static double GetMaximumOnListValue(ListValue listValueTrace)
        {
            double maximum = Double.MinValue;

            int length = listValueTrace.Length;

            for (int i = 0; i < length; ++i)
            {
                maximum = Math.Max(maximum, Convert.ToDouble(listValueTrace[i]));
            }
            return maximum;
        }

        /// <summary>
        /// Smallest sample, the mirror of the maximum. An empty trace returns double.MaxValue.
        /// </summary>
        private static double GetMinimumOnListValue(ListValue listValueTrace)
        {
            double minimum = Double.MaxValue;

            int length = listValueTrace.Length;

            for (int i = 0; i < length; ++i)
            {
                minimum = Math.Min(minimum, Convert.ToDouble(listValueTrace[i]));
            }
            return minimum;
        }

        /// <summary>
        /// Largest magnitude. Because it starts at 0, an empty trace gives 0.
        /// </summary>
        private static double GetAbsMaximumOnListValue(ListValue listValueTrace)
        {
            double maximum = 0;

            int length = listValueTrace.Length;

            for (int i = 0; i < length; ++i)
            {
                maximum = Math.Max(maximum, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }
            return maximum;
        }

        /// <summary>
        /// Smallest magnitude. An empty trace gives double.MaxValue.
        /// </summary>
        private static double GetAbsMinimumOnListValue(ListValue listValueTrace)
        {
            double minimum = Double.MaxValue;

            int length = listValueTrace.Length;

            for (int i = 0; i < length; ++i)
            {
                minimum = Math.Min(minimum, Math.Abs(Convert.ToDouble(listValueTrace[i])));
            }
            return minimum;
        }
    }

    /// <summary>
    /// Event data naming which Y-scale unit changed. The enum has a single kind, for the CDP
    /// reference.
    /// </summary>
    public class YScaleUnitChangeEventArgs : EventArgs
    {
        public enum YScaleUnitChangeType
        {
            YSCALE_UNIT_CHANGE_CDP_REF,
        }

        private YScaleUnitChangeType m_Type;

        public YScaleUnitChangeType ChangeTypeValue
        {
            get
            {
                return m_Type;
            }
        }

        public YScaleUnitChangeEventArgs(YScaleUnitChangeType type)
        {
            this.m_Type = type;
        }

    }

    /// <summary>
    /// Event data carrying an X delta value that is fixed at construction.
    /// </summary>
    public class XDeltaChangedEventArgs : EventArgs
    {
        public readonly double XDelta;

        public XDeltaChangedEventArgs(double x)
        {
            this.XDelta = x;
        }
    }
}
