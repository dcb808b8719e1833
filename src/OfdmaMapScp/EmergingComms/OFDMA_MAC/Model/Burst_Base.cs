/*
 * Burst_Base carries what every burst shares: its MAC PDUs, burst shape, FEC coding text, symbol
 * and subchannel placement, HARQ slot count and repetition. Copy makes a deep copy, so two bursts
 * never share PDU objects. MsgCat collects the FEC coding strings and size limits used elsewhere.
 * For example, DLFP sizes its SubMAP_Burst array with MAX_DLFP_BURST and fills its DIUC and UIUC
 * tables from FECCodingWONocodeStr.
 */
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region Class

    /// <summary>
    /// Abstract base class for all Burst derived class
    /// </summary>
    public abstract class Burst_Base
    {
        #region Public members
	
        /// <summary>
        /// Array of MAPDU
        /// </summary>
        public MAC_PDU[] MacPdu;

        /// <summary>
        /// Burst type
        /// </summary>
        public BurstType Bursttype;

        /// <summary>
        /// FEC coding type
        /// </summary>
		public string FECCoding = "QPSK (CC) 1/2";

		/// <summary>
		/// Number of symbol
		/// </summary>
		public int NumOfSymbol;

		/// <summary>
		/// Symbol offset from (0, 0)
		/// </summary>
		public int SymbolOffset;

		/// <summary>
		/// Number of subchannel
		/// </summary>
		public int NumOfSubchannel;

		/// <summary>
		/// Subchannel offset from (0, 0)
		/// </summary>
		public int SubchannelOffset;

		/// <summary>
		/// Assigned Slot for HARQ Burst
		/// </summary>
		public int AssignedSlots;

		/// <summary>
		/// Burst Repetition
		/// </summary>
		public RepetitionType Repetition;
		#endregion
	

        #region Constructor
        protected Burst_Base()
        {
            // New initialization
            MacPdu = new MAC_PDU[1];
            // Every burst starts with exactly one default PDU, so MacPdu is not empty right after
            // construction.
            MacPdu[0] = new MAC_PDU();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so the default PDU exists before the type
        /// is set.
        /// </summary>
        protected Burst_Base(BurstType type): this()
        {
            // New initialization
            Bursttype = type;
        }
        #endregion

        #region Method
        /// <summary>
        /// Takes a Burst_Base, so fields added by derived classes are not copied here;
        /// DL_Burst.Copy copies its own after calling this.
        /// </summary>
        public void Copy(Burst_Base src)
        {
            // MacPdu is replaced by a new array of src's length. Its new MAC_PDU objects are built
            // from each source PDU's DataType, LengthBytes, MACPDUMode and CID. src.MacPdu must
            // not be null, and an empty one gives an empty copy.
            MacPdu = new MAC_PDU[src.MacPdu.Length];
            for (int i = 0; i < MacPdu.Length; i++)
                MacPdu[i] = new MAC_PDU(src.MacPdu[i].DataType, src.MacPdu[i].LengthBytes, src.MacPdu[i].MACPDUMode, src.MacPdu[i].CID);
            Bursttype = src.Bursttype;
            FECCoding = src.FECCoding;
            NumOfSymbol = src.NumOfSymbol;
            SymbolOffset = src.SymbolOffset;
            NumOfSubchannel = src.NumOfSubchannel;
            SubchannelOffset = src.SubchannelOffset;
            AssignedSlots = src.AssignedSlots;
            Repetition = src.Repetition;

        }
        #endregion
    }
    #endregion
	#region MsgcCat Class 
	internal class MsgCat
	{
		/// <summary>
		/// All members below are const or static readonly, so they are reached without an instance.
		/// </summary>
		internal MsgCat()
		{
		}
		
		/// <summary>
		/// Also the default for Burst_Base.FECCoding, which stores the coding as text rather than
		/// as an index.
		/// </summary>
		internal const string FECCodingStr_QPSK_CC_1_2		= "QPSK (CC) 1/2";
		internal const string FECCodingStr_QPSK_CC_3_4		= "QPSK (CC) 3/4";
		internal const string FECCodingStr_QAM16_CC_1_2		= "16QAM (CC) 1/2";
		internal const string FECCodingStr_QAM16_CC_3_4		= "16QAM (CC) 3/4";
		internal const string FECCodingStr_QAM64_CC_1_2		= "64QAM (CC) 1/2";
		internal const string FECCodingStr_QAM64_CC_2_3		= "64QAM (CC) 2/3";
		internal const string FECCodingStr_QAM64_CC_3_4		= "64QAM (CC) 3/4";
		internal const string FECCodingStr_QPSK_CTC_1_2		= "QPSK (CTC) 1/2";
		internal const string FECCodingStr_QPSK_CTC_3_4		= "QPSK (CTC) 3/4";
		internal const string FECCodingStr_QAM16_CTC_1_2		= "16QAM (CTC) 1/2";
		internal const string FECCodingStr_QAM16_CTC_3_4		= "16QAM (CTC) 3/4";
		internal const string FECCodingStr_QAM64_CTC_1_2		= "64QAM (CTC) 1/2";
		internal const string FECCodingStr_QAM64_CTC_2_3		= "64QAM (CTC) 2/3";
		internal const string FECCodingStr_QAM64_CTC_3_4		= "64QAM (CTC) 3/4";
		internal const string FECCodingStr_QAM64_CTC_5_6		= "64QAM (CTC) 5/6";

		/// <summary>
		/// Fifteen entries in the order of the constants above. DLFP copies the first MAX_DIUC (13)
		/// into DIUC_Table, ending at "64QAM (CTC) 2/3", and the first MAX_UIUC_NUM (10) into
		/// UIUC_Table, ending at "16QAM (CTC) 1/2". Neither limit may exceed the length of this
		/// array.
		/// </summary>
		internal static readonly string [] FECCodingWONocodeStr	= new string[]{FECCodingStr_QPSK_CC_1_2, FECCodingStr_QPSK_CC_3_4, 
																FECCodingStr_QAM16_CC_1_2, FECCodingStr_QAM16_CC_3_4, FECCodingStr_QAM64_CC_1_2,
																FECCodingStr_QAM64_CC_2_3, FECCodingStr_QAM64_CC_3_4, FECCodingStr_QPSK_CTC_1_2,
																FECCodingStr_QPSK_CTC_3_4, FECCodingStr_QAM16_CTC_1_2, FECCodingStr_QAM16_CTC_3_4,
																FECCodingStr_QAM64_CTC_1_2, FECCodingStr_QAM64_CTC_2_3, FECCodingStr_QAM64_CTC_3_4,
																FECCodingStr_QAM64_CTC_5_6
																  };

		internal const int		MAX_RANGING_REGION		= 2;
		internal const int		MAX_UL_SOUNDINGSYMBOL	= 8;
		internal const int		MAX_UL_SOUNDINGCID		= 128;

		internal static readonly int []	FEC_CODE			= new int[]{0, 1, 2, 3, 4, 5, 6, 13, 15, 16, 17, 18, 19};
		internal static readonly int[]	CODE_BLOCK_SIZE_RAW	= new int[]{12, 24, 36};
		internal static readonly int[]	CODE_BLOCK_SIZE_CC	= new int[]{6, 9, 12, 18, 18, 24, 27};
		internal static readonly int[]	CODE_BLOCK_SIZE_CTC	= new int[]{6, 9, 12, 18, 18, 24, 27, 30};

		internal const int MAC_HEADER_LENGTH				= 6;			// MAC Header Length
		internal const int MAC_CRC_LENGTH					= 4;			// MAC CRC Length
		internal const int MAX_FEC_CODE						= 22;
		/// <summary>
		/// MAX_DIUC is the length of DLFP.DIUC_Table, and MAX_UIUC_NUM, not MAX_UIUC, is the length
		/// of UIUC_Table.
		/// </summary>
		internal const int MAX_DIUC							= 13;
		internal const int MAX_UIUC							= 11;
		internal const int	MAX_UIUC_NUM					= 10;
		internal const int	DCD_LENGTH_BYTE					= 81;			// DCD message length
		internal const int  UCD_LENGTH_BYTE					= 66;			// UCD message length
		internal const int	ZONEPLOT_MAX_DL_BURST			= 67;
		internal const int	ZONEPLOT_MAX_UL_BURST			= 68;
		internal const int	ZONEPLOT_MAX_UL_FFB				= 16;

		internal const int  ZONEPLOT_FCH_INDEX_OFFSET		= 8;
		internal const int  ZONEPLOT_DLMAP_INDEX_OFFSET		= 9;
		internal const int  ZONEPLOT_ULMAP_INDEX_OFFSET		= 10;
		internal const int  ZONEPLOT_SUB_MAP_INDEX_OFFSET	= 13;
		internal const int	ZONEPLOT_RANGING_INDEX_OFFSET	= 8;
		internal const int	ZONEPLOT_FFB_INDEX_OFFSET		= 10;
		internal const int	ZONEPLOE_ACK_INDEX_OFFSET		= 9;
		internal const int	ZONEPLOT_MAX_UL_SOUNDINGBAND	= 96;

		internal const int MAX_DL_BURST = 8;
		internal const int MAX_UL_BURST = 8;
		internal const int MAX_DL_SUB_BURST = 8;
		internal const int MAX_UL_SUB_BURST = 8;
		/// <summary>
		/// Sets how many SubMAP_Burst entries DLFP creates and copies.
		/// </summary>
		internal const int MAX_DLFP_BURST = 3;
		internal const int MAX_UL_FFB_BURST = 16;
	}
	#endregion
}
