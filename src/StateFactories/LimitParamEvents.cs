using System.ComponentModel;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// This class handles all the events for the limit parameters
    /// </summary>
    [DesignerCategory("")]
    public class LimitParamEvents
    {
        #region Member Fields
        /// <summary>
        /// Receives the parameter events and does the actual limit behaviour. This class only wires
        /// it up.
        /// </summary>
        private LimitUiFunctionality m_eventShim;

        private EventConnectionManager m_eventConnector;

        private IDataDictionary m_dictionary;

        private IEnumParameter m_xUnits;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="LimitParamEvents"/> class
        /// </summary>
        /// <param name="parent">IDataDictionary interface</param>
        /// <param name="ec">EventConnectionManager object</param>
        public LimitParamEvents(IDataDictionary parent, EventConnectionManager ec, GpsaLimitParamFactory lpf, BriroDor.GPSA.GpsaEngine gpsaEngine)
        {
            m_dictionary = parent;

            m_eventConnector = ec;

            m_eventShim = new LimitUiFunctionality(m_dictionary, lpf, gpsaEngine);

            // The lookup can return null when the dictionary has no "LimitXUnits" entry. That case
            // is tolerated: the unit change handler is then simply not connected.
            m_xUnits = (IEnumParameter)m_dictionary["LimitXUnits"];

            if (m_xUnits != null)
            {
                m_eventConnector.Add(m_xUnits, m_eventShim.XUnits_ValueChanged);
            }

            // Runs after the units hookup, with all fields already set, so the immediate actions
            // connect against a fully built object.
            m_eventShim.ConnectImmediateActions();
        }

        /// <summary>
        /// Connect Spiderman and Gateway to the limit functionality.
        /// </summary>
        /// <param name="tree">Scpi tree used by Spiderman</param>
        /// <param name="extender">Extender used by Gateway</param>
        public void ConnectSpiderman(ScpiTree tree, ScpiExtender extender)
        {
            // Passes straight through to the shim, which owns the remote command wiring.
            m_eventShim.ConnectSpiderman(tree, extender);
        }
    }
}
