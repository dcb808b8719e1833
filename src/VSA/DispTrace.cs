/*
 * Registers per-trace SCPI display commands and queries for a VSA measurement and routes them to
 * the measurement's data dictionary, trace list and register copy. AddScpi must run first, because
 * it stores the measurement and its dictionary, which AddCarrierScpi and all the handlers read.
 * Each Create method wraps a private handler in a UI action bound to the trace numeric suffix, so
 * the trace number from the command reaches the handler as index. The handlers treat that index as
 * one-based and subtract 1 wherever they index an array. The three query parameters are built
 * lazily on first use and reused by later queries of the same value type.
 */
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using Keysight.SA.InstInterfaces;
using BriroDor.InstInterfaces;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.VSA
{
    public class DispTrace
    {
        /// <summary>
        /// Set only by AddScpi and null before it runs; every handler dereferences it.
        /// </summary>
        IVsaMeasurementBase _meas;
        /// <summary>
        /// The delegate signatures below fix what each UI action passes to its handler: the trace
        /// index from the suffix, followed by the parsed parameter value if the command takes one.
        /// </summary>
        private delegate LteAdvComponentCarrier CcInxQueryDelegate(int index);

        private delegate double DoubleInxQueryDelegate(int index);

        private delegate void InxCcCommandDelegate(int index, LteAdvComponentCarrier cc);

        private delegate void InxCommandDelegate(int index);

        private delegate void InxNameCommandDelegate(int index, string name);

        private delegate void InxRegCommandDelegate(int index, MMemDataRegister reg);

        private delegate string StringInxQueryDelegate(int index);
        /// <summary>
        /// The measurement's data dictionary, cached from _meas in AddScpi; AddCarrierScpi and the
        /// handlers look up per-trace state through it.
        /// </summary>
        private IDataDictionary _data; 

        #region Scpi

        private StringParameter _stringQueryParameter = null;

        /// <summary>
        /// Created once and then returned again, so the name, X-unit and Y-unit queries share one
        /// parameter and one data element for their results.
        /// </summary>
        private StringParameter StringQueryParameter
        {
            get
            {
                if (_stringQueryParameter == null)
                {
                    _stringQueryParameter = new StringParameter(new StringDataElement(""));
                }
                return _stringQueryParameter;
            }
        }

        private DecimalNumericParameter _doubleQueryParameter = null;
        /// <summary>
        /// Created on first use; only the carrier-frequency query uses it.
        /// </summary>
        private DecimalNumericParameter DoubleQueryParameter
        {
            get
            {
                if (_doubleQueryParameter == null)
                {
                    _doubleQueryParameter = new DecimalNumericParameter(
                        new DoubleDataElement(0, AccuracyFactory.Relative(10)));
                }
                return _doubleQueryParameter;
            }
        }

        private EnumParameter _enumValueTypeParameter = null;
        /// <summary>
        /// Seeded with CC0 and created on first use; only the selected-carrier query uses it.
        /// </summary>
        private EnumParameter EnumValueTypeQueryParameter
        {
            get
            {
                if (_enumValueTypeParameter == null)
                {
                    _enumValueTypeParameter = new EnumParameter(new EnumDataElement(LteAdvComponentCarrier.CC0));
                }
                return _enumValueTypeParameter;
            }
        }

        #endregion


        /// <summary>
        /// Reads the trace count from the dictionary and builds one suffix element bounded by it.
        /// It hangs the trace nodes under DISPlay:&lt;ScpiName&gt;:TRACe, and repeats the same set
        /// under WINDow when the WPF presentation is active. SELected is registered only when isAdv
        /// is true.
        /// </summary>
        public void AddScpi(ScpiTree theTree, IVsaMeasurementBase meas, bool isAdv = false)
        {
            _meas = meas;
            _data = _meas.DataDictionary; 
            // add slots for all the traces in the measurement
            int numTraces = (int) _data[NameStringTrace.NumTraces];
            // The trace count becomes the suffix bound, so a measurement with 4 traces accepts
            // trace numbers up to 4.
            SANumericSuffixDataElement traceSuffix = new SANumericSuffixDataElement(false, numTraces,
                false);
            {
                string traceScpi = "DISPlay:" + meas.ScpiName;
                // traceSuffix is passed by ref, so the Create calls below receive whatever it
                // holds after the call. For a ScpiName of SPEC, the node path is
                // DISPlay:SPEC:TRACe, with the trace number attached to TRACe.
                ScpiNode traceNode = MeasUtil.AddScpiNode(theTree.Root, traceScpi + ":" + "TRACe", ref traceSuffix);
                MeasUtil.AddScpiNode(traceNode, "COPY", CreateDispTraceCopyCommand(traceSuffix), null);
                MeasUtil.AddScpiNode(traceNode, "FEED", CreateDispTraceNameCommand(traceSuffix),
                    CreateDispTraceNameQuery(traceSuffix));
                if (isAdv)
                {
                    MeasUtil.AddScpiNode(traceNode, "SELected", CreateDispTraceSelectedCommand(traceSuffix),
                        CreateDispTraceSelectedQuery(traceSuffix));
                }

                // X:UNIT and Y:UNIT are query-only (null command), while AUTO:ONCE is command-only
                // (null query).
                MeasUtil.AddScpiNode(traceNode, "X:UNIT", null,
                    CreateDispTraceXUnitQuery(traceSuffix));
                MeasUtil.AddScpiNode(traceNode, "Y[:SCALe]:AUTO:ONCE", CreateDispTraceYAutoScaleCommand(traceSuffix),
                    null);
                MeasUtil.AddScpiNode(traceNode, "Y:UNIT", null,
                    CreateDispTraceYUnitQuery(traceSuffix));
            }

			//Add duplicate for WPF
			if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
				string traceScpiWPF = "DISPlay:" + meas.ScpiName;
				// WINDow reuses the same suffix element and the same handlers, so
				// DISPlay:<ScpiName>:WINDow2:FEED? and the TRACe2 form give the same answer.
				ScpiNode traceNodeWPF = MeasUtil.AddScpiNode(theTree.Root, traceScpiWPF + ":" + "WINDow", ref traceSuffix);
				MeasUtil.AddScpiNode(traceNodeWPF, "COPY", CreateDispTraceCopyCommand(traceSuffix), null);
				MeasUtil.AddScpiNode(traceNodeWPF, "FEED", CreateDispTraceNameCommand(traceSuffix),
					CreateDispTraceNameQuery(traceSuffix));
				if (isAdv)
				{
					MeasUtil.AddScpiNode(traceNodeWPF, "SELected", CreateDispTraceSelectedCommand(traceSuffix),
						CreateDispTraceSelectedQuery(traceSuffix));
				}
				MeasUtil.AddScpiNode(traceNodeWPF, "X:UNIT", null,
					CreateDispTraceXUnitQuery(traceSuffix));
				MeasUtil.AddScpiNode(traceNodeWPF, "Y[:SCALe]:AUTO:ONCE", CreateDispTraceYAutoScaleCommand(traceSuffix),
					null);
				MeasUtil.AddScpiNode(traceNodeWPF, "Y:UNIT", null,
					CreateDispTraceYUnitQuery(traceSuffix));
			}
        }

        /// <summary>
        /// Depends on _meas and _data from AddScpi; calling it first throws a
        /// NullReferenceException. It builds its own suffix from the current trace count and adds
        /// only the carrier-frequency query.
        /// </summary>
        public void AddCarrierScpi(ScpiTree theTree)
        {
            // add slots for all the traces in the measurement
            int numTraces = (int)_data[NameStringTrace.NumTraces];
            SANumericSuffixDataElement traceSuffix = new SANumericSuffixDataElement(false, numTraces,
                false);
            string traceScpi = "DISPlay:" + _meas.ScpiName;
            ScpiNode traceNode = MeasUtil.AddScpiNode(theTree.Root, traceScpi + ":" + "TRACe", ref traceSuffix);

            MeasUtil.AddScpiNode(traceNode, "CARRier:FREQuency", null,
                CreateDispTraceCarrFreqQuery(traceSuffix));
        }
        public ScpiCommand CreateDispTraceYAutoScaleCommand(NumericSuffixDataElement numericSuffix)
        {
            // There is no result element and no parameter, so the handler receives only the trace
            // index.
            CommandUIAction action = new CommandUIAction(new InxCommandDelegate(DispTraceYAutoScaleCommand), null,
                numericSuffix);

            return new ScpiCommand(null, action);
        }


        public ScpiCommand CreateDispTraceNameCommand(NumericSuffixDataElement numericSuffix)
        {
            // A fresh element per command holds the parsed name, which the action passes to the
            // handler after the suffix index.
            StringDataElement dataElement = new StringDataElement(string.Empty);
            StringParameter parameter = new StringParameter(dataElement);
            CommandUIAction action = new CommandUIAction(new InxNameCommandDelegate(DispTraceNameCommand), null,
                numericSuffix, dataElement);
            return new ScpiCommand(new[] {parameter}, action);
        }

        public ScpiQuery CreateDispTraceNameQuery(NumericSuffixDataElement numericSuffix)
        {
      

            // The query result is written into the shared string element, which also serves as the
            // query's output parameter.
            var intParm = StringQueryParameter;
            var queryDataElement = intParm.DataElement;
            QueryUIAction action = new QueryUIAction(new StringInxQueryDelegate(DispTraceNameQuery), queryDataElement,
                numericSuffix);

            ScpiQuery returnValue = new ScpiQuery(null, action, new[] { intParm });

            return returnValue;
        }
        public ScpiQuery CreateDispTraceXUnitQuery(NumericSuffixDataElement numericSuffix)
        {


            var intParm = StringQueryParameter;
            var queryDataElement = intParm.DataElement;
            QueryUIAction action = new QueryUIAction(new StringInxQueryDelegate(DispTraceXUnitQuery), queryDataElement,
                numericSuffix);

            ScpiQuery returnValue = new ScpiQuery(null, action, intParm);

            return returnValue;
        }
        public ScpiQuery CreateDispTraceYUnitQuery(NumericSuffixDataElement numericSuffix)
        {

            var intParm = StringQueryParameter;
            var queryDataElement = intParm.DataElement;
            QueryUIAction action = new QueryUIAction(new StringInxQueryDelegate(DispTraceYUnitQuery), queryDataElement,
                numericSuffix);

            ScpiQuery returnValue = new ScpiQuery(null, action, intParm);

            return returnValue;
        }

        /// <summary>
        /// The register enum defaults to DataRegister1, and the parsed register becomes the
        /// handler's second argument.
        /// </summary>
        private ScpiCommand CreateDispTraceCopyCommand(NumericSuffixDataElement numericSuffix)
        {
            EnumDataElement dataElement = new EnumDataElement(MMemDataRegister.DataRegister1);
            EnumParameter parameter = new EnumParameter(dataElement);
            CommandUIAction action = new CommandUIAction(new InxRegCommandDelegate(DispTraceCopyCommand), null,
                numericSuffix, dataElement);
            return new ScpiCommand(new ScpiParameter[] { parameter }, action);
        }
        public ScpiQuery CreateDispTraceCarrFreqQuery(NumericSuffixDataElement numericSuffix)
        {
            // The double result goes into the lazily built parameter, which then formats the
            // response.
            var resParm = DoubleQueryParameter;
            var queryDataElement = resParm.DataElement;

            QueryUIAction action = new QueryUIAction(new DoubleInxQueryDelegate(CalcTraceCarrFreqQuery),
                queryDataElement, numericSuffix);

            return new ScpiQuery(null, action, resParm);
        }
        public ScpiCommand CreateDispTraceSelectedCommand(NumericSuffixDataElement numericSuffix)
        {
            // Defaults to CC0, and the parsed carrier is passed to DispTraceSelectedCommand with
            // the trace index.
            EnumDataElement dataElement = new EnumDataElement(LteAdvComponentCarrier.CC0);
            EnumParameter parameter = new EnumParameter(dataElement);
            CommandUIAction action = new CommandUIAction(new InxCcCommandDelegate(DispTraceSelectedCommand), null,
                numericSuffix, dataElement);
            return new ScpiCommand(new ScpiParameter[] { parameter }, action);
        }
        public ScpiQuery CreateDispTraceSelectedQuery(NumericSuffixDataElement numericSuffix)
        {
            // The enum result element is shared through EnumValueTypeQueryParameter.
            var resParm = EnumValueTypeQueryParameter;
            var queryDataElement = resParm.DataElement;

            QueryUIAction action = new QueryUIAction(new CcInxQueryDelegate(DispTraceSelectedQuery),
                queryDataElement, numericSuffix);

            return new ScpiQuery(null, action, new[] { resParm });
        }

        private void DispTraceYAutoScaleCommand(int index)
        {
            // Triggers the callback of the per-trace auto-scale state action found for this index;
            // the command carries no value.
            MeasUtil.StateActionIndex1(_data, NameStringTrace.YAutoScale, index).DoCallback();
        }


        private void DispTraceNameCommand(int index, string name)
        {
            // ValidateDataName signals rejection with null. In that case an error is posted and
            // the stored name is left unchanged; for the input Foo, the message reads 'Foo' is not
            // a valid choice. On success the validated form, not the raw input, is stored in the
            // trace's DataName parameter.
            string validName = _meas.ValidateDataName(index, name);
            if (validName == null)
            {
                _meas.MessageService.PostErrorMsg(unchecked((ScpiStatusNumber)(-224)), $" '{name}' is not a valid choice");
                return;
            }
            ((_data[TraceStateFactory.KeyTrc(NameStringTrace.DataName, index)]) as IStringParameter).Value = validName;
        }

        private string DispTraceNameQuery(int index)
        {
            // Reads the stored internal name and returns it through TranslateDataName, so the
            // query reports the translated form rather than the stored value.
            string name = ((_data[TraceStateFactory.KeyTrc(NameStringTrace.DataName, index)]) as IStringParameter).Value;
            return _meas.TranslateDataName(name);
        }
        private string DispTraceXUnitQuery(int index)
        {
            // Returns an empty string when the measurement has no trace list yet. Otherwise trace
            // 1 maps to Traces[0], and a number beyond the list's length would throw.
            if (_meas.Traces == null) return "";
            return _meas.Traces[index - 1].XAxisUnit;
        }
        private string DispTraceYUnitQuery(int index)
        {
            // Same null guard and one-based mapping as the X-unit query, returning the Y-axis
            // unit.
            if (_meas.Traces == null) return "";
            return _meas.Traces[index - 1].YAxisUnit;
        }

        private void DispTraceCopyCommand(int index, MMemDataRegister reg)
        {
            // Converts the trace to a zero-based position and the register enum to its integer
            // value; for trace 3, position 2 is copied.
            _meas.CopyTraceToRegister(index-1, (int)reg);
        }
        private double CalcTraceCarrFreqQuery(int index)
        {
            // Returns 0 rather than failing when no traces exist; otherwise trace n reads
            // Traces[n-1].CarrierFreq.
            if (_meas.Traces == null) return 0;
            return _meas.Traces[index - 1].CarrierFreq;
        }
        /// <summary>
        /// SelectCCForTrace holds one key per trace, so trace 2 writes the enum parameter under key
        /// index 1.
        /// </summary>
        private void DispTraceSelectedCommand(int index, LteAdvComponentCarrier cc)
        {
            ((_data[BriroDor.Measurements.LteAdvEvm.NameStringDisp.SelectCCForTrace[index - 1]]) as IEnumParameter).Value = cc;
        }
        private LteAdvComponentCarrier DispTraceSelectedQuery(int index)
        {
            // Reads through SafeGetValue with the same zero-based key as the command, so a value
            // set on trace 2 is read back from key 1.
            LteAdvComponentCarrier cc = _data.SafeGetValue<LteAdvComponentCarrier>(BriroDor.Measurements.LteAdvEvm.NameStringDisp.SelectCCForTrace[index - 1]);
            return  cc;
        }
    }
}
