/*
 * The MAC flavor of BaseAPI. It owns one OFDMARepository for its whole life and exposes it as XML
 * text through SerializedRepository, which is how CarrierParam stores and restores a MAC carrier.
 * Both reads and writes go through Copy into that same instance rather than replacing it.
 */
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.Model;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC
{
    #region Class

    public class API : BaseAPI
    {
        #region Private members

        private readonly OFDMARepository m_db;
        #endregion

        #region Constructor

        internal API() : this(null) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="db"></param>
        internal API(OFDMARepository db)
        {
            // A fresh repository is always made. db is copied in only when its runtime type is
            // exactly OFDMARepository, so null or a derived instance leaves the defaults in place.
            m_db = new OFDMARepository();
            if (db != null && db.GetType() == typeof(OFDMARepository))
                m_db.Copy(db);
        }
        #endregion

        #region Internal Accessors
        internal OFDMARepository Repository
        {
            get
            {
                return m_db;
            }
            set
            {
                // Copies into the readonly instance, so references to Repository stay valid after
                // assignment.
                m_db.Copy(value);
            }
        }
        #endregion

        #region 'Serialized Accessors

        /// <summary>
        /// use XML to export the repository
        /// </summary>
        internal override string SerializedRepository
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                System.IO.TextWriter sw = new System.IO.StringWriter(sb);
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps XmlSerializer from writing
                // its default xsi and xsd declarations.
                ns.Add(new XmlQualifiedName().Name, new XmlQualifiedName().Namespace);
                try
                {
                    XmlSerializer xmlSerial = new XmlSerializer(Repository.GetType());
                    xmlSerial.Serialize(sw, Repository, ns);
                }
                catch (Exception exc)
                {
                    throw (new Exception("Failed to export. " + exc.Message));
                }
                string xml = sb.ToString();
                return xml;
            }
            set
            {
                System.IO.TextReader sr = new System.IO.StringReader(value);
                XmlSerializer xmlSerial = new XmlSerializer(Repository.GetType());
                // The text is read into a new object, which the Repository setter then copies in;
                // unlike the getter, this path does not wrap errors.
                Repository = (OFDMARepository)xmlSerial.Deserialize(sr);
            }
        }

        #endregion
    }

    #endregion
}
