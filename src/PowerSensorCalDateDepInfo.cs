/*
 * Validates the power sensor calibration date whenever it is changed directly. The date is held as
 * an integer in year, month, day digit order. FirstChange turns the value into its decimal string,
 * and IsValidDate checks its length, the month, the year range and the day against that month's
 * length. If any check fails, the previous value is restored and a data-out-of-range error is
 * posted through the message service fetched at construction.
 */
#region Using Declarations

using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Application;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class validates the PowerSensorCalDate.
    /// </summary>
    public class PowerSensorCalDateDepInfo : DataObjDepInfo
    {


        #region Private members

        /// <summary>
        /// Maintains a pointer to IntParameter, which stores Power Sensor Cal Date value
        /// </summary>
        private IntParameter _powerSensorCalDate;
        /// <summary>
        /// Maintains a pointer to the message service
        /// </summary>
        private IMessageService _msgService;
        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        public PowerSensorCalDateDepInfo(IDataDictionary dic)
            : base((IParameter)dic.SafeGet<IntParameter>("PowerSensorCalDate"), dic)
        {
            _powerSensorCalDate = dic.SafeGet<IntParameter>("PowerSensorCalDate");
            _msgService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();

        }

        private bool IsValidDate(string date)
        {
            // Any value without exactly eight characters, such as 1234567, is rejected before the
            // substrings are taken.
            if (date.Length != 8)
                return false;
            int year = Convert.ToInt32(date.Substring(0, 4));
            int month = Convert.ToInt32(date.Substring(4, 2));
            int day = Convert.ToInt32(date.Substring(6, 2));
            if (month < 1 || month > 12)
                return false;
            // DaysInMonth throws for years outside 1 to 9999, so such years are rejected first.
            // For example, the value -1231231 gives year -123.
            if ((year < DateTime.MinValue.Year) || (year > DateTime.MaxValue.Year))
                return false;
            // DaysInMonth accounts for leap years, so day 29 in month 2 passes only in a leap
            // year.
            int maxMonthDay = DateTime.DaysInMonth(year, month);
            if (day < 1 || day > maxMonthDay)
                return false;
            return true;
        }

        public override void FirstChange()
        {
            if (!IsValidDate(_powerSensorCalDate.Value.ToString()))
            {
                // The previous value is restored so that an invalid date does not stay set.
                _powerSensorCalDate.Value = _powerSensorCalDate.PreviousValue;
                string message = String.Format(ApplicationResourceHelper.GetMessage(CommonResources.INVALIDDATE), SoftpanelResources.CalibrationDate);
                _msgService.PostErrorMsg(ScpiStatusNumber.DataOutOfRange, message);
            }
        }

    }
}
