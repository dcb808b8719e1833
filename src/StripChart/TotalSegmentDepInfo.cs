/*
 * Recomputes values that depend on the maximum duration and the measurement time, whose
 * dependencies are listed as superiors by type name. Adjust sets the segment count and resets
 * every data trace to its default. It then rescales the X scale, X reference and marker X limits
 * to the maximum duration.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.SA.Data;

using Names = BriroDor.Names;

using Common.DR;

namespace BriroDor.Measurements.StripChart
{
    public class TotalSegmentDepInfo : DataObjDepInfo
    {
        private static string[] _superior = new string[] { typeof(MaxDurationDepInfo).Name, typeof(MeasTimeDepInfo).Name };
        private IDoubleParameter _schMaxDuration;
        private ITimeParameter _measTime;
        private IIntParameter _totalSegment;
        private ITimeParameter _xScalePerDiv;
        private ITimeParameter _xRefLevel;
        private IDoubleParameterArray _markerXArray;
        private SAListParameterArray<float> _dataTrace;

        public TotalSegmentDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.TotalSegment), data, _superior)
        {
            // hold on to the dependent
            _schMaxDuration = _data.SafeGet<IDoubleParameter>(NameStrings.SchMaxDuration);
            _measTime = _data.SafeGet<ITimeParameter>(Names.MeasTime);
            _totalSegment = _data.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            _xScalePerDiv = _data.SafeGet<ITimeParameter>(NameStrings.XScalePerDiv);
            _xRefLevel = _data.SafeGet<ITimeParameter>(NameStrings.XRefLevel);
            _markerXArray = _data.SafeGet<IDoubleParameterArray>("MarkerXValue");
            _dataTrace = _data.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
        }
        /// <summary>
        /// The segment count truncates toward zero: a maximum duration of 100 with a measurement
        /// time of 3 gives 33.
        /// </summary>
        public override void Adjust()
        {
            // calc the total segment
            _totalSegment.Value = (int)(_schMaxDuration.Value / _measTime.Value);

            // clear the data traces...
            for (int i = 0; i < StripChartMeasurement.TRACE_NUM; i++)
            {
                // Traces 0 to TRACE_NUM-1 are reset to their defaults on every adjustment,
                // whatever they held.
                _dataTrace[i].Value = _dataTrace[i].DefaultValue;
            }

            // max of the scale per div is max duration / 10.
            // since the other view is only 1/10 of the entire screen...
            _xScalePerDiv.MaxValue = _schMaxDuration.Value / 10;
            // Uses the scale's minimum, not its current value. Example: maximum duration 100 and a
            // minimum of 0.001 per division give -(100 - 0.01) = -99.99.
            _xRefLevel.MinValue = -(_schMaxDuration.Value - (_xScalePerDiv.MinValue * 10));
            // Only the first 12 marker X entries get the new lower bound of minus the maximum
            // duration; their upper bounds are not changed here.
            for (int i = 0; i < 12; i++)
            {
                _markerXArray[i].MinValue = -_schMaxDuration.Value;
            }
        }
    }
}
