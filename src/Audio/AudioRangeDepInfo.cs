/*
 * On the first change of AudioRange, turns off audio input autoranging and makes the measurement
 * abort and restart.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;

namespace BriroDor.Measurements.Audio
{
    public class AudioRangeDepInfo : AudioDepInfo
    {
        private IMeasurement _meas;

        public AudioRangeDepInfo(IDataDictionary data, IMeasurement meas)
            : base(data, "AudioRange")
        {
            ConnectDataTouchedEvent();
            _meas = meas;
        }

        public override void FirstChange()
        {
            _autorangeState.Value = false;
            _meas.AbortAndRestart();
        }
    }
}
