/*
 * Marker data handler for multicarrier channel power. It reads the center frequency from
 * McChpCenterFrequency, so markers follow the multicarrier center.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Marker data handler of the multicarrier channel power measurement
    /// </summary>
    public class McChpMarkerDataHandler : ChpMarkerDataHandler
    {
        public McChpMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        { }

        protected override IDoubleParameter m_centerFrequency
        {
            get
            {
                // The parameter is looked up on every access rather than cached.
                return _dataDictionary.SafeGet<IDoubleParameter>("McChpCenterFrequency");
            }
        }
    }
}
