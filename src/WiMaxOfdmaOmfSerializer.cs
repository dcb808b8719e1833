using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Text.RegularExpressions;
using BriroDor.Serialize;
using BriroDor.MacUtilities;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Hooks;

using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary> WiMAX OFDMA MAP Format File implementation
    /// </summary>
    public class WiMaxOfdmaOmfSerializer : DataSerializerBase
    {

        /// <summary>
        /// Data dictionary given to the constructor; every parameter this class reads or writes is
        /// looked up here by name.
        /// </summary>
        private IDataDictionary m_Data;
        /// <summary>
        /// Working table of full parameter names (for example DemodOfdmaMap_Count) to values; it is
        /// shared by export, file import and ScpiStringParser, and each of them refills or clears
        /// it before use, so it only reflects the most recent operation.
        /// </summary>
        private Hashtable m_OmfMapParameterTable = new Hashtable();
        // DL Zone Information
        private int[] m_DlZoneBurstCount = new int[0];
        /// <summary>
        /// This array and the other DL zone arrays above the DL burst group are parallel, indexed
        /// by one flat zone index that runs over all frames in order; they are reallocated only
        /// when the total DL zone count changes, so with an unchanged count the entries not
        /// supplied by the table keep their values from the previous parse.
        /// </summary>
        private bool[] m_DlZoneActive = new bool[0];
        private VsaOFDMAZoneAMCType[] m_DlZoneAmcType = new VsaOFDMAZoneAMCType[0];
        private int[] m_DlZoneIdCell = new int[0];
        private bool[] m_DlZoneIdCellCouple = new bool[0];
        private int[] m_DlZoneLen = new int[0];
        private bool[] m_DlZoneLocked = new bool[0];
        private String[] m_DlZoneName = new String[0];
        private int[] m_DlZonePrbsId = new int[0];
        private int[] m_DlZoneSymbolOffset = new int[0];
        private bool[] m_DlZoneUseAllSc = new bool[0];
        private VsaOFDMAWrapType[] m_DlZoneWrapType = new VsaOFDMAWrapType[0];
        private VsaOFDMADownlinkZoneType[] m_DlZoneType = new VsaOFDMADownlinkZoneType[0];
        private bool[] m_DlDedicatedPilots = new bool[0];
        private VsaOFDMADownlinkZoneStcType[] m_DlStcType = new VsaOFDMADownlinkZoneStcType[0];
        private VsaOFDMADownlinkZoneStcMatrix[] m_DlStcMatrix = new VsaOFDMADownlinkZoneStcMatrix[0];
        // DL Burst Information
        private bool[] m_DlBurstActive = new bool[0];
        /// <summary>
        /// The DL burst arrays are parallel, indexed by a flat burst index that runs through
        /// frames, then zones, then bursts; like the zone arrays they are reallocated only when the
        /// total DL burst count changes.
        /// </summary>
        private VsaOFDMABurstAllocType[] m_DlBurstAllocType = new VsaOFDMABurstAllocType[0];
        private double[] m_DlBurstBoostLevel = new double[0];
        private VsaOFDMADownlinkBurstType[] m_DlBurstType = new VsaOFDMADownlinkBurstType[0];
        private int[] m_DlBurstColorIndex = new int[0];
        private VsaOFDMADataToneModFmt[] m_DlBurstModType = new VsaOFDMADataToneModFmt[0];
        private VsaOFDMADataToneModFmtWithCR[] m_DlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[0];
        /// <summary>
        /// Per-burst flag recording that an explicit ModTypeWithRate entry was seen, so a ModType
        /// entry parsed later does not overwrite the rate-aware value with an unknown-rate one.
        /// </summary>
        private bool[] m_DlIsCRKnown = new bool[0];
        private String[] m_DlBurstName = new String[0];
        private int[] m_DlBurstSubchannelOffset = new int[0];
        private int[] m_DlBurstSubchannelInterval = new int[0];
        private int[] m_DlBurstSymbolOffset = new int[0];
        private int[] m_DlBurstSymbolInterval = new int[0];
        // UL Zone Information
        private int[] m_UlZoneBurstCount = new int[0];
        /// <summary>
        /// The UL zone arrays follow the same flat-index and reuse rules as the DL zone arrays.
        /// </summary>
        private bool[] m_UlZoneActive = new bool[0];
        private VsaOFDMAZoneAMCType[] m_UlZoneAmcType = new VsaOFDMAZoneAMCType[0];
        private int[] m_UlZoneIdCell = new int[0];
        private int[] m_UlZoneGap = new int[0];
        private int[] m_UlZoneLen = new int[0];
        private bool[] m_UlZoneLocked = new bool[0];
        private String[] m_UlZoneName = new String[0];
        private int[] m_UlZoneSymbolOffset = new int[0];
        private VsaOFDMAWrapType[] m_UlZoneWrapType = new VsaOFDMAWrapType[0];
        private VsaOFDMAUplinkZoneType[] m_UlZoneType = new VsaOFDMAUplinkZoneType[0];
        private bool[] m_UlZoneUseSubchRotate = new bool[0];
        // UL Burst Information
        private bool[] m_UlBurstActive = new bool[0];
        /// <summary>
        /// The UL burst arrays follow the same flat-index and reuse rules as the DL burst arrays,
        /// with two extra fields for STC mode and pilot pattern.
        /// </summary>
        private VsaOFDMABurstAllocType[] m_UlBurstAllocType = new VsaOFDMABurstAllocType[0];
        private double[] m_UlBurstBoostLevel = new double[0];
        private VsaOFDMAUplinkBurstType[] m_UlBurstType = new VsaOFDMAUplinkBurstType[0];
        private int[] m_UlBurstColorIndex = new int[0];
        private VsaOFDMADataToneModFmt[] m_UlBurstModType = new VsaOFDMADataToneModFmt[0];
        private VsaOFDMADataToneModFmtWithCR[] m_UlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[0];
        private bool[] m_UlBurstIsCRKnown = new bool[0];
        private String[] m_UlBurstName = new String[0];
        private int[] m_UlBurstSubchannelOffset = new int[0];
        private int[] m_UlBurstSubchannelInterval = new int[0];
        private int[] m_UlBurstSymbolOffset = new int[0];
        private int[] m_UlBurstSymbolInterval = new int[0];
        private VsaOFDMAUplinkBurstStcMode[] m_UlBurstStcMode = new VsaOFDMAUplinkBurstStcMode[0];
        private VsaOFDMAUplinkBurstPilotPattern[] m_UlBurstPilotPattern = new VsaOFDMAUplinkBurstPilotPattern[0];
        #region [Constructor]

        /// <summary> Initializes a new instance of the <see cref="WiMaxOfdmaOmfSerializer"/> class. </summary>
        /// <param name="parent">Measurement definition.</param>
        public WiMaxOfdmaOmfSerializer(IDataDictionary parent)
        {
            // The dictionary is stored rather than copied, so each export reads and each import
            // writes the live parameters.
            m_Data = parent;
            // These settings are handed to DataSerializerBase; _fileExtension and _fileNameFilter
            // both name .omf, and import is enabled through _importable.
            _filePrefix = "map";
            _fileNameFilter = "OFDMA Map Files (*.omf)|*.omf";
            _initialDirectory = "WIMAXOFDMA";
            _fileExtension = "omf";
            _importable = true;
        }
        #endregion [Constructor]

        #region [Exporter Method]

        /// <summary> Writes the given data and information on how it is to be serialized to a file. </summary>
        /// <param name="path">Path to file for writing.</param>
        /// <param name="index">index is not used.</param>
        /// <returns>True if the map is exported successfully</returns>
        protected override bool DoExport(string path, int index)
        {
            // The index argument is ignored because an OMF file always holds the whole map.
            bool fRet = false;

            // call primary method
            fRet = DoExportOmf(path);

            // DoExportOmf returns true whenever it returns at all; file or serialization failures
            // surface as exceptions rather than as false.
            return fRet;

        }	// </Export>

        /// <summary>
        /// Writes the current map to path, replacing any existing file, as one
        /// "key&lt;TAB&gt;value" line per table entry in sorted key order.
        /// </summary>
        private bool DoExportOmf(string path)
        {
            // The table is rebuilt and written while holding the lock, so other code that locks
            // DataObject.SyncRoot cannot change the settings between serializing and writing.
            lock (DataObject.SyncRoot)
            {
                //
                // Serialize parameters to be exported
                // 
                OmfUtilities.SerializeOmfInformation(m_Data, m_OmfMapParameterTable);
                // 
                // output
                // 
                using (StreamWriter writer = new StreamWriter(path, false))
                {
                    // Keys are copied into an ArrayList and sorted with the default comparer so
                    // the file has a stable order regardless of Hashtable enumeration order.
                    ArrayList resultParameters = new ArrayList(m_OmfMapParameterTable.Keys);
                    resultParameters.Sort();
                    foreach (object obj in resultParameters)
                    {
                        // Values are converted with the invariant culture so numbers such as boost
                        // levels use '.' as decimal separator and can be read back by the import
                        // path.
                        writer.WriteLine("{0:s}\t{1:s}", obj.ToString(), Convert.ToString(m_OmfMapParameterTable[obj], CultureInfo.InvariantCulture));
                    }
                }
            }
            // Reaching here means the writer was closed by the using block; any earlier failure
            // would have thrown instead.
            return true;
        }

        /// <summary>
        /// Publishes the current map into the DemodOfdmaMap_Serialized list parameter in the same
        /// key/value layout that ScpiStringParser reads back.
        /// </summary>
        public void UpdateSerializedParameter()
        {
            // The lock covers both the rebuild of the table and the write into the list parameter.
            lock (DataObject.SyncRoot)
            {
                // 
                // Serialize parameters to be exported
                // 
                OmfUtilities.SerializeOmfInformation(m_Data, m_OmfMapParameterTable);
                // 
                // output
                // 
                ArrayList resultParameters = new ArrayList(m_OmfMapParameterTable.Keys);
                // Sorting gives the list the same key order as an exported file.
                resultParameters.Sort();

                //
                // Put results to ListParameter
                //
                ArrayList resultList = new ArrayList();
                // Flattens the table into alternating entries, key then value; for two keys the
                // list becomes [key1, value1, key2, value2], so its length is always even.
                foreach (object key in resultParameters)
                {
                    resultList.Add(key.ToString());
                    resultList.Add(Convert.ToString(m_OmfMapParameterTable[key], CultureInfo.InvariantCulture));
                }

                // ToArray with typeof(String) yields a String[], so the as-cast matches every
                // element added above.
                String[] serializedMap = resultList.ToArray(typeof(String)) as String[];

                //
                // set results to serialized parameter
                //
                IListParameter parameter = m_Data["DemodOfdmaMap_Serialized"] as IListParameter;
                // The assertion only reports in debug builds; the next line dereferences parameter
                // either way.
                AssertUtil.DebugAssert("OMFMapSerializer.ReturnScpiQuery", parameter != null);

                // Replacing the whole ListValue publishes all pairs in one assignment.
                parameter.Value = new ListValue(serializedMap);
            }
        }

        #endregion [Exporter Method]

        #region [Improter Method]

        /// <summary>
        /// Only DoImportOmf's exceptions reach the caller; its Boolean result is not passed on, so
        /// this returns true whenever no exception escapes, and warnings is not used.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // OMF import
            try
            {
                // Exceptions from reading the file or converting values (FormatException,
                // IOException and similar) are rethrown unchanged by the catch below.
                DoImportOmf(path);
            }
            catch (Exception)
            {
                // 
                // This is invalid ECP application note error.
                // Pass to caller of method.
                // 
                throw;
            }

            return true;
        }

        /// <summary>
        /// Reads the file twice: the first pass only looks for a RefreshMap entry, the second fills
        /// m_OmfMapParameterTable and then parses it into the ManualDemodOfdmaMap_* parameters.
        /// </summary>
        private bool DoImportOmf(string path)
        {
            // Holds the ParseOmfInformation result; it stays true only if that parse reports
            // success.
            bool bRet = true;
            //
            // Path Check
            // 
            PrependDefaultPath(ref path);

            IDataDictionary data = m_Data;

            //
            // Refresh Check
            //
            bool bRefresh = true;
            // First pass over all lines, including any after a blank line, because RefreshMap may
            // appear anywhere in the file.
            using (StreamReader reader = new StreamReader(path))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Leading and trailing tabs and spaces are trimmed so the split below does not
                    // produce empty first or last tokens.
                    line = line.TrimStart(new char[] { '\t', ' ' });
                    line = line.TrimEnd(new char[] { '\t', ' ' });
                    // A line "key   value" splits into ["key", "value"]; runs of tabs or spaces
                    // count as one separator.
                    string[] s = System.Text.RegularExpressions.Regex.Split(line, @"[ \t]+");
                    // bRefresh starts true and is AND-ed, so a single line giving RefreshMap as
                    // false turns refresh off for the whole import.
                    bRefresh &= SearchRefreshMap(s);
                }
            }
            // The RefreshMap decision is also stored in the dictionary when that parameter exists;
            // a missing parameter is skipped silently.
            IBooleanParameter refreshMapParam = data["DemodOfdmaMap_RefreshMap"] as IBooleanParameter;
            if (refreshMapParam != null)
            {
                // Written before the second pass so the stored value matches the mode the table is
                // built in below.
                refreshMapParam.Value = bRefresh;
            }

            // 
            // if refresh meaning that map.Coun = 0, then it reset MAP parameters
            // to avoid inconsistency of parameters
            // 
            using (StreamReader reader = new StreamReader(path))
            {
                // The table rebuild and the writes into the ManualDemodOfdmaMap_* parameters all
                // happen under the lock.
                lock (DataObject.SyncRoot)
                {
                    //
                    // Parse each line and substitute into hash table
                    //
                    if (bRefresh)
                    {
                        // Refresh mode starts from an empty table, so only the file's entries
                        // define the map.
                        m_OmfMapParameterTable.Clear();
                    }
                    else
                    {
                        // Without refresh the table is first filled from the current settings, so
                        // the file only needs to carry the entries it changes.
                        OmfUtilities.SerializeOmfInformation(data, m_OmfMapParameterTable);
                    }

                    string line;
                    // The second pass stops at the first line that is exactly empty; a line
                    // holding only spaces or tabs does not stop it, because the check happens
                    // before trimming.
                    while ((line = reader.ReadLine()) != null && line != string.Empty)
                    {
                        //remove prepend white space
                        line = line.TrimStart(new char[] { '\t', ' ' });
                        line = line.TrimEnd(new char[] { '\t', ' ' });
                        // Same trimming and splitting as the first pass so both passes see
                        // identical tokens.
                        string[] s = System.Text.RegularExpressions.Regex.Split(line, @"[ \t]+");

                        // Values containing spaces are joined back with single spaces: tokens
                        // ["DemodOfdmaMap_Name", "My", "Map"] give the value "My Map".
                        if (s.Length > 2)
                        {
                            for (int i = 2; i < s.Length; i++)
                            {
                                s[1] += " " + s[i];
                            }
                        }

                        // Only lines whose first token starts with DemodOfdmaMap and that carry a
                        // value are kept; other lines, such as single-token lines, are ignored.
                        if (s.Length >= 2 && s[0].StartsWith("DemodOfdmaMap"))
                        {
                            string key = s[0];
                            string value = s[1];

                            // Hashtable.Add throws ArgumentException if the key is already in the
                            // table, so a key repeated in the file, or already added from the
                            // current settings, ends the import with that exception.
                            m_OmfMapParameterTable.Add(key, value);
                        }
                    }

                    // Parse OMF information into ManualDemodOfdmaMap_xxx parameters
                    bRet = ParseOmfInformation(m_OmfMapParameterTable, data);
                }
            }

            return bRet;
        }

        /// <summary>
        /// This method is used for reading MAP information from DemodOfdmaMap_Serialized
        /// by user. The information is quite same with importing map file.
        /// </summary>
        /// <returns>False if error is occured.</returns>
        public Boolean ScpiStringParser()
        {
            // Reads the list written by UpdateSerializedParameter, or one set the same way, and
            // applies it like a file import but without a lock.
            IDataDictionary data = m_Data;

            // Key prefix
            string keyPrefix = OmfUtilities.CreatePrefixOfKey(data);

            //
            // Fetch parameters to input
            //
            IListParameter mapSerialized = data["DemodOfdmaMap_Serialized"] as IListParameter;
            // At least one key/value pair must be present; with fewer than two entries nothing is
            // parsed and the method returns false.
            bool bFetchedMapSerialized = (mapSerialized != null && mapSerialized.Value.Length >= 2);
            Boolean bRet = bFetchedMapSerialized;
            AssertUtil.DebugAssert("mapSerialized doesn't have enough length", bFetchedMapSerialized);

            if (bFetchedMapSerialized)
            {
                // Refresh Check mode
                // This stays true unless RefreshMap is given as false.
                bool bRefresh = true;
                // KeyValue list
                string[] keyAndValue = new string[2];

                // Checking RefreshMap
                for (int i = 0; i < mapSerialized.Value.Length; i += 2)
                {
                    // Trim Key String
                    string key = Convert.ToString(mapSerialized.Value[i], CultureInfo.InvariantCulture);
                    key = key.TrimStart(new char[] { '\t', ' ' });
                    key = key.TrimEnd(new char[] { '\t', ' ' });
                    keyAndValue[0] = key;

                    // Trim Value String
                    string value = Convert.ToString(mapSerialized.Value[i + 1], CultureInfo.InvariantCulture);
                    value = value.TrimStart(new char[] { '\t', ' ' });
                    value = value.TrimEnd(new char[] { '\t', ' ' });
                    keyAndValue[1] = value;

                    // Chech whether it's RefreshMap or not...
                    bRefresh &= SearchRefreshMap(keyAndValue);
                }

                // Same refresh rule as file import: the table is cleared unless some pair set
                // RefreshMap to false.
                if (bRefresh)
                {
                    // Hashtable is temporary MAP parameters
                    // Clear all table unless OMF sets 'RefreshMap' to false
                    // then it reset MAP parameters to avoid inconsistency of 
                    // parameters.
                    m_OmfMapParameterTable.Clear();
                }
                else
                {
                    // Update hashtable based on current device settings
                    // when OMF sets 'RefreshMap' to false.
                    OmfUtilities.SerializeOmfInformation(data, m_OmfMapParameterTable);
                }

                // Update hashtable based on parameter loaded by user
                for (int i = 0; i < mapSerialized.Value.Length; i += 2)
                {
                    // Trim Key String
                    string key = Convert.ToString(mapSerialized.Value[i], CultureInfo.InvariantCulture);
                    key = key.TrimStart(new char[] { '\t', ' ' });
                    key = key.TrimEnd(new char[] { '\t', ' ' });
                    // Because it's loaded from output settings do not contain 'DemodOfdmaMap_'
                    // in effctive map data, then we should add it if not contain.
                    if (!key.StartsWith("DemodOfdmaMap"))
                    {
                        // Keys without the prefix are accepted: "Count" becomes
                        // "DemodOfdmaMap_Count", so the later parse finds it like a file key.
                        key = "DemodOfdmaMap_" + key;
                    }
                    keyAndValue[0] = key;

                    // Trim Value String
                    string value = Convert.ToString(mapSerialized.Value[i + 1], CultureInfo.InvariantCulture);
                    value = value.TrimStart(new char[] { '\t', ' ' });
                    value = value.TrimEnd(new char[] { '\t', ' ' });
                    keyAndValue[1] = value;

                    // Updating hashtable
                    OmfUtilities.UpdateMapParameter(m_OmfMapParameterTable, keyAndValue[0], keyAndValue[1]);
                }

                // Parse OMF information into ManualDemodOfdmaMap_xxx parameters
                bRet &= ParseOmfInformation(m_OmfMapParameterTable, data);
            }
            return bRet;
        }

        /// <summary>
        /// Returns the RefreshMap value carried by one tokenized line, or true when the tokens are
        /// not a RefreshMap entry; the array passed in is modified in place.
        /// </summary>
        private Boolean SearchRefreshMap(String[] keyAndValue)
        {
            bool bRefresh = true;

            //
            // for Value according to Win https/URI
            // 
            if (keyAndValue.Length > 2)
            {
                for (int i = 2; i < keyAndValue.Length; i++)
                {
                    // The join changes keyAndValue[1] but not the array length, so the test below
                    // applies only to arrays of exactly two elements.
                    keyAndValue[1] += " " + keyAndValue[i];
                }
            }

            if (keyAndValue.Length == 2 &&
                System.Text.RegularExpressions.Regex.IsMatch(keyAndValue[0], @"^*RefreshMap$*", System.Text.RegularExpressions.RegexOptions.IgnoreCase))
            {
                // Boolean.Parse accepts "True" or "False" in any letter case and throws
                // FormatException for any other text, which ends the import.
                bRefresh = Boolean.Parse(keyAndValue[1]);
            }

            return bRefresh;
        }

        /// <summary>
        /// Builds frame, zone and burst counts from the *_Count keys, rejects maps with no frames,
        /// zones or bursts, then runs all six substitution stages and AND-s their results.
        /// </summary>
        private Boolean ParseOmfInformation(Hashtable omfMapParameterTable, IDataDictionary data)
        {
            // Stays true only if every substitution stage succeeds; the early returns below bypass
            // the stages entirely.
            bool bRet = true;

            //
            // Parse Omf Information
            //

            // Get Frame size
            Int32 frameCount = 0;
            // Hashtable enumeration order is unspecified, so every search here and in the
            // Substitute methods scans all keys instead of relying on order.
            foreach (string key in omfMapParameterTable.Keys)
            {
                // Frame size (DemodOfdmaMap_Count) 
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                // Only the two-part key DemodOfdmaMap_Count matches: its split is
                // ["DemodOfdmaMap", "Count"].
                if (s.Length == 2 && s[1].StartsWith("Count"))
                {
                    // A non-numeric value throws FormatException; the first match ends the search.
                    frameCount = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                    break;
                }
            }
            // With no frames nothing can be indexed, so the method returns before any parameter is
            // written.
            if (frameCount <= 0)
            {
                return false;
            }

            // Get DL Zone data
            Int32[] dlZoneCount = new Int32[frameCount];
            // Frames without a DL_Count or UL_Count key keep zone count 0.
            Array.Clear(dlZoneCount, 0, dlZoneCount.Length);
            Int32 dlZoneSum = 0;
            Int32[] ulZoneCount = new Int32[frameCount];
            Array.Clear(ulZoneCount, 0, ulZoneCount.Length);
            Int32 ulZoneSum = 0;

            // Counts accepted *_Count keys so the scan can stop once every frame has been seen.
            Int32 i_throught_count = 0;
            foreach (string key in omfMapParameterTable.Keys)
            {
                // Each zone data (DemodOfdmaMap_DL_x_Count, DemodOfdmaMap_UL_x_Count) 
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                // Matches four-part keys of the form DemodOfdmaMap_<frame>_DL_Count; the
                // zone-level DL count keys split into five parts and fall to the later loop.
                if (s.Length == 4 && s[2].StartsWith("DL") && s[3].StartsWith("Count"))
                {
                    // The frame part is one leading character followed by a 1-based number, so
                    // Substring(1) leaves the number: a frame part of one letter plus "2" gives 2,
                    // stored at dlZoneCount[1].
                    Int32 frameIndex = Convert.ToInt32(s[1].Substring(1), CultureInfo.InvariantCulture);
                    // Frame numbers above frameCount are skipped so the array index stays within
                    // dlZoneCount.
                    if (frameIndex <= frameCount)
                    {
                        dlZoneCount[frameIndex - 1] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                        dlZoneSum += dlZoneCount[frameIndex - 1];
                        i_throught_count++;
                    }
                    // After frameCount accepted entries every frame has a count, so the remaining
                    // keys need not be scanned.
                    if (i_throught_count >= frameCount)		// we should break this loop simply if it roop and parsed out for EMPTY SF
                    {
                        break;
                    }
                }
            }
            // Reset Checking Flag
            i_throught_count = 0;
            foreach (string key in omfMapParameterTable.Keys)
            {
                // Each zone data (DemodOfdmaMap_DL_x_Count, DemodOfdmaMap_UL_x_Count) 
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                if (s.Length == 4 && s[2].StartsWith("UL") && s[3].StartsWith("Count"))
                {
                    Int32 frameIndex = Convert.ToInt32(s[1].Substring(1), CultureInfo.InvariantCulture);
                    if (frameIndex <= frameCount)
                    {
                        ulZoneCount[frameIndex - 1] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                        ulZoneSum += ulZoneCount[frameIndex - 1];
                        i_throught_count++;
                    }
                    if (i_throught_count >= frameCount)		// we should break this loop simply if it roop and parsed out for EMPTY SF
                    {
                        break;
                    }
                }
            }
            //
            // Return if there is no zone in given information
            //
            if (dlZoneSum <= 0 && ulZoneSum <= 0)
            {
                // A map whose frames have no DL and no UL zones is rejected before any parameter
                // is written.
                return false;
            }

            // Get DL Burst data
            ArrayList dlBurstCount = new ArrayList();
            ArrayList ulBurstCount = new ArrayList();
            Int32 dlBurstSum = 0;
            Int32 ulBurstSum = 0;
            // Each frame gets an Int32 array with one slot per zone in that frame, holding that
            // zone's burst count; a frame with zero zones gets an empty array.
            for (int i = 0; i < frameCount; i++)
            {
                dlBurstCount.Add(new Int32[dlZoneCount[i]]);
                ulBurstCount.Add(new Int32[ulZoneCount[i]]);
            }
            // The early-exit counter is reused here with the total zone count as its limit.
            i_throught_count = 0;
            foreach (string key in omfMapParameterTable.Keys)
            {
                // Each zone data (DemodOfdmaMap_DL_x_z_Count) 
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                // Matches DemodOfdmaMap_<frame>_DL_<zone>_Count, where the zone part starts with Z
                // followed by a 1-based zone number.
                if (s.Length == 5 && s[2].StartsWith("DL") && s[3].StartsWith("Z") && s[4].StartsWith("Count"))
                {
                    int frameIndex = Convert.ToInt32(s[1].Substring(1), CultureInfo.InvariantCulture);
                    if (frameIndex <= frameCount)
                    {
                        // Same one-character skip as the frame part: a zone part of "Z3" gives
                        // zone 3.
                        int zoneIndex = Convert.ToInt32(s[3].Substring(1), CultureInfo.InvariantCulture);
                        Int32[] dlBurstCountPerFrame = (Int32[])dlBurstCount[frameIndex - 1];
                        // Zone numbers beyond the frame's zone count are ignored so the per-frame
                        // array is not overrun.
                        if (zoneIndex <= dlZoneCount[frameIndex - 1])
                        {
                            dlBurstCountPerFrame[zoneIndex - 1] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                            dlBurstSum += dlBurstCountPerFrame[zoneIndex - 1];
                            i_throught_count++;
                        }
                        // Once dlZoneSum zone counts have been read every zone has one, so the
                        // scan stops.
                        if (i_throught_count >= dlZoneSum)		// we should break this loop simply if it roop and parsed out for EMPTY SF
                        {
                            break;
                        }
                    }
                }
            }
            // Reset Checking Flag
            i_throught_count = 0;
            foreach (string key in omfMapParameterTable.Keys)
            {
                // Each zone data (DemodOfdmaMap_UL_x_z_Count) 
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                if (s.Length == 5 && s[2].StartsWith("UL") && s[3].StartsWith("Z") && s[4].StartsWith("Count"))
                {
                    int frameIndex = Convert.ToInt32(s[1].Substring(1), CultureInfo.InvariantCulture);
                    if (frameIndex <= frameCount)
                    {
                        int zoneIndex = Convert.ToInt32(s[3].Substring(1), CultureInfo.InvariantCulture);
                        Int32[] ulBurstCountPerFrame = (Int32[])ulBurstCount[frameIndex - 1];
                        if (zoneIndex <= ulZoneCount[frameIndex - 1])
                        {
                            ulBurstCountPerFrame[zoneIndex - 1] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                            ulBurstSum += ulBurstCountPerFrame[zoneIndex - 1];
                            i_throught_count++;
                        }
                        if (i_throught_count >= ulZoneSum)		// we should break this loop simply if it roop and parsed out for EMPTY SF
                        {
                            break;
                        }
                    }
                }
            }
            //
            // Return if there is no burst in given information
            // 
            if (dlBurstSum <= 0 && ulBurstSum <= 0)
            {
                // A map with zones but no bursts in either direction is also rejected before
                // substitution.
                return false;
            }

            //
            // Parse Omf Parameter for each data
            //
            bRet &= SubstituteMapParameters(omfMapParameterTable, data, frameCount);
            bRet &= SubstituteFrameParameters(omfMapParameterTable, data, frameCount, dlZoneCount, ulZoneCount);
            // The burst-count ArrayList and per-frame zone counts let the stage lay out bursts for
            // each zone in flat order.
            bRet &= SubstituteDLZoneParameters(omfMapParameterTable, data, frameCount, dlZoneCount, dlZoneSum, dlBurstCount);
            bRet &= SubstituteDLBurstParameters(omfMapParameterTable, data, frameCount, dlZoneCount, dlZoneSum, dlBurstCount, dlBurstSum);
            bRet &= SubstituteULZoneParameters(omfMapParameterTable, data, frameCount, ulZoneCount, ulZoneSum, ulBurstCount);
            bRet &= SubstituteULBurstParameters(omfMapParameterTable, data, frameCount, ulZoneCount, ulZoneSum, ulBurstCount, ulBurstSum);

            return bRet;
        }

        /// <summary>
        /// Writes map-level values: the frame count, the map name and the auto-detect flag.
        /// </summary>
        private Boolean SubstituteMapParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount)
        {
            bool bRet = true;

            // Fetch parameters to input
            IIntParameter mapCount = data.SafeGet<IIntParameter>("ManualDemodOfdmaMap_Count");
            IStringParameter mapName = data.SafeGet<IStringParameter>("ManualDemodOfdmaMap_Name");
            IBooleanParameter mapAutoDetect = data.SafeGet<IBooleanParameter>("ManualDemodOfdmaMap_AutoDetect");

            //
            // Preset Map Count
            //
            mapCount.Value = frameCount;

            // Name and AutoDetect are read from the two-part keys DemodOfdmaMap_Name and
            // DemodOfdmaMap_AutoDetect; a missing key leaves that parameter unchanged.
            foreach (string key in omfMapParameterTable.Keys)
            {
                string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                if (s.Length == 2 && IsRegexExactlyMatched(s[1], @"Name"))
                {
                    mapName.Value = Convert.ToString(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                }
                if (s.Length == 2 && IsRegexExactlyMatched(s[1], @"AutoDetect"))
                {
                    // Convert.ToBoolean on a string accepts "True" or "False" in any case and
                    // throws FormatException otherwise.
                    mapAutoDetect.Value = Convert.ToBoolean(omfMapParameterTable[key]);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Writes one zone count per frame for each direction, for example DL {2, 1} for two frames
        /// with two and one zones.
        /// </summary>
        private Boolean SubstituteFrameParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount, Int32[] dlZoneCount, Int32[] ulZoneCount)
        {
            bool bRet = true;

            // Fetch parameters to input
            IListParameter dlZoneCountList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneCount");
            IListParameter ulZoneCountList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneCount");

            //
            // Preset Zone Count
            //
            dlZoneCountList.Value = new ListValue(dlZoneCount);
            // The table and frameCount are not used here; the counts come from
            // ParseOmfInformation.
            ulZoneCountList.Value = new ListValue(ulZoneCount);

            return bRet;
        }

        /// <summary>
        /// Fills the DL zone arrays from five-part keys
        /// DemodOfdmaMap_&lt;frame&gt;_DL_&lt;zone&gt;_&lt;field&gt; and writes them to the
        /// ManualDemodOfdmaMap_DL_* lists; returns false when a key points past the zone total,
        /// when too few fields were found, or when wrap-type entries are fewer than AMC zones.
        /// </summary>
        private Boolean SubstituteDLZoneParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount, Int32[] dlZoneCount, Int32 dlZoneSum, ArrayList dlBurstCount)
        {
            bool bRet = true;

            // Fetch parameters to input
            IListParameter dlBurstCountList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstCount");
            // All sixteen DL zone lists are fetched up front so the output block below can write
            // them in one place.
            IListParameter activeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneActive");
            IListParameter amcTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AmcType");
            IListParameter idCellList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCell");
            IListParameter IDCellCoupleList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCellCouple");
            IListParameter lenList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Len");
            IListParameter lockedList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Locked");
            IListParameter nameList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneName");
            IListParameter prbsIDList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_PrbsID");
            IListParameter symOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymOffset");
            IListParameter useAllIDCellList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_UseAllSC");
            IListParameter wrapTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_WrapType");
            IListParameter zoneTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneType");
            IListParameter dedicatedPilotsList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_DedicPilots");
            IListParameter stcTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcType");
            IListParameter stcMatrixList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcMatrix");

            //
            // Preset DL zone Data
            //
            if (m_DlZoneBurstCount.Length != dlZoneSum)
            {
                // Arrays are reallocated only when the total zone count changes; a new allocation
                // starts every entry at its type's default value.
                m_DlZoneBurstCount = new int[dlZoneSum];
                m_DlZoneActive = new bool[dlZoneSum];
                m_DlZoneAmcType = new VsaOFDMAZoneAMCType[dlZoneSum];
                m_DlZoneIdCell = new int[dlZoneSum];
                m_DlZoneIdCellCouple = new bool[dlZoneSum];
                m_DlZoneLen = new int[dlZoneSum];
                m_DlZoneLocked = new bool[dlZoneSum];
                m_DlZoneName = new String[dlZoneSum];
                m_DlZonePrbsId = new int[dlZoneSum];
                m_DlZoneSymbolOffset = new int[dlZoneSum];
                m_DlZoneUseAllSc = new bool[dlZoneSum];
                m_DlZoneWrapType = new VsaOFDMAWrapType[dlZoneSum];
                m_DlZoneType = new VsaOFDMADownlinkZoneType[dlZoneSum];
                m_DlDedicatedPilots = new bool[dlZoneSum];
                m_DlStcType = new VsaOFDMADownlinkZoneStcType[dlZoneSum];
                m_DlStcMatrix = new VsaOFDMADownlinkZoneStcMatrix[dlZoneSum];
            }

            // zone burst count
            int dlZoneIndex = 0;
            // Flattens per-frame burst counts in frame order: frames with burst counts {1, 2} and
            // {3} give m_DlZoneBurstCount {1, 2, 3}.
            for (int i = 0; i < frameCount; i++)
            {
                int[] burstCount = (int[])dlBurstCount[i];
                burstCount.CopyTo(m_DlZoneBurstCount, dlZoneIndex);
                dlZoneIndex += burstCount.Length;
            }

            // With no DL zones the field scan and checks are skipped, but the empty arrays are
            // still written below.
            if (dlZoneSum > 0)
            {
                #region [Inner-Initialize]
                //
                // Initialize serialized parameters
                // only for zone count > 0
                //
                dlZoneIndex = 0;
                // Controling zone data
                Int32 dlWrapContainer = 0;
                // Counts zones whose ZoneType parses as AMC; a valid map needs at least as many
                // WrapType entries as this.
                Int32 dlAmcContainer = 0;


                #endregion [Inner-Initialize]

                // Get DL Zone data
                foreach (string key in omfMapParameterTable.Keys)
                {
                    // Each zone data 
                    string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                    // Five-part keys include the zone-level burst counts (field "Count"); they
                    // match none of the field names below and so are not counted.
                    if (s.Length == 5 && Regex.IsMatch(s[2], @"DL", RegexOptions.IgnoreCase))
                    {
                        // Current Frame (DemodOfdmaMap_DL_(frame))"
                        Int32 frameIndex = Convert.ToInt32(Regex.Match(s[1], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Zone (DemodOfdmaMap_DL_X_(zone)_)
                        Int32 zoneIndex = Convert.ToInt32(Regex.Match(s[3], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;

                        // Updates global zone index by current frame and zone
                        Int32 figuredZoneIndex = 0;
                        // Converts frame and zone to a flat index: with dlZoneCount {2, 3}, frame
                        // 2 zone 1 gives 2 + 0 = 2.
                        for (int i = 0; i < frameIndex; i++)
                        {
                            figuredZoneIndex += dlZoneCount[i];
                        }
                        figuredZoneIndex += zoneIndex;

                        // An index beyond the zone total means the key disagrees with the zone
                        // counts; the key is skipped and the stage reports false.
                        if (figuredZoneIndex < dlZoneSum)
                        {
                            // Field names are compared exactly and ignoring case, so the order of
                            // these tests does not matter, IDCell does not match IDCellCouple, and
                            // unknown fields are ignored without counting.
                            if (IsRegexExactlyMatched(s[4], "Active"))
                            {
                                m_DlZoneActive[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "AmcType"))
                            {
                                // Integer codes are mapped to enum members; a code with no
                                // matching member falls back to the default given, here Type2_3.
                                m_DlZoneAmcType[figuredZoneIndex] = (VsaOFDMAZoneAMCType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAZoneAMCType), VsaOFDMAZoneAMCType.Type2_3);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "IDCellCouple"))
                            {
                                m_DlZoneIdCellCouple[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "IDCell"))
                            {
                                m_DlZoneIdCell[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Len"))
                            {
                                m_DlZoneLen[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Locked"))
                            {
                                m_DlZoneLocked[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Name"))
                            {
                                m_DlZoneName[figuredZoneIndex] = Convert.ToString(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "PrbsID"))
                            {
                                m_DlZonePrbsId[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "SymOffset"))
                            {
                                m_DlZoneSymbolOffset[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "UseAllSC"))
                            {
                                m_DlZoneUseAllSc[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "WrapType"))
                            {
                                m_DlZoneWrapType[figuredZoneIndex] = (VsaOFDMAWrapType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAWrapType), VsaOFDMAWrapType.Subch);
                                dlZoneIndex++;
                                // Wrap-type entries are counted for the check that there are at
                                // least as many of them as AMC zones.
                                dlWrapContainer++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "ZoneType"))
                            {
                                m_DlZoneType[figuredZoneIndex] = (VsaOFDMADownlinkZoneType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADownlinkZoneType), VsaOFDMADownlinkZoneType.PUSC);
                                dlZoneIndex++;
                                // Only zones whose parsed type is AMC raise the AMC count; a code
                                // that is not a member falls back to PUSC and is not counted.
                                if (m_DlZoneType[figuredZoneIndex] == VsaOFDMADownlinkZoneType.AMC)
                                {
                                    dlAmcContainer++;
                                }
                            }
                            else if (IsRegexExactlyMatched(s[4], "DedicPilots"))
                            {
                                m_DlDedicatedPilots[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "StcType"))
                            {
                                // PreAmble m_DlStcType[0] must be None in any cases
                                if (figuredZoneIndex == 0)
                                {
                                    // The first flat zone always gets STC type None whatever the
                                    // table says, while the entry still counts toward the field
                                    // total.
                                    m_DlStcType[0] = VsaOFDMADownlinkZoneStcType.None;
                                }
                                else
                                {
                                    m_DlStcType[figuredZoneIndex] = (VsaOFDMADownlinkZoneStcType)ChangeTypeFromIntToEnum(
                                        Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                        typeof(VsaOFDMADownlinkZoneStcType), VsaOFDMADownlinkZoneStcType.None);
                                }

                                dlZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "StcMatrix"))
                            {
                                m_DlStcMatrix[figuredZoneIndex] = (VsaOFDMADownlinkZoneStcMatrix)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADownlinkZoneStcMatrix), VsaOFDMADownlinkZoneStcMatrix.MatrixA);
                                dlZoneIndex++;
                            }
                        }
                        else
                        {
                            // Invalid DlZone parameters
                            bRet = false;
                        }
                    }
                }

                // Expected field count is 12 per AMC zone and 11 per other zone, using the zone
                // types just parsed: two zones with one AMC need at least 23 recognised entries.
                Int32 dlZonePerFrameCounter = 0;
                for (Int32 i = 0; i < dlZoneSum; i++)
                {
                    if (m_DlZoneType[i] == VsaOFDMADownlinkZoneType.AMC)
                    {
                        dlZonePerFrameCounter += 12;
                    }
                    else
                    {
                        dlZonePerFrameCounter += 11;
                    }
                }
                // Too few recognised fields marks the map invalid; only when the count is
                // sufficient is the wrap/AMC rule tested.
                if (dlZoneIndex < dlZonePerFrameCounter)
                {
                    // Invalid ZoneCount or LostIt DlZone parameters
                    bRet = false;
                }
                else if (dlWrapContainer < dlAmcContainer)
                {
                    // Invalid Wrap and Type combination
                    bRet = false;
                }
            }

            //
            // output
            //
            dlBurstCountList.Value = new ListValue(m_DlZoneBurstCount);
            // All lists are written even when bRet is false, so the parameters reflect whatever
            // was parsed.
            activeList.Value = new ListValue(m_DlZoneActive);
            amcTypeList.Value = new ListValue(m_DlZoneAmcType);
            idCellList.Value = new ListValue(m_DlZoneIdCell);
            IDCellCoupleList.Value = new ListValue(m_DlZoneIdCellCouple);
            lenList.Value = new ListValue(m_DlZoneLen);
            lockedList.Value = new ListValue(m_DlZoneLocked);
            nameList.Value = new ListValue(m_DlZoneName);
            prbsIDList.Value = new ListValue(m_DlZonePrbsId);
            symOffsetList.Value = new ListValue(m_DlZoneSymbolOffset);
            useAllIDCellList.Value = new ListValue(m_DlZoneUseAllSc);
            wrapTypeList.Value = new ListValue(m_DlZoneWrapType);
            zoneTypeList.Value = new ListValue(m_DlZoneType);
            dedicatedPilotsList.Value = new ListValue(m_DlDedicatedPilots);
            stcTypeList.Value = new ListValue(m_DlStcType);
            stcMatrixList.Value = new ListValue(m_DlStcMatrix);

            return bRet;
        }

        /// <summary>
        /// Fills the DL burst arrays from six-part keys
        /// DemodOfdmaMap_&lt;frame&gt;_DL_&lt;zone&gt;_&lt;burst&gt;_&lt;field&gt;; the fifth
        /// argument receives the DL zone total from ParseOmfInformation and is not used here.
        /// </summary>
        private Boolean SubstituteDLBurstParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount, Int32[] dlZoneCount, Int32 ulZoneSum, ArrayList dlBurstCount, Int32 dlBurstSum)
        {
            bool bRet = true;

            // Fetch parameters to input
            IListParameter activeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstActive");
            // Twelve DL burst lists are written at the end, one per burst array.
            IListParameter allocTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AllocType");
            IListParameter boostList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Boost");
            IListParameter burstTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstType");
            IListParameter colorIndexList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ColorIndex");
            IListParameter modTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModType");
            IListParameter modTypeWithRateList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModTypeWithRate");
            IListParameter nameList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstName");
            IListParameter subchannelIntervalList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelInterval");
            IListParameter subchannelOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelOffset");
            IListParameter symbolIntervalList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolInterval");
            IListParameter symbolOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolOffset");

            //
            // Preset DL Burst Data
            //
            if (m_DlBurstActive.Length != dlBurstSum)
            {
                // Reallocation happens only when the burst total changes, and only then are the
                // rate-known flags cleared.
                m_DlBurstActive = new bool[dlBurstSum];
                m_DlBurstAllocType = new VsaOFDMABurstAllocType[dlBurstSum];
                m_DlBurstBoostLevel = new double[dlBurstSum];
                m_DlBurstType = new VsaOFDMADownlinkBurstType[dlBurstSum];
                m_DlBurstColorIndex = new int[dlBurstSum];
                m_DlBurstModType = new VsaOFDMADataToneModFmt[dlBurstSum];
                m_DlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[dlBurstSum];
                m_DlIsCRKnown = new bool[dlBurstSum];
                for (int i = 0; i < dlBurstSum; i++)
                {
                    m_DlIsCRKnown[i] = false;
                }
                m_DlBurstName = new String[dlBurstSum];
                m_DlBurstSubchannelOffset = new int[dlBurstSum];
                m_DlBurstSubchannelInterval = new int[dlBurstSum];
                m_DlBurstSymbolOffset = new int[dlBurstSum];
                m_DlBurstSymbolInterval = new int[dlBurstSum];
            }

            // With no DL bursts the scan is skipped and empty lists are written.
            if (dlBurstSum > 0)
            {
                //
                // Initialize serialized parameters
                // only for burst parameters > 0
                //
                Int32 dlBurstIndex = 0;

                // Get DL burst data
                foreach (string key in omfMapParameterTable.Keys)
                {
                    // Each burst data 
                    string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                    // The zone and burst parts are read with a digit regex, so any prefix letters
                    // around the numbers are ignored.
                    if (s.Length == 6 && Regex.IsMatch(s[2], @"DL", RegexOptions.IgnoreCase))
                    {
                        // Current Frame (DemodOfdmaMap_DL_(frame))"
                        Int32 frameIndex = Convert.ToInt32(Regex.Match(s[1], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Zone (DemodOfdmaMap_DL_x_(z(zone)_))
                        Int32 zoneIndex = Convert.ToInt32(Regex.Match(s[3], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Burst (DemodOfdmaMap_DL_x_z_(burst))
                        Int32 burstIndex = Convert.ToInt32(Regex.Match(s[4], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;

                        // Updates global zone index by current frame and zone
                        Int32 figuredBurstIndex = 0;

                        // Flat burst index counts all bursts of earlier frames, then earlier zones
                        // of this frame, then adds the burst number: with frame 1 bursts {1, 2}
                        // and frame 2 {3}, frame 2 zone 1 burst 2 gives 3 + 0 + 1 = 4.
                        Int32[] burstCount;
                        for (int i = 0; i < frameIndex; i++)
                        {
                            burstCount = (Int32[])dlBurstCount[i];
                            for (int j = 0; j < dlZoneCount[i]; j++)
                            {
                                figuredBurstIndex += burstCount[j];
                            }
                        }
                        // burstCount[i] assumes the zone number is within the frame's zone count;
                        // Regex.Match must also find digits or Captures[0] throws.
                        burstCount = (Int32[])dlBurstCount[frameIndex];
                        for (int i = 0; i < zoneIndex; i++)
                        {
                            figuredBurstIndex += burstCount[i];
                        }
                        figuredBurstIndex += burstIndex;

                        // An out-of-range flat index marks the stage false and skips the key.
                        if (figuredBurstIndex < dlBurstSum)
                        {
                            if (IsRegexExactlyMatched(s[5], "Active"))
                            {
                                m_DlBurstActive[figuredBurstIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "AllocType"))
                            {
                                m_DlBurstAllocType[figuredBurstIndex] = (VsaOFDMABurstAllocType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMABurstAllocType), VsaOFDMABurstAllocType.Rect);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "Boost"))
                            {
                                m_DlBurstBoostLevel[figuredBurstIndex] = Convert.ToDouble(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "BurstType"))
                            {
                                m_DlBurstType[figuredBurstIndex] = (VsaOFDMADownlinkBurstType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADownlinkBurstType), VsaOFDMADownlinkBurstType.Normal);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ColorIndex"))
                            {
                                m_DlBurstColorIndex[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key]);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ModTypeWithRate"))
                            {
                                // ModTypeWithRate and ModType are matched exactly, so their test
                                // order is not what decides the result; the rate-known flag does.
                                m_DlBurstModTypeWithRate[figuredBurstIndex] = (VsaOFDMADataToneModFmtWithCR)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADataToneModFmtWithCR), VsaOFDMADataToneModFmtWithCR.BPSK_Unknown);
                                // Marking the rate as known stops a ModType entry processed later
                                // from replacing this value.
                                m_DlIsCRKnown[figuredBurstIndex] = true;
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ModType"))
                            {
                                m_DlBurstModType[figuredBurstIndex] = (VsaOFDMADataToneModFmt)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADataToneModFmt), VsaOFDMADataToneModFmt.BPSK);
                                //No ModType => Unknown CR
                                if (m_DlIsCRKnown[figuredBurstIndex] == false)
                                {
                                    // When no explicit rate has been seen yet the rate-aware value
                                    // is derived from the plain format with an unknown rate; a
                                    // ModTypeWithRate entry processed later overwrites it.
                                    m_DlBurstModTypeWithRate[figuredBurstIndex] = PutCRUnknown(m_DlBurstModType[figuredBurstIndex]);
                                }
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "Name"))
                            {
                                m_DlBurstName[figuredBurstIndex] = Convert.ToString(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SubchannelInterval"))
                            {
                                m_DlBurstSubchannelInterval[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SubchannelOffset"))
                            {
                                m_DlBurstSubchannelOffset[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SymbolInterval"))
                            {
                                m_DlBurstSymbolInterval[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SymbolOffset"))
                            {
                                m_DlBurstSymbolOffset[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                dlBurstIndex++;
                            }

                            // Once 11 × dlBurstSum entries have been applied the scan stops, so
                            // keys later in Hashtable enumeration order are not applied.
                            if (dlBurstIndex >= dlBurstSum * 11)      // stop spining this loop if we found expected item count already
                            {
                                break;
                            }
                        }
                        else
                        {
                            // Invalid DlZone parameters
                            bRet = false;
                        }
                    }
                }

                // Each burst must supply at least 11 recognised fields: three bursts need 33.
                if (dlBurstIndex < dlBurstSum * 11)                   // OFDMA supports 11 parameters in a burst
                {
                    // Invalid BurstCount or LostIt DlZone parameters
                    bRet = false;
                }
            }

            //
            // output
            //
            activeList.Value = new ListValue(m_DlBurstActive);
            // As for zones, the lists are written regardless of bRet.
            allocTypeList.Value = new ListValue(m_DlBurstAllocType);
            boostList.Value = new ListValue(m_DlBurstBoostLevel);
            burstTypeList.Value = new ListValue(m_DlBurstType);
            colorIndexList.Value = new ListValue(m_DlBurstColorIndex);
            modTypeList.Value = new ListValue(m_DlBurstModType);
            modTypeWithRateList.Value = new ListValue(m_DlBurstModTypeWithRate);
            nameList.Value = new ListValue(m_DlBurstName);
            subchannelOffsetList.Value = new ListValue(m_DlBurstSubchannelOffset);
            subchannelIntervalList.Value = new ListValue(m_DlBurstSubchannelInterval);
            symbolOffsetList.Value = new ListValue(m_DlBurstSymbolOffset);
            symbolIntervalList.Value = new ListValue(m_DlBurstSymbolInterval);

            return bRet;
        }

        /// <summary>
        /// Same scheme as the DL zone stage for UL zones, with Gap and UseSubchRotate fields and
        /// thresholds of 11 per AMC zone and 10 per other zone.
        /// </summary>
        private Boolean SubstituteULZoneParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount, Int32[] ulZoneCount, Int32 ulZoneSum, ArrayList ulBurstCount)
        {
            bool bRet = true;

            // Fetch parameters to input
            IListParameter ulBurstCountList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstCount");
            // Twelve UL zone lists are fetched, matching the twelve arrays written at the end.
            IListParameter activeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneActive");
            IListParameter amcTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AmcType");
            IListParameter idCellList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_IDCell");
            IListParameter gapList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Gap");
            IListParameter lenList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Len");
            IListParameter lockedList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Locked");
            IListParameter nameList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneName");
            IListParameter symOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymOffset");
            IListParameter wrapTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_WrapType");
            IListParameter zoneTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneType");
            IListParameter useSubchRotateList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_UseSubchRotate");

            //
            // Preset UL zone Data
            //
            if (m_UlZoneBurstCount.Length != ulZoneSum)
            {
                // Reallocated only when the UL zone total changes.
                m_UlZoneBurstCount = new int[ulZoneSum];
                m_UlZoneActive = new bool[ulZoneSum];
                m_UlZoneAmcType = new VsaOFDMAZoneAMCType[ulZoneSum];
                m_UlZoneIdCell = new int[ulZoneSum];
                m_UlZoneGap = new int[ulZoneSum];
                m_UlZoneLen = new int[ulZoneSum];
                m_UlZoneLocked = new bool[ulZoneSum];
                m_UlZoneName = new String[ulZoneSum];
                m_UlZoneSymbolOffset = new int[ulZoneSum];
                m_UlZoneWrapType = new VsaOFDMAWrapType[ulZoneSum];
                m_UlZoneType = new VsaOFDMAUplinkZoneType[ulZoneSum];
                m_UlZoneUseSubchRotate = new bool[ulZoneSum];
                // UseSubchRotate defaults to true for new arrays, unlike the other boolean fields
                // which start false.
                for (int i = 0; i < ulZoneSum; i++)
                {
                    m_UlZoneUseSubchRotate[i] = true;
                }
            }

            // zone burst count
            int ulZoneIndex = 0;
            // Same frame-order flattening of burst counts as for DL: {1} and {2, 2} give {1, 2,
            // 2}.
            for (int i = 0; i < frameCount; i++)
            {
                int[] burstCount = (int[])ulBurstCount[i];
                burstCount.CopyTo(m_UlZoneBurstCount, ulZoneIndex);
                ulZoneIndex += burstCount.Length;
            }

            // With no UL zones the scan and checks are skipped and empty lists are written.
            if (ulZoneSum > 0)
            {
                //
                // Initialize serialized parameters
                // only for zone count > 0
                //
                ulZoneIndex = 0;
                // Controling zone data
                Int32 ulWrapContainer = 0;
                Int32 ulAmcContainer = 0;

                // Get UL Zone data
                foreach (string key in omfMapParameterTable.Keys)
                {
                    // Each zone data (DemodOfdmaMap_UL_(frame)_z(number)_)
                    string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                    // Five-part UL keys; zone-level "Count" keys match no field name and are not
                    // counted.
                    if (s.Length == 5 && Regex.IsMatch(s[2], @"UL", RegexOptions.IgnoreCase))
                    {
                        // Current Frame (DemodOfdmaMap_UL_(frame))"
                        Int32 frameIndex = Convert.ToInt32(Regex.Match(s[1], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Zone (DemodOfdmaMap_UL_X_(zone)_)
                        Int32 zoneIndex = Convert.ToInt32(Regex.Match(s[3], "[0-9]+").Captures[0].Value, CultureInfo.InvariantCulture) - 1;

                        // Updates global zone index by current frame and zone
                        Int32 figuredZoneIndex = 0;
                        // Flat zone index as in the DL stage: with ulZoneCount {1, 2}, frame 2
                        // zone 2 gives 1 + 1 = 2.
                        for (int i = 0; i < frameIndex; i++)
                        {
                            figuredZoneIndex += ulZoneCount[i];
                        }
                        figuredZoneIndex += zoneIndex;

                        // Keys pointing past the UL zone total are skipped and mark the stage
                        // false.
                        if (figuredZoneIndex < ulZoneSum)
                        {
                            if (IsRegexExactlyMatched(s[4], "Active"))
                            {
                                m_UlZoneActive[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "AmcType"))
                            {
                                m_UlZoneAmcType[figuredZoneIndex] = (VsaOFDMAZoneAMCType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAZoneAMCType), VsaOFDMAZoneAMCType.Type2_3);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Gap"))
                            {
                                m_UlZoneGap[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "IDCell"))
                            {
                                m_UlZoneIdCell[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Len"))
                            {
                                m_UlZoneLen[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Locked"))
                            {
                                m_UlZoneLocked[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "Name"))
                            {
                                m_UlZoneName[figuredZoneIndex] = Convert.ToString(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "SymOffset"))
                            {
                                m_UlZoneSymbolOffset[figuredZoneIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulZoneIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "WrapType"))
                            {
                                // The UL wrap-type default for unknown codes is Sym, while the DL
                                // stage uses Subch.
                                m_UlZoneWrapType[figuredZoneIndex] = (VsaOFDMAWrapType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAWrapType), VsaOFDMAWrapType.Sym);
                                ulZoneIndex++;
                                ulWrapContainer++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "ZoneType"))
                            {
                                m_UlZoneType[figuredZoneIndex] = (VsaOFDMAUplinkZoneType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAUplinkZoneType), VsaOFDMAUplinkZoneType.PUSC);
                                ulZoneIndex++;
                                // Every ZoneType entry raises this counter, whatever zone type it
                                // parses to, before the comparison with wrap-type entries below.
                                ulAmcContainer++;
                            }
                            else if (IsRegexExactlyMatched(s[4], "UseSubchRotate"))
                            {
                                m_UlZoneUseSubchRotate[figuredZoneIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                ulZoneIndex++;
                            }
                        }
                        else
                        {
                            // Invalid UlZone parameters
                            bRet = false;
                        }
                    }
                }

                // Expected UL field count is 11 per AMC zone and 10 per other zone, using the
                // parsed zone types.
                Int32 ulZonePerFrameCounter = 0;
                for (Int32 i = 0; i < ulZoneSum; i++)
                {
                    if (m_UlZoneType[i] == VsaOFDMAUplinkZoneType.AMC)
                    {
                        ulZonePerFrameCounter += 11;
                    }
                    else
                    {
                        ulZonePerFrameCounter += 10;
                    }
                }
                // The wrap/AMC comparison is only reached when enough fields were found.
                if (ulZoneIndex < ulZonePerFrameCounter)
                {
                    // Invalid ZoneCount or LostIt UlZone parameters
                    bRet = false;
                }
                else if (ulWrapContainer < ulAmcContainer)
                {
                    // Invalid Wrap and Type combination
                    bRet = false;
                }
            }

            //
            // output
            //
            ulBurstCountList.Value = new ListValue(m_UlZoneBurstCount);
            // Lists are written even when bRet is false.
            activeList.Value = new ListValue(m_UlZoneActive);
            amcTypeList.Value = new ListValue(m_UlZoneAmcType);
            idCellList.Value = new ListValue(m_UlZoneIdCell);
            gapList.Value = new ListValue(m_UlZoneGap);
            lenList.Value = new ListValue(m_UlZoneLen);
            lockedList.Value = new ListValue(m_UlZoneLocked);
            nameList.Value = new ListValue(m_UlZoneName);
            symOffsetList.Value = new ListValue(m_UlZoneSymbolOffset);
            wrapTypeList.Value = new ListValue(m_UlZoneWrapType);
            zoneTypeList.Value = new ListValue(m_UlZoneType);
            useSubchRotateList.Value = new ListValue(m_UlZoneUseSubchRotate);

            return bRet;
        }

        /// <summary>
        /// Fills the UL burst arrays like the DL burst stage, with StcMode and PilotPattern added
        /// and no early exit from the scan.
        /// </summary>
        private Boolean SubstituteULBurstParameters(Hashtable omfMapParameterTable, IDataDictionary data, Int32 frameCount, Int32[] ulZoneCount, Int32 ulZoneSum, ArrayList ulBurstCount, Int32 ulBurstSum)
        {
            bool bRet = true;

            // Fetch parameters to input
            IListParameter activeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstActive");
            // Fourteen UL burst lists are written at the end, one per array.
            IListParameter allocTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AllocType");
            IListParameter boostList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Boost");
            IListParameter burstTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstType");
            IListParameter colorIndexList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ColorIndex");
            IListParameter modTypeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModType");
            IListParameter modTypeWithRateList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModTypeWithRate");
            IListParameter nameList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstName");
            IListParameter subchannelOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelOffset");
            IListParameter subchannelIntervalList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelInterval");
            IListParameter symbolOffsetList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolOffset");
            IListParameter symbolIntervalList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolInterval");
            IListParameter stcModeList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_StcMode");
            IListParameter pilotPatternList = data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_PilotPattern");


            //
            // Preset UL Burst Data
            //
            if (m_UlBurstActive.Length != ulBurstSum)
            {
                // Reallocated only when the UL burst total changes; the rate-known flags are
                // cleared only then.
                m_UlBurstActive = new bool[ulBurstSum];
                m_UlBurstAllocType = new VsaOFDMABurstAllocType[ulBurstSum];
                m_UlBurstBoostLevel = new double[ulBurstSum];
                m_UlBurstType = new VsaOFDMAUplinkBurstType[ulBurstSum];
                m_UlBurstColorIndex = new int[ulBurstSum];
                m_UlBurstModType = new VsaOFDMADataToneModFmt[ulBurstSum];
                m_UlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[ulBurstSum];
                m_UlBurstIsCRKnown = new bool[ulBurstSum];
                for (int i = 0; i < ulBurstSum; i++)
                {
                    m_UlBurstIsCRKnown[i] = false;
                }
                m_UlBurstName = new String[ulBurstSum];
                m_UlBurstSubchannelOffset = new int[ulBurstSum];
                m_UlBurstSubchannelInterval = new int[ulBurstSum];
                m_UlBurstSymbolOffset = new int[ulBurstSum];
                m_UlBurstSymbolInterval = new int[ulBurstSum];
                m_UlBurstStcMode = new VsaOFDMAUplinkBurstStcMode[ulBurstSum];
                m_UlBurstPilotPattern = new VsaOFDMAUplinkBurstPilotPattern[ulBurstSum];
            }

            // With no UL bursts the scan is skipped and empty lists are written.
            if (ulBurstSum > 0)
            {
                //
                // Initialize serialized parameters
                // only for burst parameters > 0
                //
                Int32 ulBurstIndex = 0;

                // Get UL burst data
                foreach (string key in omfMapParameterTable.Keys)
                {
                    // Each burst data 
                    string[] s = System.Text.RegularExpressions.Regex.Split(key, "_");
                    // Zone and burst numbers come from the digit runs of the third and fourth key
                    // parts, 1-based in the key and 0-based after subtraction.
                    if (s.Length == 6 && Regex.IsMatch(s[2], @"UL", RegexOptions.IgnoreCase))
                    {
                        // Current Frame (DemodOfdmaMap_UL_(frame))"
                        Int32 frameIndex = Convert.ToInt32((Regex.Match(s[1], "[0-9]+")).Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Zone (DemodOfdmaMap_UL_x_(z(zone)_))
                        Int32 zoneIndex = Convert.ToInt32((Regex.Match(s[3], "[0-9]+")).Captures[0].Value, CultureInfo.InvariantCulture) - 1;
                        // Current Burst (DemodOfdmaMap_UL_x_z_(burst))
                        Int32 burstIndex = Convert.ToInt32((Regex.Match(s[4], "[0-9]+")).Captures[0].Value, CultureInfo.InvariantCulture) - 1;

                        // Updates global zone index by current frame and zone
                        Int32 figuredBurstIndex = 0;

                        // Flat burst index built as in the DL stage from earlier frames, earlier
                        // zones and the burst number.
                        Int32[] burstCount;
                        for (int i = 0; i < frameIndex; i++)
                        {
                            burstCount = (Int32[])ulBurstCount[i];
                            for (int j = 0; j < ulZoneCount[i]; j++)
                            {
                                figuredBurstIndex += burstCount[j];
                            }
                        }
                        burstCount = (Int32[])ulBurstCount[frameIndex];
                        for (int i = 0; i < zoneIndex; i++)
                        {
                            figuredBurstIndex += burstCount[i];
                        }
                        figuredBurstIndex += burstIndex;

                        // Out-of-range indexes mark the stage false and the key is skipped.
                        if (figuredBurstIndex < ulBurstSum)
                        {
                            if (IsRegexExactlyMatched(s[5], "Active"))
                            {
                                m_UlBurstActive[figuredBurstIndex] = Convert.ToBoolean(omfMapParameterTable[key]);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "AllocType"))
                            {
                                // Unknown allocation codes fall back to Wrap for UL bursts, while
                                // DL bursts fall back to Rect.
                                m_UlBurstAllocType[figuredBurstIndex] = (VsaOFDMABurstAllocType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMABurstAllocType), VsaOFDMABurstAllocType.Wrap);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "Boost"))
                            {
                                m_UlBurstBoostLevel[figuredBurstIndex] = Convert.ToDouble(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "BurstType"))
                            {
                                m_UlBurstType[figuredBurstIndex] = (VsaOFDMAUplinkBurstType)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAUplinkBurstType), VsaOFDMAUplinkBurstType.Normal);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ColorIndex"))
                            {
                                m_UlBurstColorIndex[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ModTypeWithRate"))
                            {
                                m_UlBurstModTypeWithRate[figuredBurstIndex] = (VsaOFDMADataToneModFmtWithCR)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADataToneModFmtWithCR), VsaOFDMADataToneModFmtWithCR.BPSK_Unknown);
                                // Marks the rate as known so a ModType entry processed later keeps
                                // this value.
                                m_UlBurstIsCRKnown[figuredBurstIndex] = true;
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "ModType"))
                            {
                                m_UlBurstModType[figuredBurstIndex] = (VsaOFDMADataToneModFmt)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMADataToneModFmt), VsaOFDMADataToneModFmt.BPSK);
                                //No ModType => Unknown CR
                                if (m_UlBurstIsCRKnown[figuredBurstIndex] == false)
                                {
                                    // Derived unknown-rate value used until an explicit
                                    // ModTypeWithRate entry is processed.
                                    m_UlBurstModTypeWithRate[figuredBurstIndex] = PutCRUnknown(m_UlBurstModType[figuredBurstIndex]);
                                }
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "Name"))
                            {
                                m_UlBurstName[figuredBurstIndex] = Convert.ToString(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SubchannelInterval"))
                            {
                                m_UlBurstSubchannelInterval[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SubchannelOffset"))
                            {
                                m_UlBurstSubchannelOffset[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SymbolInterval"))
                            {
                                m_UlBurstSymbolInterval[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "SymbolOffset"))
                            {
                                m_UlBurstSymbolOffset[figuredBurstIndex] = Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "StcMode"))
                            {
                                // Unknown STC mode codes fall back to None and unknown pilot
                                // pattern codes to PatternA.
                                m_UlBurstStcMode[figuredBurstIndex] = (VsaOFDMAUplinkBurstStcMode)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAUplinkBurstStcMode), VsaOFDMAUplinkBurstStcMode.None);
                                ulBurstIndex++;
                            }
                            else if (IsRegexExactlyMatched(s[5], "PilotPattern"))
                            {
                                m_UlBurstPilotPattern[figuredBurstIndex] = (VsaOFDMAUplinkBurstPilotPattern)ChangeTypeFromIntToEnum(
                                    Convert.ToInt32(omfMapParameterTable[key], CultureInfo.InvariantCulture),
                                    typeof(VsaOFDMAUplinkBurstPilotPattern), VsaOFDMAUplinkBurstPilotPattern.PatternA);
                                ulBurstIndex++;
                            }
                        }
                        else
                        {
                            // Invalid ulZone parameters
                            bRet = false;
                        }
                    }
                }

                // Requires at least 11 recognised fields per UL burst; without an early exit all
                // matching keys are applied first.
                if (ulBurstIndex < ulBurstSum * 11)					// OFDMA supports 11 parameters in a burst
                {
                    // Invalid BurstCount or LostIt ulZone parameters
                    bRet = false;
                }
            }

            //
            // output
            //
            activeList.Value = new ListValue(m_UlBurstActive);
            // UL burst lists are written whatever bRet is.
            allocTypeList.Value = new ListValue(m_UlBurstAllocType);
            boostList.Value = new ListValue(m_UlBurstBoostLevel);
            burstTypeList.Value = new ListValue(m_UlBurstType);
            colorIndexList.Value = new ListValue(m_UlBurstColorIndex);
            modTypeList.Value = new ListValue(m_UlBurstModType);
            modTypeWithRateList.Value = new ListValue(m_UlBurstModTypeWithRate);
            nameList.Value = new ListValue(m_UlBurstName);
            subchannelOffsetList.Value = new ListValue(m_UlBurstSubchannelOffset);
            subchannelIntervalList.Value = new ListValue(m_UlBurstSubchannelInterval);
            symbolOffsetList.Value = new ListValue(m_UlBurstSymbolOffset);
            symbolIntervalList.Value = new ListValue(m_UlBurstSymbolInterval);
            stcModeList.Value = new ListValue(m_UlBurstStcMode);
            pilotPatternList.Value = new ListValue(m_UlBurstPilotPattern);

            return bRet;
        }

        /// <summary>
        /// Anchors the pattern at both ends and ignores case, so "active" matches "Active" but
        /// "Active2" does not; pattern is used as a regex, not escaped.
        /// </summary>
        private Boolean IsRegexExactlyMatched(string input, string pattern)
        {
            // ^$ for exact match with pattern
            // ignore case
            return System.Text.RegularExpressions.Regex.IsMatch(input, "^" + pattern + "$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Maps an integer code to the member of enum type t whose numeric value equals it,
        /// returning defaultValue when none does; for example a code of 99 not defined in t returns
        /// defaultValue.
        /// </summary>
        private Object ChangeTypeFromIntToEnum(int src, Type t, object defaultValue)
        {
            // Both the target type and the default must be enums; otherwise the method returns
            // null.
            if (t.IsSubclassOf(typeof(System.Enum)) && defaultValue.GetType().IsSubclassOf(typeof(System.Enum)))
            {
                // Members are compared through their Int32 values in the order Enum.GetValues
                // returns them, and the first match wins.
                Array enumValues = Enum.GetValues(t);
                foreach (object enumValue in enumValues)
                {
                    int myint = Convert.ToInt32(enumValue, CultureInfo.InvariantCulture);
                    if (src == myint)
                    {
                        return enumValue;
                    }
                }
                return defaultValue;
            }

            // A null result would fail when callers cast it to an enum type.
            return null;
        }

        /// <summary>
        /// Converts a plain modulation format to its unknown-code-rate counterpart.
        /// </summary>
        private VsaOFDMADataToneModFmtWithCR PutCRUnknown(VsaOFDMADataToneModFmt src)
        {
            switch (src)
            {
                case VsaOFDMADataToneModFmt.QPSK:
                    return VsaOFDMADataToneModFmtWithCR.QPSK_Unknown;
                case VsaOFDMADataToneModFmt.QAM16:
                    return VsaOFDMADataToneModFmtWithCR.QAM16_Unknown;
                case VsaOFDMADataToneModFmt.QAM64:
                    return VsaOFDMADataToneModFmtWithCR.QAM64_Unknown;
                // Formats other than QPSK, QAM16 and QAM64, including BPSK, map to QPSK_Unknown.
                default:
                    return VsaOFDMADataToneModFmtWithCR.QPSK_Unknown;
            }
        }

        /// <summary>
        /// Makes a relative file name absolute by prefixing AutoFileDirectory; names starting with
        /// "\\" or with a drive letter and colon are left unchanged.
        /// </summary>
        private void PrependDefaultPath(ref string fileName)
        {
            // Substring(0, 2) throws ArgumentOutOfRangeException for names shorter than two
            // characters.
            string twoHead = fileName.Substring(0, 2);
            // "C:" ends with ':' and "\\" is a network path, so both count as absolute; "map1.omf"
            // gives "ma" and is treated as relative.
            if (!twoHead.Equals(@"\\") && !twoHead.EndsWith(":"))
            {
                string autoFileDirectory = this.AutoFileDirectory;
                // "map1.omf" becomes AutoFileDirectory + "\map1.omf"; the ref argument changes the
                // caller's path.
                fileName = autoFileDirectory + "\\" + fileName;
            }
        }
        #endregion [Improter Method]

    }
}
