/*
 * Imports a setup file (an .scp XML file) into the measurement's dictionary as flat per-zone and
 * per-burst list parameters. DoImport hands off to DoImportScp. DoImportScp makes the path
 * absolute, parses the XML and passes the repository element to a manager API. It then converts
 * each physical-layer carrier into a MAC-layer carrier that has one full-zone burst per zone.
 * Counting passes and filling passes then walk every carrier into the member arrays, and the
 * arrays are wrapped into list values on parameters fetched from m_Data by name. The small
 * Put/Get/Calc helpers map enum values and FEC strings between the two models, and export only
 * reports failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Common;
using BriroDor.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC;
using MapType = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.MapType;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.Framework;


namespace BriroDor.Measurements
{
    /// <summary>
    /// The member arrays are rebuilt or overwritten on each import. The index of every per-zone
    /// array must line up across its group, and so must the index of every per-burst array, because
    /// each group is published as a set of parallel lists.
    /// </summary>
    public class WiMaxOfdmaScpSerializer : DataSerializerBase
	{
        #region DATA MEMBERS

        /// <summary>
        /// The dictionary passed to the constructor. Every parameter the import writes is looked up
        /// in it by a fixed name through SafeGet.
        /// </summary>
        IDataDictionary m_Data;

        Hashtable m_ScpMapParameterTable = new Hashtable();

        /// <summary>
        /// Zone counts per carrier, indexed by carrier position in the repository's carrier array.
        /// Each one is first set to the raw zone count and then reduced by one for each zone
        /// removed as empty. They are reallocated only when the number of carriers changes.
        /// </summary>
        int[] m_MapDlZoneCount = new int[0];
        int[] m_MapUlZoneCount = new int[0];

        /// <summary>
        /// Burst count of each kept downlink zone, in carrier-then-zone order. The first zone of a
        /// carrier also counts that carrier's enabled map bursts, so this array fixes how many
        /// burst slots each zone takes in the m_DlBurst arrays.
        /// </summary>
        int[] m_DlZoneBurstCount = new int[0];
        /// <summary>
        /// The m_DlZone arrays are parallel: one slot per kept downlink zone, all in the same order
        /// as m_DlZoneBurstCount.
        /// </summary>
        bool[] m_DlZoneActive = new bool[0];
        VsaOFDMAZoneAMCType[] m_DlZoneAmcType = new VsaOFDMAZoneAMCType[0];
        int[] m_DlZoneIdCell = new int[0];
        bool[] m_DlZoneIdCellCouple = new bool[0];
        int[] m_DlZoneLen = new int[0];
        bool[] m_DlZoneLocked = new bool[0];
        string[] m_DlZoneName = new string[0];
        int[] m_DlZonePrbsId = new int[0];
        int[] m_DlZoneSymbolOffset = new int[0];
        bool[] m_DlZoneUseAllSc = new bool[0];
        VsaOFDMAWrapType[] m_DlZoneWrapType = new VsaOFDMAWrapType[0];
        VsaOFDMADownlinkZoneType[] m_DlZoneType = new VsaOFDMADownlinkZoneType[0];
        bool[] m_DlZoneDedicatedPilots = new bool[0];
        VsaOFDMADownlinkZoneStcType[] m_DlZoneStcType = new VsaOFDMADownlinkZoneStcType[0];
        VsaOFDMADownlinkZoneStcMatrix[] m_DlZoneStcMatrix = new VsaOFDMADownlinkZoneStcMatrix[0];

        /// <summary>
        /// Parallel downlink burst arrays with one slot per burst. For each carrier, its map bursts
        /// come first, then the bursts of each kept zone in zone order.
        /// </summary>
        bool[] m_DlBurstActive = new bool[0];
        VsaOFDMABurstAllocType[] m_DlBurstAllocType = new VsaOFDMABurstAllocType[0];
        double[] m_DlBurstBoostLevel = new double[0];
        VsaOFDMADownlinkBurstType[] m_DlBurstType = new VsaOFDMADownlinkBurstType[0];
        int[] m_DlBurstColorIndex = new int[0];
        VsaOFDMADataToneModFmt[] m_DlBurstModType = new VsaOFDMADataToneModFmt[0];
        VsaOFDMADataToneModFmtWithCR[] m_DlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[0];
        string[] m_DlBurstName = new string[0];
        int[] m_DlBurstSubchannelOffset = new int[0];
        int[] m_DlBurstSubchannelInterval = new int[0];
        int[] m_DlBurstSymbolOffset = new int[0];
        int[] m_DlBurstSymbolInterval = new int[0];


        /// <summary>
        /// Uplink counterpart of the zone-level arrays. The counts for PUSC zones include the
        /// ranging, fast-feedback and ACK placeholder regions as extra bursts.
        /// </summary>
        int[] m_UlZoneBurstCount = new int[0];
        bool[] m_UlZoneActive = new bool[0];
        VsaOFDMAZoneAMCType[] m_UlZoneAmcType = new VsaOFDMAZoneAMCType[0];
        int[] m_UlZoneIdCell = new int[0];
        int[] m_UlZoneGap = new int[0];
        int[] m_UlZoneLen = new int[0];
        bool[] m_UlZoneLocked = new bool[0];
        string[] m_UlZoneName = new string[0];
        int[] m_UlZoneSymbolOffset = new int[0];
        VsaOFDMAWrapType[] m_UlZoneWrapType = new VsaOFDMAWrapType[0];
        VsaOFDMAUplinkZoneType[] m_UlZoneType = new VsaOFDMAUplinkZoneType[0];
        bool[] m_UlZoneUseSubchRotate = new bool[0];

        /// <summary>
        /// Parallel uplink burst arrays. The placeholder regions take slots here too but are
        /// written with their active flag set to false.
        /// </summary>
        bool[] m_UlBurstActive = new bool[0];
        VsaOFDMABurstAllocType[] m_UlBurstAllocType = new VsaOFDMABurstAllocType[0];
        double[] m_UlBurstBoostLevel = new double[0];
        VsaOFDMAUplinkBurstType[] m_UlBurstType = new VsaOFDMAUplinkBurstType[0];
        int[] m_UlBurstColorIndex = new int[0];
        VsaOFDMADataToneModFmt[] m_UlBurstModType = new VsaOFDMADataToneModFmt[0];
        VsaOFDMADataToneModFmtWithCR[] m_UlBurstModTypeWithRate = new VsaOFDMADataToneModFmtWithCR[0];
        string[] m_UlBurstName = new string[0];
        int[] m_UlBurstSubchannelOffset = new int[0];
        int[] m_UlBurstSubchannelInterval = new int[0];
        int[] m_UlBurstSymbolOffset = new int[0];
        int[] m_UlBurstSymbolInterval = new int[0];
        VsaOFDMAUplinkBurstStcMode[] m_UlBurstStcMode = new VsaOFDMAUplinkBurstStcMode[0];
        VsaOFDMAUplinkBurstPilotPattern[] m_UlBurstPilotPattern = new VsaOFDMAUplinkBurstPilotPattern[0];

        #endregion


        #region DEFINITIONS

        #endregion

       
        #region CONSTRUCTOR & DESTRUCTOR

        /// <summary>
        /// Stores the dictionary and sets the base-class file settings: the "map" prefix, the .scp
        /// file filter, the initial folder, the extension, and the importable flag. No file is read
        /// until an import runs.
        /// </summary>
        public WiMaxOfdmaScpSerializer( IDataDictionary parent )
        {
            m_Data = parent;

            _filePrefix      = "map";
            _fileNameFilter  = "Signal Studio Setup File (*.scp)|*.scp";
            _initialDirectory = "WIMAXOFDMA";
            _fileExtension   = "scp";
            _importable = true;
        }
        #endregion

        #region Export and Import Functions	

        /// <summary>
        /// Export is not supported. The path and index are not used, and the call always reports
        /// failure.
        /// </summary>
        protected override bool DoExport(string path, int index)
        {
            return false;
        }

        /// <summary>
        /// The index and warnings arguments are not used. The result is whatever DoImportScp
        /// returns.
        /// </summary>
        protected override bool DoImport(string path, int index, System.Collections.Generic.List<IRecallWarning> warnings = null)
        {
            return DoImportScp(path);
        }

        /// <summary>
        /// Returns false when the component's Name attribute does not match the expected component,
        /// and true once every parameter has been written. It throws "Invalid API" when a carrier's
        /// body is still not a MAC-layer API after conversion. Reader and conversion exceptions
        /// propagate to the caller.
        /// </summary>
        private bool DoImportScp(string path)
        {
            // Make the path absolute
            PrependDefaultPath(ref path);

            // The reader opens the path after PrependDefaultPath has made it absolute. With no
            // resolver set, external references in the file are not fetched.
            XmlTextReader mapReader = new XmlTextReader(path);
            mapReader.XmlResolver = null;
            // theAPI receives the repository element below. After parsing, its Repository.Carriers
            // drives the conversion and all of the counting and filling passes.
            BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.API theAPI = new BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.API(new BriroDor.Measurements.OfdmaMapScp.McArb.Features.API());

            // The framework serializer reads from the same reader first, so the loop below
            // continues from wherever that call leaves the reader.
            FrameworkSerializer theFrameworkSerializer = new FrameworkSerializer(path);
            theFrameworkSerializer.Deserialize(mapReader);

            //
            //  Paser setup file..
            //
            while(mapReader.Read())
            {
                // Only element nodes are examined; text, comments and end tags are passed over.
                if (mapReader.NodeType == XmlNodeType.Element)
                {
                    if(mapReader.Name == "ToolkitComponent")
                    {
                        // Walks the attributes of the component element. A Name attribute that
                        // does not equal the expected string ends the import with false before any
                        // parameter is touched.
                        while(mapReader.MoveToNextAttribute())
                        {
                            // Check the component's attributes
                            if(mapReader.Name == "Name")
                            {
                                if(mapReader.Value != "N7615")             // OFDMA_MAC
                                    return false;

                                if(mapReader.Name == "Version")
                                {
                                    string   version = mapReader.Value.Replace(".", "");
                                    System.Int32 version_number = System.Convert.ToInt32(version, CultureInfo.InvariantCulture);
                                    if(version_number < 1620)
                                        return false;
                                }
                            }
                        }
                    }

                    // The repository element's subtree is imported into theAPI, which reads it
                    // from the reader.
                    if(mapReader.Name == "McRepository")
                    {
                        theAPI.Import(mapReader);
                    }
                }
            }
            // Parsing is complete here, and everything after this works on theAPI's in-memory
            // model.
            mapReader.Close();

            //
            //  convert to OFDMA_MAC
            //
            BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.Model.CarrierParam[] carriers = theAPI.Repository.Carriers;
            // Each carrier in physical-layer format whose body casts to the physical-layer API
            // gets a new MAC-layer API in its place. Other carriers are left as they are. If their
            // body is not a MAC-layer API, the passes below throw.
            for(int c=0; c<carriers.Length; ++c)
            {
                if(carriers[c].RadioFormat == BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.RadioFormatType.OFDMA_PHY)
                {
                    BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.API src_api = carriers[c].body as BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.API;
                    if(src_api != null)
                    {
                        // A fresh MAC-layer API. Its repository receives the copied values, and
                        // any field not set here keeps that repository's own default.
                        API dest_api = new API();
                        OFDMARepository dest = dest_api.Repository;
                        BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.OFDMARepository src = src_api.Repository;

                        //  Basic
                        dest.State            = src.State;
                        dest.OversamplingRatio= src.OversamplingRatio;
                        dest.FreqOffset       = src.FreqOffset;
                        dest.Power            = src.Power;
                        dest.InitialPhase     = src.InitialPhase;
                        dest.FFTSize          = src.FFTSize;
                        dest.Bandwidth        = src.Bandwidth;
                        dest.FsPerBW          = src.FsPerBW;
                        dest.FrameOffset      = src.FrameOffset;
                        dest.ReferenceSpec    = src.ReferenceSpec;

                        // The reference spec selects the PRBS method and CRC bit order. COR1_D2
                        // gives D2 and LSB first, COR1_D3 gives D3 and LSB first, and COR1_D5
                        // gives D3 with MSB first. Any other spec leaves both at the new
                        // repository's defaults.
                        switch(src.ReferenceSpec)
                        {
                            case ReferenceSpecType.COR1_D2:
                                dest.PRBSMethod = PRBSMethodType.D2;
                                dest.MACCRCOrder = MACCRCOrderType.LSB_FIRST;
                                break;

                            case ReferenceSpecType.COR1_D3:
                                dest.PRBSMethod = PRBSMethodType.D3;
                                dest.MACCRCOrder = MACCRCOrderType.LSB_FIRST;
                                break;

                            case ReferenceSpecType.COR1_D5:
                                dest.PRBSMethod = PRBSMethodType.D3;
                                dest.MACCRCOrder = MACCRCOrderType.MSB_FIRST;
                                break;
                        }

                        //  DownlinkDb
                        Downlink dest_downlinkDb = dest.DownlinkDb;
                        BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.Downlink src_downlinkDb = src.DownlinkDb;
                        dest_downlinkDb.PreambleIndex   = src_downlinkDb.PreambleIndex;
                        dest_downlinkDb.GroupBitMask    = src_downlinkDb.GroupBitMask;
                        dest_downlinkDb.CommonSyncSymbol= src_downlinkDb.CommonSyncSymbol;
                        dest_downlinkDb.ZoneBoosting    = src_downlinkDb.ZoneBoosting;

                        // FCH and both maps are switched off. A converted carrier therefore adds
                        // no map bursts in the counting pass, and its first zone counts only its
                        // own single burst.
                        dest_downlinkDb.Dlfp.FCH_State    = false;
                        dest_downlinkDb.Dlfp.DLMAP_State  = MapType.OFF;
                        dest_downlinkDb.Dlfp.ULMAP_State  = MapType.OFF;

                        // One MAC-layer zone per physical-layer zone, in the same order, so zone
                        // positions are kept for the zone names written later.
                        dest_downlinkDb.Zone = new DL_Zone_Root[src_downlinkDb.Zone.Length];
                        for(int zi=0; zi<dest_downlinkDb.Zone.Length; ++zi)
                        {
                            //  Create PUSC/FUSC/AMC Zone
                            DlZoneType dlZoneType = DlZoneType.PUSC;
                            // Slot size in OFDM symbols: 2 for PUSC, 1 for FUSC, 3 for AMC. A type
                            // without a case keeps the PUSC defaults. The value is the divisor for
                            // AssignedSlots below.
                            int slotSizeInOFDMSym = 2;
                            switch(src_downlinkDb.Zone[zi].Type)
                            {
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.DlZoneType.PUSC:
                                    dlZoneType = DlZoneType.PUSC;
                                    slotSizeInOFDMSym = 2;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.DlZoneType.FUSC:
                                    dlZoneType = DlZoneType.FUSC;
                                    slotSizeInOFDMSym = 1;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.DlZoneType.AMC:
                                    dlZoneType = DlZoneType.AMC;
                                    slotSizeInOFDMSym = 3;
                                    break;
                            }
                            

                            // The root is built for the chosen type. The PUSC cast below relies on
                            // a PUSC root holding a DL_Zone_PUSC.
                            dest_downlinkDb.Zone[zi] = new DL_Zone_Root(dlZoneType);

                            //  Set basic param to MAC-Zone
                            DL_Zone dest_zone = dest_downlinkDb.Zone[zi].DlZone;
                            BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.DL_Zone src_zone = src_downlinkDb.Zone[zi].DlZone;
                            dest_zone.NumOfSymbol = src_zone.NumOfSymbol;
                            dest_zone.PermBase    = src_zone.PermBase;
                            dest_zone.PrbsID      = src_zone.PrbsID;

                            // useAllSc stays true for non-PUSC zones. GetDlMaxNumOfSubch reads it
                            // only in its PUSC case, so the value matters only for PUSC.
                            bool useAllSc = true;
                            if(src_downlinkDb.Zone[zi].Type == BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.DlZoneType.PUSC)
                            {
                                useAllSc = ((BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.DL_Zone_PUSC)src_zone).UseAllSC;
                                ((DL_Zone_PUSC)dest_zone).UseAllSC = useAllSc;
                            }


                            //  Create 1 burst
                            dest_zone.Burst = new DL_Burst[1];
                            // Each converted zone gets exactly one rectangular burst, which is
                            // then sized to cover the whole zone.
                            dest_zone.Burst[0] = new DL_Burst(BurstType.RECTANGLE);

                            //  Set initial param to each bursts.
                            DL_Burst burst = dest_zone.Burst[0];

                            // Maps the zone's boost one to one onto the MAC-layer enum. A source
                            // value without a case leaves the burst's default boost.
                            switch(src_zone.PowerBoost)
                            {
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.PLUS_9DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.PLUS_9DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.PLUS_6DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.PLUS_6DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.PLUS_3DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.PLUS_3DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.ZERO:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.ZERO;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.MINUS_3DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_3DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.MINUS_6DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_6DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.MINUS_9DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_9DB;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.PowerBoostType.MINUS_12DB:
                                    burst.PowerBoost = BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_12DB;
                                    break;

                            }
                            burst.NumOfSymbol     = dest_zone.NumOfSymbol;
                            burst.SymbolOffset    = 0;
                            // The burst spans every subchannel the zone can hold. For example, a
                            // PUSC zone at FFT size 1024 using all subcarriers gives 60*1024/2048
                            // = 30.
                            burst.NumOfSubchannel = GetDlMaxNumOfSubch(dlZoneType, dest.FFTSize, dest_downlinkDb.GroupBitMask, useAllSc);
                            burst.SubchannelOffset= 0;
                            // Integer division truncates. For example, a PUSC zone of 10 symbols
                            // and 30 subchannels gives 10*30/2 = 150 slots, and 5 symbols with 15
                            // subchannels gives 75/2 = 37.
                            burst.AssignedSlots   = burst.NumOfSymbol * burst.NumOfSubchannel / slotSizeInOFDMSym;
                            // The FEC is a text string such as "QPSK Raw". PutModFmtWithCR later
                            // parses it into a modulation and a rate.
                            burst.FECCoding       = GetFECCoding(src_zone.Modulation);
                        }


                        //  UplinkDb
                        Uplink dest_uplinkDb = dest.UplinkDb;
                        BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.Uplink src_uplinkDb = src.UplinkDb;
                        // One uplink MAC-layer zone per physical-layer zone, in the same order.
                        dest_uplinkDb.Zone = new UL_Zone_Root[src_uplinkDb.Zone.Length];
                        for(int zi=0; zi<dest_uplinkDb.Zone.Length; ++zi)
                        {

                            // PUSC is kept for any source type without a case.
                            UlZoneType ulZoneType = UlZoneType.PUSC;
                            switch(src_uplinkDb.Zone[zi].Type)
                            {
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.UlZoneType.PUSC:
                                    ulZoneType = UlZoneType.PUSC;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.UlZoneType.OPUSC:
                                    ulZoneType = UlZoneType.OPUSC;
                                    break;
                                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.UlZoneType.AMC:
                                    ulZoneType = UlZoneType.AMC;
                                    break;
                            }

                            dest_uplinkDb.Zone[zi] = new UL_Zone_Root(ulZoneType);

                            //  Set basic param to MAC-Zone
                            UL_Zone dest_zone = dest_uplinkDb.Zone[zi].UlZone;
                            BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model.UL_Zone src_zone = src_uplinkDb.Zone[zi].UlZone;

                            dest_zone.NumOfSymbol = src_zone.NumOfSymbol;
                            dest_zone.PermBase    = src_zone.PermBase;

                            //  Create 1 burst
                            dest_zone.Burst = new UL_Burst[1];
                            // One wrapped burst spans the zone. Because it is not RECTANGLE,
                            // PutULBurstAllocType later maps it to Wrap, and its symbol interval
                            // is derived from AssignedSlots.
                            dest_zone.Burst[0] = new UL_Burst(BurstType.WRAPPED_SYMBOL);

                            //  Set initial param to each bursts.
                            UL_Burst burst = dest_zone.Burst[0];
                            burst.PowerOffset = src_zone.PowerOffset;
                            burst.NumOfSymbol     = dest_zone.NumOfSymbol;
                            burst.SymbolOffset    = 0;
                            burst.NumOfSubchannel = GetUlMaxNumOfSubch(ulZoneType, dest.FFTSize);
                            burst.SubchannelOffset= 0;
                            // The uplink divisor is always 3. For example, 12 symbols and 35
                            // subchannels give 12*35/3 = 140 slots, which the burst pass turns
                            // into a symbol interval of 420.
                            burst.AssignedSlots   = burst.NumOfSymbol * burst.NumOfSubchannel / 3;
                            burst.FECCoding       = GetFECCoding(src_zone.Modulation);
                        }

                        //  Replace carier param.
                        carriers[c].RadioFormat = BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.RadioFormatType.OFDMA_MAC;
                        carriers[c].body = dest_api;
                    }
                }
            }

            //
            //  Create Measure Electra Parameter
            //
            IIntParameter   paramWaveformCount    = m_Data.SafeGet<IIntParameter>(String.Format("Manual{0:s}", "DemodOfdmaMap_Count"));
            IStringParameter paramWaveformName    = m_Data.SafeGet<IStringParameter>(String.Format("Manual{0:s}", "DemodOfdmaMap_Name"));
            IListParameter paramDLZoneCount     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneCount");
            IListParameter paramULZoneCount     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneCount");

            // This parameter is fetched by the downlink burst-count name, and at the end it
            // receives m_DlZoneBurstCount.
            IListParameter paramUlBurstCount    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstCount");
            IListParameter paramDlZoneActive    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneActive");
            IListParameter paramDlBurstAmcType  = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AmcType");
            IListParameter paramDlBurstIdCell   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCell");
            IListParameter paramDlBurstIdCouple = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_IDCellCouple");
            IListParameter paramDlBurstLen      = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Len");
            IListParameter paramDlBurstLocked   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Locked");
            IListParameter paramDlBurstName     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneName");
            IListParameter paramDlBurstPrbsId   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_PrbsID");
            IListParameter paramDlZoneSymOffset = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymOffset");
            IListParameter paramDlBurstUseAllSc = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_UseAllSC");
            IListParameter paramDlBurstWrapType = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_WrapType");
            IListParameter paramDlBurstType     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ZoneType");
            IListParameter paramDlBurstDedicPilot = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_DedicPilots");
            IListParameter paramDlBurstStcType      = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcType");
            IListParameter paramDlBurstStcMatrix    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_StcMatrix");

            IListParameter paramDlBurstActive    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstActive");
            IListParameter paramDlBurstAlloc     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_AllocType");
            IListParameter paramDlBurstBoost     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_Boost");
            // The "2" variables hold burst-level type and name. paramDlBurstType and
            // paramDlBurstName receive the zone-level types and names at the end.
            IListParameter paramDlBurstType2     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstType");
            IListParameter paramDlBurstColor     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ColorIndex");
            IListParameter paramDlBurstModType   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModType");
            IListParameter paramDlBurstModTypeCR = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_ModTypeWithRate");
            IListParameter paramDlBurstName2     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_BurstName");
            IListParameter paramDlBurstSubchOffset= m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelOffset");
            IListParameter paramDlBurstSubchInterval= m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SubchannelInterval");
            IListParameter paramDlBurstSymOffset    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolOffset");
            IListParameter paramDlBurstSymInterval  = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_DL_SymbolInterval");

            IListParameter paramUlZoneBurstCount     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstCount");
            IListParameter paramUlZoneActive     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneActive");
            IListParameter paramUlZoneAmcType    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AmcType");
            IListParameter paramUlZoneIdCell     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_IDCell");
            IListParameter paramUlZoneGap        = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Gap");
            IListParameter paramUlZoneLen        = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Len");
            IListParameter paramUlZoneLocked     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Locked");
            IListParameter paramUlZoneName       = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneName");
            IListParameter paramUlZoneSymOffset  = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymOffset");
            IListParameter paramUlZoneWrapType   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_WrapType");
            IListParameter paramUlZoneType       = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ZoneType");
            IListParameter paramUlZoneUseSubchRotate = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_UseSubchRotate");

            IListParameter paramUlBurstActive    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstActive");
            IListParameter paramUlBurstAlloc     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_AllocType");
            IListParameter paramUlBurstBoost     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_Boost");
            IListParameter paramUlBurstType      = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstType");
            IListParameter paramUlBurstColor     = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ColorIndex");
            IListParameter paramUlBurstModType   = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModType");
            IListParameter paramUlBurstModTypeCR = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_ModTypeWithRate");
            IListParameter paramUlBurstName      = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_BurstName");
            IListParameter paramUlBurstSubchOffset= m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelOffset");
            IListParameter paramUlBurstSubchInterval= m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SubchannelInterval");
            IListParameter paramUlBurstSymOffset    = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolOffset");
            IListParameter paramUlBurstSymInterval  = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_SymbolInterval");
            IListParameter paramUlBurstStcMode      = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_StcMode");
            IListParameter paramUlBurstPilotPattern = m_Data.SafeGet<IListParameter>("ManualDemodOfdmaMap_UL_PilotPattern");

            //  Get number of total zone
            if (m_MapDlZoneCount.Length != carriers.Length)
            {
                m_MapDlZoneCount = new int[carriers.Length];
            }
            if (m_MapUlZoneCount.Length != carriers.Length)
            {
                m_MapUlZoneCount = new int[carriers.Length];
            }

            int totalDlZoneCount = 0;
            int totalUlZoneCount = 0;

            // First pass: raw zone counts per carrier and the totals across all carriers, before
            // any empty zone is removed.
            for (int ci = 0; ci < carriers.Length; ++ci )
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                
                m_MapDlZoneCount[ci] = api.Repository.DownlinkDb.Zone.Length;
                totalDlZoneCount        += m_MapDlZoneCount[ci];

                m_MapUlZoneCount[ci] = api.Repository.UplinkDb.Zone.Length;
                totalUlZoneCount += m_MapUlZoneCount[ci];

            }

            //  Get number of DL_zone
            if (m_DlZoneBurstCount != null || m_DlZoneBurstCount.Length != totalDlZoneCount)
            {
                m_DlZoneBurstCount = new int[totalDlZoneCount];
            }

            //  Get number of DL Burst
            int totalDlBurstCount = 0;
            int zoneIndex = 0;
            // Downlink zone symbol offsets start at 1 and keep running across carriers. For
            // example, kept zones of 10 and 8 symbols get offsets 1 and 11.
            int dlSymOffset = 1;

            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                DL_Zone_Root[] dlZones = api.Repository.DownlinkDb.Zone;
                for (int zi = 0; zi < dlZones.Length; ++ zi)
                {
                    // Starts from the zone's own bursts. The first zone of each carrier also gets
                    // one extra per enabled map burst, so an FCH plus a DL-MAP on top of 1 burst
                    // gives 3.
                    m_DlZoneBurstCount[zoneIndex] = dlZones[zi].DlZone.Burst.Length;
                    //
                    //  Add DL-MAP burst count.
                    //
                    if(zi == 0)
                    {
                        DLFP dlfp = api.Repository.DownlinkDb.Dlfp;

                        if(dlfp.FCH_State)
                            m_DlZoneBurstCount[zoneIndex] += 1;
                        if(dlfp.DLMAP_State != MapType.OFF)
                            m_DlZoneBurstCount[zoneIndex] += 1;

                        // A UL-MAP counts as its own burst only when NORMAL. When both maps are
                        // COMPRESSED, they share the DL-MAP burst, which is named "<DL/ULMAP>"
                        // below.
                        if(dlfp.ULMAP_State == MapType.NORMAL)
                            m_DlZoneBurstCount[zoneIndex] += 1;
                        if(dlfp.DCD_State)
                            m_DlZoneBurstCount[zoneIndex] += 1;
                        if(dlfp.UCD_State)
                            m_DlZoneBurstCount[zoneIndex] += 1;

                    }

                    // A zone with no bursts is dropped from the totals and from the carrier's zone
                    // count. zoneIndex does not advance for it, so m_DlZoneBurstCount holds only
                    // the kept zones, in reading order.
                    if( m_DlZoneBurstCount[zoneIndex] == 0)
                    {
                        //  Remove empty zone.
                        --totalDlZoneCount;
                        --m_MapDlZoneCount[ci];
                    }
                    else
                    {
                        ++zoneIndex;
                    }

                }
            }


            // The first totalDlZoneCount entries are the kept zones in order, so copying that
            // prefix drops the unused tail. The zone-level arrays are then allocated fresh at the
            // kept size.
            if( m_DlZoneBurstCount != null)
            {
                if (m_DlZoneBurstCount.Length != totalDlZoneCount)
                {
                    int[] n_CountArray = new int[totalDlZoneCount];
                    Array.Copy(m_DlZoneBurstCount, 0, n_CountArray, 0, totalDlZoneCount);
                    m_DlZoneBurstCount = n_CountArray;
                }

                m_DlZoneActive          = new bool[totalDlZoneCount];
                m_DlZoneAmcType         = new VsaOFDMAZoneAMCType[totalDlZoneCount];
                m_DlZoneIdCell          = new int[totalDlZoneCount];
                m_DlZoneIdCellCouple    = new bool[totalDlZoneCount];
                m_DlZoneLen             = new int[totalDlZoneCount];
                m_DlZoneLocked          = new bool[totalDlZoneCount];
                m_DlZoneName            = new string[totalDlZoneCount];
                m_DlZonePrbsId          = new int[totalDlZoneCount];
                m_DlZoneSymbolOffset    = new int[totalDlZoneCount];
                m_DlZoneUseAllSc        = new bool[totalDlZoneCount];
                m_DlZoneWrapType        = new VsaOFDMAWrapType[totalDlZoneCount];
                m_DlZoneType            = new VsaOFDMADownlinkZoneType[totalDlZoneCount];
                m_DlZoneDedicatedPilots = new bool[totalDlZoneCount];
                m_DlZoneStcType         = new VsaOFDMADownlinkZoneStcType[totalDlZoneCount];
                m_DlZoneStcMatrix       = new VsaOFDMADownlinkZoneStcMatrix[totalDlZoneCount];
            }

            // Second pass. A zone must be kept here under exactly the condition the counting pass
            // used, or zoneIndex runs out of step with m_DlZoneBurstCount.
            zoneIndex = 0;

            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                DL_Zone_Root[] dlZones = api.Repository.DownlinkDb.Zone;
                DLFP dlfp = api.Repository.DownlinkDb.Dlfp;
                // This mirrors the five map-burst checks of the counting pass. A first zone with
                // no bursts of its own is still kept when any map burst is enabled.
                bool hasMapBurst = dlfp.FCH_State || dlfp.DLMAP_State != MapType.OFF || dlfp.ULMAP_State == MapType.NORMAL
                                   || dlfp.DCD_State || dlfp.UCD_State;
                for (int zi = 0; zi < dlZones.Length; ++zi)
                {
                    if (dlZones[zi].DlZone.Burst.Length > 0 || (zi == 0 && hasMapBurst))
                    {
                        m_DlZoneActive[zoneIndex]       = true;
                        m_DlZoneAmcType[zoneIndex]      = VsaOFDMAZoneAMCType.Type2_3;
                        // The cell id is taken from PermBase. The couple flag is true only for
                        // each carrier's first zone.
                        m_DlZoneIdCell[zoneIndex]       = dlZones[zi].DlZone.PermBase;
                        m_DlZoneIdCellCouple[zoneIndex] = (zi == 0);
                        m_DlZoneLen[zoneIndex]          = dlZones[zi].DlZone.NumOfSymbol;
                        m_DlZoneLocked[zoneIndex]       = false;
                        // The number is the zone's 1-based position within its carrier, not
                        // zoneIndex, so a removed zone leaves a gap, as in DL_Zone#1 then
                        // DL_Zone#3.
                        m_DlZoneName[zoneIndex]         = String.Format("DL_Zone#{0:D}", (zi + 1));
                        m_DlZonePrbsId[zoneIndex]       = dlZones[zi].DlZone.PrbsID;
                        m_DlZoneSymbolOffset[zoneIndex] = dlSymOffset;

                        // UseAllSC exists only on PUSC zones. The cast is checked by a debug
                        // assertion, and the other types are written as false.
                        if (dlZones[zi].Type == DlZoneType.PUSC)
                        {
                            DL_Zone_PUSC dlZone = dlZones[zi].DlZone as DL_Zone_PUSC;
                            BriroDor.Utils.AssertUtil.DebugAssert(null, dlZone != null);

                            m_DlZoneUseAllSc[zoneIndex] = dlZone.UseAllSC;

                        }
                        else
                        {
                            m_DlZoneUseAllSc[zoneIndex] = false;
                        }

                        m_DlZoneWrapType[zoneIndex] = VsaOFDMAWrapType.Sym;
                        m_DlZoneType[zoneIndex]     = PutDlZoneType(dlZones[zi].Type);

                        m_DlZoneDedicatedPilots[zoneIndex] = dlZones[zi].DlZone.DedicatedPilot;

                        // zoneIndex 0 is the first kept zone of all carriers, so only that one
                        // zone is forced to no STC. Every other zone takes its STC type from its
                        // own settings.
                        if (zoneIndex == 0)
                        {
                            m_DlZoneStcType[zoneIndex]   = VsaOFDMADownlinkZoneStcType.None;
                        }
                        else
                        {
                            m_DlZoneStcType[zoneIndex]   = PutDlZoneStcType(dlZones[zi].DlZone);
                        }
                        m_DlZoneStcMatrix[zoneIndex] = PutDlZoneStcMatrix(dlZones[zi].DlZone);


                        // These running sums size the burst arrays and advance the next zone's
                        // symbol offset by this zone's length.
                        totalDlBurstCount += m_DlZoneBurstCount[zoneIndex];
                        dlSymOffset       += m_DlZoneLen[zoneIndex];

                        ++zoneIndex;
                    }
                }
            }

            // The burst arrays are reused when their size already matches. The pass below writes
            // every slot as long as the counts and the inclusion conditions agree.
            if (m_DlBurstActive == null || m_DlBurstActive.Length != totalDlBurstCount)
            {
                m_DlBurstActive         = new bool[totalDlBurstCount];
                m_DlBurstAllocType      = new VsaOFDMABurstAllocType[totalDlBurstCount];
                m_DlBurstBoostLevel     = new double[totalDlBurstCount];
                m_DlBurstType           = new VsaOFDMADownlinkBurstType[totalDlBurstCount];
                m_DlBurstColorIndex     = new int[totalDlBurstCount];
                m_DlBurstModType        = new VsaOFDMADataToneModFmt[totalDlBurstCount];
                m_DlBurstModTypeWithRate= new VsaOFDMADataToneModFmtWithCR[totalDlBurstCount];
                m_DlBurstName           = new string[totalDlBurstCount];
                m_DlBurstSubchannelOffset  = new int[totalDlBurstCount];
                m_DlBurstSubchannelInterval= new int[totalDlBurstCount];
                m_DlBurstSymbolOffset     = new int[totalDlBurstCount];
                m_DlBurstSymbolInterval   = new int[totalDlBurstCount];
            }


            int burstIndex = 0;
            zoneIndex = 0;
            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                DL_Zone_Root[] dlZones = api.Repository.DownlinkDb.Zone;
                DLFP dlfp = api.Repository.DownlinkDb.Dlfp;
                // Records where this carrier's bursts begin, so the zone loop can tell how many
                // map bursts zone 0 has already taken.
                int carrierBurstStart = burstIndex;
                //
                //  Treat DL-MAP-BUrst
                //
                if(dlfp.FCH_State)
                {
                    m_DlBurstActive[burstIndex] = true;
                    m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Rect;
                    m_DlBurstBoostLevel[burstIndex] = CalcBoost(dlfp.FCH_Burst.PowerBoost);
                    m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.FCH;
                    m_DlBurstColorIndex[burstIndex] = 80;
                    PutModFmtWithCR(dlfp.FCH_Burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                    m_DlBurstName[burstIndex] = "<FCH>";
                    m_DlBurstSubchannelOffset[burstIndex] = dlfp.FCH_Burst.SubchannelOffset;
                    // The FCH geometry is fixed at a subchannel interval of 4, a symbol offset of
                    // 0 and a symbol interval of 2. Only its subchannel offset comes from the
                    // model.
                    m_DlBurstSubchannelInterval[burstIndex] = 4;
                    m_DlBurstSymbolOffset[burstIndex] = 0;
                    m_DlBurstSymbolInterval[burstIndex] = 2;

                    ++burstIndex;

                }
                
                if(dlfp.DLMAP_State != MapType.OFF)
                {
                    m_DlBurstActive[burstIndex] = true;
                    // The DL-MAP is a wrapped allocation, so its subchannel interval is 0 and its
                    // symbol interval is AssignedSlots*2. For example, 6 slots give 12.
                    m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Wrap;
                    m_DlBurstBoostLevel[burstIndex] = CalcBoost(dlfp.DLMAP_Burst.PowerBoost);
                    m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.DLMAP;
                    m_DlBurstColorIndex[burstIndex] = 79;
                    PutModFmtWithCR(dlfp.DLMAP_Burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                    // When both maps are compressed, this single burst carries both, and its name
                    // says so.
                    if(dlfp.DLMAP_State == MapType.COMPRESSED && dlfp.ULMAP_State == MapType.COMPRESSED)
                        m_DlBurstName[burstIndex] = "<DL/ULMAP>";
                    else
                        m_DlBurstName[burstIndex] = "<DLMAP>";
                    m_DlBurstSubchannelOffset[burstIndex] = dlfp.DLMAP_Burst.SubchannelOffset;
                    m_DlBurstSubchannelInterval[burstIndex] = 0;
                    m_DlBurstSymbolOffset[burstIndex] = dlfp.DLMAP_Burst.SymbolOffset;
                    m_DlBurstSymbolInterval[burstIndex] = dlfp.DLMAP_Burst.AssignedSlots * 2;

                    ++burstIndex;

                }
                
                // Written only for a NORMAL UL-MAP, which matches the counting pass. A compressed
                // UL-MAP has no burst of its own.
                if(dlfp.ULMAP_State != MapType.OFF   &&   dlfp.ULMAP_State == MapType.NORMAL)
                {
                    m_DlBurstActive[burstIndex] = true;
                    m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Rect;
                    m_DlBurstBoostLevel[burstIndex] = CalcBoost(dlfp.ULMAP_Burst.PowerBoost);
                    m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.Normal;
                    m_DlBurstColorIndex[burstIndex] = 78;
                    PutModFmtWithCR(dlfp.ULMAP_Burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                    m_DlBurstName[burstIndex] = "<ULMAP>";
                    m_DlBurstSubchannelOffset[burstIndex] = dlfp.ULMAP_Burst.SubchannelOffset;
                    m_DlBurstSubchannelInterval[burstIndex] = dlfp.ULMAP_Burst.NumOfSubchannel;
                    m_DlBurstSymbolOffset[burstIndex] = dlfp.ULMAP_Burst.SymbolOffset;
                    m_DlBurstSymbolInterval[burstIndex] = dlfp.ULMAP_Burst.NumOfSymbol;
                    
                    ++burstIndex;
                }
                
                if(dlfp.DCD_State)
                {
                    m_DlBurstActive[burstIndex] = true;
                    m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Rect;
                    m_DlBurstBoostLevel[burstIndex] = CalcBoost(dlfp.DCD_Burst.PowerBoost);
                    m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.Normal;
                    m_DlBurstColorIndex[burstIndex] = 77;
                    PutModFmtWithCR(dlfp.DCD_Burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                    m_DlBurstName[burstIndex] = "DCD";
                    m_DlBurstSubchannelOffset[burstIndex] = dlfp.DCD_Burst.SubchannelOffset;
                    m_DlBurstSubchannelInterval[burstIndex] = dlfp.DCD_Burst.NumOfSubchannel;
                    m_DlBurstSymbolOffset[burstIndex] = dlfp.DCD_Burst.SymbolOffset;
                    m_DlBurstSymbolInterval[burstIndex] = dlfp.DCD_Burst.NumOfSymbol;

                    ++burstIndex;
                }
                
                if(dlfp.UCD_State)
                {
                    m_DlBurstActive[burstIndex] = true;
                    m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Rect;
                    m_DlBurstBoostLevel[burstIndex] = CalcBoost(dlfp.UCD_Burst.PowerBoost);
                    m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.Normal;
                    m_DlBurstColorIndex[burstIndex] = 76;
                    PutModFmtWithCR(dlfp.UCD_Burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                    m_DlBurstName[burstIndex] = "UCD";
                    m_DlBurstSubchannelOffset[burstIndex] = dlfp.UCD_Burst.SubchannelOffset;
                    m_DlBurstSubchannelInterval[burstIndex] = dlfp.UCD_Burst.NumOfSubchannel;
                    m_DlBurstSymbolOffset[burstIndex] = dlfp.UCD_Burst.SymbolOffset;
                    m_DlBurstSymbolInterval[burstIndex] = dlfp.UCD_Burst.NumOfSymbol;

                    ++burstIndex;
                }


                //
                //  Treat Burst in DL-Zone
                //
                for (int zi = 0; zi < dlZones.Length; ++zi)
                {
                    DL_Zone zoneRoot = dlZones[zi].DlZone;
                    int extraburstCount = 0;
                    if(zi == 0)
                    {
                        // For zone 0, this is the number of map bursts just written for this
                        // carrier. For example, with FCH and DL-MAP it is 2, so a zone count of 3
                        // leaves 1 burst of the zone's own to write.
                        extraburstCount = burstIndex - carrierBurstStart;
                    }
                    else
                    {
                        extraburstCount = 0;
                    }
                    // A zone with no bursts, counting the map bursts, neither writes bursts nor
                    // advances zoneIndex.
                    if(zoneRoot.Burst.Length > 0 || extraburstCount > 0)
                    {
                        // For zone 0, the count includes the map bursts, hence the subtraction.
                        // For other zones it equals Burst.Length.
                        for (int bi = 0; bi < (m_DlZoneBurstCount[zoneIndex] - extraburstCount); ++bi)
                        {
                            DL_Burst burst = zoneRoot.Burst[bi];

                            m_DlBurstActive[burstIndex] = true;
                            m_DlBurstAllocType[burstIndex] = VsaOFDMABurstAllocType.Rect;
                            m_DlBurstBoostLevel[burstIndex] = CalcBoost(burst.PowerBoost);
                            m_DlBurstType[burstIndex] = VsaOFDMADownlinkBurstType.Normal;
                            // Color indices and "Burst #n" names restart at 1 in every zone,
                            // unlike the fixed indices of the map bursts.
                            m_DlBurstColorIndex[burstIndex] = bi + 1;
                            PutModFmtWithCR(burst.FECCoding, ref m_DlBurstModType[burstIndex],
                                                              ref m_DlBurstModTypeWithRate[burstIndex]);
                            m_DlBurstName[burstIndex] = String.Format("Burst #{0:D}", (bi + 1));
                            m_DlBurstSubchannelOffset[burstIndex] = burst.SubchannelOffset;
                            m_DlBurstSubchannelInterval[burstIndex] = burst.NumOfSubchannel;
                            m_DlBurstSymbolOffset[burstIndex] = burst.SymbolOffset;
                            m_DlBurstSymbolInterval[burstIndex] = burst.NumOfSymbol;
                            ++burstIndex;


                        }

                        ++zoneIndex;

                    }
                }
            }


            //  Get number of UL_zone
            if (m_UlZoneBurstCount == null || m_UlZoneBurstCount.Length != totalUlZoneCount)
            {
                // Sized to the raw uplink zone total, then trimmed after counting like the
                // downlink array.
                m_UlZoneBurstCount = new int[totalUlZoneCount];
            }

            //  Get number of UL Burst
            int totalUlBurstCount = 0;
            zoneIndex = 0;
            // Uplink symbol offsets start at 0 and accumulate across the kept zones of all
            // carriers.
            int symOffset = 0;

            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                UL_Zone_Root[] dlZones = api.Repository.UplinkDb.Zone;
                for (int zi = 0; zi < dlZones.Length; ++zi)
                {
                    // Starts from the zone's own bursts. A PUSC zone also counts fast feedback and
                    // ACK when enabled, and the first zone of a carrier adds its two ranging
                    // regions. A first PUSC zone with 2 bursts, ranging 0 on and fast feedback on
                    // therefore counts 4.
                    m_UlZoneBurstCount[zoneIndex] = dlZones[zi].UlZone.Burst.Length;

                    if (dlZones[zi].Type == UlZoneType.PUSC)
                    {
                        //
                        //  Additional burst count.
                        //
                        UL_Zone_PUSC ulzoneroot = dlZones[zi].UlZone as UL_Zone_PUSC;
                        if(zi == 0)
                        {
                            if(ulzoneroot.Ranging[0].State)
                                m_UlZoneBurstCount[zoneIndex] += 1;
                            if(ulzoneroot.Ranging[1].State)
                                m_UlZoneBurstCount[zoneIndex] += 1;
                        }
                        if(ulzoneroot.FastFeedback.State)
                            m_UlZoneBurstCount[zoneIndex] += 1;
                        if(ulzoneroot.AckRegion.State)
                            m_UlZoneBurstCount[zoneIndex] += 1;
                    }

                    if( m_UlZoneBurstCount[zoneIndex] == 0)
                    {
                        //  Remove empty zone.
                        --totalUlZoneCount;
                        --m_MapUlZoneCount[ci];
                    }
                    else
                    {
                        ++zoneIndex;
                    }
                }
            }
            // Keeps the kept-zone prefix, as on the downlink side. Subchannel rotation defaults to
            // true before the fill pass sets it for each zone.
            if( m_UlZoneBurstCount != null)
            {
                if (m_UlZoneBurstCount.Length != totalUlZoneCount)
                {
                    int[] n_CountArray = new int[totalUlZoneCount];
                    Array.Copy(m_UlZoneBurstCount, 0, n_CountArray, 0, totalUlZoneCount);
                    m_UlZoneBurstCount = n_CountArray;
                }

                m_UlZoneActive      = new bool[totalUlZoneCount];
                m_UlZoneAmcType     = new VsaOFDMAZoneAMCType[totalUlZoneCount];
                m_UlZoneIdCell      = new int[totalUlZoneCount];
                m_UlZoneGap         = new int[totalUlZoneCount];
                m_UlZoneLen         = new int[totalUlZoneCount];
                m_UlZoneLocked      = new bool[totalUlZoneCount];
                m_UlZoneName        = new string[totalUlZoneCount];
                m_UlZoneSymbolOffset= new int[totalUlZoneCount];
                m_UlZoneWrapType    = new VsaOFDMAWrapType[totalUlZoneCount];
                m_UlZoneType        = new VsaOFDMAUplinkZoneType[totalUlZoneCount];
                m_UlZoneUseSubchRotate = new bool[totalUlZoneCount];
                for(int ui=0; ui<totalUlZoneCount; ++ui)
                    m_UlZoneUseSubchRotate[ui] = true;
            }

            zoneIndex = 0;

            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                UL_Zone_Root[] dlZones = api.Repository.UplinkDb.Zone;
                for (int zi = 0; zi < dlZones.Length; ++zi)
                {
                    UL_Zone_PUSC ulPusc = dlZones[zi].UlZone as UL_Zone_PUSC;
                    // Short-circuit evaluation means ulPusc is dereferenced only for PUSC zones.
                    // The condition reproduces the counting pass's reasons for keeping a zone.
                    bool hasPlaceholder = dlZones[zi].Type == UlZoneType.PUSC
                                          && ((zi == 0 && (ulPusc.Ranging[0].State || ulPusc.Ranging[1].State))
                                              || ulPusc.FastFeedback.State || ulPusc.AckRegion.State);
                    // This keeps writes within the per-zone arrays, which are sized to the count
                    // left after empty zones were removed, and skips the empty zones.
                    if(zoneIndex < totalUlZoneCount && (dlZones[zi].UlZone.Burst.Length > 0 || hasPlaceholder))
                    {
                        m_UlZoneActive[zoneIndex]      = true;
                        m_UlZoneAmcType[zoneIndex]     = VsaOFDMAZoneAMCType.Type2_3;
                        m_UlZoneGap[zoneIndex]         = 0;
                        m_UlZoneIdCell[zoneIndex]      = dlZones[zi].UlZone.PermBase;
                        m_UlZoneLen[zoneIndex]         = dlZones[zi].UlZone.NumOfSymbol;
                        m_UlZoneLocked[zoneIndex]      = false;
                        // Named by the zone's 1-based position within its carrier, so removed
                        // zones leave gaps in the numbering.
                        m_UlZoneName[zoneIndex]        = String.Format("UL_Zone#{0:D}", (zi + 1));
                        m_UlZoneSymbolOffset[zoneIndex]= symOffset;
                        m_UlZoneWrapType[zoneIndex]    = VsaOFDMAWrapType.Sym;
                        m_UlZoneType[zoneIndex]        = PutUlZoneType(dlZones[zi].Type);

                        if (dlZones[zi].Type == UlZoneType.PUSC)
                        {
                            UL_Zone_PUSC dlZone = dlZones[zi].UlZone as UL_Zone_PUSC;
                            BriroDor.Utils.AssertUtil.DebugAssert(null, dlZone != null);
                            // PUSC zones report their own rotation setting, and every other type
                            // is written as true.
                            m_UlZoneUseSubchRotate[zoneIndex] = dlZone.SubChannelRotation;
                        }
                        else
                        {
                            m_UlZoneUseSubchRotate[zoneIndex] = true;
                        }

                        // These running sums size the uplink burst arrays and advance the next
                        // zone's symbol offset.
                        totalUlBurstCount += m_UlZoneBurstCount[zoneIndex];
                        symOffset             += m_UlZoneLen[zoneIndex];

                        ++zoneIndex;
                    }
                }
            }

            // The uplink burst arrays are reused when the size matches, and are otherwise
            // allocated at the counted total.
            if (m_UlBurstActive == null || m_UlBurstActive.Length != totalUlBurstCount)
            {
                m_UlBurstActive         = new bool[totalUlBurstCount];
                m_UlBurstAllocType      = new VsaOFDMABurstAllocType[totalUlBurstCount];
                m_UlBurstBoostLevel     = new double[totalUlBurstCount];
                m_UlBurstType           = new VsaOFDMAUplinkBurstType[totalUlBurstCount];
                m_UlBurstColorIndex     = new int[totalUlBurstCount];
                m_UlBurstModType        = new VsaOFDMADataToneModFmt[totalUlBurstCount];
                m_UlBurstModTypeWithRate= new VsaOFDMADataToneModFmtWithCR[totalUlBurstCount];
                m_UlBurstName           = new string[totalUlBurstCount];
                m_UlBurstSubchannelOffset  = new int[totalUlBurstCount];
                m_UlBurstSubchannelInterval= new int[totalUlBurstCount];
                m_UlBurstSymbolOffset     = new int[totalUlBurstCount];
                m_UlBurstSymbolInterval   = new int[totalUlBurstCount];
                m_UlBurstStcMode    = new VsaOFDMAUplinkBurstStcMode[totalUlBurstCount];
                m_UlBurstPilotPattern=new VsaOFDMAUplinkBurstPilotPattern[totalUlBurstCount];
            }


            burstIndex = 0;
            zoneIndex = 0;
            for (int ci = 0; ci < carriers.Length; ++ci)
            {
                API api = carriers[ci].body as API;
                if (api == null)
                {
                    throw new Exception("Invalid API");
                }
                UL_Zone_Root[] ulZones = api.Repository.UplinkDb.Zone;
                for (int zi = 0; zi < ulZones.Length; ++zi)
                {
                    UL_Zone_Root dlZoneRoot = ulZones[zi];
                    UL_Zone zone = dlZoneRoot.UlZone;
                    //
                    //  Treat UL-zone(Burst)
                    //
                    if(zone.Burst.Length != 0 || ulZones[zi].Type == UlZoneType.PUSC)
                    {
                        for(int bi=0; bi<zone.Burst.Length; ++bi)
                        {
                            UL_Burst burst = zone.Burst[bi];

                            m_UlBurstActive[burstIndex] = true;
                            // RECTANGLE maps to Rect and any other burst type maps to Wrap. This
                            // choice selects the geometry branch below.
                            m_UlBurstAllocType[burstIndex] = PutULBurstAllocType(burst.Bursttype);
                            m_UlBurstBoostLevel[burstIndex] = 0;
                            m_UlBurstType[burstIndex] = VsaOFDMAUplinkBurstType.Normal;
                            m_UlBurstColorIndex[burstIndex] = bi + 1;
                            PutModFmtWithCR(burst.FECCoding, ref m_UlBurstModType[burstIndex],
                                                              ref m_UlBurstModTypeWithRate[burstIndex]);
                            m_UlBurstName[burstIndex] = String.Format("Burst #{0:D}", (bi + 1));
                            // Rectangular bursts copy their geometry directly. Wrapped bursts get
                            // a subchannel interval of 0 and a symbol interval of AssignedSlots*3,
                            // so 140 slots give 420.
                            if (m_UlBurstAllocType[burstIndex] == VsaOFDMABurstAllocType.Rect)
                            {
                                m_UlBurstSubchannelOffset[burstIndex] = burst.SubchannelOffset;
                                m_UlBurstSubchannelInterval[burstIndex] = burst.NumOfSubchannel;
                                m_UlBurstSymbolOffset[burstIndex] = burst.SymbolOffset;
                                m_UlBurstSymbolInterval[burstIndex] = burst.NumOfSymbol;

                            }
                            else
                            {
                                m_UlBurstSubchannelOffset[burstIndex] = burst.SubchannelOffset;
                                m_UlBurstSubchannelInterval[burstIndex] = 0;
                                m_UlBurstSymbolOffset[burstIndex] = burst.SymbolOffset;
                                m_UlBurstSymbolInterval[burstIndex] = burst.AssignedSlots * 3;
                            }

                            // STC is SM when the burst has a collaborative partner and none
                            // otherwise. The pilot pattern is B or A.
                            m_UlBurstStcMode[burstIndex]    = PutUlBurstStcMode(burst);
                            m_UlBurstPilotPattern[burstIndex] = PutUlBurstPilotPattern(burst);
                            ++burstIndex;


                        }
                        // Ranging regions exist only in the first PUSC zone of a carrier. Each
                        // enabled one takes a slot written as inactive CDMA with BPSK at an
                        // unknown rate.
                        if(zi == 0 && ulZones[zi].Type == UlZoneType.PUSC)
                        {
                            UL_Zone_PUSC ulZone = ulZones[zi].UlZone as UL_Zone_PUSC;
                            for(int ri=0; ri<2; ++ri)
                            {
                                UL_Ranging range = ulZone.Ranging[ri];
                                if(range.State)
                                {
                                    m_UlBurstActive[burstIndex] = false;

                                    m_UlBurstAllocType[burstIndex] = PutULBurstAllocType(BurstType.RECTANGLE);
                                    m_UlBurstBoostLevel[burstIndex] = 0;
                                    m_UlBurstType[burstIndex] = VsaOFDMAUplinkBurstType.CDMA;
                                    // Placeholders use the global burst slot plus one as their
                                    // color index. A ranging region in slot 2 therefore gets color
                                    // 3.
                                    m_UlBurstColorIndex[burstIndex] = burstIndex + 1;
                                    m_UlBurstModType[burstIndex] = VsaOFDMADataToneModFmt.BPSK;
                                    m_UlBurstModTypeWithRate[burstIndex] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                                    m_UlBurstName[burstIndex] = String.Format("<Ranging>");
                                    m_UlBurstSubchannelOffset[burstIndex] = range.SubchannelOffset;
                                    m_UlBurstSubchannelInterval[burstIndex] = range.NumOfSubchannel;
                                    m_UlBurstSymbolOffset[burstIndex] = range.SymbolOffset;
                                    m_UlBurstSymbolInterval[burstIndex] = range.NumOfSymbol;

                                    m_UlBurstStcMode[burstIndex]    = VsaOFDMAUplinkBurstStcMode.None;
                                    m_UlBurstPilotPattern[burstIndex] = VsaOFDMAUplinkBurstPilotPattern.PatternA;

                                    ++burstIndex;
                                }
                            }
                        }

                        // Fast feedback and ACK are added for every PUSC zone as inactive PAPR
                        // slots with BPSK at an unknown rate, after the zone's own bursts and
                        // ranging regions.
                        if(ulZones[zi].Type == UlZoneType.PUSC)
                        {
                            UL_Zone_PUSC ulZoneRoot = zone as UL_Zone_PUSC;
                            if(ulZoneRoot.FastFeedback.State)
                            {
                                m_UlBurstActive[burstIndex] = false;

                                m_UlBurstAllocType[burstIndex] = PutULBurstAllocType(BurstType.RECTANGLE);
                                m_UlBurstBoostLevel[burstIndex] = 0;
                                m_UlBurstType[burstIndex] = VsaOFDMAUplinkBurstType.PAPR;
                                m_UlBurstColorIndex[burstIndex] = burstIndex + 1;
                                m_UlBurstModType[burstIndex] = VsaOFDMADataToneModFmt.BPSK;
                                m_UlBurstModTypeWithRate[burstIndex] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                                m_UlBurstName[burstIndex] = String.Format("<Fast Feedback>");
                                m_UlBurstSubchannelOffset[burstIndex] = ulZoneRoot.FastFeedback.SubchannelOffset;
                                m_UlBurstSubchannelInterval[burstIndex] = ulZoneRoot.FastFeedback.NumOfSubchannel;
                                m_UlBurstSymbolOffset[burstIndex] = ulZoneRoot.FastFeedback.SymbolOffset;
                                m_UlBurstSymbolInterval[burstIndex] = ulZoneRoot.FastFeedback.NumOfSymbol;

                                m_UlBurstStcMode[burstIndex]    = VsaOFDMAUplinkBurstStcMode.None;
                                m_UlBurstPilotPattern[burstIndex] = VsaOFDMAUplinkBurstPilotPattern.PatternA;

                                ++burstIndex;
                            }
                            if(ulZoneRoot.AckRegion.State)
                            {
                                m_UlBurstActive[burstIndex] = false;

                                m_UlBurstAllocType[burstIndex] = PutULBurstAllocType(BurstType.RECTANGLE);
                                m_UlBurstBoostLevel[burstIndex] = 0;
                                m_UlBurstType[burstIndex] = VsaOFDMAUplinkBurstType.PAPR;
                                m_UlBurstColorIndex[burstIndex] = burstIndex + 1;
                                m_UlBurstModType[burstIndex] = VsaOFDMADataToneModFmt.BPSK;
                                m_UlBurstModTypeWithRate[burstIndex] = VsaOFDMADataToneModFmtWithCR.BPSK_Unknown;
                                m_UlBurstName[burstIndex] = String.Format("<ACK>");
                                m_UlBurstSubchannelOffset[burstIndex] = ulZoneRoot.AckRegion.SubchannelOffset;
                                m_UlBurstSubchannelInterval[burstIndex] = ulZoneRoot.AckRegion.NumOfSubchannel;
                                m_UlBurstSymbolOffset[burstIndex] = ulZoneRoot.AckRegion.SymbolOffset;
                                m_UlBurstSymbolInterval[burstIndex] = ulZoneRoot.AckRegion.NumOfSymbol;
                                ++burstIndex;
                            }
                        }

                        // zoneIndex advances for zones with at least one burst of their own and for PUSC zones.
                        ++zoneIndex;

                    }
                }
            }

            // Publishes the results: the waveform name, the carrier count as the waveform count,
            // then each array wrapped into a list value in carrier-then-zone-then-burst order.
            paramWaveformName.Value = theAPI.Repository.WaveformName;
            paramWaveformCount.Value = carriers.Length;
            paramDLZoneCount.Value = new ListValue(m_MapDlZoneCount);
            paramULZoneCount.Value = new ListValue(m_MapUlZoneCount);
            // This parameter receives the downlink per-zone burst counts, map bursts included.
            paramUlBurstCount.Value = new ListValue(m_DlZoneBurstCount);
            paramDlZoneActive.Value = new ListValue(m_DlZoneActive);
            paramDlBurstAmcType.Value = new ListValue(m_DlZoneAmcType);
            paramDlBurstIdCell.Value = new ListValue(m_DlZoneIdCell);
            paramDlBurstIdCouple.Value = new ListValue(m_DlZoneIdCellCouple);
            paramDlBurstLen.Value = new ListValue(m_DlZoneLen);
            paramDlBurstLocked.Value = new ListValue(m_DlZoneLocked);
            paramDlBurstName.Value = new ListValue(m_DlZoneName);
            paramDlBurstPrbsId.Value = new ListValue(m_DlZonePrbsId);
            paramDlZoneSymOffset.Value = new ListValue(m_DlZoneSymbolOffset);
            paramDlBurstUseAllSc.Value = new ListValue(m_DlZoneUseAllSc);
            paramDlBurstWrapType.Value = new ListValue(m_DlZoneWrapType);
            paramDlBurstType.Value = new ListValue(m_DlZoneType);
            paramDlBurstDedicPilot.Value = new ListValue(m_DlZoneDedicatedPilots);
            paramDlBurstStcType.Value = new ListValue(m_DlZoneStcType);
            paramDlBurstStcMatrix.Value = new ListValue(m_DlZoneStcMatrix);

            paramDlBurstActive.Value    = new ListValue(m_DlBurstActive);
            paramDlBurstAlloc.Value     = new ListValue(m_DlBurstAllocType);
            paramDlBurstBoost.Value     = new ListValue(m_DlBurstBoostLevel);
            paramDlBurstType2.Value     = new ListValue(m_DlBurstType);
            paramDlBurstColor.Value     = new ListValue(m_DlBurstColorIndex);
            paramDlBurstModType.Value   = new ListValue(m_DlBurstModType);
            paramDlBurstModTypeCR.Value = new ListValue(m_DlBurstModTypeWithRate);
            paramDlBurstName2.Value     = new ListValue(m_DlBurstName);
            paramDlBurstSubchOffset.Value = new ListValue(m_DlBurstSubchannelOffset);
            paramDlBurstSubchInterval.Value = new ListValue(m_DlBurstSubchannelInterval);
            paramDlBurstSymOffset.Value = new ListValue(m_DlBurstSymbolOffset);
            paramDlBurstSymInterval.Value = new ListValue(m_DlBurstSymbolInterval);

            paramUlZoneBurstCount.Value    = new ListValue(m_UlZoneBurstCount);
            paramUlZoneActive.Value     = new ListValue(m_UlZoneActive);
            paramUlZoneAmcType.Value    = new ListValue(m_UlZoneAmcType);
            paramUlZoneIdCell.Value     = new ListValue(m_UlZoneIdCell);
            paramUlZoneGap.Value        = new ListValue(m_UlZoneGap);
            paramUlZoneLen.Value        = new ListValue(m_UlZoneLen);
            paramUlZoneLocked.Value     = new ListValue(m_UlZoneLocked);
            paramUlZoneName.Value       = new ListValue(m_UlZoneName);
            paramUlZoneSymOffset.Value  = new ListValue(m_UlZoneSymbolOffset);
            paramUlZoneWrapType.Value   = new ListValue(m_UlZoneWrapType);
            paramUlZoneType.Value       = new ListValue(m_UlZoneType);
            paramUlZoneUseSubchRotate.Value = new ListValue(m_UlZoneUseSubchRotate);

            paramUlBurstActive.Value    = new ListValue(m_UlBurstActive);
            paramUlBurstAlloc.Value     = new ListValue(m_UlBurstAllocType);
            paramUlBurstBoost.Value     = new ListValue(m_UlBurstBoostLevel);
            paramUlBurstType.Value      = new ListValue(m_UlBurstType);
            paramUlBurstColor.Value     = new ListValue(m_UlBurstColorIndex);
            paramUlBurstModType.Value   = new ListValue(m_UlBurstModType);
            paramUlBurstModTypeCR.Value = new ListValue(m_UlBurstModTypeWithRate);
            paramUlBurstName.Value      = new ListValue(m_UlBurstName);
            paramUlBurstSubchOffset.Value = new ListValue(m_UlBurstSubchannelOffset);
            paramUlBurstSubchInterval.Value = new ListValue(m_UlBurstSubchannelInterval);
            paramUlBurstSymOffset.Value = new ListValue(m_UlBurstSymbolOffset);
            paramUlBurstSymInterval.Value = new ListValue(m_UlBurstSymbolInterval);
            paramUlBurstStcMode.Value   = new ListValue(m_UlBurstStcMode);
            paramUlBurstPilotPattern.Value = new ListValue(m_UlBurstPilotPattern);


            // Reached only after every parameter has been assigned.
            return true;
        }

        /// <summary>
        /// Maps a MAC-layer downlink zone type to the analyzer's zone type. The four listed types
        /// map by name, and anything else falls back to PUSC.
        /// </summary>
        private VsaOFDMADownlinkZoneType PutDlZoneType(BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.DlZoneType src)
        {
            switch (src)
            {
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.DlZoneType.PUSC:
                    return VsaOFDMADownlinkZoneType.PUSC;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.DlZoneType.FUSC:
                    return VsaOFDMADownlinkZoneType.FUSC;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.DlZoneType.OFUSC:
                    return VsaOFDMADownlinkZoneType.OFUSC;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.DlZoneType.AMC:
                    return VsaOFDMADownlinkZoneType.AMC;

            }
            return VsaOFDMADownlinkZoneType.PUSC;
        }

        /// <summary>
        /// Only a PUSC zone with matrix A or matrix B reports two-antenna STC. Non-PUSC zones and
        /// other STC settings give none.
        /// </summary>
        private VsaOFDMADownlinkZoneStcType PutDlZoneStcType(DL_Zone zone)
        {
            DL_Zone_PUSC pusc = zone as DL_Zone_PUSC;
            if (pusc != null)
            {

                switch (pusc.StcType)
                {
                    case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.STCType.MatrixA:
                    case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.STCType.MatrixB:
                        return VsaOFDMADownlinkZoneStcType.Stc2;

                }

            }
            return VsaOFDMADownlinkZoneStcType.None;
        }

        /// <summary>
        /// A PUSC zone set to matrix B gives matrix B. Every other case, including non-PUSC zones,
        /// gives matrix A.
        /// </summary>
        private VsaOFDMADownlinkZoneStcMatrix PutDlZoneStcMatrix(DL_Zone zone)
        {
            DL_Zone_PUSC pusc = zone as DL_Zone_PUSC;
            if (pusc != null)
            {
                switch (pusc.StcType)
                {
                    case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.STCType.MatrixA:
                        return VsaOFDMADownlinkZoneStcMatrix.MatrixA;
                    case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.STCType.MatrixB:
                        return VsaOFDMADownlinkZoneStcMatrix.MatrixB;

                }

            }

            return VsaOFDMADownlinkZoneStcMatrix.MatrixA;
        }

        /// <summary>
        /// Maps uplink zone types by name, with PUSC as the fallback for anything unlisted.
        /// </summary>
        private VsaOFDMAUplinkZoneType PutUlZoneType(BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.UlZoneType src)
        {
            switch (src)
            {
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.UlZoneType.PUSC:
                    return VsaOFDMAUplinkZoneType.PUSC;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.UlZoneType.OPUSC:
                    return VsaOFDMAUplinkZoneType.OPUSC;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.UlZoneType.AMC:
                    return VsaOFDMAUplinkZoneType.AMC;

            }
            return VsaOFDMAUplinkZoneType.PUSC;
        }

        /// <summary>
        /// A burst with a non-null collaborative burst is reported as SM, and every other burst as
        /// none.
        /// </summary>
        private VsaOFDMAUplinkBurstStcMode PutUlBurstStcMode(UL_Burst burst)
        {
            VsaOFDMAUplinkBurstStcMode stcMode = VsaOFDMAUplinkBurstStcMode.None;
            if(burst.CollaborativeBurst != null)
            {
                stcMode = VsaOFDMAUplinkBurstStcMode.SM;
            }

            return stcMode;
        }

        /// <summary>
        /// Only Pattern_B maps to pattern B, and every other value gives pattern A.
        /// </summary>
        private VsaOFDMAUplinkBurstPilotPattern PutUlBurstPilotPattern(UL_Burst burst)
        {
            switch(burst.PilotPattern)
            {
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PilotPattern.Pattern_A:
                    return VsaOFDMAUplinkBurstPilotPattern.PatternA;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PilotPattern.Pattern_B:
                    return VsaOFDMAUplinkBurstPilotPattern.PatternB;
            }
            return VsaOFDMAUplinkBurstPilotPattern.PatternA;
        }


        /// <summary>
        /// Converts a boost enum into decibels, for example MINUS_9DB to -9.0. Any value without
        /// its own case gives 0.
        /// </summary>
        private double CalcBoost(BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType boostType)
        {
            double level = 0.0;
            switch (boostType)
            {
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_12DB:
                    level = -12.0;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_9DB:
                    level = -9.0;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_6DB:
                    level = -6;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.MINUS_3DB:
                    level = -3;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.ZERO:
                    level = 0;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.PLUS_3DB:
                    level =3;
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.PowerBoostType.PLUS_6DB:
                    level = 6;
                    break;
                default:
                    level = 0;
                    break;
            }
            return level;
        }

        /// <summary>
        /// Parses an FEC string by substring matching, and the first matching family wins: QPSK,
        /// then "16" with "QAM", then "64" with "QAM". Within a family, "1/2" is checked first. So
        /// "16QAM 3/4" gives QAM16 and QAM16_3_4, while "64QAM Raw" gives QAM64 and QAM64_Unknown.
        /// A string matching no family leaves both refs unchanged, and a null string makes
        /// Regex.IsMatch throw.
        /// </summary>
        private void PutModFmtWithCR(string src, ref VsaOFDMADataToneModFmt dest, ref VsaOFDMADataToneModFmtWithCR destWithCR )
        {
            if( Regex.IsMatch(src, "QPSK") == true)
            {
                dest = VsaOFDMADataToneModFmt.QPSK;
                destWithCR = VsaOFDMADataToneModFmtWithCR.QPSK_Unknown;

                if (Regex.IsMatch(src, "1/2") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QPSK_1_2;
                }
                else if (Regex.IsMatch(src, "3/4") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QPSK_3_4;
                }


            }
            else if (Regex.IsMatch(src, "16") == true &&
                     Regex.IsMatch(src, "QAM") == true)
            {
                dest = VsaOFDMADataToneModFmt.QAM16;
                destWithCR = VsaOFDMADataToneModFmtWithCR.QAM16_Unknown;
                if (Regex.IsMatch(src, "1/2") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QAM16_1_2;
                }
                else if (Regex.IsMatch(src, "3/4") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QAM16_3_4;
                }

            }
            else if (Regex.IsMatch(src, "64") == true &&
                     Regex.IsMatch(src, "QAM") == true)
            {
                dest = VsaOFDMADataToneModFmt.QAM64;
                destWithCR = VsaOFDMADataToneModFmtWithCR.QAM64_Unknown;
                if (Regex.IsMatch(src, "1/2") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QAM64_1_2;
                }
                else if (Regex.IsMatch(src, "2/3") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QAM64_2_3;
                }
                else if (Regex.IsMatch(src, "3/4") == true)
                {
                    destWithCR = VsaOFDMADataToneModFmtWithCR.QAM64_3_4;
                }
            }
        }

        /// <summary>
        /// Only RECTANGLE maps to Rect, and every other burst type maps to Wrap.
        /// </summary>
        private VsaOFDMABurstAllocType PutULBurstAllocType(BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.BurstType src)
        {
            if (src == BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.BurstType.RECTANGLE)
            {
                return VsaOFDMABurstAllocType.Rect;
            }
            else
            {
                return VsaOFDMABurstAllocType.Wrap;
            }
        }

        /// <summary>
        /// Largest subchannel count for a downlink zone. Integer arithmetic truncates, and any zone
        /// type or FFT size without a case returns 1.
        /// </summary>
        private int GetDlMaxNumOfSubch(DlZoneType zoneType, int fftSize, int subchBitMask, bool useAllSc)
        {
            int numOfSubch = 1;

            switch (zoneType)
            {
                case DlZoneType.PUSC:

                    if (useAllSc == true)
                    {
                        // Scales 60 by FFT size over 2048. For example, 2048 gives 60, 1024 gives
                        // 30 and 512 gives 15, while 128 is set to 3 below.
                        numOfSubch = (int)(60 * fftSize / 2048);

                        if (fftSize == 128)
                        {
                            numOfSubch = 3;
                        }
                    }
                    else
                    {
                        // Counts the set bits in two groups of the mask: bits 0x10, 0x04 and 0x01
                        // in one, and bits 0x20, 0x08 and 0x02 in the other. Each group therefore
                        // gives 0 to 3.
                        int subchCount_BaseOf6 = ((subchBitMask & 0x10) == 0 ? 0 : 1)
                                               + ((subchBitMask & 0x04) == 0 ? 0 : 1)
                                               + ((subchBitMask & 0x01) == 0 ? 0 : 1);
                        int subchCount_BaseOf5 = ((subchBitMask & 0x20) == 0 ? 0 : 1)
                                               + ((subchBitMask & 0x08) == 0 ? 0 : 1)
                                               + ((subchBitMask & 0x02) == 0 ? 0 : 1);

                        // Weights per FFT size: 12 and 8 at 2048, 6 and 4 at 1024, and only the
                        // first group counts at 512 (times 5) and at 128 (times 1). For example,
                        // mask 0x3F at 2048 gives 3*12 + 3*8 = 60.
                        switch (fftSize)
                        {
                            case 2048:
                                numOfSubch = 12 * subchCount_BaseOf6
                                             + 8 * subchCount_BaseOf5;
                                break;
                            case 1024:
                                numOfSubch = 6 * subchCount_BaseOf6
                                             + 4 * subchCount_BaseOf5;
                                break;

                            case 512:
                                numOfSubch = 5 * subchCount_BaseOf6;
                                break;

                            case 128:
                                numOfSubch = subchCount_BaseOf6;
                                break;
                        }

                    }

                    break;
                case DlZoneType.FUSC:
                    // FUSC scales 32 by FFT size, so 1024 gives 16. AMC below scales 96, so 1024
                    // gives 48.
                    numOfSubch = (int)(32 * fftSize / 2048);
                    break;
                case DlZoneType.AMC:
                    numOfSubch = (int)(96 * fftSize / 2048);
                    break;

            }

            return numOfSubch;
        }

        /// <summary>
        /// Largest subchannel count for an uplink zone. Types without a case return 1.
        /// </summary>
        private int GetUlMaxNumOfSubch(UlZoneType zoneType, int fftSize)
        {
            int numOfSubch = 1;

            switch (zoneType)
            {
                case UlZoneType.PUSC:
                    switch (fftSize)
                    {
                        case 2048:
                            // PUSC scales 70 by FFT size, so 2048 gives 70 and 1024 gives 35. 512
                            // and 128 are fixed at 17 and 4, and other sizes use the formula.
                            numOfSubch = (int)(70 * fftSize / 2048);
                            break;
                        case 1024:
                            numOfSubch = (int)(70 * fftSize / 2048);
                            break;

                        case 512:
                            numOfSubch = 17;
                            break;

                        case 128:
                            numOfSubch = 4;
                            break;

                        default:
                            numOfSubch = (int)(70 * fftSize / 2048);
                            break;
                    }
                    break;

                case UlZoneType.OPUSC:
                case UlZoneType.AMC:
                    // OPUSC and AMC scale 96 by FFT size, so 512 gives 24.
                    numOfSubch = (int)(96 * fftSize / 2048);
                    break;
            }

            return numOfSubch;
        }

        /// <summary>
        /// Builds an FEC string with no code rate, so PutModFmtWithCR turns it into an Unknown
        /// rate. For example, "QPSK Raw" gives QPSK_Unknown. Unlisted modulations are treated as
        /// QPSK.
        /// </summary>
        private string GetFECCoding(BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.ModulationType modulation)
        {
            string coding = "";
            switch(modulation)
            {
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.ModulationType.QPSK:
                    coding = "QPSK Raw";
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.ModulationType.QAM16:
                    coding = "16QAM Raw";
                    break;
                case BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.ModulationType.QAM64:
                    coding = "64QAM Raw";
                    break;
                default:
                    coding = "QPSK Raw";
                    break;

            }
            return coding;

        }

        /// <summary>
        /// A path starting with two backslashes, or with ':' as its second character, is left as it
        /// is. Anything else gets AutoFileDirectory and a backslash in front, so "map1.scp" becomes
        /// that folder plus "\map1.scp". The name must be at least two characters long, or
        /// Substring throws.
        /// </summary>
        private void PrependDefaultPath(ref string fileName)
        {
            bool isRelativePath = true;

            //Concrete Path ?
            string temp = fileName.Substring(0, 2);
            if (temp.Equals(@"\\"))
            {
                isRelativePath = false;
            }

            // Takes the second character of the two just read, which is the position of a drive
            // letter's colon.
            temp = temp.Substring(1, 1);
            if (temp == ":")
            {
                isRelativePath = false;
            }

            //to absolute path.
            if (isRelativePath == true)
            {
                // The default folder comes from the base class, and the joined path replaces the
                // caller's string through the ref parameter.
                string mainPath = AutoFileDirectory;
                fileName = mainPath + "\\" + fileName;
            }

        }

        #endregion
    }
}
