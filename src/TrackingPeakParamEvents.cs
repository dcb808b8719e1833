/*
 * After each preset, disables the TrackDelay and TrackingPeak controls when
 * EscUtils.SweptTgLicensed is false or EscUtils.InternalSource() returns false, and otherwise
 * leaves their enabled state alone. The outer class hooks the shim's handler to the dictionary's
 * Presetted event, and PrepareResources lets callers run the same check directly.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements
{
    public class TrackingPeakParamEvents
    {
        private TrackingPeakParamEventShim m_eventShim;
        private EventConnectionManager m_eventConnector;
        IDataDictionary m_dictionary;

        public TrackingPeakParamEvents(IDataDictionary parent, EventConnectionManager ec)
        {
            m_dictionary = parent;
            m_eventConnector = ec;
            // The shim casts TrackDelay and TrackingPeak out of the dictionary in its constructor,
            // so both entries must already exist when this is built.
            m_eventShim = new TrackingPeakParamEventShim(m_dictionary);
            if (m_dictionary != null)
            {
                // With no dictionary, no handler is attached, and the check runs only through
                // PrepareResources.
                m_eventConnector.Add(m_dictionary, m_eventShim.OnDataDictionary_Presetted, "Presetted");
            }
        }

        public void PrepareResources()
        {
            // Runs the preset check once on demand, so the controls match the license and source
            // without waiting for a Presetted event.
            m_eventShim.OnDataDictionary_Presetted(this, EventArgs.Empty);
        }

        private class TrackingPeakParamEventShim
        {
            public TrackingPeakParamEventShim(IDataDictionary data)
            {
                m_dictionary = data;

                m_trackingPeak = (ImmediateAction)m_dictionary["TrackingPeak"];
                m_trackDelay = (ITimeParameter)m_dictionary["TrackDelay"];
            }

            public void OnDataDictionary_Presetted(object sender, EventArgs e)
            {
                // Both branches only disable the controls, and nothing here sets Enabled back to
                // true.
                if ((EscUtils.SweptTgLicensed == false))
                {
                    m_trackDelay.Enabled = false;
                    m_trackingPeak.Enabled = false;

                }
                else if  (EscUtils.InternalSource() == false)
                {
                    m_trackDelay.Enabled = false;
                    m_trackingPeak.Enabled = false;
                }
            }

            private IDataDictionary m_dictionary;
            protected ImmediateAction m_trackingPeak;
            protected ITimeParameter m_trackDelay;
        }

    }
}
