/*
 * Creates the time parameters for recording and for stepping a playback window through a
 * recording, and registers the step and record actions in the data dictionary. Step forward and
 * step back move CurrentPosition by WindowLength, clamped to the PlaybackStart to PlaybackStop
 * range. Record switches the data source to soft record and sets IsRecording. Each action then
 * restarts the current application's measurement. SetupScpi binds most of these parameters and
 * actions to sense or calculate SCPI commands built from the name passed in.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    // Creates and initializes an instance of all of the public DEMOD acquisition parameters
    // (by accessing the DEMOD state factory class).

    internal class RecordAndPlaybackStateFactory : StateFactoryBase
    {
        // hardware
        private IParameter _recordLength;       // RecordLength

        // measurement
        private IParameter _windowLength;       // WindowLength
        private IParameter _playbackStart;      // PlaybackStart
        private IParameter _playbackStop;       // PlaybackStop
        private IParameter _currentPosition;    // CurrentPosition
        /// <summary>
        /// Saved with the UI state, unlike the playback parameters above, which have no save or
        /// recall.
        /// </summary>
        private IParameter _currentPositionUI;  // CurrentPositionUI
        private IParameter _isRecording;        // IsRecording

        // immediate operations
        private ImmediateAction _stepForward;   // step forward
        private ImmediateAction _stepBack;      // step back
        private ImmediateAction _record;        // record

        // Sets data dictionary entries to their default values.
        public RecordAndPlaybackStateFactory(IDataDictionary data, string scpiName)
            : base("RecordAndPlaybackStateFactory")
        {
            // RecordLength
            var recordLength = new TimeParameter
            {
                Key = "RecordLength",
                DefaultValue = 1.0,
                MinValue = 0.0,
                StepProvider = new ConstantStepProvider(1.0e-6),
                RpgProvider = new ConstantStepProvider(1.0e-6),
                SaveRecallType = ParameterSaveRecallType.None
            };
            // RecordLength defaults to 1.0 with a minimum of 0.0. Both key steps and knob steps
            // are 1e-6, and it is not saved or recalled.
            _recordLength = recordLength;

            // WindowLength
            var windowLength = new TimeParameter
            {
                Key = "WindowLength",
                DefaultValue = 1.0e-3,
                MinValue = 0.0,
                StepProvider = new ConstantStepProvider(1.0e-6),
                RpgProvider = new ConstantStepProvider(1.0e-6),
                SaveRecallType = ParameterSaveRecallType.None
            };
            // The default window of 1.0e-3 is the distance one StepForward or StepBack moves
            // CurrentPosition.
            _windowLength = windowLength;

            // PlaybackStart
            var playbackStart = new TimeParameter
            {
                Key = "PlaybackStart",
                DefaultValue = 0.0,
                MinValue = 0.0,
                StepProvider = new ConstantStepProvider(1.0e-6),
                RpgProvider = new ConstantStepProvider(1.0e-6),
                SaveRecallType = ParameterSaveRecallType.None
            };
            // PlaybackStart is the lower clamp used by StepBack.
            _playbackStart = playbackStart;

            // PlaybackStop
            var playbackStop = new TimeParameter
            {
                Key = "PlaybackStop",
                DefaultValue = 1.0,
                MinValue = 0.0,
                StepProvider = new ConstantStepProvider(1.0e-6),
                RpgProvider = new ConstantStepProvider(1.0e-6),
                SaveRecallType = ParameterSaveRecallType.None
            };
            // PlaybackStop is the upper clamp used by StepForward. Its 1.0 default matches
            // RecordLength's default.
            _playbackStop = playbackStop;

            // CurrentPosition
            var currentPosition = new TimeParameter
            {
                Key = "CurrentPosition",
                DefaultValue = 0.0,
                MinValue = 0.0,
                StepProvider = new ConstantStepProvider(1.0e-6),
                RpgProvider = new ConstantStepProvider(1.0e-6),
                SaveRecallType = ParameterSaveRecallType.None
            };
            // CurrentPosition starts at 0.0, the same as the default PlaybackStart, so the window
            // begins at the start of playback.
            _currentPosition = currentPosition;

            // CurrentPositionUI
            var currentPositionUI = new TimeParameter
            {
                Key = "CurrentPositionUI",
                SaveRecallType = ParameterSaveRecallType.UIState
            };
            // Only the key and save type are set, so no default, minimum or step is given here.
            _currentPositionUI = currentPositionUI;

            // IsRecording
            var isRecording = new BooleanParameter
            {
                Key = "IsRecording",
                DefaultValue = false,
                SaveRecallType = ParameterSaveRecallType.UIState
            };
            // IsRecording starts false, and only StartRecording sets it to true here.
            _isRecording = isRecording;

            // StepForward
            data.Add("StepForward", _stepForward = new ImmediateAction
            {
                CallbackDelegate = new Action(() => StepForward(data))
            });

            // StepBack
            data.Add("StepBack", _stepBack = new ImmediateAction
            {
                CallbackDelegate = new Action(() => StepBack(data))
            });

            // StartRecording
            data.Add("Record", _record = new ImmediateAction
            {
                CallbackDelegate = new Action(() => StartRecording(data))
            });

            // Called last because SetScpiCommand uses the fields assigned above. Any field still
            // unassigned at that point would be passed as null.
            SetupScpi(data, scpiName);
        }

        /// <summary>
        /// Advances the position by one window, capped at PlaybackStop. For example, position
        /// 0.9995 with window 0.001 and stop 1.0 gives min(1.0005, 1.0) = 1.0. It then restarts the
        /// measurement so the new window is processed.
        /// </summary>
        private static void StepForward(IDataDictionary data)
        {
            var currentPosition = data.SafeGet<IDoubleParameter>("CurrentPosition");
            currentPosition.Value = Math.Min(currentPosition.Value + data.SafeGetValue<double>("WindowLength"),
                                             data.SafeGetValue<double>("PlaybackStop"));

            RestartMeasurement();
        }

        /// <summary>
        /// Moves back one window, floored at PlaybackStart. For example, position 0.0005 with
        /// window 0.001 and start 0 gives max(-0.0005, 0) = 0.
        /// </summary>
        private static void StepBack(IDataDictionary data)
        {
            var currentPosition = data.SafeGet<IDoubleParameter>("CurrentPosition");
            currentPosition.Value = Math.Max(currentPosition.Value - data.SafeGetValue<double>("WindowLength"),
                                             data.SafeGetValue<double>("PlaybackStart"));

            RestartMeasurement();
        }

        /// <summary>
        /// The data source and the flag are set before the restart, so the restarted measurement
        /// runs with soft record selected.
        /// </summary>
        private static void StartRecording(IDataDictionary data)
        {
            // enable soft record

            data.SafeGet<IParameter>("DataSource").Value =
                DataSourceGeneralPurpose.SoftRecord;

            var isRecording = data.SafeGet<IBooleanParameter>("IsRecording");
            isRecording.Value = true;

            RestartMeasurement();
        }

        /// <summary>
        /// Returns quietly when there is no application container, or when its current application
        /// is not an IApplication. In that case the position change stands but no measurement
        /// restarts.
        /// </summary>
        private static void RestartMeasurement()
        {
            var applicationContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (applicationContainer == null) return;
            var application = applicationContainer.CurrentApplication as IApplication;
            if (application == null) return;

            application.RestartMeas();
        }

        // When SCPI is enabled, specify the format of the application SCPI command These commands
        // are used to control the algorithm that is unique to the application.
        private void SetupScpi(IDataDictionary data, string scpiName)
        {
            // find prefixes for sense and calculate subsystems
            var senseScpiName = "[:SENSe]:" + scpiName;
            // With scpiName "DEMod", the prefixes give "[:SENSe]:DEMod:RECord:TIME" and
            // ":CALCulate:DEMod:PLAY:STARt". CurrentPositionUI and IsRecording get no command
            // here.
            var calcScpiName = ":CALCulate:" + scpiName;

            // recording length
            // :[SENSe:]DEMod</path>:RECord:TIME <time>
            // get
            // :[SENSe:]DEMod</path>:RECord:TIME?
            SetScpiCommand(_recordLength, senseScpiName + ":RECord:TIME");

            // playback start
            // :CALCulate:DEMod</path>:PLAY:STARt <time>
            // get
            // :CALCulate:DEMod</path>:PLAY:STARt?
            SetScpiCommand(_playbackStart, calcScpiName + ":PLAY:STARt");

            // playback stop
            // :CALCulate:DEMod</path>:PLAY:STOP <time>
            // get
            // :CALCulate:DEMod</path>:PLAY:STOP?
            SetScpiCommand(_playbackStop, calcScpiName + ":PLAY:STOP");

            // current position
            // :CALCulate:DEMod</path>:PLAY:WINDow:POSition <time>
            // get
            // :CALCulate:DEMod</path>:PLAY:WINDow:POSition?
            SetScpiCommand(_currentPosition, calcScpiName + ":PLAY:WINDow:POSition");

            // window length
            // :CALCulate:DEMod</path>:PLAY:WINDow:LENGth <time>
            // get
            // :CALCulate:DEMod</path>:PLAY:WINDow:LENGth?
            SetScpiCommand(_windowLength, calcScpiName + ":PLAY:WINDow:LENGth");

            // step forward
            // :CALCulate:DEMod</path>:PLAY:WINDow:FORWard
            SetScpiCommand(_stepForward, calcScpiName + ":PLAY:WINDow:FORWard");

            // step back
            // :CALCulate:DEMod</path>:PLAY:WINDow:BACKard
            SetScpiCommand(_stepBack, calcScpiName + ":PLAY:WINDow:BACKard");

            // record ON
            // :[SENSe:]DEMod</path>:RECord
            SetScpiCommand(_record, senseScpiName + ":RECord");
        }
    }
}
