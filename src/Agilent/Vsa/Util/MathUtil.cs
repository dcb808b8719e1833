using System;

namespace Agilent.Vsa.Util
{
    /// <summary>
    /// Math Utility
    /// </summary>
    public static class MathUtil
    {
        const double IMPEDANCE = 50.0;
        const double DB_MAX = 1000.0; // Max dB value
        const double DB_MIN = -1000.0;   // Min dB value

        /// <summary>
        /// Tests whether two values are equal.
        /// </summary>
        /// <param name="d1">First value</param>
        /// <param name="d2">Second value</param>
        /// <returns>True if equal</returns>
        public static bool IsDoubleEqual(double d1, double d2)
        {
            // Values whose magnitude is below the smallest normal double count as zero. Two such
            // values compare equal, and a zero never equals a non-zero value.
            if ((d1 < 2.2250738585072e-308) && (d1 > -2.2250738585072e-308))
            {
                if ((d2 < 2.2250738585072e-308) && (d2 > -2.2250738585072e-308))
                    return true;
                else
                    return false;
            }
            else
            {
                // Past this point d1 is non-zero, so the ratio is defined. The test is relative:
                // for example, 1.0 and 1.0 + 4e-15 compare equal.
                d2 = d2 / d1;
                if ((d2 < (1 + 4.4408921E-15)) && (d2 > (1 - 4.4408921E-15)))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Tests whether the first value is equal to or greater than the second value.
        /// </summary>
        /// <param name="d1">First value</param>
        /// <param name="d2">Second value</param>
        /// <returns>True if the first value is equal to or greater than the second value.</returns>
        public static bool IsDoubleGreaterEqual(double d1, double d2)
        {
            // Values within the relative tolerance count as equal, so d1 slightly below d2 still
            // passes.
            return (IsDoubleEqual(d1, d2) || (d1 > d2));
        }

        /// <summary>
        /// Tests whether an object is numeric.
        /// </summary>
        /// <param name="obj">Object to check</param>
        /// <returns>True if numeric</returns>
        public static bool IsNumeric(System.Object obj)
        {
            // obj must not be null, or GetType throws. byte, sbyte and decimal are not counted as
            // numeric.
            Type type = obj.GetType();
			return typeof(short) == type || typeof(int) == type || typeof(long) == type
				|| typeof(ushort) == type || typeof(uint) == type || typeof(ulong) == type || 
				typeof(float) == type || typeof(double) == type;
        }

        /// <summary>
        /// Limits the value between int datatypes
        /// </summary>
        /// <param name="val">value to limit</param>
        /// <returns>limited value</returns>
        public static int IntLimit(double val)
        {
            return IntLimit(val, int.MinValue, int.MaxValue);
        }

        /// <summary>
        /// Limit int value to a range.
        /// </summary>
        /// <param name="val">Value</param>
        /// <param name="minVal">Min value</param>
        /// <param name="maxVal">Max value</param>
        /// <returns>limited value</returns>
        public static int IntLimit(double val, int minVal, int maxVal)
        {
            // Clamping happens before Math.Round, so the cast cannot overflow. Round uses banker's
            // rounding: 2.5 gives 2.
            if (val < minVal)
                val = minVal;
            if (val > maxVal)
                val = maxVal;
            return (int)Math.Round(val);
        }
        
        /// <summary>
        /// Limit double value to a range
        /// </summary>
        /// <param name="val">Value</param>
        /// <param name="minVal">Min value</param>
        /// <param name="maxVal">Max value</param>
        /// <returns>limited value</returns>
        public static double DblLimit(double val, double minVal, double maxVal)
        {
            if (val < minVal)
                val = minVal;
            if (val > maxVal)
                val = maxVal;
            return val;
        }

        /// <summary>
        /// Converts from volts to dbm - assumes 50 Ohms
        /// </summary>
        /// <param name="dVolts">Voltage value</param>
        /// <returns>Power in dBm</returns>
        public static double ToDBm(double dVolts)
        {
            return ToDBm(dVolts, IMPEDANCE);
        }

        /// <summary>
        /// Converts from volts to dbm
        /// </summary>
        /// <param name="dVolts">Voltage value</param>
        /// <param name="dImpedance">Impedance value</param>
        /// <returns>Power in dBm</returns>
        public static double ToDBm(double dVolts, double dImpedance)
        {
            try
            {
                // The 500 factor is 1000 (W to mW) divided by 2 (peak to RMS). For example, 1 V
                // peak into 50 Ω gives 10 mW, which is 10 dBm.
                return 10.0 * Math.Log10(dVolts * dVolts * 500.0 / dImpedance);
            }
            catch (OverflowException)
            {
                return ((dVolts > 1.0) ? DB_MAX : DB_MIN);
            }
        }

        /// <summary>
        /// Converts from volts to watts - assumes 50 Ohms
        /// </summary>
        /// <param name="dVolts">Voltage value</param>
        /// <returns>Power in watts</returns>
        public static double ToWatts(double dVolts)
        {
            return ToWatts(dVolts, IMPEDANCE);
        }

        /// <summary>
        /// Converts from volts to watts
        /// </summary>
        /// <param name="dVolts">Voltage value</param>
        /// <param name="dImpedance">Impedance value</param>
        /// <returns>Power in watts</returns>
        public static double ToWatts(double dVolts, double dImpedance)
        {
            // The input is a peak voltage. For example, 1 V into 50 Ω gives 0.01 W.
            return (dVolts * dVolts / (2.0 * dImpedance));
        }

        /// <summary>
        /// Converts a power value (non-dB) to db
        /// </summary>
        /// <param name="power">Power value</param>
        /// <returns>Power in dB</returns>
        public static double PowerToDB(double power)
        {
            try
            {
                // Zero gives negative infinity, and negative input gives NaN.
                return 10.0 * Math.Log10(power);
            }
            catch (OverflowException)
            {
                return ((power > 1.0) ? DB_MAX : DB_MIN);
            }
        }

        /// <summary>
        /// Converts a value in db to a power (non-db)
        /// </summary>
        /// <param name="powerDB">Power in Db</param>
        /// <returns>Power</returns>
        public static double PowerFromDB(double powerDB)
        {
            return Math.Pow(10.0, powerDB / 10.0);
        }

        /// <summary>
        /// Converts a value (non db) to dB
        /// </summary>
        /// <param name="magnitude">Magnitude value</param>
        /// <returns>Magnitude in dB</returns>
        public static double MagnitudeToDB(double magnitude)
        {
            try
            {
                // Abs lets negative magnitudes convert. 20·log10 is used because power goes as
                // magnitude squared.
                return 20.0 * Math.Log10(Math.Abs(magnitude));
            }
            catch (OverflowException)
            {
                return ((magnitude > 1.0) ? DB_MAX : DB_MIN);
            }
        }

        /// <summary>
        /// Converts from dB
        /// </summary>
        /// <param name="magDB">Magnitude in dB</param>
        /// <returns>Magnitude</returns>
        public static double MagnitudeFromDB(double magDB)
        {
            return Math.Pow(10.0, magDB / 20.0);
        }

        /// <summary>
        /// Converts from dBm to Volts peak - Assumes 50 Ohms
        /// </summary>
        /// <param name="dBm">Power in dBm</param>
        /// <returns>Power in Volts peak</returns>
        public static double ToVpk(double dBm)
        {
            return ToVpk(dBm, IMPEDANCE);
        }

        /// <summary>
        /// Converts from dBm to Volts peak
        /// </summary>
        /// <param name="dBm">Power in dBm</param>
        /// <param name="dImpedance">Impedance in Ohms</param>
        /// <returns>Power in Volts peak</returns>
        public static double ToVpk(double dBm, double dImpedance)
        {
            try
            {
                // The inverse of ToDBm. For example, 10 dBm into 50 Ω gives 1 V peak.
                return Math.Sqrt(Math.Pow(10.0, dBm / 10.0) * dImpedance / 500.0);
            }
            catch (OverflowException)
            {
                return ((dBm > 0.0) ? 1E+30 : 0.0);
            }
        }

        /// <summary>
        /// Converts from Watts to dBm
        /// </summary>
        /// <param name="watts">Power in Watts</param>
        /// <returns>Power in dBm</returns>
        public static double WattsToDBm(double watts)
        {
            try
            {
                // DB_MAX serves here as the 1000 factor from watts to milliwatts. For example, 1 W
                // gives 30 dBm.
                return 10.0 * Math.Log10(watts * DB_MAX);
            }
            catch (OverflowException)
            {
                return ((watts > 1.0) ? DB_MAX : DB_MIN);
            }
        }

        /// <summary>
        /// Converts from dBm to Watts
        /// </summary>
        /// <param name="dbm">Power in dBm</param>
        /// <returns>Power in Watts</returns>
        public static double DBmToWatts(double dbm)
        {
            // The inverse of WattsToDBm. For example, 30 dBm gives 1 W.
            return Math.Pow(10.0, dbm / 10.0) / DB_MAX;
        }

        /// <summary>
        /// Converts from radians to degrees
        /// </summary>
        /// <param name="dRad">Angle in radians</param>
        /// <returns>Angle in degrees</returns>
        public static double ToDeg(double dRad)
        {
            return (dRad * 180.0 / Math.PI);
        }

        /// <summary>
        /// Converts from degrees to radians
        /// </summary>
        /// <param name="dDeg">Angle in degrees</param>
        /// <returns>Angle in radians</returns>
        public static double ToRad(double dDeg)
        {
            return (dDeg * Math.PI / 180.0);
        }

        /// <summary>
        /// Fits the value in radians into the range -pi to pi.
        /// </summary>
        /// <param name="dRad">Value as in radians</param>
        /// <returns>Wrapped value.</returns>
        public static double WrapRad(double dRad)
        {
            // Only one 2π step is applied, so only inputs within about ±3π end up in [-π, π].
            if (dRad > Math.PI)
                dRad -= (2.0 * Math.PI);
            if (dRad < -Math.PI)
                dRad += (2.0 * Math.PI);
            return dRad;
        }

		/// <summary>
		/// Limits the ratio of numerator to denominator, handling overflow and leaving 0 merit as 0.
		/// </summary>
		/// <param name="dNum"> Numerator </param>
		/// <param name="dDen"> Denomenator </param>
		/// <param name="dMax"> Max limit </param>
		/// <returns> Ratio limited to value </returns>
		public static double LimitRatio(double dNum, double dDen, double dMax)
		{
            // Avoid division by zero.
            if (dNum == 0.0)
            {
                // A zero numerator returns 0 even when the denominator is zero or infinite.
                return 0.0;
            }

			double ratio = 0.0;
			try
			{
				ratio = dNum / dDen;
			}
			catch
			{
				return (dNum >= 0.0 ? dMax : -dMax);
			}

			// The result is clamped symmetrically to ±dMax. dMax is expected to be non-negative.
			if (ratio > dMax) return dMax;
			if (ratio < -dMax) return -dMax;
			return ratio;
		}

        /// <summary>
        /// Test whether value1 is significantly greater than value2
        /// (ie no significant difference due to numerical round-off)
        /// </summary>
        /// <param name="value1"> double value </param>
        /// <param name="value2"> double value </param>
        /// <returns> True if value1 is significantly greater than value2 </returns>
        public static bool IsDoubleGreater(double value1, double value2)
        {
            // Requires a strict greater-than beyond the relative tolerance, so near-equal values
            // return false.
            return (value1 > value2 && !IsDoubleEqual(value1, value2));
        }

        /// <summary>
        /// Tests whether value1 is significantly less than value2
        /// (ie no significant difference due to numerical round-off)
        /// </summary>
        /// <param name="value1"> double value </param>
        /// <param name="value2"> double value </param>
        /// <returns> True if value1 is significantly less than value2 </returns>
        public static bool IsDoubleLess(double value1, double value2)
        {
            return (value1 < value2 && !IsDoubleEqual(value1, value2));
        }
    }
}
