using System.Collections;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    public class LOModeUtilities
    {
        static private Hashtable _platformDatabase;

        /// <summary>
        /// The platform database stays null when the system data service is not registered. The
        /// properties below then throw until PlatformDatabase is set.
        /// </summary>
        static LOModeUtilities()
        {
            IDataContainer pdbDataContainer = InstrumentServiceProvider.GetService<ISystemDataService>();
            if (pdbDataContainer != null)
            {
                _platformDatabase = pdbDataContainer.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            }
        }

        static public Hashtable PlatformDatabase { get { return _platformDatabase; } set { _platformDatabase = value; } }

        /// <summary>
        /// Reads the LO mapping from the given data dictionary, not from the cached static table,
        /// so each measurement's own platform database is used.
        /// </summary>
        static public MAC.PhysicsEnums.LOMode LOModeForDemodMeas(IDataDictionary data, PhaseNoiseOpt phaseNoiseOpt = PhaseNoiseOpt.PhaseNoiseOptimizationAuto)
        {
            // give the LOMapping to it since we need eg lowover for LTE etc, because phase noise does not go low over for tech that we need to hi
            var pdb = data.SafeGet<Hashtable>("PlatformDatabase");
            var loMap = (ILoMapping)pdb["LOMapping"];

            // The phase noise option is passed to the mapping as its integer value, together with
            // the VSA acquisition tech.
            var loMode = loMap.Mapping((int) phaseNoiseOpt, AcquisitionTech.Vsa);
            // return the value (need to convert the values)
            return MAC.MacEnumConverter.ToMacEnum(loMode);
        }

        /// <summary>
        /// Both availability flags come from the static platform database, not from the
        /// measurement's dictionary.
        /// </summary>
        static public bool PhaseNoiseOptimizationIsAvailable
        {
            get
            {
                return _platformDatabase.SafeGet<bool>("PhaseNoiseOptAvail");
            }
        }

        static public bool PhaseNoiseOptimizationIsAvailableForUpgrade
        {
            get
            {
                return _platformDatabase.SafeGet<bool>("PhaseNoiseOptCanBeAdded");
            }
        }


    }
}
