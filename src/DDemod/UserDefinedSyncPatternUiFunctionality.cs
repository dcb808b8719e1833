/*
 * Owns the user-defined sync pattern parameter and links it to files and to SCPI. The constructor
 * fetches the SyncPattern parameter and the SyncPatternSerializer already stored in the data
 * dictionary. It registers itself as that serializer's shim, loads the serializer's data and then
 * stores itself in the dictionary. ConnectSpiderman adds a SCPI extender and, when disk access is
 * licensed, MMEMory store and load commands that call the serializer, which calls back into
 * ExportSyncPatternString and ImportSyncPatternString. An import replaces the pattern only when
 * every non-blank data line passes IsOnlyBinaryInString and at least one character was collected.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Thin wrapper that builds the functionality object from the dictionary and forwards the SCPI
    /// wiring to it.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class UserDefinedSyncPatternParamEvents
    {
        private UserDefinedSyncPatternUiFunctionality _eventShim;
        public UserDefinedSyncPatternParamEvents(IDataDictionary dict)
        {
            _eventShim = new UserDefinedSyncPatternUiFunctionality(dict);
        }
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender extender)
        {
            _eventShim.ConnectSpiderman(tree, extender);
        }
    }

    public class UserDefinedSyncPatternUiFunctionality
    {
        private IDataDictionary _dict;
        private SyncPatternSerializer _syncPatternSerializer;
        private IStringParameter _syncPattern;

        /// <summary>
        /// Order matters: the serializer must already be in the dictionary under
        /// "SyncPatternSerializer", and SetEventsShim runs before LoadData, so the shim is set by
        /// the time the serializer loads. The cast throws InvalidCastException if that entry is of
        /// another type.
        /// </summary>
        public UserDefinedSyncPatternUiFunctionality(IDataDictionary data)
        {
            _dict = data;
            _syncPattern = _dict.SafeGet<IStringParameter>("SyncPattern");
            _syncPatternSerializer = (SyncPatternSerializer)_dict["SyncPatternSerializer"];
            _syncPatternSerializer.SetEventsShim(this);
            _syncPatternSerializer.LoadData();
            _dict.Add("UserDefinedSyncPatternFunctionality", this);
        }

        public void ConnectSpiderman(ScpiTree tree, ScpiExtender scpiExtender)
        {
            SAScpiFactory scpiFactory = new SAScpiFactory();
            scpiFactory.ScpiTree = tree;
            // The extender's label joins the dictionary's ISaveRecallable name with a fixed
            // suffix, so the dictionary must implement ISaveRecallable or the cast throws.
            BriroDor.Utils.ScpiUtil.AddScpiExtender(scpiFactory, scpiExtender, this.GetType().Name, ((ISaveRecallable)_dict).Name + " User-Defined Sync Pattern SCPI");

            ConnectSpidermanExportImport(tree);
        }

        public void ConnectSpidermanExportImport(ScpiTree tree)
        {
            // If disk access is not licensed, no store or load command is registered.
            if (LicenseUtil.IsDiskAccessAllowed == true)
            {
                ScpiNode storeRoot;
                ScpiNode loadRoot;

                // Ensures that SYNC exists under STORe so the PATTern leaf can be added below it.
                storeRoot = tree.FindNode(":MMEMory:STORe");
                // All leaf node should be created under the parent node ":STORe"
                ScpiUtil.FindOrCreateChildNode(storeRoot, "SYNC");

                loadRoot = tree.FindNode(":MMEMory:LOAD");
                // All leaf node should be created under the parent node ":LOAD"
                ScpiUtil.FindOrCreateChildNode(loadRoot, "SYNC");

                //Export
                ScpiCommand exportPatternCmd;
                // This one StringDataElement and its parameter are shared by both the store and
                // the load command; each command's file name reaches its delegate through them.
                StringDataElement fileName = new StringDataElement(String.Empty);
                StringParameter fileNameParam = new StringParameter(fileName);
                CommandUIAction exportPatternAction = new CommandUIAction(new ExportImportDelegate(ExportSyncPatternFile), null, fileName);
                exportPatternCmd = new ScpiCommand(new StringParameter[] { fileNameParam }, exportPatternAction);
                tree.AddNodeToRoot(":MMEMory:STORe:SYNC:PATTern", exportPatternCmd, null);

                //Import
                ScpiCommand importPatternCmd;
                CommandUIAction importPatternAction = new CommandUIAction(new ExportImportDelegate(ImportSyncPatternFile), null, fileName);
                importPatternCmd = new ScpiCommand(new StringParameter[] { fileNameParam }, importPatternAction);
                tree.AddNodeToRoot(":MMEMory:LOAD:SYNC:PATTern", importPatternCmd, null);
            }
        }

        /// <summary>
        /// Writes three lines, e.g. "BitsPerSymbol, 2", then "DATA", then the stored pattern such
        /// as "0110"; the "DATA" line is what ImportSyncPatternString searches for.
        /// </summary>
        public void ExportSyncPatternString(StreamWriter sw)
        {
            int bitsPerSymbol = DDemodMeasUtils.GetBitsPerSymbol(_dict);

            sw.WriteLine("BitsPerSymbol, " + bitsPerSymbol.ToString());
            sw.WriteLine("DATA");
            sw.WriteLine(_syncPattern.Value);
        }


        /// <summary>
        /// Returns true and replaces the pattern only on success; every failure posts an
        /// EmptyFile-coded error and returns false, leaving the pattern unchanged.
        /// </summary>
        public bool ImportSyncPatternString(string text)
        {
            // separator splits on commas with any whitespace around them, and only the first field
            // of each line is used; pattern collapses each run of whitespace to a single space.
            Regex separator = new Regex(@"\s*,\s*");
            Regex pattern = new Regex(@"\s+");
            // All three line-ending styles are accepted, and empty entries are kept, so blank
            // lines appear as empty strings.
            string[] lines = text.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            // The search for the label begins after these first three lines, at index 3.
            string header_1 = lines[0];
            string header_2 = lines[1];
            string header_3 = lines[2];

            bool foundDataLabel = false;
            int dataStartIdx = lines.Length;

            // Find "Data" row
            for (int i = 3; i < lines.Length; i++)
            {
                // A line such as " Data , x " trims and splits to "Data", which is lowered to
                // "data" and matches; a blank line, or one starting with a comma, gives an empty
                // first field and is skipped.
                string[] split = separator.Split(lines[i].Trim());

                // The ine with only comma, then skip this line.
                if (split[0] == "")
                    continue;

                // Use ToLower() and Replace() to igorn upper/lower and space
                string var = pattern.Replace(split[0].ToLower(), " ");
                if (var == "data")
                {
                    dataStartIdx = i;
                    foundDataLabel = true;
                    break;
                }
                else if (i == lines.Length - 1)
                {
                    // Reaching the last line without a match keeps the result at not found.
                    dataStartIdx = lines.Length;
                    foundDataLabel = false;
                }
            }

            // Found "Data" row and lines remainded
            if (foundDataLabel)
            {
                bool importFailed = false;
                StringBuilder syncPattern = new StringBuilder();

                // Get the syncPattern Data from lines
                for (int i = dataStartIdx + 1; i < lines.Length; i++)
                {
                    // Every non-blank line after the label counts as data, and the lines are
                    // joined with no separator, so "0101" followed by "11" gives "010111".
                    string[] split = separator.Split(lines[i].Trim());

                    if (split[0] == "")
                        continue;

                    // Use pattern.Replace() to igorn space and tab key
                    // Use ToLower() to igorn upper and lower cases
                    string sSymVal = pattern.Replace(split[0].ToLower(), " ");

                    // IsOnlyBinaryInString decides whether a line is valid; the first line it
                    // rejects clears the collected text and ends the import with an error naming
                    // that value.
                    if (DDemodMeasUtils.IsOnlyBinaryInString(sSymVal))
                    {
                        syncPattern.Append(sSymVal);
                    }
                    else
                    {
                        syncPattern.Clear();
                        IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                        msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, "Import Sync Pattern : Don't understand '" + sSymVal + "'");

                        importFailed = true;
                        break;
                    }
                }

                // Handle import error
                if (importFailed)
                {
                    return false;
                }
                else
                {
                    if (syncPattern.Length > 0)
                    {
                        // Longer patterns are cut to their first 320 characters; from 400
                        // characters read, indexes 0 to 319 are kept.
                        int maxPatternLength = 320;
                        _syncPattern.Value = (syncPattern.Length > maxPatternLength) ? 
                            syncPattern.ToString().Substring(0, maxPatternLength) :
                            syncPattern.ToString();
                        return true;
                    }
                    else
                    {
                        // Reached when the label is followed by no non-blank data lines.
                        IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                        msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, "Import Sync Pattern : The input sync pattern data length is 0");
                        return false;
                    }                    
                }
            }

            // Not found "Data" row
            else
            {
                // Reached when no line after the first three has "data" as its first field.
                IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                msg.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.EmptyFile, "Import Sync Pattern : Cannot find keyword 'Data'.");
                return false;
            }
        }

        private delegate void ExportImportDelegate(string fileName);

        /// <summary>
        /// The bool result from the serializer is discarded, so failures are reported only through
        /// the errors it posts.
        /// </summary>
        private void ExportSyncPatternFile(string filename)
        {
            _syncPatternSerializer.ExportSyncPattern(filename, 0);  // index: the index of filter string like "Text (*.txt)".  => "Text (*.txt), but there is no filter string.
        }

        private void ImportSyncPatternFile(string filename)
        {
            _syncPatternSerializer.ImportSyncPattern(filename, 0);
        }
    }
}
