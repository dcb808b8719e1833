/*
 * Registers the SCPI MMEMory:STORe and MMEMory:LOAD commands of the frequency scan measurement,
 * which export and import scan tables, signal lists, results, traces and limits through the
 * instrument's save/recall service. AddScpiMmemdNode is the entry point, and it adds both subtrees
 * only when disk access is allowed. Each command binds data elements to its parameters and a
 * callback. The callback resolves the file name against the default data directory for its data
 * kind, rejecting names that land outside it, then passes the path, data kind and index to the
 * service.
 */
using System;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Serialize;
using Keysight.SA.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using BriroDor.Utils;
using System.IO;
using Agilent.TMFrameworkInternal;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.FrequencyScan
{
    public class MmemStateFactory
    {
        public MmemStateFactory(IMeasurement meas)
        {
            // Kept so DoMmemStorMeasResult can read the output format when the command runs.
            m_data = meas.DataDictionary;
        }

        public void AddScpiMmemdNode(ScpiTree theTree)
        {
            bool diskAccessAllowed = LicenseUtil.IsDiskAccessAllowed;
            // Without disk access neither the store nor the load subtree is built by this class.
            if (diskAccessAllowed)
            {
                this.AddMmemStoreNode(theTree);
                AddMmemLoadNode(theTree);
            }
        }

        // store commands are used to export measurement data to files
        private void AddMmemStoreNode(ScpiTree theTree)
        {
            // The MMEMory:STORe node must already exist in the tree; this method only adds
            // children under it.
            var parent = theTree.FindNode("MMEMory:STORe");

            //MMEMory:STORe:SCAN <path>
            StringDataElement fileName = new StringDataElement("");
            // SCAN, SLISt and RESults share this one file name element and string parameter; each
            // action is built over the same element.
            StringParameter strParam = new StringParameter(fileName);
            CommandUIAction action = new CommandUIAction(new MmemStoreDelegate(DoMmemStorScanTable), null, fileName);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { strParam }, action);
            parent.AddChild(new ScpiNode("SCAN", command, null));

            // MMEMory:STORe:SLISt <path>
            action = new CommandUIAction(new MmemStoreDelegate(DoMmemStorSignalList), null, fileName);
            command = new ScpiCommand(new ScpiParameter[] { strParam }, action);
            parent.AddChild(new ScpiNode("SLISt", command, null));

            // MMEMory:STORe:RESults <path>
            action = new CommandUIAction(new MmemStoreDelegate(DoMmemStorMeasResult), null, fileName);
            command = new ScpiCommand(new ScpiParameter[] { strParam }, action);
            // The existing RESults child is looked up and handed to DeleteGrandchild before a
            // replacement of the same name is added, so RESults runs DoMmemStorMeasResult.
            var results = parent.FindChild("RESults");
            parent.DeleteGrandchild(results);
            parent.AddChild(new ScpiNode("RESults", command, null));

            /////////store trace
            EnumDataElement traceEnum = new EnumDataElement(TraceWAll.Trace1);
            // The trace argument defaults to Trace1 and, unlike the load side, offers the All
            // choice.
            EnumParameter traceParam = new EnumParameter(traceEnum);

            // MMEMory:STORe:TRACe:DATA
            action = new CommandUIAction(new MmemTraceStoreDelegate(DoMmemStorTrace), null, traceEnum, fileName);
            command = new ScpiCommand(new ScpiParameter[] { traceParam, strParam }, action);
            var traceNode = theTree.FindNode("MMEMory:STORe:TRACe");
            // DATA is attached under the existing TRACe node, giving MMEMory:STORe:TRACe:DATA
            // <trace>,<path>.
            traceNode.AddChild(new ScpiNode("DATA", command, null));

            /////////store limit
            EnumDataElement whichLimit = new EnumDataElement(WhichLimit.LspecOrScanLimit);
            EnumParameter limitParam = new EnumParameter(whichLimit);
            StringDataElement emptyStr = new StringDataElement(String.Empty);
            // The second LIMit argument is the path passed to DoMmemStorLimit, starting as an
            // empty string.
            StringParameter ddirStrParam = new StringParameter(emptyStr);

            // MMEMory:STORe:LIMit
            action = new CommandUIAction(new MmemLimitStoreDelegate(DoMmemStorLimit), null, whichLimit, emptyStr);
            command = new ScpiCommand(new ScpiParameter[] { limitParam, ddirStrParam }, action);
            parent.AddChild("LIMit", command, null);

        }

        #region Mmem:Store CallBacks

        public delegate void MmemTraceStoreDelegate(TraceWAll trace, string path);
        public delegate void MmemLimitStoreDelegate(WhichLimit limit, string path);
        public delegate void MmemStoreDelegate(string path);

        public static void DoMmemStorScanTable(string path)
        {
            // Scan tables and signal lists have one container each, so index 0 is passed.
            ExportData(path, DataContainerType.ScanData, 0);
        }

        public static void DoMmemStorSignalList(string path)
        {
            ExportData(path, DataContainerType.SignalGenerator, 0);
        }

        public void DoMmemStorMeasResult(string path)
        {
            // Read on every call, so a FORMat change applies to the next export: Ascii selects
            // Meas, any other value selects MeasBinary.
            var resultOutputFormat = m_data.SafeGet<IEnumParameter>(NameStrings.MeasResultOutputFormat); // SCPI: FORMat[:DATA]
            if ((MeasResultOutputFormat)resultOutputFormat.Value == MeasResultOutputFormat.Ascii)
            {
                ExportData(path, DataContainerType.Meas, 0);
            }
            else
            {
                ExportData(path, DataContainerType.MeasBinary, 0);
            }
        }

        public static void DoMmemStorTrace(TraceWAll trace, string path)
        {
            // Trace1 to Trace3 map to 1 to 3 and All maps to 4; a value matching no case leaves 0.
            int traceIndex = 0;
            switch (trace)
            {
                case TraceWAll.Trace1:
                    traceIndex = 1;
                    break;
                case TraceWAll.Trace2:
                    traceIndex = 2;
                    break;
                case TraceWAll.Trace3:
                    traceIndex = 3;
                    break;
                case TraceWAll.All:
                    traceIndex = 4;
                    break;
            }
            ExportData(path, DataContainerType.Trace, traceIndex);
        }

        public static void DoMmemStorLimit(WhichLimit limit, string path)
        {
            // The limit enum's numeric value is used directly as the container index.
            ExportData(path, DataContainerType.Limit, (int)limit);
        }

        public static void ExportData(string filename, DataContainerType type, int index)
        {
            var saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // The default directory depends on the data kind, so the same file name can resolve to
            // different folders for a trace and a limit.
            var path = CombineInDirectory(saveService.GetDataDefaultDirectory(type, null), filename);
            saveService.DoExportDataToFile(ref path, type, index);
        }

        private static string CombineInDirectory(string directory, string filename)
        {
            // This combined path is what gets returned; the full paths below serve only the
            // containment check.
            var combined = Path.Combine(directory, filename);
            // An empty or null directory falls back to the current directory.
            var baseDir = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
            var fullPath = Path.GetFullPath(Path.Combine(baseDir, filename));
            // The trailing separator stops a sibling folder from passing the prefix test: with
            // baseDir C:\data and filename ..\data2\x.csv, fullPath is C:\data2\x.csv, which
            // starts with C:\data but not with C:\data\.
            var prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            // Compared ordinally without case, so a name differing from the directory only in
            // letter case still passes.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                // A rooted filename replaces the directory in Path.Combine, so an absolute path
                // outside the directory also ends here.
                throw new ArgumentException("The file name must refer to a file inside the default data directory.", "filename");
            }
            return combined;
        }

        #endregion

        #region MMEM:LOAD

        // load commands are used to import data from exported files
        private static void AddMmemLoadNode(ScpiTree theTree)
        {
            // Mirrors the store subtree, wiring each node to an import callback instead.
            var parent = theTree.FindNode("MMEMory:LOAD");

            // MMEMory:LOAD:SCAN <path>
            StringDataElement fileName = new StringDataElement("");
            StringParameter strParam = new StringParameter(fileName);
            CommandUIAction action = new CommandUIAction(new MmemLoadDelegate(DoMmemLoadScanTable), null, fileName);
            ScpiCommand command = new ScpiCommand(new ScpiParameter[] { strParam }, action);
            parent.AddChild(new ScpiNode("SCAN", command, null));

            // MMEMory:LOAD:SLISt
            action = new CommandUIAction(new MmemLoadDelegate(DoMmemLoadSignalList), null, fileName);
            command = new ScpiCommand(new ScpiParameter[] { strParam }, action);
            parent.AddChild(new ScpiNode("SLISt", command, null));

            // trace stuff
            EnumDataElement traceEnum = new EnumDataElement(TraceWOAll.Trace1);
            EnumParameter traceParam = new EnumParameter(traceEnum);
            action = new CommandUIAction(new MmemTraceLoadDelegate(DoMmemLoadTrace), null, traceEnum, fileName);
            command = new ScpiCommand(new ScpiParameter[] { traceParam, strParam }, action);
            var traceNode = theTree.FindNode("MMEMory:LOAD:TRACe");
            traceNode.AddChild(new ScpiNode("DATA", command, null));

            // limit stuff
            EnumDataElement whichLimit = new EnumDataElement(WhichLimit.LspecOrScanLimit);
            EnumParameter limitParam = new EnumParameter(whichLimit);
            StringDataElement emptyStr = new StringDataElement(String.Empty);
            StringParameter ddirStrParam = new StringParameter(emptyStr);

            // MMEMory:LOAD:LIMit:...
            action = new CommandUIAction(new MmemLimitLoadDelegate(DoMmemLoadLimit), null, whichLimit, emptyStr);
            command = new ScpiCommand(new ScpiParameter[] { limitParam, ddirStrParam }, action);
            // Rebuilds LIMit with the new command while keeping its DDIRectory child: the child is
            // detached, the old LIMit deleted, a new LIMit added, and the detached child
            // reattached.
            var limitNode = parent.FindChild("LIMit");
            var grandChildren = limitNode.FindChild("DDIRectory");
            grandChildren = limitNode.DeleteGrandchild(grandChildren);
            parent.DeleteGrandchild(limitNode);
            limitNode = parent.AddChild("LIMit", command, null);
            limitNode.AddChild(grandChildren);
        }

        #region MMEM:LOAD Callbacks

        public delegate void MmemTraceLoadDelegate(TraceWOAll trace, string path);
        public delegate void MmemLimitLoadDelegate(WhichLimit limit, string path);
        public delegate void MmemLoadDelegate(string path);

        public static void DoMmemLoadScanTable(string path)
        {
            ImportData(path, DataContainerType.ScanData, 0);
        }

        public static void DoMmemLoadSignalList(string path)
        {
            ImportData(path, DataContainerType.SignalGenerator, 0);
        }

        public static void DoMmemLoadTrace(TraceWOAll trace, string path)
        {
            int traceIndex = 0;
            // The value is cast to TraceWAll and matched against Trace1 to Trace3; anything else
            // leaves index 0.
            switch ((TraceWAll)trace)
            {
                case TraceWAll.Trace1:
                    traceIndex = 1;
                    break;
                case TraceWAll.Trace2:
                    traceIndex = 2;
                    break;
                case TraceWAll.Trace3:
                    traceIndex = 3;
                    break;
            }
            ImportData(path, DataContainerType.Trace, traceIndex);
        }

        public static void DoMmemLoadLimit(WhichLimit limit, string path)
        {
            // Uses the same index convention as DoMmemStorLimit.
            ImportData(path, DataContainerType.Limit, (int)limit);
        }

        public static void ImportData(string filename, DataContainerType type, int index)
        {
            var saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Load paths pass the same directory check as export, so reads outside the default
            // data directory throw before the service is called.
            var path = CombineInDirectory(saveService.GetDataDefaultDirectory(type, null), filename);
            saveService.DoImportDataFromFile(path, type, index);
        }
        #endregion

        #endregion

        /// <summary>
        /// Set once in the constructor and read only by DoMmemStorMeasResult.
        /// </summary>
        private IDataDictionary m_data;
    }
}
