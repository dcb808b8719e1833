/*
 * Keeps the Y axis of two trace displays fitted to the trace contents while an auto-scaling flag
 * is set. The RF-envelope path fixes the division at 10, puts the reference at the bottom and sets
 * the reference level from the trace peak. The phase-error path centres the axis on 0 and sizes
 * the division from the largest magnitude in the trace. Each DepInfo class asks
 * YAutoScalingUtilities whether its targets differ from the current settings, and only then calls
 * the matching YScaleChange method. YScaleDivDepInfo and YScaleRefDepInfo clear the flag from the
 * scale parameters, and RestartAutoScaleDepInfo wraps the restart flag named by the auto-scaling
 * constructors.
 */
using System;
using System.Diagnostics;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Physics;
using Agilent.SAPhysics;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// Rescales on FirstChange when auto scaling is on and a trace exists. On Adjust it needs, in
    /// addition, an instigator, an enabled display and the restart flag.
    /// </summary>
    public class YAutoScalingRfEnvelopeDepInfo : DataObjDepInfo
    {
        #region member variable

        // YAutoScaling parameter
        private IBooleanParameter m_isAutoScaling;

        // YStart parameter
        private IDoubleParameter m_refVal;

        // RefPosition parameter
        private IEnumParameter m_refPos;

        // Div parameter
        private IDoubleParameter m_scaleDiv;

        // Trace array
        private SAListParameter<double> m_traceList;

        // auto scale trigger
        private IBooleanParameter m_restartAutoScale;

        /// <summary>
        /// Read from "DisplayEnable"; when it is false, Adjust returns before any scaling.
        /// </summary>
        private IBooleanParameter m_displayEnable;

        #endregion

        /// <summary>
        /// The base is anchored to the auto-scaling flag and receives the RestartAutoScaleDepInfo
        /// type name; the trace is entry traceIndex of "ResultTraceArray".
        /// </summary>
        public YAutoScalingRfEnvelopeDepInfo(IDataDictionary dictionary,
            string yAutoScalingParamName,
            string yRefValueParamName,
            string yScaleDivParamName,
            string yRefPositionParamName,
            int traceIndex)
            : base(dictionary[yAutoScalingParamName] as IBooleanParameter,
            new string[] { typeof(RestartAutoScaleDepInfo).Name },
            typeof(YAutoScalingRfEnvelopeDepInfo).Name)
        {
            m_isAutoScaling = dictionary.SafeGet(yAutoScalingParamName) as IBooleanParameter;
            m_refVal = dictionary.SafeGet(yRefValueParamName) as IDoubleParameter;
            m_scaleDiv = dictionary.SafeGet(yScaleDivParamName) as IDoubleParameter;
            m_refPos = dictionary.SafeGet(yRefPositionParamName) as IEnumParameter;
            m_traceList = dictionary.SafeGet<SAListParameterArray<double>>("ResultTraceArray")[traceIndex] as SAListParameter<double>;
            m_restartAutoScale = dictionary.SafeGet("RestartAutoScale") as IBooleanParameter;
            m_displayEnable = dictionary.SafeGet("DisplayEnable") as IBooleanParameter;
        }
        public override void FirstChange()
        {
            if(m_isAutoScaling.Value && m_traceList.Value != null)
            {
                doAutoScaling();
            }
        }

        public override void Adjust()
        {
            if(_dependencyResolver.Instigator == null || !m_displayEnable.Value)
            {
                return;
            }

            if(m_restartAutoScale.Value && m_isAutoScaling.Value && m_traceList.Value != null) 
            {
                doAutoScaling();
            }
        }

        private void doAutoScaling()
        {
            double newScaleDivValue;
            SAListValue<double> traceArray = m_traceList.Value;
            bool newValueCalculated;

            // The out value filled here is the reference level derived from the trace peak.
            // YScaleChangeForRfEnvelope writes it to m_refVal and fixes the division at 10.
            newValueCalculated = YAutoScalingUtilities.CalculateRefValAndScaleDivForRfEnvelope(traceArray, m_refVal, m_scaleDiv, (YRefPosition)m_refPos.Value, out newScaleDivValue);
            if(newValueCalculated)
            {
                YAutoScalingUtilities.YScaleChangeForRfEnvelope(m_refVal, m_scaleDiv, m_refPos, newScaleDivValue);
            }
        }
    }

    /// <summary>
    /// Phase-error counterpart. The axis is centred on 0 and only the division comes from the
    /// trace; the object name is supplied by the caller.
    /// </summary>
    public class YAutoScalingPhaseErrorDepInfo : DataObjDepInfo
    {
        #region member variable

        // YAutoScaling parameter
        private IBooleanParameter m_isAutoScaling;

        // YStart parameter
        private IDoubleParameter m_refVal;

        // RefPosition parameter
        private IEnumParameter m_refPos;

        // Div parameter
        private IDoubleParameter m_scaleDiv;

        // Trace array
        private SAListParameter<double> m_traceList;

        // auto scale trigger
        private IBooleanParameter m_restartAutoScale;

        private IBooleanParameter m_displayEnable;

        #endregion

        public YAutoScalingPhaseErrorDepInfo(IDataDictionary dictionary,
            string yAutoScalingParamName,
            string yRefValueParamName,
            string yScaleDivParamName,
            string yRefPositionParamName,
            int traceIndex,
            string DepInfoName)
            : base(dictionary[yAutoScalingParamName] as IBooleanParameter,
            new string[] { typeof(RestartAutoScaleDepInfo).Name },
            DepInfoName)
        {
            m_isAutoScaling = dictionary.SafeGet(yAutoScalingParamName) as IBooleanParameter;
            m_refVal = dictionary.SafeGet(yRefValueParamName) as IDoubleParameter;
            m_scaleDiv = dictionary.SafeGet(yScaleDivParamName) as IDoubleParameter;
            m_refPos = dictionary.SafeGet(yRefPositionParamName) as IEnumParameter;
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
            double newScaleDivValue;
            SAListValue<double> traceArray = m_traceList.Value;
            bool newValueCalculated;
            
            // The out value is the division derived from the largest absolute trace value;
            // YScaleChangeForPhaseError supplies position Center and reference 0.
            newValueCalculated = YAutoScalingUtilities.CalculateRefValAndScaleDivForPhaseError(traceArray, m_refVal, m_scaleDiv, (YRefPosition)m_refPos.Value, out newScaleDivValue);
            if(newValueCalculated)
            {
                YAutoScalingUtilities.YScaleChangeForPhaseError(m_refVal, m_scaleDiv, m_refPos, newScaleDivValue);
            }
        }
    }

    /// <summary>
    /// Attached to the Y division parameter. Its FirstChange clears the auto-scaling flag, after
    /// which the auto-scaling objects skip rescaling.
    /// </summary>
    public class YScaleDivDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_isAutoScaling;

        public YScaleDivDepInfo(IDataDictionary dictionary, string yScaleDivParamName, string yAutoScalingParamName, string DepInfoName)
            : base((IParameter)(dictionary[yScaleDivParamName] as IDoubleParameter), null, DepInfoName)
        {
            m_isAutoScaling = dictionary[yAutoScalingParamName] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }
    /// <summary>
    /// Same behaviour, attached to the Y reference value parameter.
    /// </summary>
    public class YScaleRefDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_isAutoScaling;

        public YScaleRefDepInfo(IDataDictionary dictionary, string yRefValueParamName, string yAutoScalingParamName, string DepInfoName)
            : base((IParameter)(dictionary[yRefValueParamName] as IDoubleParameter), null, DepInfoName)
        {
            m_isAutoScaling = dictionary[yAutoScalingParamName] as IBooleanParameter;
        }

        public override void FirstChange()
        {
            m_isAutoScaling.Value = false;
        }
    }
    /// <summary>
    /// Wraps the restart flag; the auto-scaling classes pass this type's name to their base
    /// constructors.
    /// </summary>
    public class RestartAutoScaleDepInfo : global::Common.DR.DataObjDepInfo
    {
        //Depinfo for restart auto scale
        public RestartAutoScaleDepInfo(IBooleanParameter needRestartAutoScaling) :
            base((IParameter)needRestartAutoScaling) { }
    }

    /// <summary>
    /// Stateless helpers. The Calculate methods compare targets with the current settings and write
    /// nothing; the YScaleChange methods write position, reference and division.
    /// </summary>
    public class YAutoScalingUtilities
    {
        public static bool CalculateRefValAndScaleDivForRfEnvelope(
            ListValue traceArray,
            Keysight.SA.Data.IDoubleParameter currentRefVal,
            Keysight.SA.Data.IDoubleParameter currentScaleDiv,
            YRefPosition currentRefPos,
            out double newRefValue)
        {
            bool newValueCalculated = false;
            // Defaults to the current reference, so an early return hands back the value the
            // caller already has.
            newRefValue = currentRefVal.Value;

            if (traceArray == null)
            {
                //invalid arguments
                return newValueCalculated;
            }

            double maxVal, minVal;
            //find peak power of trace;
            FindMinMaxValue(traceArray, out maxVal, out minVal);
          
            //check if y-scaling already "newly" with auto scale
            if (currentScaleDiv.Value != 10)
            {
                newValueCalculated = true;
            }

            //check if y-scaling already "newly" with auto scale
            if (currentRefPos != YRefPosition.Bottom)
            {
                newValueCalculated = true;
            }

            // Worked examples: a peak of 7.4 becomes 17.4 and rounds up to 20. A peak of -12.3
            // becomes -2.3 and rounds up to 0. A peak of -55 becomes -45, rounds up to -40 and is
            // then raised to -30 below.
            newRefValue = maxVal + 10; //adding 10 db headroom to the peak measurement for display
            newRefValue = Math.Ceiling(newRefValue / 10) * 10; //round to the next 10th

            // An empty trace leaves the peak at double.MinValue, which this floor turns into -30.
            if (newRefValue < -30) // limit at least to -30 dBm
            {
                newRefValue = -30;
            }

            //check to see if reference level is different
            if (newRefValue != currentRefVal.Value)
            {
                newRefValue = newRefValue;
                newValueCalculated = true;
            }

            return newValueCalculated; //autoscaling recalculated, tells upper DepInfo that new value has been calculated.
        }

        public static bool CalculateRefValAndScaleDivForPhaseError(
            ListValue traceArray,
                Keysight.SA.Data.IDoubleParameter currentRefVal,
                Keysight.SA.Data.IDoubleParameter currentScaleDiv,
                YRefPosition currentRefPos,
                out double newScaleDivValue)
        {
            bool newValueCalculated = false;
            newScaleDivValue = currentScaleDiv.Value;

            if (traceArray == null)
            {
                //invalid arguments
                return false;
            }

            // The two outputs land in swapped variables. This does not change the result, because
            // both are made absolute and only the larger is used.
            double maxVal, minVal;
            //find min and max of trace;
            FindMinMaxValue(traceArray, out minVal, out maxVal);

            // Any position other than Center, or any reference other than 0, counts as pending,
            // because YScaleChangeForPhaseError always writes those two values.
            if (currentRefPos != YRefPosition.Center)
            {
                newValueCalculated = true;
            }

            if (currentRefVal.Value != 0)
            {
                newValueCalculated = true;
            }

            maxVal = Math.Abs(maxVal);
            minVal = Math.Abs(minVal);

            // Example: a trace from -7 to 4.2 gives 7 / 3 = 2.33, rounded up to 3 per division. A
            // trace within ±1.2 gives 0.4, which is raised to 0.5.
            double tempScaleDiv = Math.Max(maxVal, minVal)/3;

            // At or below 0.5 the division is pinned to 0.5; above it, the division is rounded up
            // to a whole number, so 0.5 is the only fractional result.
            if(tempScaleDiv <= 0.5)
            {
                tempScaleDiv = 0.5;
            }
            else
            {
                tempScaleDiv = Math.Ceiling(tempScaleDiv);
            }

            //check to see if scale div is different
            if (tempScaleDiv != newScaleDivValue)
            {
                newScaleDivValue = tempScaleDiv;
                newValueCalculated = true;
            }

            return newValueCalculated; //autoscaling recalculated, tells upper DepInfo that new value has been calculated.
        }

        public static void FindMinMaxValue(ListValue refArray, out double maxVal, out double minVal)
        {
            maxVal = double.MinValue;
            minVal = double.MaxValue;
            double tempVal;

            for (int i = 0; i < refArray.Length; i++)
            {
                tempVal = Convert.ToDouble(refArray[i]);
                if (tempVal > maxVal)
                {
                    maxVal = tempVal;
                }
                if (tempVal < minVal)
                {
                    minVal = tempVal;
                }
            }
        }

        //change y-scale for rf envelope
        public static void YScaleChangeForRfEnvelope(Keysight.SA.Data.IDoubleParameter refVal, Keysight.SA.Data.IDoubleParameter scaleDiv,Keysight.SA.Data.IEnumParameter refPos, double newRefValue)
        {
            // The fixed 10 matches the division that CalculateRefValAndScaleDivForRfEnvelope
            // checks against.
            scaleDiv.Value = 10;
            refPos.Value = YRefPosition.Bottom;
            refVal.Value = newRefValue; //write the value that we calculated
        }

        //change y-scale for phase error
        public static void YScaleChangeForPhaseError(Keysight.SA.Data.IDoubleParameter refVal, Keysight.SA.Data.IDoubleParameter scaleDiv, Keysight.SA.Data.IEnumParameter refPos, double newScaleDivValue)
        {
            // Center and 0 are the same constants the phase-error calculation compares with, so a
            // second run finds nothing to change unless the trace calls for a different division.
            refPos.Value = YRefPosition.Center;
            refVal.Value = 0;
            scaleDiv.Value = newScaleDivValue; //write the value that we calculated
        }
    }
}
