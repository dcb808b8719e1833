/*
 * Connects the spurious emission measurement's per-range settings to SCPI list commands and
 * queries. Each node builder binds a pair of private handlers into ScpiNodeUtility delegates and
 * passes them, with a default, a lower limit and an upper limit, to CreateFlexLengthArrayScpiNode.
 * Every handler first refuses lists longer than c_NumberOfRanges and posts TooManyParameters when
 * a message service exists. Frequency settings are read from or written to DataDictionary
 * parameter arrays chosen on each call. Bandwidth, peak, attenuation and RF power range settings
 * live in m_range fields shared with the rest of the class.
 */
using BriroDor.Measurements;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Linq;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.Graph;
using BriroDor.InternalSource;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces;
using Agilent.TMFrameworkInternal.DataVisualization;
using Keysight.Dca.Hooks;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// SpuriousEmission top level class
    /// </summary>
    public partial class SpuriousEmissionMeasurement : BriroDor.Application.MeasurementBase, IResultRecords
    {
        #region node construction helper methods

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeStopFrequencyListQuery(ListValue minMaxDefaults)
        {
            // A query may carry at most one selector per range. A longer list is refused before
            // any array is touched, so no partial reply is built. A list of exactly
            // c_NumberOfRanges entries still passes.
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                // The message service may be absent. The overflow is then refused silently, but
                // the method still returns null.
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return null;
            }

            // Which copy of the stop frequencies is read depends on the measurement mode. UI mode
            // reads the UI array and every other mode reads the plain array. The center frequency
            // handlers below choose differently: they check whether the UI key is present in
            // DataDictionary.
            IFrequencyParameterArray stopFrequencyArray;
            if (m_measMode == MeasMode.UIMode)
                stopFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray) as IFrequencyParameterArray;
            else
                stopFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;

            // The as-cast gives null when the entry is missing or is not an
            // IFrequencyParameterArray. The query then returns null without posting any error,
            // unlike the overflow case above.
            if( stopFrequencyArray == null)
                return null;

            // The reply always has one slot per range, whatever the request length. The source
            // array must therefore hold at least c_NumberOfRanges elements, because the loop reads
            // every slot.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Only the first minMaxDefaults.Length slots honor a selector, and the rest report
                // their current value. For example, if c_NumberOfRanges were 3 and the request
                // held only Maximum, slot 0 would get stopFrequencyArray[0].MaxValue while slots 1
                // and 2 would get their Value.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = stopFrequencyArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = stopFrequencyArray[i].MaxValue;
                            break;
                        // Any selector other than Minimum or Maximum falls through to the current
                        // setting of that range.
                        default:
                            queryResults[i] = stopFrequencyArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = stopFrequencyArray[i].Value;
            }
            // The full per-range array becomes the reply, so a one-entry request still yields a
            // value for every range.
            return new ListValue(queryResults);
        }
        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range center frequency array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeCenterFrequencyScpiNode(String nodeName)
        {
            // The handlers are bound to this instance, so the node reads and writes this
            // measurement's own arrays.
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeCenterFrequencyListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeCenterFrequencyListQuery);
            // PlatformDatabase must be a Hashtable that holds boxed doubles under FreqMin and
            // FreqMax. The casts below unbox them, so a missing key or a non-Hashtable entry
            // throws while the node is being built.
            var platformData = DataDictionary["PlatformDatabase"] as Hashtable;

            // The default center is the midpoint of the default range start and stop. A default
            // range of 10 MHz to 30 MHz would give 20 MHz. The limits are the platform's frequency
            // bounds.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                                ScpiNodeUtility.DataElementType.FrequencyParameter,
                                                                ( SpuriousEmissionRangeParamStateFactory.c_RangeStartFrequencyDef + SpuriousEmissionRangeParamStateFactory.c_RangeStopFrequencyDef) / 2,
                                                                (double)platformData["FreqMin"],
                                                                (double)platformData["FreqMax"],
                                                                null,
                                                                commandDelegate,
                                                                queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeCenterFrequencyListCommand(ListValue values)
        {
            // An over-long list is rejected as a whole, so no range changes.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            IFrequencyParameterArray centerFrequencyArray;
            // The UI array is preferred whenever DataDictionary holds its key, and the plain array
            // is used otherwise. The center query applies the same rule, so a write followed by a
            // read reaches the same array.
            if (DataDictionary.Contains(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray))
            {
                centerFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray) as IFrequencyParameterArray;
            }
            else
                centerFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyArray) as IFrequencyParameterArray;
            // The command is dropped without an error when the chosen entry is missing or of
            // another type.
            if (centerFrequencyArray != null)
            {
                // One SetRangeFrequencyArray call is made per supplied value, in list order and by
                // index. Ranges beyond the end of the list keep their current settings.
                for (int i = 0; i < values.Length; i++)
                {
                    SetRangeFrequencyArray(values, i, centerFrequencyArray);
                }
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeCenterFrequencyListQuery(ListValue minMaxDefaults)
        {
            // This check mirrors the center command: more selectors than ranges gives an error and
            // a null reply.
            if (minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return null;
            }

            IFrequencyParameterArray centerFrequencyArray;
            // The array is chosen by key presence, not by m_measMode, which keeps this query in
            // step with RangeCenterFrequencyListCommand.
            if (DataDictionary.Contains(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray))
                centerFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray) as IFrequencyParameterArray;
            else
                centerFrequencyArray = DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeCenterFrequencyArray) as IFrequencyParameterArray;

            // An absent or mistyped array yields null with no error posted.
            if( centerFrequencyArray == null)
                return null;

            // The reply is sized to c_NumberOfRanges, so centerFrequencyArray must have at least
            // that many elements.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Indices covered by the request use their selector, and later indices fall back
                // to the current value.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = centerFrequencyArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = centerFrequencyArray[i].MaxValue;
                            break;
                        // Selectors other than Minimum and Maximum return the present center
                        // frequency.
                        default:
                            queryResults[i] = centerFrequencyArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = centerFrequencyArray[i].Value;
            }
            // The reply always carries one entry per range.
            return new ListValue(queryResults);
        }
        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range span array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeSpanScpiNode(String nodeName)
        {
            // Both delegates target instance methods, so the node works on this measurement's span
            // array.
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeSpanListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeSpanListQuery);
            // This needs the same PlatformDatabase Hashtable as the center node, but only FreqMax
            // is read here. A missing entry or key throws when the value is unboxed.
            var platformData = DataDictionary["PlatformDatabase"] as Hashtable;

            // The default span is the default stop minus the default start, so a 10 MHz to 30 MHz
            // default range would give 20 MHz. The lower limit is the factory's c_RangeSpanMin
            // rather than a platform value.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                                ScpiNodeUtility.DataElementType.FrequencyParameter,
                                                                SpuriousEmissionRangeParamStateFactory.c_RangeStopFrequencyDef - SpuriousEmissionRangeParamStateFactory.c_RangeStartFrequencyDef,
                                                                SpuriousEmissionRangeParamStateFactory.c_RangeSpanMin,
                                                                (double)platformData["FreqMax"],
                                                                null,
                                                                commandDelegate,
                                                                queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeSpanListCommand(ListValue values)
        {
            // Lists longer than the range count are refused before anything is written.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // Span has a single DataDictionary array regardless of mode, unlike center and stop
            // frequency.
            IFrequencyParameterArray spanFrequencyArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeSpanArray) as IFrequencyParameterArray;

            // A missing or mistyped entry drops the command without posting an error.
            if (spanFrequencyArray != null)
            {
                // Each supplied value goes through SetRangeFrequencyArray by index, and ranges
                // past the end of the list stay unchanged.
                for (int i = 0; i < values.Length; i++)
                {
                    SetRangeFrequencyArray(values, i, spanFrequencyArray);
                }
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeSpanListQuery(ListValue minMaxDefaults)
        {
            // Too many selectors posts TooManyParameters, if a service exists, and gives a null
            // reply.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // Reads the same single span array that RangeSpanListCommand writes.
            IFrequencyParameterArray spanFrequencyArray = base.DataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeSpanArray) as IFrequencyParameterArray;

            // Without the array there is nothing to report, so the reply is null and no error is
            // raised.
            if( spanFrequencyArray == null)
                return null;

            // The reply is sized to the range count, and every slot reads spanFrequencyArray.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // For example, a request of (Minimum, Minimum) fills slots 0 and 1 with their
                // lower limits and every later slot with the present span.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = spanFrequencyArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = spanFrequencyArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = spanFrequencyArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = spanFrequencyArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range resolution bandwidth array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeRbwScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeRbwListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeRbwListQuery);

            // The default and both limits are range-state-factory constants, so this node does not
            // depend on PlatformDatabase.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.FrequencyParameter,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeRbwDef,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeRbwMin,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeRbwMax,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeRbwListCommand(ListValue values)
        {
            // The whole list is refused when it holds more values than there are ranges.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // Values are stored straight into the Value of each field-held parameter, starting at
            // range 0. A two-value list sets ranges 0 and 1 and leaves the rest untouched.
            // m_rangeResBwArray must have at least values.Length elements, and the check above
            // caps that at c_NumberOfRanges.
            for (int i = 0; i < values.Length; i++)
            {
                m_rangeResBwArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeRbwListQuery(ListValue minMaxDefaults)
        {
            // Over-long selector lists give a null reply, after the error is posted when a message
            // service is present.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // m_rangeResBwArray must hold c_NumberOfRanges entries, since every slot of the reply
            // reads it.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Selectors apply only to the indices they cover. Every other index reports its
                // current resolution bandwidth.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangeResBwArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangeResBwArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangeResBwArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangeResBwArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range video bandwidth array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeVbwScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeVbwListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeVbwListQuery);

            // Same shape as the RBW node, plus a RelativeAccuracy(10) argument passed to
            // CreateFlexLengthArrayScpiNode. No other node built here passes one.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.FrequencyParameter,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeVbwDef,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeVbwMin,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeVbwMax,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate,
                                                    new RelativeAccuracy(10));
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeVbwListCommand(ListValue values)
        {
            // The list is refused unchanged if it names more ranges than exist.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // Only the first values.Length video bandwidth parameters are written, in order. The
            // others keep their settings.
            for (int i = 0; i < values.Length; i++)
            {
                m_rangeVideoBwArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeVbwListQuery(ListValue minMaxDefaults)
        {
            // More selectors than ranges means an error and a null reply.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // One slot per range is filled from m_rangeVideoBwArray, so that field must be at
            // least c_NumberOfRanges long.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Slots with a matching selector give the limit asked for. The remaining slots
                // give the current value.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangeVideoBwArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangeVideoBwArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangeVideoBwArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangeVideoBwArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range peak excursion array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangePeakExcursionScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangePeakExcursionListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangePeakExcursionListQuery);

            // Peak excursion is typed RelativeAmplitudeParameter, as are attenuation and RF power
            // range. Peak threshold uses AmplitudeParameter instead.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakExcursionDef,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakExcursionMin,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakExcursionMax,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangePeakExcursionListCommand(ListValue values)
        {
            // Rejecting the list up front keeps the loop below from indexing past
            // c_NumberOfRanges.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // Each supplied value overwrites the matching range's peak excursion by index, and
            // unsupplied ranges are left alone.
            for (int i = 0; i < values.Length; i++)
            {
                m_rangePeakExcursionArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangePeakExcursionListQuery(ListValue minMaxDefaults)
        {
            // The selector count is bounded by the range count, and the reply is null when it is
            // exceeded.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // The reply length is fixed at c_NumberOfRanges, independent of how many selectors
            // arrived.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // For example, a request of (Maximum) returns range 0's upper limit followed by
                // the current excursion of each later range.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangePeakExcursionArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangePeakExcursionArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangePeakExcursionArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangePeakExcursionArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range peak threshold array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangePeakThresholdScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangePeakThresholdListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangePeakThresholdListQuery);

            // Typed AmplitudeParameter, unlike the relative-amplitude nodes around it. All three
            // numeric arguments come from the factory.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.AmplitudeParameter,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakThresholdDef,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakThresholdMin,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangePeakThresholdMax,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangePeakThresholdListCommand(ListValue values)
        {
            // Too many values aborts the command before any threshold changes.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // The thresholds for ranges 0 to values.Length - 1 are replaced, and the rest are
            // unchanged.
            for (int i = 0; i < values.Length; i++)
            {
                m_rangePeakThresholdArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangePeakThresholdListQuery(ListValue minMaxDefaults)
        {
            // Same guard as the other queries: an error, if possible, and a null reply.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // Every range contributes one entry, so m_rangePeakThresholdArray is read across its
            // first c_NumberOfRanges elements.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // A selector is consulted only where the request supplies one for that index.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangePeakThresholdArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangePeakThresholdArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangePeakThresholdArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangePeakThresholdArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range attenuation array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeAttenuationScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeAttenuationListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeAttenuationListQuery);

            // The default and limits come from the factory's attenuation constants, with a
            // relative-amplitude element type.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeAttenuationDef,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeAttenuationMin,
                                                    SpuriousEmissionRangeParamStateFactory.c_RangeAttenuationMax,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeAttenuationListCommand(ListValue values)
        {
            // A list longer than the range count is refused before any write.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            // Attenuation values are assigned by index from range 0, and trailing ranges keep
            // their values.
            for (int i = 0; i < values.Length; i++)
            {
                m_rangeAttenuationArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeAttenuationListQuery(ListValue minMaxDefaults)
        {
            // Too many selectors gives a null reply, after the error is posted when possible.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // The reply has a fixed length of one entry per range.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Indices without a selector report the current attenuation.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangeAttenuationArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangeAttenuationArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangeAttenuationArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangeAttenuationArray[i].Value;
            }
            return new ListValue(queryResults);
        }

        #endregion

        #region node construction helper methods

        /// <summary>
        /// create a scpi node for the range rf power range array
        /// </summary>
        /// <param name="nodeName">node name</param>
        /// <returns>new ScpiNode</returns>
        public ScpiNode CreateRangeRfPowerRangeScpiNode(String nodeName)
        {
            var commandDelegate = new ScpiNodeUtility.ListCommandDelegate(RangeRfPowerRangeListCommand);
            var queryDelegate = new ScpiNodeUtility.ListQueryDelegate(RangeRfPowerRangeListQuery);

            // Unlike the other nodes, the default of 0 and the limits of -100 and 100 are literals
            // here rather than factory constants.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName,
                                                    ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
                                                    0d,
                                                    -100,
                                                    100,
                                                    null,
                                                    commandDelegate,
                                                    queryDelegate);
        }

        /// <summary>
        /// mpb list command implementation
        /// </summary>
        /// <param name="values">list value</param>
        private void RangeRfPowerRangeListCommand(ListValue values)
        {
            // The whole list is refused when it exceeds the number of ranges.
            if (values.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters, "");
                }
                return;
            }

            for (int i = 0; i < values.Length; i++)
            {
                // Each supplied value sets the matching entry of m_rangeRfPowerRangeArray. Shorter
                // lists leave the trailing ranges as they were.
                m_rangeRfPowerRangeArray[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// mpb list query implementation
        /// </summary>
        /// <param name="minMaxDefaults">list value</param>
        /// <returns>list of values</returns>
        private ListValue RangeRfPowerRangeListQuery(ListValue minMaxDefaults)
        {
            // Over-long selector lists give a null reply, with an error posted when a message
            // service exists.
            if(minMaxDefaults.Length > SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges)
            {
                if(m_messageService != null)
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.TooManyParameters,"");
                }
                return null;
            }

            // One entry per range is returned, read from m_rangeRfPowerRangeArray.
            double[] queryResults = new double[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
        
            for (int i = 0; i < queryResults.Length; i++)
            {
                // Selectors map to limits only for the indices they cover. Any later index returns
                // its current value.
                if ( i < minMaxDefaults.Length )
                {
                    switch ((QueryParameterValue)minMaxDefaults[i])
                    {
                        case QueryParameterValue.Minimum:
                            queryResults[i] = m_rangeRfPowerRangeArray[i].MinValue;
                            break;
                        case QueryParameterValue.Maximum:
                            queryResults[i] = m_rangeRfPowerRangeArray[i].MaxValue;
                            break;
                        default:
                            queryResults[i] = m_rangeRfPowerRangeArray[i].Value;
                            break;
                    }
                }
                else
                    queryResults[i] = m_rangeRfPowerRangeArray[i].Value;
            }
            // The reply covers every range, like each other query in this class.
            return new ListValue(queryResults);
        }

        #endregion

    }
}
