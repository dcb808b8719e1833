/*
 * Binds the "Radio Device" enum parameter, typed to RadioDevice, as a dependency node. The base
 * receives it as a plain IParameter with no data dictionary. A second lookup under the same key
 * keeps a typed reference in m_RadioDevice.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using MeasCore;

namespace BriroDor.Measurements.PvT
{
    public class RadioDeviceDepInfo : DataObjDepInfo
    {
        private readonly IEnumParameter<RadioDevice> m_RadioDevice;

        public RadioDeviceDepInfo(IDataDictionary data)
            : base(DicUtil.SafeBind(data, "Radio Device",
                                    typeof(IEnumParameter<RadioDevice>)) as IParameter)
        {
                m_RadioDevice = DicUtil.SafeBind(data, "Radio Device",
                                                            typeof(IEnumParameter<RadioDevice>)) as IEnumParameter<RadioDevice>; 
          
        }
    }
}
