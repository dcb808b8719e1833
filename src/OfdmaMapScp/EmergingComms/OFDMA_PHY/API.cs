/*
 * Keeps one OFDMARepository for the life of the object and exposes it both directly and as an XML
 * string. The field is readonly, so the constructor, the Repository setter and the
 * SerializedRepository setter all copy values into the same instance with Copy. References handed
 * out earlier therefore keep seeing current settings.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using BriroDor.Vsa;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.Model;
#pragma warning disable 1591

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY
{
	public class API : BaseAPI
	{
		readonly OFDMARepository	m_db;

		internal API()
            :
            this( (OFDMARepository)null )
		{
        }
        /// <summary>
        /// Only an argument whose runtime type is exactly OFDMARepository is copied; null or a
        /// derived type leaves the defaults of a new repository.
        /// </summary>
        internal API( OFDMARepository db )
        {
            m_db = new OFDMARepository();
            if ( db != null && db.GetType() == typeof( OFDMARepository ) ) {
                m_db.Copy( db );
            }
        }

		internal OFDMARepository Repository
		{
			get
			{
				return m_db;
			}
			set
			{
				// Copy reads value.DownlinkDb at once, so assigning null throws instead of
				// clearing the settings.
				m_db.Copy( value );
			}
		}

		// Serializable DataSet.
		internal override string SerializedRepository
		{
			get
			{ 
				StringBuilder sb = new StringBuilder();
				TextWriter tw = new StringWriter(sb);
				XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
				// The empty prefix and namespace pair keeps the default xmlns declarations out of
				// the text.
				ns.Add("","");
				try
				{
					XmlSerializer serializer = new XmlSerializer(Repository.GetType());
					serializer.Serialize(tw, Repository, ns);
				}
				catch(Exception ex)
				{
					throw new Exception("Failed to export. " + ex.Message);
				}
				return sb.ToString();
			}
			set
			{
				TextReader tr = new StringReader(value);
				XmlSerializer serializer = new XmlSerializer(Repository.GetType());
                // The parsed object is not kept; the setter copies its values into m_db.
                Repository = (OFDMARepository)serializer.Deserialize(tr);
			}
		}
	}
}
