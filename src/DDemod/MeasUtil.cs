/*
 * Builds per-window parameter keys and decides whether an axis unit suffix counts in whole steps,
 * for the DDemod scale factory and its step providers.
 */
using System;

using BriroDor.Application;

using BriroDor.Vsa;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa.Interfaces;
using BriroDor.Instrument;
using BriroDor.Types;
using InstConfig = BriroDor.Instrument.Shared.Data.InstrumentConfiguration;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.HardwareExtensions;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.DDemod
{
    #region NameStringUnit
    public class NameStringUnit
    {
        public static readonly string Sec    = "Sec";
        public static readonly string S      = "S";
        public static readonly string Carrier = "Carrier";
        public static readonly string Symbols = "Symbols";
        public static readonly string Sym    = "Sym";
    }

    #endregion

    #region MeasUtil
    public class MeasUtil
    {
        private static readonly string StrKeyArray = "__";

        /// <summary>
        /// Appends the separator and the index, so KeyArray("XWidth", 2) gives "XWidth__2"; the
        /// scale factory names each window's element this way, and the step providers look elements
        /// up with the same call.
        /// </summary>
        public static string KeyArray(string baseName, int i)
        {
            return baseName + MeasUtil.StrKeyArray + i.ToString();
        }

        public static bool IsIntegralUnit(string unit)
        {
            string sUnit = unit.ToUpper();
            // Compares upper-cased text, so "carrier", "SYM" and "Symbols" count as integral while
            // "Sec" and "S" do not; a null unit throws at ToUpper.
            if (sUnit == NameStringUnit.Carrier.ToUpper() || sUnit == NameStringUnit.Symbols.ToUpper()
                || sUnit == NameStringUnit.Sym.ToUpper())
            {
                return true;
            }

            return false;
        }
    }
    #endregion
}
