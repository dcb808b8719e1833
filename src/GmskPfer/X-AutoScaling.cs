/*
 * Keeps the X axis of two trace displays fitted to the current trace while an auto-scaling flag is
 * set. Each auto-scaling class reads its flag, reference value, division, reference position and
 * one entry of the dictionary's "ResultTraceArray" by name. On FirstChange, or on an Adjust that
 * passes its checks, it calls the matching XAutoScalingUtilities Calculate method. That method
 * works out target values and reports whether any of them differ from the current settings; only
 * then does XScaleChange write them. XScaleDivDepInfo and XScaleRefDepInfo sit on the division and
 * reference parameters and clear the auto-scaling flag in their FirstChange.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// Scales the X axis of the trace at traceIndex so that it starts at the trace delay time and
    /// spreads the trace's duration over ten divisions.
    /// </summary>
    public class XAutoScalingRfEnvelopeDepInfo : DataObjDepInfo
    {
        #region member variable

        // XAutoScaling parameter
        private IBooleanParameter m_isAutoScaling;

        // XStart parameter
        private IDoubleParameter m_refVal;

        // Div parameter
        private IDoubleParameter m_scaleDiv;

        // RefPosition parameter
        private IEnumParameter m_refPos;

        // Trace array
        private SAListParameter<double> m_traceList;

        // auto scale trigger
        private IBooleanParameter m_restartAutoScale;

        /// <summary>
        /// Read from "TraceDelayTime"; its value becomes the X reference value whenever scaling is
        /// applied.
        /// </summary>
        private IDoubleParameter m_traceDelayTime;

        /// <summary>
        /// When false, Adjust returns at once, so no rescaling happens while the display is off.
        /// </summary>
        private IBooleanParameter m_displayEnable;

        #endregion
        /// <summary>
        /// The auto-scaling flag anchors the base object and is also kept as m_isAutoScaling. The
        /// base receives the RestartAutoScaleDepInfo type name and this class's own type name.
        /// </summary>
        public XAutoScalingRfEnvelopeDepInfo(IDataDictionary dictionary, 
            string xAutoScalingParamName, 
            string xRefValueParamName, 
            string xScaleDivParamName, 
            string xRefPositionParamName, 
            int traceIndex)
            : base(dictionary[xAutoScalingParamName] as IBooleanParameter, 
            new string[] { typeof(RestartAutoScaleDepInfo).Name }, 
            typeof(XAutoScalingRfEnvelopeDepInfo).Name) 
        {
            m_isAutoScaling = dictionary.SafeGet(xAutoScalingParamName) as Keysight.SA.Data.IBooleanParameter;
            m_refVal = dictionary.SafeGet(xRefValueParamName) as Keysight.SA.Data.IDoubleParameter;
            m_scaleDiv = dictionary.SafeGet(xScaleDivParamName) as Keysight.SA.Data.IDoubleParameter;
            m_refPos = dictionary.SafeGet(xRefPositionParamName) as Keysight.SA.Data.IEnumParameter;
            m_traceList = dictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray")[traceIndex] as SAListParameter<double>;
            m_restartAutoScale = dictionary.SafeGet("RestartAutoScale") as IBooleanParameter;
            m_traceDelayTime = dictionary.SafeGet("TraceDelayTime") as IDoubleParameter;
            m_displayEnable = dictionary.SafeGet("DisplayEnable") as IBooleanParameter;
        }

        /// <summary>
        /// Rescales as soon as auto scaling is on and a trace exists; unlike Adjust, it ignores the
        /// restart flag, the display switch and the instigator.
        /// </summary>
        public override void FirstChange()
        {
            if(m_isAutoScaling.Value && m_traceList.Value != null)
            {
                doAutoScaling();
            }
        }

        public override void Adjust()
        {
            // Adjust acts only when the resolver reports an instigator and the display is enabled;
            // it then also needs the restart flag, the auto-scaling flag and a non-null trace.
            if (_dependencyResolver.Instigator == null || !m_displayEnable.Value)
            {
                return;
            }

            if (m_restartAutoScale.Value && m_isAutoScaling.Value && m_traceList.Value != null)
            {
                doAutoScaling();
            }

        }

        private void doAutoScaling()
        {
            double scaleDivValue;
            bool newValueCalculated;

            // The trace delay parameter fills the slot for the wanted reference value, so a change
            // in delay alone is enough to report new values.
            newValueCalculated = XAutoScalingUtilities.CalculateRefValAndScaleDivForRfEnvelope(m_traceList.Value, m_refVal, m_scaleDiv, (XRefPositionIQ)m_refPos.Value, m_traceDelayTime, out scaleDivValue);
            if (newValueCalculated)
            {
                // Only the division comes from the calculation; the reference value written is the
                // delay time itself.
                XAutoScalingUtilities.XScaleChange(m_refVal, m_scaleDiv, m_refPos, m_traceDelayTime.Value, scaleDivValue);
            }
        }


    }

    /// <summary>
    /// Phase-error counterpart. The reference value is fixed at 0.5 and the division comes from the
    /// trace length. The object name is supplied by the caller.
    /// </summary>
    public class XAutoScalingPhaseErrorDepInfo : DataObjDepInfo
    {
        #region member variable

        // XAutoScaling parameter
        private IBooleanParameter m_isAutoScaling;

        // XStart parameter
        private IDoubleParameter m_refVal;

        // Div parameter
        private IDoubleParameter m_scaleDiv;

        // RefPosition parameter
        private IEnumParameter m_refPos;

        // Trace array
        private SAListParameter<double> m_traceList;

        // auto scale trigger
        private IBooleanParameter m_restartAutoScale;

        private IBooleanParameter m_displayEnable;

        #endregion
        public XAutoScalingPhaseErrorDepInfo(IDataDictionary dictionary,
            string xAutoScalingParamName,
            string xRefValueParamName,
            string xScaleDivParamName,
            string xRefPositionParamName,
            int traceIndex,
            string DepInfoName)
            : base(dictionary[xAutoScalingParamName] as IBooleanParameter,
            new string[] { typeof(RestartAutoScaleDepInfo).Name },
            DepInfoName)
        {
            m_isAutoScaling = dictionary.SafeGet(xAutoScalingParamName) as IBooleanParameter;
            m_refVal = dictionary.SafeGet(xRefValueParamName) as IDoubleParameter;
            m_scaleDiv = dictionary.SafeGet(xScaleDivParamName) as IDoubleParameter;
            m_refPos = dictionary.SafeGet(xRefPositionParamName) as IEnumParameter;
            m_traceList = dictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray")[traceIndex] as SAListParameter<double>;
            m_restartAutoScale = dictionary.SafeGet("RestartAutoScale") as IBooleanParameter;
            m_displayEnable = dictionary.SafeGet("DisplayEnable") as IBooleanParameter;
        }
        
        public override void FirstChange()
        {
            if (m_isAutoScaling.Value && m_traceList.Value != null)
            {
                doAutoScaling();
            }
        }

        public override void Adjust()
        {
            if (_dependencyResolver.Instigator == null || !m_displayEnable.Value)
            {
                return;
            }

            if (m_restartAutoScale.Value && m_isAutoScaling.Value && m_traceList.Value != null)
            {
                doAutoScaling();
            }

        }

        private void doAutoScaling()
        {
            double newRefVal, newScaleDivValue;
            bool newValueCalculated;
            SAListValue<double> traceArray = m_traceList.Value;

            // Both outputs start as the current settings, so when nothing differs XScaleChange is
            // skipped and the parameters stay untouched.
            newValueCalculated = XAutoScalingUtilities.CalculateRefValAndScaleDivForPhaseError(traceArray, m_refVal, m_scaleDiv, (XRefPositionIQ)m_refPos.Value, out newRefVal, out newScaleDivValue);
            if (newValueCalculated)
            {
                XAutoScalingUtilities.XScaleChange(m_refVal, m_scaleDiv, m_refPos, newRefVal, newScaleDivValue);
            }
        }
    }

    /// <summary>
    /// Attached to the X division parameter. Its FirstChange clears the auto-scaling flag, after
    /// which the auto-scaling objects no longer rescale.
    /// </summary>
    public class XScaleDivDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_isAutoScaling;

        public XScaleDivDepInfo(IDataDictionary dictionary, string xScaleDivParamName, string xAutoScalingParamName, string DepInfoName)
            : base((IParameter)(dictionary[xScaleDivParamName] as IDoubleParameter), null, DepInfoName)
        {
            m_isAutoScaling = dictionary[xAutoScalingParamName] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }
    /// <summary>
    /// Same behaviour, attached to the X reference value parameter.
    /// </summary>
    public class XScaleRefDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_isAutoScaling;

        public XScaleRefDepInfo(IDataDictionary dictionary, string xRefValueParamName, string xAutoScalingParamName, string DepInfoName)
            : base((IParameter)(dictionary[xRefValueParamName] as IDoubleParameter), null, DepInfoName)
        {
            m_isAutoScaling = dictionary[xAutoScalingParamName] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }

    /// <summary>
    /// Stateless helpers. The Calculate methods only read parameters and report whether a change is
    /// needed; XScaleChange does the writing.
    /// </summary>
    public class XAutoScalingUtilities
    {
        public static bool CalculateRefValAndScaleDivForRfEnvelope(
            SAListValue<double> traceArray,
            Keysight.SA.Data.IDoubleParameter currentRefVal,
            Keysight.SA.Data.IDoubleParameter currentScaleDiv,
            XRefPositionIQ currentRefPos,
            Keysight.SA.Data.IDoubleParameter newRefValue,
            out double newScaleDivValue
        )
        {
            bool newValueCalculated = false;
            newScaleDivValue = currentScaleDiv.Value;

            if (traceArray == null)
            {
                //invalid arguments
                return false;
            }

            // A position other than Left counts as a pending change even when the numbers match,
            // because XScaleChange always writes Left.
            if (currentRefPos != XRefPositionIQ.Left)
            {
                newValueCalculated = true;
            }

            if (newRefValue.Value != currentRefVal.Value)
            {
                newValueCalculated = true;
            }

            int traceArrayLastIdx = traceArray.Length - 1;

            // N points span N-1 sample periods, so the last index divided by the sampling rate
            // gives the trace duration in seconds, which ten divisions then share.
            double rfEnvTimeDurationInSec = (double)traceArrayLastIdx / BriroDor.MAC.Pfer.DEFAULT_SAMPLING_RATE;
            double tempScaleDiv = rfEnvTimeDurationInSec / 10;

            // The comparison is exact, so any floating-point difference is treated as a new
            // division and written.
            if (tempScaleDiv != newScaleDivValue)
            {
                newScaleDivValue = tempScaleDiv;
                newValueCalculated = true;
            }

            return newValueCalculated;
        }

        public static bool CalculateRefValAndScaleDivForPhaseError(
            SAListValue<double> traceArray,
                Keysight.SA.Data.IDoubleParameter currentRefVal,
                Keysight.SA.Data.IDoubleParameter currentScaleDiv,
                XRefPositionIQ currentRefPos,
                out double newRefValue,
                out double newScaleDivValue)
        {
            bool newValueCalculated = false;
            newRefValue = currentRefVal.Value;
            newScaleDivValue = currentScaleDiv.Value;

            if (traceArray == null)
            {
                return newValueCalculated;
            }

            if (currentRefPos != XRefPositionIQ.Left)
            {
                newValueCalculated = true;
            }

            // The phase-error X reference is always 0.5, whatever the trace holds.
            if (newRefValue != 0.5)
            {
                newRefValue = 0.5;
                newValueCalculated = true;
            }

            int traceArrayLastIdx = traceArray.Length - 1;
            // The last index is divided by 10.0 and then by 10. For 1001 points that is 1000 /
            // 10.0 / 10 = 10 per division; the 10.0 keeps the arithmetic in floating point.
            double tempScaleDiv = traceArrayLastIdx / 10.0 / 10;

            if (tempScaleDiv != newScaleDivValue)
            {
                newScaleDivValue = tempScaleDiv;
                newValueCalculated = true;
            }

            return newValueCalculated;
        }

        //change x-scale
        public static void XScaleChange(Keysight.SA.Data.IDoubleParameter refVal, Keysight.SA.Data.IDoubleParameter scaleDiv, Keysight.SA.Data.IEnumParameter refPos, double newRefValue, double newScaleDivValue)
        {
            // Always writes Left, the same position both Calculate methods compare against.
            refPos.Value = XRefPositionIQ.Left;
            refVal.Value = newRefValue;
            scaleDiv.Value = newScaleDivValue;
        }
    }
}
