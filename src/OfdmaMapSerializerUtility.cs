/*
 * Validates the manually entered OFDMA map in a parameter dictionary, choosing downlink or uplink
 * checks from the radio device setting. In BS mode it requires a positive first DL zone count,
 * plus fixed subchannel and symbol intervals for every FCH burst, with the required values set by
 * the FFT size. In MS mode it requires only a positive first UL zone count. On failure it posts an
 * InvalidFormat error, presets the DL or UL map parameters for "Manual", and returns false.
 */
using System;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements
{
    public class OfdmaMapSerializerUtility
    {
        /// <summary>
        /// Returns true only when every check for the current device passes; each check is ANDed
        /// into result, so one failure makes the whole map invalid while the remaining checks still
        /// run.
        /// </summary>
        public static bool VerifyCustomMapParameters(IDataDictionary dic)
        {

            IEnumParameter<RadioDevice> radioDevice;
            bool isBsNotMs;
            IListParameter dlZoneCount, ulZoneCount;
            IMessageService messageService;

            radioDevice = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            RadioDevice deviceMode = radioDevice.Value;
            // Any device other than BS takes the uplink branch.
            isBsNotMs = (deviceMode == RadioDevice.BS);
            dlZoneCount = (IListParameter)dic["ManualDemodOfdmaMap_DL_ZoneCount"];
            ulZoneCount = (IListParameter)dic["ManualDemodOfdmaMap_UL_ZoneCount"];
            messageService = InstrumentServiceProvider.GetService<IMessageService>();
          
              
            
            

            if (isBsNotMs)
            {
                bool result = true;
                // Only the first element of the zone count list is checked; zero or a negative
                // count fails.
                result &= (int)dlZoneCount.Value[0] > 0;
                IListParameter dlBurstType = (IListParameter)dic["ManualDemodOfdmaMap_DL_BurstType"];
                IListParameter dlSubchannelOffset = (IListParameter)dic["ManualDemodOfdmaMap_DL_SubchannelOffset"];
                IListParameter dlSubchannelInterval = (IListParameter)dic["ManualDemodOfdmaMap_DL_SubchannelInterval"];
                IListParameter dlSymbolInterval = (IListParameter)dic["ManualDemodOfdmaMap_DL_SymbolInterval"];
                IListParameter dlAllocType = (IListParameter)dic["ManualDemodOfdmaMap_DL_AllocType"];
                IListParameter zoneType = (IListParameter)dic["ManualDemodOfdmaMap_DL_ZoneType"];

                // The interval lists are indexed with the same i as the burst type list, so they
                // must be at least as long as it.
                for (int i = 0; i < dlBurstType.Value.Length; i++)
                {
                    VsaOFDMADownlinkBurstType dlBurstTypeValue = (VsaOFDMADownlinkBurstType)Convert.ChangeType(dlBurstType.Value[i], typeof(VsaOFDMADownlinkBurstType));
                    if (dlBurstTypeValue == VsaOFDMADownlinkBurstType.FCH)
                    {                   
                        // a 256 FFT FCH has interval 1 and 2
                        IIntParameter fftSize = (IIntParameter)dic["WimaxOfdmaFFTSize"];
                        // Example: an FFT size of 256 is below 512, so an FCH needs subchannel
                        // interval 1 and symbol interval 2; a size of 512 or more needs 4 and 2.
                        if (fftSize.Value < 512)
                        {
                            int subchannelInterval = (int)dlSubchannelInterval.Value[i];
                            int symbolInterval = (int)dlSymbolInterval.Value[i];
                            result &= ((subchannelInterval == 1) && (symbolInterval == 2));
                        }
                        else
                        {
                            int subchannelInterval = (int)dlSubchannelInterval.Value[i];
                            int symbolInterval = (int)dlSymbolInterval.Value[i];
                            result &= ((subchannelInterval == 4) && (symbolInterval == 2));
                        }
                    }
                }

                if (!result)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.InvalidFormat, "Invalid Map Format. No DL on BS mode, invalid FCH/DLMAP, or else");
                    // Resetting follows the error message, and the caller still receives false.
                    MapParametersStateFactory.PresetDLMapParameters(dic, "Manual");
                }

                return result;
            }
            else
            {
                bool result = true;
                IListParameter ulZoneType = (IListParameter)dic["ManualDemodOfdmaMap_UL_ZoneType"];
                // Uplink validation checks only the zone count, not individual burst entries.
                result &= (int)ulZoneCount.Value[0] > 0;

                if (!result)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.InvalidFormat, "Invalid Map Format. No UL on MS mode.");
                    // Only the UL map is preset here; DL parameters are left as they are.
                    MapParametersStateFactory.PresetULMapParameters(dic, "Manual");
                }

                return result;
            }
        }
    }
}
