/*
 * Builds a combined calibration date-and-time string from the date parameter and the time-of-day
 * parameter. Adjust reruns when either superior changes: the date validation rule or the time
 * parameter.
 */
#region Using Declarations

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInfo for power sensor calibration date and time
    /// </summary>
    public class PowerSensorCalDateTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Constructor for PowerSensorCalDateTimeDepInfo class
        /// </summary>
        /// <param name="dic">DataDictionary</param>
        public PowerSensorCalDateTimeDepInfo(IDataDictionary dic)
            : base((IParameter)dic.SafeGet<StringParameter>("PowerSensorCalDateTime"), dic, _sups)
        {
            _powerSensorCalDateTime = dic.SafeGet<StringParameter>("PowerSensorCalDateTime");
            _powerSensorCalDate = dic.SafeGet<IntParameter>("PowerSensorCalDate");
            _powerSensorCalTime = dic.SafeGet<TimeOfDayParameter>("PowerSensorCalTime");

        }

        /// <summary>
        /// Adjust method for PowerSensorCalDateTimeDepInfo class
        /// </summary>
        public override void Adjust()
        {
            DateTime time;
            // The TryParse result is ignored. If the formatted time cannot be parsed, time stays
            // DateTime.MinValue and is shown as midnight.
            DateTime.TryParse(_powerSensorCalTime.FormattedString, out time);
            // The time uses a 12-hour clock with seconds and the culture's AM/PM designator, and
            // is joined to the date text by a single space.
            _powerSensorCalDateTime.Value = _powerSensorCalDate.ToString() + " " + time.ToString("h:mm:ss tt");
        }

        private StringParameter _powerSensorCalDateTime;
        private IntParameter _powerSensorCalDate;
        private TimeOfDayParameter _powerSensorCalTime;


        /// <summary>
        /// The first superior is the date rule's type name, so a change to the date that has been
        /// through validation triggers Adjust.
        /// </summary>
        private static string[] _sups = new string[] {typeof(PowerSensorCalDateDepInfo).Name, 
            "PowerSensorCalTime" };
    }
}
