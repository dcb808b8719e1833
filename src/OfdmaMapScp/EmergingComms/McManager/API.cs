/*
 * Holds the multi-carrier repository and lets Import replace it with one read from XML by
 * XmlSerializer. Repository returns the current instance, so a reference taken before Import still
 * points at the old repository afterwards.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.Model;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager
{
    public class API
    {
        /// <summary>
        /// Repository
        /// </summary>
        McRepository m_db;

        readonly BriroDor.Measurements.OfdmaMapScp.McArb.Features.API m_features;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="features"></param>
        internal API(BriroDor.Measurements.OfdmaMapScp.McArb.Features.API features)
        {
            m_features = features;
            m_db = new McRepository();
        }

        #region Internal Accessors
        internal McRepository Repository
        {
            get
            {
                return m_db;
            }
        }
        #endregion

        #region Import
        public void Import(XmlReader reader)
        {
            try
            {
                // If the reader is not already on an McRepository element, it is moved forward
                // until one appears; if none does, the loop stops at the end of input and
                // deserialization is attempted there.
                if (reader.Name != typeof(McRepository).Name)
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == typeof(McRepository).Name)
                            break;
                    }
                }
                XmlSerializer xmlSerial = new XmlSerializer(typeof(McRepository));
                McRepository repService = (McRepository)xmlSerial.Deserialize(reader);
                // m_db changes only after a successful read. On any exception the earlier
                // repository stays, and the caller gets an Exception whose message is "Failed to
                // import. " followed by the original message.
                m_db = repService;
            }
            catch (Exception exc)
            {
                throw (new Exception("Failed to import. " + exc.Message));
            }
        }
        #endregion

    }
}
