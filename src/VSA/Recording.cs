/*
 * Keeps one playback COM object per input channel in a static array shared by every Recording
 * instance and exposes channel 0's position, range, timing and frequency settings as properties.
 * PlaybackOn and PlayLoop parameter changes arrive as events; inside a change group they are held
 * back and later replayed by Restore. Turning playback on points the player at the per-application
 * recording copy, marks playback state per channel, adjusts center, span and RBW defaults and
 * switches the measurement into playback, stopping and restarting it around the change.
 * LoadPlaybackFile first copies a chosen file over that recording copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BriroDor.Vsa.Assets;
using Keysight.SA.Data;

namespace BriroDor.Measurements.VSA
{
    public class Recording
    {
        private VsaMeasurementBase _meas;

        /// <summary>
        /// Saved by MeasStop and put back by MeasStart; stays 0 until the first stop.
        /// </summary>
        private short _triggerTypeLast;
        /// <summary>
        /// True only while Restore runs, so the IsPlayback setter skips default and center/span
        /// adjustments.
        /// </summary>
        private bool _isRestore = false;
        /// <summary>
        /// Set when a change was deferred inside a change group; RestoreIfValueChange consumes it.
        /// </summary>
        private bool _isValueChange = false;

        /// <summary>
        /// Static, so players persist across instances; each entry is created once, with 1-based
        /// channel numbers.
        /// </summary>
        private static TallalorVsaAssetsLib.IVisaConfigure[] _play =
            new TallalorVsaAssetsLib.IVisaConfigure[Hardware.APP_CHANNELS];

        public Recording(VsaMeasurementBase app)
        {
            _meas = app;

            using (new ComUtil.Context())
            {
                for (int inx = 0; inx < _play.Length; inx++)
                {
                    if (_play[inx] == null)
                    {
                        _play[inx] = new AgtVsaAssetsLib.VsaTimeInputSdfClass();
                        _play[inx].Channel = (short)(inx + 1);
                    }
                }
            }

            InitializeEvents();
        }

        private void InitializeEvents()
        {
            IBooleanParameter playLoop;
            IBooleanParameter playbackOn;

            playLoop = _meas.DataDictionary[NameStringRecord.PlayLoop] as IBooleanParameter;
            playLoop.ValueChanged +=
                new EventHandler(PlayLoop_ValueChanged);

            playbackOn = _meas.DataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
            playbackOn.ValueChanged +=
                new EventHandler(PlaybackOn_ValueChanged);
        }

        /// <summary>
        /// Getter with a side effect: inside a change group of the current measurement, unless
        /// forced, it refuses the change and records it as pending.
        /// </summary>
        private bool CanValueChange
        {
            get
            {
                if (_meas.IsChangeGroup && !_meas.IsForceChange &&
                    _meas.IsCurrentMeas)
                {
                    _isValueChange = true;
                    return false;
                }
                return true;
            }
        }

        public void RestoreIfValueChange()
        {
            if (!_isValueChange) return;
            Restore();
        }

        /// <summary>
        /// Clears the pending flag first, so a change deferred again during the replay re-arms it;
        /// PlayLoop is replayed before PlaybackOn.
        /// </summary>
        public void Restore()
        {
            _isValueChange = false;
            _isRestore = true;

            PlayLoop_ValueChanged(_meas.DataDictionary[NameStringRecord.PlayLoop], null);
            PlaybackOn_ValueChanged(_meas.DataDictionary[NameStringRecord.PlaybackOn], null);

            _isRestore = false;
        }

        /// <summary>
        /// Each accessor casts the same channel object to another COM interface; the unsuffixed
        /// properties all use channel 0.
        /// </summary>
        private AgtVsaAssetsLib.IFileRecord FileRecordChan(int inx)
        {
            AgtVsaAssetsLib.IFileRecord configure = (_play[inx] as AgtVsaAssetsLib.IFileRecord);
            return configure;
        }
        private AgtVsaAssetsLib.IFileRecord FileRecord
        {
            get { return FileRecordChan(0); }
        }

        private AgtVsaAssetsLib.IPlayConfigure PlayConfigureChan(int inx)
        {
            AgtVsaAssetsLib.IPlayConfigure configure = (_play[inx] as AgtVsaAssetsLib.IPlayConfigure);
            return configure;
        }
        private AgtVsaAssetsLib.IPlayConfigure PlayConfigure
        {
            get { return PlayConfigureChan(0); }
        }

        private AgtVsaAssetsLib.IPlayPosition PlayChan(int inx)
        {
            AgtVsaAssetsLib.IPlayPosition configure = (_play[inx] as AgtVsaAssetsLib.IPlayPosition);
            return configure;
        }
        private AgtVsaAssetsLib.IPlayPosition Play
        {
            get { return PlayChan(0); }
        }

        private AgtVsaAssetsLib.IRoleTimeInputSetup InputSetupChan(int inx)
        {
            AgtVsaAssetsLib.IRoleTimeInputSetup configure = (_play[inx] as AgtVsaAssetsLib.IRoleTimeInputSetup);
            return configure;
        }
        private AgtVsaAssetsLib.IRoleTimeInputSetup InputSetup
        {
            get { return InputSetupChan(0); }
        }

        internal void MeasStart()
        {
            InputSetup.TrigType = _triggerTypeLast;
        }
        internal void MeasStop()
        {
            _triggerTypeLast = InputSetup.TrigType;
        }

        public bool IsPlayLoop
        {
            get
            {
                return Play.Loop;
            }
            set
            {
                Play.Loop = value;
            }
        }

        /// <summary>
        /// Clamps to [0, Length − 1], e.g. Length 1000 and value 1200 gives 999; with Length 0 the
        /// result is 0.
        /// </summary>
        internal int PositionNearest(int value)
        {
            if (value > (Play.Length - 1))
            {
                value = Play.Length - 1;
            }
            if (value < 0)
            {
                value = 0;
            }
            return value;
        }

        public int PlayPosition
        {
            get
            {
                return Play.Position;
            }
            set
            {
                Play.Position = PositionNearest(value);
            }
        }

        public int PlayPoints
        {
            get
            {
                return Play.Length;
            }
        }

        /// <summary>
        /// Recording start time in seconds, or 0 if the player throws.
        /// </summary>
        public double PlayDelaySec
        {
            get
            {
                try
                {
                    return Play.StartSec;
                }
                catch
                {
                    return 0.0;
                }
            }
        }

        /// <summary>
        /// A failed read or non-positive spacing becomes 1.0, which also keeps the divisions in the
        /// Sec setters finite.
        /// </summary>
        public double PlayDeltaSec
        {
            get
            {
                double delta = 0.0;
                try
                {
                    delta = Play.DeltaSec;
                }
                catch
                {
                }
                if (delta <= 0.0)
                {
                    delta = 1.0;
                }
                return delta;
            }
        }

        public int PlayStart
        {
            get
            {
                if (PlayPoints <= 0) return 0;
                return Play.StartPoint;
            }
            set
            {
                Play.StartPoint = value;
            }
        }

        /// <summary>
        /// With delay 0.001 s, delta 1e-6 s and start 500 the getter gives 0.0015 s. The setter
        /// inverts this and truncates through RngInt, without the PositionNearest clamp.
        /// </summary>
        public double PlayStartSec
        {
            get
            {
                return PlayDelaySec + PlayStart * PlayDeltaSec;
            }
            set
            {
                PlayStart = MeasUtil.RngInt((value - PlayDelaySec) / PlayDeltaSec);
            }
        }

        public int PlayStop
        {
            get
            {
                if (PlayPoints <= 0) return 0;
                return Play.StopPoint;
            }
            set
            {
                Play.StopPoint = value;
            }
        }

        public double PlayStopSec
        {
            get
            {
                return PlayDelaySec + PlayStop * PlayDeltaSec;
            }
            set
            {
                PlayStop = MeasUtil.RngInt((value - PlayDelaySec) / PlayDeltaSec);
            }
        }

        public int PlayChannels
        {
            get
            {
                return Play.Channels;
            }
        }

        public bool PlayZoom
        {
            get
            {
                return FileRecord.RecordZoom;
            }
        }

        public double PlaySpan
        {
            get
            {
                return FileRecord.UserSpan;
            }
        }

        public double PlayCenter
        {
            get
            {
                // An unzoomed recording covers 0 to span, so its center is half the span, e.g. 10
                // MHz span gives 5 MHz.
                if (!PlayZoom)
                {
                    return (PlaySpan / 2.0);
                }
                return FileRecord.RecordCenterFreq;
            }
        }

        public double PlayMaxSpan
        {
            get
            {
                return InputSetup.Bandwidth;
            }
        }

        public string CurrentFileName
        {
            get
            {
                return MySystem.CurrentRecording(
                    _meas.ParentApplication.ApplicationInfo.ScpiName);
            }
        }

        /// <summary>
        /// With no recording loaded, pushes the user's zoom, center and span parameters into the
        /// input setup. Otherwise derives them from the file: for a non-IQ recording zoom comes
        /// from the file and span doubles when the file is zoomed but the input is not; unzoomed
        /// center is half the span.
        /// </summary>
        public void SetCenterSpan()
        {
            if (PlayPoints <= 0)
            {
                InputSetup.Zoom =
                    (_meas.DataDictionary[NameStringMeas.InputZoom] as
                        IBooleanParameter).Value;
                InputSetup.CenterFreq =
                    (_meas.DataDictionary[NameStringMeas.InputCenter] as
                        IDoubleParameter).Value;
                InputSetup.Bandwidth =
                    (_meas.DataDictionary[NameStringMeas.InputSpan] as
                        IDoubleParameter).Value;
                return;
            }

            bool zoom = InputSetup.Zoom;
            double span = FileRecord.UserSpan;
            double center = InputSetup.CenterFreq;

            if (!FileRecord.RecordIQ)
            {
                zoom = FileRecord.RecordZoom;
                if (zoom && !InputSetup.Zoom) span = span * 2.0;
            }

            if (!zoom)
            {
                center = span / 2;
            }

            _meas.SetCenterSpan(zoom, center, span);
        }

        /// <summary>
        /// In playback the center default follows the recording, span maximum and default become
        /// the recorded span, and RBW default is ratio times span, e.g. 0.01 × 10 MHz = 100 kHz.
        /// Otherwise the center default is 1e9 and the measurement recomputes span limits.
        /// </summary>
        private void AdjustCenterSpanDefaults(bool isPlayback)
        {
            IFrequencyParameter centerParam =
                _meas.DataDictionary[NameStringMeas.InputCenter] as IFrequencyParameter;
            if (isPlayback)
            {
                centerParam.DefaultValue = PlayCenter;
            }
            else
            {
                centerParam.DefaultValue = 1e9;
            }

            if (isPlayback)
            {
                IFrequencyParameter spanParam =
                    _meas.DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter;
                spanParam.MaxValue = PlaySpan;
                spanParam.DefaultValue = spanParam.MaxValue;

                IFrequencyParameter rbwParam =
                    _meas.DataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;
                rbwParam.DefaultValue = _meas.DefaultRbwSpanRatio * spanParam.DefaultValue;
            }
            else
            {
                _meas.AdjustSpanMaxAndDefaults(false);
            }
        }

        public void LoadPlaybackFile(string fileName)
        {
            bool isRunning = (_meas.Measurement.IsRunning);
            if (isRunning)
            {
                // Must stop before copying.
                _meas.Measurement.Stop();
            }

            // Releases the player's hold on the copy so it can be overwritten.
            if (IsPlayback) PlayConfigure.FileName = "";
            string currentFileName = CurrentFileName;
            if (File.Exists(currentFileName))
            {
                // Clears attributes such as read-only so the overwrite does not fail.
                File.SetAttributes(currentFileName, FileAttributes.Normal);
            }

            File.Copy(fileName, currentFileName,
                overwrite: true);

            IStringParameter recordFile = (IStringParameter)
                _meas.DataDictionary[NameStringRecord.RecordFile];
            // Stores the source file name, while playback reads the copy.
            recordFile.Value = fileName;

            // Reassigning true reloads the new copy and reapplies state and defaults.
            if (IsPlayback) IsPlayback = true;
            _meas.Measurement.SetForceInitialize();
            _meas.Measurement.IsForceRestart = true;

            SetCenterSpan();

            if (IsPlayback && _meas.Measurement.IsPlayback)
            {
                IFrequencyParameter rbwParam =
                 _meas.DataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;

                IFrequencyParameter spanParam =
                    _meas.DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter;

                // If the new recording narrowed the span while RBW sits above its default, RBW is
                // preset.
                if (spanParam.PreviousValue > spanParam.Value &&
                    rbwParam.Value > rbwParam.DefaultValue)
                {
                    rbwParam.Preset();
                }
            }

            if (isRunning)
            {
                _meas.Measurement.Run(false);
            }
        }

        public bool IsPlayback
        {
            get
            {
                return _meas.Measurement.State.get_BoolItem(
                    NameStringRecord.PlaybackOn, false);
            }
            set
            {
                string currentFileName = CurrentFileName;
                bool isRunning = _meas.Measurement.IsRunning;
                if (isRunning)
                {
                    _meas.Measurement.Stop();
                }

                // Playback turns on only when requested and the copy exists; otherwise it is
                // turned off even if true was asked for.
                bool isPlay = value && File.Exists(currentFileName);
                if (isPlay)
                {
                    PlayConfigure.FileName = currentFileName;
                    for (int inx = 0; inx < Hardware.APP_CHANNELS; inx++)
                    {
                        // Marks the role and data keys of every channel with that channel's
                        // player.
                        _meas.Measurement.State.SetMarkItem(
                            StateKey.KeyCh(NameStringRecord.RolePlayback, inx),
                            true, PlayConfigureChan(inx));
                        _meas.Measurement.State.SetMarkItem(
                            StateKey.KeyCh(NameStringRecord.CrtnData, inx),
                            true, PlayConfigureChan(inx));
                    }
                    if (!_isRestore && !_meas.IsBooting)
                    {
                        AdjustCenterSpanDefaults(true);
                        SetCenterSpan();

                        // Tested before the flag flips below, so RBW is flagged as changed only on
                        // a switch into playback.
                        if (isPlay!=_meas.Measurement.IsPlayback)
                        {
                            IFrequencyParameter rbwParam =
                             _meas.DataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;
                            _meas.SetChange(rbwParam);
                        }
                    }
                }
                else
                {
                    PlayConfigure.FileName = "";
                    for (int inx = 0; inx < Hardware.APP_CHANNELS; inx++)
                    {
                        _meas.Measurement.State.Remove(
                            StateKey.KeyCh(NameStringRecord.RolePlayback, inx));
                        _meas.Measurement.State.Remove(
                            StateKey.KeyCh(NameStringRecord.CrtnData, inx));
                    }
                    if (!_isRestore && !_meas.IsBooting)
                    {
                        AdjustCenterSpanDefaults(false);
                        // Presets center and span in one change group so they apply together.
                        using (_meas.NewChangeGroup())
                        {
                            IFrequencyParameter centerParam =
                                _meas.DataDictionary[NameStringMeas.InputCenter] as IFrequencyParameter;
                            IFrequencyParameter spanParam =
                                _meas.DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter;
                            centerParam.Preset();
                            spanParam.Preset();
                        }
                    }
                }
                // Only an actual switch flips the measurement's playback flag and forces a
                // restart.
                if (isPlay != _meas.Measurement.IsPlayback)
                {
                    _meas.Measurement.IsPlayback = isPlay;
                    _meas.Measurement.IsForceRestart = true;
                }
                if (isRunning)
                {
                    _meas.Measurement.Run(false);
                }
            }
        }

        private void PlaybackOn_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            // Marks the parameter as changed before applying it; skipped when CanValueChange
            // defers it.
            _meas.SetChange(sender);

            IsPlayback = (sender as IBooleanParameter).Value;
        }

        private void PlayLoop_ValueChanged(object sender, EventArgs e)
        {
            if (!CanValueChange) return;

            IsPlayLoop = (sender as IBooleanParameter).Value;
        }
    }
}
