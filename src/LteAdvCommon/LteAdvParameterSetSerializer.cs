/*
 * Loads and saves the EVM parameter state of one LTE-Advanced measurement, in TDD or FDD mode, to
 * and from several setup file formats. Import enters through DoImport, which picks a reader by
 * file extension. Files in the .evms format and single-carrier .set, .setx and .scp files fill one
 * parameter dictionary; multi-carrier .setx and .scp files are spread over the per-carrier
 * dictionaries and user mappings held in the public arrays. DoImport defers the application's
 * dependency resolution and raises the measurement's importing flag for the whole import, and
 * restores both in a finally block. For .scp files IsSSLteAdvSetup must run first, because it
 * stores the radio format that the multi-carrier readers branch on and check again.
 * RecallComponentCarriersSetupFile stores the active carrier count that DoImport later uses to
 * copy a single-carrier setup onto the other carriers.
 */
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Measurements.Lte.FddScp.BasicDLA;
using BriroDor.Measurements.Lte.FddScp.BasicULA;
using BriroDor.Measurements.Lte.TddScp;
using BriroDor.Measurements.Lte.FddScp;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.LteAdvEvmCommon;
using IModel = BriroDor.Measurements.Lte.FddScp.IModel;

namespace BriroDor.Measurements.LteAdvCommon
{
    /// <summary>
    /// Serializer class used to handle the state of the LteAdv application's EVM parameters
    /// </summary>
    public class LteAdvParameterSetSerializer : DataSerializerBase, ILteAdvParameterSetSerializer
    {
        #region Preset members
        /// <summary>
        /// Container type passed to the save/recall service when no other type is chosen; it is
        /// also the default argument of RecallComponentCarriersSetupFileForLS.
        /// </summary>
        public const DataContainerType ContainerType = DataContainerType.SubCarrier;
        
        #endregion

        /// <summary>
        /// Per-component-carrier parameter dictionaries for FDD, indexed by carrier number. Index 0
        /// also holds the carrier-wide values written here, such as NumComponentCarriers,
        /// CarrierRefFreq and the carrier frequency offset array. GetDictionary chooses this array
        /// or the TDD one by _isTdd.
        /// </summary>
        public IDataDictionary[] LteAdvFddDictionaries { get; set; }
        /// <summary>
        /// TDD counterpart of LteAdvFddDictionaries, with the same carrier indexing.
        /// </summary>
        public IDataDictionary[] LteAdvTddDictionaries { get; set; }

        /// <summary>
        /// User mappings indexed like the dictionaries. Each import clears the downlink or uplink
        /// users of the carrier it recalls before applying the new setup to that carrier.
        /// </summary>
        public LteCevmUserMapping[] LteUserMappings { get; set; }
        #region Parameter Set members

        // Link type codes used by Signal Studio setup files
        private const int SsLinkDownlink = 0;
        private const int SsLinkUplink = 1;
        /// <summary>
        /// lteTddSSRepositoryHandler treats this value, and any value other than the two
        /// single-direction codes, as a request to recall both directions.
        /// </summary>
        private const int SsLinkBoth = 2;

        /// <summary>
        /// Keys that ExcludeImportedItems removes from imported tables; null, as the constructor
        /// sets it, means nothing is removed.
        /// </summary>
        private string[] _importExclusionKeys;
        /// <summary>
        /// Keys whose integer values ConvertOnOffToBoolean replaces with booleans; the constructor
        /// sets it empty, so nothing is converted.
        /// </summary>
        private string[] _convertOnOffToBooleanKeys;
        /// <summary>
        /// Owning measurement: its name selects the state table in .evms files, and its parent
        /// application supplies the dependency defer and resolve calls around each import.
        /// </summary>
        private readonly Application.MeasurementBase m_meas;

        /// <summary>
        /// Folder for TDD; the constructor switches it for FDD before building InitialDirectory
        /// from it.
        /// </summary>
        private string DefaultFolder = "LTEATDD\\data";
        /// <summary>
        /// Top-level key of this application in .evms files, set by SetConfiguration from _isTdd.
        /// </summary>
        private string _appName;
        /// <summary>
        /// Semicolon-separated wildcard patterns, shared by the file dialog filter and
        /// CheckFileExtension.
        /// </summary>
        private string _validFileExtensions;
        private bool _isTdd;

        /// <summary>
        /// Measurement names whose tables ImportLteAppData reads; SetConfiguration fills it with
        /// exactly the owning measurement's name.
        /// </summary>
        private List<string> _measurementNames = new List<string>();
        /// <summary>
        /// Active carrier count stored by the Recall methods; it stays zero until one of them runs,
        /// which gives DoImport's copy loop no iterations.
        /// </summary>
        private int _numActiveCC;
        /// <summary>
        /// Radio format of the first carrier of the last .scp file checked by IsSSLteAdvSetup;
        /// ImportLteAdvSignalStudioSetup dispatches on it and the TDD multi-carrier readers compare
        /// the file against it.
        /// </summary>
        private string _ssRadioFormat;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public LteAdvParameterSetSerializer(Application.MeasurementBase meas, bool isTdd)
        {
            // SetConfiguration must run after _isTdd is stored, because it derives the application
            // key from it, and after m_meas is stored, because it reads the measurement name.
            m_meas = meas;
            _isTdd = isTdd;
            if (!_isTdd)
                DefaultFolder = "LTEAFDD\\data";

            // Example: TDD gives LTEATDD\data\evmsetup and FDD gives LTEAFDD\data\evmsetup.
            this.InitialDirectory = Path.Combine(DefaultFolder, "evmsetup");

            SetConfiguration();

            // The names of any DataObjects that should not be imported must go in this string array
            _importExclusionKeys = null;

            // The names of boolean data that are represented as On/Off (0,1) to instruments should go in this array
            _convertOnOffToBooleanKeys = new string[0];

            this.FileExtension = "evms";
            LastFilePath = null;
        }
        #endregion

        #region DataSerializerBase methods

        #region Exported methods

        /// <summary>
        /// Ensure that the file extension is valid for this measurement.
        /// </summary>
        /// <param name="path">
        /// The original path of the file.
        /// </param>
        /// <returns>
        /// True if the extension is valid; otherwise, false.
        /// </returns>
        public override bool CheckFileExtension(string path)
        {
            // ext stays null when GetExtension rejects the path, and the null check below then
            // treats it as an invalid extension.
            string ext = null;
            try
            {
                ext = Path.GetExtension(path);
            }
            catch (ArgumentException)
            {
                // Same as invalid path. Just ignore it.
            }

            // A path with no extension yields an empty string and is rejected the same way as an
            // unreadable path.
            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }

            // Matching is case-insensitive because the input is lowered and the patterns are
            // already lower case.
            ext = ext.ToLower();
            // The arguments are ignored by this class's GetValidFileExtensions, which returns the
            // same list for every index and direction.
            var exts = GetValidFileExtensions(0, true).Split(';');
            foreach (var entry in exts)
            {
                // Trimming the asterisk turns a pattern such as *.setx into .setx; for example
                // "Plan.SETX" lowers to .setx and matches that entry.
                if (ext == entry.Trim('*'))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get a string of valid extensions for the import and export filters.
        /// </summary>
        /// <param name="index">Index of the extension type(s) to retrieve. Usually no used.</param>
        /// <param name="isImport">If true, set for import, if false set for export.</param>
        protected override String GetValidFileExtensions(int index, bool isImport)
        {
            return _validFileExtensions;
        }

        public void SetConfiguration()
        {
            // Every pattern must start with an asterisk so that CheckFileExtension's trim yields a
            // dotted extension.
            _validFileExtensions = "*.evms;*.set;*.setx;*.scp";

            // Builds a file dialog filter of alternating description|pattern pairs: one combined
            // entry for all formats, then one entry per format group.
            var sb = new System.Text.StringBuilder();
            sb.Append("All Supported Files (");
            sb.Append(_validFileExtensions);
            sb.Append(")|");
            sb.Append(_validFileExtensions);
            sb.Append("|EVM Setup File (*.evms)|*.evms");
            sb.Append(
                "|89601 VSA Setup Files (*.set;*.setx)|*.set;*.setx|Signal Studio Setup Files (*.scp)|*.scp");

            this.FileNameFilter = sb.ToString(); 

            // Cleared first so that repeated calls do not add the measurement name twice.
            _measurementNames.Clear();
            // This key is tried first in .evms files, before the legacy names in ImportLteAppData.
            _appName = _isTdd ? "LTEADVTDD" : "LTEADVFDD";
            _measurementNames.Add(m_meas.Name);

        }

        #endregion

        #region Import members

        /// <summary>
        /// Chooses the per-carrier dictionary for the current duplex mode; an index outside the
        /// array throws.
        /// </summary>
        private IDataDictionary GetDictionary(int index)
        {
            return _isTdd ? LteAdvTddDictionaries[index] : LteAdvFddDictionaries[index];
        }
        /// <summary>
        /// Import file
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            string ext = Path.GetExtension(path).ToLower();
            bool imported = false;

            // Index -1 stands for a single-carrier import and reads into carrier 0; the copy step
            // below then spreads that state over the other active carriers.
            var measDataDictionary = (index == -1) ? GetDictionary(0) : GetDictionary(index);

            // Checked before dependency resolution is deferred, so a missing file throws without
            // entering the deferred state or the try block.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            // The Import happens across different files,
            // so it should not allow the measurment-core to try importing any other data, 
            // until the RePopulate olf the full-state is complete.
            m_meas.ParentApplication.DependencyDeferResolve();

            // Only LteAdvEvmMeasurement instances carry the importing flag; other measurement
            // types skip it.
            var lteAdvEvmMeas = m_meas as LteAdvEvmMeasurement;
            if (lteAdvEvmMeas != null)
            {
                lteAdvEvmMeas.IsImportingDataFromFile = true;
            }

            try
            {
                // Lower-casing makes .SCP and .scp equivalent, matching CheckFileExtension.
                switch (Path.GetExtension(path).ToLower())
                {
                    case ".evms":
                        // Files in the .evms format hold serialized application state; see
                        // ImportLteAppData.
                        imported = ImportLteAppData(path, measDataDictionary);
                        break;

                    case ".set":
                        imported = ImportLteGlacierSetup(path, measDataDictionary);
                        break;

                    case ".setx":
                        // Multi-carrier .setx files go straight to the LTE-Advanced reader, with
                        // index cast to a carrier value, and skip the copy step; the finally block
                        // still runs on this return.
                        if (IsLteAdvSetup(path))
                        {
                            return ImportLteAdvGlacierSetup(path, (LteAdvExtendedCarrier)index); // the actual recordnumber
                        }
                        imported = ImportLteGlacierSetup(path, measDataDictionary);
                        break;

                    case ".scp":
                        // IsLteAdvSetup also records _ssRadioFormat, and throws an
                        // InstrumentException for an unrecognized application name, which leaves
                        // DoImport through the finally block.
                        if (!IsLteAdvSetup(path))
                        {
                            // Single-carrier .scp files use the user mapping of the same carrier
                            // as the dictionary, carrier 0 when index is -1.
                            imported = ImportLteSignalStudioSetup(path, measDataDictionary, index == -1 ? LteUserMappings[0] : LteUserMappings[index]);
                            break;
                        }
                        return ImportLteAdvSignalStudioSetup(path, (LteAdvExtendedCarrier)index);// the actual recordnumber

                    default:
                        // Any other extension posts an error and returns false; the finally block
                        // still restores dependency resolution and the flag.
                        PostError(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);
                        return false;
                }

                if (imported)
                {
                    // Only a single-carrier import (index -1) is copied; a per-carrier import
                    // leaves the other carriers as they were.
                    if (index == -1)
                    {
                        // File type was one of the single CC setup type. BWP is the same for all anyway, so just fill in
                        // the rest of the empty spots with the same setup.
                        var setSerializeState = measDataDictionary.GetDataCollection(22);
                        // Example: with _numActiveCC 3, the collection read from carrier 0 is
                        // applied to carriers 1 and 2; with 0 or 1 nothing is copied.
                        for (int i = 1; i < _numActiveCC; ++i)
                        {
                            GetDictionary(i).SetDataCollection(setSerializeState);
                        }
                    }
                }
                else
                {
                    if (lteAdvEvmMeas != null)
                    {
                        lteAdvEvmMeas.IsImportingDataFromFile = false;
                    }

                    return false;
                }
            }
            finally
            {
                // Runs on every exit, including early returns and exceptions, so measurement-core
                // dependency resolution resumes after the deferral.
                m_meas.ParentApplication.DependencyResolve(DependencyResolveType.MeasurementCore);
                if (lteAdvEvmMeas != null)
                {
                    lteAdvEvmMeas.IsImportingDataFromFile = false;
                }
            }

            return true;
        }

        private bool ImportLteAppData(string path, IDataDictionary dictionary)
        {
            // The license result decides below whether higher-order modulation settings from the
            // file are kept.
            bool lteAdvLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(_isTdd);
            var rootTable = SerializeService.Recall(path);

            // Current files store state under _appName; older files are tried under a legacy key
            // for the same duplex mode.
            var appNode = rootTable[_appName] as Hashtable;
            if (appNode == null)
            {
                if (_isTdd)
                {
                    appNode = rootTable["TDDLTEVSA"] as Hashtable;
                }
                else
                {
                    appNode = rootTable["LTEVSA"] as Hashtable;
                }
                
                if (appNode == null)
                {
                    // Neither key present means the file holds no state for this application.
                    PostError(ScpiStatusNumber.DataCorruptOrStale);
                    return false;
                }
            }

            foreach (var eachMeasurement in _measurementNames)
            {
                // Each measurement needs its own nested table; one missing table aborts the whole
                // import.
                var measData = appNode[eachMeasurement] as Hashtable;
                if (measData == null)
                {
                    PostError(ScpiStatusNumber.DataCorruptOrStale);
                    return false;
                }

                // Without the license, the HOM flag is dropped, and each codeword modulation array
                // is kept only if every entry is 1 or 2; see CheckCWKeyInState.
                if (!lteAdvLicensed && measData.Contains("DemodLTEHOMEnabled"))
                {
                    measData.Remove("DemodLTEHOMEnabled");
                    CheckCWKeyInState(measData, "DemodLTE_DL_U_ModType_Array");
                    CheckCWKeyInState(measData, "DemodLTE_DL_U_CW1_ModType_Array");
                }
                // Application-level scalar entries act as defaults: they are copied into the
                // measurement table only where it has no value of its own, and nested tables such
                // as other measurements are skipped. Example: appNode X=5 with no X in measData is
                // copied; an X already in measData keeps the measurement's value.
                foreach (DictionaryEntry eachData in appNode)
                {
                    if (!measData.ContainsKey(eachData.Key) && !(eachData.Value is Hashtable))
                    {
                        measData[eachData.Key] = eachData.Value;
                    }
                }

                // Applies the merged table to the dictionary that DoImport chose.
                RecallLegacyLteState(dictionary, eachMeasurement, measData);
            }
            return true;
        }

        /// <summary>
        /// Removes key s when its value is not an object array or when any element is outside 1..2.
        /// Example: {1, 2, 1} stays, {1, 4} is removed, and a non-array value is removed. A missing
        /// key leaves the table unchanged; elements must be boxed ints, since the cast throws
        /// otherwise.
        /// </summary>
        public static void CheckCWKeyInState(Hashtable ht, string s)
        {
            if (ht.ContainsKey(s))
            {
                var value = ht[s] as Object[];
                if (value != null)
                {
                    foreach (var item in value)
                    {
                        if ((int)item > 2 || (int)item < 1)
                        {
                            ht.Remove(s);
                            return;
                        }
                    }
                }
                else
                {
                    ht.Remove(s);
                    return;
                }
            }
        }

        /// <summary>
        /// Prepares the raw table (exclusions, on/off conversion, resource block allocation
        /// recall), then writes the parameters that need conversion or defaults, and finally
        /// applies the whole table with SetDataCollection.
        /// </summary>
        public void RecallLegacyLteState(IDataDictionary dictionary, string eachMeasurement, Hashtable measData)
        {
            ExcludeImportedItems(measData);
            ConvertOnOffToBoolean(measData);
            // This step also inserts DemodLTEUsePerAntennaEPRE=false into measData when the file
            // lacks it.
            ExecuteApplicationSpecificImport(eachMeasurement, measData, dictionary);

            if (!measData.Contains("DemodLTEUsePerAntennaEPRE"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;
            }

            // A key absent from the file sets its parameter to false explicitly instead of leaving
            // it to the bulk apply.
            if (!measData.Contains("DemodLTEAutoDetectPowerLevelsInPowerMode"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevelsInPowerMode").Value = false;
            }

            if (!measData.Contains("DemodLTEAutoDetectCtlChPowerLevels"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value = false;
            }

            if (measData.Contains("DemodLTEBW"))
            {
                // The stored value is cast to LteBWType before it is assigned to the enum
                // parameter.
                dictionary.SafeGet<IEnumParameter>("DemodLTEBW").Value = (LteBWType)measData["DemodLTEBW"];
            }

            if (measData.Contains("DemodLTESyncType"))
            {
                // Recall and map the old state values to the new ones
                LteSyncType type = (LteSyncType)measData["DemodLTESyncType"];
                // Old files hold one combined sync type, which is split into separate downlink and
                // uplink parameters: PSS sets only downlink, RS sets both, PUCCH, SRS and PRACH
                // set only uplink, and other values change neither.
                IEnumParameter dlParam = dictionary.SafeGet<IEnumParameter>("DLSyncType");
                IEnumParameter ulParam = dictionary.SafeGet<IEnumParameter>("ULSyncType");

                switch (type)
                {
                    case LteSyncType.PSS:
                        dlParam.Value = LteSyncTypeConverter.ConvertDlSyncType(type);
                        break;
                    case LteSyncType.RS:
                        dlParam.Value = LteSyncTypeConverter.ConvertDlSyncType(type);
                        ulParam.Value = LteSyncTypeConverter.ConvertUlSyncType(type);
                        break;
                    case LteSyncType.PUCCH:
                    case LteSyncType.SRS:
                    case LteSyncType.PRACH:
                        ulParam.Value = LteSyncTypeConverter.ConvertUlSyncType(type);
                        break;

                    default: // should not hit
                        break;
                }
            }

            // Newer files store separate downlink and uplink sync types; these run after the
            // combined key, so they override it when both are present.
            if (measData.Contains("DownlinkSyncType"))
            {
                // recall from new PSF file...
                LteSyncType type = (LteSyncType)measData["DownlinkSyncType"];
                IEnumParameter dlParam = dictionary.SafeGet<IEnumParameter>("DLSyncType");
                dlParam.Value = LteSyncTypeConverter.ConvertDlSyncType(type);
            }

            if (measData.Contains("UplinkSyncType"))
            {
                LteSyncType type = (LteSyncType)measData["UplinkSyncType"];
                IEnumParameter ulParam = dictionary.SafeGet<IEnumParameter>("ULSyncType");
                ulParam.Value = LteSyncTypeConverter.ConvertUlSyncType(type);
            }

            // A boolean CellIdModeLocal maps to a cell ID mode: true gives Auto and false
            // gives Man.
            if (measData.ContainsKey("CellIdModeLocal"))
            {
                // Example: CellIdModeLocal=true sets DemodLTECellIdMode to Auto, false sets it to
                // Man.
                dictionary.SafeGet<IEnumParameter>("DemodLTECellIdMode").Value = ((bool)measData["CellIdModeLocal"]) ? LteCellIdMode.Auto : LteCellIdMode.Man;
            }
            else if (measData.ContainsKey("DemodLTECellIdMode"))
            {
                // A file with the cell ID mode but no local flag clears the local flag.
                dictionary.SafeGet<IBooleanParameter>("CellIdModeLocal").Value = false;
            }

            // Applied last, after the individual parameter writes above.
            dictionary.SetDataCollection(measData);
        }

        /// <summary>
        /// Reads a single-carrier .set or .setx file into a table through
        /// LteVsaSetupSerializerBase; a null result returns false without a message posted here.
        /// </summary>
        private bool ImportLteGlacierSetup(string path, IDataDictionary dictionary)
        {
            Hashtable measData = LteVsaSetupSerializerBase.DeserializeLteSetup(path, dictionary);
            if (measData == null)
            {
                return false;
            }

            // Unlike the .evms path, no on/off conversion or allocation recall is applied to these
            // tables.
            ExcludeImportedItems(measData);

            if (!measData.Contains("DemodLTEUsePerAntennaEPRE"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;
            }

            if (!measData.Contains("DemodLTEAutoDetectPowerLevelsInPowerMode"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevelsInPowerMode").Value = false;
            }

            if (!measData.Contains("DemodLTEAutoDetectCtlChPowerLevels"))
            {
                dictionary.SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value = false;
            }

            // Link type is set explicitly, casting the stored value to LteLinkType, before the
            // bulk apply.
            if (measData.Contains("DemodLTELinkType"))
            {
                dictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value = (Types.LteLinkType)measData["DemodLTELinkType"];
            }

            dictionary.SetDataCollection(measData);
            return true;
        }

        private bool IsLteAdvSetup(string path)
        {
            // A .setx file goes to the XML element scan; every other extension, which from
            // DoImport means .scp, goes to the check that also sets _ssRadioFormat.
            if (Path.GetExtension(path).ToLower() == ".setx")
                return IsGlacierLteAdvSetup(path);
            else
                return IsSSLteAdvSetup(path);
        }

        private bool IsSSLteAdvSetup(string path)
        {
            // A null XmlResolver stops the document from resolving external entities or DTDs while
            // loading.
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);

            var appNode = xmlDoc.SelectSingleNode("//Application");

            // check if application name is LTE advanced
            if (!appNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE") && !appNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for LTE-LTE-Advanced"))
                throw new InstrumentException(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);

            // Only the first carrier entry is read; its radio format stands for the whole file.
            var repoNode = appNode.SelectSingleNode("Framework/CurrentComponent/ToolkitComponent/ McRepository");

            var navigator = repoNode.CreateNavigator();
            var itr = navigator.Select("//Carriers/CarrierParam");
            itr.MoveNext();

            var lteCarrier = new XmlDocument();
            lteCarrier.XmlResolver = null;
            lteCarrier.LoadXml(itr.Current.SelectSingleNode("SerializedRepository").Value);

            // Stored for ImportLteAdvSignalStudioSetup and compared again by the TDD multi-carrier
            // readers.
            _ssRadioFormat = itr.Current.SelectSingleNode("RadioFormat").Value;

            switch (_ssRadioFormat)
            {
                // Basic carrier aggregation formats count as multi-carrier. Advanced aggregation
                // formats and unknown formats return false and are read by the single-carrier
                // reader. The PRACH formats accepted here have no case in
                // ImportLteAdvSignalStudioSetup and reach its error branch.
                case "LTEABasic_AggregationDL":
                case "LTEABasic_AggregationUL":
                case "LTEABasic_AggregationPrach":
                case "LTEA_TDD_Basic_CA":
                case "LTEA_TDD_Prach_CA":
                case "LTEATddBasic_Aggregation":
                    return true;
                case "LTEAAdvanced_AggregationDL":
                case "LTEAAdvanced_AggregationUL":
                case "LTEATddAdvanced_Aggregation":
                default:
                    return false;
            }
        }

        /// <summary>
        /// Streams the XML and decides at the first point where both a State and a Measurement
        /// element have been seen: the result is true only if the latest Measurement element
        /// carried the LTE-Advanced extension type. Example: State, then Measurement with that
        /// type, returns true at the Measurement element; a Measurement without extensionType
        /// followed by State returns false. A file lacking either element returns false.
        /// </summary>
        private bool IsGlacierLteAdvSetup(string path)
        {
            bool isMeasurementPresent = false;
            bool isStatePresent = false;
            bool isLteAdvSetup = false;
            // The using block disposes the reader on every return path.
            using (var reader = XmlReader.Create(path))
            {
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;
                    if (nType == XmlNodeType.Element)
                    {
                        string topElement = reader.LocalName;
                        switch (topElement)
                        {
                            case "State":
                                isStatePresent = true;
                                break;

                            case "Measurement":
                                isMeasurementPresent = true;
                                string extensionType = reader["extensionType"];
                                if (extensionType == null)
                                {
                                    break;
                                }

                                if (extensionType == "BriroDor.Vsa.LteA.MeasurementExtension")
                                {
                                    isLteAdvSetup = true;
                                    break;
                                }
                                
                                isLteAdvSetup=false;
                                break;
                        }
                    }
                    
                    if(isStatePresent && isMeasurementPresent) return isLteAdvSetup;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Multi-carrier .setx reader: DeserializeLteAdvSetup fills the duplex-mode dictionaries
        /// for recallIndex. A null result is reported as an inactive carrier when the requested
        /// carrier lies beyond NumComponentCarriers, and otherwise as corrupt data. Example:
        /// NumComponentCarriers 2 and recallIndex 2 give 3 &gt; 2, the inactive-carrier message.
        /// </summary>
        private bool ImportLteAdvGlacierSetup(string path, LteAdvExtendedCarrier recallIndex)
        {
            IDataDictionary[] lteAdvranceDictionaries;
            lteAdvranceDictionaries = _isTdd ? LteAdvTddDictionaries : LteAdvFddDictionaries;

            var cevmData = LteVsaSetupSerializerBase.DeserializeLteAdvSetup(path, lteAdvranceDictionaries, recallIndex);
            if (cevmData == null)
            {
                var nCarrier = lteAdvranceDictionaries[0].SafeGet<IIntParameter>("NumComponentCarriers").Value;
                if ((int)recallIndex + 1 > nCarrier)
                {
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.ParameterError, "The component carrier recalled inactive");
                }
                else
                {
                    PostError(ScpiStatusNumber.DataCorruptOrStale);
                }
                return false;
            }
            return true;
        }

        private bool ImportLteAdvSignalStudioSetup(string path, LteAdvExtendedCarrier recallIndex)
        {
            // Dispatches on the radio format stored by IsSSLteAdvSetup and on the duplex mode; a
            // format whose case matches but whose duplex mode does not breaks out and returns
            // false.
            switch (_ssRadioFormat)
            {
                case "LTEABasic_AggregationDL":
                case "LTEABasic_AggregationUL":
                    if (!_isTdd)
                        return ImportLteAdvancedFddSignalStudioSetup(path, recallIndex);
                    break;
                case "LTEA_TDD_Basic_CA":
                    if (_isTdd)
                        return ImportLteTDDAdvSignalStudioSetup(path, recallIndex);
                    break;
                case "LTEATddBasic_Aggregation":
                    if (_isTdd)
                        return ImportNewLteTDDAdvSignalStudioSetup(path, recallIndex);
                    break;
                default:
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Reads .scp files whose carriers sit inside a nested aggregation repository. The first
        /// pass fixes the link direction from the first enabled carrier; the second pass recalls
        /// matching carriers into consecutive dictionaries and sets their frequency offsets. It
        /// then sets the shared reference frequency and, for a full recall, the carrier count.
        /// </summary>
        private bool ImportNewLteTDDAdvSignalStudioSetup(string path, LteAdvExtendedCarrier recallIndex)
        {
            IFrequencyParameterArray carrierFreqOffsetArray;
            XmlNode signalStudioComponentNode;
            bool downlinkPresent = false;
            bool uplinkPresent = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("//Application/Framework/CurrentComponent/ToolkitComponent/ McRepository");
            XPathNavigator nav = root.CreateNavigator();
            XmlDocument lteCarrier = new XmlDocument();
            lteCarrier.XmlResolver = null;
            XPathNodeIterator it = nav.Select("//Carriers/CarrierParam");
            it.MoveNext();

            lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);

            var radioFormat = it.Current.SelectSingleNode("RadioFormat").Value;
            // The format is read again and compared with _ssRadioFormat from IsSSLteAdvSetup, so
            // the file must match the one that was checked.
            if (radioFormat != _ssRadioFormat)
            {
                GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                return false;
            }

            // Moves into the aggregation repository that holds the individual carrier entries.
            XmlNode repoNode = lteCarrier.SelectSingleNode("//ELteATddBasicAggRepository");
            nav = (repoNode.CreateNavigator());

            it = nav.Select("//Carriers/CarrierParam");
            // The first enabled carrier with downlink or uplink on fixes the direction; later
            // carriers cannot change it because the test needs both flags still false, so at most
            // one flag ends up true.
            while (it.MoveNext())
            {
                lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
                signalStudioComponentNode = lteCarrier.SelectSingleNode("//LteTddBasicRepository");
                if (signalStudioComponentNode.SelectSingleNode("State").InnerText == "true")
                {
                    if (!downlinkPresent && !uplinkPresent)
                    {
                        if (signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true")
                        {
                            downlinkPresent = true;
                        }
                        else if (signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true")
                        {
                            uplinkPresent = true;
                        }
                    }
                }
            }

            // No enabled carrier with either direction on leaves nothing to recall.
            if (!downlinkPresent && !uplinkPresent)
            {
                GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                return false;
            }

            it = nav.Select("//Carriers/CarrierParam");

            int index = 0;
            object modelRepository = null;
            int modelType, modelVersion;
            // -1 means no carrier is selected in this iteration; it is reset after each recall.
            int syncType = -1;
            while (it.MoveNext())
            {
                lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
                signalStudioComponentNode = lteCarrier.SelectSingleNode("//LteTddBasicRepository");
                if (signalStudioComponentNode.SelectSingleNode("State").InnerText == "true")
                {
                    // Only carriers with the chosen direction enabled count toward index.
                    if (downlinkPresent && signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true")
                    {
                        // For a single-carrier recall, carriers before the target only advance
                        // index. Example: recallIndex 1 with three downlink carriers: the first
                        // moves index to 1, the second matches and is recalled into dictionary 1,
                        // and the third moves index past it.
                        if (recallIndex == LteAdvExtendedCarrier.All || (int)recallIndex == index)
                        {
                            // A carrier with both directions on gets SsLinkBoth, which
                            // lteTddSSRepositoryHandler applies as uplink and then downlink.
                            syncType = signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true"
                                ? SsLinkBoth
                                : SsLinkDownlink;
                        }
                        else
                        {
                            index++;
                        }
                    }
                    if (uplinkPresent && signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true")
                    {
                        if (recallIndex == LteAdvExtendedCarrier.All || (int)recallIndex == index)
                        {
                            syncType = signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true"
                                ? SsLinkBoth
                                : SsLinkUplink;
                        }
                        else
                        {
                            index++;
                        }
                    }
                    if (syncType >= 0)
                    {
                        try
                        {
                            // Deserializes the current carrier's repository; a null result is
                            // turned into the same error path as a thrown InstrumentException.
                            modelRepository = TddLteScpSerializerBase.lteADeserialize(lteCarrier, _ssRadioFormat, out modelType, out modelVersion);
                            if (modelRepository == null)
                                throw new InstrumentException(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);
                        }
                        catch (InstrumentException ex)
                        {
                            GetMessageService().PostErrorMsg(ex.StatusNumber, string.Empty);
                            return false;
                        }

                        // The dictionary and user mapping at the running index receive this
                        // carrier.
                        if (!lteTddSSRepositoryHandler(syncType, modelType, modelVersion, modelRepository, LteAdvTddDictionaries[index], LteUserMappings[index]))
                            return false;

                        // Offsets for all carriers live in one array on dictionary 0, indexed by
                        // carrier.
                        carrierFreqOffsetArray = LteAdvTddDictionaries[0].SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
                        carrierFreqOffsetArray[index].Value = Double.Parse(signalStudioComponentNode.SelectSingleNode("FreqOffset").InnerText);

                        ++index;
                        syncType = -1;
                    }
                }
                // Stops once six carriers, index 0 to 5, have been counted.
                if (index > 5)
                    break;
            }

            // The reference frequency comes from the signal generator model of the outer document,
            // not from a carrier entry.
            XmlNode esgNode = xmlDoc.SelectSingleNode("//Application/Framework/CurrentComponent/ToolkitComponent/McRepository/SigGen/ArrayOfSgModel/SgModel");
            var carrierRefFreq = LteAdvTddDictionaries[0].SafeGet<IFrequencyParameter>("CarrierRefFreq");
            carrierRefFreq.Value = Double.Parse(esgNode["EsgFrequency"].InnerText);

            // Only a full recall updates the carrier count; index then equals the number of
            // carriers recalled, for example 3 for three enabled downlink carriers.
            if (recallIndex == LteAdvExtendedCarrier.All)
            {
                var numComponentCarriers = LteAdvTddDictionaries[0].SafeGet<IIntParameter>("NumComponentCarriers");
                numComponentCarriers.Value = index;
            }
            return true;
        }

        /// <summary>
        /// Same two-pass scheme as ImportNewLteTDDAdvSignalStudioSetup, but the carrier entries are
        /// read directly from the outer repository, every entry's radio format must equal
        /// _ssRadioFormat, and the signal generator node comes from
        /// TddLteScpSerializerBase.GetSGModelNode.
        /// </summary>
        private bool ImportLteTDDAdvSignalStudioSetup(string path, LteAdvExtendedCarrier recallIndex)
        {
            IFrequencyParameterArray carrierFreqOffsetArray;
            XmlNode signalStudioComponentNode;
            bool downlinkPresent = false;
            bool uplinkPresent = false;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("//Application/Framework/CurrentComponent/ToolkitComponent/McRepository");
            XPathNavigator nav = root.CreateNavigator();

            XmlDocument lteCarrier = new XmlDocument();
            lteCarrier.XmlResolver = null;

            XPathNodeIterator it = nav.Select("//Carriers/CarrierParam");

            // First pass: checks each carrier's format and fixes the link direction from the first
            // enabled carrier that has a direction on.
            while (it.MoveNext())
            {
                var radioFormat = it.Current.SelectSingleNode("RadioFormat").Value;
                if (radioFormat != _ssRadioFormat)
                {
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                    return false;
                }

                lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
                signalStudioComponentNode = lteCarrier.SelectSingleNode("//LteTddBasicRepository");
                if (signalStudioComponentNode.SelectSingleNode("State").InnerText == "true")
                {
                    if (!downlinkPresent && !uplinkPresent)
                    {
                        if (signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true")
                        {
                            downlinkPresent = true;
                        }
                        else if (signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true")
                        {
                            uplinkPresent = true;
                        }
                    }
                }
            }

            if (!downlinkPresent && !uplinkPresent)
            {
                GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                return false;
            }
            // The second pass restarts from the first carrier.
            it = nav.Select("//Carriers/CarrierParam");

            int index = 0;
            object modelRepository = null;
            int modelType, modelVersion;
            int syncType = -1;
            while (it.MoveNext())
            {
                lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
                signalStudioComponentNode = lteCarrier.SelectSingleNode("//LteTddBasicRepository");
                if (signalStudioComponentNode.SelectSingleNode("State").InnerText == "true")
                {
                    if (downlinkPresent && signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true")
                    {
                        // Carriers before the target only advance index; the target, or every
                        // carrier in a full recall, sets syncType.
                        if (recallIndex == LteAdvExtendedCarrier.All || (int)recallIndex == index)
                        {
                            syncType = signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true"
                                ? SsLinkBoth
                                : SsLinkDownlink;
                        }
                        else
                        {
                            index++;
                        }
                    }
                    if (uplinkPresent && signalStudioComponentNode.SelectSingleNode("UplinkDb/State").InnerText == "true")
                    {
                        if (recallIndex == LteAdvExtendedCarrier.All || (int)recallIndex == index)
                        {
                            syncType = signalStudioComponentNode.SelectSingleNode("DownlinkDb/State").InnerText == "true"
                                ? SsLinkBoth
                                : SsLinkUplink;
                        }
                        else
                        {
                            index++;
                        }
                    }
                    // Recall, offset and index update happen only for a selected carrier.
                    if (syncType >= 0)
                    {
                        try
                        {
                            modelRepository = TddLteScpSerializerBase.lteADeserialize(lteCarrier, _ssRadioFormat, out modelType, out modelVersion);
                            if (modelRepository == null)
                                throw new InstrumentException(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);
                        }
                        catch (InstrumentException ex)
                        {
                            GetMessageService().PostErrorMsg(ex.StatusNumber, string.Empty);
                            return false;
                        }

                        if (!lteTddSSRepositoryHandler(syncType, modelType, modelVersion, modelRepository,
                            LteAdvTddDictionaries[index], LteUserMappings[index]))
                            return false;

                        carrierFreqOffsetArray = LteAdvTddDictionaries[0].SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
                        carrierFreqOffsetArray[index].Value = Double.Parse(signalStudioComponentNode.SelectSingleNode("FreqOffset").InnerText);

                        ++index;
                        syncType = -1;
                    }
                }
                // At most six carriers are counted.
                if (index > 5)
                    break;
            }

            XmlNode appNode = xmlDoc.SelectSingleNode("//Application");
            XmlNode esgNode = TddLteScpSerializerBase.GetSGModelNode(appNode);
            var carrierRefFreq = LteAdvTddDictionaries[0].SafeGet<IFrequencyParameter>("CarrierRefFreq");
            carrierRefFreq.Value = Double.Parse(esgNode["EsgFrequency"].InnerText);

            // In a full recall the carrier count equals the number of carriers recalled.
            if (recallIndex == LteAdvExtendedCarrier.All)
            {
                var numComponentCarriers = LteAdvTddDictionaries[0].SafeGet<IIntParameter>("NumComponentCarriers");
                numComponentCarriers.Value = index;
            }

            return true;
        }

        /// <summary>
        /// Multi-carrier FDD .scp reader: picks the aggregation repository and component repository
        /// type from the first carrier's radio format, then recalls the carriers and the reference
        /// frequency under DataObject.SyncRoot. Formats other than basic downlink or uplink
        /// aggregation throw an InstrumentException.
        /// </summary>
        private bool ImportLteAdvancedFddSignalStudioSetup(string path, LteAdvExtendedCarrier recallIndex)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);
            XmlNode root = xmlDoc.SelectSingleNode("//Application/Framework/CurrentComponent/ToolkitComponent/McRepository");
            XPathNavigator nav = root.CreateNavigator();
            XPathNodeIterator it = nav.Select("//Carriers/CarrierParam");
            it.MoveNext();
            XmlDocument lteCarrier = new XmlDocument();
            lteCarrier.XmlResolver = null;
            lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
            XmlNode repoNode;

            bool isDownLink, isBasic;
            Type repositoryType = null;
            string radioFormat = it.Current.SelectSingleNode("RadioFormat").Value;
            switch (radioFormat)
            {
                // isBasic is true in both handled cases; isDownLink chooses the user list that is
                // cleared and the recall direction.
                case "LTEABasic_AggregationDL":
                    repoNode = lteCarrier.SelectSingleNode("//ELteABasicDLAggRepository");
                    nav = repoNode.CreateNavigator();
                    repositoryType = typeof(ELteABasicDLComponentRepository);
                    isDownLink = true;
                    isBasic = true;
                    break;
                case "LTEABasic_AggregationUL":
                    repoNode = lteCarrier.SelectSingleNode("//ELteABasicULAggRepository");
                    nav = repoNode.CreateNavigator();
                    repositoryType = typeof(ELteABasicULComponentRepository);
                    isDownLink = false;
                    isBasic = true;
                    break;
                default:
                    throw new InstrumentException(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);
            }

            // The lock keeps the carrier recalls and the reference frequency write together with
            // respect to other code locking DataObject.SyncRoot.
            lock (DataObject.SyncRoot)
            {
                DeserializeAndRecall(recallIndex, nav, lteCarrier, repositoryType, isDownLink, isBasic);

                var appNode = xmlDoc.SelectSingleNode("//Application");
                var esgNode = FddLteScpSerializerBase.GetSGModelNode(appNode);
                var carrierRefFreq = LteAdvFddDictionaries[0].SafeGet<IFrequencyParameter>("CarrierRefFreq");
                carrierRefFreq.Value = Double.Parse(esgNode["EsgFrequency"].InnerText);
            }
            return true;
        }

        /// <summary>
        /// Walks the carrier entries, deserializes each enabled carrier that recallIndex selects
        /// with XmlSerializer into repositoryType, clears that carrier's users for the direction
        /// and recalls it into the dictionary at the same position. Unlike the TDD readers, the
        /// dictionary index is the entry's position in the file, disabled entries included.
        /// Example: entries 1 and 3 enabled give dictionaries 0 and 2 and a carrier count of 2.
        /// </summary>
        private void DeserializeAndRecall(LteAdvExtendedCarrier recallIndex, XPathNavigator navigator, XmlDocument lteCarrier, Type repositoryType,
            bool isDownlink, bool isBasic)
        {
            int countCarriers = 0;
            XPathNodeIterator it = navigator.Select("//Carriers/CarrierParam");
            while (it.MoveNext())
            {
                lteCarrier.LoadXml(it.Current.SelectSingleNode("SerializedRepository").Value);
                // The node is looked up by the repository type's class name, which must match the
                // root element of the carrier's serialized repository.
                XmlNode signalStudioComponentNode = lteCarrier.SelectSingleNode(repositoryType.Name);
                Object repositoryInstance = null;
                // CurrentPosition is 1-based, so the first entry maps to record 0.
                int recordNo = it.CurrentPosition - 1;
                if (signalStudioComponentNode.SelectSingleNode("State").InnerText == "true")
                {
                    if ((int)recallIndex == recordNo || recallIndex == LteAdvExtendedCarrier.All)
                    {
                        // The whole nested document, not only the selected node, is passed to the
                        // serializer.
                        using (var reader = new StringReader(lteCarrier.InnerXml))
                        {
                            var serializer = new XmlSerializer(repositoryType);
                            repositoryInstance = (IModel)serializer.Deserialize(reader);
                        }

                        if (repositoryInstance == null)
                        {
                            throw new InstrumentException(ScpiStatusNumber.CouldNotOpenFileRecallCancelled);
                        }
                        try
                        {
                            if (isDownlink)
                            {
                                LteUserMappings[recordNo].DLClearUsers();
                            }
                            else
                            {
                                LteUserMappings[recordNo].ULClearUsers();
                            }
                            FddLteScpSerializerBase.RecallData(LteAdvFddDictionaries[recordNo], repositoryInstance, isDownlink, isBasic, 0, true, recordNo);
                        }
                        catch (Exception)
                        {
                            // A failed recall posts an error, but the loop goes on and the carrier
                            // is still counted.
                            GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                        }
                        ++countCarriers;
                    }
                }
            }
            // Only a full recall sets NumComponentCarriers, to the number of enabled carriers
            // deserialized.
            if (recallIndex == LteAdvExtendedCarrier.All)
            {
                var numComponentCarriers = LteAdvFddDictionaries[0].SafeGet<IIntParameter>("NumComponentCarriers");
                numComponentCarriers.Value = countCarriers;
            }
        }

        private bool ImportLteSignalStudioSetup(string path, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            // Single-carrier .scp dispatch by duplex mode.
            return _isTdd ? ImportLteTddSignalStudioSetup(path, dictionary, userMapping) : ImportLteFddSignalStudioSetup(path, dictionary, userMapping);
        }

        /// <summary>
        /// Deserializes a single-carrier FDD .scp file, which also reports its link direction,
        /// basic flag, model version and reference mixer frequency.
        /// </summary>
        private bool ImportLteFddSignalStudioSetup(string path, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            Object lteRepoInstance = null;
            bool isDownLink, isBasic;
            int version;
            double refMixerFrequency, carrierFrequency;

            try
            {
                lteRepoInstance = FddLteScpSerializerBase.Deserialize(path, out isDownLink, out isBasic, out version, out refMixerFrequency, out carrierFrequency);
            }
            catch (InstrumentException ex)
            {
                GetMessageService().PostErrorMsg(ex.StatusNumber, string.Empty);
                return false;
            }

            // A null repository returns false without a message posted here.
            if (lteRepoInstance == null)
            {
                return false;
            }
            // The reference frequency is written before and outside the lock, so it stays set even
            // if the recall below fails.
            var carrierRefFreq = dictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            carrierRefFreq.Value = refMixerFrequency;

            lock (DataObject.SyncRoot)
            {
                if (isDownLink)
                {
                    userMapping.DLClearUsers();
                }
                else
                {
                    userMapping.ULClearUsers();
                }
                try
                {
                    // Recalls with the file's model version and, unlike the multi-carrier path,
                    // with false and 0 as the last two arguments.
                    FddLteScpSerializerBase.RecallData(dictionary, lteRepoInstance, isDownLink == true, isBasic, version, false, 0);
                }
                catch (Exception)
                {
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Deserializes a single-carrier TDD .scp file, sets the reference frequency and passes the
        /// repository and the file's link type to lteTddSSRepositoryHandler, which rejects a null
        /// repository.
        /// </summary>
        private bool ImportLteTddSignalStudioSetup(string path, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            Object repository = null;
            int modelVersion, modelType, linkType;
            double refMixerFrequency, carrierFrequency;
            try
            {
                repository = TddLteScpSerializerBase.Deserialize(path, out modelType, out modelVersion, out linkType, out refMixerFrequency, out carrierFrequency);
            }
            catch (InstrumentException ex)
            {
                GetMessageService().PostErrorMsg(ex.StatusNumber, string.Empty);
                return false;
            }

            var carrierRefFreq = dictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq");
            carrierRefFreq.Value = refMixerFrequency;
            return lteTddSSRepositoryHandler(linkType, modelType, modelVersion, repository, dictionary, userMapping);
        }

        /// <summary>
        /// Applies a TDD repository to one dictionary according to linkType. Downlink or uplink
        /// sets DemodLTELinkType, clears that direction's users and recalls once. Any other value,
        /// such as SsLinkBoth, recalls twice: first as uplink, then as downlink with
        /// DemodLTEOppDirectionPresent set, so the dictionary ends on downlink with both directions
        /// loaded. Any exception posts an error and returns false.
        /// </summary>
        private bool lteTddSSRepositoryHandler(int linkType, int modelType, int version,
            Object repository, IDataDictionary dictionary, LteCevmUserMapping userMapping)
        {
            if (repository == null)
            {
                return false;
            }

            lock (DataObject.SyncRoot)
            {
                try
                {
                    if (linkType == SsLinkDownlink)
                    {
                        dictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value = Types.LteLinkType.Downlink;
                        userMapping.DLClearUsers();
                    }
                    else if (linkType == SsLinkUplink)
                    {
                        dictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value = Types.LteLinkType.Uplink;
                        userMapping.ULClearUsers();
                    }
                    else
                    {
                        // Uplink half of a both-directions recall; the RecallData call after the
                        // branch supplies the downlink half.
                        dictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value = Types.LteLinkType.Uplink;
                        userMapping.ULClearUsers();
                        TddLteScpSerializerBase.RecallData(dictionary, repository, modelType, version);
                        dictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value = Types.LteLinkType.Downlink;
                        dictionary.SafeGet<IBooleanParameter>("DemodLTEOppDirectionPresent").Value = true;
                        userMapping.DLClearUsers();
                    }
                    TddLteScpSerializerBase.RecallData(dictionary, repository, modelType, version);
                }
                catch (Exception)
                {
                    GetMessageService().PostErrorMsg(ScpiStatusNumber.CouldNotOpenFileRecallCancelled, string.Empty);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes each exclusion key that is present; does nothing while the list is null.
        /// </summary>
        private void ExcludeImportedItems(Hashtable data)
        {
            if (_importExclusionKeys != null)
            {
                foreach (var keyName in _importExclusionKeys)
                {
                    if (data.ContainsKey(keyName))
                    {
                        data.Remove(keyName);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the integer value of each listed key with the result of comparing it to zero;
        /// absent keys are skipped, and a present value must be a boxed int.
        /// </summary>
        private void ConvertOnOffToBoolean(Hashtable data)
        {
            if (_convertOnOffToBooleanKeys != null)
            {
                foreach (var key in _convertOnOffToBooleanKeys)
                {
                    if (data.ContainsKey(key))
                    {
                        data[key] = ((int)data[key]) == 0;
                    }
                }
            }
        }

        private void ExecuteApplicationSpecificImport(string measName, Hashtable data, IDataDictionary dictionary)
        {
            // Every measurement name goes through the same LTE-specific import.
            ExecuteLteSpecificImport(data, dictionary);
        }

        private void ExecuteLteSpecificImport(Hashtable data, IDataDictionary dictionary)
        {
            // Resource block allocations are recalled from the table into the dictionary before
            // the table is applied in bulk.
            LteEvmRbStateRecall.RecallAllocations(data, dictionary, _isTdd);
            if (!data.Contains("DemodLTEUsePerAntennaEPRE"))
            {
                // Makes sure the table carries a value for this key even when the file lacks it.
                data["DemodLTEUsePerAntennaEPRE"] = false;
            }
        }
        #endregion

        #region Export members

        /// <summary>
        /// Export file
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            // Create the directory for the file if needed
            var directoryName = Path.GetDirectoryName(path);
            // GetDirectoryName returns null for a root path, which skips directory creation.
            if ((directoryName != null) && (!Directory.Exists(directoryName)))
            {
                Directory.CreateDirectory(directoryName);
            }
            // Exports one carrier's dictionary, chosen by index.
            var measDataDictionary = GetDictionary(index);

            // The collection read with argument 4 is passed through
            // LteEvmRbStateRecall.ShrinkTables before being written with the default file type.
            var setSerializeState = measDataDictionary.GetDataCollection(4);

            LteEvmRbStateRecall.ShrinkTables(setSerializeState, measDataDictionary, false);
            SerializeService.Save(setSerializeState, path, FileType.Default);

            return true;
        }

        #endregion

        /// <summary>
        /// Stores numActiveCC for DoImport's copy step, rejects a carrier beyond the active count,
        /// then asks the save/recall service to import, calling ImportDataFromFile when fileName is
        /// null and DoImportDataFromFile otherwise. isCevm chooses ContainerType or the
        /// LTE-Advanced container. Example: numActiveCC 2 with recallIndex 2 gives 3 &gt; 2 and
        /// posts the inactive-carrier error, while recallIndex -1 passes the check.
        /// </summary>
        public bool RecallComponentCarriersSetupFile(int numActiveCC, int recallIndex, string fileName = null, bool isCevm = true)
        {
            var saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            // Stored before the range check, so even a rejected call updates the count that
            // DoImport uses.
            _numActiveCC = numActiveCC;
            if (recallIndex + 1 > numActiveCC)
            {
                GetMessageService().PostErrorMsg(ScpiStatusNumber.ParameterError, "The component carrier recalled inactive");
                return false;
            }
            if (fileName == null)
            {
                return isCevm ? saveRecallService.ImportDataFromFile(ContainerType, recallIndex) : saveRecallService.ImportDataFromFile(DataContainerType.LteAdvanced, recallIndex);
            }
            return isCevm ? saveRecallService.DoImportDataFromFile(fileName, ContainerType, recallIndex) : saveRecallService.DoImportDataFromFile(fileName, DataContainerType.LteAdvanced, recallIndex);
        }

        /// <summary>
        /// Same as RecallComponentCarriersSetupFile, except that the caller passes the container
        /// type directly.
        /// </summary>
        public bool RecallComponentCarriersSetupFileForLS(int numActiveCC, int recallIndex, string fileName = null, DataContainerType containerType = ContainerType)
        {
            var saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            _numActiveCC = numActiveCC;
            if (recallIndex + 1 > numActiveCC)
            {
                GetMessageService().PostErrorMsg(ScpiStatusNumber.ParameterError, "The component carrier recalled inactive");
                return false;
            }
            if (fileName == null)
            {
                return saveRecallService.ImportDataFromFile(containerType, recallIndex);
            }
            return saveRecallService.DoImportDataFromFile(fileName, containerType, recallIndex);
        }

        /// <summary>
        /// Posts the status number with an empty message.
        /// </summary>
        private static void PostError(ScpiStatusNumber statusNumber)
        {
            GetMessageService().PostErrorMsg(statusNumber, string.Empty);
        }

        /// <summary>
        /// Looked up from the service provider on every call.
        /// </summary>
        private static IMessageService GetMessageService()
        {
            return InstrumentServiceProvider.GetService<IMessageService>();
        }

        #endregion
    }
}
