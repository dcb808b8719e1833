/*
 * Creates TABLe nodes under the before-DUT and after-DUT loss correction nodes, then adds DATA,
 * DATA:DELete and COUNt to each. DATA set and query convert between the flat SCPI list and a pair
 * of frequency and value lists in the data dictionary through NoiseFigureFunctions. COUNt reports
 * the length of the frequency list, and DELete clears both lists. The two tables share one list
 * parameter and data element and differ only in the handlers they call. The DELete nodes are added
 * last because they are found by a full path that ends in the DATA nodes created earlier.
 */
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Types;
using System;
using BriroDor.GPSA;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.NoiseFigure
{
    public class LossTableScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        public LossTableScpiGenerator(BriroDor.InstInterfaces.IDataDictionary dic)
            : base(dic)
        {

        }

        public override void Generate(ScpiTree tree)
        {
            // The TABLe nodes are created here with no command or query of their own and only
            // group the children added below.
            ScpiNode lossBeforeTableNode = tree.FindNode(":SENS:NFIG:CORR:LOSS:BEF").AddChild(new ScpiNode("TABLe", null));
            ScpiNode lossAfterTableNode = tree.FindNode(":SENS:NFIG:CORR:LOSS:AFT").AddChild(new ScpiNode("TABLe", null));

            CommandUIAction setCommandAction;
            ScpiCommand setCommand;
            QueryUIAction getQueryAction;
            ScpiQuery getQuery;

            // One data element and list parameter serve DATA on both tables, so every loss list
            // passes through this same element.
            ListDataElement dataElem = new ListDataElement(new ListValue(new double[0]));
            // List entries are parsed and printed with fixed accuracy 3.
            DoubleDataElement doubleElem = new DoubleDataElement(0, AccuracyFactory.Fixed(3));
            IntDataElement countElem = new IntDataElement(0);
            DecimalNumericParameter freqParam = new DecimalNumericParameter(doubleElem);
            ListParameter listParam = new ListParameter(dataElem);
            DecimalNumericParameter<int> countParam = new DecimalNumericParameter<int>(countElem);
            // Lists are taken only as ASCII numbers, with block input off, and replies are written
            // as decimal text.
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Decimal;
            listParam.BlockElementType = typeof(byte);
            listParam.InputParameter = freqParam;
            listParam.OutputParameter = freqParam;


            // Before-DUT DATA: the command fills the stored table from the parsed list, and the
            // query rebuilds the list from storage.
            setCommandAction = new CommandUIAction((SetListDelegate)FillLossBeforeTable, (Delegate)null, null, dataElem);
            setCommand = new ScpiCommand(new ScpiParameter[] { listParam }, setCommandAction);
            getQueryAction = new QueryUIAction((GetListDelegate)QueryLossBeforeTable, dataElem, null);
            getQuery = new ScpiQuery(null, getQueryAction, listParam);
            lossBeforeTableNode.AddChild(new ScpiNode("DATA", setCommand, getQuery));

            setCommandAction = new CommandUIAction((SetListDelegate)FillLossAfterTable, (Delegate)null, null, dataElem);
            setCommand = new ScpiCommand(new ScpiParameter[] { listParam }, setCommandAction);
            getQueryAction = new QueryUIAction((GetListDelegate)QueryLossAfterTable, dataElem, null);
            getQuery = new ScpiQuery(null, getQueryAction, listParam);
            lossAfterTableNode.AddChild(new ScpiNode("DATA", setCommand, getQuery));

            // The COUNt nodes are query-only and read the length of their table's frequency list.
            getQueryAction = new QueryUIAction(null, (CountTableDelegate)CountLossBeforeTable, countElem, null);
            getQuery = new ScpiQuery(null, getQueryAction, countParam);
            lossBeforeTableNode.AddChild(new ScpiNode("COUNt", null, getQuery));
            getQueryAction = new QueryUIAction(null, (CountTableDelegate)CountLossAfterTable, countElem, null);
            getQuery = new ScpiQuery(null, getQueryAction, countParam);
            lossAfterTableNode.AddChild(new ScpiNode("COUNt", null, getQuery));

            // DELetes
            lossBeforeTableNode = tree.FindNode(":SENS:NFIG:CORR:LOSS:BEF:TABL:DATA");
            // This lookup returns the DATA nodes added above, so it only works after those nodes
            // exist.
            lossAfterTableNode = tree.FindNode(":SENS:NFIG:CORR:LOSS:AFT:TABL:DATA");
            // DELete takes no parameters and only runs the clear handler.
            setCommandAction = new CommandUIAction(null, (DeleteTableDelegate)DeleteLossBeforeData, null, null);
            setCommand = new ScpiCommand(null, setCommandAction);
            lossBeforeTableNode.AddChild(new ScpiNode("DELete", setCommand, null));
            setCommandAction = new CommandUIAction(null, (DeleteTableDelegate)DeleteLossAfterData, null, null);
            setCommand = new ScpiCommand(null, setCommandAction);
            lossAfterTableNode.AddChild(new ScpiNode("DELete", setCommand, null));
        }

        /// <summary>
        /// Values and frequencies are cleared together so the two lists stay the same length.
        /// </summary>
        private void DeleteLossBeforeData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies));
        }
        private void DeleteLossAfterData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies));
        }

       
        /// <summary>
        /// Splits the flat SCPI list into the before-DUT frequency and value lists, passing true
        /// through to FillTableFromListValue.
        /// </summary>
        private void FillLossBeforeTable(ListValue lv)
        {
            NoiseFigureFunctions.FillTableFromListValue(lv, m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies), m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues), true);
        }
        /// <summary>
        /// Interleaves the stored frequency and value lists back into one flat list for the query
        /// reply.
        /// </summary>
        private ListValue QueryLossBeforeTable()
        {
            return NoiseFigureFunctions.CreateListValueFromTable(m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies), m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues));
        }
        private void FillLossAfterTable(ListValue lv)
        {
            NoiseFigureFunctions.FillTableFromListValue(lv, m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies), m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues), true);
        }
        private ListValue QueryLossAfterTable()
        {
            return NoiseFigureFunctions.CreateListValueFromTable(m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies), m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues));
        }

        /// <summary>
        /// Only the frequency list is read, so the count assumes the value list has the same
        /// length.
        /// </summary>
        private int CountLossBeforeTable()
        {
            return m_Data.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies).Value.Length;
        }
        private int CountLossAfterTable()
        {
            return m_Data.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies).Value.Length;
        }

    }
}
