/*
 * Builds SCPI limit-line branches (upper, lower and control data plus point-count and fail
 * queries) on an existing SCPI tree, under either the LIMit or the LLINe header of one measurement
 * node. The constructor finds that header once and keeps its numeric suffix element, which every
 * command and query built later shares so each handler receives the addressed limit index. The
 * Add*Node methods reuse or create the UPPer, LOWer and CONTrol branches, and must run before the
 * matching Create*DataCommand, which attaches a [DATA] child to that stored branch. The points and
 * fail builders instead add query-only paths from the tree root.
 */
using System;
using BriroDor.MacUtilities;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

namespace BriroDor.Measurements.StateFactories
{
    class SpidermanStandardCreator
    {
        private readonly string _measNode;
        private readonly ScpiTree _scpiTree;
        private readonly ScpiNode _commandHeader;
        private readonly NumericSuffixDataElement _numericSuffixDataElement;
        /// <summary>
        /// Chooses LLINe over LIMit for every path this instance finds or adds.
        /// </summary>
        private bool _useLlineAsLimitNode;

        private ScpiNode _limitControlNode;
        private ScpiNode _limitUpperNode;
        private ScpiNode _limitLowerNode;

        /// <summary>
        /// The header must already exist in the tree, because its numeric suffix is read straight
        /// from the FindNode result.
        /// </summary>
        public SpidermanStandardCreator(ScpiTree scpiTree, string measNode, bool useLlineAsLimitNode = false)
        {
            _useLlineAsLimitNode = useLlineAsLimitNode;
            // Normalises the node to a trailing colon so it splices into paths: "C1" gives
            // ":CALC:C1:LIM", while null or empty gives ":CALC:LIM".
            _measNode = string.IsNullOrEmpty(measNode) ? string.Empty : measNode + ":";
            _scpiTree = scpiTree;
            _commandHeader = _useLlineAsLimitNode ? scpiTree.FindNode(":CALC:" + _measNode + "LLIN") : scpiTree.FindNode(":CALC:" + _measNode + "LIM");
            _numericSuffixDataElement = _commandHeader.NumericSuffix;
        }

        public void AddUpperNode()
        {
            // Reuses an UPPer branch that is already in the tree, so calling this for a tree that
            // has one does not add a duplicate child.
            _limitUpperNode = _useLlineAsLimitNode ? _scpiTree.FindNode(":CALC:" + _measNode + "LLIN:UPP") : _scpiTree.FindNode(":CALC:" + _measNode + "LIM:UPP");
            if (_limitUpperNode == null)
            {
                _limitUpperNode = new ScpiNode("UPPer");
                _commandHeader.AddChild(_limitUpperNode);
            }
        }

        public void AddLowerNode()
        {
            // Same reuse-or-create rule as the upper branch, for LOWer.
            _limitLowerNode = _useLlineAsLimitNode ? _scpiTree.FindNode(":CALC:" + _measNode + "LLIN:LOW") : _scpiTree.FindNode(":CALC:" + _measNode + "LIM:LOW");
            if (_limitLowerNode == null)
            {
                _limitLowerNode = new ScpiNode("LOWer");
                _commandHeader.AddChild(_limitLowerNode);
            }
        }

        public void AddControlNode()
        {
            // Same reuse-or-create rule, for CONTrol.
            _limitControlNode = _useLlineAsLimitNode ? _scpiTree.FindNode(":CALC:" + _measNode + "LLIN:CONT") : _scpiTree.FindNode(":CALC:" + _measNode + "LIM:CONT");
            if (_limitControlNode == null)
            {
                _limitControlNode = new ScpiNode("CONTrol");
                _commandHeader.AddChild(_limitControlNode);
            }
        }

        /// <summary>
        /// Needs AddUpperNode first; the new [DATA] child goes under the branch it stored.
        /// </summary>
        public void CreateUpperDataCommand(Delegate deviceActionMethod, Delegate queryCommand, ListDataElement dataElem, ListParameter listParam)
        {
            // The set action receives the limit suffix and the parsed list through dataElem.
            CommandUIAction cUIAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, dataElem);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { listParam }, cUIAction);
            // The query shares dataElem with the command, so set and query pass list values
            // through the same element.
            QueryUIAction qUIAction = new QueryUIAction(queryCommand, dataElem, _numericSuffixDataElement);
            ScpiQuery query = new ScpiQuery(null, qUIAction, listParam);
            ScpiNode final = new ScpiNode("[DATA]", command, query);
            _limitUpperNode.AddChild(final);
        }

        /// <summary>
        /// Needs AddLowerNode first; mirrors the upper data command under LOWer.
        /// </summary>
        public void CreateLowerDataCommand(Delegate deviceActionMethod, Delegate queryCommand, ListDataElement dataElem, ListParameter listParam)
        {
            CommandUIAction cUIAction = new CommandUIAction(deviceActionMethod, null, _numericSuffixDataElement, dataElem);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { listParam }, cUIAction);
            QueryUIAction qUIAction = new QueryUIAction(queryCommand, dataElem, _numericSuffixDataElement);
            ScpiQuery query = new ScpiQuery(null, qUIAction, listParam);
            ScpiNode final = new ScpiNode("[DATA]", command, query);
            _limitLowerNode.AddChild(final);
        }

        /// <summary>
        /// Query-only: no set command is built, so the point count can be read but not written.
        /// </summary>
        public void CreateControlPointsCommand(Delegate queryCommand, IntDataElement dataElement, DecimalNumericParameter<int> numericParam)
        {
            var limitQuery = new QueryUIAction(queryCommand, dataElement, _numericSuffixDataElement);
            var controlPointsScpiQuery = new ScpiQuery(null, limitQuery, numericParam);

            if (_useLlineAsLimitNode)
            {
                // Long-form keywords are used here because the path is added from the root, not
                // under the header found in the constructor.
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:CONTrol:POINts", null, controlPointsScpiQuery);
            }
            else
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LIMit:CONTrol:POINts", null, controlPointsScpiQuery);
            }
        }

        public void CreateUpperPointsCommand(Delegate queryCommand, IntDataElement dataElement, DecimalNumericParameter<int> numericParam)
        {
            var limitQuery = new QueryUIAction(queryCommand, dataElement, _numericSuffixDataElement);
            var upperPointsScpiQuery = new ScpiQuery(null, limitQuery, numericParam);

            if (_useLlineAsLimitNode)
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:UPPer:POINts", null, upperPointsScpiQuery);
            }
            else
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LIMit:UPPer:POINts", null, upperPointsScpiQuery);
            }
        }

        public void CreateLowerPointsCommand(Delegate queryCommand, IntDataElement dataElement, DecimalNumericParameter<int> numericParam)
        {
            var limitQuery = new QueryUIAction(queryCommand, dataElement, _numericSuffixDataElement);
            var lowerPointsScpiQuery = new ScpiQuery(null, limitQuery, numericParam);

            if (_useLlineAsLimitNode)
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:LOWer:POINts", null, lowerPointsScpiQuery);
            }
            else
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LIMit:LOWer:POINts", null, lowerPointsScpiQuery);
            }
        }

        /// <summary>
        /// The answer goes through a new Boolean element that starts false, so each call gets its
        /// own element rather than one shared with other queries.
        /// </summary>
        public void CreateLimitFailCommand(Delegate queryCommand)
        {
            var limitFailData = new BooleanDataElement(false);
            var limitFailParam = new BoolParameter(limitFailData);
            // Bound to the numeric suffix, so the delegate can tell which limit's fail state is
            // asked for.
            var limitFailQUIAction = new QueryUIAction(queryCommand, limitFailData, _numericSuffixDataElement);
            var limitFailQuery = new ScpiQuery(null, limitFailQUIAction, limitFailParam);

            if (_useLlineAsLimitNode)
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LLINe:FAIL", null, limitFailQuery);
            }
            else
            {
                _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "LIMit:FAIL", null, limitFailQuery);
            }
        }
    }
}
