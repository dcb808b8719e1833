/*
 * Keeps two gate parameters from a data dictionary in step, a legacy Low/High level and a
 * Negative/Positive polarity. The constructor looks each one up and, when found, stores it on a
 * private shim and connects a change handler through the event connection manager. A change to
 * either parameter makes its handler write the matching value into the other.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public class GateParamEvents
    {
        private IEnumParameter m_gateLevelLegacy;
        private IEnumParameter m_gatePolarity;
        /// <summary>
        /// Holds both parameters so that each handler can reach the other one.
        /// </summary>
        private GateParamEventShim m_eventShim;
        private EventConnectionManager m_eventConnector;
        private IDataDictionary m_dictionary;

        public GateParamEvents(IDataDictionary parent, EventConnectionManager ec)
        {
            m_dictionary = parent;
            m_eventConnector = ec;
            m_eventShim = new GateParamEventShim() { DataDictionary = m_dictionary };

            // If the lookup yields null, no handler is connected and the shim property stays null,
            // which the handlers check before syncing.
            m_gateLevelLegacy = (IEnumParameter)m_dictionary["GateLevelLegacy"];
            if (m_gateLevelLegacy != null)
            {
                m_eventShim.GateLevelLegacy = m_gateLevelLegacy;
                m_eventConnector.Add(m_gateLevelLegacy, m_eventShim.GateLevelLegacyChanged);
            }

            m_gatePolarity = (IEnumParameter)m_dictionary["GatePolarity"];
            if (m_gatePolarity != null)
            {
                m_eventShim.GateLevelPolarity = m_gatePolarity;
                m_eventConnector.Add(m_gatePolarity, m_eventShim.GatePolarityChanged);
            }
        }

        private class GateParamEventShim
        {
            public IDataDictionary DataDictionary { get; set; }
            public IEnumParameter GateLevelLegacy { get; set; }
            public IEnumParameter GateLevelPolarity { get; set; }

            /// <summary>
            /// Maps level to polarity, so Low gives Negative and High or any other value gives
            /// Positive. Returns if either parameter is missing.
            /// </summary>
            public void GateLevelLegacyChanged(object sender, EventArgs e)
            {
                if (GateLevelLegacy == null || GateLevelPolarity == null)
                    return;

                if ((LowHigh)GateLevelLegacy.Value == LowHigh.Low)
                {
                    GateLevelPolarity.Value = Slope.Negative;
                }
                else
                {
                    GateLevelPolarity.Value = Slope.Positive;
                }
            }

            /// <summary>
            /// Reverse mapping: Negative gives Low and any other slope gives High.
            /// </summary>
            public void GatePolarityChanged(object sender, EventArgs e)
            {
                if (GateLevelLegacy == null)
                    return;

                if (Slope.Negative == (Slope)GateLevelPolarity.Value)
                {
                    GateLevelLegacy.Value = LowHigh.Low;
                }
                else
                {
                    GateLevelLegacy.Value = LowHigh.High;
                }
            }
        }
    }
}
