/*
 * Registers the legacy limit-line SCPI commands, all under the ":CALCulate:<meas>:LLINe" branch of
 * a ScpiTree. The constructor looks up the existing ":CALC:<meas>:LLIN" node, so that node must
 * already be in the tree before this class is created. It also keeps that node's numeric-suffix
 * data element, and every action built here binds to it, so each handler sees the limit-line index
 * typed in the header. Each Create method wraps the caller's delegates in command and/or query
 * actions tied to a data element and then adds the node to the root.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.LogPlot
{
    /// <summary>
    /// Support for legacy limits commands. Not really a part of the LogPlot limit line functionality.
    /// </summary>
    internal class LegacyCommandCreator
    {
        private readonly string _measNode;
        private readonly ScpiTree _scpiTree;
        private readonly ScpiNode _commandHeader;
        private readonly NumericSuffixDataElement _numericSuffixDataElement;

        public LegacyCommandCreator(ScpiTree scpiTree, string measNode)
        {
            // A non-empty measNode gets a trailing colon, so "SAN" gives ":CALC:SAN:LLIN". A null
            // or empty measNode gives ":CALC:LLIN" with no empty level in the path.
            _measNode = string.IsNullOrEmpty(measNode) ? string.Empty : measNode + ":";
            _scpiTree = scpiTree;
            _commandHeader = scpiTree.FindNode(":CALC:" + _measNode +"LLIN");
            // One shared suffix element for all commands below; the header's numeric suffix
            // becomes the limit-line index passed to each delegate.
            _numericSuffixDataElement = _commandHeader.NumericSuffix;
        }

        public void CreateBuildFromTraceCommand(Delegate deviceActionMethod)
        {
            // Trace1 is only the starting value; the element is overwritten with the parsed enum
            // before the action runs.
            var cmdParam = new EnumDataElement(FrequencyScan.TraceWOAll.Trace1);
            var eParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(cmdParam);

            // The action gets the shared suffix element and the trace element, so the delegate
            // receives both the line index and the chosen trace.
            var cmdAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, cmdParam);

            var command = new ScpiCommand(new ScpiParameter[]
            {
                eParam
            }, cmdAction);

            // BUILd is command-only; no query is registered.
            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:BUILd", command, null);
        }

        public void CreateTitleCommand(HppCclUtil.Delegate_int_string cmdFunction, HppCclUtil.str_Delegate_int queryCommand)
        {
            // Can't use the CclUtil version, because it's expecting non-negative indexes
            // In this case, 0 is a special index that needs to not be checked. 
            ScpiCommand cmd;
            ScpiQuery query;
            // Builds both the command and the query through out parameters, both keyed on the
            // shared suffix element rather than a checked index.
            HppCclUtil.StringParmArray(cmdFunction, 300, "", _numericSuffixDataElement, queryCommand, out cmd, out query);

            // Adds the bare TITLe node first, then TITLe:DATA with the handlers, so the
            // intermediate header exists as its own node.
            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:TITLe");
            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:TITLe:DATA", cmd, query);
        }

        public void CreateCommentCommand(HppCclUtil.Delegate_int_string cmdFunction, HppCclUtil.str_Delegate_int queryCommand)
        {
            // Can't use the CclUtil version, because it's expecting non-negative indexes
            // In this case, 0 is a special index that needs to not be checked. 
            ScpiCommand cmd;
            ScpiQuery query;
            HppCclUtil.StringParmArray(cmdFunction, 300, "", _numericSuffixDataElement, queryCommand, out cmd, out query);

            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:COMMent", cmd, query);
        }

        public void CreateLimitFailCommand(Delegate queryCommand)
        {
            // Holds the boolean result the query delegate returns; false is only the initial
            // value.
            var boolDataElem = new BooleanDataElement(false);
            var cmdParam = new Keysight.Ccl.Api.UI.Scpi.BoolParameter(boolDataElem);
            var qAction = new QueryUIAction(queryCommand, boolDataElem, _numericSuffixDataElement);

            // FAIL is query-only, and the bool parameter describes how the response is formatted.
            var query = new ScpiQuery(null, qAction, cmdParam);

            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:FAIL", null, query);
        }

        public void CreateLegacyDataCommand(Delegate deviceActionMethod, Delegate queryDelegate, ListDataElement dataElem, ListParameter listParam)
        {
            // The same list element is used by the command here and the query below, so setting
            // and reading DATA go through one element.
            var cmdAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, dataElem);
            var cmd = new ScpiCommand(new ScpiParameter[]
            {
                listParam
            }, cmdAction);

            var qAction = new QueryUIAction(queryDelegate, dataElem, _numericSuffixDataElement);
            var query = new ScpiQuery(null, qAction, listParam);

            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:DATA", cmd, query);
        }

        public void CreateLegacyMergeCommand(Delegate deviceActionMethod, ListDataElement dataElem, ListParameter listParam)
        {
            var cmdAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, dataElem);
            var cmd = new ScpiCommand(new ScpiParameter[]
            {
                listParam
            }, cmdAction);

            // MERGe is command-only and reuses the caller's list element and parameter.
            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:DATA:MERGe", cmd, null);
        }

        public void CreateLegacyControlModeCommand(Delegate deviceActionMethod, Delegate queryDelegate)
        {
            // None is the initial value; this element is both the parsed command argument and the
            // source for the query response.
            var cmdParam = new EnumDataElement(Keysight.Ccl.Api.Utils.LimitControlMode.None);
            var eParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(cmdParam);

            var cmdAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, cmdParam);

            var command = new ScpiCommand(new ScpiParameter[]
            {
                eParam
            }, cmdAction);

            var qAction = new QueryUIAction(queryDelegate, cmdParam, _numericSuffixDataElement);
            var query = new ScpiQuery(null, qAction, eParam);

            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:CMODe", command, query);
        }

        // Could possible go back to LimitCommandsCallbacks once this copy functionality is implemented into HW layer,
        // but that doesn't appear very likely.
        public void CreateLimitLineCopyCommand(Delegate deviceActionMetho)
        {
            // Starts at 1; the parsed integer replaces it before the delegate is called.
            var deDataElem = new IntDataElement(1);
            var nnParameter = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int>(deDataElem);
            var cmdAction = new CommandUIAction(deviceActionMetho, null, _numericSuffixDataElement, deDataElem);
            var command = new ScpiCommand(new ScpiParameter[]
            {
                nnParameter
            }, cmdAction);

            // COPY is command-only; the delegate gets the suffix index and the integer argument.
            _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:COPY", command, null);
        }

    }
}
