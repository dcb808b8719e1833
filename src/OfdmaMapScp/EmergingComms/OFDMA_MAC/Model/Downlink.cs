/*
 * Gathers the downlink setup: the zone list, the frame prefix settings in Dlfp, the preamble
 * index, the group bitmask and two flags. Copy leaves no zone root or DLFP object shared with the
 * source.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    public class Downlink
    {

        #region Public members
        public DL_Zone_Root[] Zone;

        public DLFP Dlfp;

        public int PreambleIndex;

		public int GroupBitMask = 0x3F;

		public bool CommonSyncSymbol;

		public bool ZoneBoosting = true;

        #endregion

        #region Constructor

        public Downlink()
        {
            // For XML
            Dlfp = new DLFP();
            Zone = new DL_Zone_Root[0];
        }
        #endregion
        #region Method
        public void Copy(Downlink src)
        {
            Zone = new DL_Zone_Root[src.Zone.Length];
            for (int i = 0; i < Zone.Length; i++)
            {
                // Each zone is cloned by building a root of the same type and feeding it the
                // source's XML, so src.Zone entries must be non-null.
                this.Zone[i] = new DL_Zone_Root(src.Zone[i].Type);
                this.Zone[i].SerializedRepository = src.Zone[i].SerializedRepository;
            }
            Dlfp.Copy(src.Dlfp);
            PreambleIndex = src.PreambleIndex;
			GroupBitMask = src.GroupBitMask;
			CommonSyncSymbol = src.CommonSyncSymbol;
			ZoneBoosting = src.ZoneBoosting;
        }
        #endregion
    }
}
