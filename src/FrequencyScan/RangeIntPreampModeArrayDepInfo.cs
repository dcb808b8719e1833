/*
 * Keeps each range's preamp mode (Off, Low, Full) consistent with that range's band and on/off
 * state, in both directions. ElementFirstChanged maps a newly set mode onto state and band. Adjust
 * runs with the band or state wrapper as instigator and rebuilds the mode from them. Full needs a
 * high-band preamp; without one, the mode falls back to Low and an error message is posted when
 * the message service exists.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FrequencyScan
{
    public class RangeIntPreampModeArrayDepInfo : ParameterArrayDepInfo
    {
        private static Type[] _superiors = new Type[] { typeof(RangeIntPreampBandArrayDepInfo), typeof(RangeIntPreampStateArrayDepInfo) };

        private Keysight.SA.Data.IEnumParameterArray _preampModeArray;
        private Keysight.SA.Data.IEnumParameterArray _preampBandArray;
        private Keysight.SA.Data.IBooleanParameterArray _preampStateArray;

        public RangeIntPreampModeArrayDepInfo(InstInterfaces.IDataDictionary info)
            : base((Keysight.SA.Data.IParameterArray)info["RangeIntPreampMode"], _superiors)
        {
            _data = info;
            _preampModeArray = _data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("RangeIntPreampMode");
            _preampBandArray = _data.SafeGet<Keysight.SA.Data.IEnumParameterArray>(NameStrings.RangeIntPreampBand);
            _preampStateArray = _data.SafeGet<Keysight.SA.Data.IBooleanParameterArray>(NameStrings.RangeIntPreampState);
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (_preampModeArray[indexThatChanged].Value.Equals(PreampMode.Off))
            {
                // Off only clears the state; the band keeps whatever value it had.
                _preampStateArray[indexThatChanged].Value = false;
            }
            else
            {
                _preampStateArray[indexThatChanged].Value = true;
                // Only Full selects the high band. Low, or any other mode that is not Off, selects
                // the low band.
                if (_preampModeArray[indexThatChanged].Value.Equals(PreampMode.Full))
                {
                    if (!PreampBandUtilities.HighbandPreampExists(_data))
                    {
                        IMessageService msg = InstrumentServiceProvider.GetService<IMessageService>();
                        if (msg != null)
                            msg.PostErrorMsg(ScpiStatusNumber.HardwareMissing, " Option not installed");

                        // Mode and band are both set to low. This matches what Adjust would derive
                        // from state on plus low band.
                        _preampModeArray[indexThatChanged].Value = PreampMode.Low;
                        _preampBandArray[indexThatChanged].Value = PreampBand.Low;
                    }
                    else
                        _preampBandArray[indexThatChanged].Value = PreampBand.High;
                }
                else
                    _preampBandArray[indexThatChanged].Value = PreampBand.Low;
            }
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo pads = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (pads == null)
                return;
            int changedIndex = pads.ChangedIndex;

            // State takes priority: a range with the preamp off maps to Off whatever its band.
            // Otherwise the band decides. For example, state true with band High maps to Full.
            if (!_preampStateArray[changedIndex].Value)
            {
                _preampModeArray[changedIndex].Value = PreampMode.Off;
                return;
            }
            if ((_preampBandArray[changedIndex].Value).Equals(PreampBand.Low))
            {
                _preampModeArray[changedIndex].Value = PreampMode.Low;
                return;
            }
            _preampModeArray[changedIndex].Value = PreampMode.Full;
        }

    }
}
