using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Dependents: None
    /// </summary>
    public class DeviceSelectionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the DeviceSelectionDepInfo class.
        /// </summary>
        public DeviceSelectionDepInfo(IDataDictionary dic)
            : base(dic.SafeGet("Radio Device") as IEnumParameter<RadioDevice>)  
        {
        }
    }
}
