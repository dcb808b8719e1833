/*
 * Builds the parameter objects that hold the combined GSM measurement's sense settings and
 * registers the per-frequency ones in a data dictionary. The constructor passes its name to the
 * base class and runs DefineDataObjects. That method fills the fields with scalar and array
 * parameters made by small static helpers, each of which sets a key, a range, a default and a
 * current value together. For each of the eight frequency slots, it then builds the PvT mask
 * region arrays and the ORFS offset arrays, with the slot index in each key, and hands each array
 * to Add, which files it under its own Key. Offsets pads a standard offset list out to fifteen
 * entries and derives each entry's state and resolution bandwidth from that list.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using static BriroDor.MAC.CombinedGsm;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// The sense settings of the combined GSM measurement: the IF gain, the frequency list (up to 8 frequencies,
    /// each with its radio format), the bursts measured and their timing, the tests run on each
    /// burst (phase and frequency error, EDGE EVM, power vs time, ORFS) with the results each one
    /// reports, their averaging, and per frequency the PvT mask regions and the ORFS offsets. The
    /// per-frequency settings end in the frequency's slot, 0 to 7.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]//To eliminate warning.
    public class SenseStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Number of frequency slots; it sets the length of the frequency list and the
        /// per-frequency arrays, and the key suffixes run from 0 to 7.
        /// </summary>
        const int NumOfFreqs = 8;
        /// <summary>
        /// Number of PvT mask regions per frequency and per side; every region array of a slot has
        /// this length.
        /// </summary>
        const int NumOfRegions = 25;
        /// <summary>
        /// Number of ORFS offset entries per frequency and per type; Offsets fills the entries past
        /// the end of its list with a zero offset and an off state.
        /// </summary>
        const int NumOfOffsets = 15;

        #region Private members
        /// <summary>
        /// Number of frequencies measured, from 1 to NumOfFreqs; its default of 1 matches the
        /// single slot switched on in SweepStateArray.
        /// </summary>
        private IIntParameter m_numOfSweep;
        private IBooleanParameterArray m_sweepStateArray;
        private IFrequencyParameterArray m_sweepFreqArray;
        private IEnumParameterArray m_radioFormat;
        private IBooleanParameter m_ifGainAuto;
        private IBooleanParameter m_ifGain;
        private IEnumParameter m_gateSource;
        private ITimeParameter m_gateRecovery;
        private IBooleanParameter m_useEattn;
        private IIntParameter m_eattnOffset;
        private ITimeParameter m_eattnRecovery;

        private ITimeParameter m_measCycleTime;
        private IIntParameter m_numOfBursts;
        private IIntParameter m_numOfContBursts;
        private ITimeParameter m_measOffset;
        private ITimeParameter m_burstInterval;

        private IBooleanParameter m_bebopTestState;
        private IIntParameter m_bebopTestBitmap;
        private IBooleanParameter m_pvtTestState;
        private IBooleanParameter m_pvtSecondaryState;
        /// <summary>
        /// Two bitmaps, the first starting at 1 and the second at 0; the two backup arrays below
        /// have the same length.
        /// </summary>
        private IIntParameterArray m_pvtTestBitmap;
        private IBooleanParameterArray m_pvtTestStateBackup;
        private IIntParameterArray m_pvtTestBitmapBackup;
        private IBooleanParameter m_orfsTestState;
        private IIntParameter m_orfsTestBitmap;
        private IBooleanParameterArray m_pferMeasSelArray;
        private IBooleanParameterArray m_edgeMeasSelArray;
        private IBooleanParameterArray m_orfsMeasSelArray;
        private IBooleanParameterArray m_pvtMeasSelArray;

        private IIntParameter m_averageDemodNumber;
        private IIntParameter m_averageOrfsNumber;
        private IIntParameter m_averagePvTNumber;
        private IEnumParameter m_pvtAverageType;
        private IBooleanParameter m_edgeDroopComp;
        private IBooleanParameter m_edgePolarModAlign;

        private IEnumParameter m_orfsMeasType;
        private IEnumParameter m_orfsFilterType;
        private IBooleanParameter m_fastAverage;
        private IEnumParameter m_modAverageMethod;
        private IEnumParameter m_modAverageMethodLogBts;
        private IEnumParameter m_modAverageMethodLogMs;
        /// <summary>
        /// One offset count per frequency slot, each starting at 0.
        /// </summary>
        private IIntParameterArray m_numModOffsets;
        private IIntParameterArray m_numTransOffsets;

        private IBooleanParameter m_zeroSpanState;
        private IBooleanParameter m_harmonicsState;
        private IIntParameter m_numOfHarmonics;
        private IBooleanParameterArray m_enabledHarmonics;
        private IDoubleParameter m_harmonicsInterval;
        private IListParameter m_harmonicsFreqListScpi;
        private IListParameter m_harmonicsFreqListActual;

        private IBooleanParameter m_presetMask;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">dictionary</param>
        public SenseStateFactory(IDataDictionary data)
            : base("SenseStateFactory")
        {
            // DefineDataObjects runs only here, so every parameter and every dictionary entry is
            // made during construction.
            DefineDataObjects(data);
        }

        /// <summary>
        /// Define all state objects
        /// </summary>
        /// <param name="data">dictionary</param>
        private void DefineDataObjects(IDataDictionary data)
        {
            // Frequency list: the first frequency on, in the GSM (phase and frequency error) format.
            m_numOfSweep = Int("NumOfSweep", 1, 1, NumOfFreqs);
            m_sweepStateArray = BoolArray("SweepStateArray", NumOfFreqs, false);
            // Only slot 0 starts on, so a preset measures a single frequency.
            m_sweepStateArray[0].Value = true;
            m_sweepFreqArray = new FrequencyParameterArray();
            m_sweepFreqArray.Key = "SweepFreqArray";
            // Key and Size are set before the loop, which then gives each of the eight frequencies
            // a range of 0 to 26.5e9 and a default and value of 1e9.
            m_sweepFreqArray.Size = NumOfFreqs;
            foreach (IFrequencyParameter f in m_sweepFreqArray)
            {
                f.MinValue = 0;
                f.MaxValue = 26.5e9;
                f.DefaultValue = f.Value = 1e9;
            }
            // Each slot's format starts as RadioFormatPfer, with default and current value set
            // together so that they agree from the start.
            m_radioFormat = new EnumParameterArray(typeof(RadioFormatType), null, false);
            m_radioFormat.Key = "RadioFormat";
            m_radioFormat.Size = NumOfFreqs;
            foreach (IEnumParameter format in m_radioFormat)
            {
                format.DefaultValue = format.Value = RadioFormatType.RadioFormatPfer;
            }
            m_ifGainAuto = Bool("IFGainAuto", false);
            m_ifGain = Bool("IFGain", false);
            m_gateSource = Setting("HwListGateSource", HWAccListGateSource.None);
            m_gateRecovery = Time("HwListGateRecovery", 0);
            m_useEattn = Bool("UseEattn", false);
            // Range 1 to 16, starting at 1.
            m_eattnOffset = Int("EattnOffset", 1, 1, 16);
            m_eattnRecovery = Time("EattnRecovery", 0);

            // Bursts: one burst a GSM frame (4.615 ms), measured from the trigger.
            m_measCycleTime = Time("MeasCycleTime", 4.615e-3);
            // Both burst counts run from 1 to 16, the same number of bits that the 0 to 0xFFFF
            // range of the test bitmaps can hold.
            m_numOfBursts = Int("NumOfBursts", 1, 1, 16);
            m_numOfContBursts = Int("NumOfContBursts", 1, 1, 16);
            m_measOffset = Time("MeasOffset", 0);
            m_burstInterval = Time("BurstInterval", 4.615e-3);

            // Tests: each test on the first burst, reporting every result it has.
            m_bebopTestState = Bool("BebopTestState", true);
            // The default of 1 sets only the lowest bit; a maximum of 0xFFFF allows all sixteen
            // bits.
            m_bebopTestBitmap = Int("BebopTestBitmap", 1, 0, 0xFFFF);
            m_pvtTestState = Bool("PvtTestState", true);
            m_pvtSecondaryState = Bool("PvtSecondaryState", false);
            // Entry 0 is set to 1 after the array is built with zeros, so entry 1 stays 0.
            m_pvtTestBitmap = IntArray("PvtTestBitmapArray", 2, 0);
            m_pvtTestBitmap[0].Value = 1;
            m_pvtTestStateBackup = BoolArray("PvtTestStateBackup", 2, false);
            m_pvtTestBitmapBackup = IntArray("PvtTestBitmapBackupArray", 2, 0);
            m_orfsTestState = Bool("OrfsTestState", true);
            m_orfsTestBitmap = Int("OrfsTestBitmap", 1, 0, 0xFFFF);
            // The selection arrays have lengths 13, 21, 6 and 6, and every entry starts true.
            m_pferMeasSelArray = BoolArray("PferMeasSelArray", 13, true);
            m_edgeMeasSelArray = BoolArray("EdgeMeasSelArray", 21, true);
            m_orfsMeasSelArray = BoolArray("OrfsMeasSelArray", 6, true);
            m_pvtMeasSelArray = BoolArray("PvtMeasSelArray", 6, true);

            // Averaging of each test and the EDGE EVM options (as EDGE EVM's own: droop compensated).
            m_averageDemodNumber = Int("AverageDemodNumber", 10, 1, 10000);
            m_averageOrfsNumber = Int("AverageOrfsNumber", 10, 1, 10000);
            m_averagePvTNumber = Int("AveragePvTNumber", 10, 1, 10000);
            m_pvtAverageType = Setting("PvtAverageType", AverageTypePvT.RMS);
            m_edgeDroopComp = Bool("EEVM DroopComp", true);
            m_edgePolarModAlign = Bool("EEVM PolarModAlign", false);

            // ORFS: modulation and switching spectrum.
            m_orfsMeasType = Setting("ORFS MeasType", BriroDor.MAC.Orfs.MeasType.ModSpectrumSwitching);
            // default(OrfsFilterType) takes the enum's zero value, as the two log average methods
            // below also do.
            m_orfsFilterType = Setting("ORFS FilterType", default(OrfsFilterType));
            m_fastAverage = Bool("ORFS FastAverage", false);
            m_modAverageMethod = Setting("ORFS ModAverageMethod", BriroDor.MAC.Orfs.ModAverage.RMS);
            m_modAverageMethodLogBts = Setting("ORFS ModAverageMethodLogBts", default(ModAvgTypeLog));
            m_modAverageMethodLogMs = Setting("ORFS ModAverageMethodLogMs", default(ModAvgTypeLog));
            m_numModOffsets = IntArray("NumModOffsets", NumOfFreqs, 0);
            m_numTransOffsets = IntArray("NumTransOffsets", NumOfFreqs, 0);

            // Marker measurements in zero span and the harmonics (off).
            m_zeroSpanState = Bool("ZeroSpanState", false);
            m_harmonicsState = Bool("HarmonicsState", false);
            // Up to ten harmonics, all ten starting enabled; this matches the ten-entry default
            // lists that FreqList builds.
            m_numOfHarmonics = Int("NumOfHarmonics", 10, 1, 10);
            m_enabledHarmonics = BoolArray("EnabledHarmonics", 10, true);
            // Built directly rather than through a helper, with a range of 0 to 4000.0; no default
            // or value is set here.
            m_harmonicsInterval = new DoubleParameter();
            m_harmonicsInterval.Key = "HarmonicsInterval";
            m_harmonicsInterval.MinValue = 0;
            m_harmonicsInterval.MaxValue = 4000.0;
            m_harmonicsFreqListScpi = FreqList("HarmonicsFreqListSCPI");
            m_harmonicsFreqListActual = FreqList("HarmonicsFreqListActual");

            // PvT masks: the regions of each frequency, preset from the standard's mask (PresetMask).
            m_presetMask = Bool("PresetMask", false);
            // Each slot gets 17 PvT arrays of 25 regions (three for region state and times, plus
            // seven per side) and 12 ORFS arrays, so 29 arrays per slot and 232 in all, under
            // distinct keys.
            for (int i = 0; i < NumOfFreqs; i++)
            {
                string suffix = i.ToString();
                // Region keys end in the slot number, e.g. "PvT RegionStateArray_3" for slot 3;
                // all regions start off.
                Add(data, BoolArray("PvT RegionStateArray_" + suffix, NumOfRegions, false));
                Add(data, Sized(new TimeParameterArray(), "PvT StartTimeArray_" + suffix, NumOfRegions));
                Add(data, Sized(new TimeParameterArray(), "PvT StopTimeArray_" + suffix, NumOfRegions));
                // The side is joined into the key with no space after it, e.g. "PvT
                // UpperAbsStartArray_0" or "PvT LowerRelStopArray_7".
                foreach (string side in new[] { "Upper", "Lower" })
                {
                    // Every region starts with the Abs fail condition; like m_radioFormat, the
                    // array has its Key and Size set before the loop.
                    IEnumParameterArray failCondition = new EnumParameterArray(typeof(AbsRelAndOrType), null, false);
                    failCondition.Key = "PvT " + side + "FailConditionArray_" + suffix;
                    failCondition.Size = NumOfRegions;
                    foreach (IEnumParameter condition in failCondition)
                    {
                        condition.DefaultValue = condition.Value = AbsRelAndOrType.Abs;
                    }
                    Add(data, failCondition);
                    Add(data, Sized(new AmplitudeParameterArray(), "PvT " + side + "AbsStartArray_" + suffix, NumOfRegions));
                    // The stop-level auto flags start true for both the absolute and the relative
                    // limits, while the start and stop level arrays are only sized.
                    Add(data, BoolArray("PvT " + side + "AbsStopAutoArray_" + suffix, NumOfRegions, true));
                    Add(data, Sized(new AmplitudeParameterArray(), "PvT " + side + "AbsStopArray_" + suffix, NumOfRegions));
                    Add(data, Sized(new RelativeAmplitudeParameterArray(), "PvT " + side + "RelStartArray_" + suffix, NumOfRegions));
                    Add(data, BoolArray("PvT " + side + "RelStopAutoArray_" + suffix, NumOfRegions, true));
                    Add(data, Sized(new RelativeAmplitudeParameterArray(), "PvT " + side + "RelStopArray_" + suffix, NumOfRegions));
                }

                // ORFS offsets: the carrier and the modulation offsets (30 kHz RBW, 100 kHz from 1.8 MHz), the
                // carrier and the switching offsets (30 kHz RBW), as the ORFS measurement's standard list.
                Offsets(data, "Mod", suffix, new double[] { 0, 100e3, 200e3, 250e3, 400e3, 600e3, 800e3, 1000e3, 1200e3, 1400e3, 1600e3, 1800e3, 3000e3, 6000e3 });
                // Five switching offsets; 1800e3 is the only one at or above 1.8 MHz, so only that
                // entry gets a 100 kHz bandwidth.
                Offsets(data, "Trans", suffix, new double[] { 0, 400e3, 600e3, 1200e3, 1800e3 });
                // The index lists are sized to NumOfOffsets but not filled.
                Add(data, Sized(new SAListParameterArray<int>(), "ModOffsIndexArray_" + suffix, NumOfOffsets));
                Add(data, Sized(new SAListParameterArray<int>(), "TransOffsIndexArray_" + suffix, NumOfOffsets));
            }
        }

        /// <summary>
        /// The offsets of one frequency: their frequencies, states, resolution bandwidths and limits.
        /// </summary>
        private void Offsets(IDataDictionary data, string type, string suffix, double[] offsets)
        {
            // Sized returns the base interface, so the cast restores typed access to the elements;
            // the object is a FrequencyParameterArray, so the cast holds.
            IFrequencyParameterArray freqs = (IFrequencyParameterArray)Sized(new FrequencyParameterArray(), "ORFS " + type + "FreqOffsArray_" + suffix, NumOfOffsets);
            IBooleanParameterArray states = BoolArray("ORFS " + type + "StateArray_" + suffix, NumOfOffsets, false);
            IFrequencyParameterArray rbws = (IFrequencyParameterArray)Sized(new FrequencyParameterArray(), "ORFS " + type + "ResBwArray_" + suffix, NumOfOffsets);
            // Entries past the end of the list get padding: with the 14 modulation offsets, entry
            // 14 gets offset 0, state off and a 30 kHz bandwidth; with the 5 switching offsets,
            // entries 5 to 14 do.
            for (int i = 0; i < NumOfOffsets; i++)
            {
                // The bound check keeps lists shorter than NumOfOffsets from being read past their
                // end; a longer list would be cut at NumOfOffsets.
                double offset = i < offsets.Length ? offsets[i] : 0;
                freqs[i].DefaultValue = freqs[i].Value = offset;
                // An entry is on exactly when it came from the list, so padding entries are off
                // even though their offset of 0 equals the carrier at entry 0.
                states[i].DefaultValue = states[i].Value = i < offsets.Length;
                // The threshold is inclusive: 1800e3 gets 100e3 while 1600e3 gets 30e3, and
                // padding zeros always get 30e3.
                rbws[i].DefaultValue = rbws[i].Value = offset >= 1800e3 ? 100e3 : 30e3;
            }
            Add(data, freqs);
            Add(data, states);
            Add(data, rbws);
            // The limit arrays are only sized, with keys such as "ORFS ModRelLimitArray_2".
            Add(data, Sized(new RelativeAmplitudeParameterArray(), "ORFS " + type + "RelLimitArray_" + suffix, NumOfOffsets));
            Add(data, Sized(new AmplitudeParameterArray(), "ORFS " + type + "AbsLimitArray_" + suffix, NumOfOffsets));
        }

        /// <summary>
        /// Files the array under its own Key, so Key must be set first; every helper below sets it
        /// before returning.
        /// </summary>
        private static void Add(IDataDictionary data, IParameterArray array)
        {
            data.Add(array.Key, array);
        }

        /// <summary>
        /// Sets the key and size and returns the same object, so the call can sit directly inside
        /// Add or be cast back to a typed array interface.
        /// </summary>
        private static IParameterArray Sized(IParameterArray array, string key, int size)
        {
            array.Key = key;
            array.Size = size;
            return array;
        }

        /// <summary>
        /// Builds a boolean array of the given length in which every element's default and value
        /// equal the given value.
        /// </summary>
        private static IBooleanParameterArray BoolArray(string key, int size, bool value)
        {
            BooleanParameterArray array = new BooleanParameterArray();
            array.Key = key;
            array.Size = size;
            foreach (IBooleanParameter element in array)
            {
                element.DefaultValue = element.Value = value;
            }
            return array;
        }

        /// <summary>
        /// Works like BoolArray for integers, with no range set on the elements.
        /// </summary>
        private static IIntParameterArray IntArray(string key, int size, int value)
        {
            IntParameterArray array = new IntParameterArray();
            array.Key = key;
            array.Size = size;
            foreach (IIntParameter element in array)
            {
                element.DefaultValue = element.Value = value;
            }
            return array;
        }

        /// <summary>
        /// Default and value are the same; min and max are stored as given, and the value is not
        /// checked against them here.
        /// </summary>
        private static IIntParameter Int(string key, int value, int min, int max)
        {
            IntParameter parameter = new IntParameter();
            parameter.Key = key;
            parameter.MinValue = min;
            parameter.MaxValue = max;
            parameter.DefaultValue = value;
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// The default and current value start equal.
        /// </summary>
        private static IBooleanParameter Bool(string key, bool value)
        {
            BooleanParameter parameter = new BooleanParameter();
            parameter.Key = key;
            parameter.DefaultValue = value;
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// Every time parameter shares the range 0 to 1.0; start values such as 4.615e-3 lie inside
        /// it.
        /// </summary>
        private static ITimeParameter Time(string key, double value)
        {
            TimeParameter parameter = new TimeParameter();
            parameter.Key = key;
            parameter.MinValue = 0;
            parameter.MaxValue = 1.0;
            parameter.DefaultValue = value;
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// T is passed as a value type, and the struct constraint keeps reference types out; the
        /// parameter starts with both default and current setting equal to the given value.
        /// </summary>
        private static IEnumParameter Setting<T>(string key, T value) where T : struct
        {
            EnumParameter<T> parameter = new EnumParameter<T>();
            parameter.Key = key;
            parameter.DefaultValue = value;
            parameter.Value = value;
            return parameter;
        }

        /// <summary>
        /// Builds a list whose elements are described by a FrequencyParameter.
        /// </summary>
        private static IListParameter FreqList(string key)
        {
            ListParameter list = new ListParameter(new FrequencyParameter());
            list.Key = key;
            // Ten zeros, one per possible harmonic; Value then starts equal to this default.
            list.DefaultValue = new ListValue(new double[10]);
            list.Value = list.DefaultValue;
            return list;
        }
    }
}
