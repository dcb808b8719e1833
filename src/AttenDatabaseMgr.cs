using System.Collections;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Manage all atten databases from platform configurations
    /// </summary>
    public class AttenDatabaseMgr
    {
        #region Public Attens

        /// <summary>
        /// Get Mech Atten hw capability
        /// </summary>
        public IAttenDatabase MechAttenDb;

        /// <summary>
        /// Get Elec Atten hw capability
        /// </summary>
        public IAttenDatabase ElecAttenDb;

        /// <summary>
        /// Get Second Input's corresponding atten hw capability
        /// </summary>
        public IAttenDatabase SecondInputAttenDb;

        #endregion

        /// <summary>
        /// Initializes a new instance of the AttenDatabaseMgr class. 
        /// </summary>
        /// <param name="data">The application dictionary.</param>
        public AttenDatabaseMgr(IDataDictionary data)
        {
            // Each AttenDatabase reads the platform table itself.
            var platformInfo = data.SafeGet<Hashtable>("PlatformDatabase");
            
            MechAttenDb = new AttenDatabase(data, AttenDatabase.AttenType.MechAtten);
            ElecAttenDb = new AttenDatabase(data, AttenDatabase.AttenType.ElecAtten);
            SecondInputAttenDb = new AttenDatabase(data, AttenDatabase.AttenType.SecondInputAtten);
        }
    }

    /// <summary>
    /// Description of atten center from the platform database
    /// </summary>
    public class AttenDatabase : IAttenDatabase
    {
        private const string HWCAP_Bypass = "Bypass";
        private const string HWCAP_AttenSteps = "AttenSteps";
        private const string HWCAP_MinAtten = "MinAtten";
        private const string HWCAP_MaxAtten = "MaxAtten";
        private const string HWCAP_MinFreq = "MinFreq";
        private const string HWCAP_MaxFreq = "MaxFreq";
        private const string HWCAP_InputPath = "InputPath";

        /// <summary>
        /// Atten type
        /// </summary>
        public enum AttenType
        {
            MechAtten = 0,
            ElecAtten,
            SecondInputAtten
        }

        /// <summary>
        /// Gets if this atten type is availabel or not
        /// </summary>
        public bool Available { get; private set; }

        /// <summary>
        /// Gets min atten value from the platform
        /// </summary>
        public double MinAtten { get; private set; }

        /// <summary>
        /// Gets max atten value from the platform
        /// </summary>
        public double MaxAtten { get; private set; }

        /// <summary>
        /// Gets min atten freq from the platform
        /// </summary>
        public double MinFreq { get; private set; }

        /// <summary>
        /// Gets max atten freq from the platform
        /// </summary>
        public double MaxFreq { get; private set; }

        /// <summary>
        /// Gets atten steps from the platform
        /// </summary>
        public List<double> AttenSteps { get; private set; }

        /// <summary>
        /// Gets input parth from the platform
        /// </summary>
        public List<Types.SignalInput> InputPath { get; private set; }

        /// <summary>
        /// Initializes a new instance of atten database
        /// </summary>
        /// <param name="data">The application dictionary.</param>
        /// <param name="attenType">the type of atten</param>
        public AttenDatabase(IDataDictionary data, AttenType attenType)
        {
            var platformInfo = data.SafeGet<Hashtable>("PlatformDatabase");

            string tableName = null;
            switch (attenType)
            {
                case AttenType.MechAtten:
                    tableName = "MechAttenTable";
                    break;
                case AttenType.ElecAtten:
                    tableName = "ElecAttenTable";
                    break;
                case AttenType.SecondInputAtten:
                    tableName = "SecondInputAttenTable";
                    break;
                default:
                    // Table name stays null here, and the indexer below would then throw.
                    AssertUtil.DebugAssert("AttenType", false, "AttenType should not be " + attenType.ToString(), "");
                    break;
            }

            // A missing table marks this attenuator type as not available.
            Hashtable tableInfo = (Hashtable)platformInfo[tableName];

            if (tableInfo != null)
            {
                Available = true;
                // Stored values must be boxed doubles; any other numeric type fails the cast.
                MinAtten = (double)tableInfo[HWCAP_MinAtten];
                MaxAtten = (double)tableInfo[HWCAP_MaxAtten];
                MinFreq = (double)tableInfo[HWCAP_MinFreq];
                MaxFreq = (double)tableInfo[HWCAP_MaxFreq];
                // Wrong or missing list types become null rather than throwing.
                InputPath = tableInfo[HWCAP_InputPath] as List<Types.SignalInput>;
                AttenSteps = tableInfo[HWCAP_AttenSteps] as List<double>;
            }
            else
            {
                Available = false;
                // All limits are zero when not available; check Available before using them.
                MinAtten = 0;
                MaxAtten = 0;
                MinFreq = 0;
                MaxFreq = 0;
                AttenSteps = null;
                InputPath = null;
            }
        }
    }
}
