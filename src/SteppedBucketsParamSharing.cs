using System.Collections;
using Keysight.SA.Data;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    /// <summary>
    ///  This class is intended for broader use.  It is intended to be
    ///  the single location that defines paramter sharing for Stepped
    /// SA related measurements.  It adds SharingInfo entries that can
    /// be added to a hashtable or edited and used for anything that 
    /// support stepped mechanisms.  Right now this only includes Stepped
    /// Sweep and Stepped Buckets.
    /// </summary>
    public class SteppedBucketsParamSharing
    {
        /// <summary>
        /// Adds the step sharing info for this measurement type to a hashtable
        /// that is expected to hold them.
        /// </summary>
        /// <param name="sharingTable">The hashtable.</param>
        public static void AddSharingInfo(Hashtable sharingTable)
        {
            // NRF bug, Y921, instruments lacking image protec skip sweeping the LO at the end of sweeping.  
            if (IoUtils.IsImageProtectionAvailable)
                sharingTable.Add("Image Protection", new SharingInfo("[:SENSe]:SWEep:IMAGeprot", null, true, true));

            // if dithering is supported, we should dither for smooth traces (and NOT for point runs) - hence this special sharing override.
            if (IoUtils.IsIfDitheringAvailable)
                sharingTable.Add("IF Dithering", new SharingInfo("[:SENSe]:SWEep:IF:DITHer", null, true, true));
        }
    }
}
