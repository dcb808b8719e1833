using System.Collections;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class EscParameterSharing
    {
        /// <summary>
        /// Records sharing info for the two source parameters so they use the same commands as set
        /// on them in the factory.
        /// </summary>
        public static void AddSharingInfo(Hashtable sharingTable)
        {
            // With none of the three licences nothing is added, matching the factory, which
            // attaches no commands in that case.
            if (!EscUtils.EscLicensed && !EscUtils.SweptTgLicensed && !EscUtils.SteppedTgLicensed) // Unlicensed: don't need to do this when the ESC option is not installed on the instrument.
            {
                return;
            }

            // Hashtable.Add throws on a duplicate key, so this must run only once per table.
            sharingTable.Add("SourceOutputOn", new SharingInfo(
                ":OUTPut[:STATe]",
                null,
                true));

            sharingTable.Add("SourceState", new SharingInfo(
                ":INSTrument:SOURce[:SELect]",
                null,
                true));
        }
    }
}
