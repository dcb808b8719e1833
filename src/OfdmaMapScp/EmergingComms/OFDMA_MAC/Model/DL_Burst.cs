/*
 * A downlink burst that adds a power boost and a sub-map location to the Burst_Base fields; Copy
 * copies the shared fields through the base first, then these two.
 */
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    public class DL_Burst : Burst_Base
    {
        #region Public Member
        public SubMapLocation SubMapLocation;
        public PowerBoostType PowerBoost = PowerBoostType.ZERO;
        #endregion

        /// <summary>
        /// The parameterless form defaults to RECTANGLE.
        /// </summary>
        public DL_Burst() : this(BurstType.RECTANGLE) { }
        public DL_Burst(BurstType type) : base(type) { }

        public void Copy(DL_Burst src)
        {
            base.Copy(src);
            PowerBoost = src.PowerBoost;
            SubMapLocation = src.SubMapLocation;
        }
    }
}
