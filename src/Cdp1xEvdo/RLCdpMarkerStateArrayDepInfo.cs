/*
 * Wraps the marker state array as a dependency node with no superiors and no logic of its own;
 * RLCdpMarkerXArrayDepInfo lists it as a superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerStateArrayDepInfo : ParameterArrayDepInfo
    {
        protected IBooleanParameterArray m_markerStateArray; 
        public RLCdpMarkerStateArrayDepInfo(IBooleanParameterArray markerStateArray)
            : base(markerStateArray, null, new System.Type[]{})
        {
            m_markerStateArray = markerStateArray;
        }
    }
}
