/*
 * Keeps the X and Y scale division and reference parameters of the magnitude error, phase error
 * and EVM trace displays in step with the trace data while auto scaling is on, by registering each
 * parameter with a dependency resolver. Each Auto class wraps a boolean switch and names the Div
 * and Ref classes it drives, and each Div or Ref class names the classes whose changes should
 * re-run its Adjust. X values come from the trace point count scaled by display points per symbol
 * and are retriggered by TraceUpdatedDepInfo. Y values are computed by YScaleUtil from the trace
 * contents and are retriggered by MeasRestartedDepInfo. Every Adjust leaves its parameter
 * untouched unless the resolver reports an instigator and the matching auto switch is true.
 */
using System;
using Common.DR;
using Ccl = Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.EdgeEvm
{
    #region Magnitude and Phase Error
    /// <summary>
    /// Ties the magnitude error X auto switch to the X division and X reference calculations of the
    /// same display.
    /// </summary>
    public class XScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        /// <summary>
        /// The Type array names the Div and Ref classes of this display, so the base receives the
        /// switch together with the calculations it governs.
        /// </summary>
        public XScaleAutoMagErrorDepInfo(IBooleanParameter xScaleAuto) : base(xScaleAuto, new Type[]{typeof(XScaleDivMagErrorDepInfo),typeof(XScaleRefMagErrorDepInfo)})
        {
        }
    }

    /// <summary>
    /// Recomputes the magnitude error X division so the whole trace spans the configured number of
    /// divisions.
    /// </summary>
    public class XScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The base receives the division parameter it owns and the triggers for recalculation: the
        /// auto switch and a trace update.
        /// </summary>
        public XScaleDivMagErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex, double numOfDivs) :
            base(xScaleDiv, new Type[]{typeof(XScaleAutoMagErrorDepInfo),typeof(TraceUpdatedDepInfo)})
        {
            m_xScaleDiv = xScaleDiv;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
        }

        /// <summary>
        /// Division = (points - 1) / points per symbol / divisions. With 1001 points, 10 points per
        /// symbol and 10 divisions, scaleMax is 1000 / 10 = 100 and the division is 10. With 1
        /// point per symbol it is 1000 / 10 = 100.
        /// </summary>
        public override void Adjust()
        {
            // With no instigator the resolver is not running a change, so the division keeps its
            // current value.
            if(_dependencyResolver.Instigator == null)
                return;

            // When auto is off, the division stays at whatever value was last set.
            if (m_xScaleAuto.Value == true)
            {
                // The point count is read from the selected entry of the trace array at the moment
                // Adjust runs, so it reflects the most recent trace.
                int numPoints = m_traceArray[m_traceIndex].Value.Length;
                double scaleMin = 0;
                // The span runs from the first to the last point index, which is why one is
                // subtracted from the count.
                double scaleMax = numPoints - 1;
                // A value of 1 or less leaves the span in points; only a larger value converts it
                // to symbols.
                if (m_dispPointsPerSymbol.Value > 1)
                    scaleMax /= m_dispPointsPerSymbol.Value;
                m_xScaleDiv.Value = (scaleMax - scaleMin) / m_numOfDivs;
            }
        }

        /// <summary>
        /// The division parameter this object writes; it is also the data object passed to the
        /// base.
        /// </summary>
        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xScaleAuto;
        /// <summary>
        /// Holds all traces; only the entry at m_traceIndex is read.
        /// </summary>
        private readonly IListParameterArray m_traceArray;
        /// <summary>
        /// Display points per symbol; the span is divided by it only when it is greater than 1.
        /// </summary>
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
        /// <summary>
        /// Number of divisions the computed span is split into; it is fixed when the object is
        /// built.
        /// </summary>
        private readonly double m_numOfDivs;
    }

    /// <summary>
    /// Recomputes the magnitude error X reference so the trace lines up with the chosen reference
    /// position.
    /// </summary>
    public class XScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Besides auto switch and trace updates, a change of the reference position, wrapped by
        /// the RefPos class, also triggers a recalculation.
        /// </summary>
        public XScaleRefMagErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex) :
            base(xScaleRef, new Type[]{typeof(XScaleAutoMagErrorDepInfo),typeof(TraceUpdatedDepInfo),typeof(XScaleRefPosMagErrorDepInfo)})
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_traceIndex = traceIndex;
        }

        /// <summary>
        /// Left gives 0, Center gives points / 2.0 and Right gives points - 1, all divided by
        /// points per symbol when that exceeds 1. With 1001 points and 10 per symbol, Center gives
        /// 500.5 / 10 = 50.05 and Right gives 1000 / 10 = 100.
        /// </summary>
        public override void Adjust()
        {
            // Without an instigator no resolution is under way, so the reference is not changed.
            if(_dependencyResolver.Instigator == null)
                return;

            if (m_xScaleAuto.Value == true)
            {
                int numPoints = m_traceArray[m_traceIndex].Value.Length;
                // Any position value not matched below leaves the offset at 0, the same as Left.
                double refOffsetValue = 0;
                // The enum parameter value is cast to XRefPositionIQ for each comparison.
                if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Left)
                    refOffsetValue = 0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Center)
                    refOffsetValue = numPoints / 2.0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Right)
                    refOffsetValue = numPoints - 1;
                // Converts the offset from points to symbols, just as the division calculation
                // does, so the two axes settings share one unit.
                if (m_dispPointsPerSymbol.Value > 1)
                    refOffsetValue /= m_dispPointsPerSymbol.Value;
                // The reference is written only on the auto path; in manual mode the user value
                // stays.
                m_xScaleRef.Value = refOffsetValue;
            }
        }

        private readonly IDoubleParameter m_xScaleRef;
        /// <summary>
        /// Reference position parameter; its value picks the Left, Center or Right offset.
        /// </summary>
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
    }

    /// <summary>
    /// Wraps the magnitude error X reference position so the Ref class can list its changes as a
    /// trigger.
    /// </summary>
    public class XScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Only the position parameter is passed; no recalculation is defined here, so the class
        /// just marks changes of that parameter.
        /// </summary>
        public XScaleRefPosMagErrorDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos)
        {
        }
    }
    /// <summary>
    /// Phase error counterpart of the magnitude error X auto switch, governing the phase error Div
    /// and Ref classes.
    /// </summary>
    public class XScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public XScaleAutoPhaseErrorDepInfo(IBooleanParameter xScaleAuto) : base(xScaleAuto, new Type[] { typeof(XScaleDivPhaseErrorDepInfo), typeof(XScaleRefPhaseErrorDepInfo) })
        {
        }

    }
    /// <summary>
    /// Recomputes the phase error X division with the same formula as the magnitude error version.
    /// </summary>
    public class XScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleDivPhaseErrorDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex, double numOfDivs) :
            base(xScaleDiv, new Type[] { typeof(XScaleAutoPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_numOfDivs = numOfDivs;
        }

        /// <summary>
        /// With 801 points, 1 point per symbol and 8 divisions, scaleMax is 800 and the division is
        /// 100.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_xScaleAuto.Value == true)
            {
                // The trace is copied into the m_trace buffer, passed by ref so the helper can set
                // the field, and the span is taken from that copy's length.
                ArrayUtil.CopyToArray<double>(m_traceArray[m_traceIndex].Value, ref m_trace);
                double scaleMin = 0;
                double scaleMax = m_trace.Length - 1;
                if (m_dispPointsPerSymbol.Value > 1)
                    scaleMax /= m_dispPointsPerSymbol.Value;
                // scaleMin is 0, so the division is just the span divided by m_numOfDivs.
                m_xScaleDiv.Value = (scaleMax - scaleMin) / m_numOfDivs;
            }
        }

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        /// <summary>
        /// Buffer kept between calls and filled by ArrayUtil.CopyToArray; only its length is used
        /// here.
        /// </summary>
        private double[] m_trace;
    }

    /// <summary>
    /// Recomputes the phase error X reference from the point count and reference position, in the
    /// same way as the magnitude error version.
    /// </summary>
    public class XScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefPhaseErrorDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex) :
            base(xScaleRef, new Type[] { typeof(XScaleAutoPhaseErrorDepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosPhaseErrorDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_traceIndex = traceIndex;
        }

        /// <summary>
        /// With 500 points and Center, the offset is 250, or 125 with 2 points per symbol.
        /// </summary>
        public override void Adjust()
        {
            // A null instigator means no change is being resolved, so nothing is written.
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_xScaleAuto.Value == true)
            {
                // Read fresh on each call, so a trace of a different length moves the reference to
                // match.
                int numPoints = m_traceArray[m_traceIndex].Value.Length;
                double refOffsetValue = 0;
                if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Left)
                    refOffsetValue = 0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Center)
                    refOffsetValue = numPoints / 2.0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Right)
                    refOffsetValue = numPoints - 1;
                if (m_dispPointsPerSymbol.Value > 1)
                    refOffsetValue /= m_dispPointsPerSymbol.Value;
                m_xScaleRef.Value = refOffsetValue;
            }
        }

        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
    }

    /// <summary>
    /// Wraps the phase error X reference position so its changes can trigger the phase error Ref
    /// calculation.
    /// </summary>
    public class XScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public XScaleRefPosPhaseErrorDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos)
        {
        }
    }
    #endregion

    #region EVM
    /// <summary>
    /// EVM counterpart of the X auto switch, governing the EVM X Div and Ref classes.
    /// </summary>
    public class XScaleAutoEvmDepInfo : AutoSwitchDepInfo
    {
        public XScaleAutoEvmDepInfo(IBooleanParameter xScaleAuto) : base(xScaleAuto, new Type[] { typeof(XScaleDivEvmDepInfo), typeof(XScaleRefEvmDepInfo) })
        {
        }
    }
    /// <summary>
    /// Recomputes the EVM X division from the trace point count, points per symbol and division
    /// count.
    /// </summary>
    public class XScaleDivEvmDepInfo : DataObjDepInfo
    {
        public XScaleDivEvmDepInfo(IDoubleParameter xScaleDiv, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex, double numOfDivs) :
            base(xScaleDiv, new Type[] { typeof(XScaleAutoEvmDepInfo), typeof(TraceUpdatedDepInfo) })
        {
            m_xScaleDiv = xScaleDiv;
            m_xScaleAuto = xScaleAuto;
            m_traceArray = traceArray;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
        }

        /// <summary>
        /// Same formula as the magnitude error division: (points - 1), divided by points per symbol
        /// when that exceeds 1, then by the division count.
        /// </summary>
        public override void Adjust()
        {
            // Without an instigator the resolver is not propagating a change, so the value stays.
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_xScaleAuto.Value == true)
            {
                int numPoints = m_traceArray[m_traceIndex].Value.Length;
                double scaleMin = 0;
                double scaleMax = numPoints - 1;
                // Integer points per symbol is converted to double by the division, so the result
                // keeps its fraction.
                if (m_dispPointsPerSymbol.Value > 1)
                    scaleMax /= m_dispPointsPerSymbol.Value;
                m_xScaleDiv.Value = (scaleMax - scaleMin) / m_numOfDivs;
            }
        }

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
    }

    /// <summary>
    /// Recomputes the EVM X reference from trace length and reference position.
    /// </summary>
    public class XScaleRefEvmDepInfo : DataObjDepInfo
    {
        public XScaleRefEvmDepInfo(IDoubleParameter xScaleRef, IEnumParameter xScaleRefPos, IBooleanParameter xScaleAuto, IListParameterArray traceArray, IIntParameter dispPointsPerSymbol, int traceIndex) :
            base(xScaleRef, new Type[] { typeof(XScaleAutoEvmDepInfo), typeof(TraceUpdatedDepInfo), typeof(XScaleRefPosEvmDepInfo) })
        {
            m_xScaleRef = xScaleRef;
            m_xScaleRefPos = xScaleRefPos;
            m_xScaleAuto = xScaleAuto;
            m_dispPointsPerSymbol = dispPointsPerSymbol;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
        }

        /// <summary>
        /// Offsets come from Left, Center or Right in points, then are converted to symbols when
        /// more than one point is displayed per symbol.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_xScaleAuto.Value == true)
            {
                int numPoints = m_traceArray[m_traceIndex].Value.Length;
                double refOffsetValue = 0;
                // Each branch casts the stored enum value to XRefPositionIQ before comparing.
                if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Left)
                    refOffsetValue = 0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Center)
                    refOffsetValue = numPoints / 2.0;
                else if ((XRefPositionIQ)m_xScaleRefPos.Value == XRefPositionIQ.Right)
                    refOffsetValue = numPoints - 1;
                if (m_dispPointsPerSymbol.Value > 1)
                    refOffsetValue /= m_dispPointsPerSymbol.Value;
                m_xScaleRef.Value = refOffsetValue;
            }
        }

        private readonly IDoubleParameter m_xScaleRef;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly IIntParameter m_dispPointsPerSymbol;
        private readonly int m_traceIndex;
    }
    /// <summary>
    /// Wraps the EVM X reference position so its changes can re-run the EVM Ref calculation.
    /// </summary>
    public class XScaleRefPosEvmDepInfo : DataObjDepInfo
    {
        public XScaleRefPosEvmDepInfo(IEnumParameter xScaleRefPos) : base(xScaleRefPos)
        {
        }
    }

    #endregion

    /// <summary>
    /// Ties the magnitude error Y auto switch to the Y division and Y reference calculations.
    /// </summary>
    public class YScaleAutoMagErrorDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoMagErrorDepInfo(IBooleanParameter yScaleAuto) : base(yScaleAuto, new Type[]{typeof(YScaleDivMagErrorDepInfo),typeof(YScaleRefMagErrorDepInfo)})
        {
        }
    }

    /// <summary>
    /// Recomputes the magnitude error Y division through YScaleUtil whenever auto is on.
    /// </summary>
    public class YScaleDivMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Unlike the X classes, Y scaling is retriggered by a measurement restart instead of a
        /// trace update.
        /// </summary>
        public YScaleDivMagErrorDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule) :
            base(yScaleDiv, new Type[]{typeof(YScaleAutoMagErrorDepInfo),typeof(MeasRestartedDepInfo)})
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        /// <summary>
        /// The value is whatever YScaleUtil.CalcScaleDivValue returns for the coupling rule, the
        /// selected trace and the division count.
        /// </summary>
        public override void Adjust()
        {
            // No instigator means no change is being resolved, so the division is left alone.
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_yScaleAuto.Value == true)
            {
                // The full trace array entry is passed, so the helper works from the data values
                // and not just the point count.
                m_yScaleDiv.Value = YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value, m_numOfDivs);
            }
        }

        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        /// <summary>
        /// Coupling rule handed to YScaleUtil; it is set once at construction.
        /// </summary>
        private readonly YScalingCouplingRuleType m_couplingRule;
    }

    /// <summary>
    /// Recomputes the magnitude error Y reference from the current Y division, the reference
    /// position and the trace.
    /// </summary>
    public class YScaleRefMagErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists the Y Div class among its triggers because Adjust reads the division value, so a
        /// new division also updates the reference.
        /// </summary>
        public YScaleRefMagErrorDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule) :
            base(yScaleRef, new Type[]{typeof(YScaleAutoMagErrorDepInfo),typeof(MeasRestartedDepInfo),typeof(YScaleRefPosMagErrorDepInfo),typeof(YScaleDivMagErrorDepInfo)})
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        /// <summary>
        /// Leaves the reference unchanged when there is no instigator or auto is off.
        /// </summary>
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_yScaleAuto.Value == true)
            {
                // Reads the division as it stands when this runs; it is not recomputed here.
                double yScaleDiv = m_yScaleDiv.Value;
                // Both the current and the default reference positions are passed, cast to
                // YRefPositionIQ, along with the division, division count and trace data.
                double yScaleRef = YScaleUtil.CalcScaleRefValue(m_couplingRule, (YRefPositionIQ)m_yScaleRefPos.Value, (YRefPositionIQ)m_yScaleRefPos.DefaultValue, yScaleDiv, m_numOfDivs, m_traceArray[m_traceIndex].Value);
                m_yScaleRef.Value = yScaleRef;
            }
        }

        private readonly IDoubleParameter m_yScaleRef;
        /// <summary>
        /// Reference position parameter; both its Value and DefaultValue are read.
        /// </summary>
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;
    }
    /// <summary>
    /// Wraps the magnitude error Y reference position so its changes can trigger the Y Ref
    /// calculation.
    /// </summary>
    public class YScaleRefPosMagErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosMagErrorDepInfo(IEnumParameter yScaleRefPos) : base(yScaleRefPos)
        {
        }
    }
    /// <summary>
    /// Phase error counterpart of the Y auto switch, governing the phase error Y Div and Ref
    /// classes.
    /// </summary>
    public class YScaleAutoPhaseErrorDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoPhaseErrorDepInfo(IBooleanParameter yScaleAuto) : base(yScaleAuto, new Type[] { typeof(YScaleDivPhaseErrorDepInfo), typeof(YScaleRefPhaseErrorDepInfo) })
        {
        }
    }
    /// <summary>
    /// Recomputes the phase error Y division through YScaleUtil when auto is on.
    /// </summary>
    public class YScaleDivPhaseErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Triggers are the phase error Y auto switch and a measurement restart.
        /// </summary>
        public YScaleDivPhaseErrorDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule) :
            base(yScaleDiv, new Type[] { typeof(YScaleAutoPhaseErrorDepInfo), typeof(MeasRestartedDepInfo) })
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_yScaleAuto.Value == true)
            {
                // Only the selected trace entry is passed, with the coupling rule and division
                // count.
                m_yScaleDiv.Value = YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value, m_numOfDivs);
            }
        }

        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;
    }

    /// <summary>
    /// Recomputes the phase error Y reference from the phase error Y division, reference position
    /// and trace.
    /// </summary>
    public class YScaleRefPhaseErrorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The phase error Y Div class is a trigger because its value is read here.
        /// </summary>
        public YScaleRefPhaseErrorDepInfo(IDoubleParameter yScaleRef, IEnumParameter yScaleRefPos, IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule) :
            base(yScaleRef, new Type[] { typeof(YScaleAutoPhaseErrorDepInfo), typeof(MeasRestartedDepInfo), typeof(YScaleRefPosPhaseErrorDepInfo), typeof(YScaleDivPhaseErrorDepInfo) })
        {
            m_yScaleRef = yScaleRef;
            m_yScaleRefPos = yScaleRefPos;
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_yScaleAuto.Value == true)
            {
                // Uses the division already held in the parameter when this runs.
                double yScaleDiv = m_yScaleDiv.Value;
                // Current and default positions are both cast to YRefPositionIQ and passed on with
                // the coupling rule.
                double yScaleRef = YScaleUtil.CalcScaleRefValue(m_couplingRule, (YRefPositionIQ)m_yScaleRefPos.Value, (YRefPositionIQ)m_yScaleRefPos.DefaultValue, yScaleDiv, m_numOfDivs, m_traceArray[m_traceIndex].Value);
                m_yScaleRef.Value = yScaleRef;
            }
        }

        private readonly IDoubleParameter m_yScaleRef;
        private readonly IEnumParameter m_yScaleRefPos;
        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;
    }

    /// <summary>
    /// Wraps the phase error Y reference position so its changes can trigger the phase error Y Ref
    /// calculation.
    /// </summary>
    public class YScaleRefPosPhaseErrorDepInfo : DataObjDepInfo
    {
        public YScaleRefPosPhaseErrorDepInfo(IEnumParameter yScaleRefPos) : base(yScaleRefPos)
        {
        }
    }
    /// <summary>
    /// Ties the EVM Y auto switch to the EVM Y Div and Ref classes it names.
    /// </summary>
    public class YScaleAutoEvmDepInfo : AutoSwitchDepInfo
    {
        public YScaleAutoEvmDepInfo(IBooleanParameter yScaleAuto) : base(yScaleAuto, new Type[]{typeof(YScaleDivEvmDepInfo),typeof(YScaleRefEvmDepInfo)})
        {
        }
    }

    /// <summary>
    /// Recomputes the EVM Y division through YScaleUtil when auto is on.
    /// </summary>
    public class YScaleDivEvmDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Recalculation is triggered by the EVM Y auto switch and by a measurement restart.
        /// </summary>
        public YScaleDivEvmDepInfo(IDoubleParameter yScaleDiv, IBooleanParameter yScaleAuto, IListParameterArray traceArray, int traceIndex, double numOfDivs, YScalingCouplingRuleType couplingRule) :
            base(yScaleDiv, new Type[]{typeof(YScaleAutoEvmDepInfo),typeof(MeasRestartedDepInfo)})
        {
            m_yScaleDiv = yScaleDiv;
            m_yScaleAuto = yScaleAuto;
            m_traceArray = traceArray;
            m_traceIndex = traceIndex;
            m_numOfDivs = numOfDivs;
            m_couplingRule = couplingRule;
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null)
                return;

            if (m_yScaleAuto.Value == true)
            {
                // The division comes from YScaleUtil, using the coupling rule, the selected trace
                // and the division count.
                m_yScaleDiv.Value = YScaleUtil.CalcScaleDivValue(m_couplingRule, m_traceArray[m_traceIndex].Value, m_numOfDivs);
            }
        }

        private readonly IDoubleParameter m_yScaleDiv;
        private readonly IBooleanParameter m_yScaleAuto;
        private readonly IListParameterArray m_traceArray;
        private readonly int m_traceIndex;
        /// <summary>
        /// Number of divisions passed to YScaleUtil; it is fixed when the object is built.
        /// </summary>
        private readonly double m_numOfDivs;
        private readonly YScalingCouplingRuleType m_couplingRule;
    }
}
