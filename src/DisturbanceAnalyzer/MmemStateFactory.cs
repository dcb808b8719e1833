/*
 * Registers SCPI commands that export and import disturbance list data and disturbance trace data
 * as files, under the existing MMEMory:STORe and MMEMory:LOAD nodes. Each command has one string
 * parameter backed by a StringDataElement. A CommandUIAction passes that path to a static handler,
 * which picks a data container type and index and calls ExportData or ImportData. Those two
 * methods resolve the path against the save/recall service's default directory for that type.
 * Nothing is registered unless disk access is licensed. The MMEMory subtree must already exist
 * before AddScpiMmemdNode is called.
 */
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
public class MmemStateFactory
{
    /// <summary>
    /// Public entry point for this file. When disk access is not licensed it adds nothing, so the
    /// four DLISt and DTRaces commands then do not exist.
    /// </summary>
    public static void AddScpiMmemdNode(ScpiTree theTree)
    {
        // MMEMory subtree may already exist depending on where measurement license
        // is acquired (ex. Spectrum or receiver measurements).
        // To simplify the sequence of measurement node creation, the existing
        // MMEMory subtree will be found instead of created.

        if (LicenseUtil.IsDiskAccessAllowed)
        {
            // :MMEMory:STORe:DLISt <path>
            // :MMEMory:STORe:DTRaces <path>

            AddMmemStoreNode(theTree);

            // :MMEMory:LOAD:DLISt <path>
            // :MMEMory:LOAD:DTRaces <path>
            AddMmemLoadNode(theTree);
        }
    }

    private static void AddMmemStoreNode(ScpiTree theTree)
    {
        // FindNode looks up the existing STORe node rather than creating it, so the MMEMory
        // subtree must already be in the tree when this runs.
        ScpiNode theNode = theTree.FindNode("MMEMory:STORe");
        // One StringDataElement backs both the parameter and the action, so the path parsed from
        // the command is the value handed to the delegate. DLISt and DTRaces share this element.
        StringDataElement theStringDisplayString = new StringDataElement(string.Empty);

        StringParameter theStringParam = new StringParameter(theStringDisplayString);

        // :MMEMory:STORe:DLISt <path>
        CommandUIAction commandAction = new CommandUIAction(
                                            new MmemStoreDelegate(DoMmemStorDistList),
                                            null,
                                            theStringDisplayString);
        ScpiCommand theScpiCommand = new ScpiCommand(
                                            new ScpiParameter[] { theStringParam },
                                            commandAction);
        // The mixed case follows the SCPI short/long form convention, so both DLIS and DLIST match
        // this node.
        theNode.AddChild(new ScpiNode("DLISt", theScpiCommand, null));

        // :MMEMory:STORe:DTRaces <path>
        commandAction = new CommandUIAction(
            new MmemStoreDelegate(DoMmemStorDistTraces),
            null,
            theStringDisplayString);
        theScpiCommand = new ScpiCommand(
                                            new ScpiParameter[] { theStringParam },
                                            commandAction);
        theNode.AddChild(new ScpiNode("DTRaces", theScpiCommand, null));
    }

    /// <summary>
    /// These signatures match the Do* handlers that the command actions invoke with the parsed path
    /// string.
    /// </summary>
    public delegate void MmemStoreDelegate(string path);

    public delegate void MmemLoadDelegate(string path);

    public static void DoMmemStorDistList(string path)
    {
        // Export of the distribution list uses the DanDistListData container with the Dists index,
        // while traces use DanData with the Traces index.
        ExportData(path, DataContainerType.DanDistListData, (int)DanData.Dists);
    }

    public static void DoMmemStorDistTraces(string path)
    {
        ExportData(path, DataContainerType.DanData, (int)DanData.Traces);
    }

    /// <summary>
    /// Path.Combine returns filename unchanged when it is rooted, so an absolute path bypasses the
    /// default directory. For example, "a.csv" becomes the type's default directory joined with
    /// a.csv.
    /// </summary>
    public static void ExportData(
    string filename, DataContainerType type, int index)
    {
        ISaveRecallService saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
        string fullPath = System.IO.Path.Combine(saveRecallService.GetDataDefaultDirectory(type, null), filename);
        // fullPath is passed by ref, so the service can replace it with a different path during
        // the export.
        saveRecallService.DoExportDataToFile(ref fullPath, type, index);
    }

    private static void AddMmemLoadNode(ScpiTree theTree)
    {
        // Mirrors the STORe setup: the MMEMory:LOAD node must already exist, and both LOAD
        // commands share one path element.
        ScpiNode theNode = theTree.FindNode("MMEMory:LOAD");
        StringDataElement theStringDisplayString = new StringDataElement(string.Empty);

        StringParameter theStringParam = new StringParameter(theStringDisplayString);

        // :MMEMory:LOAD:DLISt <path>
        CommandUIAction commandAction = new CommandUIAction(
                                            new MmemLoadDelegate(DoMmemLoadDistList),
                                            null,
                                            theStringDisplayString);
        ScpiCommand theScpiCommand = new ScpiCommand(
                                            new ScpiParameter[] { theStringParam },
                                            commandAction);
        theNode.AddChild(new ScpiNode("DLISt", theScpiCommand, null));

        // :MMEMory:LOAD:DTRaces <path>
        commandAction = new CommandUIAction(
            new MmemLoadDelegate(DoMmemLoadDistTraces),
            null,
            theStringDisplayString);
        theScpiCommand = new ScpiCommand(
                                            new ScpiParameter[] { theStringParam },
                                            commandAction);
        theNode.AddChild(new ScpiNode("DTRaces", theScpiCommand, null));
    }

    public static void DoMmemLoadDistList(string path)
    {
        ImportData(path, DataContainerType.DanDistListData, (int)DanData.Dists);
    }

    public static void DoMmemLoadDistTraces(string path)
    {
        ImportData(path, DataContainerType.DanData, (int)DanData.Traces);
    }

    public static void ImportData(
        string filename, DataContainerType type, int index)
    {
        ISaveRecallService saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
        string fullPath = System.IO.Path.Combine(saveRecallService.GetDataDefaultDirectory(type, null), filename);
        // Uses the same path resolution as ExportData, but here the resolved path is passed by
        // value.
        saveRecallService.DoImportDataFromFile(fullPath, type, index);
    }
}
}
