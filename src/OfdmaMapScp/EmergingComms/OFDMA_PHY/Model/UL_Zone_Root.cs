/*
 * Pairs one uplink zone with its UlZoneType tag. The zone is kept in the untyped m_db, which
 * XmlSerializer skips, and moves as an XML string through SerializedRepository. OPUSC, PUSC and
 * AMC all map to the same UL_Zone class, so the tag changes only which types are accepted, not
 * what is stored. A new XmlSerializer for UL_Zone is made on every read or write.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model
{
    public class UL_Zone_Root
    {
        /// <summary>
        /// Zone Type of UL data
        /// </summary>
        public UlZoneType Type;
        /// <summary>
        /// repository
        /// </summary>
        [XmlIgnore]
        public Object m_db;
        #region Constructor
        /// <summary>
        /// Leaves Type at its default and m_db null, as XmlSerializer needs; the zone arrives later
        /// through SerializedRepository.
        /// </summary>
        public UL_Zone_Root()
        {
        }
        /// <summary>
        /// Constructor to instantiate objects with zone type
        /// </summary>
        /// <param name="type"></param>
        public UL_Zone_Root(UlZoneType type)
        {
            Type = type;
            switch (Type)
            {
                case UlZoneType.OPUSC:
                case UlZoneType.AMC:
                case UlZoneType.PUSC:
                    // The three accepted types all get a fresh UL_Zone; any other value throws.
                    m_db = new UL_Zone();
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
        public UL_Zone_Root(UlZoneType type, Object db)
        {
            Type = type;
            m_db = db;
            switch (Type)
            {
                case UlZoneType.OPUSC:
                case UlZoneType.PUSC:
                case UlZoneType.AMC:
                    // db must be non-null and exactly a UL_Zone; a subclass instance is rejected.
                    if (m_db.GetType() != typeof(UL_Zone))
                        throw new Exception("Doesn't match Type and Object!");
                    break;
                default:
                    throw new Exception("Not supported Type!");
            }
        }
        #endregion

        #region Serialized Accessors
        /// <summary>
        /// use XML, with the zone derivation to export Uplink Root
        /// </summary>
        public string SerializedRepository
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.IO.TextWriter sw = new System.IO.StringWriter(sb);
                switch (Type)
                {
                    case UlZoneType.OPUSC:
                    case UlZoneType.PUSC:
                    case UlZoneType.AMC:
                        // If m_db is not a UL_Zone, this cast throws InvalidCastException outside
                        // the try, so that error is not wrapped as "Failed to export.".
                        UL_Zone tempType = (UL_Zone)m_db;
                        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                        // Mapping the empty prefix to the empty namespace suppresses the default
                        // xsi and xsd declarations in the output.
                        ns.Add(new XmlQualifiedName().Name, new XmlQualifiedName().Namespace);
                        try
                        {
                            XmlSerializer xmlSerial = new XmlSerializer(typeof(UL_Zone));
                            xmlSerial.Serialize(sw, tempType, ns);
                        }
                        catch (Exception exc)
                        {
                            throw (new Exception("Failed to export. " + exc.Message));
                        }
                        break;
                    default:
                        throw new Exception("Not supported UL Zone Type: " + Type.ToString());
                }

                string xml = sb.ToString();
                return xml;
            }
            set
            {
                System.IO.TextReader sr = new System.IO.StringReader(value);
                switch (Type)
                {
                    case UlZoneType.PUSC:
                    case UlZoneType.OPUSC:
                    case UlZoneType.AMC:
                        // This placeholder only supplies the type for the serializer and is
                        // replaced by the object read. If Deserialize throws, m_db keeps the
                        // placeholder and the exception is passed on unwrapped.
                        m_db = new UL_Zone();
                        XmlSerializer xmlSerial = new XmlSerializer(m_db.GetType());
                        m_db = (UL_Zone)xmlSerial.Deserialize(sr);
                        break;
                    default:
                        throw new Exception("Not supported UL Zone Type: " + Type.ToString());
                }
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Uplink Zone
        /// </summary>
        public UL_Zone UlZone
        {
            get
            {
                // Casts m_db: null gives null, and an object of another class set directly on the
                // public field throws.
                return (UL_Zone)m_db;
            }
        }
        #endregion
    }
}
