/*
 * Classifies the measurement's Y-axis amplitude unit as linear voltage or linear power, and
 * converts ratios to and from decibels. Voltage ratios use the 20·log10 rule and power ratios use
 * the 10·log10 rule.
 */
using System;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA
{
    class ConvertY
    {
        /// <summary>
        /// Returns true when "Y Axis Unit" is linear or V; any other unit, W included, gives false.
        /// The entry must exist and be an amplitude-unit parameter, because the cast result is
        /// dereferenced directly.
        /// </summary>
        public static bool IsYLinV(IDataDictionary data)
        {
            Keysight.SA.Data.IAmplitudeUnitParameter yUnit = data["Y Axis Unit"]
                                                    as Keysight.SA.Data.IAmplitudeUnitParameter;
            if ((Keysight.SA.Data.AntennaAmplitudeUnit)yUnit.Value == Keysight.SA.Data.AntennaAmplitudeUnit.linear)
            {
                return true;
            }
            else if ((Keysight.SA.Data.AntennaAmplitudeUnit)yUnit.Value == Keysight.SA.Data.AntennaAmplitudeUnit.V)
            {
                return true;
            }
            return false;
        }

        public static bool IsYLinW(IDataDictionary data)
        {
            Keysight.SA.Data.IAmplitudeUnitParameter yUnit = data["Y Axis Unit"]
                                                    as Keysight.SA.Data.IAmplitudeUnitParameter;
            if ((Keysight.SA.Data.AntennaAmplitudeUnit)yUnit.Value == Keysight.SA.Data.AntennaAmplitudeUnit.W)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: a voltage ratio of 0.5 gives about -6.02 dB. A ratio of zero gives negative
        /// infinity, and a negative ratio gives NaN.
        /// </summary>
        public static double PercentVTodB(double percVal)
        { return 20.0 * Math.Log10(percVal); }

        public static double PercentWTodB(double percVal)
        { return 10.0 * Math.Log10(percVal); }

        /// <summary>
        /// Inverse of PercentVTodB, so -6.02 dB gives about 0.5. DBToPercentW likewise inverts
        /// PercentWTodB, so 3 dB gives about 2.0.
        /// </summary>
        public static double DBToPercentV(double dBVal)
        { return Math.Pow(10.0, (dBVal/20.0)); }

        public static double DBToPercentW(double dBVal)
        { return Math.Pow(10.0, (dBVal / 10.0)); }
    }
}
