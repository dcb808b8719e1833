/*
 * Keeps capture and playback time parameters consistent by clipping one parameter whenever it, or
 * any key it lists as superior, changes. RecordLength is capped at the longest capture the active
 * IF database allows for the current sample rate and data format. PlaybackStart and PlaybackStop
 * are held at or below RecordLength minus WindowLength unless gating is on, and are kept in order
 * with each other. CurrentPosition is held between them. Each handler runs one shared clip routine
 * from both FirstChange and Adjust, and reads the other values from the shared data dictionary.
 */
namespace BriroDor.Measurements
{
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System.Linq;

    /// <summary>
    /// Dependency information for Fast IF record length.
    /// </summary>
    internal class RecordLengthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Data key of the sample rate. It is also passed to the base as a superior key, so a rate
        /// change re-runs the clip.
        /// </summary>
        private readonly string _sampleRateKey;

        /// <summary>
        /// Maps a sample rate to an IF path. If the delegate is null or it returns null,
        /// IFPathSelection is left unchanged.
        /// </summary>
        private readonly System.Func<double, BriroDor.Types.IFPathSelection?> _getIFPathSelection;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordLengthDepInfo"/> class.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        /// <param name="sampleRateKey">Sample rate key.</param>
        /// <param name="getIFPathSelection">Function to get IF Path Type.</param>
        public RecordLengthDepInfo(IDataDictionary data, string sampleRateKey, System.Func<double, BriroDor.Types.IFPathSelection?> getIFPathSelection)
            : base(data.SafeGet<IParameter>("RecordLength"), data, new[] { sampleRateKey, "FastCaptureDataFormat" }, "RecordLength")
        {
            _sampleRateKey = sampleRateKey;
            _getIFPathSelection = getIFPathSelection;
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            ClipValue();
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            ClipValue();
        }

        /// <summary>
        /// Writes IFPathSelection before the cap is computed, so the limit below is read after the
        /// path has been chosen.
        /// </summary>
        private void ClipValue()
        {
            BriroDor.Types.FastCaptureDataFormatType dataFormat = _data.SafeGetValue<BriroDor.Types.FastCaptureDataFormatType>("FastCaptureDataFormat");
            double sampleRate = _data.SafeGetValue<double>(_sampleRateKey);

            if (dataFormat == BriroDor.Types.FastCaptureDataFormatType.Auto)
            {
                // Auto resolves by rate. For example, 40e6 Sa/s picks Long, while exactly 50e6
                // Sa/s picks Short.
                dataFormat = (sampleRate < 50000000) ? FastCaptureDataFormatType.Long : FastCaptureDataFormatType.Short;
            }

            BriroDor.Types.IFPathSelection? pathSelect = _getIFPathSelection?.Invoke(sampleRate);
            if (pathSelect != null)
            {
                _data.SafeGet<IParameter>("IFPathSelection").Value = pathSelect.Value;
            }

            long maxCapturePoints = _data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB").GetMaxFastCapturePoints(dataFormat, sampleRate);
            // This is the longest record in seconds. For example, 1,000,000 points at 10e6 Sa/s
            // gives 0.1 s.
            double sampleTime = maxCapturePoints / sampleRate;

            // The value is only ever lowered. A record length below the cap is kept as set.
            if ((double)_externalObj.Value > sampleTime)
            {
                _externalObj.Value = sampleTime;
            }
        }
    }

    /// <summary>
    /// Dependency information for PlaybackStart.
    /// </summary>
    internal class PlaybackStartDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackStartDepInfo"/> class.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        public PlaybackStartDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("PlaybackStart"), data, GetSuperiorKeys(), "PlaybackStart")
        {
        }

        /// <summary>
        /// A change to any of these keys triggers Adjust on PlaybackStart.
        /// </summary>
        private static string[] GetSuperiorKeys()
        {
            return new string[] { "PlaybackStop", "RecordLength", "WindowLength", "GateState" };
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            ClipValue();
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            ClipValue();
        }

        private void ClipValue()
        {
            double start = (double)_externalObj.Value;
            // The upper cap applies when the GateState key is missing or gating is off. For
            // example, a 1.0 s record with a 0.2 s window limits start to 0.8 s.
            if (!_data.Contains("GateState") || !_data.SafeGetValue<bool>("GateState"))
            {
                double totalTime = _data.SafeGetValue<double>("RecordLength");
                double windowLength = _data.SafeGetValue<double>("WindowLength");
                if (start > (totalTime - windowLength))
                {
                    start = totalTime - windowLength;
                    _externalObj.Value = start;
                }
            }

            // This check uses the start value after the cap above, so start never ends past stop.
            double stop = _data.SafeGetValue<double>("PlaybackStop");
            if (start > stop)
            {
                _externalObj.Value = stop;
            }
        }
    }

    /// <summary>
    /// Dependency information for PlaybackStop.
    /// </summary>
    internal class PlaybackStopDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaybackStopDepInfo"/> class.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        public PlaybackStopDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("PlaybackStop"), data, GetSuperiorKeys(), "PlaybackStop")
        {
        }

        private static string[] GetSuperiorKeys()
        {
            return new string[] { "PlaybackStart", "RecordLength", "WindowLength", "GateState" };
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            ClipValue();
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            ClipValue();
        }

        /// <summary>
        /// This mirrors PlaybackStartDepInfo. Stop gets the same record-minus-window cap, and is
        /// then raised to start if it falls below it.
        /// </summary>
        private void ClipValue()
        {
            double stop = (double)_externalObj.Value;
            if (!_data.Contains("GateState") || !_data.SafeGetValue<bool>("GateState"))
            {
                double totalTime = _data.SafeGetValue<double>("RecordLength");
                double windowLength = _data.SafeGetValue<double>("WindowLength");
                if (stop > (totalTime - windowLength))
                {
                    stop = totalTime - windowLength;
                    _externalObj.Value = stop;
                }
            }

            double start = _data.SafeGetValue<double>("PlaybackStart");
            if (start > stop)
            {
                _externalObj.Value = start;
            }
        }
    }

    /// <summary>
    /// Dependency information for CurrentPosition.
    /// </summary>
    internal class CurrentPositionDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentPositionDepInfo"/> class.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        public CurrentPositionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("CurrentPosition"), data, GetSuperiorKeys(), "CurrentPosition")
        {
        }

        private static string[] GetSuperiorKeys()
        {
            return new string[] { "PlaybackStart", "PlaybackStop" };
        }

        /// <inheritdoc />
        public override void FirstChange()
        {
            // Copies the value to CurrentPositionUI only after clipping, so the UI parameter
            // always shows the clamped position.
            ClipValue();
            _data.SafeGet<IDoubleParameter>("CurrentPositionUI").Value = (double)_externalObj.Value;
        }

        /// <inheritdoc />
        public override void Adjust()
        {
            ClipValue();
            _data.SafeGet<IDoubleParameter>("CurrentPositionUI").Value = (double)_externalObj.Value;
        }

        /// <summary>
        /// Clamps the position into the range from start to stop, checking start first. With start
        /// 0.2 and stop 0.5, a position of 0.7 becomes 0.5. If start exceeds stop, any position
        /// below start becomes start.
        /// </summary>
        private void ClipValue()
        {
            double start = _data.SafeGetValue<double>("PlaybackStart");
            double stop = _data.SafeGetValue<double>("PlaybackStop");

            double position = (double)_externalObj.Value;
            if (position < start)
            {
                _externalObj.Value = start;
                return;
            }

            if (position > stop)
            {
                _externalObj.Value = stop;
                return;
            }
        }
    }
}
