/*
 * Registers the device selection parameter with the resolver through DataObjDepInfo and adds no
 * behaviour of its own.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class DeviceSelectionDepInfo : DataObjDepInfo {

        public DeviceSelectionDepInfo(IEnumParameter deviceSelection) 
            : base(deviceSelection) {
        }

    }
}
