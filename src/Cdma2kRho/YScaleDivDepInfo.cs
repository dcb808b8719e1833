/*
 * Performs Y-axis auto scaling from trace data for the magnitude error, phase error and EVM
 * graphs. TraceUpdatedDepInfo ties the requester's YAutoScalingRequested event to its OnChanged.
 * Each division class lists that class and its variant's auto scaling switch as suppliers. On
 * Adjust it derives a range from the maximum absolute value and the reference position, then
 * writes a new division only when CheckIfAdjustNeeded agrees. Each reference class lists its
 * division class as a supplier and places the reference from the current division and position.
 * All three variants share the arithmetic in YAutoScalingUtilities.
 */
using System;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    /// <summary>
    /// Calculates the Y-Scale Div.  See YAutoScalingUtilities for full details.
    /// </summary>
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {

        private IDoubleParameter m_YScaleDiv;
        private IDoubleParameter m_YScaleRef;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YScaleRefPos;
        private IDoubleParameter m_MaxAbsValue;

        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IDoubleParameter maxAbsValue)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingMagErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_MaxAbsValue = maxAbsValue;
        }

        public override void Adjust()
        {
            // With no instigator nothing triggered this pass, so the division is left alone.
            if (_dependencyResolver.Instigator == null) return;
            // Calculate the range of all the points, and round the value up.
            if (m_YAutoScaling.Value)
            {
                // The range is what ten divisions must cover. For a maximum absolute value of 3.2
                // it is 3.2 with the reference at Bottom and 6.4 for any other position.
                double range = YAutoScalingUtilities.CalculateRange(m_MaxAbsValue, m_YScaleRefPos);
 
                // The division changes only when a Y auto scaling switch triggered the pass or the
                // range has left [div, 10*div]. A trace update whose range still fits keeps the
                // current scale, so the axis does not jump on every trace.
                if(YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
            }
        }
    }

    /// <summary>
    /// Calculates the Y-Scale Div.  See YAutoScalingUtilities for full details.
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {

        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_MaxAbsValue;

        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IDoubleParameter maxAbsValue)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_MaxAbsValue = maxAbsValue;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // Calculate the range of all the points, and round the value up.
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_MaxAbsValue, m_YScaleRefPos);
                // Same range and check as the magnitude error class; only the supplier types
                // differ.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
            }
        }
    }

    /// <summary>
    /// Calculates the Y-Scale Div.  See YAutoScalingUtilities for full details.
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {

        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IBooleanParameter m_YAutoScaling;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_MaxAbsValue;

        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IBooleanParameter yAutoScaling, IDoubleParameter maxAbsValue)
            : base(yScaleDiv, new Type[] { typeof(YAutoScalingEvmDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_YScaleDiv = yScaleDiv;
            m_YScaleRef = yScaleRef;
            m_YScaleRefPos = yScaleRefPos;
            m_YAutoScaling = yAutoScaling;
            m_MaxAbsValue = maxAbsValue;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // Calculate the range of all the points, and round the value up.
            if (m_YAutoScaling.Value)
            {
                double range = YAutoScalingUtilities.CalculateRange(m_MaxAbsValue, m_YScaleRefPos);
                
                // Same range and check as the magnitude error class; only the supplier types
                // differ.
                if (YAutoScalingUtilities.CheckIfAdjustNeeded(_dependencyResolver, range, m_YScaleDiv))
                    m_YScaleDiv.Value = YAutoScalingUtilities.CalculateScaleDiv(range);
            }
        }
    }
    /// <summary>
    /// Calculates the Y-Scale Ref.  See YAutoScalingUtilities for full details.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        /// <summary>
        /// The suppliers include the division dep info but not TraceUpdatedDepInfo. The reference
        /// is derived only from the current division and the position, never directly from the
        /// trace.
        /// </summary>
        public YScaleRefMagErrorDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(YScaleRef, new Type[] { typeof(YScaleRefPosMagErrorDepInfo), typeof(YAutoScalingMagErrorDepInfo), typeof(YScaleDivMagErrorDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            // The division is read at Adjust time, so the reference follows whatever division the
            // parameter holds when this runs.
            if (_dependencyResolver.Instigator == null) return;
            // Set the reference value according to the division.
            if (m_YAutoScaling.Value)
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
        }
    }

    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        public YScaleRefPhaseErrorDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(YScaleRef, new Type[] { typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YAutoScalingPhaseErrorDepInfo), typeof(YScaleDivPhaseErrorDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // Set the reference value according to the division.
            if (m_YAutoScaling.Value)
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
        }
    }

    public class YScaleRefEvmDepInfo : DataObjDepInfo
    {
        private readonly IDoubleParameter m_YScaleRef;
        private readonly IEnumParameter m_YScaleRefPos;
        private readonly IDoubleParameter m_YScaleDiv;
        private readonly IBooleanParameter m_YAutoScaling;

        public YScaleRefEvmDepInfo(IDoubleParameter YScaleRef, IDoubleParameter YScaleDiv, IEnumParameter YScaleRefPos, IBooleanParameter YAutoScaling)
            : base(YScaleRef, new Type[] { typeof(YScaleRefPosEvmDepInfo), typeof(YAutoScalingEvmDepInfo), typeof(YScaleDivEvmDepInfo) })
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null) return;
            // Set the reference value according to the division.
            if (m_YAutoScaling.Value)
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
        }
    }
    /// <summary>
    /// These wrap the Y position enums so their types can appear in the reference supplier arrays.
    /// Unlike the X position classes, they derive directly from DataObjDepInfo.
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos) : base(yScaleRefPos) { }
    }

    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos) : base(yScaleRefPos) { }
    }

    public class YScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public YScaleRefPosEvmDepInfo(IEnumParameter yScaleRefPos) : base(yScaleRefPos) { }
    }

    public class TraceUpdatedDepInfo : DependencyInfo
    {
        /// <summary>
        /// Each raised YAutoScalingRequested event reaches this object's OnChanged. The division
        /// classes list this type as a supplier.
        /// </summary>
        public TraceUpdatedDepInfo(Interfaces.IYAutoScalingRequester requester)
        {
            requester.YAutoScalingRequested += OnChanged;
        }
    }

    /// <summary>
    /// This class calculates the Y-Auto Scaling values based on the trace data.
    /// </summary>
    public class YAutoScalingUtilities
    {

        /// <summary>
        /// The algebra reduces to scaleDiv * (default - value), with both positions cast to int.
        /// Example: default 5, value 10 and div 2 give d=5, v=0, min=-10, max=10, so the result is
        /// (-10*10 + 10*0)/10 = -10. A value equal to the default always gives 0.
        /// </summary>
        public static double CalculateRefValue(double scaleDiv, IEnumParameter yScaleRefPos)
        {
            // Both positions are flipped to 10 minus their int value before use, so larger enum
            // values move the reference down.
            int _YScaleRefPos_Default = 10 - (int)yScaleRefPos.DefaultValue;
            int _YScaleRefPos_Value = 10 - (int)yScaleRefPos.Value;

            // min and max bound a ten-division window whose zero point is set by the default
            // position.
            double _YScaleRef_Min = -_YScaleRefPos_Default * scaleDiv;
            double _YScaleRef_Max = (10 - _YScaleRefPos_Default) * scaleDiv;

            return (_YScaleRef_Min * (10 - _YScaleRefPos_Value) + _YScaleRef_Max * _YScaleRefPos_Value) / 10;
        }
        
        /// <summary>
        /// Based on the ref position and maximum value, it calculates how much
        /// the scalediv needs to cover.  It's used by all scale div depinfos.
        /// </summary>
        public static double CalculateRange(IDoubleParameter maxAbsValue, IEnumParameter refPos)
        {
            double range = maxAbsValue.Value;

            // Only the YRefPosition.Bottom member keeps the plain maximum; every other position
            // doubles it.
            if(refPos.Value.Equals(YRefPosition.Bottom))
                range = maxAbsValue.Value;
            else
                range = (maxAbsValue.Value) * 2;
            
            return range;
        }
        
        /// <summary>
        /// Returns the smallest candidate mantissa times a power of ten whose ten divisions cover
        /// the range. A range of 1 or less, including zero or a negative range, gets 0.1.
        /// </summary>
        public static double CalculateScaleDiv(double range)
        {
            // Find the max power of whichever yscaledivs, and apply it to the range.
            bool found = false;
            double scaleDiv = 1;
            // i is the decade multiplier. It starts at 0.1 and is multiplied by 10 after each pass
            // through the candidates.
            double i = .1;
            // If the range exceeds about 7.5e12, no candidate fits. The loop then stops after the
            // 1e11 decade and returns that decade's last candidate, about 7.5e11.
            while (!found && scaleDiv <= 1e+11)
            {
                // Candidates are tried in ascending order, so the first match is the smallest
                // division that fits.
                for (int j = 0; !found && j < PossibleYScaleDivs.Length; ++j)
                {
                    scaleDiv = YAutoScalingUtilities.PossibleYScaleDivs[j] * i;
                    // Example: for range 6.4, the candidates 0.1, 0.15, 0.2, 0.3 and 0.5 cover
                    // only 1 to 5, and 0.75 covers 7.5, so 0.75 is returned. For range 3.2 the
                    // result is 0.5.
                    if (range <= (scaleDiv * 10))
                        found = true;
                }

                i *= 10;
            }

            return scaleDiv;
        }

        // Check if we need recalculation
        public static bool CheckIfAdjustNeeded(IDependencyResolver dr, double range, IDoubleParameter yScaleDiv)
        {
            //either directly triggered by yautoscaling
            var isPresentationDataChanged = dr.Instigator is YAutoScalingMagErrorDepInfo | dr.Instigator is YAutoScalingPhaseErrorDepInfo | dr.Instigator is YAutoScalingEvmDepInfo;

            //or range already outside of possible yscaleDiv
            bool isScaleOutOfRange = range > (yScaleDiv.Value * 10) || range < yScaleDiv.Value;

            // The | operator is non-short-circuit, so all three type tests run, and any Y auto
            // scaling instigator counts, not only the matching variant. Example with div 0.5:
            // range 6.4 (over 5) or 0.4 (under 0.5) forces a recompute, while 3.2 does not.
            return isPresentationDataChanged || isScaleOutOfRange;
        }

        /// <summary>
        /// Contains the possible values that any yscale can support.  This is used
        /// when calculating how much we need to extend the yscale to cover all
        /// points.
        /// </summary>
        static readonly double[] PossibleYScaleDivs = new double[] { 1, 1.5, 2, 3, 5, 7.5 };
    }

}
