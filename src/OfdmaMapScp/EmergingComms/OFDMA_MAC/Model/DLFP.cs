/*
 * Holds the settings of the downlink frame prefix: its map and message bursts, the DIUC and UIUC
 * coding tables and the ranging and request backoff windows. The constructor allocates every burst
 * and table. Copy then writes into those existing objects, so two instances end up equal without
 * sharing DL bursts or tables.
 */
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    public class DLFP 
    {
        #region Public members

        public bool FCH_State = true;

        public MapType DLMAP_State;

        public MapType ULMAP_State;

        public DL_Burst FCH_Burst;

        public DL_Burst DLMAP_Burst;

        public DL_Burst ULMAP_Burst;

        public DL_Burst DCD_Burst;

        public SUB_DL_UL_MAP[] SubMAP_Burst;

        public DL_Burst UCD_Burst;

        public DLMSource DlmSource;

        public bool DCD_State;

        public bool UCD_State;

        public UCType DIUC_Mode;

        public UCType UIUC_Mode;

        public string[] DIUC_Table;

        public string[] UIUC_Table;

        public int DCDCount = 1;

        public Int64 BSID = 0x01;

        public String DlmFile = "NA";

        public int UCDCount = 1;

        public int RngBackOffStart = 1;

        public int RngBackOffEnd = 7;

        public int ReqBackOffStart = 1;

        public int ReqBackOffEnd = 7;

		public int CID = 0xFFFD;

		public bool FirstULZoneIE = true;
        #endregion

        #region Constructor

        public DLFP()
        {
            FCH_Burst = new DL_Burst(BurstType.WRAPPED_SUBCH);
            DLMAP_Burst = new DL_Burst(BurstType.WRAPPED_SUBCH);
            ULMAP_Burst = new DL_Burst(BurstType.RECTANGLE);
            // Three sub-map bursts, each built with its own index i.
            SubMAP_Burst = new SUB_DL_UL_MAP[MsgCat.MAX_DLFP_BURST];
            for (int i = 0; i < SubMAP_Burst.Length; i++)
                SubMAP_Burst[i] = new SUB_DL_UL_MAP(i, BurstType.WRAPPED_SUBCH);
            DCD_Burst = new DL_Burst(BurstType.RECTANGLE);
            UCD_Burst = new DL_Burst(BurstType.RECTANGLE);
            // DIUC_Table gets the first 13 coding strings, from "QPSK (CC) 1/2" to "64QAM (CTC)
            // 2/3"; UIUC_Table below gets the first 10.
            DIUC_Table = new String[MsgCat.MAX_DIUC];
            for (int i = 0; i < DIUC_Table.Length; i++)
                DIUC_Table[i] = MsgCat.FECCodingWONocodeStr[i];
            UIUC_Table = new String[MsgCat.MAX_UIUC_NUM];
            for (int i = 0; i < UIUC_Table.Length; i++)
                UIUC_Table[i] = MsgCat.FECCodingWONocodeStr[i];
        }
        #endregion
        #region Method

        public void Copy(DLFP src)
        {
            FCH_State = src.FCH_State;
            DLMAP_State = src.DLMAP_State;
            ULMAP_State = src.ULMAP_State;
            // Bursts are copied in place rather than reassigned, so references held elsewhere to
            // FCH_Burst and the other bursts stay live.
            FCH_Burst.Copy(src.FCH_Burst);
            DLMAP_Burst.Copy(src.DLMAP_Burst);
            ULMAP_Burst.Copy(src.ULMAP_Burst);
            DCD_Burst.Copy(src.DCD_Burst);
            UCD_Burst.Copy(src.UCD_Burst);
            // These loops run over this object's array lengths and index src by them. src's
            // SubMAP_Burst, DIUC_Table and UIUC_Table must therefore be at least as long, or
            // indexing throws.
            for (int i = 0; i < SubMAP_Burst.Length; i++)
                SubMAP_Burst[i].Copy(src.SubMAP_Burst[i]);
            DCDCount = src.DCDCount;
            BSID = src.BSID;
            DlmSource = src.DlmSource;
            DlmFile = src.DlmFile;
            UCDCount = src.UCDCount;
            RngBackOffStart = src.RngBackOffStart;
            RngBackOffEnd = src.RngBackOffEnd;
            ReqBackOffStart = src.ReqBackOffStart;
            ReqBackOffEnd = src.ReqBackOffEnd;
            DCD_State = src.DCD_State;
            UCD_State = src.UCD_State;
            DIUC_Mode = src.DIUC_Mode;
            UIUC_Mode = src.UIUC_Mode;
            for (int i = 0; i < DIUC_Table.Length; i++)
                DIUC_Table[i] = src.DIUC_Table[i];
            for (int i = 0; i < UIUC_Table.Length; i++)
                UIUC_Table[i] = src.UIUC_Table[i];
			CID = src.CID;
			FirstULZoneIE = src.FirstULZoneIE;
        }
        #endregion
    }
}
