/*
 * Connects SCPI list nodes to the spurious emission measurement's per-range sweep-time,
 * start-limit and stop-limit parameters, and manages the measurement's trace buffers over its run
 * lifecycle. Each Create method pairs a command delegate, which writes incoming values into the
 * leading ranges, with a query delegate, which returns one value per range and can swap in min or
 * max. Sweep times are read from the data dictionary on each call, while the limits go through the
 * member arrays. Segment allocation reserves capacity once, PrepareResources resets lengths before
 * a run, and ReleaseResources shrinks the result lists and disables the engine.
 */
using System;
using System.Windows.Forms;
using Common;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SAPhysics;

using BriroDor.Measurements;
using BriroDor.Application;
using Common.DR;
using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using BriroDor.GpsaTypes;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords
    {
        
        /// <summary>
        /// Builds a flexible-length list node of time values bounded by the factory's default,
        /// minimum and maximum, routing writes to RangeSweepTimeListCommand and reads to
        /// RangeSweepTimeListQuery.
        /// </summary>
        public ScpiNode CreateRangeSweepTimeScpiNode(string nodeName)
        {
            ScpiNodeUtility.ListCommandDelegate listCommand = this.RangeSweepTimeListCommand;
            ScpiNodeUtility.ListQueryDelegate listQuery = this.RangeSweepTimeListQuery;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter,
                SpuriousEmissionRangeParamStateFactory.c_RangeSweepTimeDef, SpuriousEmissionRangeParamStateFactory.c_RangeSweepTimeMin, SpuriousEmissionRangeParamStateFactory.c_RangeSweepTimeMax, null /*This is a list....So NumSteps concept is meaningless - null is acceptable*/,
                listCommand, listQuery, null);
        }
        
        private void RangeSweepTimeListCommand(ListValue values)
        {
            // The length check runs before any write, so an oversized list changes no range at
            // all; when no message service exists the error is silently dropped.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                return;
            }

            // Fetched from the data dictionary on every call instead of from a field, unlike the
            // start and stop limit arrays.
            ITimeParameterArray rangeSweepTimeArray = DataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
            // A shorter list only updates the leading ranges: two values set ranges 0 and 1 and
            // leave every later range at its current value.
            for (int i = 0; i < values.Length; i++)
                rangeSweepTimeArray[i].Value = (double)values[i];
        }

        
        /// <summary>
        /// Always returns one value per range, however many selectors arrive; selector i picks min,
        /// max or current for range i, and ranges past the selector list report their current
        /// value. With the single selector Min, the result is range 0's minimum followed by the
        /// current values of the other ranges.
        /// </summary>
        private ListValue RangeSweepTimeListQuery(ListValue minMaxDefaults)
        {
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                // Null is returned after posting the error, so the caller gets no partial list.
                return null;
            }

            double[] values = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            ITimeParameterArray rangeSweepTimeArray = DataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
            for (int i = 0; i < values.Length; i++)
            {
                double value;
                if (i < minMaxDefaults.Length)
                {
                    switch (minMaxDefaults[i])
                    {
                        // Min and max come from the parameter's numeric interface, so each array
                        // element must also implement INumericParameter<double> or the cast
                        // throws.
                        case QueryParameterValue.Min: value = ((INumericParameter<double>)rangeSweepTimeArray[i]).MinValue; break;
                        case QueryParameterValue.Max: value = ((INumericParameter<double>)rangeSweepTimeArray[i]).MaxValue; break;
                        // Any selector other than Min or Max falls back to the parameter's current
                        // value.
                        default: value = rangeSweepTimeArray[i].Value; break;
                    }
                }
                else
                    value = rangeSweepTimeArray[i].Value;

                values[i] = value;
            }

            return new ListValue(values);
        }

        /// <summary>
        /// Same pattern as the sweep-time node, but with amplitude values and the start-limit
        /// bounds; both delegates use m_rangeStartLimitArray directly.
        /// </summary>
        public ScpiNode CreateRangeStartLimitScpiNode(string nodeName)
        {
            ScpiNodeUtility.ListCommandDelegate listCommand = this.RangeStartLimitListCommand;
            ScpiNodeUtility.ListQueryDelegate listQuery = this.RangeStartLimitListQuery;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.AmplitudeParameter,
                SpuriousEmissionRangeParamStateFactory.c_RangeStartLimitDef, SpuriousEmissionRangeParamStateFactory.c_RangeStartLimitMin, SpuriousEmissionRangeParamStateFactory.c_RangeStartLimitMax, null /*This is a list....So NumSteps concept is meaningless - null is acceptable*/,
                listCommand, listQuery, null);
        }

        
        private void RangeStartLimitListCommand(ListValue values)
        {
            // The length should NOT be greater than c_NumberOfRanges.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                return;
            }

            // Each value is converted to double and assigned to its own range parameter in order.
            for (int i = 0; i < values.Length; i++)
                m_rangeStartLimitArray[i].Value = (double)values[i];
        }

        
        /// <summary>
        /// Same min, max or current selection as the sweep-time query, applied to the start-limit
        /// parameters.
        /// </summary>
        private ListValue RangeStartLimitListQuery(ListValue minMaxDefaults)
        {
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                return null;
            }

            double[] values = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < values.Length; i++)
            {
                double value;
                if (i < minMaxDefaults.Length)
                {
                    switch (minMaxDefaults[i])
                    {
                        case QueryParameterValue.Min: value = ((INumericParameter<double>)m_rangeStartLimitArray[i]).MinValue; break;
                        case QueryParameterValue.Max: value = ((INumericParameter<double>)m_rangeStartLimitArray[i]).MaxValue; break;
                        default: value = m_rangeStartLimitArray[i].Value; break;
                    }
                }
                else
                    value = m_rangeStartLimitArray[i].Value;

                values[i] = value;
            }

            return new ListValue(values);
        }

        
        /// <summary>
        /// Amplitude list node for the stop limits, built like the start-limit node but with its
        /// own default and bounds.
        /// </summary>
        public ScpiNode CreateRangeStopLimitScpiNode(string nodeName)
        {
            ScpiNodeUtility.ListCommandDelegate listCommand = this.RangeStopLimitListCommand;
            ScpiNodeUtility.ListQueryDelegate listQuery = this.RangeStopLimitListQuery;

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.AmplitudeParameter,
                SpuriousEmissionRangeParamStateFactory.c_RangeStopLimitDef, SpuriousEmissionRangeParamStateFactory.c_RangeStopLimitMin, SpuriousEmissionRangeParamStateFactory.c_RangeStopLimitMax, null /*This is a list....So NumSteps concept is meaningless - null is acceptable*/,
                listCommand, listQuery, null);
        }

        
        private void RangeStopLimitListCommand(ListValue values)
        {
            // The length should NOT be greater than c_NumberOfRanges.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                return;
            }

            // As with the start limits, only the first values.Length ranges change.
            for (int i = 0; i < values.Length; i++)
                m_rangeStopLimitArray[i].Value = (double)values[i];
        }

        
        /// <summary>
        /// Builds the full per-range stop-limit list, honouring min or max selectors where they are
        /// supplied.
        /// </summary>
        private ListValue RangeStopLimitListQuery(ListValue minMaxDefaults)
        {
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if (m_messageService != null)
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");

                return null;
            }

            double[] values = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
            for (int i = 0; i < values.Length; i++)
            {
                double value;
                if (i < minMaxDefaults.Length)
                {
                    switch (minMaxDefaults[i])
                    {
                        case QueryParameterValue.Min: value = ((INumericParameter<double>)m_rangeStopLimitArray[i]).MinValue; break;
                        case QueryParameterValue.Max: value = ((INumericParameter<double>)m_rangeStopLimitArray[i]).MaxValue; break;
                        default: value = m_rangeStopLimitArray[i].Value; break;
                    }
                }
                else
                    value = m_rangeStopLimitArray[i].Value;

                values[i] = value;
            }

            return new ListValue(values);
        }

        /// <summary>
        /// Creates any missing per-range holder once and keeps existing ones, so repeated
        /// allocation events reuse the same objects; each holder is then given capacity for
        /// c_RangePointsMax points and resized to zero so it holds no data yet.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                if (null == m_trace1HolderArray[i])
                {
                    m_trace1HolderArray[i] = new ArraySegmentEx<float>();
                }

                if (null == m_trace2HolderArray[i])
                {
                    m_trace2HolderArray[i] = new ArraySegmentEx<float>();
                }
                
                if (null == m_limitLine[i])
                {
                    m_limitLine[i] = new ArraySegmentEx<float>();
                }

                // AllocSegment returns the segment, which allows the chained Resize(0) to leave
                // capacity reserved but the length empty.
                this.AllocSegment(m_trace1HolderArray[i], SpuriousEmissionRangeParamStateFactory.c_RangePointsMax).Resize(0);
                this.AllocSegment(m_trace2HolderArray[i], SpuriousEmissionRangeParamStateFactory.c_RangePointsMax).Resize(0);
                this.AllocSegment(m_limitLine[i], SpuriousEmissionRangeParamStateFactory.c_RangePointsMax).Resize(0);
            }

            // These four shared segments are not null-checked here, so they must exist before this
            // handler runs; each gets the fixed zero-span and merged length.
            AllocSegment(m_zeroSpanTraceSegment, ZERO_SPAN_AND_MERGED_TRACE_LENGTH).Resize(0);
            AllocSegment(m_zeroSpanSyncTraceSegment, ZERO_SPAN_AND_MERGED_TRACE_LENGTH).Resize(0);
            AllocSegment(m_mergedTraceSegment, ZERO_SPAN_AND_MERGED_TRACE_LENGTH).Resize(0);
            AllocSegment(m_mergedLimitTraceSegment, ZERO_SPAN_AND_MERGED_TRACE_LENGTH).Resize(0);
        }

        public override void PrepareResources()
        {
            // Results are marked not ready before buffers are reset, and the engine is enabled
            // only after base preparation finishes.
            m_isResultsReady = false;
            base.PrepareResources();
            m_spuriousEmissionEngine.Enabled = true;

            for (int i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; ++i)
            {
                // Emptying every range holder makes each run start from zero points without
                // reallocating memory.
                m_trace1HolderArray[i].Resize(0);
                m_trace2HolderArray[i].Resize(0);
                m_limitLine[i].Resize(0);
            }

            m_zeroSpanTraceSegment.Resize(0);
            m_zeroSpanSyncTraceSegment.Resize(0);
            m_mergedTraceSegment.Resize(0);
            // Unlike the other segments, the merged limit trace is set to its full fixed length
            // rather than emptied.
            m_mergedLimitTraceSegment.Resize(ZERO_SPAN_AND_MERGED_TRACE_LENGTH);

            // The format string is only rebuilt when the dictionary holds this entry.
            if (this.DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                var unitConversionForYAxisUnit = this.DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                // Appends the current amplitude unit's name to the "{0:A4}" format, so the
                // displayed unit follows the present y-axis unit.
                unitConversionForYAxisUnit.FormatString = "{0:A4}" + unitConversionForYAxisUnit.AmplitudeUnit.ToString();
            }

            _triggerParamEvents.PrepareResources();
        }

        public override void Start()
        {
            // The compensated gate length is recalculated right before base.Start, so the run uses
            // a value based on current settings.
            var cgld = DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo"); 
                (cgld as SpurCompensatedGateLengthDepInfo).CalculateCompensatedGateLength();
            base.Start();
        }

        /// <summary>
        /// Undoes PrepareResources: clears the ready flag, disables the engine, shrinks the result
        /// trace and limit line lists, then clears the compensated gate length setting alert.
        /// </summary>
        public override void ReleaseResources()
        {
            m_isResultsReady = false;
            base.ReleaseResources();
            m_spuriousEmissionEngine.Enabled = false;

            this.ReleaseListParamArrayByKey(SpuriousEmissionNameStrings.ResultTrace1Array);
            this.ReleaseListParamArrayByKey(SpuriousEmissionNameStrings.LimitLineArray);

            
            // only CompensatedGateLengthDepInfo for now
            var cgld = DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo)); 
            (cgld as SpurCompensatedGateLengthDepInfo).ClearSettingAlert(); 
        }

        /// <summary>
        /// Looks up a float list parameter array by dictionary key and shrinks every list in it.
        /// </summary>
        private void ReleaseListParamArrayByKey(string key)
        {
            var arr = DataDictionary.SafeGet<SAListParameterArray<float>>(key);
            ReleaseListParamArray(arr);
        }
        
        // release the underlying memory used by the ListParameterArray to save memory
        private static void ReleaseListParamArray<T>(SAListParameterArray<T> listParameterArray) where T : new()
        {
            // One single-element array is handed to every item in place of its larger list,
            // leaving each list holding one default-valued element.
            T[] buffer = new T[1];
            // for loop uses parameter enumerator
            foreach (SAListParameter<T> item in listParameterArray)
                item.Value = new SAListValue<T>(buffer);
        }

        #region Local helpers

        /// <summary>
        /// Aborting only tells the engine to stop; base.OnAbort is not called here.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_spuriousEmissionEngine.Abort();
        }
        #endregion
    }
}
