/*
 * Lists the uplink zones. Copy rebuilds the array and clones each zone by passing its XML into a
 * new UL_Zone_Root of the same type, so no zone object is shared with src.
 */
namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model
{
    public class Uplink
    {
        /// <summary>
        /// Uplink array
        /// </summary>
        public UL_Zone_Root[] Zone;
        /// <summary>
        /// Constructor
        /// </summary>
        public Uplink()
        {
            // For XML
            Zone = new UL_Zone_Root[0];
        }
        /// <summary>
        /// Copy method
        /// </summary>
        /// <param name="src"></param>
        public void Copy(Uplink src)
        {
            Zone = new UL_Zone_Root[src.Zone.Length];
            for (int i = 0; i < Zone.Length; i++)
            {
                // src.Zone entries must be non-null and carry a supported type.
                this.Zone[i] = new UL_Zone_Root(src.Zone[i].Type);
                this.Zone[i].SerializedRepository = src.Zone[i].SerializedRepository;
            }
        }
    }
}
