/*
 * Mirrors a marker-trace enum array into an integer array, shifted up by one. When element i of
 * the enum array first changes, element i of the integer array gets the enum's numeric value plus
 * one, so an enum value of 2 becomes 3. No other index is touched, and the base gets neither a
 * data dictionary nor superiors.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT
{
    public class FakeMarkerTraceArrayDepInfo : ParameterArrayDepInfo
    {

        IEnumParameterArray m_MarkerTraceArray;
        IIntParameterArray m_FakeMarkerTraceArray;

        public FakeMarkerTraceArrayDepInfo(IEnumParameterArray markerTrace, IIntParameterArray fakeMarkerTrace)
            : base(markerTrace, (IDataDictionary)null, (System.Type[])null)
        {
            m_MarkerTraceArray = markerTrace;
            m_FakeMarkerTraceArray = fakeMarkerTrace;
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            m_FakeMarkerTraceArray[indexThatChanged].Value = (int)m_MarkerTraceArray[indexThatChanged].Value + 1;
        }
    }
}
