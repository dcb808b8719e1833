/*
 * Exposes the shared constellation state tables to SCPI and turns them into text records and back.
 * The constructor takes the description and state-map dictionaries, plus the serializer, from the
 * data dictionary. It attaches itself to the serializer and lets it load saved data, then
 * registers itself in the dictionary. Export writes a commented header and then, for each format,
 * one quoted record per constellation line. Import scans text with one regular expression pair per
 * format, checks every value, and replaces that format's map. The entries
 * "ConstlnStateDefDescriptions", "ConstlnStateDefs" and "ConstlnStateSerializer" must be in the
 * dictionary before construction, as the state factory adds them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using Ccl = Keysight.Ccl.Api.UI;
using Scpi = Keysight.Ccl.Api.UI.Scpi;
using UI = Keysight.Ccl.Api.UI.UIAdapters;

namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Holds references to the same dictionary objects that are stored in the data dictionary, so a
    /// map replaced by import is seen by every other holder of those dictionaries.
    /// </summary>
    public class UserDefinedConstlnStateUiFunctionality
    {
        /// <summary>
        /// Constructor parses initialization file
        /// </summary>
        /// <param name="data">The Data Dictionary reference.</param>
        public UserDefinedConstlnStateUiFunctionality(IDataDictionary data)
        {
            _dict = data;

            //In case of diff-encoding, these state definition are required because
            //S-Parameters are calculated with shifted symbol streams.
            _stateDefDescriptions = _dict["ConstlnStateDefDescriptions"] 
                as Dictionary<ModulationFormat, StateDefDesc>;
            // The `as` casts give null when an entry has another type, and the fields then stay
            // null.
            _stateDefs = _dict["ConstlnStateDefs"] 
                as Dictionary<ModulationFormat, int[]>;

            // Register the events after the data dictionary has been populated (by file parsing).
            _constlnStateSerializer = _dict["ConstlnStateSerializer"] as ConstlnStateSerializer;
            // With no serializer registered, nothing is loaded and the serializer is never given
            // this instance.
            if (_constlnStateSerializer != null)
            {
                // The shim is set before LoadData, so this instance is already attached when
                // loading runs.
                _constlnStateSerializer.SetEventsShim(this);
                _constlnStateSerializer.LoadData();
            }

            // Registers this instance after loading, so a lookup by this key finds an object whose
            // tables already reflect the saved data.
            _dict.Add("UserDefinedConstlnStateFunctionality", this);
        }

        public void ConnectSpiderman(Scpi.ScpiTree tree, Keysight.SA.AppCommon.ScpiExtender scpiExtender)
        {
            // A fresh factory bound to the given tree is used only to attach the extender under
            // this type's name.
            var scpiFactory = new Keysight.SA.AppCommon.SAScpiFactory();
            scpiFactory.ScpiTree = tree;

            ScpiUtil.AddScpiExtender(scpiFactory, scpiExtender, this.GetType().Name,
               _dict.Name + " User-Defined Constellation State SCPI");

            // Store and load commands are added after the extender, on the same tree.
            ConnectSpidermanExportImport(tree);
        }

        public void ConnectSpidermanExportImport(Scpi.ScpiTree tree)
        {
            // Without disk access, no CONStln store or load commands are created at all.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                // Makes sure a CONStln child exists under STORe and under LOAD, so the STATe leaf
                // can be added at its full path below.
                Scpi.ScpiNode storeNode = tree.FindNode(":MMEMory:STORe");
                ScpiUtil.FindOrCreateChildNode(storeNode, "CONStln");

                Scpi.ScpiNode loadNode = tree.FindNode(":MMEMory:LOAD");
                ScpiUtil.FindOrCreateChildNode(loadNode, "CONStln");

                // One string element and one parameter serve both commands, and each action reads
                // the file name from that element when it runs.
                Ccl.StringDataElement elem = new Ccl.StringDataElement(string.Empty);
                Keysight.Ccl.Api.UI.Scpi.StringParameter fileNameParam = new Keysight.Ccl.Api.UI.Scpi.StringParameter(elem);

                // This first action is bound to export and is attached to the STORe command below,
                // whatever its variable name says.
                UI::CommandUIAction importStateAction = new UI::CommandUIAction
                    (new ExportImportDelegate(this.ExportConstlnStateFile), null, elem);

                Scpi.ScpiCommand setupCmd = new Scpi.ScpiCommand(fileNameParam, importStateAction);
                tree.AddNodeToRoot(":MMEMory:STORe:CONStln:STATe", setupCmd, null);

                importStateAction = new UI::CommandUIAction
                    (new ExportImportDelegate(this.ImportConstlnStateFile), null, elem);

                setupCmd = new Scpi.ScpiCommand(fileNameParam, importStateAction);
                tree.AddNodeToRoot(":MMEMory:LOAD:CONStln:STATe", setupCmd, null);
            }
        }

        /// <summary>
        /// Writes the header and then every format in _stateDefs, in dictionary order;
        /// selectedFilter is not read, and the result is string.Empty in every case.
        /// </summary>
        public string ExportConstlnState(StreamWriter sw, int selectedFilter)
        {
            // Write out header instructions for file
            sw.WriteLine("!# State Definition Record Format :");
            sw.WriteLine("!# --------------------------------");
            sw.WriteLine("!# These records define the constellation state to symbol");
            sw.WriteLine("!# bit mapping for the different modulation formats. ");
            sw.WriteLine("!#");
            sw.WriteLine("!# These records use a direct 2 dimensional (X-Y) mapping");
            sw.WriteLine("!# to define the states. Viewing the ideal constellation,");
            sw.WriteLine("!# the states are defined starting from top (line #1) to");
            sw.WriteLine("!# bottom, left to right.");
            sw.WriteLine("!#");
            sw.WriteLine("!# \"S_mod_n\",\"state\",\"state\",...");
            sw.WriteLine("!#");
            sw.WriteLine("!#    \"S_mod_n\" - Modulation format (mod) and line (n) of");
            sw.WriteLine("!#                constellation");
            sw.WriteLine("!#    \"state\"   - Bit definitions for states on this line");
            sw.WriteLine("!#                of constellation");
            sw.WriteLine("!#");
            sw.WriteLine("!#---------------------------------------------------------");
            sw.WriteLine("!#");
            sw.WriteLine("!# EXAMPLES FOR BOTH RECORD TYPES FOLLOW BELOW");
            sw.WriteLine("!#");
            sw.WriteLine("!# NOTE: State definitions for modulation types with more than 5");
            sw.WriteLine("!# points per symbol (e.g. 64, 128 and 256 QAM) must be in ");
            sw.WriteLine("!# hexadecimal.");
            sw.WriteLine("!#       All other format definitions are in binary.");
            sw.WriteLine("!#---------------------------------------------------------");
            sw.WriteLine("!#");

            // Iterate through each format entry in dictionary and construct _strings specific to 
            // that format type based on unique format line and symbol count
            foreach (KeyValuePair<ModulationFormat, int[]> fmtPair in _stateDefs)
            {
                sw.WriteLine("!#");
                sw.WriteLine("!# State definitions for " + fmtPair.Key.ToString());
                sw.WriteLine("!#");

                // Get the number of lines and the symbol states per line
                int lines = DDemodMeasUtils.GetNumberOfLines(fmtPair.Key);
                // The per-line counts come from DDemodMeasUtils, and the loop below assumes they
                // add up to the length of the format's state array.
                int[] stateCounts = DDemodMeasUtils.GetNumberOfStatesPerLine(fmtPair.Key);
                
                // Base on cross term constellations is based on number of bits per symbol 15-20
                int bitsPerSym = DDemodMeasUtils.GetNumberOfBitsPerSymbol(fmtPair.Key);

                // Since it is difficult to differentiate between 0/1 and 00/01 alignments,
                // we use 00/01 alignment as a workaround for Demod format states < 16.
                int stringBase = 2;
                // In binary, each value is padded to bitsPerSym digits; for 8PSK (3 bits) the
                // value 1 is written as "001" and 5 as "101".
                int fmtstringlength = bitsPerSym;
                
                // Above 5 bits, values are written in hex with no padding; for 64 QAM, 0x3A
                // becomes "3A" and 0x5 becomes "5".
                if (bitsPerSym > 5)
                { // values are hexadecimal for S state file
                    stringBase = 16;
                    fmtstringlength = 1;
                }

                // For the differential PSK and Edge formats, the stored order is pair-swapped
                // before writing, and import applies the same swap to undo it.
                int[] reorderedStates = ReorderOutputStateBits(fmtPair.Key, fmtPair.Value);
                int ctr = 0;

                for (int lnNum = 1; lnNum <= lines; ++lnNum)
                {
                    ctr += stateCounts[lnNum - 1];
                    StringBuilder line = new StringBuilder();
                    for (int s = 0; s < stateCounts[lnNum - 1]; ++s)
                    {
                        line.Append("\"");
                        line.Append(Convert.ToString(reorderedStates[ctr - 1 - s], stringBase).ToUpper()
                            .PadLeft(fmtstringlength, '0'));
                        line.Append("\",");
                    }
                    // A record looks like ! "S_Qpsk_1","01","00", with the enum name as the key
                    // and a trailing comma after the last state.
                    sw.WriteLine("! \"S_" + fmtPair.Key.ToString() + "_" + lnNum.ToString() + "\"," + line.ToString());
                }
            }

            return string.Empty;
        }

        //The function returns reordered bit values, to be consistent with the symbol
        //to be consistent with the symbol decoding, as described in the Help 
        private int[] ReorderOutputStateBits(ModulationFormat format, int[] input)
        {
            // Swaps adjacent pairs. DifferentialQpsk {1,3,0,2} becomes {3,1,2,0}. Input must hold
            // at least 4 values, or 8 for DifferentialPsk8 and Edge.
            List<int> output = new List<int>();
            switch (format)
            {
                case ModulationFormat.DifferentialQpsk:
                    {
                        output.Add(input[1]);
                        output.Add(input[0]);
                        output.Add(input[3]);
                        output.Add(input[2]);
                        break;
                    }
                case ModulationFormat.DifferentialPsk8:
                case ModulationFormat.Edge:
                    {
                        output.Add(input[1]);
                        output.Add(input[0]);
                        output.Add(input[3]);
                        output.Add(input[2]);
                        output.Add(input[5]);
                        output.Add(input[4]);
                        output.Add(input[7]);
                        output.Add(input[6]);
                        break;
                    }
                default:
                    {
                        // Other formats get the same array back, not a copy.
                        return input;
                    }
            }

            return output.ToArray();
        }

        //The function parses state definition file and reorders the 
        //bit values, to be consistent with the symbol decoding, 
        //as described in the Help 
        public bool ImportConstlnStateString(string sFileName, string sStateDefFile)
        {
            // The flag is only set false right before a throw, so any normal return is true, even
            // when no format matched.
            bool isStateMapChanged = true;
            foreach (KeyValuePair<ModulationFormat, StateDefDesc> stateDefDescription in _stateDefDescriptions)
            {
                // Matches a whole line: "!", optional blanks, the quoted key root with "_" and a
                // line number, a comma, then the rest. Multiline lets ^ and $ match at every line.
                // The key root is inserted into the pattern as is.
                string lineMatchPattern = @"^!\s*""{0}_(?<linenum>\d+)"",\s*(?<linesymdefs>.*)$";
                // Each state is the next quoted string, after skipping any non-quote text. It must
                // contain only hex digits for hex formats, or only 0 and 1 for the others.
                string symVal = stateDefDescription.Value.IsHexSymbols
                    ? @"[^""]*""(?<symval>[0-9a-fA-F]*)"""
                    : @"[^""]*""(?<symval>[01]*)""";
                Regex lineNumDef = new Regex(string.Format(lineMatchPattern, stateDefDescription.Value.KeyRoot),
                    RegexOptions.IgnoreCase | RegexOptions.Multiline);

                Regex symbolDefs = new Regex(symVal,
                    RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

                Match match = lineNumDef.Match(sStateDefFile);
                int prevLineNum = 0;
                
                // Capacity is the full state count, for example 1 << 6 = 64 for 64 QAM.
                List<int> symbolMap = new List<int>(1 << stateDefDescription.Value.BitsPerSym);
                for (; match != null && match.Success; match = match.NextMatch())
                {
                    int curLineNum = -1;
                    if (int.TryParse(match.Groups["linenum"].Value, out curLineNum) && curLineNum == prevLineNum + 1)
                    {
                        // Every value on a line is inserted at the line's start position, which
                        // reverses the line and undoes export's backwards walk. For "01","00",
                        // inserting 1 and then 0 at index 0 gives [0,1].
                        int insertLocation = symbolMap.Count;

                        string symbolLineDefs = match.Groups["linesymdefs"].Value;
                        for (Match symbolDefMatch = symbolDefs.Match(symbolLineDefs);
                            symbolDefMatch != null && symbolDefMatch.Success;
                            symbolDefMatch = symbolDefMatch.NextMatch())
                        {
                            // Hex text such as FFFFFFFF parses to a negative int, which the range
                            // check below rejects along with anything at or above 1 << BitsPerSym,
                            // for example 16 or more for 16 QAM.
                            int stateBits = Convert.ToInt32(symbolDefMatch.Groups["symval"].Value,
                                stateDefDescription.Value.IsHexSymbols ? 16 : 2);
                            if (stateBits < 0 || stateBits >= 1 << stateDefDescription.Value.BitsPerSym)
                            {
                                isStateMapChanged = false;
                                throw new FileFormatException(new Uri(string.Format("file://{0}", sFileName)),
                                    string.Format("State definition file {0} format {1} line {2} contains invalid value {3}.",
                                    sFileName, stateDefDescription.Value.Key,
                                    curLineNum.ToString(), symbolDefMatch.Groups["symval"].Value));
                            }
                            // A state value may appear only once within one format, across all of
                            // its lines.
                            if (symbolMap.Contains(stateBits))
                            {
                                isStateMapChanged = false;
                                throw new FileFormatException(new Uri(string.Format("file://{0}", sFileName)),
                                    string.Format("State definition file {0} format {1} line {2} contains duplicate value {3}.",
                                    sFileName, stateDefDescription.Value.Key,
                                    curLineNum.ToString(), symbolDefMatch.Groups["symval"].Value));
                            }
                            symbolMap.Insert(insertLocation, stateBits);
                        }
                        prevLineNum = curLineNum;
                    }
                }
                // A format with no matching lines keeps its current map. A partial file only
                // replaces the formats it names, and each format it names must list every state.
                if (symbolMap.Count > 0)
                {
                    // A named format must supply every state, for example exactly 128 values for
                    // 128 QAM, or the import throws.
                    if (symbolMap.Count != 1 << stateDefDescription.Value.BitsPerSym)
                    {
                        isStateMapChanged = false;
                        throw new FileFormatException(new Uri(string.Format("file://{0}", sFileName)),
                            string.Format("State definition file {0} format {1} contains {2} states, expected {3}.",
                            sFileName, stateDefDescription.Value.Key,
                            symbolMap.Count.ToString(), (1 << stateDefDescription.Value.BitsPerSym).ToString()));
                    }
                    // The pair swap is its own inverse, so this restores the order that
                    // ReorderOutputStateBits changed on export.
                    int[] orderedStates = ReorderInputStateBits(stateDefDescription.Key, symbolMap);
                    //Update the dictionary here
                    if (_stateDefs.ContainsKey(stateDefDescription.Key))
                    {
                        _stateDefs[stateDefDescription.Key] = orderedStates;
                    }
                    else
                    {
                        _stateDefs.Add(stateDefDescription.Key, orderedStates);
                    }
                }
            }

            return isStateMapChanged;
        }

        /// <summary>
        /// Mirrors ReorderOutputStateBits but takes a list; other formats get a new array copied
        /// from the list.
        /// </summary>
        private int[] ReorderInputStateBits(ModulationFormat format, List<int> input)
        {
            List<int> output = new List<int>();
            switch (format)
            {
                case ModulationFormat.DifferentialQpsk:
                    {
                        output.Add(input[1]);
                        output.Add(input[0]);
                        output.Add(input[3]);
                        output.Add(input[2]);
                        break;
                    }
                case ModulationFormat.DifferentialPsk8:
                case ModulationFormat.Edge:
                    {
                        output.Add(input[1]);
                        output.Add(input[0]);
                        output.Add(input[3]);
                        output.Add(input[2]);
                        output.Add(input[5]);
                        output.Add(input[4]);
                        output.Add(input[7]);
                        output.Add(input[6]);
                        break;
                    }
                default:
                    {
                        return input.ToArray();
                    }
            }
            return output.ToArray();
        }


        private void ExportConstlnStateFile(string filename)
        {
            // Passes the SCPI file name to the serializer with 0 as the second argument, matching
            // the import path.
            _constlnStateSerializer.ExportConstellationState(filename, 0);
        }

        private void ImportConstlnStateFile(string filename)
        {
            _constlnStateSerializer.ImportConstellationState(filename, 0);
        }

        /// <summary>
        /// Signature handed to CommandUIAction, which passes the file name from the shared string
        /// element.
        /// </summary>
        private delegate void ExportImportDelegate(string fileName);

        #region Member Variables
        // ConstlnStateDefDescriptions dictionary items
        private Dictionary<ModulationFormat, StateDefDesc> _stateDefDescriptions;

        // ConstlnStateDefs dictionary items
        private Dictionary<ModulationFormat, int[]> _stateDefs;
        private IDataDictionary _dict = null;

        private ConstlnStateSerializer _constlnStateSerializer;

        #endregion //Member Variables
    }
}
