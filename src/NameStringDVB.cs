/*
 * Holds fixed string keys for DVB channel name, number and number step, and for channel tables per
 * analog TV system, as compile-time constants.
 */
using System.ComponentModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class NameStringDVB
    {
        public const string ChannelName = "DVB Channel Name";
        public const string ChannelNum = "DVB Channel Number";
        public const string ChanelNumStep = "DVB Channel Number Step";

        public const string ChannelTable = "DVB Channel Table";

        /// <summary>
        /// The table keys are grouped by system, NTSC variants first and then PAL, and each keeps
        /// the "DVB" prefix.
        /// </summary>
        public const string NTSCMTable = "DVB NTSC-M Table";
        public const string NTSCJTable = "DVB NTSC-J Table";
        public const string NTSCBTable = "DVB NTSC-B Table";

        public const string PalMTable = "DVB Pal-M Table";
        public const string PalITable = "DVB Pal-I Table";
        public const string PalBGTable = "DVB Pal-B/G Table";
        public const string PalDKTable = "DVB Pal-D/K Table";

    }
}
