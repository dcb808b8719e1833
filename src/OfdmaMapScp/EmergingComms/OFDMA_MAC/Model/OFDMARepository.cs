/*
 * Holds the configuration model for an OFDMA signal, with each object built by its constructor in
 * a usable default state. OFDMARepository gathers signal, frame, reference-spec and channel
 * settings together with a Downlink and an Uplink database. The uplink side is a list of zones
 * (PUSC, OPUSC, AMC, Sounding) that own bursts, HARQ sub-bursts, MAC PDUs, fast-feedback,
 * acknowledgement and ranging regions and sounding symbols. UL_Zone_Root pairs an untyped zone
 * object with its UlZoneType and converts it to and from XML, and Uplink.Copy uses that round trip
 * so a copy owns its own zone objects. OFDMARepository.Copy assigns its scalar settings directly
 * and hands the nested databases and channels to their own Copy methods, and BaseAPI supplies an
 * empty SerializedRepository for derived classes.
 */
#define TRACE
using System;
using System.Text;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region CLASS

    #region OFDMA

    /// <summary>
    /// Top-level settings object; every nested database and channel is created in the constructor
    /// so that Copy can copy into existing instances instead of replacing them.
    /// </summary>
    [Serializable]
    public class OFDMARepository
    {
        #region FIELD
        public bool State = true;

        #region DL
        public int OversamplingRatio = 2;
        public int FFTSize = 1024;
        public decimal Bandwidth = 10000000;
        public FsPerBWType FsPerBW = FsPerBWType.FsPerBW_28_25;
        
        public decimal FreqOffset;
        public decimal Power;
        public OversampleRatioType OversampleType;
        public decimal InitialPhase;

        
        #endregion

        #region MAPS
        public int FrameOffset;
        public bool FrameIncrement = true;
        #endregion

        #region STC
        public MACCRCOrderType MACCRCOrder;
        #endregion

        #region Reference Specialization
        public ReferenceSpecType ReferenceSpec = ReferenceSpecType.COR1_D5;
        public PRBSMethodType PRBSMethod = PRBSMethodType.D3;
        #endregion
        #region STC
        public STCOutputType STCOutput;
        #endregion
        #region Channel
        public ChannelType ChannelType = ChannelType.Mobile;
        public decimal ChannelCarrierFrequency = 1000000000;
        public MimoITUChannel MimoChannel;
        public MimoITUChannel SecondMimoChannel;
        public bool ChannelState;        
        public int MsAntennaNum = 1;
        #endregion
      
        #region MULTI INSTRUMENT
        public bool IsMultiInstrument;
        #endregion
        #endregion

        #region INTERNAL FIELD
        public ChConfigSet ConfigurationSet;
        #endregion

        #region NEW FIELD DLMAPs, ULGP
        public Downlink DownlinkDb;
        public Uplink UplinkDb;
        #endregion
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Creates the four nested objects that Copy writes into; if any of them is later set to
        /// null on either side, Copy throws at the matching nested Copy call.
        /// </summary>
        public OFDMARepository()
        {
            DownlinkDb = new Downlink();
            UplinkDb = new Uplink();
            MimoChannel = new MimoITUChannel();
            SecondMimoChannel = new MimoITUChannel();
        }
        #endregion
        #region public method
        /// <summary>
        /// Sets PRBSMethod and MACCRCOrder to the pair tied to the current ReferenceSpec,
        /// overwriting whatever was there. For the default COR1_D5 this gives PRBS D3 with
        /// MSB_FIRST, while COR1_D2 gives D2 with LSB_FIRST. A ReferenceSpec value not listed in
        /// the switch leaves both fields unchanged.
        /// </summary>
        internal void coupleReferenceSpec()
        {
            switch (ReferenceSpec)
            {
                case ReferenceSpecType.COR1_D2:
                    {
                        PRBSMethod = PRBSMethodType.D2;
                        MACCRCOrder = MACCRCOrderType.LSB_FIRST;
                        break;
                    }
                case ReferenceSpecType.COR1_D3:
                    {
                        PRBSMethod = PRBSMethodType.D3;
                        MACCRCOrder = MACCRCOrderType.LSB_FIRST;
                        break;
                    }
                case ReferenceSpecType.COR1_D5:
                    {
                        PRBSMethod = PRBSMethodType.D3;
                        MACCRCOrder = MACCRCOrderType.MSB_FIRST;
                        break;
                    }
            }
        }
        /// <summary>
        /// Makes this repository match src, with the nested downlink, uplink and both MIMO channels
        /// copied first into the objects this instance already owns. PRBSMethod and MACCRCOrder are
        /// taken straight from src and coupleReferenceSpec is not called, so the copy keeps
        /// whatever pairing src had, even one that does not match its ReferenceSpec.
        /// </summary>
        public void Copy(OFDMARepository src)
        {
            DownlinkDb.Copy(src.DownlinkDb);
            UplinkDb.Copy(src.UplinkDb);
            this.State = src.State;
            this.ConfigurationSet = src.ConfigurationSet;
            this.OversamplingRatio = src.OversamplingRatio;
            this.FreqOffset = src.FreqOffset;
            this.Power = src.Power;
            this.OversampleType = src.OversampleType;
            this.InitialPhase = src.InitialPhase;
            this.FFTSize = src.FFTSize;
            this.Bandwidth = src.Bandwidth;
            this.FsPerBW = src.FsPerBW;
            this.FrameOffset = src.FrameOffset;
            FrameIncrement = src.FrameIncrement;
            this.ReferenceSpec = src.ReferenceSpec;
            this.MACCRCOrder = src.MACCRCOrder;
            this.PRBSMethod = src.PRBSMethod;
            this.STCOutput = src.STCOutput;
            this.ChannelState = src.ChannelState;
            this.ChannelType = src.ChannelType;
            this.ChannelCarrierFrequency = src.ChannelCarrierFrequency;
            MsAntennaNum = src.MsAntennaNum;
            this.MimoChannel.Copy(src.MimoChannel);
            this.SecondMimoChannel.Copy(src.SecondMimoChannel);
            this.IsMultiInstrument = src.IsMultiInstrument;
        }
        #endregion
    }
    #endregion

    #region DL

    #region BASE

    #region DL SUB MAP BASE
    /// <summary>
    /// A downlink burst that also carries an index, an on/off state and the index of the zone it
    /// belongs to; its burst geometry comes from the DL_Burst base.
    /// </summary>
    public class SUB_DL_UL_MAP : DL_Burst
    {
        #region SubDL_UL_MAP
        public int Index;
        public bool State;
        public int ZoneIndex;
        #endregion
        #region Publics
        /// <summary>
        /// The parameterless form chains to the typed constructor with WRAPPED_SUBCH, so a default
        /// sub-map burst is wrapped by subchannel.
        /// </summary>
        public SUB_DL_UL_MAP() : this(BurstType.WRAPPED_SUBCH)
        { }
        public SUB_DL_UL_MAP(BurstType type) : base(type)
        {
        }
        public SUB_DL_UL_MAP(int index, BurstType type)
            : base(type)
        {
            Index = index;
        }
        /// <summary>
        /// Copies the inherited DL_Burst fields first and then the three sub-map fields of this
        /// class.
        /// </summary>
        public void Copy(SUB_DL_UL_MAP src)
        {
            base.Copy((DL_Burst)src);
            Index = src.Index;
            State = src.State;
            ZoneIndex = src.ZoneIndex;
        }
        #endregion
    }
    #endregion
    #endregion
    #endregion

    #region DL
    #region Data and Burst
    #region ABSTRACT
    /// <summary>
    /// Shared fields of a downlink HARQ sub-burst; subclasses set HARQMode to their own mode in
    /// their constructors.
    /// </summary>
    public abstract class DL_HARQ_SubBurst
    {
        public int AI_SN;
        public int ACID;
        public bool ACKDisable;
        public RepetitionType Repetition;
        public HARQMode HARQMode;
        public bool DIUCIndicator = true;
        public string FECCoding = "QPSK (CC) 1/2";
        public MAC_PDU[] MacPdu;
        public int BasicCID = 0;

        #region Constructor
        /// <summary>
        /// Every sub-burst starts with exactly one default MAC_PDU, so MacPdu[0] is present after
        /// construction.
        /// </summary>
        protected DL_HARQ_SubBurst()
        {
            this.MacPdu = new MAC_PDU[1];
            MacPdu[0] = new MAC_PDU();
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so MacPdu already exists before the
        /// connection, ACID, AI_SN and ACK settings are assigned.
        /// </summary>
        protected DL_HARQ_SubBurst(string dataType, int bcid, int acid, int ai_sn, bool ackDisable)
            : this()
        {
            BasicCID = bcid;
            ACID = acid;
            ACKDisable = ackDisable;
            AI_SN = ai_sn;
        }
        #endregion
    }
    #endregion

    #region DL BURST CLASS
    #region DL HARQ CHASE SUB BURST CLASS
    /// <summary>
    /// Chase-combining downlink sub-burst; both constructors fix HARQMode to Chase_HARQ, and
    /// Duration starts at 7 unless the second constructor supplies another value.
    /// </summary>
    public class DL_HARQ_Chase_SubBurst : DL_HARQ_SubBurst
    {
        public bool CQIControl;
        public int Duration = 7;
        public int Duration_D;
        public int AllocationIndex;
        public int Period;
        public int FrameOffset;
        public bool DedicatedDlControl;
        public int NumberOfSDMALyaer;

        public DL_HARQ_Chase_SubBurst()
        {
            HARQMode = HARQMode.Chase_HARQ;
        }

        public DL_HARQ_Chase_SubBurst(string dataType, int cid, int acid, int ai_sn, bool ackDisable, int duration)
            : base(dataType, cid, acid, ai_sn, ackDisable)
        {
            Duration = duration;
            HARQMode = HARQMode.Chase_HARQ;
        }
    }
    #endregion

    /// <summary>
    /// Downlink burst that carries an array of HARQ sub-bursts together with its RCID type and HARQ
    /// mode.
    /// </summary>
    public class DL_HARQ_Burst : DL_Burst
    {
        public RCIDType RCIDType;
        public HARQMode HARQMode;
        public DL_HARQ_SubBurst[] SubBurst;
        #region Constructor
        public DL_HARQ_Burst()
            : this(BurstType.RECTANGLE, HARQMode.Chase_HARQ)
        {
        }
        /// <summary>
        /// Allocates a single sub-burst slot and fills it only for Chase_HARQ; for any other mode
        /// the slot stays null, and NumberOfAckChannel would then throw when it reads that element.
        /// </summary>
        public DL_HARQ_Burst(BurstType type, HARQMode mode)
            : base(type)
        {
            this.SubBurst = new DL_HARQ_SubBurst[1];
            switch (mode)
            {
                case HARQMode.Chase_HARQ:
                    {
                        SubBurst[0] = new DL_HARQ_Chase_SubBurst();
                        break;
                    }
            }
            this.HARQMode = mode;
        }
        public DL_HARQ_Burst(BurstType type, RCIDType rcidType, HARQMode harqMode)
            : this(type, harqMode)
        {
            RCIDType = rcidType;
            HARQMode = harqMode;
        }
        #endregion

        #region internal properties
        /// <summary>
        /// Equals the array length, so null slots are counted as sub-bursts.
        /// </summary>
        internal int NumberOfSubBurst
        {
            get { return this.SubBurst.Length; }
        }
        /// <summary>
        /// Counts the sub-bursts whose ACK is enabled. For example, three sub-bursts with
        /// ACKDisable false, true, false give 2.
        /// </summary>
        internal int NumberOfAckChannel
        {
            get
            {
                int count = 0;
                foreach (DL_HARQ_SubBurst b in SubBurst)
                {
                    if (!b.ACKDisable)
                        count++;
                }
                return count;
            }
        }
        #endregion

        /// <summary>
        /// Copies the DL_Burst fields and then RCIDType and HARQMode.
        /// </summary>
        public void Copy(DL_HARQ_Burst src)
        {
            base.Copy((DL_Burst)src);
            this.RCIDType = src.RCIDType;
            this.HARQMode = src.HARQMode;
        }
    }
    #endregion
    #endregion
    #endregion

    #region UL

    #region UL BASE
    #region UL TSC BASE
    /// <summary>
    /// Uplink burst with its connection, power offset, pilot pattern and sub-map location; a
    /// default burst is wrapped by symbol and starts with BasicCID 1.
    /// </summary>
    public class UL_Burst : Burst_Base
    {
        #region UL_Burst
        public int BasicCID = 1;
        public decimal PowerOffset;
        public PilotPattern PilotPattern = PilotPattern.Normal;
        /// <summary>
        /// Holds another UL_Burst of the same kind; it is null unless assigned.
        /// </summary>
        public UL_Burst CollaborativeBurst;
        public SubMapLocation SubMapLocation;
        #endregion
        #region Publics
        public UL_Burst() : this(BurstType.WRAPPED_SYMBOL)
        { }
        public UL_Burst(BurstType type)
            : base(type)
        { }
        #endregion
    }
    #endregion
    #endregion

    #region FFB/ACK
    /// <summary>
    /// Fast-feedback region placed by a symbol and subchannel window; it starts with no feedback
    /// bursts and State false.
    /// </summary>
    public class UL_Ffb
    {
        public UL_Ffb_Burst[] Burst;
        public bool State;
        public int SymbolOffset;
        public int NumOfSymbol = 3;
        public int NumOfSubchannel = 29;
        public int SubchannelOffset = 6;

        #region Publics
        public UL_Ffb()
        {
            Burst = new UL_Ffb_Burst[0];
        }
        #endregion
    }
    /// <summary>
    /// Acknowledgement region that reuses the feedback layout. The base constructor runs first, and
    /// this constructor then replaces the window with 8 subchannels from offset 27 and replaces the
    /// empty burst array.
    /// </summary>
    public class UL_Ack : UL_Ffb
    {
        #region Publics
        public UL_Ack()
        {
            NumOfSubchannel = 8;
            SubchannelOffset = 27;
            // The field is typed UL_Ffb_Burst[] but now holds a UL_Ack_Channel[]; through array
            // covariance, storing a plain UL_Ffb_Burst into such an array throws
            // ArrayTypeMismatchException.
            Burst = new UL_Ack_Channel[0];
        }
        #endregion
    }
    /// <summary>
    /// One feedback allocation; the parameterless constructor keeps FFB_ENHANCED, and subclasses
    /// choose another type through the second constructor.
    /// </summary>
    public class UL_Ffb_Burst
    {
        public FFBType FFBtype = FFBType.FFB_ENHANCED;
        public int Location = 1;
        public int Duration = 1;
        public int Payload;
        public decimal PowerOffset;
        public int BCID;
        public int Period;
        public int FrameOffset;
        #region Publics
        public UL_Ffb_Burst()
        {
        }
        public UL_Ffb_Burst(FFBType ffbType)
        {
            FFBtype = ffbType;
        }
        #endregion
    }
    /// <summary>
    /// Acknowledgement channel, a feedback burst whose type is fixed to ACK.
    /// </summary>
    public class UL_Ack_Channel : UL_Ffb_Burst
    {
        #region Publics
        public UL_Ack_Channel()
            : base(FFBType.ACK)
        {
        }
        #endregion
    }
    #endregion

    #region Ranging
    /// <summary>
    /// Ranging region with its own symbol and subchannel window and ranging method; it starts with
    /// no ranging bursts.
    /// </summary>
    public class UL_Ranging
    {
        public UL_Ranging_Burst[] Burst;
        public bool State;
        public int SymbolOffset;
        public int SubchannelOffset;
        public int NumOfSymbol = 3;
        public int NumOfSubchannel = 6;
        public RangingMethod Rangingmethod;
        #region Publics
        public UL_Ranging()
        {
            Burst = new UL_Ranging_Burst[0];
        }
        #endregion
    }
    public class UL_Ranging_Burst
    {
        public int CodeNumber;
        public int Location;
        public decimal TimingOffset;
        public decimal PowerOffset;

        #region Publics
        public UL_Ranging_Burst()
        {
        }
        #endregion
    }
    #endregion
    #endregion

    #region Zone
    #region Base
    /// <summary>
    /// Common part of every uplink zone. Subclasses set NumOfSymbol and Burst, because the
    /// protected constructor leaves Burst null and NumOfSymbol zero.
    /// </summary>
    public abstract class UL_Zone
    {
        public UL_Burst[] Burst;
        public int NumOfSymbol;
        public int PermBase;
        public bool AutoAllocation = true;

        #region Publics
        protected UL_Zone()
        {
        }
        #endregion
    }
    #endregion

    #region AMC
    /// <summary>
    /// AMC zone that starts with 3 symbols, the AMC_2by3 type and one burst wrapped by symbol.
    /// </summary>
    public class UL_Zone_AMC : UL_Zone
    {
        public AMCType AMCtype = AMCType.AMC_2by3;

        #region Publics
        public UL_Zone_AMC()
        {
            NumOfSymbol = 3;
            Burst = new UL_Burst[1];
            Burst[0] = new UL_Burst(BurstType.WRAPPED_SYMBOL);
        }
        #endregion
    }
    #endregion

    #region PUSC
    /// <summary>
    /// PUSC zone; besides the data burst it owns two ranging regions, a fast-feedback region and an
    /// acknowledgement region, all created here.
    /// </summary>
    public class UL_Zone_PUSC : UL_Zone
    {
        public UL_Ranging[] Ranging;
        public UL_Ffb FastFeedback;
        public UL_Ack AckRegion;
        public bool SubChannelRotation = true;

        #region Publics
        public UL_Zone_PUSC()
        {
            NumOfSymbol = 3;
            Burst = new UL_Burst[1];
            Burst[0] = new UL_Burst(BurstType.WRAPPED_SYMBOL);
            // Two ranging regions split the zone's 3 symbols: Ranging[0] (INITIAL_2) covers
            // symbols 0 and 1, with offset 0 and 2 symbols, and Ranging[1] (BWREQUEST_1) covers
            // symbol 2, with offset 2 and 1 symbol.
            Ranging = new UL_Ranging[2];
            for (int i = 0; i < Ranging.Length; i++)
            {
                Ranging[i] = new UL_Ranging();
            }

            Ranging[0].Rangingmethod = RangingMethod.INITIAL_2;
            Ranging[1].Rangingmethod = RangingMethod.BWREQUEST_1;
            Ranging[0].NumOfSymbol = 2;
            Ranging[1].NumOfSymbol = 1;
            Ranging[0].SymbolOffset = 0;
            Ranging[1].SymbolOffset = 2;

            FastFeedback = new UL_Ffb();
            AckRegion = new UL_Ack();
        }
        #endregion
    }
    #endregion

    #region OPUSC
    /// <summary>
    /// OPUSC zone that starts with 3 symbols and one burst wrapped by symbol.
    /// </summary>
    public class UL_Zone_OPUSC : UL_Zone
    {
        #region Publics
        public UL_Zone_OPUSC()
        {
            NumOfSymbol = 3;
            Burst = new UL_Burst[1];
            Burst[0] = new UL_Burst(BurstType.WRAPPED_SYMBOL);
        }
        #endregion
    }
    #endregion
    #endregion
    #region UL Burst

    #region UL HARQ SUB BURST CLASS

    #region ABSTRACT
    /// <summary>
    /// Shared fields of an uplink HARQ sub-burst; like the downlink form, it starts with one
    /// default MAC_PDU, and subclasses set HARQMode.
    /// </summary>
    public abstract class UL_HARQ_SubBurst
    {
        public int AI_SN;
        public int ACID;
        public bool ACKDisable;
        public RepetitionType Repetition;
        public HARQMode HARQMode;
        public string FECCoding = "QPSK (CC) 1/2";
        public MAC_PDU[] MacPdu;
        public int BasicCID = 0;

        #region Constructor
        protected UL_HARQ_SubBurst()
        {
            this.MacPdu = new MAC_PDU[1];
            MacPdu[0] = new MAC_PDU();
        }
        /// <summary>
        /// Chains to the parameterless constructor so MacPdu exists before the identifiers and the
        /// ACK flag are set.
        /// </summary>
        protected UL_HARQ_SubBurst(int bcid, int acid, int ai_sn, bool ackDisable)
            : this()
        {
            BasicCID = bcid;
            ACID = acid;
            AI_SN = ai_sn;
            ACKDisable = ackDisable;
        }
        #endregion
    }
    #endregion
    #region UL HARQ CHASE SUB BURST CLASS
    /// <summary>
    /// Chase-combining uplink sub-burst; both constructors fix HARQMode to Chase_HARQ, and Duration
    /// defaults to 7.
    /// </summary>
    public class UL_HARQ_Chase_SubBurst : UL_HARQ_SubBurst
    {
        public bool DedicatedUlControl;
        public int Duration = 7;
        public int NumberOfSDMALyaer;
        public PilotPatternSounding PilotPattern;
        public UL_HARQ_Chase_SubBurst()
        {
            HARQMode = HARQMode.Chase_HARQ;
        }
        public UL_HARQ_Chase_SubBurst(int bcid, int acid, int ai_sn, bool ackDisable, int duration)
            : base(bcid, acid, ai_sn, ackDisable)
        {
            Duration = duration;
            HARQMode = HARQMode.Chase_HARQ;
        }
    }
    #endregion

    /// <summary>
    /// Uplink burst that carries HARQ sub-bursts; it can sit in a zone's UL_Burst array, which is
    /// why the zone serializers list it as an extra type.
    /// </summary>
    public class UL_HARQ_Burst : UL_Burst
    {
        public HARQMode HARQMode;
        public RCIDType RCIDType;
        public bool AllocationStartIndicator;
        public UL_HARQ_SubBurst[] SubBurst;

        #region Constructor
        public UL_HARQ_Burst()
            : this(BurstType.WRAPPED_SYMBOL, HARQMode.Chase_HARQ)
        {
        }
        /// <summary>
        /// Same pattern as the downlink burst: one slot, filled only for Chase_HARQ and left null
        /// for any other mode.
        /// </summary>
        public UL_HARQ_Burst(BurstType type, HARQMode mode)
            : base(type)
        {
            this.SubBurst = new UL_HARQ_SubBurst[1];
            switch (mode)
            {
                case HARQMode.Chase_HARQ:
                    {
                        SubBurst[0] = new UL_HARQ_Chase_SubBurst();
                        break;
                    }
            }
            this.HARQMode = mode;
        }
        /// <summary>
        /// Chains to the two-argument constructor for the sub-burst array, then records the RCID
        /// type and the allocation start flag.
        /// </summary>
        public UL_HARQ_Burst(BurstType type, HARQMode mode, RCIDType rcid, bool allocStart)
            : this(type, mode)
        {
            AllocationStartIndicator = allocStart;
            this.RCIDType = rcid;
        }
        #endregion

        #region internal properties
        internal int NumberOfSubBurst
        {
            get { return this.SubBurst.Length; }
        }
        #endregion
    }

    #endregion
    #endregion
    #region MAC PDU, MAP SUB HEADER and Signal Definition
    /// <summary>
    /// One MAC PDU description; the default is a 32-byte PN9 payload in MAC_CRC mode on CID 0.
    /// </summary>
    public class MAC_PDU
    {
        public int CID = 0;
        public string DataType = "PN9";
        public int LengthBytes = 32;
        public MACPDUModeType MACPDUMode = MACPDUModeType.MAC_CRC;
        #region Constructors
        public MAC_PDU()
        {
        }

        public MAC_PDU(string dataType, int lengthBytes, MACPDUModeType macpduMode, int cid)
        {
            this.DataType = dataType;
            this.LengthBytes = lengthBytes;
            this.MACPDUMode = macpduMode;
            this.CID = cid;
        }
        #endregion
    }
    #endregion

    #region SOUNDING
    /// <summary>
    /// Sounding zone; it has no data bursts (an empty array, not null) and instead lists sounding
    /// symbols, each with its own per-CID settings.
    /// </summary>
    public class UL_Zone_Sounding : UL_Zone
    {
        public bool SoundingCommandIE;
        public SoundingType SoundingType;
        public bool SendSoundingReportFlag;
        public bool SoundingRelevanceFlag;
        public int SoundingRelevance;
        public SoundingFeedbackType IncludeAdditionalFeedback;
        public int ShiftValue;
        public UL_Sounding_Symbol[] SoundingSymbols;
        public UL_Zone_Sounding()
            : this(SoundingType.TypeA)
        {

        }
        /// <summary>
        /// The default zone is TypeA with one symbol, and that symbol holds one sounding symbol
        /// whose separability is All.
        /// </summary>
        public UL_Zone_Sounding(SoundingType type)
            : base()
        {
            Burst = new UL_Burst[0];
            this.SoundingType = type;
            NumOfSymbol = 1;
            SoundingSymbols = new UL_Sounding_Symbol[1];
            SoundingSymbols[0] = new UL_Sounding_Symbol(OFDMA_MAC.SeparabilityType.All);
        }
    }
    /// <summary>
    /// Settings of one sounding symbol; each instance starts with one default CID entry in
    /// SymbolsCIDs.
    /// </summary>
    public class UL_Sounding_Symbol
    {
        public SeparabilityType SeparabilityType;
        public AllocationModeType AllocationMode;
        public MaxCyclicShiftType MaxCyclicShiftIndexP = MaxCyclicShiftType.P32;
        public DecimationValueType DecimationValueD = DecimationValueType.D32;
        public int StartingFrequencyBands;
        public int NumOfFrequencyBands = 48;
        public int BandBitMap = 4095;
        public int OccupiedBands = 48;
        public bool DecimationOffsetRandomization;
        public UL_Sounding_CID[] SymbolsCIDs;
        public UL_Sounding_Symbol()
            : this(SeparabilityType.All)
        {
        }
        public UL_Sounding_Symbol(SeparabilityType separabilityType)
        {
            this.SeparabilityType = separabilityType;
            SymbolsCIDs = new UL_Sounding_CID[1];
            SymbolsCIDs[0] = new UL_Sounding_CID();
        }
    }
    /// <summary>
    /// Per-connection sounding settings; the defaults are a one-frame periodicity and a zero power
    /// offset.
    /// </summary>
    public class UL_Sounding_CID
    {
        public int CID;
        public PeriodicityType Periodicity = PeriodicityType.frame_1;
        public PowerAssignmentMethodType PowerAssignmentMethod;
        public bool PowerBoost;
        public bool MultiAntennaFlag;
        public decimal PowerOffset = 0.0M;
        public int SoundingRelevance;
        public int CyclicTimeShiftIndexM;
        public int DecimationOffsetD;
        public bool UsingSameSymbolForAdditionalFeedback;
        public UL_Sounding_CID()
        {
        }
    }
    #endregion
    #region ZONE DATBASE

    /// <summary>
    /// Pairs an uplink zone object with its UlZoneType. The Type field decides which cast, which
    /// serializer and which extra types every member below uses, so Type and m_db must agree.
    /// </summary>
    public class UL_Zone_Root
    {

        #region U/L FRAME DATABASE
        public UlZoneType Type;
        /// <summary>
        /// Left out of direct XML serialization. The zone content travels instead as the
        /// SerializedRepository string, which XmlSerializer writes because it is a public
        /// read-write property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Object m_db;
        #endregion
        #region constructors
        /// <summary>
        /// Leaves Type at its default and m_db null; the zone object is created later when
        /// SerializedRepository is assigned.
        /// </summary>
        public UL_Zone_Root()
        {
        }
        /// <summary>
        /// Builds a default zone of the matching class; any type outside the four handled here
        /// throws.
        /// </summary>
        public UL_Zone_Root(UlZoneType type)
        {
            Type = type;
            switch (Type)
            {
                case UlZoneType.PUSC:
                    m_db = new UL_Zone_PUSC();
                    break;
                case UlZoneType.OPUSC:
                    m_db = new UL_Zone_OPUSC();
                    break;
                case UlZoneType.AMC:
                    m_db = new UL_Zone_AMC();
                    break;
                case UlZoneType.Sounding:
                    m_db = new UL_Zone_Sounding();
                    break;
                default:
                    throw new Exception("Not supported Type!");
            }
        }
        /// <summary>
        /// Accepts an existing zone only if its exact runtime type matches Type, so subclasses are
        /// rejected as well. A null db throws NullReferenceException for the four handled types.
        /// </summary>
        public UL_Zone_Root(UlZoneType type, Object db)
        {
            Type = type;
            m_db = db;
            switch (Type)
            {
                case UlZoneType.PUSC:
                    if (m_db.GetType() != typeof(UL_Zone_PUSC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                case UlZoneType.OPUSC:
                    if (m_db.GetType() != typeof(UL_Zone_OPUSC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                case UlZoneType.AMC:
                    if (m_db.GetType() != typeof(UL_Zone_AMC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                case UlZoneType.Sounding:
                    if (m_db.GetType() != typeof(UL_Zone_Sounding))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                default:
                    throw new Exception("Not supported Type!");
            }
        }
        #endregion

        /// <summary>
        /// Serializer cache keyed by root type only and shared by every instance, guarded by
        /// locking the dictionary itself.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<System.Type, System.Xml.Serialization.XmlSerializer> s_serializers =
            new System.Collections.Generic.Dictionary<System.Type, System.Xml.Serialization.XmlSerializer>();

        /// <summary>
        /// Returns the cached serializer for type, or creates and stores one on first use. Once a
        /// type is cached, later extraTypes arguments are ignored, so every caller for the same
        /// root type must pass the same list. Caching matters because XmlSerializer constructors
        /// that take extra types build a new serializer assembly on each call instead of reusing
        /// one.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type, System.Type[] extraTypes)
        {
            lock (s_serializers)
            {
                System.Xml.Serialization.XmlSerializer serializer;
                if (!s_serializers.TryGetValue(type, out serializer))
                {
                    serializer = new System.Xml.Serialization.XmlSerializer(type, extraTypes);
                    s_serializers.Add(type, serializer);
                }
                return serializer;
            }
        }

        /// <summary>
        /// Converts the zone to and from XML text. The getter casts m_db to the class chosen by
        /// Type, and the setter builds a new zone of that class, so Type must be set before the
        /// setter runs.
        /// </summary>
        public string SerializedRepository
        {
            get
            {
                // The XmlTextWriter writes through a StringWriter into this builder, and the
                // builder's text is what the getter returns.
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(new System.IO.StringWriter(stringBuilder));
                switch (Type)
                {
                    case UlZoneType.PUSC:
                        {
                            UL_Zone_PUSC b = (UL_Zone_PUSC)this.m_db;
                            System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                            // Adding an empty prefix and namespace stops the serializer from
                            // writing the default xsi and xsd namespace declarations on the root
                            // element.
                            namespaces.Add("", "");
                            try
                            {
                                // The extra types let XmlSerializer handle derived objects held in
                                // base-typed members: UL_HARQ_Burst inside the UL_Burst array,
                                // Chase sub-bursts behind the abstract UL_HARQ_SubBurst, and for
                                // PUSC, UL_Ack_Channel inside the acknowledgement region's
                                // UL_Ffb_Burst array. OPUSC and AMC have no acknowledgement
                                // region, so their lists leave out UL_Ack_Channel.
                                System.Xml.Serialization.XmlSerializer xmlSerializer =
                                    GetSerializer(b.GetType(),
                                                                               new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst), typeof(UL_Ack_Channel)});
                                xmlSerializer.Serialize(writer, b, namespaces);
                            }
                            catch (Exception ex)
                            {
                                // Serializer failures are rethrown as a plain Exception that
                                // carries only the original message text.
                                throw new Exception("Failed to export. " + ex.Message);
                            }
                            break;
                        }
                    case UlZoneType.OPUSC:
                        {
                            UL_Zone_OPUSC b = (UL_Zone_OPUSC)this.m_db;
                            System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                            namespaces.Add("", "");
                            try
                            {
                                System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(b.GetType(),
                                    new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst)});
                                xmlSerializer.Serialize(writer, b, namespaces);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Failed to export. " + ex.Message);
                            }
                            break;
                        }
                    case UlZoneType.AMC:
                        {
                            UL_Zone_AMC b = (UL_Zone_AMC)this.m_db;
                            System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                            namespaces.Add("", "");
                            try
                            {
                                System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(b.GetType(),
                                    new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst)});
                                xmlSerializer.Serialize(writer, b, namespaces);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Failed to export. " + ex.Message);
                            }
                            break;
                        }
                    case UlZoneType.Sounding:
                        {
                            UL_Zone_Sounding b = (UL_Zone_Sounding)this.m_db;
                            System.Xml.Serialization.XmlSerializerNamespaces namespaces = new System.Xml.Serialization.XmlSerializerNamespaces();
                            namespaces.Add("", "");
                            try
                            {
                                // The sounding getter builds a serializer from the zone type
                                // alone, without the cache; the setter below goes through the
                                // cache and names the symbol and CID types.
                                System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(b.GetType());
                                xmlSerializer.Serialize(writer, b, namespaces);
                            }
                            catch (Exception ex)
                            {
                                throw new Exception("Failed to export. " + ex.Message);
                            }
                            break;
                        }
                    default:
                        throw new Exception("Not supported UL Zone Type: " + Type.ToString());
                }
                return stringBuilder.ToString();
            }
            set
            {
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(new System.IO.StringReader(value));
                // With Prohibit, input that contains a DTD makes the reader throw an XmlException.
                reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                switch (Type)
                {
                    case UlZoneType.PUSC:
                        {
                            // The fresh zone only supplies the type for the serializer lookup and
                            // is then replaced by the deserialized object. If deserialization
                            // throws, m_db is left holding this default zone, and the exception is
                            // not wrapped.
                            m_db = new UL_Zone_PUSC();
                            System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(
                                m_db.GetType(),
                                new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst), typeof(UL_Ack_Channel)});
                            m_db = (UL_Zone_PUSC)xmlSerializer.Deserialize(reader);
                            break;
                        }
                    case UlZoneType.OPUSC:
                        {
                            m_db = new UL_Zone_OPUSC();
                            System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(
                                m_db.GetType(),
                                new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst)});
                            m_db = (UL_Zone_OPUSC)xmlSerializer.Deserialize(reader);
                            break;
                        }
                    case UlZoneType.AMC:
                        {
                            m_db = new UL_Zone_AMC();
                            System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(
                                m_db.GetType(),
                                new Type[] {
				            typeof(UL_Burst), typeof(UL_HARQ_Burst), typeof(UL_HARQ_SubBurst), typeof(UL_HARQ_Chase_SubBurst)});
                            m_db = (UL_Zone_AMC)xmlSerializer.Deserialize(reader);
                            break;
                        }
                    case UlZoneType.Sounding:
                        {
                            m_db = new UL_Zone_Sounding();
                            System.Xml.Serialization.XmlSerializer xmlSerializer = GetSerializer(
                                m_db.GetType(),
                                new Type[] { typeof(UL_Sounding_Symbol), typeof(UL_Sounding_CID) });
                            m_db = (UL_Zone_Sounding)xmlSerializer.Deserialize(reader);
                            break;
                        }
                    default:
                        throw new Exception("Not supported UL Zone Type: " + Type.ToString());
                }
            }
        }

        /// <summary>
        /// Base-class view of the zone; each of the four zone classes derives from UL_Zone, and a
        /// null m_db gives null.
        /// </summary>
        public UL_Zone UlZone
        {
            get
            {
                return (UL_Zone)m_db;
            }
        }
    }


    #region Uplink Data Base
    /// <summary>
    /// Uplink database made of an ordered array of zones; a new database has no zones, as an empty
    /// array rather than null.
    /// </summary>
    public class Uplink
    {
        public UL_Zone_Root[] Zone;

        #region constructors
        public Uplink()
        {
            Zone = new UL_Zone_Root[0];
        }
        /// <summary>
        /// Replaces the zone array with one of the same length as the source's; an empty source
        /// gives an empty array.
        /// </summary>
        public void Copy(Uplink src)
        {
            Zone = new UL_Zone_Root[src.Zone.Length];
            for (int i = 0; i < Zone.Length; i++)
            {
                Zone[i] = new UL_Zone_Root(src.Zone[i].Type);
                // Rebuilds each zone by writing the source zone to XML and reading it back into a
                // new root of the same Type. The copy therefore shares no zone, burst or sub-burst
                // objects with the source, and any serialization error stops the copy partway
                // through.
                Zone[i].SerializedRepository = src.Zone[i].SerializedRepository;
            }
        }
        #endregion
    }
    #endregion

    #endregion
}

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component
{
    #region API
    /// <summary>
    /// Base for API classes; the internal constructor keeps derivation inside this assembly.
    /// </summary>
    public abstract class BaseAPI
    {
        #region Constructors
        internal BaseAPI()
        {
        }
        #endregion
        #region PROPERTIES
        /// <summary>
        /// Default form returns an empty string and discards any value set; derived classes
        /// override it to expose their own state as text.
        /// </summary>
        internal virtual string SerializedRepository
        {
            get { return ""; }
            set { }
        }
        #endregion
    }

    #endregion
}
