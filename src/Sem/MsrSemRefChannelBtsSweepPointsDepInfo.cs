/*
 * Binds the shared sweep-points calculation to the base-station device. The constructor takes
 * element 0 of the "SweepPointsBts" integer array from the dictionary. It passes that element to
 * MsrSemRefChannelSweepPointsDepInfo, together with device index 0, a fixed list of superior item
 * names and its own dependency name. The inherited Adjust then writes the computed point count
 * into that element. Both static helpers run while the base constructor's arguments are being
 * evaluated, before any instance state exists.
 */
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Class which determines the SweepPointsBts associated with the current set of carriers
    /// </summary>
    public class MsrSemRefChannelBtsSweepPointsDepInfo : MsrSemRefChannelSweepPointsDepInfo
    {
        /// <summary>
        /// This value is both the device index passed to every sweep-point calculation in the
        /// inherited Adjust and the slot read from the "SweepPointsBts" array.
        /// </summary>
        private const int deviceIndexForBts = 0;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dictionary">Data dictionary</param>
        public MsrSemRefChannelBtsSweepPointsDepInfo(IDataDictionary dictionary)
            : base(ExtractExternalObject(dictionary), dictionary, deviceIndexForBts, ConstructSuperiors(), "SweepPointsDepInfo_BtsRefCh")
        {
        }

        /// <summary>
        /// Construct superiors for dependency info
        /// </summary>
        /// <returns>Superior array</returns>
        private static string[] ConstructSuperiors()
        {
            // These are the names this dependency is registered against. The list matches the
            // mobile-station one except for the acquisition-span entry, which names the
            // base-station variant.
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
            superiors.Add("AcquisitionSpanDepInfo_BtsRefCh");
            superiors.Add("NonContiguousMeasRegionDepInfo");
            superiors.Add("MeasAllRefCarriersDepInfo");

            return superiors.ToArray();
        }

        /// <summary>
        /// Extract specific element from the list of IIntParameter data object
        /// </summary>
        static private IIntParameter ExtractExternalObject(IDataDictionary dictionary)
        {
            // The element returned here becomes ExternalObject. Adjust later casts it to
            // IIntParameter and overwrites its value with the point count.
            IIntParameterArray parameterArray = dictionary.SafeGet<IIntParameterArray>("SweepPointsBts");
            return parameterArray[deviceIndexForBts];
        }
    }
}
