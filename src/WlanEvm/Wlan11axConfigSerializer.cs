/*
 * Saves and loads a WLAN 11ax resource-unit setup as a CSV file with one row per parameter, each
 * row being a key followed by comma-separated values. DoExport reads the current values from the
 * shared DataDictionary and writes them in a fixed row order. DoImport parses rows into private
 * arrays through ParseDemodInfo and ParseDemodVecInfo. Only if "Import File Valid" is still true
 * at the end does it copy those arrays into the dictionary, in a set order around the
 * "IsLastTimeUpdatingRu" flag. Rows with per-user values are checked against the user total taken
 * from the users-per-RU row, so that row has to come before them in the file.
 */
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.IO;
using System;
using Keysight.Ccl.Api.UI;
using System.Windows.Forms;
using BriroDor.Types;
using System.Collections.Generic;
 
namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Holds the parsed arrays on the instance between the row-by-row parse and the final copy into
    /// the dictionary, so each import overwrites the previous one's state.
    /// </summary>
    public class Wlan11axConfigSerializer : DataSerializerBase
    {
        protected const string RET = "\r\n";
        /// <summary>
        /// Field separator written by DoExport; DoImport splits on the same literal comma.
        /// </summary>
        protected const string COMMA = ",";

        private WlanEvmMeasurement m_meas;
        private DataDictionary m_data;
        private string[] m_keys;
        /// <summary>
        /// Last SIG-B symbol count read by ParseDemodInfo; it is written straight into the
        /// dictionary as well.
        /// </summary>
        private int m_SIGBSymbols;
        /// <summary>
        /// The per-RU and per-user arrays below are reset to null at the start of each import and
        /// allocated by the first matching row, sized from that row's value count.
        /// </summary>
        private WlanRuSize[] m_RuSizeV;
        private bool[] m_RuStateV;
        private int[] m_numOfUsersPerRuV;
        private int[] m_numOfTxChainsPerRuV;
        private int[] m_numOfStsPerUserV;
        private int[] m_modulationFormatPerUserV;
        private Mcs[] m_McsPerUserV;
        /// <summary>
        /// Running total of the users-per-RU row, reset per import; each per-user row must have
        /// exactly this many values, e.g. users 2,1,1 give 4.
        /// </summary>
        private int m_sumUsers;

        public Wlan11axConfigSerializer(WlanEvmMeasurement meas, string[] keys, DataDictionary dic, string appName, string measName)
        {
            m_meas = meas;
            m_data = dic;
            m_keys = keys;

            // Dialog filter in "description|pattern" form; it only offers .csv files.
            FileNameFilter = "Wlan11ax Config(*.csv)|*.csv";

            FileExtension = "csv";
            FilePrefix = "Wlan11axConfig";

            // Default folder is a data subfolder under the given application path.
            InitialDirectory = appName + @"\data\11axConfiguration";
        }

        protected override bool DoExport(string path, int index)
        {
            // Current values are fetched from the dictionary once, before the file is opened, and
            // written unchanged.
            ListParameter ruSize = m_data.SafeGet<ListParameter>("Vector-RU Size");
            ListParameter ruState = m_data.SafeGet<ListParameter>("Vector-RU State");
            SAListParameter<int> numOfUsersPerRu = m_data.SafeGet<SAListParameter<int>>("Vector-Number of Users Per each RU");
            SAListParameter<int> numOfStsPerUser = m_data.SafeGet<SAListParameter<int>>("Vector-Number of STS Per each user in each RU");

            SAListParameter<int> modulationFormatPerUser = m_data.SafeGet<SAListParameter<int>>("Vector-Modulation Format Per each user in each RU");
            ListParameter mcsPerUserV = m_data.SafeGet<ListParameter>("Vector-MCS Per each user in each RU");

            int SIGBSymbols = m_data.SafeGet<IntParameter>("SIG-B Symbols").Value;

            // This StreamWriter constructor overwrites any existing file at path.
            using (StreamWriter outputFile = new StreamWriter(path))
            {                    
                // SIG-B Symbols
                outputFile.Write("SIG-B Symbols");
                // Each row is the key, a comma, then the values, matching the key strings DoImport
                // compares against.
                outputFile.Write(COMMA);
                outputFile.Write(SIGBSymbols);
                outputFile.WriteLine();

                // Vector-RU Size (the size of RU(index 0) starts from RU index 0)
                outputFile.Write("Vector-RU Size");
                outputFile.Write(COMMA);
                // A comma is written only between values, so a row never ends with a separator;
                // three sizes give "Vector-RU Size,a,b,c".
                for (int i = 0; i < ruSize.Value.Length; i++)
                {
                    // Enum values are stored as their integers, and ParseDemodVecInfo casts them
                    // back the same way.
                    outputFile.Write(((int)ruSize.Value[i]).ToString());
                    if (i != ruSize.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();

                // Vector-RU Stat (the state of RU(index 0) starts from RU index 0)
                outputFile.Write("Vector-RU State");
                outputFile.Write(COMMA);
                for (int i = 0; i < ruState.Value.Length; i++)
                {
                    // Booleans are written as 1 or 0; on import any nonzero integer reads back as
                    // true.
                    outputFile.Write(((bool)ruState.Value[i]) == true ? "1" : "0");
                    if (i != ruState.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();                

                // Vector-Number of Users Per each RU (the usernum of RU(index 0) starts from RU index 0)
                outputFile.Write("Vector-Number of Users Per each RU");
                outputFile.Write(COMMA);
                for (int i = 0; i < numOfUsersPerRu.Value.Length; i++)
                {
                    outputFile.Write(numOfUsersPerRu.Value[i].ToString());
                    if (i != numOfUsersPerRu.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();

                // Vector-Number of STS Per each user in each RU
                outputFile.Write("Vector-Number of STS Per each user in each RU");
                outputFile.Write(COMMA);
                for (int i = 0; i < numOfStsPerUser.Value.Length; i++)
                {
                    outputFile.Write(numOfStsPerUser.Value[i].ToString());
                    if (i != numOfStsPerUser.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();

                // Vector-Modulation Format Per each user in each RU
                outputFile.Write("Vector-Modulation Format Per each user in each RU");
                outputFile.Write(COMMA);
               

                for (int i = 0; i < modulationFormatPerUser.Value.Length; i++)
                {
                    // We must save then in 11ax configuration, 0-5
                    // So we need to convert the savel value to 11ax configuration value
                    outputFile.Write(Utilities.GetModType(modulationFormatPerUser.Value[i]));  
                    if (i != modulationFormatPerUser.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();

                // Vector-MCS Per each user in each RU
                outputFile.Write("Vector-MCS Per each user in each RU");
                outputFile.Write(COMMA);

                for (int i = 0; i < mcsPerUserV.Value.Length; i++)
                {
                    // MCS values are written as integers and read back with a direct cast to Mcs.
                    outputFile.Write(((int)mcsPerUserV.Value[i]).ToString());                   
                    if (i != mcsPerUserV.Value.Length - 1)
                        outputFile.Write(COMMA);
                }
                outputFile.WriteLine();
                
            }

            // Export reports success whenever no exception is thrown; write errors propagate to
            // the caller.
            return true;
        }

        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            // A missing file throws rather than returning false, because this check sits outside
            // the try block.
            if (!File.Exists(path))
            {
                throw new System.IO.FileNotFoundException();
            }

            try
            {
                // Initialize the parameters with null before open a new file
                m_RuSizeV = null;
                m_RuStateV = null;
                m_numOfUsersPerRuV = null;
                m_numOfTxChainsPerRuV = null;
                m_numOfStsPerUserV = null;
                m_modulationFormatPerUserV = null;
                m_McsPerUserV = null;

                using (System.IO.StreamReader file = new System.IO.StreamReader(path))
                {
                string line;
                int state = 0;
                // The user total must start at zero, since ParseDemodVecInfo adds each
                // users-per-RU value to it.
                m_sumUsers = 0;
                while ((line = file.ReadLine()) != null)
                {
                    // Trim tabs and spaces from front of line
                    line = line.TrimStart('\t', ' ');
                    // Trim tabs and spaces from end of line
                    line = line.TrimEnd('\t', ' ');

                    // This is a plain comma split with no quoting, and spaces inside fields are
                    // kept because only the line ends were trimmed.
                    string[] words = System.Text.RegularExpressions.Regex.Split(line, ",");
                    // Blank lines and rows holding only a key are skipped, and rows whose key
                    // matches none of the branches below are ignored.
                    if (words.Length >= 2)
                    {
                        string key = words[0];
                        string val = words[1];

                        // SIG-B is written into the dictionary at once, unlike the vector rows,
                        // which wait until the whole file has parsed.
                        if (key.Equals("SIG-B Symbols"))
                        {
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodInfo(key, val);
                            if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == false)
                                return false;
                            state = state + 1;
                        }

                        if (key.Equals("Vector-RU Size") || key.Equals("Vector-RU State") || key.Equals("Vector-Number of Users Per each RU") || key.Equals("Vector-Number of Tx Chains Per each RU"))
                        {
                            // The first RU row sets the length of all four RU arrays. A later RU
                            // row with more values indexes past the end, and the exception makes
                            // the import return false. A shorter row leaves the remaining elements
                            // at their defaults.
                            int numRu = words.Length - 1;
                            if (m_RuSizeV == null)
                                m_RuSizeV = new WlanRuSize[numRu];
                            if (m_RuStateV == null)
                                m_RuStateV = new bool[numRu];
                            if (m_numOfUsersPerRuV == null)
                                m_numOfUsersPerRuV = new int[numRu];
                            if (m_numOfTxChainsPerRuV == null)
                                m_numOfTxChainsPerRuV = new int[numRu];

                            // Copies only the values after the key so that ParseDemodVecInfo
                            // receives a zero-based list.
                            string[] val_Ru = new string[numRu];
                            for (int ind = 0; ind < val_Ru.Length; ind++)
                            {
                                val_Ru[ind] = words[ind + 1];
                            }
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodVecInfo(key, val_Ru);
                            if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == false)
                                return false;
                        }

                        if (key.Equals("Vector-Number of STS Per each user in each RU") || key.Equals("Vector-Modulation Format Per each user in each RU") || key.Equals("Vector-MCS Per each user in each RU"))
                        {
                            // Sized the same way as the RU arrays, but from the first per-user
                            // row; ParseDemodVecInfo then requires the count to equal m_sumUsers.
                            int numUsers = words.Length - 1;

                            if (m_numOfStsPerUserV == null)
                                m_numOfStsPerUserV = new int[numUsers];
                            if (m_modulationFormatPerUserV == null)
                                m_modulationFormatPerUserV = new int[numUsers];
                            if (m_McsPerUserV == null)
                                m_McsPerUserV = new Mcs[numUsers];

                            string[] val_User = new string[numUsers];
                            for (int ind = 0; ind < val_User.Length; ind++)
                            {
                                val_User[ind] = words[ind + 1];
                            }
                            ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value = ParseDemodVecInfo(key, val_User);
                            if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == false)
                                return false;
                        }

                    }
                }

                file.Close();
                }
            }
            catch
            {
                // Any parse exception, such as a non-numeric field, ends the import with false;
                // the dictionary vectors are left as they were and the measurement is not
                // restarted.
                return false;
            }

            // The vectors are copied only after the whole file has been read, so a row that fails
            // validation never leaves a partly applied setup.
            if (((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value == true)
            {
                // Set this to false to indicate that I am NOT currently importing from config file
                // used by rules for automatic update of available MCS values.
                ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("IsLastTimeUpdatingRu")).Value = false;

                // Order matters!!! We need ru size become availabe before numOfTxChainsPerRu is changed      
                m_data.SafeGet<ListParameter>("Vector-RU Size").Value = new ListValue(m_RuSizeV);
                // Each vector is replaced with a new list value wrapping the parsed array.
                m_data.SafeGet<ListParameter>("Vector-RU State").Value = new ListValue(m_RuStateV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Number of Users Per each RU").Value = new SAListValue<int>(m_numOfUsersPerRuV);
                // Export writes no Tx-chains row, so for a file made by DoExport this array keeps
                // the zeros it was allocated with.
                m_data.SafeGet<SAListParameter<int>>("Vector-Number of Tx Chains Per each RU").Value = new SAListValue<int>(m_numOfTxChainsPerRuV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Number of STS Per each user in each RU").Value = new SAListValue<int>(m_numOfStsPerUserV);
                m_data.SafeGet<SAListParameter<int>>("Vector-Modulation Format Per each user in each RU").Value = new SAListValue<int>(m_modulationFormatPerUserV);
                // Set this to true again!! because MCS part DEPENDS ON number of users, modulation format
                ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("IsLastTimeUpdatingRu")).Value = true;
                m_data.SafeGet<ListParameter>("Vector-MCS Per each user in each RU").Value = new ListValue(m_McsPerUserV);
            }

            // The restart runs after every import that reads to the end of the file, whether or
            // not it was valid.
            m_meas.AbortAndRestart();

            // The caller gets the validity flag, which the parse steps above have already set.
            return ((IParameter<bool>)m_data.SafeGet<IBooleanParameter>("Import File Valid")).Value;
        }
        
        /// <summary>
        /// Accepts only the SIG-B key and returns false for any other key. A non-integer value
        /// throws from Convert.ToInt32, and DoImport's catch handles it.
        /// </summary>
        protected bool ParseDemodInfo(string key, string val)
        {
            bool retVal = true;
            if (key == "SIG-B Symbols")
            {
                m_SIGBSymbols = Convert.ToInt32(val);
                ((IParameter<int>)m_data.SafeGet<IIntParameter>("SIG-B Symbols")).Value = m_SIGBSymbols;
            }
            else 
                retVal = false;

            return retVal;
        }

        /// <summary>
        /// Fills the arrays that DoImport has already allocated, choosing the array from the row
        /// key. The three per-user rows are rejected when their count differs from m_sumUsers. For
        /// example, users 2,0,1 make a total of 3, so the STS row must carry three values. If the
        /// users row comes later, the total is still 0 and any non-empty per-user row fails.
        /// </summary>
        protected bool ParseDemodVecInfo(string key, string[] val)
        {
            int i = 0;
            bool retVal = true;

            switch (key)
            {
                case "Vector-RU Size":
                    {
                        for (i = 0; i < val.Length; i++)
                        {
                            int val_int = Convert.ToInt32(val[i]);
                            // Any integer is accepted and cast to WlanRuSize.
                            m_RuSizeV[i] = (WlanRuSize)val_int;
                        }
                        break;
                    }
                case "Vector-RU State":
                    {
                        for (i = 0; i < val.Length; i++)
                        {
                            m_RuStateV[i] = Convert.ToInt32(val[i]) == 0 ? false : true;
                        }
                        break;
                    }
                case "Vector-Number of Users Per each RU":
                    {
                        for (i = 0; i < val.Length; i++)
                        {
                            m_numOfUsersPerRuV[i] = Convert.ToInt32(val[i]);
                            // The total accumulates, so a second users row in the same file adds
                            // to the first one's sum.
                            m_sumUsers = m_sumUsers + m_numOfUsersPerRuV[i];
                        }
                        break;
                    }
                case "Vector-Number of Tx Chains Per each RU":
                    {
                        for (i = 0; i < val.Length; i++)
                        {
                            m_numOfTxChainsPerRuV[i] = Convert.ToInt32(val[i]);
                        }
                        break;
                    }
                case "Vector-Number of STS Per each user in each RU":
                    {
                        if (m_sumUsers != val.Length)
                        {
                            retVal = false;
                            break;
                        }

                        for (i = 0; i < val.Length; i++)
                        {
                            m_numOfStsPerUserV[i] = Convert.ToInt32(val[i]);
                        }
                        break;
                    }
                case "Vector-Modulation Format Per each user in each RU":
                    {
                        if (m_sumUsers != val.Length)
                        {
                            retVal = false;
                            break;
                        }

                        for (i = 0; i < val.Length; i++)
                        {
                            // Upper-casing makes the names case-insensitive, so "qpsk" and "QPSK"
                            // both map to 1.
                            string val_str = val[i].ToUpper();
                            switch (val_str)
                            {
                                case "BPSK":
                                    m_modulationFormatPerUserV[i] = 0;
                                    break;
                                case "QPSK":
                                    m_modulationFormatPerUserV[i] = 1;
                                    break;
                                case "16QAM":
                                    m_modulationFormatPerUserV[i] = 2;
                                    break;
                                case "64QAM":
                                    m_modulationFormatPerUserV[i] = 3;
                                    break;
                                case "256QAM":
                                    m_modulationFormatPerUserV[i] = 4;
                                    break;
                                case "1024QAM":
                                    // 1024QAM is stored as 6; no name maps to 5.
                                    m_modulationFormatPerUserV[i] = 6;
                                    break;
                                default:
                                    // An unknown name marks the row invalid, but the loop keeps
                                    // going and still fills the rest of the row.
                                    retVal = false;
                                    break;
                            }                            
                        }
                        break;
                    }

                case "Vector-MCS Per each user in each RU":
                    {
                        if (m_sumUsers != val.Length)
                        {
                            retVal = false;
                            break;
                        }

                        for (i = 0; i < val.Length; i++)
                        {
                            int val_int = Convert.ToInt32(val[i]);
                            // Any integer is accepted and cast to Mcs.
                            m_McsPerUserV[i] = (Mcs)val_int;
                        }
                        break;
                    }

                default:
                    // Any key without a case here returns false; the callers in DoImport only pass
                    // keys that have a case.
                    retVal = false;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// With no file name this returns false and does nothing. Otherwise it hands the file to
        /// the save/recall service as an 11ax configuration container at index 0 and returns that
        /// service's result.
        /// </summary>
        public bool RecallWlan11axSetupFile(String fileName = null)
        {
            ISaveRecallService saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

            if (fileName != null)
            {

                return saveRecallService.DoImportDataFromFile(fileName, DataContainerType.Wlan11axCfg, 0);
            }

            return false;
        }

        /// <summary>
        /// Matches the path's extension case-insensitively against the patterns from
        /// GetValidFileExtensions. For example, "setup.CSV" gives ".csv", which equals "*.csv" with
        /// its asterisk trimmed.
        /// </summary>
        public override bool CheckFileExtension(string path)
        {
            string ext = null;

            // Get the file extension from the path
            try
            {
                // If GetExtension rejects the path with an ArgumentException, ext stays null and
                // the method returns false.
                ext = Path.GetExtension(path);
            }
            catch (ArgumentException)
            {
            }

            // A path without an extension is rejected here.
            if (String.IsNullOrEmpty(ext))
                return false;

            ext = ext.ToLower();
            // Patterns are separated by ';', so the method can handle more than one even though
            // only one is returned today.
            String[] validExtensions = GetValidFileExtensions(0, true).Split(';');
            foreach (String str in validExtensions)
            {
                // file extension patterns are all asterisk dot extension such as "*.csv"
                if (ext == str.Trim('*'))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the same single pattern whatever the index and the import/export direction.
        /// </summary>
        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            return "*.csv";
        }
    }
}
