/*
 * Adds the four internal trigger settings (level, slope, delay and delay state) to a sharing
 * table, each with its SCPI command. This happens only when a system application is available and
 * its platform database reports an internal trigger.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System.Collections;
using Keysight.NativeMemory.Arrays;
using BriroDor.Application;

namespace BriroDor.Measurements
{
    public class InternalTriggerParamSharing
    {
        public static void AddSharingInfo(Hashtable sharingTable)
        {
            var app = InstrumentServiceProvider.GetService<ISystemApplication>();
            if (app != null)
            {
                Hashtable pdb = app.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                bool intAvail = pdb.SafeGet<bool>("Internal Trigger Available", false, true);
                if (intAvail)
                {

                    // Hashtable.Add throws ArgumentException on an existing key. Calling this
                    // twice on the same table, or on a table that already holds these names,
                    // therefore fails.
                    sharingTable.Add("Internal Trigger Level", new SharingInfo(":TRIGger[:SEQuence]:INTernal:LEVel"));
                    sharingTable.Add("Internal Trigger Slope", new SharingInfo(":TRIGger[:SEQuence]:INTernal:SLOPe"));
                    sharingTable.Add("Internal Trigger Delay", new SharingInfo(":TRIGger[:SEQuence]:INTernal:DELay"));
                    sharingTable.Add("Internal Trigger Delay State", new SharingInfo(":TRIGger[:SEQuence]:INTernal:DELay:STATe"));
                }
            }
        }
    }
}
