/*
 * Adds DATA, DATA:DELete and COUNt nodes under the measured and calibration ENR TABLe nodes that
 * already exist in the SCPI tree. DATA set and query, and COUNt, go to the INoiseFigureENR helper
 * taken from the measurement's interface dictionary. DELete works on the data dictionary instead,
 * clearing both the value list and the frequency list of a table through
 * NoiseFigureFunctions.ClearTable. One list parameter, one data element and one count element are
 * built once and shared by the nodes of both tables.
 */
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.GPSA;

namespace BriroDor.Measurements.NoiseFigure
{
    public class ENRTableScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        /// <summary>
        /// Measurement whose InterfaceDictionary supplies the ENR helper, kept from construction
        /// until Generate runs.
        /// </summary>
        private NoiseFigureMeasurement m_Meas;
        public ENRTableScpiGenerator(BriroDor.InstInterfaces.IDataDictionary dic, NoiseFigureMeasurement theMeas)
            : base(dic)
        {
            m_Meas = theMeas;
        }

        public override void Generate(ScpiTree tree)
        {
            // The ENR tables are filled, read and counted through the measurement's ENR helper;
            // the TABLe nodes already hold the ID and SERial commands.
            INoiseFigureENR enr = (INoiseFigureENR)m_Meas.InterfaceDictionary[typeof(INoiseFigureENR)];
            // Both TABLe nodes are looked up by their short-form paths and must already exist,
            // since children are added to them below.
            ScpiNode measTableNode = tree.FindNode(":SENS:NFIG:CORR:ENR:MEAS:TABL");
            ScpiNode calTableNode = tree.FindNode(":SENS:NFIG:CORR:ENR:CAL:TABL");

            // One data element and list parameter serve the DATA command and query of both tables,
            // so every ENR list passes through this same element.
            ListDataElement dataElem = new ListDataElement(new ListValue(new double[0]));
            // Each list entry is parsed and printed through valueParam, which uses fixed accuracy
            // 3.
            DoubleDataElement doubleElem = new DoubleDataElement(0, AccuracyFactory.Fixed(3));
            IntDataElement countElem = new IntDataElement(0);
            DecimalNumericParameter valueParam = new DecimalNumericParameter(doubleElem);
            ListParameter listParam = new ListParameter(dataElem);
            DecimalNumericParameter<int> countParam = new DecimalNumericParameter<int>(countElem);
            // Lists are taken only as ASCII comma-separated numbers, with block input turned off,
            // and replies are written as decimal text.
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Decimal;
            listParam.BlockElementType = typeof(byte);
            listParam.InputParameter = valueParam;
            listParam.OutputParameter = valueParam;

            // The command hands the parsed list to FillENRMeasTable, and the query fills dataElem
            // from QueryENRMeasTable.
            ScpiNode measDataNode = new ScpiNode("DATA",
                new ScpiCommand(new ScpiParameter[] { listParam }, new CommandUIAction((SetListDelegate)enr.FillENRMeasTable, (Delegate)null, null, dataElem)),
                new ScpiQuery(null, new QueryUIAction((GetListDelegate)enr.QueryENRMeasTable, dataElem, null), listParam));
            measTableNode.AddChild(measDataNode);
            ScpiNode calDataNode = new ScpiNode("DATA",
                new ScpiCommand(new ScpiParameter[] { listParam }, new CommandUIAction((SetListDelegate)enr.FillENRCalTable, (Delegate)null, null, dataElem)),
                new ScpiQuery(null, new QueryUIAction((GetListDelegate)enr.QueryENRCalTable, dataElem, null), listParam));
            calTableNode.AddChild(calDataNode);

            // COUNt is query-only and has no command part; each table's count comes from its own
            // helper method.
            measTableNode.AddChild(new ScpiNode("COUNt", null, new ScpiQuery(null, new QueryUIAction(null, (CountTableDelegate)enr.CountMeasTable, countElem, null), countParam)));
            calTableNode.AddChild(new ScpiNode("COUNt", null, new ScpiQuery(null, new QueryUIAction(null, (CountTableDelegate)enr.CountCalTable, countElem, null), countParam)));

            // DELete hangs under DATA, so its full path ends in TABL:DATA:DELete, and it takes no
            // parameters.
            measDataNode.AddChild(new ScpiNode("DELete", new ScpiCommand(null, new CommandUIAction(null, (DeleteTableDelegate)DeleteMeasENRData, null, null)), null));
            calDataNode.AddChild(new ScpiNode("DELete", new ScpiCommand(null, new CommandUIAction(null, (DeleteTableDelegate)DeleteCalENRData, null, null)), null));
        }


        /// <summary>
        /// Clears the measured table's values and frequencies together so the two lists stay the
        /// same length.
        /// </summary>
        private void DeleteMeasENRData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.MeasENRValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.MeasENRFrequencies));
        }
        /// <summary>
        /// Same as the measured case, but for the calibration table's value and frequency lists.
        /// </summary>
        private void DeleteCalENRData()
        {
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.CalENRValues));
            NoiseFigureFunctions.ClearTable(m_Data, m_Data.SafeGet<IListParameter>(NameStrings.CalENRFrequencies));
        }


    }
}
