/*
 * Builds the measurement's SCPI commands and queries for reading result table columns, switching
 * trace visibility per window, and storing or loading pulse data files. Each registration method
 * finds an existing path with ParameterSetScpiBase.GetScpiNode and hangs new nodes under it. Each
 * node binds its parsed data elements to a UIAction that calls a private handler. Table queries
 * read one column of a parameter array from DataDictionary. File commands hand the filename, a
 * data container type and an index to the ISaveRecallService looked up at call time. Some file
 * nodes are added only when record-and-playback support or the license check allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Serialize;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using SADataDictBase = BriroDor.InstInterfaces.IDataDictionary;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;
namespace BriroDor.Measurements.Pulse
{
	public partial class PulseMeasurement
	{
		//*****************
		//*** PDW
		//*****************
        private static Random _random = new Random(0);
		#region PDW

		#endregion
		//*****************
		//*** Import/Export
		//*****************
		#region Import/Export

        #region Common tables/statistics related

        private static ScpiNode CreateTableMetricQueryNode(string mnemonic, Func<TableMetric, ListValue> func)
        {
            // The same element feeds the enum parameter and the QueryUIAction, so the metric
            // parsed from the query reaches func; TopLevel is its default.
            var metricParameter = new EnumDataElement(TableMetric.TopLevel);
            // The query takes one enum argument and answers with the ListValue that func returns
            // for that metric.
            var funcQuery = new ScpiQuery(new ScpiParameter[] { new EnumParameter(metricParameter) }, new QueryUIAction(func, ScpiListQuery.ListQueryParameter.DataElement, metricParameter), new ScpiParameter[] { ScpiListQuery.ListQueryParameter });

            // The command slot is null, so the node is query-only.
            var table = new ScpiNode(mnemonic, null, funcQuery);

            return table;
        }

        /// <summary>
        /// Builds TABLe with FULL and a STATistics branch holding CURRent and CUMulative; each leaf
        /// reads a different result array key, and STATistics itself answers nothing.
        /// </summary>
        private void AddTableQueries(ScpiNode parent)
        {
            var pulseTable = parent.AddChild(CreateTableMetricQueryNode("TABLe", GetPulseTableColumn));
            pulseTable.AddChild(CreateTableMetricQueryNode("FULL", GetFullPulseTableColumn));

            var statistics = pulseTable.AddChild("STATistics");
            statistics.AddChild(CreateTableMetricQueryNode("CURRent", GetCurrentStatColumn));
            statistics.AddChild(CreateTableMetricQueryNode("CUMulative", GetCumulativeStatColumn));
        }

        private ListValue GetPulseTableColumn(TableMetric metric)
        {
            return GetTableColumn(metric, DataDictionaryProperties.PulseTableResultArray);
        }

        private ListValue GetFullPulseTableColumn(TableMetric metric)
        {
            return GetTableColumn(metric, DataDictionaryProperties.LongPulseTableResultArray);
        }

        private ListValue GetCurrentStatColumn(TableMetric metric)
        {
            return GetTableColumn(metric, DataDictionaryProperties.CurrentStatsTableResultArray);
        }

        private ListValue GetCumulativeStatColumn(TableMetric metric)
        {
            return GetTableColumn(metric, DataDictionaryProperties.CumulativeStatsTableResultArray);
        }

        /// <summary>
        /// DetectedBits is served from a fixed column; any other metric's integer value indexes the
        /// array. An empty column comes back as a single NaN, so the query never returns an empty
        /// list.
        /// </summary>
        private ListValue GetTableColumn(TableMetric metric, string key)
        {
            if (metric == TableMetric.DetectedBits) {
                return GetDemodBitsColumn(key);
            } else {
                var listValue = (ListValue)DataDictionary.SafeGet<IParameterArray>(key)[(int)metric].Value;

                return listValue.Length > 0 ? listValue : new ListValue(new float[] { float.NaN });
            }
        }

        private ListValue GetDemodBitsColumn(string tableKey)
        {
            // This column index is fixed and does not depend on the requested metric.
            var listValue = (ListValue)DataDictionary.SafeGet<IParameterArray>(tableKey)[48].Value;

            // Fewer than two values yield a single NaN; otherwise the floats are converted by
            // PulseAnalysis.ReadAsDoubleValues and returned as doubles.
            if (listValue.Length >= 2) {
                var doubleValues = PulseAnalysis.ReadAsDoubleValues(Enumerable.Cast<float>(listValue));

                return new ListValue(doubleValues.ToArray());
            } else {
                return new ListValue(new float[] { float.NaN });
            }
        }

        #endregion

        #region Trace enable related

        /// <summary>
        /// Registers a [STATe] command and query under WINDow&lt;n&gt;:TRACe&lt;n&gt;, so both the
        /// window and the trace number come from numeric suffixes.
        /// </summary>
        private void AddTraceEnableScpi(ScpiTree tree)
        {
            var nodes = new List<NumericSuffixDataElement>();
            var windowNode = ParameterSetScpiBase.GetScpiNode(tree.Root, ":DISPlay:PULSe:WINDow<9>:TRACe", nodes);
            // GetScpiNode fills nodes with the suffix elements of the path, and the WINDow suffix
            // is taken as the first one.
            var windowSuffix = nodes[0];
            var traceSuffix = new NumericSuffixDataElement(3);
            var enable = new BooleanDataElement(true);
            var parameter = new BoolParameter(enable);

            // Set and get share the same suffix and boolean elements, so the parsed window, trace
            // and state reach the handlers in the argument order listed here.
            var set = new CommandUIAction(new Action<int, int, bool>(SetTraceEnable), null, windowSuffix, traceSuffix, enable);
            var get = new QueryUIAction(new Func<int, int, bool>(GetTraceEnable), enable, windowSuffix, traceSuffix);

            var commands = new ScpiCommand(new ScpiParameter[] { parameter }, set);
            var queries = new ScpiQuery(null, get, new ScpiParameter[] { parameter });

            var trace = new ScpiNode("[STATe]", commands, queries);

            windowNode.AddChild(trace);
            // Attaching traceSuffix to the TRACe node is what makes its numeric suffix reach the
            // handlers.
            windowNode.NumericSuffix = traceSuffix;
        }

        private void SetTraceEnable(int windowNumber, int traceNumber, bool value)
        {
            GetTraceEnableParameter(windowNumber, traceNumber).Value = value;
        }

        private bool GetTraceEnable(int windowNumber, int traceNumber)
        {
            return GetTraceEnableParameter(windowNumber, traceNumber).Value;
        }

        private IBooleanParameter GetTraceEnableParameter(int windowNumber, int traceNumber)
        {
            // SCPI window numbers are 1-based, while the array is 0-based. Example: WINDow2:TRACe3
            // reads element 1 of the ErrorTraceEnabled array.
            return DataDictionary.SafeGet<IBooleanParameterArray>(GetTraceEnableKey(traceNumber))[windowNumber - 1];
        }

        private string GetTraceEnableKey(int traceNumber)
        {
            // Trace 2 and trace 3 have their own keys; trace 1 and any other number fall to the
            // measured-trace key.
            switch (traceNumber) {
                case 1:
                default:
                    return DataDictionaryProperties.MeasuredTraceEnabled;
                case 2:
                    return DataDictionaryProperties.ReferenceTraceEnabled;
                case 3:
                    return DataDictionaryProperties.ErrorTraceEnabled;
            }
        }

        #endregion

        private void AddImportExportCommands(ScpiTree tree)
        {
            var supportsRecordAndPlayback = SupportsRecordAndPlayback(DataDictionary);

            // PULSe, CURRent, CUMulative and PDW all sit under :MMEMory:STORe:RESults:TABLe; the
            // FULL variants sit beneath PULSe and PDW.
            var pulseResultsParentScpiNode = ParameterSetScpiBase.GetScpiNode(tree.Root, ":MMEMory:STORe:RESults:TABLe", null);

            // The index passed to StoreTable differs per node: PULSe 0, CURRent 1, CUMulative 2,
            // and PULSe:FULL 3.
            var pulse = CreateImportExportDataNode("PULSe", filename => StoreTable(filename, 0));
            pulseResultsParentScpiNode.AddChild(pulse);

            if (supportsRecordAndPlayback) {
                pulse.AddChild(CreateImportExportDataNode("FULL", filename => StoreTable(filename, 3)));
            }

            pulseResultsParentScpiNode.AddChild(CreateImportExportDataNode("CURRent", filename => StoreTable(filename, 1)));
            pulseResultsParentScpiNode.AddChild(CreateImportExportDataNode("CUMulative", filename => StoreTable(filename, 2)));

            var pdw = CreateImportExportDataNode("PDW", filename => StorePdw(filename, 0));
            pulseResultsParentScpiNode.AddChild(pdw);

            var saveRecallParentScpiNode = ParameterSetScpiBase.GetScpiNode(tree.Root, ":MMEMory:STORe", null);

            var loadRecallParentScpiNode = ParameterSetScpiBase.GetScpiNode(tree.Root, ":MMEMory:LOAD", null);

            // IQRef store and load are registered whatever the record-and-playback support.
            saveRecallParentScpiNode.AddChild(CreateImportExportDataNode("IQRef", filename => StoreData(filename, DataContainerType.pulseIQRefStruct)));
            loadRecallParentScpiNode.AddChild(CreateImportExportDataNode("IQRef", filename => LoadData(filename, DataContainerType.pulseIQRefStruct)));

            if (supportsRecordAndPlayback) {
                pdw.AddChild(CreateImportExportDataNode("FULL", filename => StorePdw(filename, 1)));
                saveRecallParentScpiNode.AddChild(CreateImportExportDataNode("RDATa", filename => StoreData(filename, DataContainerType.pulseRawIQStruct)));
                saveRecallParentScpiNode.AddChild(CreateImportExportDataNode("CPData", filename => StoreData(filename, DataContainerType.pulseContinuousIQStruct)));
                loadRecallParentScpiNode.AddChild(CreateImportExportDataNode("RDATa", filename => LoadData(filename, DataContainerType.pulseRawIQStruct)));
            }

            // The PDATa load node exists only when Is2FpLicenseAvailable returns true at
            // registration time.
            if (Is2FpLicenseAvailable()) {
                loadRecallParentScpiNode.AddChild(CreateImportExportDataNode("PDATa", filename => LoadData(filename, DataContainerType.pulsePdwStruct)));
            }
        }

        private void StoreTable(string filename, int index)
        {
            StoreData(filename, DataContainerType.pulsePulseReportStruct, index);
        }

        private void StorePdw(string filename, int index)
        {
            StoreData(filename, DataContainerType.pulsePdwStruct, index);
        }

        /// <summary>
        /// The service is looked up on every call, and the command does nothing when none is
        /// registered. Index -1 is used when the caller gives none. Any change the service makes to
        /// the ref filename is not used afterwards.
        /// </summary>
        private void StoreData(string filename, DataContainerType dataType, int index = -1)
        {
            var saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            if (saveRecallService != null) {
                saveRecallService.DoExportDataToFile(ref filename, dataType, index);
            }
        }

        private void LoadData(string filename, DataContainerType dataType, int index = -1)
        {
            var saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            if (saveRecallService != null) {
                saveRecallService.DoImportDataFromFile(filename, dataType, index);
            }
        }

        private static ScpiNode CreateImportExportDataNode(string mnemonic, Action<string> action)
        {
            // Each node gets its own filename element, so the string parsed for one command cannot
            // leak into another.
            var filename = new StringDataElement(String.Empty);

            var command = new ScpiCommand(new ScpiParameter[] { new StringParameter(filename) }, new CommandUIAction(action, null, filename));

            // The query slot is null, so these nodes accept commands only.
            return new ScpiNode(mnemonic, command, null);
        }

		#endregion
	}
}
