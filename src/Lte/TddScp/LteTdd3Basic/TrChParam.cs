namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Basic
{
    using System;
    using BriroDor.Measurements.Lte.TddScp.LteTdd2Basic;

    /**
     * \brief Transport Channel parameters.(<b>Maintenance data access only. Not recommended for use.</b>)
     */
    [Serializable]
    public class TrChParam : ITrChParam
    {
        /**
         * \brief State parameter.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public bool State { get; set; }

        /**
         * \brief Name of transport channel.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public string Name { get; set; }

        /**
         * \brief Transport channel power [dB].(<b>Maintenance data access only. Do not modify.</b>)
         */
        public decimal Power { get; set; }

        /**
         * \brief Bit-stream data.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public string Data { get; set; }

        /**
         * \brief Mapping of higher layer channel.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public bool MapToHigherLayer { get; set; }

        /**
         * \brief Mapping of physical channels.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public string PhyChannels { get; set; }

        /**
         * \brief Mapping of higher layer channel number.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public string HigherLayerChannelNumber { get; set; }

        /**
         * \brief Whether or not it apply B-FDD coding.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public bool CodingState { get; set; }

        /**
         * \brief RNTI number.(<b>Maintenance data access only. Do not modify.</b>)
         */
        public int RNTI { get; set; }
    }
}
