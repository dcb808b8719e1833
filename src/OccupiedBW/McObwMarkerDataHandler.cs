/*
 * Marker data handler for multi-carrier OBW. It takes center frequency and span from
 * ObwActualCenterFrequency and ObwActualSpan, which McObw.OnSetup fills after MAC setup, instead
 * of the parameters the channel-power base uses.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Measurements.ChannelPower;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// A class responsible for keeping the m_centerFrequency and m_span DD
    /// consistent with reality during Chp measurements.
    /// </summary>
    [DesignerCategory("")]
    public class McObwMarkerDataHandler : ChpMarkerDataHandler
    {

        public McObwMarkerDataHandler(int markerCount, IDataDictionary dic)
            : base(markerCount, dic)
        {
        }


        protected override IDoubleParameter m_centerFrequency
        {
            get
            {
                // Looked up on every read, so markers follow the latest value written by OnSetup.
                return _dataDictionary.SafeGet<IDoubleParameter>("ObwActualCenterFrequency");
            }
        }

        protected override IDoubleParameter m_span
        {
            get
            {
                return _dataDictionary.SafeGet<IDoubleParameter>("ObwActualSpan");
            }
        }
        
    }
}
