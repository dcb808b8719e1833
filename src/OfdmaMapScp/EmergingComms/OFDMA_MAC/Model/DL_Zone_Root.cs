/*
 * Pairs one downlink zone object with the DlZoneType tag that says which class it is: PUSC, FUSC
 * or AMC. The zone sits in the untyped m_db, which XmlSerializer skips, so it is written and read
 * as an XML string through SerializedRepository. Downlink.Copy clones zones by reading that string
 * from one root into a fresh root of the same type. XmlSerializer instances are built once per
 * zone class and shared by every root under a lock.
 */
using System;
using System.Xml;
using System.Xml.Serialization;


namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model
{
    #region Class

    /// <summary>
    /// Container class for DL Zone component
    /// </summary>
    public class DL_Zone_Root
    {
        #region Public members

        /// <summary>
        /// Zone Type of Down Link data
        /// </summary>
        public DlZoneType Type;
        /// <summary>
        /// repository
        /// </summary>
        [XmlIgnore]
        public Object m_db;
        #endregion        
    
        #region Constructor

        /// <summary>
        /// Leaves m_db null and Type at its default, as XmlSerializer needs. SerializedRepository
        /// or the other constructors must then supply the zone.
        /// </summary>
        public DL_Zone_Root()
        {
        }

        /// <summary>
        /// Constructor to instantiate objects with zone type
        /// </summary>
        /// <param name="type"></param>
        public DL_Zone_Root(DlZoneType type)
        {
            Type = type;
            // Any Type outside the three handled values throws before m_db is set.
            switch (Type)
            {
                case DlZoneType.PUSC:
                    m_db = new DL_Zone_PUSC();
                    break;
                case DlZoneType.FUSC:
                    m_db = new DL_Zone_FUSC();
                    break;
                case DlZoneType.AMC:
                    m_db = new DL_Zone_AMC();
                    break;
                default:
                    throw new Exception("Not supported Type!");
            }
        }
        /// <summary>
        /// Constructor to instantiate objects with zone type and object
        /// </summary>
        /// <param name="type"></param>
        /// <param name="db"></param>
        public DL_Zone_Root(DlZoneType type, Object db)
        {
            Type = type;
            m_db = db;
            // db must be non-null, since GetType is called on it. Its class must also equal the
            // class for Type exactly, so a subclass is rejected.
            switch (Type)
            {
                case DlZoneType.PUSC:
                    if (m_db.GetType() != typeof(DL_Zone_PUSC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                case DlZoneType.FUSC:
                    if (m_db.GetType() != typeof(DL_Zone_FUSC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                case DlZoneType.AMC:
                    if (m_db.GetType() != typeof(DL_Zone_AMC))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                default:
                    throw new Exception("Not supported Type!");
            }

        }
        #endregion

        /// <summary>
        /// Shared across all instances and threads, hence the lock in GetSerializer.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<Type, XmlSerializer> s_serializers = new System.Collections.Generic.Dictionary<Type, XmlSerializer>();

        private static XmlSerializer GetSerializer(Type t)
        {
            // The lookup and the insert happen in one locked block, so two threads asking for the
            // same type get one serializer.
            lock (s_serializers)
            {
                XmlSerializer s;
                if (!s_serializers.TryGetValue(t, out s))
                {
                    // Created once per zone class and cached, because serializers built with extra
                    // types are not reused by the framework and each new one is costly to
                    // generate.
                    s = new XmlSerializer(t, new Type[]{typeof(DL_Burst), typeof(DL_HARQ_Burst), typeof(DL_HARQ_SubBurst), typeof(DL_HARQ_Chase_SubBurst)});
                    s_serializers[t] = s;
                }
                return s;
            }
        }

        #region Serialized Accessors
        /// <summary>
        /// use XML, with the zone derivation to export Downlink Root
        /// </summary>
        public string SerializedRepository
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // All three cases write into this one StringBuilder, so the returned string holds
                // a single serialized zone.
                System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(new System.IO.StringWriter(sb));
                // Each case casts m_db to the class for Type. If m_db holds another class, an
                // InvalidCastException is thrown here, outside the try, and is not wrapped.
                switch (Type)
                {
                    case DlZoneType.PUSC:
                        DL_Zone_PUSC tempPUSC = (DL_Zone_PUSC)m_db;
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        ns.Add(new XmlQualifiedName().Name, new XmlQualifiedName().Namespace);
                        try
                        {
                            // The extra types let the serializer handle these burst classes beyond
                            // the declared member types. The setter reads with the same cached
                            // serializer, so written XML reads back.
                            XmlSerializer xmlSerial = GetSerializer(tempPUSC.GetType());
                            xmlSerial.Serialize(xw, tempPUSC, ns);
                        }
                        catch (System.Exception exc)
                        {
                            // Serialization errors are rethrown as a plain Exception with "Failed
                            // to export. " in front of the original message.
                            throw (new Exception("Failed to export. " + exc.Message));
                        }
                        break;

                    case DlZoneType.FUSC:
                        DL_Zone_FUSC tempFUSC = (DL_Zone_FUSC)m_db;
                        XmlSerializerNamespaces ns3 = new XmlSerializerNamespaces();
                        ns3.Add(new XmlQualifiedName().Name, new XmlQualifiedName().Namespace);
                        try
                        {
                            XmlSerializer xmlSerial = GetSerializer(tempFUSC.GetType());
                            xmlSerial.Serialize(xw, tempFUSC, ns3);
                        }
                        catch (System.Exception exc)
                        {
                            throw (new Exception("Failed to export. " + exc.Message));
                        }
                        break;

                    case DlZoneType.AMC:
                        DL_Zone_AMC tempAMC = (DL_Zone_AMC)m_db;
                        XmlSerializerNamespaces ns2 = new XmlSerializerNamespaces();
                        ns2.Add(new XmlQualifiedName().Name, new XmlQualifiedName().Namespace);
                        try
                        {
                            XmlSerializer xmlSerial = GetSerializer(tempAMC.GetType());
                            xmlSerial.Serialize(xw, tempAMC, ns2);
                        }
                        catch (System.Exception exc)
                        {
                            throw (new Exception("Failed to export. " + exc.Message));
                        }
                        break;
                    default:
                        // A Type outside PUSC, FUSC and AMC fails before anything is written.
                        throw new Exception("Not supported DL Zone Type: " + Type.ToString());
                }

                string xml = sb.ToString();
                return xml;
            }
            set
            {
                System.Xml.XmlTextReader xr = new System.Xml.XmlTextReader(new System.IO.StringReader(value));
                // With no resolver, the reader does not fetch external entities or DTDs named in
                // the text.
                xr.XmlResolver = null;
                switch (Type)
                {
                    case DlZoneType.PUSC:
                        // A new zone is put in m_db only so that GetType yields the class for the
                        // serializer lookup; the deserialized object then replaces it. If
                        // Deserialize throws, m_db is left holding this fresh default zone, not
                        // the previous one, and the exception reaches the caller unwrapped.
                        m_db = new DL_Zone_PUSC();
                        XmlSerializer xmlSerialPUSC = GetSerializer(m_db.GetType());
                        m_db = (DL_Zone_PUSC)xmlSerialPUSC.Deserialize(xr);
                        break;

                    case DlZoneType.FUSC:
                        m_db = new DL_Zone_FUSC();
                        XmlSerializer xmlSerialFUSC = GetSerializer(m_db.GetType());
                        m_db = (DL_Zone_FUSC)xmlSerialFUSC.Deserialize(xr);
                        break;

                    case DlZoneType.AMC:
                        m_db = new DL_Zone_AMC();
                        XmlSerializer xmlSerialAMC = GetSerializer(m_db.GetType());
                        m_db = (DL_Zone_AMC)xmlSerialAMC.Deserialize(xr);
                        break;
                    default:
                        throw new Exception("Not supported DL Zone Type: " + Type.ToString());
                }
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Downlink Zone
        /// </summary>
        public DL_Zone DlZone
        {
            get
            {
                // All three zone classes derive from DL_Zone, so this cast succeeds whenever m_db
                // came from a constructor or the setter. It returns null when m_db is null.
                return (DL_Zone)m_db;
            }
        }
        #endregion
    }
    #endregion
}
