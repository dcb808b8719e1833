/*
 * Registers the RF environment X auto-scale boolean as a dependency info with no superiors. The X
 * reference position, reference value and scale infos list it as their superior.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        public XAutoScalingRfEnvDepInfo( IDataDictionary data ) : base( data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv), data)
        {

        }       
    }
}
