/*
 * A dependency node keyed on the "View Selection" enum parameter, with no adjustment logic of its
 * own.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
    public class DTMBChpViewSwitchDepInfo : DataObjDepInfo
    {
        public DTMBChpViewSwitchDepInfo( IDataDictionary data )
            : base( data.SafeGet<IEnumParameter>( "View Selection" ), data )
        {
        }
    }
}
