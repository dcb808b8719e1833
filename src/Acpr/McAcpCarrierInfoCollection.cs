/*
 * Chooses between a base-station and a mobile-station carrier-info object using a shared
 * device-selection enum parameter. Both objects and the parameter are given at construction. The
 * choice is made again on every read of CurrentCarrierInfo.
 */
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Measurements;

namespace BriroDor.Measurements.Acpr
{
    public class McAcpCarrierInfoCollection : IMcAcpCarrierInfoCollection
    {
        private McAcpEntireCarrierInfo _carrierInfoBs;
        private McAcpEntireCarrierInfo _carrierInfoMs;
        IEnumParameter _deviceSelection;

        public McAcpCarrierInfoCollection(McAcpEntireCarrierInfo carrierInfoBs, McAcpEntireCarrierInfo carrierInfoMs, IEnumParameter deviceSelection)
        {
            _carrierInfoBs = carrierInfoBs;
            _carrierInfoMs = carrierInfoMs;
            _deviceSelection = deviceSelection;
        }

        public McAcpEntireCarrierInfo CurrentCarrierInfo
        {
            get
            {
                // BTS selects the base-station info; any other value, MS included, falls through
                // to the mobile info.
                if ((RadioDevice)_deviceSelection.Value == RadioDevice.BTS)
                    return _carrierInfoBs;

                return _carrierInfoMs;
            }
        }
    }
}
