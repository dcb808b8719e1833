/*
 * Binds the shared sweep-points calculation to the mobile-station device. The constructor takes an
 * element of the "SweepPointsMs" integer array from the dictionary. It passes that element to
 * MsrSemRefChannelSweepPointsDepInfo, together with device index 1, a fixed list of superior item
 * names and its own dependency name. The inherited Adjust then writes the computed point count
 * into that element. The helpers are static because they run as base-constructor arguments, before
 * the instance exists.
 */
using System.Collections.Generic;
using System.Linq;
using BriroDor.Measurements.Msr;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Class which determines the SweepPointsMs associated with the current set of carriers
    /// </summary>
    public class MsrSemRefChannelMsSweepPointsDepInfo : MsrSemRefChannelSweepPointsDepInfo
    {
        /// <summary>
        /// The inherited Adjust hands this index to each SemUtilities sweep-point call, so every
        /// count this dependency computes is for device 1.
        /// </summary>
        private const int deviceIndexForMs = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dictionary">Data dictionary</param>
        public MsrSemRefChannelMsSweepPointsDepInfo(IDataDictionary dictionary)
            : base(ExtractExternalObject(dictionary), dictionary, deviceIndexForMs, ConstructSuperiors(), "SweepPointsDepInfo_MsRefCh")
        {
        }

        /// <summary>
        /// Construct superiors for dependency info
        /// </summary>
        /// <returns>Superior array</returns>
        private static string[] ConstructSuperiors()
        {
            // This list holds the same items as the base-station list, except that the
            // acquisition-span entry names the mobile-station variant.
            List<string> superiors = new List<string>();
            superiors.Add("PowerReferenceType");
            superiors.Add("CarrierRefFreq");
            superiors.Add("CarrierFreqOffset");
            superiors.Add("NumOfCarriers");
            superiors.Add("CarrierAllocation");
            superiors.Add("AllocationBreakPoint");
            superiors.Add("CarrierIndex");
            superiors.Add("MeasureCarrier");
            superiors.Add("CarrierRadioFormatAndSet");
            superiors.Add("DemodLTEBW[0]");
            superiors.Add("DemodLTEBW[1]");
            superiors.Add("DemodLTEBW[2]");
            superiors.Add("TotalSpanDepInfo");
            superiors.Add("AcquisitionSpanDepInfo_MsRefCh");
            superiors.Add("NonContiguousMeasRegionDepInfo");
            superiors.Add("MeasAllRefCarriersDepInfo");

            return superiors.ToArray();
        }

        /// <summary>
        /// Extract specific element from the list of IIntParameter data object
        /// </summary>
        static private IIntParameter ExtractExternalObject(IDataDictionary dictionary)
        {
            // The element picked from this array becomes ExternalObject, the parameter that the
            // inherited Adjust overwrites with the computed count.
            IIntParameterArray parameterArray = dictionary.SafeGet<IIntParameterArray>("SweepPointsMs");
            return parameterArray[0];
        }
    }
}
