/*
 * Carries a pilot bit length, a slot number and a WcdmaChannelType as a read-only event argument,
 * all set once in its constructor.
 */
using System;
using BriroDor.MAC.WcdmaCodeSearch;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class DemodBitsMetrics : EventArgs
    {
        private int m_pilotBitsLength;
        private int m_slotNumber;
        private WcdmaChannelType m_channelType;

        public int pilotBitsLength
        {
            get { return m_pilotBitsLength; }
        }

        public int slotNumber
        {
            get { return m_slotNumber; }
        }

        public WcdmaChannelType channelType
        {
            get { return m_channelType; }
        }

        /// <summary>
        /// Values are stored as passed. Unlike the CDP metric classes, this class has no -999
        /// marker constructor.
        /// </summary>
        public DemodBitsMetrics(int pilotBitsLength, int slotNumber, WcdmaChannelType channelType)
        {
            m_pilotBitsLength = pilotBitsLength;
            m_slotNumber = slotNumber;
            m_channelType = channelType;
        }
    }
}
