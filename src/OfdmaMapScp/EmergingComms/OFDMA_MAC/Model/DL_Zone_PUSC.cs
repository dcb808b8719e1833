using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model;
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{

    #region Class
    /// <summary>
    /// Class for PUSC derive from DL_Zone
    /// </summary>
        public class DL_Zone_PUSC : DL_Zone
    {
        #region Public members

        /// <summary>
        /// Use of all subchannel
        /// </summary>
        public bool UseAllSC = true;

        /// <summary>
        /// STC Type
        /// </summary>
        public STCType StcType = STCType.None;

        #endregion

        #region Constructor

        public DL_Zone_PUSC()
        {
            // Default PUSC zone: 2 symbols and one RECTANGLE burst. All subchannels are in use and
            // no STC is set.
            NumOfSymbol = 2;
            Burst = new DL_Burst[1];
            Burst[0] = new DL_Burst(BurstType.RECTANGLE);
        }
        #endregion
    }
    #endregion
}
