/*
 * Imports and exports the parameter sets of each radio format as files. SetConfiguration must run
 * first: it fixes the radio format, the import or export mode, the accepted extensions and the
 * dialog filter. In import mode it also sets the application name, the identifier key and the
 * measurement names that the import readers depend on. Import and export pick one dictionary by
 * index from the per-format dictionary arrays, so those arrays must be assigned beforehand.
 * DoImport dispatches on the file extension to a state, fps, setup or scp reader, each of which
 * loads data, adjusts keys and applies it to the dictionary. DoExport writes the dictionary's
 * collection back as an fps file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.Lte.FddScp;
using BriroDor.Measurements.Lte.TddScp;
using BriroDor.Measurements.Msr;
using BriroDor.Serialize;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Msr
{
    /// <summary>
    /// Most failures are reported as SCPI status numbers through the instrument message service and
    /// a false result. Exceptions are thrown directly for a None format in SetConfiguration and for
    /// a missing file in DoImport.
    /// </summary>
    public class MsrFormatParameterSetSerializer : DataSerializerBase, IMsrFormatParameterSetSerializer
    {
        public const DataContainerType ContainerType = (DataContainerType)256;

        /// <summary>
        /// This path is relative; it is used as the initial directory and is also combined with the
        /// personal folder in DefaultFolderPath.
        /// </summary>
        private const string DefaultFolder = @"MSR\data\params";
        private const string DefaultFileName = "ParamSet";

        /// <summary>
        /// When an fps file carries no RadioStandardIdentifierString entry, the presence of the
        /// configured format's key here is what marks the file as belonging to that format; see
        /// IsExpectedRadioFormat.
        /// </summary>
        private const string LteFddIdentifierKey = "DemodLTEBW";
        private const string WcdmaIdentifierKey = "PICH Code Number";
        private const string GsmIdentifierKey = "TSC";
        private const string Cdma2kIdentifierKey = "PN Offset";
        private const string EvdoIdentifierKey = "RhoCdma1xev_Meas_PN Offset";
        private const string LteTddIdentifierKey = "";
        private const string TdscdmaIdentifierKey = "";

        /// <summary>
        /// These keys are removed from state-file and .set/.setx imports before the data reaches
        /// the dictionary; fps imports keep them.
        /// </summary>
        private string[] _importExclusionKeys;
        /// <summary>
        /// On state-file import, keys listed here have their stored integer replaced by a boolean:
        /// 0 becomes true and any other value becomes false.
        /// </summary>
        private string[] _convertOnOffToBooleanKeys;
        private readonly ApplicationBase _app;
        /// <summary>
        /// Filled by SetConfiguration in import mode. Each name selects one sub-table of the
        /// application's state data, and each sub-table is imported in turn into the same
        /// dictionary.
        /// </summary>
        private readonly List<string> _measurementNames = new List<string>();
        private string _applicationName;
        private string _applicationIdentifierKey;
        /// <summary>
        /// Holds a semicolon-separated wildcard list such as "*.fps;*.state". Only SetConfiguration
        /// assigns it, so CheckFileExtension depends on that call having run.
        /// </summary>
        private string _validFileExtensions;

        /// <summary>
        /// Returns the personal folder joined with MSR\data\params; the constructor builds
        /// LastFilePath from this value.
        /// </summary>
        public static string DefaultFolderPath
        {
            get
            {
                return Path.Combine(
                    Utils.SaveRecallHelper.GetPersonalFolder(Environment.SpecialFolderOption.None),
                    DefaultFolder);
            }
        }

        public MsrRadioFormat RadioFormat { get; private set; }

        public bool IsImportMode { get; private set; }

        public IDataDictionary[] LteFddDictionaries { get; set; }

        public IDataDictionary[] WcdmaDictionaries { get; set; }

        public IDataDictionary[] GsmDictionaries { get; set; }

        public IDataDictionary[] Cdma2kDictionaries { get; set; }

        public IDataDictionary[] EvdoDictionaries { get; set; }

        public IDataDictionary[] LteTddDictionaries { get; set; }

        public IDataDictionary[] TdscdmaDictionaries { get; set; }

        public LteCevmUserMapping[] LteFddUserMappings { get; set; }

        public LteCevmUserMapping[] LteTddUserMappings { get; set; }

        /// <summary>
        /// DR is stopped when importing.
        /// </summary>
        public bool StopDrWhenImport { get; set; }

        /// <summary>
        /// The defaults stop DR during import and point the last file path at ParamSet in the
        /// default folder. No radio format is configured here.
        /// </summary>
        public MsrFormatParameterSetSerializer(ApplicationBase app)
        {
            StopDrWhenImport = true;
            _app = app;

            InitialDirectory = DefaultFolder;

            _importExclusionKeys = new[]
                                    {
                                        "DemodLTEUseMulticarrierFilter",
                                        "CarrierBandpassFilter"
                                    };

            _convertOnOffToBooleanKeys = new[]
                                          {
                                              "RhoCdma1xev_Meas_Multi Channel Estimator",
                                              "RhoCdma1xev_Meas_Rho Overall State",
                                              "RLRhoCdma1xev_Meas_Pilot/RRI Chan",
                                              "RLRhoCdma1xev_Meas_DRC Chan",
                                              "RLRhoCdma1xev_Meas_ACK Chan",
                                              "RLRhoCdma1xev_Meas_Data Chan",
                                              "RLRhoCdma1xev_Meas_RRI Chan",
                                              "RLRhoCdma1xev_Meas_ACK/DSC Chan",
                                              "RLRhoCdma1xev_Meas_Aux-Pilot Chan",
                                              "RLRhoCdma1xev_Meas_Multi Channel Estimator"
                                          };

            FileExtension = "fps";
            // This default path carries no extension.
            LastFilePath = DefaultFolderPath + @"\" + DefaultFileName;
        }

        /// <summary>
        /// A path is accepted only if its lower-cased extension equals one configured wildcard
        /// entry with the asterisks trimmed. For example, "b.FPS" gives ".fps", which matches
        /// "*.fps" trimmed to ".fps". A null path, a path with no extension, or a path that makes
        /// GetExtension throw ArgumentException all return false.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            string fileExtension = null;
            try
            {
                fileExtension = Path.GetExtension(path);
            }
            catch (ArgumentException)
            {
            }

            if (string.IsNullOrEmpty(fileExtension))
            {
                return false;
            }

            fileExtension = fileExtension.ToLower();
            // The override ignores both arguments, so the list always reflects the last
            // SetConfiguration call.
            string[] extensions = GetValidFileExtensions(0, IsImportMode).Split(';');
            foreach (string extension in extensions)
            {
                if (fileExtension == extension.Trim('*'))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the list stored by SetConfiguration, whatever index or mode is passed.
        /// </summary>
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return _validFileExtensions;
        }

        /// <summary>
        /// MsrRadioFormat.None is rejected with ArgumentException. In import mode, LTE FDD and TDD
        /// accept fps, state, set, setx and scp files, and the other formats accept only fps and
        /// state; export mode offers fps alone. The application name, identifier key and
        /// measurement names are set only in import mode, so after a switch to export they keep the
        /// values of the previous import configuration.
        /// </summary>
        public void SetConfiguration(MsrRadioFormat radioFormat, bool isImportMode)
        {
            if (radioFormat == MsrRadioFormat.None)
            {
                throw new ArgumentException();
            }

            RadioFormat = radioFormat;
            IsImportMode = isImportMode;

            if (isImportMode)
            {
                if (radioFormat == MsrRadioFormat.LteFdd || radioFormat == MsrRadioFormat.LteTdd)
                {
                    _validFileExtensions = "*.fps;*.state;*.set;*.setx;*.scp";
                }
                else
                {
                    _validFileExtensions = "*.fps;*.state";
                }                

                // The filter is a sequence of description|pattern pairs joined by '|'. It starts
                // with an all-supported entry whose pattern is the whole list, for example "All
                // Supported Files (*.fps;*.state)|*.fps;*.state|Format Param Setup Files
                // (*.fps)|*.fps|..." for the non-LTE formats.
                StringBuilder sb = new StringBuilder();                
                sb.Append("All Supported Files (" + _validFileExtensions + ")");
                sb.Append("|" + _validFileExtensions);
                sb.Append("|Format Param Setup Files (*.fps)|*.fps");
                sb.Append("|State Files (*.state)|*.state");
                if (radioFormat == MsrRadioFormat.LteFdd || radioFormat == MsrRadioFormat.LteTdd)
                {
                    sb.Append("|89601 VSA Setup Files (*.set;*.setx)|*.set;*.setx");
                    sb.Append("|Signal Studio Setup Files (*.scp)|*.scp");
                }
                this.FileNameFilter = sb.ToString();

                // The list is cleared so that a reconfiguration does not keep the measurement
                // names of the previous format.
                _measurementNames.Clear();

                // The application name must equal both the top-level key of a state file and the
                // RadioStandardIdentifierString of an fps file. The measurement names choose which
                // sub-tables a state file import reads; Evdo is the only format that reads two,
                // RHO and TRHO.
                switch (radioFormat)
                {
                    case MsrRadioFormat.LteFdd:
                        _applicationName = "LTEVSA";
                        _applicationIdentifierKey = LteFddIdentifierKey;
                        _measurementNames.Add("Modulation Analysis");
                        break;

                    case MsrRadioFormat.WCDMA:
                        _applicationName = "WCDMA";
                        _applicationIdentifierKey = WcdmaIdentifierKey;
                        _measurementNames.Add("RHO");
                        break;

                    case MsrRadioFormat.GSM:
                        _applicationName = "GSM";
                        _applicationIdentifierKey = GsmIdentifierKey;
                        _measurementNames.Add("EEVM");
                        break;

                    case MsrRadioFormat.Cdma2k:
                        _applicationName = "Cdma2k";
                        _applicationIdentifierKey = Cdma2kIdentifierKey;
                        _measurementNames.Add("RHO");
                        break;

                    case MsrRadioFormat.Evdo:
                        _applicationName = "Cdma1xev";
                        _applicationIdentifierKey = EvdoIdentifierKey;
                        _measurementNames.Add("RHO");
                        _measurementNames.Add("TRHO");
                        break;

                    case MsrRadioFormat.LteTdd:
                        _applicationName = "TDDLTEVSA";
                        _applicationIdentifierKey = LteTddIdentifierKey;
                        _measurementNames.Add("Modulation Analysis");
                        break;

                    case MsrRadioFormat.TDSCDMA:
                        _applicationName = "TD-SCDMA";
                        _applicationIdentifierKey = TdscdmaIdentifierKey;
                        _measurementNames.Add("RHO");
                        break;
                }
            }
            else
            {
                this.FileNameFilter = "Format Parameter Set Files (*.fps)|*.fps";
                _validFileExtensions = "*.fps";
            }
        }

        /// <summary>
        /// Returns the dictionary at the given index from the configured format's array, and null
        /// for any format not listed. An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        private IDataDictionary GetDictionary(int index)
        {
            switch (RadioFormat)
            {
                case MsrRadioFormat.LteFdd:
                    return LteFddDictionaries[index];
                case MsrRadioFormat.WCDMA:
                    return WcdmaDictionaries[index];
                case MsrRadioFormat.GSM:
                    return GsmDictionaries[index];
                case MsrRadioFormat.Cdma2k:
                    return Cdma2kDictionaries[index];
                case MsrRadioFormat.Evdo:
                    return EvdoDictionaries[index];
                case MsrRadioFormat.LteTdd:
                    return LteTddDictionaries[index];
                case MsrRadioFormat.TDSCDMA:
                    return TdscdmaDictionaries[index];
                default:
                    return null;
            }
        }

        /// <summary>
        /// A missing file throws FileNotFoundException. Otherwise the method dispatches on the
        /// lower-cased extension and returns the chosen reader's result; an unsupported type posts
        /// an invalid-file-type error and returns false. When StopDrWhenImport is set, dependency
        /// resolution is deferred for the whole import, and the finally block always issues the
        /// matching resolve call, even if a reader throws.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }
            
            IDataDictionary dictionary = GetDictionary(index);

            if (StopDrWhenImport)
            {
                _app.DependencyDeferResolve();
            }

            try
            {
                // .evms files go through the same reader as .state files.
                switch (Path.GetExtension(path).ToLower())
                {
                    case ".state":
                    case ".evms":
                        return ImportApplicationState(path, dictionary);

                    case ".fps":
                        return ImportFormatParameterSetup(path, dictionary);

                    // .set and .setx files are handled only for the two LTE formats; any other
                    // format posts the invalid-file-type error.
                    case ".set":
                    case ".setx":
                        if (RadioFormat == MsrRadioFormat.LteFdd || RadioFormat == MsrRadioFormat.LteTdd)
                        {
                            return ImportLteGlacierSetup(path, dictionary);    
                        }
                        PostError(ScpiStatusNumber.SPECIFIED_FILE_TYPE_IS_INVALID);
                        return false;

                    // The scp readers also receive the user mapping at the same index as the
                    // dictionary, so LteFddUserMappings or LteTddUserMappings must be assigned for
                    // that index.
                    case ".scp":
                        if (RadioFormat == MsrRadioFormat.LteFdd)
                        {
                            return ImportLteFddSignalStudioSetup(path, dictionary, LteFddUserMappings[index]);
                        }
                        else if (RadioFormat == MsrRadioFormat.LteTdd)
                        {
                            return ImportLteTddSignalStudioSetup(path, dictionary, LteTddUserMappings[index]);
                        }
                        PostError(ScpiStatusNumber.SPECIFIED_FILE_TYPE_IS_INVALID);
                        return false;

                    default:
                        PostError(ScpiStatusNumber.SPECIFIED_FILE_TYPE_IS_INVALID);
                        return false;
                }
            }
            finally
            {
                if (StopDrWhenImport)
                {
                    _app.DependencyResolve(BriroDor.Types.DependencyResolveType.ProcessImmediIfDeferring);
                }
            }
        }

        /// <summary>
        /// Import application specific state file that includes format parameter sets.
        /// </summary>
        /// <param name="path">The file path to import from.</param>
        /// <param name="dictionary">The dictionary to import to.</param>
        /// <returns>Import result.</returns>
        protected bool ImportApplicationState(string path, IDataDictionary dictionary)
        {
            // A state file is a hashtable keyed by application name. Each application entry holds
            // one sub-table per measurement, alongside its own scalar settings.
            Hashtable stateHashTable = SerializeService.Recall(path);

            string appAlias = _applicationName;
            bool isAdvStateFile = false;
            // For LTE FDD or TDD, a file containing the advanced LTE application key is read under
            // that key instead. Its measurement tables sit one level deeper, keyed by carrier
            // parameter set.
            if (stateHashTable.Contains("LTEADVFDD")
                && _applicationName == "LTEVSA")
            {
                isAdvStateFile = true;
                appAlias = "LTEADVFDD";
            }
            else if (stateHashTable.Contains("LTEADVTDD")
                     && _applicationName == "TDDLTEVSA")
            {
                isAdvStateFile = true;
                appAlias = "LTEADVTDD";
            }

            // If the file has no data for this application, it does not belong to the configured
            // format: an error is posted and nothing is written.
            Hashtable applicationData = stateHashTable[appAlias] as Hashtable;
            if (applicationData == null)
            {
                PostError(ScpiStatusNumber.FILE_CONTENTS_ARE_INVALID);
                return false;
            }

            // A missing measurement ends the import with false. Tables already applied by
            // SetDataCollection for earlier measurements stay applied; for Evdo, this means RHO
            // may be applied when TRHO is missing.
            foreach (string measurementName in _measurementNames)
            {
                Hashtable measurementData = applicationData[measurementName] as Hashtable;
                if (measurementData == null)
                {
                    PostError(ScpiStatusNumber.FILE_CONTENTS_ARE_INVALID);
                    return false;
                }

                if (isAdvStateFile)
                {
                    // only carrier 1 parameter set
                    measurementData = measurementData[LteAdvCevmNameStrings.LteAdvParamSet[0]] as Hashtable;
                    if (measurementData == null)
                    {
                        PostError(ScpiStatusNumber.FILE_CONTENTS_ARE_INVALID);
                        return false;
                    }
                }

                // add global data into measurement data if not exist
                foreach (DictionaryEntry entry in applicationData)
                {
                    // Measurement values win over application values with the same key. Nested
                    // tables, which are the other measurements, are never copied, so only scalar
                    // application settings fill the gaps.
                    if (!measurementData.ContainsKey(entry.Key)
                        && !(entry.Value is Hashtable))
                    {
                        measurementData[entry.Key] = entry.Value;
                    }
                }

                // The steps run in a fixed order: excluded keys are removed, on/off integers
                // become booleans, format-specific renames and LTE allocation recall run, and only
                // then is the adjusted table applied to the dictionary.
                ExcludeImportedItems(measurementData);
                ConvertOnOffToBoolean(measurementData);
                ExecuteApplicationSpecificImport(measurementName, measurementData, dictionary);
                ((ISaveRecallable)dictionary).SetDataCollection(measurementData);
            }

            return true;
        }

        /// <summary>
        /// Import format parameter setup file (fps).
        /// </summary>
        /// <param name="path">The file path to import from.</param>
        /// <param name="dictionary">The dictionary to import to.</param>
        /// <returns>Import result.</returns>
        protected bool ImportFormatParameterSetup(string path, IDataDictionary dictionary)
        {
            // An fps file holds the dictionary's data collection directly, in the form DoExport
            // writes it.
            Hashtable data = SerializeService.Recall(path);

            // IsExpectedRadioFormat returns true when the file does not belong to the configured
            // format, so true is the rejection case here.
            if (IsExpectedRadioFormat(data))
            {
                PostError(ScpiStatusNumber.FILE_CONTENTS_ARE_INVALID);
                return false;
            }

            // LTE fps data gets the same allocation recall and sync-type handling as LTE state
            // data. No exclusion or on/off conversion is applied to fps data.
            if (RadioFormat == MsrRadioFormat.LteFdd || RadioFormat == MsrRadioFormat.LteTdd)
            {
                ExecuteLteSpecificImport(data, dictionary);
            }

            ((ISaveRecallable) dictionary).SetDataCollection(data);

            return true;
        }

        /// <summary>
        /// Returns true for a mismatch, in either of two cases: the file names an application other
        /// than _applicationName, or it names none and lacks the format's identifier key. For
        /// example, with GSM configured, a file naming "GSM" gives false (accepted), a file with no
        /// name but a TSC key gives false, and a file naming "WCDMA" gives true (rejected).
        /// </summary>
        private bool IsExpectedRadioFormat(Hashtable data)
        {
            string fileApplicationName = (string) data["RadioStandardIdentifierString"];

            bool isExpectedRadioFormat =
                (fileApplicationName != null && fileApplicationName != _applicationName) // GSM has space in between
                || (fileApplicationName == null && !data.ContainsKey(_applicationIdentifierKey)); // WCDMA does not set both keys.

            return isExpectedRadioFormat;
        }

        /// <summary>
        /// The LTE setup serializer turns the .set/.setx file into a hashtable. A null result
        /// returns false without posting an error here. Otherwise the exclusion keys are removed
        /// before the table is applied to the dictionary.
        /// </summary>
        private bool ImportLteGlacierSetup(string path, IDataDictionary dictionary)
        {
            // Recall LTE measurement settings
            Hashtable lteSetup = LteVsaSetupSerializerBase.DeserializeLteSetup(path, dictionary);

            if (lteSetup == null)
            {
                return false;
            }

            ExcludeImportedItems(lteSetup);

            ((ISaveRecallable) dictionary).SetDataCollection(lteSetup);

            return true;
        }

        /// <summary>
        /// Deserializes the scp file into a repository plus the link direction, an advanced flag
        /// and a bandwidth number. An InstrumentException posts its own status number and returns
        /// false, and a null repository returns false without an error. The mapping's users for the
        /// file's direction are cleared before the recall, so they stay cleared if the recall then
        /// fails.
        /// </summary>
        private bool ImportLteFddSignalStudioSetup(string path, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            object repository = null;
            bool isDLSetup;
            bool isAdvState;
            int bwNumber;
            double centerFreq;
            double bandPower;

            try
            {
                repository = FddLteScpSerializerBase.Deserialize(
                    path, out isDLSetup, out isAdvState, out bwNumber, out centerFreq, out bandPower);
            }
            catch (InstrumentException ex)
            {
                GetMessageService().PostErrorMsg(ex.StatusNumber, String.Empty);
                return false;
            }

            if (repository == null)
            {
                return false;
            }

            // Holding the lock across both steps means other code locking on DataObject.SyncRoot
            // cannot run between clearing the users and recalling the new data.
            lock (DataObject.SyncRoot)
            {
                if (isDLSetup)
                {
                    userMapping.DLClearUsers();
                }
                else
                {
                    userMapping.ULClearUsers();
                }

                try
                {
                    FddLteScpSerializerBase.RecallData(dictionary, repository, isDLSetup, isAdvState, bwNumber, false);
                }
                catch (Exception)
                {
                    // Any exception from RecallData is reported as an invalid file type rather
                    // than being propagated.
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.SPECIFIED_FILE_TYPE_IS_INVALID, String.Empty);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An InstrumentException posts its status number and returns false; otherwise
        /// lteTddSSRepositoryHandler decides the result.
        /// </summary>
        private bool ImportLteTddSignalStudioSetup(string path, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            object repository = null;
            int linkType;
            int modelType;
            int version;
            double centerFreq;
            double bandPower;

            try
            {
                repository = TddLteScpSerializerBase.Deserialize(path, out modelType, out version, out linkType, out centerFreq, out bandPower);

            }
            catch (InstrumentException ex)
            {
                GetMessageService().PostErrorMsg(ex.StatusNumber, String.Empty);
                return false;
            }
            
            return lteTddSSRepositoryHandler(linkType, modelType, version, repository, dictionary, userMapping);
        }

        /// <summary>
        /// Returns false for a null repository and true otherwise.
        /// </summary>
        private bool lteTddSSRepositoryHandler(int linkType, int modelType, int version, object repository,
                                           IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            if (repository == null)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Each exclusion key present in the table is removed; keys that are absent are skipped.
        /// </summary>
        private void ExcludeImportedItems(Hashtable data)
        {
            //  Remove the items which should be excluded from recall.
            if (_importExclusionKeys != null)
            {
                foreach (string key in _importExclusionKeys)
                {
                    if (data.ContainsKey(key))
                    {
                        data.Remove(key);
                    }
                }
            }
        }

        /// <summary>
        /// Each listed key that is present must hold a boxed int, because the unboxing cast throws
        /// otherwise. For example, 0 becomes true and 1 becomes false.
        /// </summary>
        private void ConvertOnOffToBoolean(Hashtable data)
        {
            if(_convertOnOffToBooleanKeys!=null)
            {
                foreach(string key in _convertOnOffToBooleanKeys)
                {
                    if(data.ContainsKey(key))
                    {
                        data[key] = (int)data[key] == 0 ? true : false;
                    }
                }
            }
        }

        /// <summary>
        /// Only LTE, in both duplex modes, and Evdo get extra handling; data for the other formats
        /// passes through unchanged.
        /// </summary>
        private void ExecuteApplicationSpecificImport(string measName, Hashtable data, IDataDictionary dictionary)
        {
            switch (RadioFormat)
            {
                case MsrRadioFormat.LteFdd:
                case MsrRadioFormat.LteTdd:
                    ExecuteLteSpecificImport(data, dictionary);
                    break;
                case MsrRadioFormat.Evdo:
                    ExecuteEvdoSpecificImport(measName, data);
                    break;
            }
        }

        /// <summary>
        /// Allocation recall runs first, on the raw table and the dictionary. The missing-key
        /// default and the sync-type handling follow.
        /// </summary>
        private void ExecuteLteSpecificImport(Hashtable data, IDataDictionary dictionary)
        {
            LteEvmRbStateRecall.RecallAllocations(data, dictionary, false);

            //  Sets this parameter to false if the parameter was not found in the data table.
            if (!data.Contains("DemodLTEUsePerAntennaEPRE"))
            {
                data["DemodLTEUsePerAntennaEPRE"] = false;
            }

            // The stored LteSyncType values are converted and set directly on the dictionary's
            // DLSyncType and ULSyncType enum parameters, before the caller applies the table
            // itself.
            if (data.Contains("DownlinkSyncType"))
            {
                var syncTypeValue = (LteSyncType)data["DownlinkSyncType"];
                var syncTypeItem = dictionary.SafeGet<IEnumParameter>("DLSyncType");
                syncTypeItem.Value = syncTypeValue.ConvertDlSyncType();
            }

            if(data.Contains("UplinkSyncType"))
            {
                var syncTypeValue = (LteSyncType)data["UplinkSyncType"];
                var syncTypeItem = dictionary.SafeGet<IEnumParameter>("ULSyncType");
                syncTypeItem.Value = syncTypeValue.ConvertUlSyncType();
            }
        }

        /// <summary>
        /// Only for TRHO data, the IF gain keys are renamed to their RLRhoCdma1xev_Meas_ form, and
        /// their values must be booleans. RHO data is left unchanged.
        /// </summary>
        private void ExecuteEvdoSpecificImport(string measName, Hashtable data)
        {
            if (measName == "TRHO")
            {
                if (data.ContainsKey("IFGain"))
                {
                    bool value = (bool)data["IFGain"];
                    data.Remove("IFGain");
                    data["RLRhoCdma1xev_Meas_IFGain"] = value;
                }

                if (data.ContainsKey("IFGainAuto"))
                {
                    bool value = (bool)data["IFGainAuto"];
                    data.Remove("IFGainAuto");
                    data["RLRhoCdma1xev_Meas_IFGainAuto"] = value;
                }
            }
        }

        
        /// <summary>
        /// Export to a fps file.
        /// </summary>
        /// <param name="path">The file path to export to.</param>
        /// <param name="index">The dictionary index.</param>
        /// <returns>Export result.</returns>
        protected override bool DoExport(string path, int index)
        {
            // The target folder is created when it does not exist yet.
            string folderPath = Path.GetDirectoryName(path);
            if (folderPath != null)
            {
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }

            IDataDictionary dictionary = GetDictionary(index);
            // The collection is gathered with the export-file policy. For LTE, the tables are
            // shrunk first, with the final flag telling TDD from FDD. The result is saved as a
            // common state file, which ImportFormatParameterSetup reads back.
            Hashtable data = ((ISaveRecallable)dictionary).GetDataCollection(StateCongregationPolicy.ExportFile);

            if (RadioFormat == MsrRadioFormat.LteFdd || RadioFormat == MsrRadioFormat.LteTdd)
            {
                LteEvmRbStateRecall.ShrinkTables(data, dictionary, RadioFormat==MsrRadioFormat.LteTdd);
            }

            SerializeService.Save(data, path, FileType.CommonStateFile);

            return true;
        }

        /// <summary>
        /// Errors carry only a status number, with an empty message.
        /// </summary>
        private static void PostError(ScpiStatusNumber statusNumber)
        {
            GetMessageService().PostErrorMsg(statusNumber, string.Empty);
        }

        /// <summary>
        /// The message service is looked up again on every call.
        /// </summary>
        private static IMessageService GetMessageService()
        {
            return InstrumentServiceProvider.GetService<IMessageService>();
        }
    }
}
