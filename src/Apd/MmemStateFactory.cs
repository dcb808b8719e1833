/*
 * Registers APD list, trace and limit-line file commands under the SCPI MMEMory:STORe and
 * MMEMory:LOAD nodes and carries them out through the instrument's save/recall service.
 * AddScpiMmemdNode is the entry point and adds both branches only when disk access is licensed.
 * Each child node binds SCPI parameters to data elements, and a CommandUIAction hands those
 * elements' values to a static Do* handler through a delegate. Each handler maps its enum argument
 * to a container index and calls ExportData or ImportData. Those two resolve the filename against
 * the service's default directory for that container type.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

using System.IO;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Holds no state and everything is static; the delegate types below give CommandUIAction the
    /// handler signatures, with parameters in the same order as each command's settings array.
    /// </summary>
    public class MmemStateFactory
    {
        // Define a delegate for each level.
        public delegate void MmemStoreDelegate(string path);	//MMEM:STORE:ALIST
        public delegate void MmemLoadDelegate(string path);		//MMEM:LOAD:ALIST
        public delegate void MmemTraceStoreDelegate(ApdTraceWAll trace, string path);	//MMEM:STORE:ATRACE
        public delegate void MmemTraceLoadDelegate(ApdTraceWOAll trace, string path);	//MMEM:LOAD:ATRACE
        public delegate void MmemLimitStoreDelegate(ApdLimitLines limit, string path);	//MMEM:STORE:ALIMIT
        public delegate void MmemLimitLoadDelegate(ApdLimitLines limit, string path);	//MMEM:LOAD:ALIMIT

        public MmemStateFactory() { }

        /// <summary>
        /// Call only after the tree already holds MMEMory:STORe and MMEMory:LOAD, because both
        /// builders look those nodes up rather than create them; without disk access nothing is
        /// added.
        /// </summary>
        public static void AddScpiMmemdNode(ScpiTree theTree)
        {
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                // Mmemory:STORe is available.  Also add MMEMory:STORe:ALIST|ATRace|ATRACE|ALIMit|ALIMIT <filename>.
                MmemStateFactory.AddMmemStoreNode(theTree);

                // Mmemory:LOAD is available.  Also add MMEMory:LOAD:ALIST|ATRace|ATRACE|ALIMit|ALIMIT <filename>.
                MmemStateFactory.AddMmemLoadNode(theTree);
            }
        }

        /// <summary>
        /// Adds ALISt, ATRace and ALIMit children; one string data element holds the filename for
        /// all three commands, so each command's last setting is that shared element.
        /// </summary>
        public static void AddMmemStoreNode(ScpiTree theTree)
        {
            // "MMEMory:STORe" takes any amount of whitespace followed by path with no 
            // validation of a proper string.
            ScpiNode scpiState = theTree.FindNode("MMEMory:STORe");

            // "MMEMory:STORe:ALISt <filename>"
            StringDataElement rawString = new StringDataElement("");
            StringParameter scpiString = new StringParameter( rawString);
            // The settings array matches the delegate's parameters one to one; here that is only
            // the filename.
            CommandUIAction command = new CommandUIAction(
                       new MmemStateFactory.MmemStoreDelegate( MmemStateFactory.DoMmemStorAPDList),
                       null,
                       new IScpiSetting[] { rawString });
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ALISt", cmd, null));

            // "MMEMory:STORe:ATRace[:ATRACE] <trace>,<filename>", set up APDTrace/Trace2/All/ExceedLimit[ToFile]
            EnumDataElement apdTrace = new EnumDataElement(ApdTraceWAll.Measured1);
            // Defaults to Measured1 until a SCPI value sets the element; this trace enum includes
            // All and ExceededLimit, unlike the one on the load side.
            EnumParameter scpiApdTrace = new EnumParameter(apdTrace);
            command = new CommandUIAction(
                      new MmemStateFactory.MmemTraceStoreDelegate( MmemStateFactory.DoMmemStorAPDTrace),
                      null,
                      new IScpiSetting[] { apdTrace,
                                           rawString });
            // Parameter order fixes the SCPI syntax: trace first, then filename, mirroring the
            // settings array and the delegate signature.
            cmd = new ScpiCommand(new ScpiParameter[] { scpiApdTrace, scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ATRace", cmd, null));

            // "MMEMory:STORe:ALIMit[:ALIMIT] <limitline>,<filename>", set up APDLimit1/Limit2/All[ToFile]
            EnumDataElement apdLimit = new EnumDataElement(ApdLimitLines.Limit1);
            EnumParameter scpiApdLimit = new EnumParameter(apdLimit);
            command = new CommandUIAction(
                       new MmemStateFactory.MmemLimitStoreDelegate( MmemStateFactory.DoMmemStorAPDLimit),
                       null,
                       new IScpiSetting[] { apdLimit,
                                            rawString });
            cmd = new ScpiCommand(new ScpiParameter[] { scpiApdLimit, scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ALIMit", cmd, null));
        }

        public static void DoMmemStorAPDList(string path)
        {
            // Writes the amplitude-correction container at index 0.
            ExportData(path, DataContainerType.AmptdCorr, 0);
        }
        public static void DoMmemStorAPDTrace(ApdTraceWAll trace, string path)
        {
            // Translate ApdTraceWAll.Measured1 to APDTrace = 0, Measured2 = 1, ExceededLimit = 2, All = 3
            int ind = 0;
            // Any value not listed falls through with ind left at 0, so it exports the first
            // trace; for example, ExceededLimit exports index 2.
            switch (trace)
            {
                case ApdTraceWAll.Measured1: ind = 0; break;
                case ApdTraceWAll.Measured2: ind = 1; break;
                case ApdTraceWAll.ExceededLimit: ind = 2; break;
                case ApdTraceWAll.All: ind = 3; break;
            }

            ExportData(path, DataContainerType.Trace, ind);
        }
        public static void DoMmemStorAPDLimit(ApdLimitLines limit, string path)
        {
            ExportData(path, DataContainerType.Limit, 0);
        }

        public static void ExportData(string filename, DataContainerType type, int index)
        {
            ISaveRecallService ssService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Path.Combine returns filename alone when it is rooted, so "data.csv" lands in the
            // default directory for the type, while an absolute path is used as given.
            string resolvedPath = Path.Combine(ssService.GetDataDefaultDirectory(type,null), filename);
            // Passed by ref, so the service may rewrite the path it finally uses.
            ssService.DoExportDataToFile( ref resolvedPath, type, index);
        }

        /// <summary>
        /// Mirrors AddMmemStoreNode for MMEMory:LOAD with its own shared filename element; the
        /// trace enum here has only the two measured traces.
        /// </summary>
        public static void AddMmemLoadNode(ScpiTree theTree)
        {

            // "MMEMory:LOAD:ALISt <filename>"
            ScpiNode scpiState = theTree.FindNode("MMEMory:LOAD");
            StringDataElement rawString = new StringDataElement("");
            StringParameter scpiString = new StringParameter(rawString);
            CommandUIAction command = new CommandUIAction(
                      new MmemStateFactory.MmemLoadDelegate( MmemStateFactory.DoMmemLoadAPDList),
                      null,
                      new IScpiSetting[] { rawString });
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ALISt", cmd, null));

            // "MMEMory:LOAD:ATRace[:ATRACE] <trace>,<filename>"
            EnumDataElement apdTrace = new EnumDataElement(ApdTraceWOAll.Measured1);
            EnumParameter scpiApdTrace = new EnumParameter(apdTrace);
            command = new CommandUIAction(
                      new MmemStateFactory.MmemTraceLoadDelegate( MmemStateFactory.DoMmemLoadAPDTraces),
                      null,
                      new IScpiSetting[] { apdTrace,
                                           rawString });
            cmd = new ScpiCommand(new ScpiParameter[] { scpiApdTrace, scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ATRace", cmd, null));

            // "MMEMory:LOAD:ALIMit[:ALIMIT] <limit>,<filename>",  ApdLimit1|Limit2|Both
            EnumDataElement apdLimit = new EnumDataElement(ApdLimitLines.Limit1);
            EnumParameter scpiApdLimit = new EnumParameter( apdLimit);
            command = new CommandUIAction(
                       new MmemStateFactory.MmemLimitLoadDelegate(MmemStateFactory.DoMmemLoadAPDLimit),
                       null,
                       new IScpiSetting[] { apdLimit,
                                            rawString });
            cmd = new ScpiCommand(new ScpiParameter[] { scpiApdLimit, scpiString },
                                        command);
            scpiState.AddChild(new ScpiNode("ALIMit", cmd, null));
        }

        public static void DoMmemLoadAPDList (string path)//MMEM:LOAD:ALIST
        {
            // Reads the file into the amplitude-correction container at index 0.
            ImportData(path, DataContainerType.AmptdCorr, 0);
        }
        public static void DoMmemLoadAPDTraces (ApdTraceWOAll trace, string path)//MMEM:LOAD:ATRACE ApdTrace1|2
        {
            // Translate ApdTraceWOAll.Measured1 to APDTrace = 0, Measured2 = 1
            int ind = 0;
            // Measured1 loads into index 0 and Measured2 into index 1; any other value leaves ind
            // at 0.
            switch (trace)
            {
                case ApdTraceWOAll.Measured1: ind = 0; break;
                case ApdTraceWOAll.Measured2: ind = 1; break;
            }

            ImportData(path, DataContainerType.Trace, ind);
        }
        public static void DoMmemLoadAPDLimit(ApdLimitLines limit, string path)//MMEM:LOAD:ALIMIT
        {
            ImportData(path, DataContainerType.Limit, 1);
        }

        public static void ImportData(string filename, DataContainerType type, int index)
        {
            ISaveRecallService ssService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Resolved exactly as in ExportData, so store and load of the same relative name
            // address the same file.
            string resolvedPath = Path.Combine(ssService.GetDataDefaultDirectory(type,null), filename);

            // Passed by value, unlike export, so a rewritten path does not come back here.
            ssService.DoImportDataFromFile( resolvedPath, type, index);
        }
    }
}
