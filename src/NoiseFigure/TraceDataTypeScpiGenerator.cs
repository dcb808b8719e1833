/*
 * Exposes DISPlay:NFIGure:DATA:TRACe<n>[:RESult], which sets or queries the data type shown on a
 * trace. The numeric suffix on TRACe carries the trace number to both handlers. The handlers map
 * that number to the Trace1DataType, Trace2DataType or MeterViewTraceDataType entry in m_Data.
 */
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// This class generates scpi node for trace data types.
    /// </summary>
    public class TraceDataTypeScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        #region Delegates
        /// <summary>
        /// The trace number comes first, taken from the TRACe suffix, and the data type second.
        /// </summary>
        private delegate NFTraceDataType GetTraceDataTypeDelegate(int trace);
        private delegate void SetTraceDataTypeDelegate(int trace, NFTraceDataType type);
        #endregion

        #region Methods
        public TraceDataTypeScpiGenerator(IDataDictionary dic) : base(dic)
        {
        }

        public override void Generate(ScpiTree tree)
        {
            EnumDataElement eData = new EnumDataElement(NFTraceDataType.NoiseFigure);
            //A Wpf presentation has a third trace for the meter view.
            NumericSuffixDataElement traceData = NoiseFigureFunctions.IsWpfPresentation()
                ? new NumericSuffixDataElement(3)
                : new NumericSuffixDataElement(2);

            #region Create Accept and Reply methods.

            SetTraceDataTypeDelegate accept = new SetTraceDataTypeDelegate(SetTraceDataType);
            // The arguments are passed as trace then data type, matching the parameter order of
            // SetTraceDataType.
            CommandUIAction command = new CommandUIAction(null, accept, null, traceData, eData);

            GetTraceDataTypeDelegate reply = new GetTraceDataTypeDelegate(GetTraceDataType);
            QueryUIAction query = new QueryUIAction(null, reply, eData, traceData);

            EnumParameter eParam = new EnumParameter(eData);

            ScpiCommand acceptScpiCommand = new ScpiCommand(new ScpiParameter[] { eParam }, command);
            // The query has no input parameters because the trace number comes from the suffix;
            // eParam holds the returned data type.
            ScpiQuery scpiQuery = new ScpiQuery(new ScpiParameter[] { }, query, eParam);

            #endregion

            #region FIND NODES
            ScpiNode traceNode = new ScpiNode("TRACe", (ScpiCommand)null, (ScpiQuery)null);
            ScpiNode resultNode = new ScpiNode("[RESult]", acceptScpiCommand, scpiQuery);

            // Attaching the suffix element here is what lets one node serve every trace number.
            traceNode.NumericSuffix =  traceData;

            traceNode.CustomerVisible = true;
            resultNode.CustomerVisible = true;

            tree.FindNode("DISPlay")
                .FindChild("NFIGure")
                .FindChild("DATA")
                .AddChild(traceNode)
                .AddChild(resultNode);
            #endregion
        }

        /// <summary>
        /// A suffix of 2 writes Trace2DataType and 1 writes Trace1DataType. Any other number, such
        /// as TRAC3, writes the meter view setting.
        /// </summary>
        private void SetTraceDataType(int trace, NFTraceDataType type)
        {
            if (trace == 2)
            {
                IEnumParameter dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
                dataParam.Value = type;
            }
            else if (trace == 1)
            {
                IEnumParameter dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);
                dataParam.Value = type;
            }
            else 
            {
                IEnumParameter dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);
                dataParam.Value = type;
            }
        }

        /// <summary>
        /// Starts from Trace1DataType, so any number other than 2 or 3 reads trace 1. A suffix of 3
        /// reads the meter view setting.
        /// </summary>
        private NFTraceDataType GetTraceDataType(int trace)
        {
            IEnumParameter dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.Trace1DataType);

            if (trace == 2)
            {
                dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.Trace2DataType);
            }
            else if (trace == 3)
            {
                dataParam = m_Data.SafeGet<IEnumParameter>(NameStrings.MeterViewTraceDataType);
            }

            return (NFTraceDataType)dataParam.Value;
        }
        #endregion

    }
}
