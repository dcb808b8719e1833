/*
 * Adds a TRACe:FAIL query under :CALCulate, optionally below a measurement node. The query's
 * numeric suffix selects the trace passed to the query delegate, and the delegate's boolean result
 * is returned to the caller.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

namespace BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators
{
	/// <summary>
	/// Adds ":CALCulate:TRACe:FAIL" query to the tree
	/// and attach it to the TraceFailQuery delegates.
	/// </summary>
	class SpidermanTraceCreator
	{
		private readonly string _measNode;
		private readonly ScpiTree _scpiTree;
		private readonly NumericSuffixDataElement _numericSuffixDataElement;

		public SpidermanTraceCreator(ScpiTree scpiTree, string measNode, int numOfLimitLine)
		{
			// A node name such as "SEM" becomes "SEM:", giving ":CALCulate:SEM:TRACe"; a null or
			// empty name gives ":CALCulate:TRACe".
			_measNode = (String.IsNullOrEmpty(measNode)) ? String.Empty : measNode + ":";
			_scpiTree = scpiTree;
			NumericSuffixDataElement ns = null;
			// Reuses the suffix of an existing TRACe node so every query below it shares one
			// suffix element; only a newly added node gets a new element built from
			// numOfLimitLine.
			var d = _scpiTree.FindNode(":CALCulate:" + _measNode + "TRACe");
			if (d != null)
			{
				ns = d.NumericSuffix;
			}
			else
			{
				d = _scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "TRACe", null, null);
				ns = new NumericSuffixDataElement(numOfLimitLine);
				d.NumericSuffix = ns;
			}
			_numericSuffixDataElement = ns;
		}

		public void CreateTraceFailCommand(Delegate queryCommand)
		{
			var traceFailBoolParameter = new BooleanDataElement(false);
			var traceFailBoolPar = new BoolParameter(traceFailBoolParameter);
			var action = new QueryUIAction(queryCommand, traceFailBoolParameter,
				new IScpiSetting[] { _numericSuffixDataElement });
			var qry = new ScpiQuery(null, action, new ScpiParameter[] { traceFailBoolPar });
			_scpiTree.AddNodeToRoot(":CALCulate:" + _measNode + "TRACe:FAIL", null, qry);
		}
	}
}
