/*
 * Converts amplitude values between dBm and the AntennaAmplitudeUnit a caller selects, in both
 * directions, for arrays, lists and single values. Each method switches on the unit and applies
 * one conversion per value. Units tied to voltage or current also pass the impedance value, while
 * watt and dBpW conversions do not read it. The array and list overloads call the statically
 * imported ConvertAmplitudeAndPower functions, the single-value overloads call
 * ConvertNonlinearAmplitude, and the overloads that take an IAmplitudeUnitParameter only read its
 * Value and forward. No state is kept, so calls are independent and need no order.
 */
namespace BriroDor.Measurements
{
    using System;
    using System.Collections.Generic;
    using Keysight.Ccl.Api.UI;
    using static Keysight.Ccl.Api.UnitConversions.ConvertAmplitudeAndPower;
    using Keysight.SA.Data;

    /// <summary>
    /// The y axis conversion.
    /// </summary>
    public static class YAxisConversion
    {
        /// <summary>
        /// The convert from dbm.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="dest">
        /// The dest.
        /// </param>
        /// <param name="unit">
        /// The unit.
        /// </param>
        /// <param name="impedance">
        /// The impedance.
        /// </param>
        public static void ConvertFromDbm(double[] source, ref double[] dest, AntennaAmplitudeUnit unit, IImpedanceParameter impedance)
        {
            int destCount = dest.Length;
            int sourceCount = source.Length;
            // Only the shorter of the two arrays is processed, so no index runs past either array.
            // For example, dest of length 5 and source of length 3 gives maLen 3: dest[3] and
            // dest[4] keep their old values. With dest of length 4 and source of length 6, the
            // last two source values are dropped.
            int maLen = destCount;
            if (destCount > sourceCount) maLen = sourceCount;
            switch (unit)
            {
                // dB values are copied without any conversion, but how depends on whether the
                // lengths match.
                case AntennaAmplitudeUnit.DB:
                    if (destCount == sourceCount)
                    {
                        // With equal lengths no copy is made: the caller's dest variable now
                        // refers to the source array itself, so later writes through either
                        // reference show up in both, and the array dest pointed to before is left
                        // unchanged.
                        dest = source;
                    }
                    else
                    {
                        // With unequal lengths dest keeps its own array and receives the first
                        // maLen source values unconverted.
                        for (int i = 0; i < maLen; i++)
                        {
                            dest[i] = source[i];
                        }
                    }

                    break;
                case AntennaAmplitudeUnit.AMPERE:
                    // This and the following unit loops write into the caller's existing dest
                    // array rather than replacing it. impedance.Value is read again on every
                    // iteration, so impedance must be non-null for any unit that uses it, even
                    // when maLen is zero the loop does not read it.
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToAmpere(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToDbua(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToDbma(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBPW:
                // dBpW, like watt below, is a pure power unit, so its conversion takes no
                // impedance and impedance is never dereferenced in this branch.
                case AntennaAmplitudeUnit.DBPW_1:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToDbpw(source[i]);
                    }

                    break;
                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBUV_1:
                case AntennaAmplitudeUnit.DBUVM_1:
                case AntennaAmplitudeUnit.DBUAM_1:
                case AntennaAmplitudeUnit.DBPT_1:
                case AntennaAmplitudeUnit.DBG_1:
                case AntennaAmplitudeUnit.DBAM_1:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToDbuv(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToDbmv(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.VOLT:
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToVrms(source[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.WATT:
                    // Watt conversion also ignores impedance.
                    for (int i = 0; i < maLen; i++)
                    {
                        dest[i] = DbmToWatt(source[i]);
                    }

                    break;
                // Any unit without its own case, such as dBm or none, makes dest refer to source
                // regardless of the lengths. For example, dest of length 10 and source of length 5
                // leaves dest as the 5-element source array, unlike the dB case, which copies when
                // the lengths differ.
                default:
                    dest = source;
                    break;
            }
        }

        /// <summary>
        /// Converts the list from dBm in place: each element is read, converted and written back at
        /// the same index, so the caller's list itself holds the result and the original dBm values
        /// are lost. An empty list leaves every loop without iterations. The unit groups match the
        /// array overload above; dB, dBm, none and any unlisted unit return without touching the
        /// list.
        /// </summary>
        public static void ConvertFromDbm(IList<double> data, AntennaAmplitudeUnit unit, IImpedanceParameter impedance)
        {
            switch (unit)
            {
                case AntennaAmplitudeUnit.AMPERE:
                    for (int i = 0; i < data.Count; i++)
                    {
                        // The element is overwritten by its own converted value, so a second call
                        // on the same list would convert already-converted numbers again.
                        data[i] = DbmToAmpere(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToDbua(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToDbma(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBUV_1:
                case AntennaAmplitudeUnit.DBUVM_1:
                case AntennaAmplitudeUnit.DBUAM_1:
                case AntennaAmplitudeUnit.DBPT_1:
                case AntennaAmplitudeUnit.DBG_1:
                case AntennaAmplitudeUnit.DBAM_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToDbuv(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToDbmv(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.VOLT:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToVrms(data[i], impedance.Value);
                    }

                    break;
                case AntennaAmplitudeUnit.WATT:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToWatt(data[i]);
                    }

                    break;
                case AntennaAmplitudeUnit.DBPW:
                case AntennaAmplitudeUnit.DBPW_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmToDbpw(data[i]);
                    }

                    break;
                // These three units are listed only for readability; they reach the same early
                // return as default, so the data stays in dBm.
                case AntennaAmplitudeUnit.DB:
                case AntennaAmplitudeUnit.DBM:
                case AntennaAmplitudeUnit.NONE:
                default: return;
            }
        }

        /// <summary>
        /// The to dbm.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        /// <param name="dest">
        /// The dest.
        /// </param>
        /// <param name="unit">
        /// The unit.
        /// </param>
        /// <param name="impedance">
        /// The impedance.
        /// </param>
        public static void ConvertToDbm(ListValue source, ref double[] dest, AntennaAmplitudeUnit unit, IImpedanceParameter impedance)
        {
            // Every branch iterates over source.Length and writes dest[i], so dest must already
            // hold at least source.Length elements or the write throws IndexOutOfRangeException. A
            // longer dest keeps its trailing values. The dest reference itself is never replaced
            // here, unlike ConvertFromDbm with a ref dest.
            switch (unit)
            {
                case AntennaAmplitudeUnit.DB:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            // Each source element is cast to double before it is stored or
                            // converted, so the element type of the list value must support that
                            // explicit conversion.
                            dest[i] = (double)source[i];
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.AMPERE:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            // Current values are turned back into dBm using the impedance, the
                            // inverse of the AMPERE branch in ConvertFromDbm.
                            dest[i] = AmpereToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = DbuaToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = DbmaToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBUV_1:
                case AntennaAmplitudeUnit.DBUVM_1:
                case AntennaAmplitudeUnit.DBUAM_1:
                case AntennaAmplitudeUnit.DBPT_1:
                case AntennaAmplitudeUnit.DBG_1:
                case AntennaAmplitudeUnit.DBAM_1:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = DbuvToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = DbmvToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.VOLT:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = VrmsToDbm((double)source[i], impedance.Value);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.WATT:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            // Watt to dBm needs no impedance, so this branch, like dBpW below,
                            // never reads impedance.
                            dest[i] = WattToDbm((double)source[i]);
                        }

                        break;
                    }

                case AntennaAmplitudeUnit.DBPW:
                case AntennaAmplitudeUnit.DBPW_1:
                    {
                        int i;
                        for (i = 0; i < source.Length; i++)
                        {
                            dest[i] = DbpwToDbm((double)source[i]);
                        }

                        break;
                    }

                // Units without a case, such as dBm, are copied unchanged, giving the same result
                // as the dB branch: dest receives source values one for one.
                default:
                    {
                        for (int i = 0; i < source.Length; i++)
                        {
                            dest[i] = (double)source[i];
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Converts the list into dBm in place, the inverse of the IList ConvertFromDbm overload:
        /// each element is replaced by its dBm value at the same index. Units are grouped the same
        /// way as the other array and list overloads, impedance is read only in branches that call
        /// impedance.Value, and an empty list is left as it is.
        /// </summary>
        public static void ConvertToDbm(IList<double> data, AntennaAmplitudeUnit unit, IImpedanceParameter impedance)
        {
            switch (unit)
            {
                case AntennaAmplitudeUnit.AMPERE:
                    for (int i = 0; i < data.Count; i++)
                    {
                        // Overwriting in place means the list holds mixed units if a conversion
                        // throws part way through: earlier indices are in dBm, later ones still in
                        // amperes.
                        data[i] = AmpereToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbuaToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmaToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBUV_1:
                case AntennaAmplitudeUnit.DBUVM_1:
                case AntennaAmplitudeUnit.DBUAM_1:
                case AntennaAmplitudeUnit.DBPT_1:
                case AntennaAmplitudeUnit.DBG_1:
                case AntennaAmplitudeUnit.DBAM_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbuvToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbmvToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.VOLT:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = VrmsToDbm(data[i], impedance.Value);
                    }

                    break;

                case AntennaAmplitudeUnit.WATT:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = WattToDbm(data[i]);
                    }

                    break;

                case AntennaAmplitudeUnit.DBPW:
                case AntennaAmplitudeUnit.DBPW_1:
                    for (int i = 0; i < data.Count; i++)
                    {
                        data[i] = DbpwToDbm(data[i]);
                    }

                    break;

                // dB, dBm, none and unlisted units leave the list unchanged because its values are
                // treated as already in dBm.
                case AntennaAmplitudeUnit.DB:
                case AntennaAmplitudeUnit.DBM:
                case AntennaAmplitudeUnit.NONE:
                default: return;
            }
        }

        public static void ConvertFromDbm(double[] data, IAmplitudeUnitParameter yunitParameter, IImpedanceParameter impedanceParameter)
        {
            // The unit is read once from the parameter, so a change to the parameter during the
            // conversion does not affect this call.
            var unit = yunitParameter.Value;
            // A double[] implements IList<double>, and the array overload here needs a ref dest,
            // so this call binds to the IList<double> overload and converts data in place inside
            // the caller's array.
            ConvertFromDbm(data, unit, impedanceParameter);
        }

        public static void ConvertToDbm(double[] data, IAmplitudeUnitParameter yunitParameter, IImpedanceParameter impedanceParameter)
        {
            // The unit is read once, then the array is converted in place from the selected unit
            // to dBm.
            var unit = yunitParameter.Value;
            // Binds to the IList<double> ConvertToDbm overload for the same reason as above, so
            // the caller's array itself is overwritten with dBm values.
            ConvertToDbm(data, unit, impedanceParameter);
        }

        /// <summary>
        /// The convert from dbm.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="ap">
        /// The ap.
        /// </param>
        /// <param name="ip">
        /// The ip.
        /// </param>
        /// <returns>
        /// The System.Double.
        /// </returns>
        public static double ConvertFromDbm(double data, IAmplitudeUnitParameter ap, IImpedanceParameter ip)
        {
            // Converts one value from dBm by forwarding the unit stored in the parameter to the
            // AntennaAmplitudeUnit overload below, and returns the result without altering
            // anything.
            return ConvertFromDbm(data, ap.Value, ip);
        }

        /// <summary>
        /// The convert from dbm.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="ap">
        /// The ap.
        /// </param>
        /// <param name="ip">
        /// The ip.
        /// </param>
        /// <returns>
        /// The System.Double.
        /// </returns>
        public static double ConvertFromDbm(double data, AntennaAmplitudeUnit ap, IImpedanceParameter ip)
        {
            // Returns one converted value and changes no state. Each unit and its _1 counterpart
            // share one ConvertNonlinearAmplitude call, and only watt and dBpW skip the impedance.
            switch (ap)
            {
                case AntennaAmplitudeUnit.AMPERE:
                    // ip.Value is read only inside branches that need impedance, so ip may be left
                    // unused for watt, dBpW, dB and unlisted units.
                    return ConvertNonlinearAmplitude.DbmToAmpere(data, ip.Value);

                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBG_1:
                    return ConvertNonlinearAmplitude.DbmToDbg(data, ip.Value);

                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    return ConvertNonlinearAmplitude.DbmToDbua(data, ip.Value);

                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBAM_1:
                    return ConvertNonlinearAmplitude.DbmToDbuam(data, ip.Value);

                case AntennaAmplitudeUnit.DBPW:
                case AntennaAmplitudeUnit.DBPW_1:
                    return ConvertNonlinearAmplitude.DbmToDbpw(data);

                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBUAM_1:
                    return ConvertNonlinearAmplitude.DbmToDbuam(data, ip.Value);

                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUV_1:
                    return ConvertNonlinearAmplitude.DbmToDbuv(data, ip.Value);

                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUVM_1:
                    return ConvertNonlinearAmplitude.DbmToDbuvm(data, ip.Value);

                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    return ConvertNonlinearAmplitude.DbmToDbma(data, ip.Value);

                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    return ConvertNonlinearAmplitude.DbmToDbmv(data, ip.Value);

                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBPT_1:
                    return ConvertNonlinearAmplitude.DbmToDbpt(data, ip.Value);

                case AntennaAmplitudeUnit.VOLT:
                    return ConvertNonlinearAmplitude.DbmToVolt(data, ip.Value);

                case AntennaAmplitudeUnit.WATT:
                    return ConvertNonlinearAmplitude.DbmToWatt(data);

                // dB is returned unchanged, as is any unlisted unit, including dBm, through the
                // default case.
                case AntennaAmplitudeUnit.DB:
                    return data;

                default:
                    return data;
            }
        }

        public static double ConvertToDbm(double data, AntennaAmplitudeUnit ap, IImpedanceParameter ip)
        {
            // Converts a single value from the given unit into dBm, mirroring the branches of the
            // scalar ConvertFromDbm so that a value converted from dBm and back returns to dBm
            // with the same unit and impedance. It returns the result and modifies nothing.
            switch (ap)
            {
                case AntennaAmplitudeUnit.AMPERE:
                    // Impedance is needed because current relates to power only through a load
                    // resistance, so ip must be non-null here and in the other impedance-using
                    // branches.
                    return ConvertNonlinearAmplitude.AmpereToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBG:
                case AntennaAmplitudeUnit.DBG_1:
                    return ConvertNonlinearAmplitude.DbgToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBUA:
                case AntennaAmplitudeUnit.DBUA_1:
                    return ConvertNonlinearAmplitude.DbuaToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBAM:
                case AntennaAmplitudeUnit.DBAM_1:
                    return ConvertNonlinearAmplitude.DbuamToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBPW:
                case AntennaAmplitudeUnit.DBPW_1:
                    return ConvertNonlinearAmplitude.DbpwToDbm(data);

                case AntennaAmplitudeUnit.DBUAM:
                case AntennaAmplitudeUnit.DBUAM_1:
                    return ConvertNonlinearAmplitude.DbuamToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBUV:
                case AntennaAmplitudeUnit.DBUV_1:
                    return ConvertNonlinearAmplitude.DbuvToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBUVM:
                case AntennaAmplitudeUnit.DBUVM_1:
                    return ConvertNonlinearAmplitude.DbuvmToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBMA:
                case AntennaAmplitudeUnit.DBMA_1:
                    return ConvertNonlinearAmplitude.DbmaToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBMV:
                case AntennaAmplitudeUnit.DBMV_1:
                    return ConvertNonlinearAmplitude.DbmvToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.DBPT:
                case AntennaAmplitudeUnit.DBPT_1:
                    return ConvertNonlinearAmplitude.DbptToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.VOLT:
                    return ConvertNonlinearAmplitude.VoltToDbm(data, ip.Value);

                case AntennaAmplitudeUnit.WATT:
                    // Watt, like dBpW above, converts without impedance, so ip is not read here.
                    return ConvertNonlinearAmplitude.WattToDbm(data);

                // A dB value, and any value in an unlisted unit such as dBm, is returned as it is
                // because it is treated as already in dBm.
                case AntennaAmplitudeUnit.DB:
                    return data;

                default:
                    return data;
            }
        }
    }
}
