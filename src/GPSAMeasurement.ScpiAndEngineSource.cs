/*
 * Provides the measurement's SCPI command setup, save and recall of zone-span traces, detector and
 * noise-source handling, and read-only accessors used by the GPSA engine. SavingState flattens the
 * top and bottom zone-save dictionaries into Hashtables, storing traces as one shared X array plus
 * a list of Y arrays; HandleRecallingZoneSpanSaveArrays rebuilds Spectrum objects from that
 * layout. AddScpi and AddSpidermanScpi attach commands to a ScpiTree, and the diagnostic LOG
 * command walks every loaded assembly to group public constant strings by value. Event handlers
 * keep noise-source, SNS and source state in step with the engine, and the trace-data overrides
 * route compression and peak queries to the user traces under StateLock and the engine lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Application.ResourceCatalog.files.Common;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements {
    /// <summary>
    /// This class manages the measurement object for GPSA measurements
    /// </summary>
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler {

        /// <summary>
        /// Rebuilds zone-span traces from a recalled table into zoneSaveTable; the table layout is
        /// the one written by HandleSavingZoneSpanSaveArrays. Any missing trace list or missing
        /// frequency entry leaves zoneSaveTable untouched.
        /// </summary>
        private void HandleRecallingZoneSpanSaveArrays(Hashtable ht, Dictionary<String, object> zoneSaveTable, BriroDor.GPSA.GpsaEngine engine) {
            ArrayList savedZoneSpanData = ht["ZoneSavedTraces"] as ArrayList;
            if (savedZoneSpanData == null) return;

            // get other saved values to create traces
            if (ht["ZoneSaveSpectrumStartFreq"] == null || ht["ZoneSaveSpectrumStopFreq"] == null) return;
            // Both frequencies are unboxed as double, so the saved entries must hold doubles;
            // these same values are applied to every rebuilt trace.
            double startFreq = (double)ht["ZoneSaveSpectrumStartFreq"];
            double stopFreq = (double)ht["ZoneSaveSpectrumStopFreq"];
            // Only the frequencies are checked for presence above, so a table that has them is
            // expected to also carry this int entry.
            int NumValidPoints = (int)ht["ZoneSaveSpectrumNumValidPoints"];

            // we could calculate the x data using the step size, but create from the save anyway
              double[] xData = (double[])savedZoneSpanData[0];
              // Index 0 holds the X array shared by all traces and index 1 holds one Y array per
              // trace, in trace order.
              ArrayList yValueSaveData = (ArrayList)savedZoneSpanData[1];
            // The trace count comes from the live dictionary, not from the saved list, so the
            // saved Y list must hold at least this many arrays.
            int numTraces = (int)_dataDictionary["NUM_SPECTRUM_TRACES"];
            // create the zone data
            Spectrum[] ZoneSpecData = new Spectrum[numTraces];
            for (int i = 0; i < numTraces; ++i) {
                // Each trace is sized to the saved X length, so the copies below fill it from
                // index 0 without offset.
                ZoneSpecData[i] = new Spectrum(xData.Length);
            }
            // fill in the zone data
            for (int i = 0; i < numTraces; ++i) {
                // Every trace receives its own copy of the shared X data; the Y array at the same
                // index supplies that trace's values.
                xData.CopyTo(((SpectrumCollection)ZoneSpecData[i]).X, 0);
                ((double[])yValueSaveData[i]).CopyTo(((SpectrumCollection)ZoneSpecData[i]).Y, 0);
                ((SpectrumCollection)ZoneSpecData[i]).StartFreq = startFreq;
                ((SpectrumCollection)ZoneSpecData[i]).StopFreq = stopFreq;
                ((SpectrumCollection)ZoneSpecData[i]).NumValidPoints = NumValidPoints;
            }

            // Stored under the same key that SavingState looks for, where it is read back as an
            // ISpectrum array.
            zoneSaveTable["ZoneSavedTraces"] = ZoneSpecData;
        }

        /// <summary>
        /// Serializes the top and bottom zone-save dictionaries into fresh Hashtables under
        /// "ZoneSaveTop" and "ZoneSaveBottom". Ordinary entries are copied as they are; only the
        /// trace array is reshaped into plain arrays.
        /// </summary>
        public override void SavingState(Hashtable data) {
            // Both dictionaries are enumerated directly below, so they must exist in the data
            // dictionary before a save.
            Dictionary<String, object> zoneSaveTop = _dataDictionary.SafeGet<Dictionary<String, object>>("ZoneSaveTop");
            Dictionary<String, object> zoneSaveBottom = _dataDictionary.SafeGet<Dictionary<String, object>>("ZoneSaveBottom");
            // keys are the string representing the bound of the original state variable being saved
            Hashtable zoneSaveTableTop = new Hashtable();
            Hashtable zoneSaveTableBottom = new Hashtable();

            // for now, only saving the zone data from the save state, important things are done in derivedadapters
            foreach (string key in zoneSaveTop.Keys) {
                // The trace entry holds spectrum objects, which are converted to X and Y arrays
                // instead of being stored directly.
                if (key == "ZoneSavedTraces") {
                    // set up X and Y data arrays for this
                    HandleSavingZoneSpanSaveArrays(zoneSaveTop, zoneSaveTableTop, key);
                } else {
                    // Hashtable.Add throws on a repeated key, but the keys come from one
                    // dictionary and are therefore distinct.
                    zoneSaveTableTop.Add(key, zoneSaveTop[key]);
                }
            }
            foreach (string key in zoneSaveBottom.Keys) {
                if (key == "ZoneSavedTraces") {
                    // set up X and Y data arrays for this
                    HandleSavingZoneSpanSaveArrays(zoneSaveBottom, zoneSaveTableBottom, key);
                } else {
                    zoneSaveTableBottom.Add(key, zoneSaveBottom[key]);
                }
            }

            // Assigning by index replaces any earlier entries for these keys in the outgoing data.
            data["ZoneSaveTop"] = zoneSaveTableTop;
            data["ZoneSaveBottom"] = zoneSaveTableBottom;
        }

        /// <summary>
        /// Converts the ISpectrum array under "ZoneSavedTraces" into an ArrayList of the X array of
        /// trace 0 followed by an ArrayList of all Y arrays, and adds it to ht under key. A missing
        /// or wrongly typed entry adds nothing.
        /// </summary>
        private static void HandleSavingZoneSpanSaveArrays(Dictionary<String, object> zoneSaveCollection, Hashtable ht, string key) {
            ISpectrum[] zoneSaveArray = zoneSaveCollection["ZoneSavedTraces"] as ISpectrum[];
            if (zoneSaveArray == null) {
                return;
            }
            ArrayList yValuesArrays = new ArrayList();

            // Exactly six traces are read, so the array must have at least six elements.
            for (int i = 0; i < /* number of Zone span saved traces */ 6; ++i) {
                yValuesArrays.Add(((IXYData)zoneSaveArray[i]).Y);
            }

            ArrayList zoneSavedTracesData = new ArrayList();
            // Only the first trace's X data is kept; recall copies it back into every trace.
            zoneSavedTracesData.Add(((IXYData)zoneSaveArray[0]).X);
            zoneSavedTracesData.Add(yValuesArrays);

            // Uses Add, so ht must not already contain key.
            ht.Add(key, zoneSavedTracesData);
        }
        /// <summary>
        /// Adds a spiderman command for anything that has its source in measurement and is SCPI-visible, has no other way to do it
        /// </summary>
        /// <param name="theTree"></param>
        public void AddSpidermanScpi(ScpiTree theTree) {

            // Registers SCPI for the trace query, trace math, diagnostics, MA marker, peak search,
            // trace mean, gram, average, and service groups into the same tree.
            _userTraceUI.TraceQuery.AddScpi(theTree);
            _userTraceUI.MathScpi.AddScpi(theTree);
            _diagFunctionality.AddScpi(theTree);
            _maMarkerUI.AddScpi(theTree);
            _peakSearchUI.AddTracMathPeakScpi(theTree);
            _userTraceUI.AddTraceMathMeanScpi(theTree);
            _userTraceUI.AddGramScpi(theTree);
            _averageGroup.AddScpi(theTree);
            _serviceFunctionality.AddScpi(theTree);         // SPRUCE Test Support

            // The limit extender is handed over here and the field is cleared just after, so a
            // later call would pass null to ConnectSpiderman.
            _limitParamEvents.ConnectSpiderman(theTree, _limitScpiExtender);

            // null the reference to allow GC
            // the OnCommunication/SCPI/SAMode.cs/tree also holds a reference to it, so it cannot be GC'd until the end of the mode
            // this just stops the reference count from going to 3
            _limitScpiExtender = null;
        }

        /// <summary>
        /// Adds gpsa scpi commands
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree) {
            // The base tree is built first so the SENSe, MMEMory and DIAGnostic lookups below can
            // find nodes it created.
            base.AddScpi(theTree);

            ScpiNode sense = theTree.FindNode("SENSe");

            if (sense != null) {
                ScpiNode det = sense.FindChild("DETector");

                if (det != null) {

                    ScpiNode func = det.FindChild("FUNCtion");

                    // A FUNCtion node that already exists is left as is; only a missing one gets
                    // the detector command and query.
                    if (func == null) {
                        // The command and the query use separate parameter objects, each starting
                        // from Autopeak, so parsing a set value does not alter the query's output
                        // element.
                        EnumParameter prm1 = new EnumParameter(new EnumDataElement(BriroDor.Types.Detector.Autopeak));
                        CommandUIAction detactn = new CommandUIAction(new SetDetectorDelegate(SetDetectorSCPI), null, prm1.DataElement);
                        ScpiCommand cmd1 = new ScpiCommand(new ScpiParameter[] { prm1 }, detactn);

                        EnumParameter prm2 = new EnumParameter(new EnumDataElement(BriroDor.Types.Detector.Autopeak));
                        QueryUIAction detactn1 = new QueryUIAction(new GetDetectorDelegate(GetDetectorSCPI), prm2.DataElement);
                        ScpiQuery que1 = new ScpiQuery(null, detactn1, new ScpiParameter[] { prm2 });

                        // The brackets make FUNCtion an optional keyword in SCPI, so the detector
                        // can be set or queried at the DETector level.
                        func = new ScpiNode("[FUNCtion]", cmd1, que1);
                        det.AddChild(func);
                    }
                }
            }

            // The spectrogram export command is added only when disk access is licensed, and then
            // only when the advanced display license is present.
            if (LicenseUtil.IsDiskAccessAllowed) {
                // MMEMory:STORe:RESults
                StringDataElement fileName = new StringDataElement("");

                StringParameter filenamePrm = new StringParameter(fileName);
                filenamePrm.IsOptional = false;

                ScpiNode mmemStorRes = theTree.FindNode("MMEMory:STORe:RESults");

                bool licensed = BriroDor.GPSA.Deps.ViewDisplayCommon.IsAdvancedDisplayLicensed(_dataDictionary);

             
                   if (licensed) {
                    // The command parses the file name into fileName and passes it to
                    // DoMmemStorResultSpecTable.
                    CommandUIAction mmemStorAction = new CommandUIAction(new MmemStorSpectrogramDelegate(DoMmemStorResultSpecTable), null, fileName);
                    ScpiCommand ascpiToBinCmd = new ScpiCommand(new ScpiParameter[] { filenamePrm }, mmemStorAction);

                    // mmemStorRes is dereferenced here, so the base tree must already contain
                    // MMEMory:STORe:RESults.
                    mmemStorRes.AddChild(new ScpiNode("SPECtrogram", ascpiToBinCmd, null));
                }
            }

            // unknows things about dictionaries, requested by SPRUCE
            CreateDiagDictionariesNodes(theTree.FindNode("DIAGnostic"));
        }

        /// <summary>
        /// Adds DIAGnostic:DICTionaries:LOG with a required file-name string. Any exception,
        /// including a null diagNode, is swallowed, so the tree simply lacks the command.
        /// </summary>
        private void CreateDiagDictionariesNodes(ScpiNode diagNode) {
            try {
                // [DIAGnostic]:DICTionaries:LOG "filename". Log the current dictionaries into the given file
                ScpiNode dictionariesNode = diagNode.FindChild("DICTionaries");
                // An existing DICTionaries node is reused so that adding LOG does not create a
                // second sibling with the same name.
                if (dictionariesNode == null)
                    dictionariesNode = diagNode.AddChild(new ScpiNode("DICTionaries"));
                // "DIAGnostic:DICTionaries:LOG \"filename\""
                StringDataElement fileNameElem = new StringDataElement("");
                StringParameter filenamePrm = new StringParameter(fileNameElem);
                filenamePrm.IsOptional = false;

                // The string-taking delegate type is reused here to route the parsed file name to
                // LogDictionaries.
                CommandUIAction logCommandAction = new CommandUIAction(new MmemStorSpectrogramDelegate(LogDictionaries), null, fileNameElem);
                ScpiCommand logCommand = new ScpiCommand(new ScpiParameter[] { filenamePrm }, logCommandAction);
                dictionariesNode.AddChild("LOG", logCommand, null);
            }
            catch (Exception) {
            }
        }

        // unknows things about dictionaries, requested by SPRUCE
        Dictionary<string, List<string>> names = new Dictionary<string, List<string>>();
        /// <summary>
        /// names maps each constant string value to descriptions of every field declaring it, and
        /// checkedAssemb is the visited set for the assembly walk; both are filled by
        /// GetConstStringInAssembly and read by LogDictionaries.
        /// </summary>
        List<Assembly> checkedAssemb = new List<Assembly>();
        /// <summary>
        /// Writes constant values declared by more than one field to filename, and values declared
        /// once to a second file whose name is "single_" followed by filename, both relative to the
        /// current directory.
        /// </summary>
        private void LogDictionaries(string filename) {
            string baseDir = Directory.GetCurrentDirectory();
            // Both output names are checked, because the second file's name is derived from the
            // first; a name that leaves the current directory posts an illegal-parameter error and
            // nothing is written.
            if (!IsInsideDirectory(baseDir, filename) || !IsInsideDirectory(baseDir, "single_" + filename)) {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Invalid file name");
                return;
            }
            // Clearing first keeps results from an earlier LOG command from accumulating.
            names.Clear();
            checkedAssemb.Clear();
            StreamWriter writer;
            int countDupes;
            int dupeCount;

            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assmeb in assemblies) {
                // Each loaded assembly starts a recursive walk; the visited set stops assemblies
                // reached through references from being scanned twice.
                GetConstStringInAssembly(assmeb);
            }
            countDupes = 0;
            writer = new StreamWriter(filename);
            StreamWriter singleWriter = new StreamWriter("single_" + filename); ;
            foreach (var key in names.Keys) {
                // A value with two or more declaring fields is a duplicate group; each entry is
                // numbered from 0 within its group.
                if (names[key].Count > 1) {
                    dupeCount = 0;
                    foreach (var name in names[key]) {
                        // For example, a value "Freq" declared in two types writes lines "0.
                        // \"Freq\" => Ns.TypeA - isNestedClass:False, keyname:F" and "1. \"Freq\"
                        // => ..." for the second declaration.
                        string line = string.Format("{2}. \"{0}\" => {1}", key, name, dupeCount.ToString());
                        writer.WriteLine(line);
                        ++dupeCount;
                    }
                    // The total counts every entry in every duplicate group; groups of 2 and 3 add
                    // up to 5.
                    countDupes += dupeCount;
                }
                else {
                    // Every list in names has at least one entry, so index 0 exists here.
                    string line = string.Format("\"{0}\" => {1}", key, names[key][0]);
                    singleWriter.WriteLine(line);
                }
            }
            writer.WriteLine();
            // The summary follows a blank line after all duplicate groups.
            writer.WriteLine("Total number of duplicates: {0}", countDupes);
            writer.Close();
            singleWriter.Close();
        }
        /// <summary>
        /// Returns true when path, resolved against baseDir, lies under baseDir, comparing without
        /// case. The trailing separator stops "C:\app2\x" from matching base "C:\app"; "..\x"
        /// resolves to "C:\x" and fails, and an absolute path is taken as given by Path.Combine, so
        /// one outside baseDir fails too.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path) {
            string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, path));
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Depth-first walk: the assembly is marked visited before its references are loaded, so
        /// reference cycles end the recursion.
        /// </summary>
        private void GetConstStringInAssembly(Assembly assem) {
            if (checkedAssemb.Contains(assem)) {
                return;
            }
            checkedAssemb.Add(assem);
            // go iteratly over all assembly references
            AssemblyName[] refrenced = assem.GetReferencedAssemblies();
            foreach (var dle in refrenced) {
                try {
                    // References that fail to load are skipped and the walk continues with the
                    // next one.
                    Assembly reff = Assembly.Load(dle);
                    GetConstStringInAssembly(reff);
                }
                catch(Exception) {
                }
            }
            // don't check system/windows/microsoft assemblies
            if (assem.FullName.Contains("Windows.")
                || assem.FullName.Contains("System.")
                || assem.FullName.Contains("Microsoft")
                || assem.FullName.Contains("Keysight.Ccl.Api.Lxi")
                || assem.FullName.Contains("Agilent.Physics.LogicalHardware")) {
                // Framework and the listed platform assemblies are skipped only after their
                // references were walked, so assemblies they reference are still scanned.
                return;
            }
            // GetTypes can throw when some types fail to load; the catch then skips the rest of
            // this assembly.
            try {
                // get all const strings of this assembly
                string obj = "";
                foreach (var type in assem.GetTypes()) {
                    // Any type whose name contains "Keys" is excluded from the scan.
                    if (type.Name.Contains("Keys")) {
                        continue;
                    }
                    var val = GetConstantStrings(type);
                    foreach (var tp in val) {
                        // Types without a base type, such as interfaces, contribute no entries
                        // even if constants were found.
                        if (type.BaseType == null) {
                            continue;
                        }
                        // The fields are static literals, so the object passed to GetValue is
                        // ignored and the constant's value is returned.
                        string constValue = (string)tp.GetValue(obj);
                        string line = string.Format("{0}.{1} - isNestedClass:{2}, keyname:{3}", type.Namespace, type.Name, type.IsNested, tp.Name);
                        if (!names.ContainsKey(constValue))
                            names[constValue] = new List<string>();
                        names[constValue].Add(line);
                    }
                }
            }
            catch(Exception) {
            }
        }
        /// <summary>
        /// Selects public static string fields that are literal and not readonly, which are const
        /// fields. FlattenHierarchy also returns public constants inherited from base classes, so
        /// one constant can appear under each derived type. Reflection failures yield an empty
        /// list.
        /// </summary>
        private List<FieldInfo> GetConstantStrings(Type type) {
            try {
                var fieldInfos = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);

                return fieldInfos.Where(fi => fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(string)).ToList();
            }
            catch(Exception) {
                return new List<FieldInfo>();
            }
        }

        /// <summary>
        /// Switches the result type to Spectrogram before checking SpectrogramResultState, then
        /// exports measurement results to filename within the default results directory.
        /// </summary>
        private void DoMmemStorResultSpecTable(string filename) {
            IEnumParameter resultState = DataDictionary.SafeGet<IEnumParameter>("GpsaMeasResultType");
            resultState.Value = GpsaMeasResultType.Spectrogram;
            
            // see if the measurement is valid
            bool success = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState").Value;
            // When no valid spectrogram result exists, a mass-storage error with the no-data
            // message is posted and no file is written.
            if (!success) {
                    IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, ApplicationResourceHelper.GetMessage(CommonResources.NoData));
                    return;
            }
            
            ISaveRecallService saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string path = saveRecallService.GetDataDefaultDirectory(DataContainerType.MeasurementResults, null);
            path = Path.Combine(path, filename);
            // The path is passed by reference, so the service may change it during export.
            saveRecallService.DoExportDataToFile(ref path, DataContainerType.MeasurementResults, 1);
        }

        /// <summary>
        /// Set the detector from the SCPI detector command.  Used to restrict detector selection on modes.
        /// Derived classes need to override this method to accommodate their particular detector scheme
        /// </summary>
        /// <param name="det"></param>
        protected virtual void SetDetectorSCPI(BriroDor.Types.Detector det) {
            // Rejects CEPeak and CENegative, then applies the EMI license checks, and only after
            // all checks pass writes the detector into LegacyDetector.
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            //  Hack to turn off the obsolete CEPeak* detectors until they
            //  are removed from the ObjectModel.
            if (det == Detector.CEPeak) {
                messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "CEPeak is not a valid choice");
                return;
            } 
            else if (det == Detector.CENegative) {
                messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "CENegative is not a valid choice");
                return;
            }

            //  Warpspeed - don't allow EMI detectors unless advanced license is there
            if (StateHelpers.IsDetectorEmi(det)) {
                // The platform database must hold a bool "EMCSupportAvail"; the unboxing cast
                // requires it.
                var platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                bool platEmiSupport = (bool)platformDB["EMCSupportAvail"];
                object emcSupportAvail = _dataDictionary["EMCSupportAvail"];
                // The advanced-feature error is posted only when the platform lacks EMC support
                // and no "EMCSupportAvail" override exists in the dictionary.
                if (!platEmiSupport && emcSupportAvail == null) {
                    string errMsg = ApplicationResourceHelper.GetMessage(CommonResources.AdvancedFeature);
                    messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, errMsg);
                    return;
                }

                //If "EMCSupportAvail" is not Null, but is set to false, setting LegacyDetector should fail.
                if (emcSupportAvail != null && !((bool)emcSupportAvail)) {
                    // An override present and set to false rejects every EMI detector, even when
                    // the platform supports EMC.
                    messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue, "Not a valid choice");  //"-224, "Illegal parameter value; EMI detector is only valid choice for CISPR QP and EMI Average RBWs"
                    return;
                }
            }

            var legacyDetector = _dataDictionary.SafeGet<IEnumParameter>("LegacyDetector");
            legacyDetector.Value = det;
        }

        /// <summary>
        /// Reads LegacyDetector and reports Normal when it is undefined or still marked to be
        /// computed, so the query always answers with a concrete detector.
        /// </summary>
        private Detector GetDetectorSCPI() {
            var legacyDetector = _dataDictionary.SafeGet<IEnumParameter>("LegacyDetector");
            BriroDor.Types.Detector det = (BriroDor.Types.Detector)legacyDetector.Value;
            //  when there is a bad combination, the LegacyDetector will go to EDetectorUndefined
            if (det == Detector.EDetectorUndefined || det == Detector.EDetectorToBeComputed) {
                det = Detector.Normal;
            }
            return det;
        }


        #region ENR state updating methods
        /// <summary>
        /// Copies the thread-side attachment flag into _snsAttached and, when attached, posts an
        /// advisory and reads the ENR data. The handler does nothing while the measurement is
        /// inactive.
        /// </summary>
        void EventHandle_isSNSChanged(object sender, EventArgs e) {
            if (!IsActive) return; //unadvised!

            _snsAttached.Value = _threadSnsAttached.Value;
            if (_snsAttached.Value) {
                _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.ENRRead));
                ENRRead();
            }
        }

        /// <summary>
        /// Checks that the SNS service and its data exist and hold at least one frequency point. A
        /// missing service is only logged; missing data or zero points posts a read-failed error
        /// and clears _snsAttached, and success clears the message line.
        /// </summary>
        private void ENRRead() {
            ISNSServices _snsService = InstrumentServiceProvider.GetService<ISNSServices>();
            if (_snsService == null) {
                MessageLogger.Instance.Publish(GetType().Name + ": %1", EventLogEntryType.Error, new string[] { "Missing SNS Service!" + Environment.NewLine + Environment.StackTrace });
                return;
            }
            
            ISNSData _snsData     = _snsService.Data;
            if (_snsData == null) {
                MessageLogger.Instance.Publish(GetType().Name + ": %1", EventLogEntryType.Error, new string[] { "Missing SNS Data!" + Environment.NewLine + Environment.StackTrace });
            }

            //  failure if numPoints == 0, else success
            if (_snsData != null) {
                if (_snsData.FreqPointsNumber == 0) {
                    _messageService.PostErrorMsg(ScpiStatusNumber.CommunicationError, ApplicationResourceHelper.GetMessage(CommonResources.ENRReadFailed));
                    _snsAttached.Value = false;
                    return;
                }
                else {
                    // success, clear the message
                    _messageService.ClearMsgLine();
                }
            }
            else {
                _messageService.PostErrorMsg(ScpiStatusNumber.CommunicationError, ApplicationResourceHelper.GetMessage(CommonResources.ENRReadFailed));
                _snsAttached.Value = false;
                return;
            }
        }

        void UpdateNoiseSourceType(object sender, EventArgs e) {
            // With no SNS connected the type is forced to CalFile, so only a connected SNS can
            // select the source-table type.
            if (!Engine.SNSConnectedState) _noiseSourceType.Value = NoiseSourceEnumType.CalFile;

            if ((NoiseSourceEnumType)_noiseSourceType.Value == NoiseSourceEnumType.CalFile)
                Engine.NoiseSourceTypeUpdate(Agilent.SAPhysics.NoiseSource.NoiseSourceType.CalFileNsType);
            else
                Engine.NoiseSourceTypeUpdate(Agilent.SAPhysics.NoiseSource.NoiseSourceType.SourceTableNsType);
        }

        void UpdateNoiseSourceState(object sender, EventArgs e) {
            // Passes the current on/off state of the noise-source parameter to the engine.
            Engine.NoiseSourceStateUpdate(_noiseSourceState.Value);
        }

        /// <summary>
        /// Pushes source-table type to the engine and toggles the noise-source state off then on,
        /// then reapplies the user's type and state through the regular handlers. Because the SNS
        /// may not be connected, the type handler can switch it back to CalFile.
        /// </summary>
        void EventHandle_EEPROMReadFailure(object sender, EventArgs e) {
            Engine.NoiseSourceTypeUpdate(Agilent.SAPhysics.NoiseSource.NoiseSourceType.SourceTableNsType);
            Engine.NoiseSourceStateUpdate(OnOffValue.Off);
            Engine.NoiseSourceStateUpdate(OnOffValue.On);

            UpdateNoiseSourceType(sender, e);
            UpdateNoiseSourceState(sender, e);

            _messageService.PostErrorMsg(ScpiStatusNumber.CommunicationError, ApplicationResourceHelper.GetMessage(CommonResources.ENRReadFailed));
        }
        #endregion

        /// <summary>
        /// Any change to the monitored value clears the EMC standard-monitor flag.
        /// </summary>
        void EmcSelectionMonitorReset_ValueChanged(object sender, EventArgs e) {
            IBooleanParameter emcStandardMonitor = _dataDictionary.SafeGet<IBooleanParameter>(Names.EmcStandardMonitor);
            emcStandardMonitor.Value = false;
        }

        /// <summary>
        /// Handles error number 4 carrying "External Source Error" text by turning the source off,
        /// marking the selected source as waiting for connection, and posting a system error; other
        /// errors and warnings are posted only when the matching trace switch is on.
        /// </summary>
        void AcquisitionErrorHandler(object sender, AcquisitionErrorsEventArgs args) {
            foreach (var error in args.Errors) {
                if (error.Severity == InformationType.Error && error.Number == 4) {
                    if (error.OptionalText.Contains("External Source Error")) {
                        // if an error due to a source that has been disconnected or an external source that
                        // has been shutoff is experienced, reset everything that is necessary one can
                        var sourceMode = _dataDictionary.SafeGet<IEnumParameter>("SourceState");
                        BriroDor.Types.SourceMode mode = (BriroDor.Types.SourceMode)sourceMode.Value;
                        // Writing only when the mode differs avoids a redundant parameter change
                        // when the source is already off.
                        if (mode != BriroDor.Types.SourceMode.Off) {
                            sourceMode.Value = BriroDor.Types.SourceMode.Off;
                        }

                        // set source status to off since we are no longer finished, must do before call to abort measurements
                        var sourceStateArray = _dataDictionary.SafeGet<IEnumParameterArray>("SourceListVerifyState");
                        var indexSelected = _dataDictionary.SafeGet<IIntParameter>("SourceOrderSelected");
                        // The selected index is used directly as the array index, so it must be in
                        // range of the verify-state array.
                        sourceStateArray[indexSelected.Value].Value = ExternallSourceState.WaitingForConnection;

                        string errorstr = "Source connection lost, check interface connection";
                        ReportSystemError(errorstr);
                    }

                }
                // This check runs for every error, so a source error can also produce a second
                // PhysicsError message.
                if (error.Severity == InformationType.Error && _physicsErrorSwitch.TraceError) {
                    ReportSystemError($"PhysicsError: {error.Text}");
                }
                if (error.Severity == InformationType.Warning && _physicsErrorSwitch.TraceWarning) {
                    ReportSystemError($"PhysicsWarning: {error.Text}");
                }
            }
        }

        /// <summary>
        /// Posts message as a SCPI system error through the message service.
        /// </summary>
        protected static void ReportSystemError(string message) {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

            messageService.PostErrorMsg(ScpiStatusNumber.SystemError, message);
        }
        #region IGpsaEngineSource Members

        /// <summary>
        /// The preselector center button control object
        /// </summary>
        public PreselectorCenter PreselectorCenter { get { return _preselCenter; } }

        /// <summary>
        /// The button control object for amplitude settings
        /// </summary>
        public AmplitudeFunctionality AmplitudeFunctionality { get { return _amplitudeFunctionality; } }

        /// <summary>
        /// The button control object for band settings
        /// </summary>
        public BandGroup BandUI { get { return _bandGroup; } }

        /// <summary>
        /// The button control object for detector settings
        /// </summary>
        public DetectorParamGroup DetectorUI { get { return _detectorGroup; } }

        /// <summary>
        /// the span user interface group
        /// </summary>
        public SpanGroup SpanUI { get { return _spanUI; } }

        /// <summary>
        /// The button control object for marker settings
        /// </summary>
        public MarkerGroup MarkerUI { get { return _markerGroup; } }

        /// <summary>
        /// The button control object for marker-to settings
        /// </summary>
        public MarkerToGroup MarkerToUI { get { return _markerToUI; } }

        /// <summary>
        /// The button control object for marker function settings
        /// </summary>
        public MarkerFuncGroup MarkerFuncUI { get { return _markerFuncUI; } }

        //  CCDF Dependency
        public MaMarkerGroup MAMarkerUI { get { return _maMarkerUI; } }

        /// <summary>
        /// The button control object for measurement setup settings
        /// </summary>
        public MeasSetupParamGroup MeasSetupUI { get { return _measSetupGroup; } }

        /// <summary>
        /// The button control object for peak search
        /// </summary>
        public PeakSearchGroup PeakSearchUI { get { return _peakSearchUI; } }

        /// <summary>
        /// The button control object for sweep time and points
        /// </summary>
        public SweepTimePtsGroup SweepTimePtsUI { get { return _sweepTimePtsUI; } }

        /// <summary>
        /// The button control object for sweep type
        /// </summary>
        public SweepTypeGroup SweepTypeUI { get { return _sweepTypeUI; } }

        /// <summary>
        /// The button control object for user trace
        /// </summary>
        public UserTraceGroup UserTraceUI { get { return _userTraceUI; } }

        public BriroDor.GPSA.GpsaEngine Engine { get { return _engine; } }

        public BriroDor.GPSA.ZoneSpanDataAdapter ZoneSpanDataAdapter { get { return _zoneSpanDataAdapter; } }
        #endregion


        /// <summary>
        /// Access to atm the ParamGroupDiagAcq Object
        /// </summary>
        public ParamGroupDiagAcq DiagAcqUI { get { return _diagAcqUI; } }
        /// <summary>
        /// Returns the number of traces this measurement is providing
        /// </summary>
        public int NumberOfTraces {
            get {
                // Counts all traces using NUM_TRACES; the zone recall uses the separate
                // NUM_SPECTRUM_TRACES entry.
                return (int)_dataDictionary["NUM_TRACES"];
            }
        }

        /// <summary>
        /// Lock object for shared state 
        /// </summary>
        public object StateLock {
            // GetCompTrace takes this lock before the engine lock; other code taking both should
            // keep that order.
            get { return _stateLock; }
        }

        public Hashtable Platform {
            get { return _platform; }
        }
        public GateFunctionality GateFunctionality { get { return _gateFunc; } }
        public BriroDor.Measurements.StateFactories.LimitUiFunctionality LimitFunctionality { get { return _limitFuncs; } }
        /// <summary>
        /// True when all running operations probably signaled that they are done
        /// </summary>
        public static bool SignaledDone { get { return s_signaledDone; } }

        /// <summary>
        /// Refreshes the read/fetch data for the trace before the base class dumps it.
        /// </summary>
        protected override ListValue TraceDump(int index) {
            UpdateMeasReadFetchData(index);
            return base.TraceDump(index);
        }

        /// <summary>
        /// x values are never scaled and traces are never complex; the bool comes from the
        /// two-argument overload.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex) {
            xMagnifier = 1;
            isComplex = false;                  // MXA does not have complex traces
            return GetCalcDataParameters(commandType, index);
        }

        /// <summary>
        /// Method returns true: Y-values are returned, false: '0, 0' is returned
        /// </summary>
        public bool GetCalcDataParameters(CalcDataCommandType commandType, int traceNum) {
            // sanity check
            int numTraces = (int)_dataDictionary["NUM_TRACES"];
            // Valid numbers run from 0 to the trace count inclusive; anything else returns false.
            if (traceNum > numTraces || traceNum < 0) {
                return false;
            }

            // Any trace from 1 up returns true for every command; trace 0 returns true only for
            // Data, so Peaks on trace 0 returns false.
            if (traceNum != 0) return true;

            return (commandType == CalcDataCommandType.Data);
        }

        protected override ListValue CalcDataCompress(int index, CalcDataCompressType compType, double soffset, double length, double roffset, int rlimit, ListValue trace, double xMagnifier, bool isComplex) {
            return GetCompTrace(index, compType, soffset, length, roffset, rlimit, trace);
        }

        /// <summary>
        /// traceNum is 1-based: trace 1 reads UserTraces[0]. Both locks are held while the engine
        /// trace and input array are read and compressed.
        /// </summary>
        public ListValue GetCompTrace(int traceNum, CalcDataCompressType compType, double soffset, double length, double roffset, int rlimit, ListValue trace) {
            double[] resultArray;
            //  put a lock around  
            lock (StateLock) {
                lock (Engine) {
                    double[] doubleArray = (double[])trace.ToArray();
                    ISpectrum ispec = Engine.UserTraces[traceNum - 1].Result;
                    double freqResolution;
                    if (!ispec.IsFreqDomain) {
                        // For time-domain traces the resolution is the inverse of the bucket size,
                        // so a 0.001 bucket gives 1000; frequency-domain traces use 1.0.
                        freqResolution = 1.0 / (ispec as IXYData).BucketSize;
                    }
                    else {
                        freqResolution = 1.0;
                    }
                    // PeakSegment and Export compress the supplied trace values; other types
                    // compress the engine trace's Y data and then apply the peak query's Y unit
                    // transform.
                    if (compType == CalcDataCompressType.PeakSegment || compType == CalcDataCompressType.Export) {
                        resultArray = CalcCompPeakMethod.ExecCompress(compType, soffset, length, roffset, rlimit, doubleArray, doubleArray.Length, freqResolution, false, true);
                    }
                    else {
                        resultArray = CalcCompPeakMethod.ExecCompress(compType, soffset, length, roffset, rlimit, (ispec as IXYData).Y, (ispec as IXYData).NumPoints, freqResolution, false);
                        PeakSearchUI.PKQuery.YUnitTransform(resultArray, false, 0, false);
                    }
                }
            } //  end of lock

            // The result is wrapped as a new list value after both locks are released.
            return new SAListValue<double>(resultArray);
        }

        public override ListValue GetCalcDataPeakTrace(int index, double threshold, double excursion, CalcDataPeakType peakType, CalcDataPeakLineType lineType) {
            // When the parameters reject the trace, including Peaks on trace 0, the base
            // implementation answers instead of the peak query.
            if (!GetCalcDataParameters(CalcDataCommandType.Peaks, index)) {
                return base.GetCalcDataPeakTrace(index, threshold, excursion, peakType, lineType);
            }
            return PeakSearchUI.PKQuery.CalcResult(index, threshold, excursion, peakType, lineType);
        }
    }
}
