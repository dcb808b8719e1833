using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements {
    public class ScpiNodeUtility {
        
        public enum DataElementType {
            FrequencyParameter, AmplitudeParameter, RelativeAmplitudeParameter, TimeParameter
        }


        /// <summary>
        /// Moves every child of fromNode under toNode, keeping their order; fromNode ends up with
        /// no children.
        /// </summary>
        public static void MoveNode(ScpiNode fromNode, ScpiNode toNode) {
            // Children are copied into an array first because deleting them while enumerating the
            // live collection would change it mid-loop.
            ScpiNode[] nodeArray = new ScpiNode[fromNode.Children.Count];
            fromNode.Children.CopyTo(nodeArray,0);

            foreach (ScpiNode scpiNode in nodeArray) {
                fromNode.DeleteGrandchild(scpiNode);
                toNode.AddChild(scpiNode);
            }
        }

        /// <summary>
        /// The query delegates receive the MIN/MAX/DEF keywords the client sent and return one
        /// value per keyword; the command delegates receive the parsed list of values.
        /// </summary>
        public delegate ListValue ListQueryDelegate(ListValue minMaxDefaults);
        public delegate void ListCommandDelegate(ListValue values);
        public delegate ListValue ListQueryWithNumericSufficsDelegate(int numericSuffix, ListValue minMaxDefaults);
        public delegate void ListCommandWithNumericSufficsDelegate(int numericSuffix, ListValue values);

        /// <summary>
        /// Same as the overload below with NaN not allowed as a list element.
        /// </summary>
        public static ScpiNode CreateFlexLengthArrayScpiNode(string nodeName, DataElementType dataElementType, double defVal, double minVal, double maxVal, INumericStepProvider stepProvider, ScpiNodeUtility.ListCommandDelegate commandDelegate, ScpiNodeUtility.ListQueryDelegate queryDelegate, Accuracy accuracy = null) {
            return CreateFlexLengthArrayScpiNode(nodeName, dataElementType, defVal, minVal, maxVal, stepProvider, commandDelegate, queryDelegate, false, accuracy);
        }

        /// <summary>
        /// Create a Scpi node which uses an input and output list of same length.
        /// </summary>
        public static ScpiNode CreateFlexLengthArrayScpiNode(string nodeName, DataElementType dataElementType, double defVal, double minVal, double maxVal, INumericStepProvider stepProvider, ScpiNodeUtility.ListCommandDelegate commandDelegate, ScpiNodeUtility.ListQueryDelegate queryDelegate, bool dataElementNanAllowed, Accuracy accuracy = null) {
            // input QueryParameterValue list data element for "MIN|MAX|DEF" option
            ListDataElement MINMAXDEF_inputList = new ListDataElement(new QueryParameterValue[] { });

            // output list data element for double values
            ListDataElement minMaxDefListDataElement = new ListDataElement(new double[1]);

            // Returns null for a DataElementType with no matching element, and then no node is
            // built; callers must handle a null node.
            DoubleDataElement inputOutputDataElement = CreateDataElement(dataElementType, defVal, minVal, maxVal, dataElementNanAllowed, accuracy);

            if (inputOutputDataElement == null) {
                return null;
            }
            // The cast throws InvalidCastException when stepProvider is not an
            // INumericStepProvider<double>, so a provider for another numeric type cannot be
            // passed here.
            inputOutputDataElement.StepProvider = (INumericStepProvider<double>)stepProvider;

            //Setup the commandAction (associate proxy function with data element)
            CommandUIAction myCommandUIAction = new CommandUIAction(commandDelegate, null, minMaxDefListDataElement);

            //Setup the queryAction
            QueryUIAction myQueryUIAction = new QueryUIAction(queryDelegate, minMaxDefListDataElement, MINMAXDEF_inputList);

            return ScpiNodeUtility.CreateScpiNode(nodeName, myCommandUIAction, myQueryUIAction, inputOutputDataElement, minMaxDefListDataElement, MINMAXDEF_inputList);
        }

        /// <summary>
        /// Variant for nodes with a numeric suffix: the suffix element is passed to both actions so
        /// the delegates get the suffix as their first argument. NaN is never allowed here.
        /// </summary>
        public static ScpiNode CreateFlexLengthArrayScpiNode(string nodeName, DataElementType dataElementType, NumericSuffixDataElement numericSuffix, double defVal, double minVal, double maxVal, INumericStepProvider stepProvider, ScpiNodeUtility.ListCommandWithNumericSufficsDelegate commandDelegate, ScpiNodeUtility.ListQueryWithNumericSufficsDelegate queryDelegate, Accuracy accuracy = null) {
            // input QueryParameterValue list data element for "MIN|MAX|DEF" option
            ListDataElement MINMAXDEF_inputList = new ListDataElement(new QueryParameterValue[] { });

            // output list data element for double values
            ListDataElement minMaxDefListDataElement = new ListDataElement(new double[1]);

            DoubleDataElement inputOutputDataElement = CreateDataElement(dataElementType, defVal, minVal, maxVal, false, accuracy);

            if (inputOutputDataElement == null) {
                return null;
            }
            // The cast throws unless stepProvider is an INumericStepProvider<double>.
            inputOutputDataElement.StepProvider = (INumericStepProvider<double>)stepProvider;

            //Setup the commandAction (associate proxy function with data element)
            CommandUIAction myCommandUIAction = new CommandUIAction(commandDelegate, null, numericSuffix, minMaxDefListDataElement);

            //Setup the queryAction
            QueryUIAction myQueryUIAction = new QueryUIAction(queryDelegate, minMaxDefListDataElement, numericSuffix, MINMAXDEF_inputList);

            return ScpiNodeUtility.CreateScpiNode(nodeName, myCommandUIAction, myQueryUIAction, inputOutputDataElement, minMaxDefListDataElement, MINMAXDEF_inputList);
        }

        /// <summary>
        /// Integer list node. minVal must not exceed maxVal, but unlike the double overloads defVal
        /// is not pinned into range here.
        /// </summary>
        public static ScpiNode CreateFlexLengthArrayScpiNode(string nodeName, int defVal, int minVal, int maxVal, INumericStepProvider<int> stepProvider, ScpiNodeUtility.ListCommandDelegate commandDelegate, ScpiNodeUtility.ListQueryDelegate queryDelegate, Accuracy accuracy = null) {
            // input QueryParameterValue list data element for "MIN|MAX|DEF" option
            ListDataElement MINMAXDEF_inputList = new ListDataElement(new QueryParameterValue[] { });

            // output list data element for int values
            ListDataElement minMaxDefListDataElement = new ListDataElement(new int[1]);

            //We use the constructor with int constraints because the class IntDataElement doesn't have one where we can set both the accuracy and an stepProvider
            IntDataElement inputOutputDataElement = new IntDataElement(defVal, minVal, maxVal);

            // A constructor never returns null, so this branch cannot be taken.
            if (inputOutputDataElement == null) {
                return null;
            }
            inputOutputDataElement.StepProvider = stepProvider;

            //Setup the commandAction (associate proxy function with data element)
            CommandUIAction myCommandUIAction = new CommandUIAction(commandDelegate, null, minMaxDefListDataElement);

            //Setup the queryAction
            QueryUIAction myQueryUIAction = new QueryUIAction(queryDelegate, minMaxDefListDataElement, MINMAXDEF_inputList);

            return ScpiNodeUtility.CreateScpiNode(nodeName, myCommandUIAction, myQueryUIAction, inputOutputDataElement, minMaxDefListDataElement, MINMAXDEF_inputList);
        }


        /// <summary>
        /// Boolean list node with no MIN/MAX/DEF support; the accuracy argument is not used.
        /// </summary>
        public static ScpiNode CreateFlexLengthArrayScpiNode(string nodeName, bool defVal, ScpiNodeUtility.ListCommandDelegate commandDelegate, ScpiNodeUtility.ListQueryDelegate queryDelegate, Keysight.Ccl.Api.UI.Accuracy accuracy = null) {
            // input QueryParameterValue list data element for "MIN|MAX|DEF" option
            ListDataElement MINMAXDEF_inputList = new ListDataElement(new QueryParameterValue[] { });

            // output list data element for "true|false" option (convert to boolean when read)
            ListDataElement trueFalseListDataElement = new ListDataElement(new bool[] { true});

            // The MIN/MAX/DEF input list built above is passed to the query action but not to the
            // node, so the query takes no parameters.
            BooleanDataElement inputOutputDataElement = new BooleanDataElement(defVal);

            //Setup the commandAction (associate proxy function with data element)
            CommandUIAction myCommandUIAction = new CommandUIAction(commandDelegate, null, trueFalseListDataElement);

            //Setup the queryAction
            QueryUIAction myQueryUIAction = new QueryUIAction(queryDelegate, trueFalseListDataElement, MINMAXDEF_inputList);

            return ScpiNodeUtility.CreateScpiNode(nodeName, myCommandUIAction, myQueryUIAction, inputOutputDataElement, trueFalseListDataElement);
        }

        /// <summary>
        /// Helper function for determining which type of Double Data element should be created.
        /// </summary>
        private static DoubleDataElement CreateDataElement(DataElementType dataElementType, double defVal, double minVal, double maxVal, bool nanAllowed, Accuracy accuracy) {
            // Only a debug assert: in release builds an inverted range passes through and the
            // clamp below returns maxVal.
            BriroDor.Utils.AssertUtil.DebugAssert("ScpiNodeUtility.CreateDataElement", (minVal <= maxVal), String.Format("minVal({0}) must be smaller than or equal to maxVal({1})", minVal, maxVal));

            // set up the double data element
            // we need to "pin" the default value within our limits, or else we will get an error message about our defaults not being in range.
            defVal = Math.Min(Math.Max(defVal, minVal), maxVal);

            if (accuracy == null) {
                // Frequencies get ComplexAccuracy(12, 0); every other type gets
                // RelativeAccuracy(10) unless the caller supplies an accuracy.
                if(dataElementType != DataElementType.FrequencyParameter)
                {
                    accuracy = new RelativeAccuracy(10);
                }
                else
                {
                    accuracy = new ComplexAccuracy(12, 0);
                }
            }


            switch (dataElementType) {
                case DataElementType.FrequencyParameter:
                    return new FrequencyDataElement(defVal, accuracy, nanAllowed, minVal, maxVal);
                case DataElementType.AmplitudeParameter:
                    return new DbmDataElement(defVal, accuracy, nanAllowed, minVal, maxVal);
                case DataElementType.RelativeAmplitudeParameter:
                    return new FixedUnitDataElement(defVal, typeof(RelativeAmplitudeUnit), accuracy, nanAllowed, minVal, maxVal);
                case DataElementType.TimeParameter:
                    return new TimeDataElement(defVal, accuracy, nanAllowed, minVal, maxVal);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Helper function for building the Scpi Node with inputOutput data element
        /// </summary>
        private static ScpiNode CreateScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, DoubleDataElement inputOutputDataElement, ListDataElement dummyDataElement, ListDataElement minMaxDefDataElement) {
            // parameter for "MIN|MAX|DEF" option
            EnumDataElement minMaxDefDataElement1 = new EnumDataElement(QueryParameterValue.DEF);
            // A single EnumParameter instance is shared as both the input and the output parameter
            // of the query list.
            EnumParameter minMaxDefParameter = new EnumParameter(minMaxDefDataElement1);

            // the SCPI list parameter handles the number of items required
            ListParameter queryListParameter = new ListParameter(minMaxDefDataElement);
            queryListParameter.EnableAsciiListInput = true;
            queryListParameter.EnableBlockInput = false;
            queryListParameter.InputParameter = minMaxDefParameter;
            // The query list is optional, so a query with no MIN/MAX/DEF arguments is accepted and
            // the delegate receives an empty list.
            queryListParameter.IsOptional = true;
            queryListParameter.OutputParameter = minMaxDefParameter;

            
            ScpiNumericParameter inputDoubleParameter = new ScpiNumericParameter(inputOutputDataElement);
            // DefaultEnabled lets a list element be given as DEF, which resolves to the pinned
            // default value.
            inputDoubleParameter.DefaultEnabled = true;

            // the SCPI list parameter handles the number of items required
            ListParameter commandListParameter = new ListParameter(dummyDataElement);
            commandListParameter.EnableAsciiListInput = true;
            // Only comma-separated ASCII lists are accepted, and block data is rejected. The
            // response is also written in ASCII.
            commandListParameter.EnableBlockInput = false;
            commandListParameter.InputParameter = inputDoubleParameter;
            commandListParameter.OutputFormat = ListResponseFormat.Ascii;
            commandListParameter.OutputParameter = inputDoubleParameter;

            // set up the command, we need to associate our UIAction (proxy function) with the command
            // instead of curating ambibuity through separate commands for query responses and command configurations, we unify the dummy data element
            // and have the command proxy function decide if the arg sent was a query or a command configuration
            ScpiCommand myScpiCommand = new ScpiCommand(new ScpiParameter[] { commandListParameter }, commandUIAction);
            // The query reuses the command's list parameter as its response, so a query answer has
            // the same element type, range and format as a command argument.
            ScpiQuery myScpiQuery = new ScpiQuery(new ScpiParameter[] { queryListParameter }, queryUIAction, new ScpiParameter[] { commandListParameter });

            return new ScpiNode(nodeName, myScpiCommand, myScpiQuery);
        }

        private static ScpiNode CreateScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, IntDataElement inputOutputDataElement, ListDataElement dummyDataElement, ListDataElement minMaxDefDataElement) {
            // parameter for "MIN|MAX|DEF" option
            EnumDataElement minMaxDefDataElement1 = new EnumDataElement(QueryParameterValue.DEF);
            // Same layout as the double version, but the numeric parameter is typed as int.
            EnumParameter minMaxDefParameter = new EnumParameter(minMaxDefDataElement1);

            // the SCPI list parameter handles the number of items required
            ListParameter queryListParameter = new ListParameter(minMaxDefDataElement);
            queryListParameter.EnableAsciiListInput = true;
            queryListParameter.EnableBlockInput = false;
            queryListParameter.InputParameter = minMaxDefParameter;
            queryListParameter.IsOptional = true;
            queryListParameter.OutputParameter = minMaxDefParameter;

            ScpiNumericParameter<int> inputIntParameter = new ScpiNumericParameter<int>(inputOutputDataElement);
            inputIntParameter.DefaultEnabled = true;
            
            // the SCPI list parameter handles the number of items required
            ListParameter commandListParameter = new ListParameter(dummyDataElement);
            commandListParameter.EnableAsciiListInput = true;
            commandListParameter.EnableBlockInput = false;
            commandListParameter.InputParameter = inputIntParameter;
            commandListParameter.OutputFormat = ListResponseFormat.Ascii;
            commandListParameter.OutputParameter = inputIntParameter;

            // set up the command, we need to associate our UIAction (proxy function) with the command
            // instead of curating ambibuity through separate commands for query responses and command configurations, we unify the dummy data element
            // and have the command proxy function decide if the arg sent was a query or a command configuration
            ScpiCommand myScpiCommand = new ScpiCommand(new ScpiParameter[] { commandListParameter }, commandUIAction);
            ScpiQuery myScpiQuery = new ScpiQuery(new ScpiParameter[] { queryListParameter }, queryUIAction, new ScpiParameter[] { commandListParameter });

            return new ScpiNode(nodeName, myScpiCommand, myScpiQuery);
        }

        private static ScpiNode CreateScpiNode(string nodeName, CommandUIAction commandUIAction, QueryUIAction queryUIAction, BooleanDataElement inputOutputDataElement, ListDataElement dummyDataElement) {
            // we don't support "MIN|MAX|DEF" for this

            BoolParameter boolParameter = new BoolParameter(inputOutputDataElement);

            // the SCPI list parameter handles the number of items required
            ListParameter commandListParameter = new ListParameter(dummyDataElement);
            commandListParameter.EnableAsciiListInput = true;
            commandListParameter.EnableBlockInput = false;
            commandListParameter.InputParameter = boolParameter;
            commandListParameter.OutputFormat = ListResponseFormat.Ascii;
            commandListParameter.OutputParameter = boolParameter;

            // set up the command, we need to associate our UIAction (proxy function) with the command
            // instead of curating ambibuity through separate commands for query responses and command configurations, we unify the dummy data element
            // and have the command proxy function decide if the arg sent was a query or a command configuration
            ScpiCommand myScpiCommand = new ScpiCommand(new ScpiParameter[] { commandListParameter }, commandUIAction);

            // A null parameter array means the query takes no arguments; its answer is formatted
            // by the command's bool list parameter.
            ScpiQuery myScpiQuery = new ScpiQuery(null, queryUIAction, new ScpiParameter[] { commandListParameter });

            return new ScpiNode(nodeName, myScpiCommand, myScpiQuery);
        }
    }
}
