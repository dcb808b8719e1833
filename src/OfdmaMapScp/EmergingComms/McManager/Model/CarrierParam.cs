/*
 * Describes one carrier. RadioFormat chooses whether its settings object is the OFDMA PHY API or
 * the OFDMA MAC API, and that object, which XmlSerializer skips, travels as the XML string in
 * SerializedRepository.
 */
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.Component;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC;
using BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY;
using System;
using System.Xml.Serialization;

namespace BriroDor.Measurements.OfdmaMapScp.EmergingComms.McManager.Model
{
    #region Class
    public class CarrierParam
    {
         #region Public members
        public RadioFormatType RadioFormat;

        #endregion

        [XmlIgnore]
        public Object body;
        #region Constructor
        public CarrierParam()
        {
        }
        #endregion

        #region Serialized Accessor
        public String SerializedRepository
        {
            get
            {
                // Reading needs body to exist already, because only the setter creates it.
                return ((BaseAPI)body).SerializedRepository;
            }
            set
            {
                // Creates body from RadioFormat if it is missing, so RadioFormat must hold its
                // value before this setter runs; for any other format body stays null and value is
                // dropped.
                m_verifyObject();
                if (body != null)
                    ((BaseAPI)body).SerializedRepository = value;
            }
        }
        #endregion

        #region private
        private void m_verifyObject()
        {
            if (body != null)
                    return;
            switch (RadioFormat)
            {
                case RadioFormatType.OFDMA_PHY:
                    body = new BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_PHY.API();
                    break;
                case RadioFormatType.OFDMA_MAC:
                    body = new BriroDor.Measurements.OfdmaMapScp.EmergingComms.OFDMA_MAC.API();
                    break;
            }
            return;

        }
        #endregion
    }
    #endregion
}
