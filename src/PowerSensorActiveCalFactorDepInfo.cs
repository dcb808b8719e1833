#region Using Declarations

using System;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

#endregion

namespace BriroDor.Measurements
{
    /// <summary>
    /// This class establishes dependency between the PowerSensorActiveCf and the calibration factor table.
    /// </summary>
    public class PowerSensorActiveCalFactorDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// This class will be dependent on the Center Frequency and the
        /// calibration factor frequency and data lists
        /// </summary>
        private static string[] _sups = new string[] { "Center Frequency", "PowerSensorCfFreq",
            "PowerSensorCfData" };

        #region Private members

        /// <summary>
        /// Maintains a pointer to FrequencyParameter,which stores center frequency
        /// </summary>
        private FrequencyParameter _centerFreq;
        /// <summary>
        /// Maintains a pointer to ListParameter, which stores the frequency list value
        /// </summary>
        private ListParameter _calFactorFreq;
        /// <summary>
        /// Maintains a pointer to ListParameter, which stores the data list value
        /// </summary>
        private ListParameter _calFactorData;
        /// <summary>
        /// Maintains a pointer to DoubleParameter, which stores power sensor Cf value
        /// </summary>
        private DoubleParameter _powerSensorActiveCf;
        #endregion


        /// <summary>
        /// Constructor for this class
        /// </summary>
        /// <param name="dic"> The data dictionary to use.</param>
        public PowerSensorActiveCalFactorDepInfo(IDataDictionary dic)
            : base((IParameter)dic.SafeGet<DoubleParameter>("PowerSensorActiveCf"), dic, _sups)
        {
            // The frequency and data lists are matched by index; only the length of the shorter
            // list is used.
            _centerFreq = dic.SafeGet<FrequencyParameter>("Center Frequency");
            _calFactorFreq = dic.SafeGet<ListParameter>("PowerSensorCfFreq");
            _calFactorData = dic.SafeGet<ListParameter>("PowerSensorCfData");
            _powerSensorActiveCf = dic.SafeGet<DoubleParameter>("PowerSensorActiveCf");
        }

        public override void Adjust()
        {
            // The active factor is worked out again from scratch whenever the center frequency or
            // either list changes.
            _powerSensorActiveCf.Value = GetCalFactorData();
        }

        private double GetCalFactorData()
        {
            // With empty lists no loop runs and the default of 100 is returned.
            int loopCount = Math.Min(_calFactorFreq.Value.Length, _calFactorData.Value.Length);

            // For a single-point table, that point's factor is returned when its frequency matches
            // the center frequency.
            if (loopCount == 1)
            {
                if (_calFactorFreq.Value[0] == _centerFreq)
                {
                    return (double)_calFactorData.Value[0];
                }                
            }
            
            for (int ii = 0; ii < loopCount; ii++)
            {
                // An exact frequency match returns that factor without interpolation.
                if ((double)_calFactorFreq.Value[ii] == _centerFreq.Value)
                {
                    return (double)_calFactorData.Value[ii];
                }
                else if ((double)_calFactorFreq.Value[ii] > _centerFreq.Value)
                {
                    // A center frequency below the first point is not extrapolated: the loop stops
                    // and the default is returned.
                    if (ii != 0)
                    {
                        return DoLinearInterpolation(ii - 1);
                    }
                    break;
                }
            }
            // Frequencies outside the table, including those above the last point, get the default
            // factor of 100.
            return 100.0;
        }

        private double DoLinearInterpolation(int index)
        {
            double a = (double)_calFactorFreq.Value[index];
            double b = (double)_calFactorData.Value[index];
            double c = (double)_calFactorFreq.Value[index + 1];
            double d = (double)_calFactorData.Value[index + 1];
            double x = _centerFreq.Value;

            // Straight-line interpolation between points: 1 GHz at 90 and 2 GHz at 100, with the
            // center at 1.5 GHz, gives 95.
            return ((x - a) * (d - b) / (c - a)) + b;
        }
    }
}
