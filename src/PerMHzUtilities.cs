/*
 * Converts amplitudes between plain units and their per-MHz counterparts and keeps
 * per-MHz-dependent settings in the data dictionary consistent. Unit lists classify each
 * AntennaAmplitudeUnit as per-MHz, plain or incompatible, and two switch tables map each of ten
 * per-MHz units to its plain partner and back. The conversion shifts dB values by 20·log10(rbw /
 * 1e6), either in place over a slice of an array or segment, or on a single value through a
 * one-element array. GetAdjustedAmplitude chains these steps: it checks whether the imported and
 * current Y axis units differ in per-MHz-ness, shifts if so, and then converts to dBm. The swap
 * methods exchange active and stored limit fields when PerMHzState and IsLimitUpperInPerMHz
 * disagree.
 */
using System;
using System.Collections.Generic;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Application;
using Agilent.Physics;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;
using BriroDor.Measurements.Apd;

namespace BriroDor.Measurements
{
    public static class PerMHzUtilities
    {
        /// <summary>
        /// Reads the current Y axis unit, PerMHzState and impedance from the data dictionary; the
        /// direction of the shift follows PerMHzState, not the imported unit. Example: with
        /// imported DbmpM, Y axis dBm, PerMHzState false and rbw 100 kHz, the constant is
        /// 20·log10(0.1) = -20, so -30 becomes -50 before the dBm conversion.
        /// </summary>
        public static double GetAdjustedAmplitude(double oriValue, double rbw, AntennaAmplitudeUnit importedAmptdUnit,
            IDataDictionary data)
        {
            var unit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            var perMHzState = data.SafeGet<IBooleanParameter>("PerMHzState");
            var impedance = data.SafeGet<IImpedanceParameter>("Impedance");

            // Shifts only when exactly one of the two units is per-MHz; otherwise the value goes
            // to the dBm conversion unchanged.
            if (PerMHzConversionNeeded(importedAmptdUnit, unit.Value))
            {
                oriValue = ConvertToOrFromPerMHzValue(rbw, oriValue, perMHzState.Value);
            }
            // The imported unit, not the Y axis unit, tells the dBm conversion which unit the
            // value is in.
            return YAxisConversion.ConvertToDbm(oriValue, importedAmptdUnit, impedance);
        }

        /// <summary>
        /// Appends a data-questionable recall warning with the no-RBW import message to the
        /// caller's list, which must not be null.
        /// </summary>
        public static void AddFileRecallWarning(List<IRecallWarning> warnings)
        {
            var warning = new RecallWarning(ScpiStatusNumber.DataQuestionable, MessageResource.MsgImportNoRbw);
            warnings.Add(warning);
        }

        /// <summary>
        /// Returns false only for the four units in the incompatible list; every other unit,
        /// including units in no list at all, counts as compatible.
        /// </summary>
        public static bool IsPerMHzCompatible(AntennaAmplitudeUnit unit)
        {
            foreach (var unitInList in GetNonAntennaIncompatibleUnitList())
            {
                if (unit.Equals(unitInList)) return false;
            }
            return true;
        }

        /// <summary>
        /// True for the ten units that GetPerMHzList returns; that list is rebuilt on each call.
        /// </summary>
        public static bool IsPerMHz(AntennaAmplitudeUnit unit)
        {
            foreach (var unitInList in GetPerMHzList())
            {
                if (unit.Equals(unitInList)) return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each of the ten per-MHz units to its plain partner. Any other unit, plain ones
        /// included, is returned unchanged, so calling it on a plain unit is harmless.
        /// GetPerMHzUnit is its exact inverse on these ten pairs.
        /// </summary>
        public static AntennaAmplitudeUnit GetNonPerMHzUnit(AntennaAmplitudeUnit perMHzUnit, bool assertOnFail = false)
        {
            switch (perMHzUnit)
            {
                case AntennaAmplitudeUnit.DbuvpM:
                    return AntennaAmplitudeUnit.Dbuv;
                case AntennaAmplitudeUnit.DbuvpmMAGLOOP:
                    return AntennaAmplitudeUnit.Dbua;
                case AntennaAmplitudeUnit.DbmpM:
                    return AntennaAmplitudeUnit.dBm;
                case AntennaAmplitudeUnit.DbmpmMAGLOOP:
                    return AntennaAmplitudeUnit.Dbpw;
                case AntennaAmplitudeUnit.dBpTCPM:
                    return AntennaAmplitudeUnit.DBpT;
                case AntennaAmplitudeUnit.DBpTCPC1M:
                    return AntennaAmplitudeUnit.DBpTC1;
                case AntennaAmplitudeUnit.dBpTCPC2M:
                    return AntennaAmplitudeUnit.DBpTC2;
                case AntennaAmplitudeUnit.dBpTEPM:
                    return AntennaAmplitudeUnit.DBpTE;
                case AntennaAmplitudeUnit.DBpTEPC1M:
                    return AntennaAmplitudeUnit.DBpTEC1;
                case AntennaAmplitudeUnit.DBpTEPC2M:
                    return AntennaAmplitudeUnit.DBpTEC2;
                default:
                    return perMHzUnit;
            }
        }

        /// <summary>
        /// Inverse of GetNonPerMHzUnit; for example, dBm maps to DbmpM and DbmpM maps back to dBm.
        /// Units without a partner pass through unchanged.
        /// </summary>
        public static AntennaAmplitudeUnit GetPerMHzUnit(AntennaAmplitudeUnit nonPerMHzUnit, bool assertOnFail = false)
        {
            switch (nonPerMHzUnit)
            {
                case AntennaAmplitudeUnit.Dbuv:
                    return AntennaAmplitudeUnit.DbuvpM;
                case AntennaAmplitudeUnit.Dbua:
                    return AntennaAmplitudeUnit.DbuvpmMAGLOOP;
                case AntennaAmplitudeUnit.dBm:
                    return AntennaAmplitudeUnit.DbmpM;
                case AntennaAmplitudeUnit.Dbpw:
                    return AntennaAmplitudeUnit.DbmpmMAGLOOP;
                case AntennaAmplitudeUnit.DBpT:
                    return AntennaAmplitudeUnit.dBpTCPM;
                case AntennaAmplitudeUnit.DBpTC1:
                    return AntennaAmplitudeUnit.DBpTCPC1M;
                case AntennaAmplitudeUnit.DBpTC2:
                    return AntennaAmplitudeUnit.dBpTCPC2M;
                case AntennaAmplitudeUnit.DBpTE:
                    return AntennaAmplitudeUnit.dBpTEPM;
                case AntennaAmplitudeUnit.DBpTEC1:
                    return AntennaAmplitudeUnit.DBpTEPC1M;
                case AntennaAmplitudeUnit.DBpTEC2:
                    return AntennaAmplitudeUnit.DBpTEPC2M;
                default:
                    return nonPerMHzUnit;
            }
        }

        /// <summary>
        /// Each list builder returns a new list per call, so callers may change the result without
        /// affecting later calls. GetPerMHzList relies on this when it appends to one of them.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetNonAntennaPerMHzList()
        {
            var nonAntennaPerMHzList = new List<AntennaAmplitudeUnit>
            {
                AntennaAmplitudeUnit.DbuvpmMAGLOOP,
                AntennaAmplitudeUnit.DbuvpM,
                AntennaAmplitudeUnit.DbmpmMAGLOOP,
                AntennaAmplitudeUnit.DbmpM,
                AntennaAmplitudeUnit.dBpTCPM
            };
            return nonAntennaPerMHzList;
        }

        /// <summary>
        /// Per-MHz antenna units; entry i is the per-MHz partner of entry i in GetAntennaUnitList.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetAntennaPerMHzList()
        {
            var antennaPerMHzList = new List<AntennaAmplitudeUnit>
            {
                AntennaAmplitudeUnit.DBpTEPC2M,
                AntennaAmplitudeUnit.dBpTCPC2M,
                AntennaAmplitudeUnit.DBpTCPC1M,
                AntennaAmplitudeUnit.DBpTEPC1M,
                AntennaAmplitudeUnit.dBpTEPM
            };
            return antennaPerMHzList;
        }

        /// <summary>
        /// Entry i is the plain partner, under GetNonPerMHzUnit, of entry i in
        /// GetNonAntennaPerMHzList; for example, Dbua pairs with DbuvpmMAGLOOP.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetNonAntennaCompatibleUnitList()
        {
            var nonAntennaCompatible = new List<AntennaAmplitudeUnit>
            {
                AntennaAmplitudeUnit.Dbua,
                AntennaAmplitudeUnit.Dbuv,
                AntennaAmplitudeUnit.Dbpw,
                AntennaAmplitudeUnit.dBm,
                AntennaAmplitudeUnit.DBpT
            };
            return nonAntennaCompatible;
        }

        /// <summary>
        /// Plain antenna units; entry i maps through GetPerMHzUnit to entry i of
        /// GetAntennaPerMHzList.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetAntennaUnitList()
        {
            var antennaConvertableUnitList = new List<AntennaAmplitudeUnit>
            {
                AntennaAmplitudeUnit.DBpTEC2,
                AntennaAmplitudeUnit.DBpTC2,
                AntennaAmplitudeUnit.DBpTC1,
                AntennaAmplitudeUnit.DBpTEC1,
                AntennaAmplitudeUnit.DBpTE
            };
            return antennaConvertableUnitList;
        }

        /// <summary>
        /// The units that IsPerMHzCompatible rejects; none of them appears in either switch table,
        /// so they have no per-MHz partner.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetNonAntennaIncompatibleUnitList()
        {
            var nonAntennaIncompatibleList = new List<AntennaAmplitudeUnit>
            {
                AntennaAmplitudeUnit.DBmA,
                AntennaAmplitudeUnit.MA,
                AntennaAmplitudeUnit.MA_RMS,
                AntennaAmplitudeUnit.Vrms
            };
            return nonAntennaIncompatibleList;
        }

        /// <summary>
        /// Five non-antenna per-MHz units followed by five antenna per-MHz units, ten in all.
        /// </summary>
        public static List<AntennaAmplitudeUnit> GetPerMHzList()
        {
            var perMHzList = GetNonAntennaPerMHzList();
            perMHzList.AddRange(GetAntennaPerMHzList());
            return perMHzList;
        }

        /// <summary>
        /// Shifts points values in place, starting at startIndex: converting toward per-MHz
        /// subtracts 20·log10(rbw / 1e6), and converting back adds it. With rbw 3 MHz the constant
        /// is about 9.54, so -40 becomes about -49.54. At rbw 1 MHz the constant is 0. At rbw 0 it
        /// is negative infinity, and a negative rbw gives NaN. The constant is computed in double
        /// and cast to float once.
        /// </summary>
        public static void ConvertToOrFromPerMHzValue(double rbw, ArraySegmentEx<float> arraySegment, int points, int startIndex, bool toPerMHz)
        {
            const float onePerMhzConversionNumber = 1E6f;
            var rightConfigurableConstant = (float)(20f * Math.Log10(rbw / onePerMhzConversionNumber));
            // Indexes run from startIndex to startIndex + points - 1. A points value of 0 or less
            // changes nothing, and the caller must keep that range inside the segment.
            for (int i = startIndex; i < startIndex + points; i++)
            {
                if (toPerMHz)
                {
                    arraySegment[i] -= rightConfigurableConstant;
                }
                else
                {
                    arraySegment[i] += rightConfigurableConstant;
                }
            }
        }

        /// <summary>
        /// Double-precision segment form of the same shift, with no narrowing cast.
        /// </summary>
        public static void ConvertToOrFromPerMHzValue(double rbw, ArraySegmentEx<double> arraySegment, int points, int startIndex, bool toPerMHz)
        {
            const double onePerMhzConversionNumber = 1E6;
	        double rightConfigurableConstant = 20 * Math.Log10(rbw / onePerMhzConversionNumber);
            for (int i = startIndex; i < startIndex + points; i++)
            {
                if (toPerMHz)
                {
                    arraySegment[i] -= rightConfigurableConstant;
                }
                else
                {
                    arraySegment[i] += rightConfigurableConstant;
                }
            }
        }

        /// <summary>
        /// Plain-array form of the same shift; the single-value overload below reuses it.
        /// </summary>
        public static void ConvertToOrFromPerMHzValue(double rbw, double[] array, int points, 
            int startIndex, bool toPerMHz)
        {
            const double onePerMhzConversionNumber = 1E6;
            double rightConfigurableConstant = 20 * Math.Log10(rbw / onePerMhzConversionNumber);
            for (int i = startIndex; i < startIndex + points; i++)
            {
                if (toPerMHz)
                {
                    array[i] -= rightConfigurableConstant;
                }
                else
                {
                    array[i] += rightConfigurableConstant;
                }
            }
        }

        /// <summary>
        /// Wraps the value in a one-element array so the array overload does the work, then returns
        /// the shifted element.
        /// </summary>
        public static double ConvertToOrFromPerMHzValue(double rbw, double amplitude, bool toPerMHz)
        {
            double[] array = new double[1] { amplitude };
            ConvertToOrFromPerMHzValue(rbw, array, 1, 0, toPerMHz);
            return array[0];
        }

        /// <summary>
        /// These four forms always convert toward per-MHz; converting back needs the
        /// ConvertToOrFromPerMHzValue forms with toPerMHz set to false.
        /// </summary>
        public static void ConvertToPerMHzValue(double rbw, ArraySegmentEx<float> arraySegment, int points, int startIndex)
        {
            ConvertToOrFromPerMHzValue(rbw, arraySegment, points, startIndex, true);
        }
        public static void ConvertToPerMHzValue(double rbw, ArraySegmentEx<double> arraySegment, int points, int startIndex)
        {
            ConvertToOrFromPerMHzValue(rbw, arraySegment, points, startIndex, true);
        }
        public static void ConvertToPerMHzValue(double rbw, double[] array, int points, int startIndex)
        {
            ConvertToOrFromPerMHzValue(rbw, array, points, startIndex, true);
        }
        public static double ConvertToPerMHzValue(double rbw, double amplitude)
        {
            return ConvertToOrFromPerMHzValue(rbw, amplitude, true);
        }

        /// <summary>
        /// Exclusive or: true when exactly one of the two units is per-MHz, as for dBm to DbmpM. It
        /// is false for dBm to Dbuv and for DbmpM to DbuvpM.
        /// </summary>
        public static bool PerMHzConversionNeeded(AntennaAmplitudeUnit prevUnit, AntennaAmplitudeUnit currentUnit)
        {
            return (IsPerMHz(prevUnit) ^ IsPerMHz(currentUnit));
        }

        /// <summary>
        /// Returns true for plain to per-MHz, false for per-MHz to plain, and null when no
        /// conversion is needed, matching the toPerMHz argument of the conversion methods.
        /// </summary>
        public static bool? TypeOfPerMHzConversionNeeded(AntennaAmplitudeUnit prevUnit, AntennaAmplitudeUnit currentUnit)
        {
            if (IsPerMHz(prevUnit) && !IsPerMHz(currentUnit)) return false;
            else if (!IsPerMHz(prevUnit) && IsPerMHz(currentUnit)) return true;
            else return null;
        }

        /// <summary>
        /// Time limit upper and peak search limit upper need to be stored in separate preset fields
        /// to retain the different values when the user switches the unit.  This means that on measurement change, 
        /// limit upper and limit upper fields need to be recalculated.  This method does this by swapping the stored and
        /// active fields.
        /// </summary>
        public static void SwapLimitsIfNeeded(IDataDictionary data)
        {
            // IsLimitUpperInPerMHz records which mode the active limit fields belong to; it is
            // compared with PerMHzState to decide whether a swap is due.
            var unitIsPerMHz = data.SafeGet<IBooleanParameter>("PerMHzState");
            var upperLimitInPerMHz = data.SafeGet<IBooleanParameter>("IsLimitUpperInPerMHz");

            // After a swap the flag is set equal to PerMHzState, so a second call with no state
            // change returns here.
            if (unitIsPerMHz.Value == upperLimitInPerMHz.Value) return; //Don't swap because it doesn't make sense

            var limitDisplayArrayState = data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            var limitDisplayArrayStored = data.SafeGet<IBooleanParameterArray>("LimitDisplayStored");
            var limitUpperArrayActive = data.SafeGet<IListParameterArray>("LimitUpper");
            var limitUpperArrayStored = data.SafeGet<IListParameterArray>("LimitUpperStored");
            var limitXArrayActive = data.SafeGet<IListParameterArray>("LimitX");
            var limitXArrayStored = data.SafeGet<IListParameterArray>("LimitXStored");
            var towBargraphLimitDisplay = data.SafeGet<IBooleanParameterArray>(Names.BargraphLimitDisplay);

            // Swaps six limit slots, indexes 0 to 5, so each of the six arrays read here must have
            // at least that many entries.
            for (int i = 0; i < 6; i++)
            {
                // collecting values
                var limitDisplayStateValue = limitDisplayArrayState[i].Value;
                // Every active and stored value for this slot is read into locals before any is
                // written. Each assignment below therefore puts the other side's earlier value in
                // place, not a value just written.
                var limitDisplayStoredValue = limitDisplayArrayStored[i].Value;
                var limitXValuesActive = (double[])limitXArrayActive[i].Value.ToArray();
                var limitUpperValuesActive = (double[])limitUpperArrayActive[i].Value.ToArray();
                var limitXValues = (double[])limitXArrayStored[i].Value.ToArray();
                var limitUpperValues = (double[])limitUpperArrayStored[i].Value.ToArray();
                // The arrays are wrapped in new SAListValue instances before they are assigned.
                var limitXList = new SAListValue<double>(limitXValues);
                var limitUpperList = new SAListValue<double>(limitUpperValues);
                var limitXActiveList = new SAListValue<double>(limitXValuesActive);
                var limitUpperActiveList = new SAListValue<double>(limitUpperValuesActive);

                // swapping array values
                limitXArrayActive[i].Value = limitXList;
                limitUpperArrayActive[i].Value = limitUpperList;
                limitXArrayStored[i].Value = limitXActiveList;
                limitUpperArrayStored[i].Value = limitUpperActiveList;
                // The per-slot display flags swap along with the limits, so each unit mode keeps
                // its own limit visibility when that mode returns.
                limitDisplayArrayState[i].Value = limitDisplayStoredValue;
                limitDisplayArrayStored[i].Value = limitDisplayStateValue;
            }

            // Upper limit in per-MHz is toggling
            upperLimitInPerMHz.Value = unitIsPerMHz.Value;

            // Remove barGraph limit lines on measurement change
            for (int i = 0; i < 3; i++)
            {
                // The first three bargraph limit displays are turned off on every swap, in either
                // direction.
                towBargraphLimitDisplay[i].Value = false;
            }
        }

        /// <summary>
        /// The upper limit active and stored values are kept apart.  This method
        /// swaps the active and stored APD limit fields when the per-MHz state has changed.
        /// </summary>
        public static void SwapApdLimitsIfNeeded(IDataDictionary data)
        {
            // Uses the same flag test as SwapLimitsIfNeeded. On one data dictionary, whichever
            // swap method runs first sets the flag, and the other then returns early for that
            // state change.
            var unitIsPerMHz = data.SafeGet<IBooleanParameter>("PerMHzState");
            var upperLimitInPerMHz = data.SafeGet<IBooleanParameter>("IsLimitUpperInPerMHz");

            if (unitIsPerMHz.Value == upperLimitInPerMHz.Value) return; //Don't swap because it doesn't make sense


            var limitDisplayArrayState = data.SafeGet<IBooleanParameterArray>("LimitDisplay");
            var limitDisplayArrayStored = data.SafeGet<IBooleanParameterArray>("LimitDisplayStored");
            var apdArrayActive = data.SafeGet<IEnumParameterArray>("Dist Level At Prblty");
            var apdArrayStored = data.SafeGet<IEnumParameterArray>("DistLevelAtPrbltyStored");
            var objLevelArrayActive = data.SafeGet<IAmplitudeParameterArray>("Prblty At Dist Level");
            var objLevelArrayStored = data.SafeGet<IAmplitudeParameterArray>("PrbltyAtDistLevelStored");
            var limitXDetectionLevelArrayActive = data.SafeGet<IListParameterArray>("Limit X Dist Level");
            var limitXDetectionLevelArrayStored = data.SafeGet<IListParameterArray>("LimitXDistLevelStored");
            var limitXProbabilityArrayActive = data.SafeGet<IListParameterArray>("Limit X Prblty");
            var limitXProbabilityArrayStored = data.SafeGet<IListParameterArray>("LimitXPrbltyStored");
            var limitYDetectionLevelArrayActive = data.SafeGet<IListParameterArray>("Limit Y Dist Level");
            var limitYDetectionLevelArrayStored = data.SafeGet<IListParameterArray>("LimitYDistLevelStored");
            var limitYProbabilityArrayActive = data.SafeGet<IListParameterArray>("Limit Y Prblty");
            var limitYProbabilityArrayStored = data.SafeGet<IListParameterArray>("LimitYPrbltyStored");

            // Swaps ApdMeasurement.LIMIT_NUM slots: the probability selection, the level, the X
            // and Y detection level lists, the X and Y probability lists and the display flags.
            // Unlike SwapLimitsIfNeeded, it leaves the bargraph limit displays alone.
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                // collecting values
                var limitDisplayStateValue = limitDisplayArrayState[i].Value;
                var limitDisplayStoredValue = limitDisplayArrayStored[i].Value;
                var apdValuesActive = (Probability)apdArrayActive[i].Value;
                var objLevelValueActive = objLevelArrayActive[i].Value;
                var limitXDetectionLevelValuesActive = (double[])limitXDetectionLevelArrayActive[i].Value.ToArray();
                var limitYDetectionLevelValuesActive = (double[])limitYDetectionLevelArrayActive[i].Value.ToArray();
                var limitXProbailityValuesActive = (double[])limitXProbabilityArrayActive[i].Value.ToArray();
                var limitYProbabilityValuesActive = (double[])limitYProbabilityArrayActive[i].Value.ToArray();

                // As in SwapLimitsIfNeeded, all values are read before any is written; here the
                // lists are rebuilt as ListValue rather than SAListValue.
                var apdValuesStored = (Probability)apdArrayStored[i].Value;
                var objLevelValueStored = objLevelArrayStored[i].Value;
                var limitXDetectionLevelValuesStored = (double[])limitXDetectionLevelArrayStored[i].Value.ToArray();
                var limitYDetectionLevelValuesStored = (double[])limitYDetectionLevelArrayStored[i].Value.ToArray();
                var limitXDetectionLevelList = new ListValue(limitXDetectionLevelValuesStored);
                var limitYDetectionLevelList = new ListValue(limitYDetectionLevelValuesStored);
                var limitXDetectionLevelActiveList = new ListValue(limitXDetectionLevelValuesActive);
                var limitYDetectionLevelActiveList = new ListValue(limitYDetectionLevelValuesActive);
                var limitXProbabilityValuesStored = (double[])limitXProbabilityArrayStored[i].Value.ToArray();
                var limitYProbabilityValuesStored = (double[])limitYProbabilityArrayStored[i].Value.ToArray();
                var limitXProbabilityList = new ListValue(limitXProbabilityValuesStored);
                var limitYProbabilityList = new ListValue(limitYProbabilityValuesStored);
                var limitXProbabilityActiveList = new ListValue(limitXProbailityValuesActive);
                var limitYProbabilityActiveList = new ListValue(limitYProbabilityValuesActive);

                // swapping array values
                apdArrayActive[i].Value = apdValuesStored;
                apdArrayStored[i].Value = apdValuesActive;
                objLevelArrayActive[i].Value = objLevelValueStored;
                objLevelArrayStored[i].Value = objLevelValueActive;
                limitXDetectionLevelArrayActive[i].Value = limitXDetectionLevelList;
                limitXDetectionLevelArrayStored[i].Value = limitXDetectionLevelActiveList;
                limitXProbabilityArrayActive[i].Value = limitXProbabilityList;
                limitXProbabilityArrayStored[i].Value = limitXProbabilityActiveList;
                limitYDetectionLevelArrayActive[i].Value = limitYDetectionLevelList;
                limitYDetectionLevelArrayStored[i].Value = limitYDetectionLevelActiveList;
                limitYProbabilityArrayActive[i].Value = limitYProbabilityList;
                limitYProbabilityArrayStored[i].Value = limitYProbabilityActiveList;
                limitDisplayArrayState[i].Value = limitDisplayStoredValue;
                limitDisplayArrayStored[i].Value = limitDisplayStateValue;
            }

            // Upper limit in per-MHz is toggling
            upperLimitInPerMHz.Value = unitIsPerMHz.Value;
        }

        /// <summary>
        /// For each of three bargraph slots whose state is on, shifts the current and maximum
        /// detector power and bar power by the RBW constant. The shift goes toward per-MHz when
        /// PerMHzState is true and back when it is false. Example: rbw 100 kHz gives a constant of
        /// -20, so with PerMHzState true a current power of -60 becomes -40. Slots whose state is
        /// off are left untouched.
        /// </summary>
        public static void PerMHzAdjustDetectorCurrentPowerAndMaxPower(IDataDictionary data)
        {
            var unitIsPerMHz = data.SafeGet<IBooleanParameter>("PerMHzState");
            var towBargraphState = data.SafeGet<IBooleanParameterArray>(Names.BargraphState);
            var botrbw = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            var towCurrDetPwr = data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            var towMaxDetPwr = data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
            var towCurrDetBarPwr = data.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorBarPower);
            var towMaxDetBarPwr = data.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorBarPower);

            for (int i = 0; i < 3; i++)
            {
                if (towBargraphState[i].Value)
                {
                    // Each value is shifted from what it holds now; nothing here records that a
                    // shift has already been applied.
                    towCurrDetPwr[i].Value = ConvertToOrFromPerMHzValue(botrbw.Value,
                        towCurrDetPwr[i].Value, unitIsPerMHz.Value);

                    towMaxDetPwr[i].Value = ConvertToOrFromPerMHzValue(botrbw.Value,
                        towMaxDetPwr[i].Value, unitIsPerMHz.Value);

                    towCurrDetBarPwr[i].Value = ConvertToOrFromPerMHzValue(botrbw.Value,
                        towCurrDetBarPwr[i].Value, unitIsPerMHz.Value);

                    towMaxDetBarPwr[i].Value = ConvertToOrFromPerMHzValue(botrbw.Value,
                        towMaxDetBarPwr[i].Value, unitIsPerMHz.Value);
                }
            }
        }
    }
}
