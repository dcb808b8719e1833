/*
 * Registers a SCPI MATH command and query under the CALCulate node and maps them onto per-trace
 * trace-math parameter arrays in the data dictionary. AddScpi builds both handlers, and each is
 * built from data elements passed as its settings. Each handler wraps a delegate to
 * TraceMathCommand or TraceMathQuery. The command writes mode, two operands, offset and reference
 * into the destination trace's slot unless trace math is disabled. The query reads the same five
 * values back from that slot.
 */
using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.GPSA
{
    public class TraceMathScpi
    {
        ///<summary>This delegate describes the form of the TraceMath:TraceMath command</summary>
        ///<param name="dest">the trace on which to apply the math</param>
        ///<param name="mode">the type of math to apply</param>
        ///<param name="op1">operand1 (trace math argument)</param>
        ///<param name="op2">operand2 (trace math argument)</param>
        ///<param name="offset">the relative offset to apply to the result</param>
        ///<param name="reference">the reference value to apply to the result</param>
        public delegate void TraceMathCommandDelegate(WhichTrace dest, TraceMathMode mode, WhichTrace op1, WhichTrace op2,
                                                      double offset, double reference);

        ///<summary>This delegate describes the form of the TraceMath:TraceMath query</summary>
        ///<param name="dest">the trace on which to apply the math</param>
        ///<param name="type">type of math applied</param>
        ///<param name="op1">operand1 (trace math argument)</param>
        ///<param name="op2">operand2 (trace math argument)</param>
        ///<param name="offset">the relative offset applied to the result</param>
        ///<param name="reference">the reference value applied to the result</param>
        public delegate void TraceMathQueryDelegate(WhichTrace dest, out TraceMathMode type, out WhichTrace op1,
                                                    out WhichTrace op2, out double offset, out double reference);

        /// <summary>
        /// The state dictionary from the constructor; both handlers look up the TraceMath arrays in
        /// it on every call rather than caching them.
        /// </summary>
        readonly IDataDictionary _state;
        /// <summary>
        /// Result parameters of the query; they are assigned only when CreateTraceMathQuery runs
        /// from AddScpi.
        /// </summary>
        EnumParameter _qType;
        EnumParameter _qOp1;
        EnumParameter _qOp2;
        ScpiNumericParameter _qOffset;
        ScpiNumericParameter _qReference;
        public TraceMathScpi(IDataDictionary state)
        {
            _state = state;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null tree. If the tree has no CALCulate node, one is
        /// created and added at the root, so MATH always ends up under CALCulate.
        /// </summary>
        public void AddScpi(ScpiTree tree)
        {
            if (tree == null)
            {
                throw new ArgumentNullException("tree");
            }

            ScpiCommand command = CreateTraceMathCommand();
            ScpiQuery query = CreateTraceMathQuery();
            ScpiNode parent = tree.FindNode("CALCulate");
            if (parent == null)
            {
                parent = new ScpiNode("CALCulate", null);
                tree.AddNodeToRoot(parent);
            }
            parent.AddChild("MATH", command, query);
        }

        private ScpiCommand CreateTraceMathCommand()
        {
            // Initial values of the six arguments: destination trace One, mode Maximum, operands
            // Two and Three, and offset and reference 0 with three fixed decimal places.
            EnumDataElement destElement = new EnumDataElement(WhichTrace.One);
            EnumDataElement mathModeElement = new EnumDataElement(TraceMathMode.Maximum);
            EnumDataElement op1Element = new EnumDataElement(WhichTrace.Two);
            EnumDataElement op2Element = new EnumDataElement(WhichTrace.Three);
            DoubleDataElement offsetElement = new DoubleDataElement(0.0d, AccuracyFactory.Fixed(3));
            DoubleDataElement refElement = new DoubleDataElement(0.0d, AccuracyFactory.Fixed(3));

            // The settings follow the delegate's parameter order (dest, mode, op1, op2, offset,
            // reference), the same order as the SCPI parameters built below.
            IScpiSetting[] settings =
                {
                    destElement, mathModeElement, op1Element, op2Element, offsetElement, refElement
                };
            EnumParameter qdest = new EnumParameter(destElement);
            EnumParameter qmode = new EnumParameter(mathModeElement);
            EnumParameter qop1 = new EnumParameter(op1Element);
            EnumParameter qop2 = new EnumParameter(op2Element);
            DecimalNumericParameter qoffset = new DecimalNumericParameter(offsetElement);
            DecimalNumericParameter qreference = new DecimalNumericParameter(refElement);

            ScpiParameter[] parameters = new ScpiParameter[] {qdest, qmode, qop1, qop2, qoffset, qreference};
            CommandUIAction action = new CommandUIAction(new TraceMathCommandDelegate(TraceMathCommand), null, settings);
            ScpiCommand command = new ScpiCommand(parameters, action);
            return command;
        }

        private ScpiQuery CreateTraceMathQuery()
        {
            EnumDataElement destElement = new EnumDataElement(WhichTrace.One);
            EnumParameter qdest = new EnumParameter(destElement);

            // The five result parameters are kept in fields; the destination element is the
            // query's only input parameter.
            _qType = new EnumParameter(new EnumDataElement(TraceMathMode.Maximum));
            _qOp1 = new EnumParameter(new EnumDataElement(WhichTrace.One));
            _qOp2 = new EnumParameter(new EnumDataElement(WhichTrace.One));
            _qOffset = new ScpiNumericParameter(new DoubleDataElement(0.0d, AccuracyFactory.Fixed(3)));
            _qReference = new ScpiNumericParameter(new DoubleDataElement(0.0d, AccuracyFactory.Fixed(3)));

            // ORDER MATTERS; GENERATED PROXIES DEPEND UPON THIS
            ScpiParameter[] qparams =
                {
                    _qType, _qOp1, _qOp2, _qOffset, _qReference
                };

            // The destination input comes first, then the five result elements, in the same order
            // as the TraceMathQueryDelegate arguments, so each element lines up with one delegate
            // argument.
            IScpiSetting[] settings =
                {
                    destElement,
                    _qType.DataElement,
                    _qOp1.DataElement,
                    _qOp2.DataElement,
                    _qOffset.DataElement,
                    _qReference.DataElement
                };

            QueryUIAction action = new QueryUIAction(new TraceMathQueryDelegate(TraceMathQuery), null, settings);

            ScpiQuery query = new ScpiQuery(new ScpiParameter[]{ qdest }, action, qparams);
            return query;
        }

        /// <summary>
        /// The WhichTrace value is cast to its integer value and used as the slot index in every
        /// trace-math array, so enum values must line up with array positions.
        /// </summary>
        public void TraceMathCommand(WhichTrace dest, TraceMathMode mode, WhichTrace op1, WhichTrace op2,
            double offset, double reference)
        {
            int destIndex = (int)dest;
            IEnumParameterArray pmode = (IEnumParameterArray)_state["TraceMathType"];
            IEnumParameterArray pop1 = (IEnumParameterArray)_state["TraceMathOp1"];
            IEnumParameterArray pop2 = (IEnumParameterArray)_state["TraceMathOp2"];
            IRelativeAmplitudeParameterArray poffset = (IRelativeAmplitudeParameterArray)_state["TraceMathOffset"];
            IAmplitudeParameterArray pReference = (IAmplitudeParameterArray)_state["TraceMathReference"];

            // When the mode array is disabled, nothing is written. If Normalize is on, the posted
            // error says it is now off; otherwise the array's own disabled message is posted. Both
            // are posted as settings conflicts, and with no message service the command returns
            // silently.
            if (!pmode.Enabled)
            {
                // Notify the user to turn off Normalize
                IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
                if (message != null)
                {
                    IBooleanParameter norm = (IBooleanParameter)_state.SafeGet("NormalizeState");
                    if (norm.Value)
                    {
                        message.PostErrorMsg(ScpiStatusNumber.SettingsConflict, 
                            Application.ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.NormalizeNowOff));
                    }
                    else
                    {
                        message.PostErrorMsg(ScpiStatusNumber.SettingsConflict, pmode.DisabledErrorMessage);
                    }
                }

                return;
            }

            // All five values go into the same destIndex slot, so each trace keeps its own math
            // setup.
            pmode[destIndex].Value = mode;
            pop1[destIndex].Value = op1;
            pop2[destIndex].Value = op2;
            poffset[destIndex].Value = offset;
            pReference[destIndex].Value = reference;
        }

        /// <summary>
        /// Reads back the five values the command stores, from the slot of the given trace. Unlike
        /// the command, it does not check whether trace math is enabled.
        /// </summary>
        public void TraceMathQuery(WhichTrace trace, out TraceMathMode type, out WhichTrace op1,
            out WhichTrace op2, out double offset, out double reference)
        {
            int destIndex = (int)trace;

            IEnumParameterArray pmode = _state.SafeGet<IEnumParameterArray>("TraceMathType");
            IEnumParameterArray pop1 = _state.SafeGet<IEnumParameterArray>("TraceMathOp1");
            IEnumParameterArray pop2 = _state.SafeGet<IEnumParameterArray>("TraceMathOp2");
            IRelativeAmplitudeParameterArray poffset = _state.SafeGet<IRelativeAmplitudeParameterArray>("TraceMathOffset");
            IAmplitudeParameterArray pReference = _state.SafeGet<IAmplitudeParameterArray>("TraceMathReference");

            type = (TraceMathMode)pmode[destIndex].Value;
            op1 = (WhichTrace)pop1[destIndex].Value;
            op2 = (WhichTrace)pop2[destIndex].Value;
            offset = poffset[destIndex].Value;
            reference = pReference[destIndex].Value;
        }
    }
}
