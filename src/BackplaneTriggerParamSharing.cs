/*
 * Adds four PXI backplane trigger sharing entries (line, slope, delay and delay state) to a
 * Hashtable owned by the caller. Each entry is built from a literal SCPI path instead of a
 * ScpiStrings constant.
 */
using BriroDor.Data;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements
{
    public class BackplaneTriggerParamSharing
    {
        /// <summary>
        /// Hashtable.Add throws on an existing key, so run this once per table.
        /// </summary>
        public static void AddSharingInfo(Hashtable sharingTable)
        {
            sharingTable.Add("Pxi Backplane Trigger Line", new SharingInfo(":TRIGger[:SEQuence]:PXI:LINE", null, true, true, null));
            sharingTable.Add("Pxi Backplane Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:PXI:SLOPe", null, true, true, null));
            sharingTable.Add("Pxi Backplane Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:PXI:DELay", null, true, true, null));
            sharingTable.Add("Pxi Backplane Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:PXI:DELay:STATe", null, true, true, null));
        }
    }
}
