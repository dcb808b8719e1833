using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region Class


    /// <summary>
    /// Abstract base class for other derviation Down Link Zone component
    /// </summary>
    public abstract class DL_Zone
    {
        #region Public members
      
        /// <summary>
        /// Array of the Burst
        /// </summary>
        public DL_Burst[] Burst;

        /// <summary>
        /// Number of symbol
        /// </summary>
        public int NumOfSymbol;

		/// <summary>
        /// The Permbase value
        /// </summary>
		public int PermBase;

		/// <summary>
        /// The Downlink PrbsID value
        /// </summary>
		public int PrbsID;

		/// <summary>
        /// The Use of Dedicated Pilot
        /// </summary>
		public bool DedicatedPilot;

        /// <summary>
        /// The Auto Allocation
        /// </summary>
        public bool AutoAllocation = true;

        #endregion

        #region Constructor
        /// <summary>
        /// Burst stays null here. Each derived zone constructor creates one RECTANGLE burst and
        /// sets its own NumOfSymbol: PUSC 2, FUSC 1, AMC 3.
        /// </summary>
        protected DL_Zone()
        {
        }
        #endregion
    }
    #endregion
}
