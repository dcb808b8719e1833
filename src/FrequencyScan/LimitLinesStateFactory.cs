/*
 * Provides limit-line state for the frequency-scan measurement on top of EmiLimitsStateFactory and
 * wires SCPI commands to it. The constructor registers an immediate action that runs the
 * measurement's UpdateDeltaLimits. ConnectSpiderman then adds two boolean fail queries to a SCPI
 * tree, one indexed by limit line and one by trace. Each query passes the node's numeric suffix to
 * a query method on the measurement.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    [DesignerCategory("")]
	public class LimitLinesStateFactory : EmiLimitsStateFactory
	{
	    private FreqScanMeasurement m_meas;
        private ImmediateAction m_updateDeltaLimits;

        public LimitLinesStateFactory(IMeasurement theMeas):base(theMeas.DataDictionary,theMeas.ScpiName)
		{
            // The cast throws InvalidCastException if any IMeasurement other than a
            // FreqScanMeasurement is passed in.
            m_meas = (FreqScanMeasurement)theMeas;

            m_updateDeltaLimits = new ImmediateAction();
            m_data.Add(NameStrings.UpdateDeltaLimits, m_updateDeltaLimits);
            m_updateDeltaLimits.CallbackDelegate = (System.Action)m_meas.UpdateDeltaLimits;
            // With a node name of FSCan, for example, the command becomes
            // :CALCulate:FSCan:SLISt:LDELta:UPDate.
            SetScpiCommand(m_updateDeltaLimits, ":CALCulate:" + m_measNode + ":SLISt:LDELta:UPDate");
        }

        public void ConnectSpiderman(ScpiTree tree)
        {
            ConnectSpidermanLegacy(tree);
            ConnectSpidermanTrace(tree);
        }

        /// <summary>
        /// Spiderman
        /// </summary>
        private void ConnectSpidermanLegacy(ScpiTree tree)
        {
            //  :LLINE<n>:FAIL? (<TraceOption>)
            ScpiNode node = tree.FindNode(":CALCulate:FSCan:LLINe");
            // The legacy limit query borrows the numeric suffix of the existing node at a path
            // with FSCan fixed in it, rather than one built from m_measNode.
            NumericSuffixDataElement suffix = node.NumericSuffix;

            BooleanDataElement b = new BooleanDataElement(false);
            BoolParameter outputParam = new BoolParameter(b);              // returns false or true

            // The action reads the integer from the suffix, calls QueryLimitFail with it and
            // stores the result in b. outputParam wraps b, which is how the query reports that
            // result.
            var action = new QueryUIAction(new System.Func<int, bool>(m_meas.QueryLimitFail), b, suffix);
            ScpiQuery query = new ScpiQuery(null, action, outputParam);
            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":LLINe:FAIL", null, query);
        }

        /// <summary>
        /// Spiderman
        /// </summary>
        private void ConnectSpidermanTrace(ScpiTree tree)
        {
            //  :TRACe<n>:FAIL? (<TraceOption>)
            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":TRACe",null,null);
            // The TRACe node is added with no query first so it can be found here and given its
            // own numeric suffix.
            ScpiNode node = tree.FindNode(":CALCulate:" + m_measNode + ":TRACe");

            NumericSuffixDataElement suffix = new NumericSuffixDataElement(3);
            // The same suffix object is handed to the action below, so the number typed after
            // TRACe reaches QueryTraceFail.
            node.NumericSuffix = suffix;

            BooleanDataElement b = new BooleanDataElement(false);
            BoolParameter outputParam = new BoolParameter(b);              // returns false or true

            var action = new QueryUIAction( new System.Func<int,bool>(m_meas.QueryTraceFail), b, suffix);
            ScpiQuery query = new ScpiQuery(null, action, outputParam);
            tree.AddNodeToRoot(":CALCulate:" + m_measNode + ":TRACe:FAIL", null, query);
        }
    }
}
