/*
 * Holds OFDMA signal settings as public fields: common values in OFDMARepository, plus downlink
 * and uplink parts it creates on construction. Each downlink zone sits in a DL_Zone_Root, which
 * pairs a DlZoneType with an untyped zone object. XmlSerializer ignores that object, so the zone
 * travels as an XML string through SerializedRepository, which picks the concrete zone class from
 * Type. Downlink.Copy makes independent zones by writing each source zone to that string and
 * parsing it back into a fresh object.
 */
using System;
using System.Text;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.McArb.Features.Model;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model
{
	#region Database
	/// <summary>
	/// Default constructor is required by XmlSerializer and also makes DownlinkDb and UplinkDb
	/// non-null, which Copy relies on.
	/// </summary>
	[Serializable]
    public class OFDMARepository
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OFDMARepository()
		{
			DownlinkDb = new Downlink();
			UplinkDb = new Uplink();
		}

		// State
		public bool		State					= true;

		/// <summary>
		/// Configuration Set
		/// </summary>
		public ChConfigSet	ConfigurationSet;

		/// <summary>
		/// Oversampling ratio.
		/// Avaliable over 2.
		/// </summary>
        public int OversamplingRatio = 2;//2=>Signal Generation Mode, 4=>Registration Mode

		/// <summary>
		/// Frequency Offset [Hz]
		/// </summary>
		public decimal FreqOffset;

		/// <summary>
		/// Averaged power level [dBm]
		/// </summary>
		public decimal Power;

		/// <summary>
		/// Oversampling method
		/// </summary>
		public OversampleRatioType OversampleType;

		/// <summary>
		/// Inital Phase [degree]
		/// </summary>
		public decimal InitialPhase;

		/// <summary>
		/// FFT Size. (Normally, 512, 1024 or 2048)
		/// </summary>
        public int FFTSize = 1024;

		/// <summary>
		/// Bandwidth [Hz]
		/// </summary>
        public decimal Bandwidth = 10000000;
		
		/// <summary>
		/// Sample Rate per Bandwidth  [x*BW]
		/// </summary>
        public FsPerBWType FsPerBW = FsPerBWType.FsPerBW_28_25;

		/// <summary>
		/// Frame offset [frame]. Arrow through periodic frame mode.
		/// </summary>
		public int		FrameOffset;

        /// <summary>
        /// Reference Specification
        /// </summary>
        public ReferenceSpecType ReferenceSpec = ReferenceSpecType.COR1_D5;

        /// <summary>
        /// Downlink database.
        /// </summary>
        public Downlink	DownlinkDb;

        /// <summary>
        /// Uplink database.
        /// </summary>
        public Uplink	UplinkDb;

	
		/// <summary>
		/// src must be non-null. The two sub-parts are updated in place rather than replaced, so
		/// earlier references to DownlinkDb or UplinkDb stay attached to this repository.
		/// </summary>
		public void Copy(OFDMARepository src)
		{
			DownlinkDb.Copy(src.DownlinkDb);
			UplinkDb.Copy(src.UplinkDb);
			State = src.State;
            ConfigurationSet = src.ConfigurationSet;
			OversamplingRatio = src.OversamplingRatio;
			FreqOffset = src.FreqOffset;
			Power = src.Power;
			OversampleType = src.OversampleType;
			InitialPhase = src.InitialPhase;
			FFTSize = src.FFTSize;
			Bandwidth = src.Bandwidth;
			FsPerBW = src.FsPerBW;
			FrameOffset = src.FrameOffset;
            ReferenceSpec = src.ReferenceSpec;
		}
	}
	#endregion

	#region ZoneBase
	/// <summary>
	/// XmlSerializer uses the parameterless constructor, which leaves m_db null and Type at its
	/// default. Type must therefore be restored before SerializedRepository is set.
	/// </summary>
	public class DL_Zone_Root
	{
		public DlZoneType Type;
		[XmlIgnore]
		public Object m_db;

		/// <summary>
		/// Constructor
		/// </summary>
		public DL_Zone_Root()
		{
		}

		/// <summary>
		/// Creates a default zone of the class matching type. For example, PUSC gives a
		/// DL_Zone_PUSC whose NumOfSymbol is 2. Any other enum value throws.
		/// </summary>
		public DL_Zone_Root(DlZoneType type)
		{
			Type = type;
			switch(Type)
			{
				case (DlZoneType.PUSC):
					m_db = new DL_Zone_PUSC();
					break;
				case (DlZoneType.FUSC):
					m_db = new DL_Zone_FUSC();
					break;
				case (DlZoneType.AMC):
					m_db = new DL_Zone_AMC();
					break;
				default :
					throw new Exception("Not supported Type!");
			}
		}

		/// <summary>
		/// Keeps db as given, but only when its runtime type is exactly the class for type; a
		/// derived class is rejected. A null db throws from GetType for the three listed types.
		/// </summary>
		public DL_Zone_Root(DlZoneType type, Object db)
		{
			Type = type;
			m_db = db;
			switch(Type)
			{
				case (DlZoneType.PUSC):
					if(m_db.GetType() != typeof(DL_Zone_PUSC))
						throw new Exception("Doesn't match Type and Object!");
					break;
				case (DlZoneType.FUSC):
					if(m_db.GetType() != typeof(DL_Zone_FUSC))
						throw new Exception("Doesn't match Type and Object!");
					break;
				case (DlZoneType.AMC):
					if(m_db.GetType() != typeof(DL_Zone_AMC))
						throw new Exception("Doesn't match Type and Object!");
					break;
				default :
					throw new Exception("Not supported Type!");
			}
		}

		/// <summary>
		/// The getter casts m_db to the class chosen by Type, so a mismatch throws
		/// InvalidCastException before anything is written. The setter replaces m_db with a new
		/// object parsed as that class; the old zone is discarded.
		/// </summary>
		public string SerializedRepository
		{
			get
			{	
				StringBuilder sb = new StringBuilder();
				System.IO.TextWriter tw = new System.IO.StringWriter(sb);
				
				switch(Type)
				{
					case DlZoneType.PUSC:
						DL_Zone_PUSC zone = (DL_Zone_PUSC)m_db;
						XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
						ns.Add("","");
						try
						{
							XmlSerializer serializer = new XmlSerializer(typeof(DL_Zone_PUSC));
							serializer.Serialize(tw, zone, ns);
						}
						catch(Exception ex)
						{
							throw new Exception("Failed to export. " + ex.Message);
						}
						break;
					case DlZoneType.FUSC:
						DL_Zone_FUSC zone2 = (DL_Zone_FUSC)m_db;
						XmlSerializerNamespaces ns2 = new XmlSerializerNamespaces();
						ns2.Add("","");
						try
						{
							XmlSerializer serializer = new XmlSerializer(typeof(DL_Zone_FUSC));
							serializer.Serialize(tw, zone2, ns2);
						}
						catch(Exception ex)
						{
							throw new Exception("Failed to export. " + ex.Message);
						}
						break;
					case DlZoneType.AMC:
						DL_Zone_AMC zone3 = (DL_Zone_AMC)m_db;
						XmlSerializerNamespaces ns3 = new XmlSerializerNamespaces();
						ns3.Add("","");
						try
						{
							XmlSerializer serializer = new XmlSerializer(typeof(DL_Zone_AMC));
							serializer.Serialize(tw, zone3, ns3);
						}
						catch(Exception ex)
						{
							throw new Exception("Failed to export. " + ex.Message);
						}
						break;
					default :
						throw new Exception("Not supported DL Zone Type: " + Type.ToString());
				}
				return sb.ToString();
			}
			set
			{
				System.IO.TextReader tr = new System.IO.StringReader(value);
				
				switch(Type)
				{
					case DlZoneType.PUSC:
						XmlSerializer serializer = new XmlSerializer(typeof(DL_Zone_PUSC));
						m_db = (DL_Zone_PUSC)serializer.Deserialize(tr);
						break;
					case DlZoneType.FUSC:
						XmlSerializer serializer2 = new XmlSerializer(typeof(DL_Zone_FUSC));
						m_db = (DL_Zone_FUSC)serializer2.Deserialize(tr);
						break;
					case DlZoneType.AMC:
						XmlSerializer serializer3 = new XmlSerializer(typeof(DL_Zone_AMC));
						m_db = (DL_Zone_AMC)serializer3.Deserialize(tr);
						break;
					default :
						throw new Exception("Not supported DL Zone Type: " + Type.ToString());
				}
			}
		}

        /// <summary>
        /// Returns the zone through its common base, or null when m_db is null.
        /// </summary>
        public DL_Zone DlZone
        {
            get
            {
                return (DL_Zone)m_db;
            }
        }
	}

	/// <summary>
	/// Each subclass changes only the NumOfSymbol default, and PUSC adds UseAllSC.
	/// </summary>
	public abstract class DL_Zone
	{
        public ModulationType Modulation;
        public int NumOfSymbol;
        public int PrbsID;
        public string DataType = "PN9";
        public int PermBase;
        public PowerBoostType PowerBoost = PowerBoostType.ZERO;
        public int DataBitOffset;
	}

	public class DL_Zone_PUSC : DL_Zone
	{
		public bool UseAllSC = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public DL_Zone_PUSC()
		{
			NumOfSymbol = 2;
		}
	}
	public class DL_Zone_FUSC : DL_Zone
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DL_Zone_FUSC()
		{
			NumOfSymbol = 1;
		}
	}
	public class DL_Zone_AMC : DL_Zone
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DL_Zone_AMC()
		{
			NumOfSymbol = 3;
		}
	}
	#endregion

	#region Downlink Database
	/// <summary>
	/// Zone starts as an empty array, not null, so Copy and serialization handle a zone-less
	/// downlink.
	/// </summary>
	public class Downlink
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Downlink()
		{
			Zone = new DL_Zone_Root[0];
		}
		public DL_Zone_Root[] Zone;
		public int		PreambleIndex;
		public int		GroupBitMask = 0x3F;
		public bool		CommonSyncSymbol;
		public bool		ZoneBoosting = true;

		/// <summary>
		/// Builds a new array rather than reusing the old one. Every source entry must be non-null
		/// with a supported Type. Example: a source FUSC zone with NumOfSymbol 4 first yields a
		/// default DL_Zone_FUSC with 1, then the setter parses the source's XML and replaces it
		/// with a zone whose NumOfSymbol is 4.
		/// </summary>
		public void Copy(Downlink src)
		{
			Zone		= new DL_Zone_Root[src.Zone.Length];
			for(int i=0; i<Zone.Length; i++)
			{
				Zone[i] = new DL_Zone_Root(src.Zone[i].Type);
				Zone[i].SerializedRepository = src.Zone[i].SerializedRepository;
			}

			PreambleIndex		= src.PreambleIndex;
			GroupBitMask		= src.GroupBitMask;
			CommonSyncSymbol	= src.CommonSyncSymbol;
			ZoneBoosting		= src.ZoneBoosting;
		}
	}
	#endregion

	#region Uplink Database
	/// <summary>
	/// Plain uplink zone data with no wrapper; the constructor sets NumOfSymbol to 3.
	/// </summary>
	public class UL_Zone
	{
        public int NumOfSymbol;
        public int PermBase;
        public decimal PowerOffset;
        public ModulationType Modulation;
        public int DataBitOffset;
		public string DataType = "PN9";

		/// <summary>
		/// Constructor
		/// </summary>
		public UL_Zone()
		{
			NumOfSymbol = 3;
		}
	}
	#endregion
}
