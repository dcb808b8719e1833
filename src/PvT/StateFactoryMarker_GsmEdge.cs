/*
 * Sets up twelve GSM/EDGE power-versus-time markers on the RF envelope trace. It gives each
 * marker's X value the knob and step providers that read sample interval and capture time from the
 * data dictionary.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.PvT
{
    [DesignerCategory("")]
    public class StateFactoryMarker_GsmEdge : CommonMarkerStateFactory
    {
        /// <summary>
        /// The SCPI node comes from the mode, and a non-null alias binds the twelve markers'
        /// commands under a second node.
        /// </summary>
        public StateFactoryMarker_GsmEdge(MeasMode measMode, MarkerDataHandler dataHandler, IDataDictionary data, string measNodeAlias = null)
            : base(ScpiMeasNode(measMode), 12, typeof(ExtendedDoubleParameterArray), typeof(ExtendedTimeParameterArray),
                 MarkerTraceType_GsmEdge.Rfenvelope, dataHandler)
        {
            for (int i = 0; i < 12; i++)
            {
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(data);
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(data);
            }
            if (measNodeAlias != null) SetScpiCommands(measNodeAlias, 12);
        }

        static private string ScpiMeasNode(MeasMode measMode)
        {
            // EDGE maps to "EPVTime", and every other mode maps to "PVTime".
            if (measMode == MeasMode.EDGE) return "EPVTime";
            else return "PVTime";
        }
    }
}
