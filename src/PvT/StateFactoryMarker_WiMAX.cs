/*
 * Sets up twelve WiMAX markers on the RF envelope trace under the "PVTime" node, giving each X
 * value providers that read the sample interval and capture time.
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
    public class StateFactoryMarker_WiMAX : CommonMarkerStateFactory
    {
        public StateFactoryMarker_WiMAX(MarkerDataHandler dataHandler, IDataDictionary data)
            : base("PVTime", 12, typeof(ExtendedDoubleParameterArray), typeof(ExtendedTimeParameterArray),
                 MarkerTraceType_WiMAX.Rfenvelope, dataHandler)
        {
            // The loop bound of 12 matches the marker count passed to the base constructor.
            for (int i = 0; i < 12; i++)
            {
                m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(data);
                m_markerXArray[i].StepProvider = new MarkerXStepProvider(data);
            }
        }
    }
}
