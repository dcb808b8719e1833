/*
 * Loads per-range default settings for a spurious emission measurement from one of three default
 * tables, picked by the radio standard, into the twenty ranges held by m_measurement.
 * SetMeasurementDefault switches on the standard, and each case is a fixed run of setter calls.
 * Each call names the target element, the standard's table and the key for that setting and range.
 * Booleans, doubles, integers and the two detectors each go through their own setter, and center
 * frequency and span keys are built by CreateKeyName. No call reads another's result, and the
 * cases write different subsets, so a setting a case skips keeps what an earlier call left.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.BackusDsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.Physics;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Display.Text;
using BriroDor.Data;
using BriroDor.GpsaEngine;
using BriroDor.Instrument.Shared;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.InstrumentIO;

using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;

using TextOutputForm = BriroDor.Display.Text.TextOutputForm;

using MenuItemType = System.Windows.Forms.MenuItem;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Default Property values specific to supported radio standards in Spurious Emission measurement.
    /// </summary>
    public partial class SpuriousEmissionRadioStandardDefaultSettings: BriroDor.Measurements.OmniRadioStandardDefaultSettings
    {
        /// <summary>
        /// Loads the default for every per-range setting of the chosen radio standard into the
        /// measurement. Each case reads from its own default table: m_radioStdNONE, m_radioStdUWB
        /// or m_radioStdFCC15. In every call, array element N is paired with the key whose suffix
        /// or index is N, for ranges 0 through 19. Keep index and key in step when editing. If
        /// array element 7 were written with the key for range 8, range 7 would get range 8's
        /// default, and nothing in this method would catch it.
        /// </summary>
        public override void SetMeasurementDefault(RadioStandard radioStandard)
        { 
            // There is no default branch. Any RadioStandard value other than the three handled
            // here leaves every range setting unchanged. A new standard needs its own case and its
            // own table before its defaults take effect.
            switch (radioStandard)
            {
                // Case with no radio standard; every value comes from m_radioStdNONE. The on/off
                // state of all 20 ranges is set first, before any frequency, bandwidth or limit.
                case RadioStandard.None :
                    //Range parameters. May have to consider a VSA version that only has one range.
                    SetBooleanValue (m_measurement.RangeStateArray[0], m_radioStdNONE, Name_RangeState00);
                    // Range 1 pairs with the constant ending in 01. The keys carry a two-digit
                    // suffix while the array index is written plainly, so index 1 maps to
                    // Name_RangeState01. A line copied from the one above with only the index
                    // bumped would keep the 00 suffix and load range 0's state into range 1.
                    SetBooleanValue (m_measurement.RangeStateArray[1], m_radioStdNONE, Name_RangeState01);
                    SetBooleanValue (m_measurement.RangeStateArray[2], m_radioStdNONE, Name_RangeState02);
                    SetBooleanValue (m_measurement.RangeStateArray[3], m_radioStdNONE, Name_RangeState03);
                    SetBooleanValue (m_measurement.RangeStateArray[4], m_radioStdNONE, Name_RangeState04);
                    // Range 5's state is copied as the table gives it. Nothing in this method
                    // reads the state back or skips the rest of range 5's settings when it comes
                    // out false. Every later call for the range is still made, so the table is
                    // asked for all of its keys even for ranges that start off.
                    SetBooleanValue (m_measurement.RangeStateArray[5], m_radioStdNONE, Name_RangeState05);
                    SetBooleanValue (m_measurement.RangeStateArray[6], m_radioStdNONE, Name_RangeState06);
                    SetBooleanValue (m_measurement.RangeStateArray[7], m_radioStdNONE, Name_RangeState07);
                    SetBooleanValue (m_measurement.RangeStateArray[8], m_radioStdNONE, Name_RangeState08);
                    SetBooleanValue (m_measurement.RangeStateArray[9], m_radioStdNONE, Name_RangeState09);
                    // From range 10 on, the index and the key suffix show the same digits, as here
                    // with 10 and Name_RangeState10. The two-digit padding only changes how the
                    // pair looks for ranges 0 through 9; the rule that index and suffix name the
                    // same range holds throughout.
                    SetBooleanValue (m_measurement.RangeStateArray[10], m_radioStdNONE, Name_RangeState10);
                    SetBooleanValue (m_measurement.RangeStateArray[11], m_radioStdNONE, Name_RangeState11);
                    SetBooleanValue (m_measurement.RangeStateArray[12], m_radioStdNONE, Name_RangeState12);
                    SetBooleanValue (m_measurement.RangeStateArray[13], m_radioStdNONE, Name_RangeState13);
                    SetBooleanValue (m_measurement.RangeStateArray[14], m_radioStdNONE, Name_RangeState14);
                    // The state calls run from 0 to 19 in every case, but no call depends on the
                    // one before it. The order within a group only keeps each line easy to check
                    // against its index; swapping two correct lines would load the same values.
                    SetBooleanValue (m_measurement.RangeStateArray[15], m_radioStdNONE, Name_RangeState15);
                    SetBooleanValue (m_measurement.RangeStateArray[16], m_radioStdNONE, Name_RangeState16);
                    SetBooleanValue (m_measurement.RangeStateArray[17], m_radioStdNONE, Name_RangeState17);
                    SetBooleanValue (m_measurement.RangeStateArray[18], m_radioStdNONE, Name_RangeState18);
                    // Index 19 is the highest index written anywhere in this method, so every
                    // per-range collection on m_measurement must hold at least 20 elements. With a
                    // standard array or list, a shorter collection throws at the first missing
                    // index. The settings already written by earlier lines of the case stay in
                    // place, since nothing here rolls them back.
                    SetBooleanValue (m_measurement.RangeStateArray[19], m_radioStdNONE, Name_RangeState19);

                    // Start frequency for ranges 0 through 19. Together with the stop frequencies
                    // below, these bound each range's sweep.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[0], m_radioStdNONE, Name_RangeStartFrequency00);
                    // Start frequency index 1 goes with the 01 key, as for the states. The start
                    // and stop groups are separate runs of 20 calls, so a range's start and stop
                    // sit twenty calls apart. They must be checked as a pair by index, not by
                    // their position in the text.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[1], m_radioStdNONE, Name_RangeStartFrequency01);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[2], m_radioStdNONE, Name_RangeStartFrequency02);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[3], m_radioStdNONE, Name_RangeStartFrequency03);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[4], m_radioStdNONE, Name_RangeStartFrequency04);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[5], m_radioStdNONE, Name_RangeStartFrequency05);
                    // Range 6's start frequency is written even when range 6's state from the
                    // group above is off. The state does not gate this or any later call in the
                    // case.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[6], m_radioStdNONE, Name_RangeStartFrequency06);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[7], m_radioStdNONE, Name_RangeStartFrequency07);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[8], m_radioStdNONE, Name_RangeStartFrequency08);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[9], m_radioStdNONE, Name_RangeStartFrequency09);
                    // Range 9 is the last index whose key suffix begins with a zero (09). Writing
                    // Name_RangeStartFrequency08 here would still compile and would quietly give
                    // range 9 the start frequency of range 8, with no error from this method.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[10], m_radioStdNONE, Name_RangeStartFrequency10);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[11], m_radioStdNONE, Name_RangeStartFrequency11);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[12], m_radioStdNONE, Name_RangeStartFrequency12);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[13], m_radioStdNONE, Name_RangeStartFrequency13);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[14], m_radioStdNONE, Name_RangeStartFrequency14);
                    // In this case every value comes from m_radioStdNONE, and the table field is
                    // repeated on every line. If this line were copied into another case with the
                    // table field left unchanged, that case would load the None default for range
                    // 14's start.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[15], m_radioStdNONE, Name_RangeStartFrequency15);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[16], m_radioStdNONE, Name_RangeStartFrequency16);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[17], m_radioStdNONE, Name_RangeStartFrequency17);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[18], m_radioStdNONE, Name_RangeStartFrequency18);
                    // Range 19's start is its lower edge. With the stop written next, a table
                    // holding start 30 and stop 1000 for this range gives a band 970 wide. That is
                    // the value the span group further down should carry for range 19.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[19], m_radioStdNONE, Name_RangeStartFrequency19);

                    // Stop frequency per range. This method copies the table values as given and
                    // never compares a range's stop against its start, so the table itself must
                    // keep stop above start.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[0], m_radioStdNONE, Name_RangeStopFrequency00);
                    // Worked example for one range: a start of 1000 and a stop of 3000 give a band
                    // 2000 wide, centred at 2000. If the table swapped the two numbers, this
                    // method would still copy 3000 as the start and 1000 as the stop, unchanged.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[1], m_radioStdNONE, Name_RangeStopFrequency01);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[2], m_radioStdNONE, Name_RangeStopFrequency02);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[3], m_radioStdNONE, Name_RangeStopFrequency03);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[4], m_radioStdNONE, Name_RangeStopFrequency04);
                    // Range 5's stop pairs with range 5's start above by index, not by line order;
                    // both keys end in 05. A stop key ending in 04 would set range 5's upper edge
                    // from range 4's default.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[5], m_radioStdNONE, Name_RangeStopFrequency05);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[6], m_radioStdNONE, Name_RangeStopFrequency06);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[7], m_radioStdNONE, Name_RangeStopFrequency07);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[8], m_radioStdNONE, Name_RangeStopFrequency08);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[9], m_radioStdNONE, Name_RangeStopFrequency09);
                    // Stop frequencies are read from the same m_radioStdNONE table as the starts.
                    // An edit that widens range 10 therefore has to touch both edge entries, and
                    // also range 10's center and span entries, which this method reads separately
                    // and does not recompute.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[10], m_radioStdNONE, Name_RangeStopFrequency10);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[11], m_radioStdNONE, Name_RangeStopFrequency11);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[12], m_radioStdNONE, Name_RangeStopFrequency12);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[13], m_radioStdNONE, Name_RangeStopFrequency13);
                    // Adjacent ranges are not checked against each other either. Nothing here
                    // stops range 14's band from overlapping range 15's, or leaves a gap between
                    // them, so any such rule lives only in the table values.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[14], m_radioStdNONE, Name_RangeStopFrequency14);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[15], m_radioStdNONE, Name_RangeStopFrequency15);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[16], m_radioStdNONE, Name_RangeStopFrequency16);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[17], m_radioStdNONE, Name_RangeStopFrequency17);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[18], m_radioStdNONE, Name_RangeStopFrequency18);
                    // After this line every range holds both edges from the None table. The center
                    // and span groups that follow write a second description of the same bands
                    // from their own entries.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[19], m_radioStdNONE, Name_RangeStopFrequency19);

                    // Center frequency and span use keys built at run time by CreateKeyName from a
                    // base name and an index, not the fixed per-index constants used above. The
                    // integer passed must equal the array index on the same line. Center and span
                    // describe the same band as start and stop. For example, a range from 30 MHz
                    // to 1 GHz has a center of 515 MHz and a span of 970 MHz, so the table entries
                    // for one range should agree in both forms.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[0], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 0));
                    // CreateKeyName receives the base name and the literal 1. Unlike the fixed
                    // constants, a wrong integer compiles for any value.
                    // CreateKeyName(Name_RangeCenterFrequency, 2) on this line would give range 1
                    // the center default of range 2, and nothing here would report it.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[1], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 1));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[2], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 2));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[3], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 3));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[4], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 4));
                    // The integer passed is a plain int with no padding. Whatever key
                    // CreateKeyName builds from 5, it has to match the key under which each table
                    // stores range 5's center, in all three cases.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[5], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 5));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[6], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 6));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[7], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 7));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[8], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 8));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[9], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 9));
                    // Worked example: a range from 9 to 150 has center (9 + 150) / 2 = 79.5 and
                    // span 150 − 9 = 141. If the table gave range 9 a center of 80 with those
                    // edges, the two forms would disagree, and this method would copy both without
                    // noticing.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[10], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 10));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[11], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 11));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[12], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 12));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[13], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 13));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[14], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 14));
                    // The center group, like the start and stop groups, makes one unconditional
                    // call per range. All 20 center entries are asked for in this case, including
                    // those of ranges whose state is off.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[15], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 15));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[16], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 16));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[17], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 17));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[18], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 18));
                    // Last center value. The span group that follows uses the same CreateKeyName
                    // pattern with Name_RangeSpan as its base, so the same rule holds: the literal
                    // must equal the array index.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[19], m_radioStdNONE, CreateKeyName(Name_RangeCenterFrequency, 19));
                    // Span per range, keyed through CreateKeyName in the same way as the center
                    // frequency.
                    SetDoubleValue(m_measurement.RangeSpanArray[0], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 0));
                    // The span index and the literal 1 must agree, as for the center. Span is the
                    // last of the four frequency settings written for each range, so it is the
                    // last frequency value a range receives from this call.
                    SetDoubleValue(m_measurement.RangeSpanArray[1], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 1));
                    SetDoubleValue(m_measurement.RangeSpanArray[2], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 2));
                    SetDoubleValue(m_measurement.RangeSpanArray[3], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 3));
                    SetDoubleValue(m_measurement.RangeSpanArray[4], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 4));
                    SetDoubleValue(m_measurement.RangeSpanArray[5], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 5));
                    // Worked example: a range from 2400 to 2500 has center 2450 and span 100.
                    // Recovering the edges from those two gives 2450 − 50 = 2400 and 2450 + 50 =
                    // 2500. A table whose center and span entries fail this round trip describes
                    // two different bands for one range.
                    SetDoubleValue(m_measurement.RangeSpanArray[6], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 6));
                    SetDoubleValue(m_measurement.RangeSpanArray[7], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 7));
                    SetDoubleValue(m_measurement.RangeSpanArray[8], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 8));
                    SetDoubleValue(m_measurement.RangeSpanArray[9], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 9));
                    // CreateKeyName runs on every call in the center and span groups, forty times
                    // in this case. Its result is passed straight into SetDoubleValue and is not
                    // kept.
                    SetDoubleValue(m_measurement.RangeSpanArray[10], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 10));
                    SetDoubleValue(m_measurement.RangeSpanArray[11], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 11));
                    SetDoubleValue(m_measurement.RangeSpanArray[12], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 12));
                    SetDoubleValue(m_measurement.RangeSpanArray[13], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 13));
                    // Range 14's span must be checked against range 14's start and stop. Those sit
                    // in the fixed-constant groups above, under Name_RangeStartFrequency14 and
                    // Name_RangeStopFrequency14, not under a key built by CreateKeyName.
                    SetDoubleValue(m_measurement.RangeSpanArray[14], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 14));
                    SetDoubleValue(m_measurement.RangeSpanArray[15], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 15));
                    SetDoubleValue(m_measurement.RangeSpanArray[16], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 16));
                    SetDoubleValue(m_measurement.RangeSpanArray[17], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 17));
                    SetDoubleValue(m_measurement.RangeSpanArray[18], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 18));
                    // After this line each range in the None case has start, stop, center and span
                    // from m_radioStdNONE. Those are the only frequency settings this case writes.
                    SetDoubleValue(m_measurement.RangeSpanArray[19], m_radioStdNONE, CreateKeyName(Name_RangeSpan, 19));

                    // In this case only ranges 0 to 4 get a resolution bandwidth value, and this
                    // method does not touch ranges 5 to 19. The mode flags that follow still cover
                    // all 20 ranges.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[0], m_radioStdNONE, Name_RangeResBw00);
                    // Range 1 resolution bandwidth. This case stops at range 4, so switching from
                    // Std_None_UWB to None leaves ranges 5 to 9 with the bandwidth values the UWB
                    // case wrote. Ranges 10 to 19 keep whatever they held before either call,
                    // since neither case writes them.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[1], m_radioStdNONE, Name_RangeResBw01);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[2], m_radioStdNONE, Name_RangeResBw02);
                    // The bandwidth value for range 3 is written whatever range 3's mode flag
                    // turns out to be in the next group. This method never reads the mode to
                    // decide whether a value applies.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[3], m_radioStdNONE, Name_RangeResBw03);
                    // Last bandwidth value in this case. Giving range 5 a None default would take
                    // a line with RangeResolutionBandwidthArray[5] and Name_RangeResBw05, plus a
                    // matching entry in m_radioStdNONE. Without the table entry, the new line
                    // would ask for a key the table may not hold.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[4], m_radioStdNONE, Name_RangeResBw04);

                    // Resolution bandwidth mode per range, as a boolean, for all 20 ranges and
                    // after the bandwidth values.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[0], m_radioStdNONE, Name_RangeResBwMode00);
                    // Modes cover all 20 ranges while values cover only five. In this case, 15
                    // ranges get a resolution bandwidth mode from the table but keep a bandwidth
                    // value from an earlier call.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[1], m_radioStdNONE, Name_RangeResBwMode01);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[2], m_radioStdNONE, Name_RangeResBwMode02);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[3], m_radioStdNONE, Name_RangeResBwMode03);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[4], m_radioStdNONE, Name_RangeResBwMode04);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[5], m_radioStdNONE, Name_RangeResBwMode05);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[6], m_radioStdNONE, Name_RangeResBwMode06);
                    // The mode key stem is ResBwMode and the value key stem is ResBw. A line that
                    // mixed them would send the boolean setter a key meant for a bandwidth value,
                    // or the double setter a key meant for a flag.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[7], m_radioStdNONE, Name_RangeResBwMode07);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[8], m_radioStdNONE, Name_RangeResBwMode08);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[9], m_radioStdNONE, Name_RangeResBwMode09);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[10], m_radioStdNONE, Name_RangeResBwMode10);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[11], m_radioStdNONE, Name_RangeResBwMode11);
                    // Range 12's mode is set even though this case wrote no bandwidth value for
                    // range 12. The mode and the value of one range can therefore come from
                    // different calls of this method, with different standards.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[12], m_radioStdNONE, Name_RangeResBwMode12);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[13], m_radioStdNONE, Name_RangeResBwMode13);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[14], m_radioStdNONE, Name_RangeResBwMode14);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[15], m_radioStdNONE, Name_RangeResBwMode15);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[16], m_radioStdNONE, Name_RangeResBwMode16);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[17], m_radioStdNONE, Name_RangeResBwMode17);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[18], m_radioStdNONE, Name_RangeResBwMode18);
                    // Last resolution bandwidth mode. At this point every range holds a mode from
                    // the None table, against only five bandwidth values from the same table.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[19], m_radioStdNONE, Name_RangeResBwMode19);

                    // Video bandwidth mode per range. This method sets only the modes and writes
                    // no video bandwidth values in any case.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[0], m_radioStdNONE, Name_RangeVideoBwMode00);
                    // No case in this method writes a video bandwidth value. Whatever value a
                    // range holds is left from before this call, and only its mode changes here.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[1], m_radioStdNONE, Name_RangeVideoBwMode01);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[2], m_radioStdNONE, Name_RangeVideoBwMode02);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[3], m_radioStdNONE, Name_RangeVideoBwMode03);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[4], m_radioStdNONE, Name_RangeVideoBwMode04);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[5], m_radioStdNONE, Name_RangeVideoBwMode05);
                    // The video mode group, like the resolution mode group, is one boolean per
                    // range and covers all 20 ranges in every case. Switching standards therefore
                    // always replaces every video mode flag.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[6], m_radioStdNONE, Name_RangeVideoBwMode06);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[7], m_radioStdNONE, Name_RangeVideoBwMode07);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[8], m_radioStdNONE, Name_RangeVideoBwMode08);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[9], m_radioStdNONE, Name_RangeVideoBwMode09);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[10], m_radioStdNONE, Name_RangeVideoBwMode10);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[11], m_radioStdNONE, Name_RangeVideoBwMode11);
                    // The key stem here is VideoBwMode, distinct from ResBwMode above. A line
                    // copied from the resolution group needs both its array and its key changed;
                    // changing only one would cross the two settings for this range.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[12], m_radioStdNONE, Name_RangeVideoBwMode12);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[13], m_radioStdNONE, Name_RangeVideoBwMode13);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[14], m_radioStdNONE, Name_RangeVideoBwMode14);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[15], m_radioStdNONE, Name_RangeVideoBwMode15);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[16], m_radioStdNONE, Name_RangeVideoBwMode16);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[17], m_radioStdNONE, Name_RangeVideoBwMode17);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[18], m_radioStdNONE, Name_RangeVideoBwMode18);
                    // Range 19's video mode closes the second of the three mode groups that every
                    // case writes in full for all 20 ranges.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[19], m_radioStdNONE, Name_RangeVideoBwMode19);

                    // Sweep time mode per range. No sweep time values are written here, only the
                    // mode.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[0], m_radioStdNONE, Name_RangeSweepTimeMode00);
                    // As with video bandwidth, no case writes a sweep time value. The sweep time a
                    // range holds is whatever stood before this call, and only the mode is loaded
                    // from the table.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[1], m_radioStdNONE, Name_RangeSweepTimeMode01);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[2], m_radioStdNONE, Name_RangeSweepTimeMode02);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[3], m_radioStdNONE, Name_RangeSweepTimeMode03);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[4], m_radioStdNONE, Name_RangeSweepTimeMode04);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[5], m_radioStdNONE, Name_RangeSweepTimeMode05);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[6], m_radioStdNONE, Name_RangeSweepTimeMode06);
                    // Range 7's sweep time mode is set from the None table whether range 7 is on
                    // or off; the state written earlier does not gate it.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[7], m_radioStdNONE, Name_RangeSweepTimeMode07);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[8], m_radioStdNONE, Name_RangeSweepTimeMode08);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[9], m_radioStdNONE, Name_RangeSweepTimeMode09);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[10], m_radioStdNONE, Name_RangeSweepTimeMode10);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[11], m_radioStdNONE, Name_RangeSweepTimeMode11);
                    // Sweep time mode keys use the same two-digit suffix as the rest, so index 12
                    // goes with Name_RangeSweepTimeMode12. A suffix one off would load a
                    // neighbouring range's mode without any error here.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[12], m_radioStdNONE, Name_RangeSweepTimeMode12);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[13], m_radioStdNONE, Name_RangeSweepTimeMode13);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[14], m_radioStdNONE, Name_RangeSweepTimeMode14);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[15], m_radioStdNONE, Name_RangeSweepTimeMode15);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[16], m_radioStdNONE, Name_RangeSweepTimeMode16);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[17], m_radioStdNONE, Name_RangeSweepTimeMode17);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[18], m_radioStdNONE, Name_RangeSweepTimeMode18);
                    // Last sweep time mode. This closes the last of the three mode groups that no
                    // value group in this method pairs with.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[19], m_radioStdNONE, Name_RangeSweepTimeMode19);

                    // Limit mode per range, followed by the start and stop limits for the same
                    // ranges.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[0], m_radioStdNONE, Name_RangeLimitMode00);
                    // The limit mode is written before the start and stop limits of the same
                    // range, but no value read here depends on it. Both limit values are copied
                    // whether the mode turns out on or off.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[1], m_radioStdNONE, Name_RangeLimitMode01);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[2], m_radioStdNONE, Name_RangeLimitMode02);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[3], m_radioStdNONE, Name_RangeLimitMode03);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[4], m_radioStdNONE, Name_RangeLimitMode04);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[5], m_radioStdNONE, Name_RangeLimitMode05);
                    // Limit modes cover all 20 ranges in all three cases. Unlike resolution
                    // bandwidth values, every limit mode is replaced whenever the standard
                    // changes.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[6], m_radioStdNONE, Name_RangeLimitMode06);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[7], m_radioStdNONE, Name_RangeLimitMode07);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[8], m_radioStdNONE, Name_RangeLimitMode08);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[9], m_radioStdNONE, Name_RangeLimitMode09);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[10], m_radioStdNONE, Name_RangeLimitMode10);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[11], m_radioStdNONE, Name_RangeLimitMode11);
                    // Worked example of an index slip: if this line wrote RangeLimitModeArray[13],
                    // range 13 would first get key 12's value and then its own from the next line.
                    // Range 12 would keep its old mode. The slip would show only in range 12, not
                    // in range 13.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[12], m_radioStdNONE, Name_RangeLimitMode12);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[13], m_radioStdNONE, Name_RangeLimitMode13);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[14], m_radioStdNONE, Name_RangeLimitMode14);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[15], m_radioStdNONE, Name_RangeLimitMode15);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[16], m_radioStdNONE, Name_RangeLimitMode16);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[17], m_radioStdNONE, Name_RangeLimitMode17);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[18], m_radioStdNONE, Name_RangeLimitMode18);
                    // Last limit mode. The limit values that follow take two entries per range, a
                    // start and a stop.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[19], m_radioStdNONE, Name_RangeLimitMode19);

                    // Start limit per range. The start and stop limits are separate table entries,
                    // so each range takes two limit values.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[0], m_radioStdNONE, Name_RangeStartLimit00);
                    // Start and stop limits are separate doubles. A table holding a start limit of
                    // -30 and a stop limit of -40 for range 1 gives two different values for one
                    // range, and this method copies both as given.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[1], m_radioStdNONE, Name_RangeStartLimit01);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[2], m_radioStdNONE, Name_RangeStartLimit02);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[3], m_radioStdNONE, Name_RangeStartLimit03);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[4], m_radioStdNONE, Name_RangeStartLimit04);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[5], m_radioStdNONE, Name_RangeStartLimit05);
                    // Range 6's start limit is copied even if the limit mode just written for
                    // range 6 is off; the mode is never read here.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[6], m_radioStdNONE, Name_RangeStartLimit06);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[7], m_radioStdNONE, Name_RangeStartLimit07);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[8], m_radioStdNONE, Name_RangeStartLimit08);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[9], m_radioStdNONE, Name_RangeStartLimit09);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[10], m_radioStdNONE, Name_RangeStartLimit10);
                    // Limit values are not compared with each other. A start limit above or below
                    // the stop limit of the same range passes through unchanged.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[11], m_radioStdNONE, Name_RangeStartLimit11);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[12], m_radioStdNONE, Name_RangeStartLimit12);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[13], m_radioStdNONE, Name_RangeStartLimit13);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[14], m_radioStdNONE, Name_RangeStartLimit14);
                    // Range 15's stop limit is written in the next group, under
                    // Name_RangeStopLimit15. Editing range 15's limits in this table means
                    // touching both entries.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[15], m_radioStdNONE, Name_RangeStartLimit15);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[16], m_radioStdNONE, Name_RangeStartLimit16);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[17], m_radioStdNONE, Name_RangeStartLimit17);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[18], m_radioStdNONE, Name_RangeStartLimit18);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[19], m_radioStdNONE, Name_RangeStartLimit19);

                    // Stop limit per range, paired by index with the start limit above.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[0], m_radioStdNONE, Name_RangeStopLimit00);
                    // When a range's start and stop limits hold the same number, for example both
                    // -30, both calls are still made. This method does not collapse them into a
                    // single value.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[1], m_radioStdNONE, Name_RangeStopLimit01);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[2], m_radioStdNONE, Name_RangeStopLimit02);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[3], m_radioStdNONE, Name_RangeStopLimit03);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[4], m_radioStdNONE, Name_RangeStopLimit04);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[5], m_radioStdNONE, Name_RangeStopLimit05);
                    // Stop limits come from m_radioStdNONE like the start limits. Changing a
                    // range's limit in this case means editing both of its table entries.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[6], m_radioStdNONE, Name_RangeStopLimit06);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[7], m_radioStdNONE, Name_RangeStopLimit07);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[8], m_radioStdNONE, Name_RangeStopLimit08);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[9], m_radioStdNONE, Name_RangeStopLimit09);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[10], m_radioStdNONE, Name_RangeStopLimit10);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[11], m_radioStdNONE, Name_RangeStopLimit11);
                    // As in every group, a wrong suffix on this line would load a neighbour's stop
                    // limit for range 12, and nothing in this method would report it.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[12], m_radioStdNONE, Name_RangeStopLimit12);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[13], m_radioStdNONE, Name_RangeStopLimit13);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[14], m_radioStdNONE, Name_RangeStopLimit14);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[15], m_radioStdNONE, Name_RangeStopLimit15);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[16], m_radioStdNONE, Name_RangeStopLimit16);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[17], m_radioStdNONE, Name_RangeStopLimit17);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[18], m_radioStdNONE, Name_RangeStopLimit18);
                    // After this line all 20 ranges hold a start and a stop limit from the None
                    // table, 40 limit entries in all.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[19], m_radioStdNONE, Name_RangeStopLimit19);

                    // Peak excursion per range; together with the peak threshold below, this forms
                    // the peak search settings.
                    SetDoubleValue (m_measurement.RangePeakExcursion[0], m_radioStdNONE, Name_RangePeakExcursion00);
                    // Excursion and threshold are separate doubles per range, written in two runs
                    // of 20. Neither is checked against the other or against the limits above.
                    SetDoubleValue (m_measurement.RangePeakExcursion[1], m_radioStdNONE, Name_RangePeakExcursion01);
                    SetDoubleValue (m_measurement.RangePeakExcursion[2], m_radioStdNONE, Name_RangePeakExcursion02);
                    SetDoubleValue (m_measurement.RangePeakExcursion[3], m_radioStdNONE, Name_RangePeakExcursion03);
                    SetDoubleValue (m_measurement.RangePeakExcursion[4], m_radioStdNONE, Name_RangePeakExcursion04);
                    SetDoubleValue (m_measurement.RangePeakExcursion[5], m_radioStdNONE, Name_RangePeakExcursion05);
                    // The excursion value is written for every range in every case. Switching
                    // standards therefore always replaces all 20 excursions.
                    SetDoubleValue (m_measurement.RangePeakExcursion[6], m_radioStdNONE, Name_RangePeakExcursion06);
                    SetDoubleValue (m_measurement.RangePeakExcursion[7], m_radioStdNONE, Name_RangePeakExcursion07);
                    SetDoubleValue (m_measurement.RangePeakExcursion[8], m_radioStdNONE, Name_RangePeakExcursion08);
                    SetDoubleValue (m_measurement.RangePeakExcursion[9], m_radioStdNONE, Name_RangePeakExcursion09);
                    SetDoubleValue (m_measurement.RangePeakExcursion[10], m_radioStdNONE, Name_RangePeakExcursion10);
                    SetDoubleValue (m_measurement.RangePeakExcursion[11], m_radioStdNONE, Name_RangePeakExcursion11);
                    // Whatever sign or size the table holds for range 12's excursion is passed
                    // through. This method does no range check on it.
                    SetDoubleValue (m_measurement.RangePeakExcursion[12], m_radioStdNONE, Name_RangePeakExcursion12);
                    SetDoubleValue (m_measurement.RangePeakExcursion[13], m_radioStdNONE, Name_RangePeakExcursion13);
                    SetDoubleValue (m_measurement.RangePeakExcursion[14], m_radioStdNONE, Name_RangePeakExcursion14);
                    SetDoubleValue (m_measurement.RangePeakExcursion[15], m_radioStdNONE, Name_RangePeakExcursion15);
                    SetDoubleValue (m_measurement.RangePeakExcursion[16], m_radioStdNONE, Name_RangePeakExcursion16);
                    SetDoubleValue (m_measurement.RangePeakExcursion[17], m_radioStdNONE, Name_RangePeakExcursion17);
                    SetDoubleValue (m_measurement.RangePeakExcursion[18], m_radioStdNONE, Name_RangePeakExcursion18);
                    // Last excursion. The thresholds that follow use the same indexes, so each
                    // range's peak search settings are read from two entries under matching
                    // suffixes.
                    SetDoubleValue (m_measurement.RangePeakExcursion[19], m_radioStdNONE, Name_RangePeakExcursion19);

                    // Peak threshold per range, keyed by the same index as the excursion above.
                    SetDoubleValue (m_measurement.RangePeakThreshold[0], m_radioStdNONE, Name_RangePeakThreshold00);
                    // Range 1's threshold pairs with range 1's excursion by index. Writing
                    // RangePeakThreshold[1] with Name_RangePeakThreshold02 would give ranges 1 and
                    // 2 the same threshold, and range 1's own entry would never be read.
                    SetDoubleValue (m_measurement.RangePeakThreshold[1], m_radioStdNONE, Name_RangePeakThreshold01);
                    SetDoubleValue (m_measurement.RangePeakThreshold[2], m_radioStdNONE, Name_RangePeakThreshold02);
                    SetDoubleValue (m_measurement.RangePeakThreshold[3], m_radioStdNONE, Name_RangePeakThreshold03);
                    SetDoubleValue (m_measurement.RangePeakThreshold[4], m_radioStdNONE, Name_RangePeakThreshold04);
                    SetDoubleValue (m_measurement.RangePeakThreshold[5], m_radioStdNONE, Name_RangePeakThreshold05);
                    // Range 6's threshold is written whether or not range 6 is on. No call in this
                    // case depends on the state.
                    SetDoubleValue (m_measurement.RangePeakThreshold[6], m_radioStdNONE, Name_RangePeakThreshold06);
                    SetDoubleValue (m_measurement.RangePeakThreshold[7], m_radioStdNONE, Name_RangePeakThreshold07);
                    SetDoubleValue (m_measurement.RangePeakThreshold[8], m_radioStdNONE, Name_RangePeakThreshold08);
                    SetDoubleValue (m_measurement.RangePeakThreshold[9], m_radioStdNONE, Name_RangePeakThreshold09);
                    SetDoubleValue (m_measurement.RangePeakThreshold[10], m_radioStdNONE, Name_RangePeakThreshold10);
                    // Excursion and threshold for one range sit in separate runs, so a table edit
                    // to one range's peak search touches two entries with the same suffix.
                    SetDoubleValue (m_measurement.RangePeakThreshold[11], m_radioStdNONE, Name_RangePeakThreshold11);
                    SetDoubleValue (m_measurement.RangePeakThreshold[12], m_radioStdNONE, Name_RangePeakThreshold12);
                    SetDoubleValue (m_measurement.RangePeakThreshold[13], m_radioStdNONE, Name_RangePeakThreshold13);
                    SetDoubleValue (m_measurement.RangePeakThreshold[14], m_radioStdNONE, Name_RangePeakThreshold14);
                    SetDoubleValue (m_measurement.RangePeakThreshold[15], m_radioStdNONE, Name_RangePeakThreshold15);
                    SetDoubleValue (m_measurement.RangePeakThreshold[16], m_radioStdNONE, Name_RangePeakThreshold16);
                    SetDoubleValue (m_measurement.RangePeakThreshold[17], m_radioStdNONE, Name_RangePeakThreshold17);
                    SetDoubleValue (m_measurement.RangePeakThreshold[18], m_radioStdNONE, Name_RangePeakThreshold18);
                    // Last threshold. The detector settings that follow go through their own
                    // setters rather than SetDoubleValue.
                    SetDoubleValue (m_measurement.RangePeakThreshold[19], m_radioStdNONE, Name_RangePeakThreshold19);

                    // First detector per range. It goes through its own setter, SetDetector1Value,
                    // not the boolean, double or int setters used for the other settings.
                    SetDetector1Value (m_measurement.RangeDetector1[0], m_radioStdNONE, Name_RangeDetector1_00);
                    // Detector keys put an underscore before the range index, as in
                    // Name_RangeDetector1_01. The 1 right after Detector is the detector number,
                    // not the range, so range 1 is the _01 suffix.
                    SetDetector1Value (m_measurement.RangeDetector1[1], m_radioStdNONE, Name_RangeDetector1_01);
                    SetDetector1Value (m_measurement.RangeDetector1[2], m_radioStdNONE, Name_RangeDetector1_02);
                    SetDetector1Value (m_measurement.RangeDetector1[3], m_radioStdNONE, Name_RangeDetector1_03);
                    SetDetector1Value (m_measurement.RangeDetector1[4], m_radioStdNONE, Name_RangeDetector1_04);
                    SetDetector1Value (m_measurement.RangeDetector1[5], m_radioStdNONE, Name_RangeDetector1_05);
                    // Range 6 takes Name_RangeDetector1_06. Keeping the detector number and the
                    // range suffix apart is what tells this line from the second-detector line for
                    // the same range.
                    SetDetector1Value (m_measurement.RangeDetector1[6], m_radioStdNONE, Name_RangeDetector1_06);
                    SetDetector1Value (m_measurement.RangeDetector1[7], m_radioStdNONE, Name_RangeDetector1_07);
                    SetDetector1Value (m_measurement.RangeDetector1[8], m_radioStdNONE, Name_RangeDetector1_08);
                    SetDetector1Value (m_measurement.RangeDetector1[9], m_radioStdNONE, Name_RangeDetector1_09);
                    SetDetector1Value (m_measurement.RangeDetector1[10], m_radioStdNONE, Name_RangeDetector1_10);
                    SetDetector1Value (m_measurement.RangeDetector1[11], m_radioStdNONE, Name_RangeDetector1_11);
                    // The first detector is set for all 20 ranges in every case. Like the limits,
                    // it is always fully replaced when the standard changes.
                    SetDetector1Value (m_measurement.RangeDetector1[12], m_radioStdNONE, Name_RangeDetector1_12);
                    SetDetector1Value (m_measurement.RangeDetector1[13], m_radioStdNONE, Name_RangeDetector1_13);
                    SetDetector1Value (m_measurement.RangeDetector1[14], m_radioStdNONE, Name_RangeDetector1_14);
                    SetDetector1Value (m_measurement.RangeDetector1[15], m_radioStdNONE, Name_RangeDetector1_15);
                    SetDetector1Value (m_measurement.RangeDetector1[16], m_radioStdNONE, Name_RangeDetector1_16);
                    SetDetector1Value (m_measurement.RangeDetector1[17], m_radioStdNONE, Name_RangeDetector1_17);
                    SetDetector1Value (m_measurement.RangeDetector1[18], m_radioStdNONE, Name_RangeDetector1_18);
                    // Last first-detector value. The second detector follows with its own array,
                    // setter and key stem.
                    SetDetector1Value (m_measurement.RangeDetector1[19], m_radioStdNONE, Name_RangeDetector1_19);

                    // Second detector per range, set through SetDetector2Value. Each range has
                    // both detectors set, always in the order detector 1 then detector 2.
                    SetDetector2Value (m_measurement.RangeDetector2[0], m_radioStdNONE, Name_RangeDetector2_00);
                    // Each line must match array, setter and key on the detector number. Passing
                    // RangeDetector2[1] to SetDetector1Value, or a Detector1 key to
                    // SetDetector2Value, would mix the two detectors for range 1.
                    SetDetector2Value (m_measurement.RangeDetector2[1], m_radioStdNONE, Name_RangeDetector2_01);
                    SetDetector2Value (m_measurement.RangeDetector2[2], m_radioStdNONE, Name_RangeDetector2_02);
                    SetDetector2Value (m_measurement.RangeDetector2[3], m_radioStdNONE, Name_RangeDetector2_03);
                    SetDetector2Value (m_measurement.RangeDetector2[4], m_radioStdNONE, Name_RangeDetector2_04);
                    SetDetector2Value (m_measurement.RangeDetector2[5], m_radioStdNONE, Name_RangeDetector2_05);
                    SetDetector2Value (m_measurement.RangeDetector2[6], m_radioStdNONE, Name_RangeDetector2_06);
                    // The first and second detector for range 7 come from separate table entries,
                    // so the table can give them different values.
                    SetDetector2Value (m_measurement.RangeDetector2[7], m_radioStdNONE, Name_RangeDetector2_07);
                    SetDetector2Value (m_measurement.RangeDetector2[8], m_radioStdNONE, Name_RangeDetector2_08);
                    SetDetector2Value (m_measurement.RangeDetector2[9], m_radioStdNONE, Name_RangeDetector2_09);
                    SetDetector2Value (m_measurement.RangeDetector2[10], m_radioStdNONE, Name_RangeDetector2_10);
                    SetDetector2Value (m_measurement.RangeDetector2[11], m_radioStdNONE, Name_RangeDetector2_11);
                    // Range 12's second detector uses the suffix _12, the same range suffix as in
                    // the first-detector group; only the detector number differs.
                    SetDetector2Value (m_measurement.RangeDetector2[12], m_radioStdNONE, Name_RangeDetector2_12);
                    SetDetector2Value (m_measurement.RangeDetector2[13], m_radioStdNONE, Name_RangeDetector2_13);
                    SetDetector2Value (m_measurement.RangeDetector2[14], m_radioStdNONE, Name_RangeDetector2_14);
                    SetDetector2Value (m_measurement.RangeDetector2[15], m_radioStdNONE, Name_RangeDetector2_15);
                    SetDetector2Value (m_measurement.RangeDetector2[16], m_radioStdNONE, Name_RangeDetector2_16);
                    SetDetector2Value (m_measurement.RangeDetector2[17], m_radioStdNONE, Name_RangeDetector2_17);
                    SetDetector2Value (m_measurement.RangeDetector2[18], m_radioStdNONE, Name_RangeDetector2_18);
                    // With this line both detectors of every range hold the None table's defaults.
                    SetDetector2Value (m_measurement.RangeDetector2[19], m_radioStdNONE, Name_RangeDetector2_19);

                    // Trace points for all 20 ranges. This case sets no points mode flags, so
                    // whatever points mode the ranges already have is left as it is.
                    SetIntValue(m_measurement.RangePointsArray[0], m_radioStdNONE, Name_RangePoints00);
                    // SetIntValue is the only integer setter in this method. None writes point
                    // counts for all 20 ranges, so switching here from Std_None_UWB replaces every
                    // count but leaves the points mode flags that UWB wrote.
                    SetIntValue(m_measurement.RangePointsArray[1], m_radioStdNONE, Name_RangePoints01);
                    SetIntValue(m_measurement.RangePointsArray[2], m_radioStdNONE, Name_RangePoints02);
                    SetIntValue(m_measurement.RangePointsArray[3], m_radioStdNONE, Name_RangePoints03);
                    SetIntValue(m_measurement.RangePointsArray[4], m_radioStdNONE, Name_RangePoints04);
                    SetIntValue(m_measurement.RangePointsArray[5], m_radioStdNONE, Name_RangePoints05);
                    // Worked example of carry-over: after Std_None_UWB and then None, range 6's
                    // point count comes from None while its points mode still comes from UWB.
                    SetIntValue(m_measurement.RangePointsArray[6], m_radioStdNONE, Name_RangePoints06);
                    SetIntValue(m_measurement.RangePointsArray[7], m_radioStdNONE, Name_RangePoints07);
                    SetIntValue(m_measurement.RangePointsArray[8], m_radioStdNONE, Name_RangePoints08);
                    SetIntValue(m_measurement.RangePointsArray[9], m_radioStdNONE, Name_RangePoints09);
                    SetIntValue(m_measurement.RangePointsArray[10], m_radioStdNONE, Name_RangePoints10);
                    SetIntValue(m_measurement.RangePointsArray[11], m_radioStdNONE, Name_RangePoints11);
                    // A count of zero or a negative count in the table would be passed on as
                    // given. This method does no check on it.
                    SetIntValue(m_measurement.RangePointsArray[12], m_radioStdNONE, Name_RangePoints12);
                    SetIntValue(m_measurement.RangePointsArray[13], m_radioStdNONE, Name_RangePoints13);
                    SetIntValue(m_measurement.RangePointsArray[14], m_radioStdNONE, Name_RangePoints14);
                    SetIntValue(m_measurement.RangePointsArray[15], m_radioStdNONE, Name_RangePoints15);
                    SetIntValue(m_measurement.RangePointsArray[16], m_radioStdNONE, Name_RangePoints16);
                    SetIntValue(m_measurement.RangePointsArray[17], m_radioStdNONE, Name_RangePoints17);
                    SetIntValue(m_measurement.RangePointsArray[18], m_radioStdNONE, Name_RangePoints18);
                    // With this line the None case has written point counts for all 20 ranges,
                    // twice as many as Std_None_UWB writes.
                    SetIntValue(m_measurement.RangePointsArray[19], m_radioStdNONE, Name_RangePoints19);

                    // The section must end here; C# does not allow control to fall into the next
                    // case label.
                    break;

                // Std_None_UWB case; values come from m_radioStdUWB. The settings it covers differ
                // from the case above. It sets resolution bandwidth for ranges 0 to 9, trace
                // points only for ranges 10 to 19, and a points mode flag for all 20 ranges.
                case RadioStandard.Std_None_UWB :
                    //Range parameters. May have to consider a VSA version that only has one range.
                    SetBooleanValue (m_measurement.RangeStateArray[0], m_radioStdUWB, Name_RangeState00);
                    // Every line in this case must name m_radioStdUWB. A line copied from the None
                    // case with its table left unchanged would load None's value for that one
                    // setting, and nothing here would show it.
                    SetBooleanValue (m_measurement.RangeStateArray[1], m_radioStdUWB, Name_RangeState01);
                    SetBooleanValue (m_measurement.RangeStateArray[2], m_radioStdUWB, Name_RangeState02);
                    SetBooleanValue (m_measurement.RangeStateArray[3], m_radioStdUWB, Name_RangeState03);
                    SetBooleanValue (m_measurement.RangeStateArray[4], m_radioStdUWB, Name_RangeState04);
                    SetBooleanValue (m_measurement.RangeStateArray[5], m_radioStdUWB, Name_RangeState05);
                    // States, frequencies, modes, limits, peak search and detectors are written
                    // for all 20 ranges here, as in None. These groups fully replace what another
                    // case wrote.
                    SetBooleanValue (m_measurement.RangeStateArray[6], m_radioStdUWB, Name_RangeState06);
                    SetBooleanValue (m_measurement.RangeStateArray[7], m_radioStdUWB, Name_RangeState07);
                    SetBooleanValue (m_measurement.RangeStateArray[8], m_radioStdUWB, Name_RangeState08);
                    SetBooleanValue (m_measurement.RangeStateArray[9], m_radioStdUWB, Name_RangeState09);
                    SetBooleanValue (m_measurement.RangeStateArray[10], m_radioStdUWB, Name_RangeState10);
                    // As in the None case, range 11's state does not gate any later call for range
                    // 11.
                    SetBooleanValue (m_measurement.RangeStateArray[11], m_radioStdUWB, Name_RangeState11);
                    SetBooleanValue (m_measurement.RangeStateArray[12], m_radioStdUWB, Name_RangeState12);
                    SetBooleanValue (m_measurement.RangeStateArray[13], m_radioStdUWB, Name_RangeState13);
                    SetBooleanValue (m_measurement.RangeStateArray[14], m_radioStdUWB, Name_RangeState14);
                    SetBooleanValue (m_measurement.RangeStateArray[15], m_radioStdUWB, Name_RangeState15);
                    SetBooleanValue (m_measurement.RangeStateArray[16], m_radioStdUWB, Name_RangeState16);
                    SetBooleanValue (m_measurement.RangeStateArray[17], m_radioStdUWB, Name_RangeState17);
                    SetBooleanValue (m_measurement.RangeStateArray[18], m_radioStdUWB, Name_RangeState18);
                    // Last state from the UWB table. Start frequencies follow, read with the same
                    // key names the None case uses.
                    SetBooleanValue (m_measurement.RangeStateArray[19], m_radioStdUWB, Name_RangeState19);

                    // Start frequency for ranges 0 through 19, read from the m_radioStdUWB table.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[0], m_radioStdUWB, Name_RangeStartFrequency00);
                    // Range 1's start frequency comes from the UWB table under
                    // Name_RangeStartFrequency01, the same key the None case reads from its own
                    // table.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[1], m_radioStdUWB, Name_RangeStartFrequency01);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[2], m_radioStdUWB, Name_RangeStartFrequency02);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[3], m_radioStdUWB, Name_RangeStartFrequency03);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[4], m_radioStdUWB, Name_RangeStartFrequency04);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[5], m_radioStdUWB, Name_RangeStartFrequency05);
                    // The same key names serve all three cases; only the table field changes. A
                    // key such as Name_RangeStartFrequency06 can read a different default from
                    // each table.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[6], m_radioStdUWB, Name_RangeStartFrequency06);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[7], m_radioStdUWB, Name_RangeStartFrequency07);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[8], m_radioStdUWB, Name_RangeStartFrequency08);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[9], m_radioStdUWB, Name_RangeStartFrequency09);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[10], m_radioStdUWB, Name_RangeStartFrequency10);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[11], m_radioStdUWB, Name_RangeStartFrequency11);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[12], m_radioStdUWB, Name_RangeStartFrequency12);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[13], m_radioStdUWB, Name_RangeStartFrequency13);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[14], m_radioStdUWB, Name_RangeStartFrequency14);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[15], m_radioStdUWB, Name_RangeStartFrequency15);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[16], m_radioStdUWB, Name_RangeStartFrequency16);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[17], m_radioStdUWB, Name_RangeStartFrequency17);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[18], m_radioStdUWB, Name_RangeStartFrequency18);
                    // The same Name_RangeStartFrequency19 may hold one value in m_radioStdNONE and
                    // another in m_radioStdUWB. The value loaded depends only on which case runs.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[19], m_radioStdUWB, Name_RangeStartFrequency19);

                    // Stop frequency per range. As in the first case, stop is not checked against
                    // start here.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[0], m_radioStdUWB, Name_RangeStopFrequency00);
                    // Worked example: a band from 3100 to 4800 is 1700 wide. That is the width the
                    // span group below should carry for range 1 if these are its edges.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[1], m_radioStdUWB, Name_RangeStopFrequency01);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[2], m_radioStdUWB, Name_RangeStopFrequency02);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[3], m_radioStdUWB, Name_RangeStopFrequency03);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[4], m_radioStdUWB, Name_RangeStopFrequency04);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[5], m_radioStdUWB, Name_RangeStopFrequency05);
                    // Range 6's stop is written whether range 6 is on or off, like its start.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[6], m_radioStdUWB, Name_RangeStopFrequency06);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[7], m_radioStdUWB, Name_RangeStopFrequency07);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[8], m_radioStdUWB, Name_RangeStopFrequency08);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[9], m_radioStdUWB, Name_RangeStopFrequency09);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[10], m_radioStdUWB, Name_RangeStopFrequency10);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[11], m_radioStdUWB, Name_RangeStopFrequency11);
                    // An edit that moves range 12's stop also changes its center and span. Those
                    // are separate entries below, and this method does not recompute them.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[12], m_radioStdUWB, Name_RangeStopFrequency12);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[13], m_radioStdUWB, Name_RangeStopFrequency13);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[14], m_radioStdUWB, Name_RangeStopFrequency14);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[15], m_radioStdUWB, Name_RangeStopFrequency15);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[16], m_radioStdUWB, Name_RangeStopFrequency16);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[17], m_radioStdUWB, Name_RangeStopFrequency17);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[18], m_radioStdUWB, Name_RangeStopFrequency18);
                    // Last stop frequency. Center and span follow, keyed through CreateKeyName.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[19], m_radioStdUWB, Name_RangeStopFrequency19);

                    // Center frequency keys are built by CreateKeyName, and the index argument
                    // must match the array index. Center and span cover the same band as start and
                    // stop. For example, 3.1 GHz to 10.6 GHz gives a center of 6.85 GHz and a span
                    // of 7.5 GHz.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[0], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 0));
                    // The literal 1 must equal the index in RangeCenterFrequencyArray[1].
                    // CreateKeyName gets the same base name in all three cases, so the key is the
                    // same and only the table differs.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[1], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 1));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[2], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 2));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[3], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 3));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[4], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 4));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[5], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 5));
                    // Worked example: edges of 6000 and 8500 give center (6000 + 8500) / 2 = 7250
                    // and span 8500 − 6000 = 2500.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[6], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 6));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[7], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 7));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[8], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 8));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[9], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 9));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[10], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 10));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[11], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 11));
                    // A wrong literal here still compiles and gives range 12 another range's
                    // center from the UWB table.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[12], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 12));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[13], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 13));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[14], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 14));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[15], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 15));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[16], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 16));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[17], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 17));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[18], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 18));
                    // Last center. Spans follow, with CreateKeyName called on Name_RangeSpan.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[19], m_radioStdUWB, CreateKeyName(Name_RangeCenterFrequency, 19));
                    // Span per range, keyed through CreateKeyName like the center frequency.
                    SetDoubleValue(m_measurement.RangeSpanArray[0], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 0));
                    // For a band from 3100 to 4800, the matching span is 4800 − 3100 = 1700 and
                    // the matching center is 3950.
                    SetDoubleValue(m_measurement.RangeSpanArray[1], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 1));
                    SetDoubleValue(m_measurement.RangeSpanArray[2], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 2));
                    SetDoubleValue(m_measurement.RangeSpanArray[3], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 3));
                    SetDoubleValue(m_measurement.RangeSpanArray[4], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 4));
                    SetDoubleValue(m_measurement.RangeSpanArray[5], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 5));
                    // CreateKeyName runs on every call here too, 20 times for spans and 20 for
                    // centers in this case.
                    SetDoubleValue(m_measurement.RangeSpanArray[6], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 6));
                    SetDoubleValue(m_measurement.RangeSpanArray[7], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 7));
                    SetDoubleValue(m_measurement.RangeSpanArray[8], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 8));
                    SetDoubleValue(m_measurement.RangeSpanArray[9], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 9));
                    SetDoubleValue(m_measurement.RangeSpanArray[10], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 10));
                    SetDoubleValue(m_measurement.RangeSpanArray[11], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 11));
                    // If range 12's span disagreed with its edges, this method would copy both
                    // forms unchanged; it does not reconcile them.
                    SetDoubleValue(m_measurement.RangeSpanArray[12], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 12));
                    SetDoubleValue(m_measurement.RangeSpanArray[13], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 13));
                    SetDoubleValue(m_measurement.RangeSpanArray[14], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 14));
                    SetDoubleValue(m_measurement.RangeSpanArray[15], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 15));
                    SetDoubleValue(m_measurement.RangeSpanArray[16], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 16));
                    SetDoubleValue(m_measurement.RangeSpanArray[17], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 17));
                    SetDoubleValue(m_measurement.RangeSpanArray[18], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 18));
                    // Last span. The resolution bandwidth values that follow cover only ranges 0
                    // to 9 in this case.
                    SetDoubleValue(m_measurement.RangeSpanArray[19], m_radioStdUWB, CreateKeyName(Name_RangeSpan, 19));

                    // Resolution bandwidth values only for ranges 0 to 9 in this case; this method
                    // leaves ranges 10 to 19 as they were.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[0], m_radioStdUWB, Name_RangeResBw00);
                    // Worked example of carry-over: after None and then Std_None_UWB, ranges 0 to
                    // 9 hold UWB bandwidths. Ranges 10 to 19 keep whatever they held before, since
                    // neither case writes them.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[1], m_radioStdUWB, Name_RangeResBw01);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[2], m_radioStdUWB, Name_RangeResBw02);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[3], m_radioStdUWB, Name_RangeResBw03);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[4], m_radioStdUWB, Name_RangeResBw04);
                    // Range 5 is the first index this case writes that the None case does not.
                    // After a later switch to None, ranges 5 to 9 keep UWB's bandwidth values.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[5], m_radioStdUWB, Name_RangeResBw05);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[6], m_radioStdUWB, Name_RangeResBw06);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[7], m_radioStdUWB, Name_RangeResBw07);
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[8], m_radioStdUWB, Name_RangeResBw08);
                    // Range 9 is the last bandwidth value in this case. Adding range 10 would take
                    // RangeResolutionBandwidthArray[10] with Name_RangeResBw10 and a matching
                    // entry in the UWB table.
                    SetDoubleValue (m_measurement.RangeResolutionBandwidthArray[9], m_radioStdUWB, Name_RangeResBw09);

                    // Resolution bandwidth mode for all 20 ranges, written after the bandwidth
                    // values.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[0], m_radioStdUWB, Name_RangeResBwMode00);
                    // As in None, modes go to all 20 ranges even though only 10 bandwidth values
                    // were written above.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[1], m_radioStdUWB, Name_RangeResBwMode01);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[2], m_radioStdUWB, Name_RangeResBwMode02);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[3], m_radioStdUWB, Name_RangeResBwMode03);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[4], m_radioStdUWB, Name_RangeResBwMode04);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[5], m_radioStdUWB, Name_RangeResBwMode05);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[6], m_radioStdUWB, Name_RangeResBwMode06);
                    // Range 7's mode is set after its value, and no value written here is changed
                    // by the mode.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[7], m_radioStdUWB, Name_RangeResBwMode07);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[8], m_radioStdUWB, Name_RangeResBwMode08);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[9], m_radioStdUWB, Name_RangeResBwMode09);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[10], m_radioStdUWB, Name_RangeResBwMode10);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[11], m_radioStdUWB, Name_RangeResBwMode11);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[12], m_radioStdUWB, Name_RangeResBwMode12);
                    // Range 13 got no bandwidth value in this case, yet its mode is loaded from
                    // the UWB table.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[13], m_radioStdUWB, Name_RangeResBwMode13);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[14], m_radioStdUWB, Name_RangeResBwMode14);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[15], m_radioStdUWB, Name_RangeResBwMode15);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[16], m_radioStdUWB, Name_RangeResBwMode16);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[17], m_radioStdUWB, Name_RangeResBwMode17);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[18], m_radioStdUWB, Name_RangeResBwMode18);
                    // Last resolution bandwidth mode. Video modes follow for all 20 ranges.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[19], m_radioStdUWB, Name_RangeResBwMode19);

                    // Video bandwidth mode per range; only the modes are set, not video bandwidth
                    // values.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[0], m_radioStdUWB, Name_RangeVideoBwMode00);
                    // For video bandwidth, a change of standard changes only this flag. This
                    // method never writes the video bandwidth value itself.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[1], m_radioStdUWB, Name_RangeVideoBwMode01);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[2], m_radioStdUWB, Name_RangeVideoBwMode02);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[3], m_radioStdUWB, Name_RangeVideoBwMode03);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[4], m_radioStdUWB, Name_RangeVideoBwMode04);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[5], m_radioStdUWB, Name_RangeVideoBwMode05);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[6], m_radioStdUWB, Name_RangeVideoBwMode06);
                    // Range 7's video mode uses the key stem VideoBwMode with suffix 07. Pairing
                    // the resolution stem with this array would load the wrong flag.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[7], m_radioStdUWB, Name_RangeVideoBwMode07);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[8], m_radioStdUWB, Name_RangeVideoBwMode08);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[9], m_radioStdUWB, Name_RangeVideoBwMode09);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[10], m_radioStdUWB, Name_RangeVideoBwMode10);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[11], m_radioStdUWB, Name_RangeVideoBwMode11);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[12], m_radioStdUWB, Name_RangeVideoBwMode12);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[13], m_radioStdUWB, Name_RangeVideoBwMode13);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[14], m_radioStdUWB, Name_RangeVideoBwMode14);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[15], m_radioStdUWB, Name_RangeVideoBwMode15);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[16], m_radioStdUWB, Name_RangeVideoBwMode16);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[17], m_radioStdUWB, Name_RangeVideoBwMode17);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[18], m_radioStdUWB, Name_RangeVideoBwMode18);
                    // Last video mode. Sweep time modes follow, again with no sweep time values.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[19], m_radioStdUWB, Name_RangeVideoBwMode19);

                    // Sweep time mode per range; no sweep time values are written.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[0], m_radioStdUWB, Name_RangeSweepTimeMode00);
                    // As in None, only the sweep time mode is loaded; range 1's sweep time value
                    // is left as it was.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[1], m_radioStdUWB, Name_RangeSweepTimeMode01);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[2], m_radioStdUWB, Name_RangeSweepTimeMode02);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[3], m_radioStdUWB, Name_RangeSweepTimeMode03);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[4], m_radioStdUWB, Name_RangeSweepTimeMode04);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[5], m_radioStdUWB, Name_RangeSweepTimeMode05);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[6], m_radioStdUWB, Name_RangeSweepTimeMode06);
                    // All three cases write sweep time modes for all 20 ranges, so each switch of
                    // standard replaces the full set.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[7], m_radioStdUWB, Name_RangeSweepTimeMode07);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[8], m_radioStdUWB, Name_RangeSweepTimeMode08);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[9], m_radioStdUWB, Name_RangeSweepTimeMode09);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[10], m_radioStdUWB, Name_RangeSweepTimeMode10);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[11], m_radioStdUWB, Name_RangeSweepTimeMode11);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[12], m_radioStdUWB, Name_RangeSweepTimeMode12);
                    // Range 13's sweep time mode reads the key ending in 13 from the UWB table.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[13], m_radioStdUWB, Name_RangeSweepTimeMode13);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[14], m_radioStdUWB, Name_RangeSweepTimeMode14);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[15], m_radioStdUWB, Name_RangeSweepTimeMode15);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[16], m_radioStdUWB, Name_RangeSweepTimeMode16);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[17], m_radioStdUWB, Name_RangeSweepTimeMode17);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[18], m_radioStdUWB, Name_RangeSweepTimeMode18);
                    // Last sweep time mode. Limit mode and the two limit groups follow.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[19], m_radioStdUWB, Name_RangeSweepTimeMode19);

                    // Limit mode per range, ahead of the start and stop limits.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[0], m_radioStdUWB, Name_RangeLimitMode00);
                    // The same three limit groups appear in every case. A range's limit setup
                    // after this call comes only from the UWB table.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[1], m_radioStdUWB, Name_RangeLimitMode01);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[2], m_radioStdUWB, Name_RangeLimitMode02);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[3], m_radioStdUWB, Name_RangeLimitMode03);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[4], m_radioStdUWB, Name_RangeLimitMode04);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[5], m_radioStdUWB, Name_RangeLimitMode05);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[6], m_radioStdUWB, Name_RangeLimitMode06);
                    // Range 7's limit mode is written before range 7's limit values, as in every
                    // case, but nothing reads it here.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[7], m_radioStdUWB, Name_RangeLimitMode07);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[8], m_radioStdUWB, Name_RangeLimitMode08);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[9], m_radioStdUWB, Name_RangeLimitMode09);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[10], m_radioStdUWB, Name_RangeLimitMode10);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[11], m_radioStdUWB, Name_RangeLimitMode11);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[12], m_radioStdUWB, Name_RangeLimitMode12);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[13], m_radioStdUWB, Name_RangeLimitMode13);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[14], m_radioStdUWB, Name_RangeLimitMode14);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[15], m_radioStdUWB, Name_RangeLimitMode15);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[16], m_radioStdUWB, Name_RangeLimitMode16);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[17], m_radioStdUWB, Name_RangeLimitMode17);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[18], m_radioStdUWB, Name_RangeLimitMode18);
                    // Last limit mode. Forty limit values follow, two per range.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[19], m_radioStdUWB, Name_RangeLimitMode19);

                    // Start limit per range from the m_radioStdUWB table.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[0], m_radioStdUWB, Name_RangeStartLimit00);
                    // Two limit values per range means the UWB table is asked for 40 limit entries
                    // in this case, plus 20 limit mode entries.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[1], m_radioStdUWB, Name_RangeStartLimit01);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[2], m_radioStdUWB, Name_RangeStartLimit02);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[3], m_radioStdUWB, Name_RangeStartLimit03);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[4], m_radioStdUWB, Name_RangeStartLimit04);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[5], m_radioStdUWB, Name_RangeStartLimit05);
                    // Range 6's start limit is copied even when the limit mode written for range 6
                    // is off.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[6], m_radioStdUWB, Name_RangeStartLimit06);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[7], m_radioStdUWB, Name_RangeStartLimit07);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[8], m_radioStdUWB, Name_RangeStartLimit08);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[9], m_radioStdUWB, Name_RangeStartLimit09);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[10], m_radioStdUWB, Name_RangeStartLimit10);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[11], m_radioStdUWB, Name_RangeStartLimit11);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[12], m_radioStdUWB, Name_RangeStartLimit12);
                    // Range 13's start limit reads the key ending in 13. A one-off suffix would
                    // load range 12's or range 14's limit without error.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[13], m_radioStdUWB, Name_RangeStartLimit13);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[14], m_radioStdUWB, Name_RangeStartLimit14);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[15], m_radioStdUWB, Name_RangeStartLimit15);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[16], m_radioStdUWB, Name_RangeStartLimit16);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[17], m_radioStdUWB, Name_RangeStartLimit17);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[18], m_radioStdUWB, Name_RangeStartLimit18);
                    // Last start limit. Stop limits follow under the same suffixes.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[19], m_radioStdUWB, Name_RangeStartLimit19);

                    // Stop limit per range, paired by index with the start limit above.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[0], m_radioStdUWB, Name_RangeStopLimit00);
                    // Range 1's stop limit reads Name_RangeStopLimit01 from the UWB table.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[1], m_radioStdUWB, Name_RangeStopLimit01);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[2], m_radioStdUWB, Name_RangeStopLimit02);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[3], m_radioStdUWB, Name_RangeStopLimit03);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[4], m_radioStdUWB, Name_RangeStopLimit04);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[5], m_radioStdUWB, Name_RangeStopLimit05);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[6], m_radioStdUWB, Name_RangeStopLimit06);
                    // No comparison with range 7's start limit is made here. A stop limit above,
                    // below or equal to the start passes through unchanged.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[7], m_radioStdUWB, Name_RangeStopLimit07);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[8], m_radioStdUWB, Name_RangeStopLimit08);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[9], m_radioStdUWB, Name_RangeStopLimit09);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[10], m_radioStdUWB, Name_RangeStopLimit10);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[11], m_radioStdUWB, Name_RangeStopLimit11);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[12], m_radioStdUWB, Name_RangeStopLimit12);
                    // Range 13's stop limit uses suffix 13, matching its start limit above.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[13], m_radioStdUWB, Name_RangeStopLimit13);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[14], m_radioStdUWB, Name_RangeStopLimit14);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[15], m_radioStdUWB, Name_RangeStopLimit15);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[16], m_radioStdUWB, Name_RangeStopLimit16);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[17], m_radioStdUWB, Name_RangeStopLimit17);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[18], m_radioStdUWB, Name_RangeStopLimit18);
                    // Last stop limit. Peak excursion and threshold follow.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[19], m_radioStdUWB, Name_RangeStopLimit19);

                    // Peak excursion per range, the first of the two peak search settings.
                    SetDoubleValue (m_measurement.RangePeakExcursion[0], m_radioStdUWB, Name_RangePeakExcursion00);
                    // All 20 excursions are written from the UWB table, as in every case, so the
                    // previous standard's excursions never survive this call.
                    SetDoubleValue (m_measurement.RangePeakExcursion[1], m_radioStdUWB, Name_RangePeakExcursion01);
                    SetDoubleValue (m_measurement.RangePeakExcursion[2], m_radioStdUWB, Name_RangePeakExcursion02);
                    SetDoubleValue (m_measurement.RangePeakExcursion[3], m_radioStdUWB, Name_RangePeakExcursion03);
                    SetDoubleValue (m_measurement.RangePeakExcursion[4], m_radioStdUWB, Name_RangePeakExcursion04);
                    SetDoubleValue (m_measurement.RangePeakExcursion[5], m_radioStdUWB, Name_RangePeakExcursion05);
                    SetDoubleValue (m_measurement.RangePeakExcursion[6], m_radioStdUWB, Name_RangePeakExcursion06);
                    // Range 7's excursion reads the key with suffix 07 and is passed on without a
                    // range check.
                    SetDoubleValue (m_measurement.RangePeakExcursion[7], m_radioStdUWB, Name_RangePeakExcursion07);
                    SetDoubleValue (m_measurement.RangePeakExcursion[8], m_radioStdUWB, Name_RangePeakExcursion08);
                    SetDoubleValue (m_measurement.RangePeakExcursion[9], m_radioStdUWB, Name_RangePeakExcursion09);
                    SetDoubleValue (m_measurement.RangePeakExcursion[10], m_radioStdUWB, Name_RangePeakExcursion10);
                    SetDoubleValue (m_measurement.RangePeakExcursion[11], m_radioStdUWB, Name_RangePeakExcursion11);
                    SetDoubleValue (m_measurement.RangePeakExcursion[12], m_radioStdUWB, Name_RangePeakExcursion12);
                    // Range 13's excursion and its threshold below share the suffix 13 but are
                    // separate table entries.
                    SetDoubleValue (m_measurement.RangePeakExcursion[13], m_radioStdUWB, Name_RangePeakExcursion13);
                    SetDoubleValue (m_measurement.RangePeakExcursion[14], m_radioStdUWB, Name_RangePeakExcursion14);
                    SetDoubleValue (m_measurement.RangePeakExcursion[15], m_radioStdUWB, Name_RangePeakExcursion15);
                    SetDoubleValue (m_measurement.RangePeakExcursion[16], m_radioStdUWB, Name_RangePeakExcursion16);
                    SetDoubleValue (m_measurement.RangePeakExcursion[17], m_radioStdUWB, Name_RangePeakExcursion17);
                    SetDoubleValue (m_measurement.RangePeakExcursion[18], m_radioStdUWB, Name_RangePeakExcursion18);
                    // Last excursion. Thresholds follow with the same indexes.
                    SetDoubleValue (m_measurement.RangePeakExcursion[19], m_radioStdUWB, Name_RangePeakExcursion19);

                    // Peak threshold per range, the second peak search setting.
                    SetDoubleValue (m_measurement.RangePeakThreshold[0], m_radioStdUWB, Name_RangePeakThreshold00);
                    // Range 1's threshold pairs with range 1's excursion above by index; both keys
                    // end in 01.
                    SetDoubleValue (m_measurement.RangePeakThreshold[1], m_radioStdUWB, Name_RangePeakThreshold01);
                    SetDoubleValue (m_measurement.RangePeakThreshold[2], m_radioStdUWB, Name_RangePeakThreshold02);
                    SetDoubleValue (m_measurement.RangePeakThreshold[3], m_radioStdUWB, Name_RangePeakThreshold03);
                    SetDoubleValue (m_measurement.RangePeakThreshold[4], m_radioStdUWB, Name_RangePeakThreshold04);
                    SetDoubleValue (m_measurement.RangePeakThreshold[5], m_radioStdUWB, Name_RangePeakThreshold05);
                    SetDoubleValue (m_measurement.RangePeakThreshold[6], m_radioStdUWB, Name_RangePeakThreshold06);
                    // Range 7's threshold is written whether range 7 is on or off.
                    SetDoubleValue (m_measurement.RangePeakThreshold[7], m_radioStdUWB, Name_RangePeakThreshold07);
                    SetDoubleValue (m_measurement.RangePeakThreshold[8], m_radioStdUWB, Name_RangePeakThreshold08);
                    SetDoubleValue (m_measurement.RangePeakThreshold[9], m_radioStdUWB, Name_RangePeakThreshold09);
                    SetDoubleValue (m_measurement.RangePeakThreshold[10], m_radioStdUWB, Name_RangePeakThreshold10);
                    SetDoubleValue (m_measurement.RangePeakThreshold[11], m_radioStdUWB, Name_RangePeakThreshold11);
                    SetDoubleValue (m_measurement.RangePeakThreshold[12], m_radioStdUWB, Name_RangePeakThreshold12);
                    SetDoubleValue (m_measurement.RangePeakThreshold[13], m_radioStdUWB, Name_RangePeakThreshold13);
                    SetDoubleValue (m_measurement.RangePeakThreshold[14], m_radioStdUWB, Name_RangePeakThreshold14);
                    SetDoubleValue (m_measurement.RangePeakThreshold[15], m_radioStdUWB, Name_RangePeakThreshold15);
                    SetDoubleValue (m_measurement.RangePeakThreshold[16], m_radioStdUWB, Name_RangePeakThreshold16);
                    SetDoubleValue (m_measurement.RangePeakThreshold[17], m_radioStdUWB, Name_RangePeakThreshold17);
                    SetDoubleValue (m_measurement.RangePeakThreshold[18], m_radioStdUWB, Name_RangePeakThreshold18);
                    // Last threshold. The two detector groups follow, each with its own setter.
                    SetDoubleValue (m_measurement.RangePeakThreshold[19], m_radioStdUWB, Name_RangePeakThreshold19);

                    // First detector per range, through SetDetector1Value.
                    SetDetector1Value (m_measurement.RangeDetector1[0], m_radioStdUWB, Name_RangeDetector1_00);
                    // Range 1's first detector comes from the UWB table. The key suffix _01
                    // follows the detector number 1.
                    SetDetector1Value (m_measurement.RangeDetector1[1], m_radioStdUWB, Name_RangeDetector1_01);
                    SetDetector1Value (m_measurement.RangeDetector1[2], m_radioStdUWB, Name_RangeDetector1_02);
                    SetDetector1Value (m_measurement.RangeDetector1[3], m_radioStdUWB, Name_RangeDetector1_03);
                    SetDetector1Value (m_measurement.RangeDetector1[4], m_radioStdUWB, Name_RangeDetector1_04);
                    SetDetector1Value (m_measurement.RangeDetector1[5], m_radioStdUWB, Name_RangeDetector1_05);
                    SetDetector1Value (m_measurement.RangeDetector1[6], m_radioStdUWB, Name_RangeDetector1_06);
                    // Range 7's first detector reads Name_RangeDetector1_07; the underscore
                    // separates the detector number from the range.
                    SetDetector1Value (m_measurement.RangeDetector1[7], m_radioStdUWB, Name_RangeDetector1_07);
                    SetDetector1Value (m_measurement.RangeDetector1[8], m_radioStdUWB, Name_RangeDetector1_08);
                    SetDetector1Value (m_measurement.RangeDetector1[9], m_radioStdUWB, Name_RangeDetector1_09);
                    SetDetector1Value (m_measurement.RangeDetector1[10], m_radioStdUWB, Name_RangeDetector1_10);
                    SetDetector1Value (m_measurement.RangeDetector1[11], m_radioStdUWB, Name_RangeDetector1_11);
                    SetDetector1Value (m_measurement.RangeDetector1[12], m_radioStdUWB, Name_RangeDetector1_12);
                    SetDetector1Value (m_measurement.RangeDetector1[13], m_radioStdUWB, Name_RangeDetector1_13);
                    SetDetector1Value (m_measurement.RangeDetector1[14], m_radioStdUWB, Name_RangeDetector1_14);
                    SetDetector1Value (m_measurement.RangeDetector1[15], m_radioStdUWB, Name_RangeDetector1_15);
                    SetDetector1Value (m_measurement.RangeDetector1[16], m_radioStdUWB, Name_RangeDetector1_16);
                    SetDetector1Value (m_measurement.RangeDetector1[17], m_radioStdUWB, Name_RangeDetector1_17);
                    SetDetector1Value (m_measurement.RangeDetector1[18], m_radioStdUWB, Name_RangeDetector1_18);
                    // Last first-detector value from the UWB table.
                    SetDetector1Value (m_measurement.RangeDetector1[19], m_radioStdUWB, Name_RangeDetector1_19);

                    // Second detector per range, through SetDetector2Value.
                    SetDetector2Value (m_measurement.RangeDetector2[0], m_radioStdUWB, Name_RangeDetector2_00);
                    // The detector number in the setter, the array and the key must all be 2 on
                    // this line, and the suffix _01 must match index 1.
                    SetDetector2Value (m_measurement.RangeDetector2[1], m_radioStdUWB, Name_RangeDetector2_01);
                    SetDetector2Value (m_measurement.RangeDetector2[2], m_radioStdUWB, Name_RangeDetector2_02);
                    SetDetector2Value (m_measurement.RangeDetector2[3], m_radioStdUWB, Name_RangeDetector2_03);
                    SetDetector2Value (m_measurement.RangeDetector2[4], m_radioStdUWB, Name_RangeDetector2_04);
                    SetDetector2Value (m_measurement.RangeDetector2[5], m_radioStdUWB, Name_RangeDetector2_05);
                    SetDetector2Value (m_measurement.RangeDetector2[6], m_radioStdUWB, Name_RangeDetector2_06);
                    // Range 7's second detector comes from its own UWB entry, independent of range
                    // 7's first detector.
                    SetDetector2Value (m_measurement.RangeDetector2[7], m_radioStdUWB, Name_RangeDetector2_07);
                    SetDetector2Value (m_measurement.RangeDetector2[8], m_radioStdUWB, Name_RangeDetector2_08);
                    SetDetector2Value (m_measurement.RangeDetector2[9], m_radioStdUWB, Name_RangeDetector2_09);
                    SetDetector2Value (m_measurement.RangeDetector2[10], m_radioStdUWB, Name_RangeDetector2_10);
                    SetDetector2Value (m_measurement.RangeDetector2[11], m_radioStdUWB, Name_RangeDetector2_11);
                    SetDetector2Value (m_measurement.RangeDetector2[12], m_radioStdUWB, Name_RangeDetector2_12);
                    SetDetector2Value (m_measurement.RangeDetector2[13], m_radioStdUWB, Name_RangeDetector2_13);
                    SetDetector2Value (m_measurement.RangeDetector2[14], m_radioStdUWB, Name_RangeDetector2_14);
                    SetDetector2Value (m_measurement.RangeDetector2[15], m_radioStdUWB, Name_RangeDetector2_15);
                    SetDetector2Value (m_measurement.RangeDetector2[16], m_radioStdUWB, Name_RangeDetector2_16);
                    SetDetector2Value (m_measurement.RangeDetector2[17], m_radioStdUWB, Name_RangeDetector2_17);
                    SetDetector2Value (m_measurement.RangeDetector2[18], m_radioStdUWB, Name_RangeDetector2_18);
                    // Last second-detector value. Point counts follow, but only for the upper ten
                    // ranges.
                    SetDetector2Value (m_measurement.RangeDetector2[19], m_radioStdUWB, Name_RangeDetector2_19);

                    // Trace points are written only for ranges 10 to 19 in this case. Ranges 0 to
                    // 9 keep whatever point counts they held before this call.
                    SetIntValue(m_measurement.RangePointsArray[10], m_radioStdUWB, Name_RangePoints10);
                    // This case starts its point counts at index 10. With None's counts already in
                    // place, ranges 0 to 9 would show None's counts beside UWB's points mode
                    // flags.
                    SetIntValue(m_measurement.RangePointsArray[11], m_radioStdUWB, Name_RangePoints11);
                    SetIntValue(m_measurement.RangePointsArray[12], m_radioStdUWB, Name_RangePoints12);
                    SetIntValue(m_measurement.RangePointsArray[13], m_radioStdUWB, Name_RangePoints13);
                    SetIntValue(m_measurement.RangePointsArray[14], m_radioStdUWB, Name_RangePoints14);
                    // The keys here run from Name_RangePoints10 to Name_RangePoints19. The first
                    // count key this case reads is Name_RangePoints10, not 00.
                    SetIntValue(m_measurement.RangePointsArray[15], m_radioStdUWB, Name_RangePoints15);
                    SetIntValue(m_measurement.RangePointsArray[16], m_radioStdUWB, Name_RangePoints16);
                    SetIntValue(m_measurement.RangePointsArray[17], m_radioStdUWB, Name_RangePoints17);
                    SetIntValue(m_measurement.RangePointsArray[18], m_radioStdUWB, Name_RangePoints18);
                    // Last point count. Points mode flags follow for all 20 ranges.
                    SetIntValue(m_measurement.RangePointsArray[19], m_radioStdUWB, Name_RangePoints19);

                    // Points mode per range, for all 20 ranges. This is the only case that sets
                    // it, and it is written after the point counts.
                    SetBooleanValue(m_measurement.RangePointsModeArray[0], m_radioStdUWB, Name_RangePointsMode00);
                    // Neither None nor Std_FCC15 writes this flag. A later switch to either of
                    // them leaves the UWB points mode flags in place.
                    SetBooleanValue(m_measurement.RangePointsModeArray[1], m_radioStdUWB, Name_RangePointsMode01);
                    SetBooleanValue(m_measurement.RangePointsModeArray[2], m_radioStdUWB, Name_RangePointsMode02);
                    SetBooleanValue(m_measurement.RangePointsModeArray[3], m_radioStdUWB, Name_RangePointsMode03);
                    SetBooleanValue(m_measurement.RangePointsModeArray[4], m_radioStdUWB, Name_RangePointsMode04);
                    SetBooleanValue(m_measurement.RangePointsModeArray[5], m_radioStdUWB, Name_RangePointsMode05);
                    SetBooleanValue(m_measurement.RangePointsModeArray[6], m_radioStdUWB, Name_RangePointsMode06);
                    // Range 7 gets a points mode here, though this case wrote no point count for
                    // it.
                    SetBooleanValue(m_measurement.RangePointsModeArray[7], m_radioStdUWB, Name_RangePointsMode07);
                    SetBooleanValue(m_measurement.RangePointsModeArray[8], m_radioStdUWB, Name_RangePointsMode08);
                    SetBooleanValue(m_measurement.RangePointsModeArray[9], m_radioStdUWB, Name_RangePointsMode09);
                    SetBooleanValue(m_measurement.RangePointsModeArray[10], m_radioStdUWB, Name_RangePointsMode10);
                    SetBooleanValue(m_measurement.RangePointsModeArray[11], m_radioStdUWB, Name_RangePointsMode11);
                    SetBooleanValue(m_measurement.RangePointsModeArray[12], m_radioStdUWB, Name_RangePointsMode12);
                    // Range 13 gets both a point count and a points mode from the UWB table.
                    SetBooleanValue(m_measurement.RangePointsModeArray[13], m_radioStdUWB, Name_RangePointsMode13);
                    SetBooleanValue(m_measurement.RangePointsModeArray[14], m_radioStdUWB, Name_RangePointsMode14);
                    SetBooleanValue(m_measurement.RangePointsModeArray[15], m_radioStdUWB, Name_RangePointsMode15);
                    SetBooleanValue(m_measurement.RangePointsModeArray[16], m_radioStdUWB, Name_RangePointsMode16);
                    SetBooleanValue(m_measurement.RangePointsModeArray[17], m_radioStdUWB, Name_RangePointsMode17);
                    SetBooleanValue(m_measurement.RangePointsModeArray[18], m_radioStdUWB, Name_RangePointsMode18);
                    // Last points mode flag and the last call of the UWB case.
                    SetBooleanValue(m_measurement.RangePointsModeArray[19], m_radioStdUWB, Name_RangePointsMode19);

                    // End of the Std_None_UWB section; a break is required before the next case
                    // label.
                    break;

                // Std_FCC15 case. Ranges, frequencies, modes, limits, peak search and detectors
                // come from m_radioStdFCC15. This case writes no resolution bandwidth values and
                // no points mode flags.
                case RadioStandard.Std_FCC15:
                    //Range parameters. May have to consider a VSA version that only has one range.
                    SetBooleanValue (m_measurement.RangeStateArray[0], m_radioStdFCC15, Name_RangeState00);
                    // Every line in this case must name m_radioStdFCC15. A leftover m_radioStdUWB
                    // or m_radioStdNONE would load one setting from the wrong standard.
                    SetBooleanValue (m_measurement.RangeStateArray[1], m_radioStdFCC15, Name_RangeState01);
                    SetBooleanValue (m_measurement.RangeStateArray[2], m_radioStdFCC15, Name_RangeState02);
                    SetBooleanValue (m_measurement.RangeStateArray[3], m_radioStdFCC15, Name_RangeState03);
                    SetBooleanValue (m_measurement.RangeStateArray[4], m_radioStdFCC15, Name_RangeState04);
                    SetBooleanValue (m_measurement.RangeStateArray[5], m_radioStdFCC15, Name_RangeState05);
                    // If range 6's state comes out off, no later call for range 6 is skipped.
                    SetBooleanValue (m_measurement.RangeStateArray[6], m_radioStdFCC15, Name_RangeState06);
                    SetBooleanValue (m_measurement.RangeStateArray[7], m_radioStdFCC15, Name_RangeState07);
                    SetBooleanValue (m_measurement.RangeStateArray[8], m_radioStdFCC15, Name_RangeState08);
                    SetBooleanValue (m_measurement.RangeStateArray[9], m_radioStdFCC15, Name_RangeState09);
                    SetBooleanValue (m_measurement.RangeStateArray[10], m_radioStdFCC15, Name_RangeState10);
                    SetBooleanValue (m_measurement.RangeStateArray[11], m_radioStdFCC15, Name_RangeState11);
                    // Range 12's state reads the same key, Name_RangeState12, that the other two
                    // cases read from their own tables.
                    SetBooleanValue (m_measurement.RangeStateArray[12], m_radioStdFCC15, Name_RangeState12);
                    SetBooleanValue (m_measurement.RangeStateArray[13], m_radioStdFCC15, Name_RangeState13);
                    SetBooleanValue (m_measurement.RangeStateArray[14], m_radioStdFCC15, Name_RangeState14);
                    SetBooleanValue (m_measurement.RangeStateArray[15], m_radioStdFCC15, Name_RangeState15);
                    SetBooleanValue (m_measurement.RangeStateArray[16], m_radioStdFCC15, Name_RangeState16);
                    SetBooleanValue (m_measurement.RangeStateArray[17], m_radioStdFCC15, Name_RangeState17);
                    SetBooleanValue (m_measurement.RangeStateArray[18], m_radioStdFCC15, Name_RangeState18);
                    // Last state from the FCC15 table. Start frequencies follow.
                    SetBooleanValue (m_measurement.RangeStateArray[19], m_radioStdFCC15, Name_RangeState19);

                    // Start frequency for ranges 0 through 19, read from the m_radioStdFCC15
                    // table.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[0], m_radioStdFCC15, Name_RangeStartFrequency00);
                    // Range 1's start reads key Name_RangeStartFrequency01 from the FCC15 table.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[1], m_radioStdFCC15, Name_RangeStartFrequency01);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[2], m_radioStdFCC15, Name_RangeStartFrequency02);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[3], m_radioStdFCC15, Name_RangeStartFrequency03);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[4], m_radioStdFCC15, Name_RangeStartFrequency04);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[5], m_radioStdFCC15, Name_RangeStartFrequency05);
                    // Range 6's start is written regardless of range 6's state.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[6], m_radioStdFCC15, Name_RangeStartFrequency06);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[7], m_radioStdFCC15, Name_RangeStartFrequency07);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[8], m_radioStdFCC15, Name_RangeStartFrequency08);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[9], m_radioStdFCC15, Name_RangeStartFrequency09);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[10], m_radioStdFCC15, Name_RangeStartFrequency10);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[11], m_radioStdFCC15, Name_RangeStartFrequency11);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[12], m_radioStdFCC15, Name_RangeStartFrequency12);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[13], m_radioStdFCC15, Name_RangeStartFrequency13);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[14], m_radioStdFCC15, Name_RangeStartFrequency14);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[15], m_radioStdFCC15, Name_RangeStartFrequency15);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[16], m_radioStdFCC15, Name_RangeStartFrequency16);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[17], m_radioStdFCC15, Name_RangeStartFrequency17);
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[18], m_radioStdFCC15, Name_RangeStartFrequency18);
                    // Last start frequency. Stop frequencies follow with matching suffixes.
                    SetDoubleValue (m_measurement.RangeStartFrequencyArray[19], m_radioStdFCC15, Name_RangeStartFrequency19);

                    // Stop frequency per range. The stop value is copied as given, and this method
                    // does not check it against the start value.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[0], m_radioStdFCC15, Name_RangeStopFrequency00);
                    // Worked example: if range 1 spanned 30 to 88, its band would be 58 wide and
                    // centred at 59. Those are the values its span and center entries would need.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[1], m_radioStdFCC15, Name_RangeStopFrequency01);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[2], m_radioStdFCC15, Name_RangeStopFrequency02);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[3], m_radioStdFCC15, Name_RangeStopFrequency03);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[4], m_radioStdFCC15, Name_RangeStopFrequency04);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[5], m_radioStdFCC15, Name_RangeStopFrequency05);
                    // Range 6's stop pairs with range 6's start by suffix 06, not by line order.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[6], m_radioStdFCC15, Name_RangeStopFrequency06);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[7], m_radioStdFCC15, Name_RangeStopFrequency07);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[8], m_radioStdFCC15, Name_RangeStopFrequency08);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[9], m_radioStdFCC15, Name_RangeStopFrequency09);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[10], m_radioStdFCC15, Name_RangeStopFrequency10);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[11], m_radioStdFCC15, Name_RangeStopFrequency11);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[12], m_radioStdFCC15, Name_RangeStopFrequency12);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[13], m_radioStdFCC15, Name_RangeStopFrequency13);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[14], m_radioStdFCC15, Name_RangeStopFrequency14);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[15], m_radioStdFCC15, Name_RangeStopFrequency15);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[16], m_radioStdFCC15, Name_RangeStopFrequency16);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[17], m_radioStdFCC15, Name_RangeStopFrequency17);
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[18], m_radioStdFCC15, Name_RangeStopFrequency18);
                    // Last stop frequency. Center and span follow through CreateKeyName.
                    SetDoubleValue (m_measurement.RangeStopFrequencyArray[19], m_radioStdFCC15, Name_RangeStopFrequency19);

                    // Center frequency keys are built by CreateKeyName; the index argument must
                    // match the array index on the same line.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[0], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 0));
                    // The literal 1 must match the array index. CreateKeyName gets the same base
                    // name as in the other cases, so only the table differs.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[1], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 1));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[2], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 2));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[3], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 3));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[4], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 4));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[5], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 5));
                    // Worked example: edges of 216 and 960 give center (216 + 960) / 2 = 588 and
                    // span 960 − 216 = 744.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[6], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 6));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[7], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 7));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[8], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 8));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[9], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 9));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[10], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 10));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[11], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 11));
                    // A wrong literal here still compiles and gives range 12 another range's
                    // center from the FCC15 table.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[12], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 12));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[13], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 13));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[14], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 14));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[15], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 15));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[16], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 16));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[17], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 17));
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[18], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 18));
                    // Last center. Spans follow.
                    SetDoubleValue(m_measurement.RangeCenterFrequencyArray[19], m_radioStdFCC15, CreateKeyName(Name_RangeCenterFrequency, 19));
                    // Span per range, keyed through CreateKeyName. The table's center and span for
                    // a range should describe the same band as its start and stop.
                    SetDoubleValue(m_measurement.RangeSpanArray[0], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 0));
                    // Range 1's span must equal its stop minus its start in the table for the two
                    // forms to agree; this method checks neither.
                    SetDoubleValue(m_measurement.RangeSpanArray[1], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 1));
                    SetDoubleValue(m_measurement.RangeSpanArray[2], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 2));
                    SetDoubleValue(m_measurement.RangeSpanArray[3], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 3));
                    SetDoubleValue(m_measurement.RangeSpanArray[4], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 4));
                    SetDoubleValue(m_measurement.RangeSpanArray[5], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 5));
                    // CreateKeyName runs again on every span call, with Name_RangeSpan and the
                    // range number.
                    SetDoubleValue(m_measurement.RangeSpanArray[6], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 6));
                    SetDoubleValue(m_measurement.RangeSpanArray[7], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 7));
                    SetDoubleValue(m_measurement.RangeSpanArray[8], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 8));
                    SetDoubleValue(m_measurement.RangeSpanArray[9], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 9));
                    SetDoubleValue(m_measurement.RangeSpanArray[10], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 10));
                    SetDoubleValue(m_measurement.RangeSpanArray[11], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 11));
                    SetDoubleValue(m_measurement.RangeSpanArray[12], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 12));
                    SetDoubleValue(m_measurement.RangeSpanArray[13], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 13));
                    SetDoubleValue(m_measurement.RangeSpanArray[14], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 14));
                    SetDoubleValue(m_measurement.RangeSpanArray[15], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 15));
                    SetDoubleValue(m_measurement.RangeSpanArray[16], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 16));
                    SetDoubleValue(m_measurement.RangeSpanArray[17], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 17));
                    SetDoubleValue(m_measurement.RangeSpanArray[18], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 18));
                    // Last span. The next group sets resolution bandwidth modes only.
                    SetDoubleValue(m_measurement.RangeSpanArray[19], m_radioStdFCC15, CreateKeyName(Name_RangeSpan, 19));

                    // Only the resolution bandwidth modes are set in this case; no bandwidth value
                    // is written for any range.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[0], m_radioStdFCC15, Name_RangeResBwMode00);
                    // This case writes no bandwidth values at all. After None and then Std_FCC15,
                    // ranges 0 to 4 keep None's bandwidths; after UWB and then Std_FCC15, ranges 0
                    // to 9 keep UWB's.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[1], m_radioStdFCC15, Name_RangeResBwMode01);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[2], m_radioStdFCC15, Name_RangeResBwMode02);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[3], m_radioStdFCC15, Name_RangeResBwMode03);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[4], m_radioStdFCC15, Name_RangeResBwMode04);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[5], m_radioStdFCC15, Name_RangeResBwMode05);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[6], m_radioStdFCC15, Name_RangeResBwMode06);
                    // Range 7's mode is loaded from FCC15 while its bandwidth value stays from an
                    // earlier call.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[7], m_radioStdFCC15, Name_RangeResBwMode07);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[8], m_radioStdFCC15, Name_RangeResBwMode08);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[9], m_radioStdFCC15, Name_RangeResBwMode09);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[10], m_radioStdFCC15, Name_RangeResBwMode10);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[11], m_radioStdFCC15, Name_RangeResBwMode11);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[12], m_radioStdFCC15, Name_RangeResBwMode12);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[13], m_radioStdFCC15, Name_RangeResBwMode13);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[14], m_radioStdFCC15, Name_RangeResBwMode14);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[15], m_radioStdFCC15, Name_RangeResBwMode15);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[16], m_radioStdFCC15, Name_RangeResBwMode16);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[17], m_radioStdFCC15, Name_RangeResBwMode17);
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[18], m_radioStdFCC15, Name_RangeResBwMode18);
                    // Last resolution bandwidth mode.
                    SetBooleanValue(m_measurement.RangeResolutionBandwidthModeArray[19], m_radioStdFCC15, Name_RangeResBwMode19);

                    // Video bandwidth mode per range; no video bandwidth values are set.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[0], m_radioStdFCC15, Name_RangeVideoBwMode00);
                    // As in the other cases, only the video mode changes; range 1's video
                    // bandwidth value is never written here.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[1], m_radioStdFCC15, Name_RangeVideoBwMode01);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[2], m_radioStdFCC15, Name_RangeVideoBwMode02);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[3], m_radioStdFCC15, Name_RangeVideoBwMode03);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[4], m_radioStdFCC15, Name_RangeVideoBwMode04);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[5], m_radioStdFCC15, Name_RangeVideoBwMode05);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[6], m_radioStdFCC15, Name_RangeVideoBwMode06);
                    // Range 7's video mode reads the suffix 07 under the VideoBwMode stem.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[7], m_radioStdFCC15, Name_RangeVideoBwMode07);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[8], m_radioStdFCC15, Name_RangeVideoBwMode08);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[9], m_radioStdFCC15, Name_RangeVideoBwMode09);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[10], m_radioStdFCC15, Name_RangeVideoBwMode10);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[11], m_radioStdFCC15, Name_RangeVideoBwMode11);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[12], m_radioStdFCC15, Name_RangeVideoBwMode12);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[13], m_radioStdFCC15, Name_RangeVideoBwMode13);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[14], m_radioStdFCC15, Name_RangeVideoBwMode14);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[15], m_radioStdFCC15, Name_RangeVideoBwMode15);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[16], m_radioStdFCC15, Name_RangeVideoBwMode16);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[17], m_radioStdFCC15, Name_RangeVideoBwMode17);
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[18], m_radioStdFCC15, Name_RangeVideoBwMode18);
                    // Last video mode. Sweep time modes follow.
                    SetBooleanValue(m_measurement.RangeVideoBandwidthModeArray[19], m_radioStdFCC15, Name_RangeVideoBwMode19);

                    // Sweep time mode per range; no sweep time values are set.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[0], m_radioStdFCC15, Name_RangeSweepTimeMode00);
                    // Only the sweep time mode is loaded; range 1's sweep time value is left as it
                    // was.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[1], m_radioStdFCC15, Name_RangeSweepTimeMode01);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[2], m_radioStdFCC15, Name_RangeSweepTimeMode02);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[3], m_radioStdFCC15, Name_RangeSweepTimeMode03);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[4], m_radioStdFCC15, Name_RangeSweepTimeMode04);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[5], m_radioStdFCC15, Name_RangeSweepTimeMode05);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[6], m_radioStdFCC15, Name_RangeSweepTimeMode06);
                    // Range 7's sweep time mode is set from the FCC15 table whether range 7 is on
                    // or off.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[7], m_radioStdFCC15, Name_RangeSweepTimeMode07);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[8], m_radioStdFCC15, Name_RangeSweepTimeMode08);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[9], m_radioStdFCC15, Name_RangeSweepTimeMode09);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[10], m_radioStdFCC15, Name_RangeSweepTimeMode10);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[11], m_radioStdFCC15, Name_RangeSweepTimeMode11);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[12], m_radioStdFCC15, Name_RangeSweepTimeMode12);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[13], m_radioStdFCC15, Name_RangeSweepTimeMode13);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[14], m_radioStdFCC15, Name_RangeSweepTimeMode14);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[15], m_radioStdFCC15, Name_RangeSweepTimeMode15);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[16], m_radioStdFCC15, Name_RangeSweepTimeMode16);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[17], m_radioStdFCC15, Name_RangeSweepTimeMode17);
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[18], m_radioStdFCC15, Name_RangeSweepTimeMode18);
                    // Last sweep time mode. Limits follow.
                    SetBooleanValue(m_measurement.RangeSweepTimeModeArray[19], m_radioStdFCC15, Name_RangeSweepTimeMode19);

                    // Limit mode per range, ahead of the start and stop limits.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[0], m_radioStdFCC15, Name_RangeLimitMode00);
                    // Range 1's limit mode, like every limit setting in this case, comes from
                    // m_radioStdFCC15. A switch to this standard replaces all limit modes.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[1], m_radioStdFCC15, Name_RangeLimitMode01);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[2], m_radioStdFCC15, Name_RangeLimitMode02);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[3], m_radioStdFCC15, Name_RangeLimitMode03);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[4], m_radioStdFCC15, Name_RangeLimitMode04);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[5], m_radioStdFCC15, Name_RangeLimitMode05);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[6], m_radioStdFCC15, Name_RangeLimitMode06);
                    // Range 7's limit mode is written before its limit values, but neither value
                    // depends on it.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[7], m_radioStdFCC15, Name_RangeLimitMode07);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[8], m_radioStdFCC15, Name_RangeLimitMode08);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[9], m_radioStdFCC15, Name_RangeLimitMode09);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[10], m_radioStdFCC15, Name_RangeLimitMode10);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[11], m_radioStdFCC15, Name_RangeLimitMode11);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[12], m_radioStdFCC15, Name_RangeLimitMode12);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[13], m_radioStdFCC15, Name_RangeLimitMode13);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[14], m_radioStdFCC15, Name_RangeLimitMode14);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[15], m_radioStdFCC15, Name_RangeLimitMode15);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[16], m_radioStdFCC15, Name_RangeLimitMode16);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[17], m_radioStdFCC15, Name_RangeLimitMode17);
                    SetBooleanValue(m_measurement.RangeLimitModeArray[18], m_radioStdFCC15, Name_RangeLimitMode18);
                    // Last limit mode. Forty limit values follow.
                    SetBooleanValue(m_measurement.RangeLimitModeArray[19], m_radioStdFCC15, Name_RangeLimitMode19);

                    // Start limit per range from the m_radioStdFCC15 table.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[0], m_radioStdFCC15, Name_RangeStartLimit00);
                    // Range 1's start limit reads Name_RangeStartLimit01 from the FCC15 table.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[1], m_radioStdFCC15, Name_RangeStartLimit01);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[2], m_radioStdFCC15, Name_RangeStartLimit02);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[3], m_radioStdFCC15, Name_RangeStartLimit03);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[4], m_radioStdFCC15, Name_RangeStartLimit04);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[5], m_radioStdFCC15, Name_RangeStartLimit05);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[6], m_radioStdFCC15, Name_RangeStartLimit06);
                    // Range 7's start limit is copied regardless of its limit mode.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[7], m_radioStdFCC15, Name_RangeStartLimit07);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[8], m_radioStdFCC15, Name_RangeStartLimit08);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[9], m_radioStdFCC15, Name_RangeStartLimit09);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[10], m_radioStdFCC15, Name_RangeStartLimit10);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[11], m_radioStdFCC15, Name_RangeStartLimit11);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[12], m_radioStdFCC15, Name_RangeStartLimit12);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[13], m_radioStdFCC15, Name_RangeStartLimit13);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[14], m_radioStdFCC15, Name_RangeStartLimit14);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[15], m_radioStdFCC15, Name_RangeStartLimit15);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[16], m_radioStdFCC15, Name_RangeStartLimit16);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[17], m_radioStdFCC15, Name_RangeStartLimit17);
                    SetDoubleValue (m_measurement.RangeStartLimitArray[18], m_radioStdFCC15, Name_RangeStartLimit18);
                    // Last start limit. Stop limits follow with matching suffixes.
                    SetDoubleValue (m_measurement.RangeStartLimitArray[19], m_radioStdFCC15, Name_RangeStartLimit19);

                    // Stop limit per range, paired by index with the start limit above.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[0], m_radioStdFCC15, Name_RangeStopLimit00);
                    // Range 1's stop limit is not compared with its start limit; both are copied
                    // as given.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[1], m_radioStdFCC15, Name_RangeStopLimit01);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[2], m_radioStdFCC15, Name_RangeStopLimit02);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[3], m_radioStdFCC15, Name_RangeStopLimit03);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[4], m_radioStdFCC15, Name_RangeStopLimit04);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[5], m_radioStdFCC15, Name_RangeStopLimit05);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[6], m_radioStdFCC15, Name_RangeStopLimit06);
                    // Range 7's stop limit pairs with range 7's start limit by suffix 07.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[7], m_radioStdFCC15, Name_RangeStopLimit07);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[8], m_radioStdFCC15, Name_RangeStopLimit08);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[9], m_radioStdFCC15, Name_RangeStopLimit09);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[10], m_radioStdFCC15, Name_RangeStopLimit10);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[11], m_radioStdFCC15, Name_RangeStopLimit11);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[12], m_radioStdFCC15, Name_RangeStopLimit12);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[13], m_radioStdFCC15, Name_RangeStopLimit13);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[14], m_radioStdFCC15, Name_RangeStopLimit14);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[15], m_radioStdFCC15, Name_RangeStopLimit15);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[16], m_radioStdFCC15, Name_RangeStopLimit16);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[17], m_radioStdFCC15, Name_RangeStopLimit17);
                    SetDoubleValue (m_measurement.RangeStopLimitArray[18], m_radioStdFCC15, Name_RangeStopLimit18);
                    // Last stop limit. Peak search settings follow.
                    SetDoubleValue (m_measurement.RangeStopLimitArray[19], m_radioStdFCC15, Name_RangeStopLimit19);

                    // Peak excursion per range, the first of the two peak search settings.
                    SetDoubleValue (m_measurement.RangePeakExcursion[0], m_radioStdFCC15, Name_RangePeakExcursion00);
                    // All 20 excursions are written from the FCC15 table, replacing those of any
                    // earlier standard.
                    SetDoubleValue (m_measurement.RangePeakExcursion[1], m_radioStdFCC15, Name_RangePeakExcursion01);
                    SetDoubleValue (m_measurement.RangePeakExcursion[2], m_radioStdFCC15, Name_RangePeakExcursion02);
                    SetDoubleValue (m_measurement.RangePeakExcursion[3], m_radioStdFCC15, Name_RangePeakExcursion03);
                    SetDoubleValue (m_measurement.RangePeakExcursion[4], m_radioStdFCC15, Name_RangePeakExcursion04);
                    SetDoubleValue (m_measurement.RangePeakExcursion[5], m_radioStdFCC15, Name_RangePeakExcursion05);
                    SetDoubleValue (m_measurement.RangePeakExcursion[6], m_radioStdFCC15, Name_RangePeakExcursion06);
                    // Range 7's excursion passes through without a range check.
                    SetDoubleValue (m_measurement.RangePeakExcursion[7], m_radioStdFCC15, Name_RangePeakExcursion07);
                    SetDoubleValue (m_measurement.RangePeakExcursion[8], m_radioStdFCC15, Name_RangePeakExcursion08);
                    SetDoubleValue (m_measurement.RangePeakExcursion[9], m_radioStdFCC15, Name_RangePeakExcursion09);
                    SetDoubleValue (m_measurement.RangePeakExcursion[10], m_radioStdFCC15, Name_RangePeakExcursion10);
                    SetDoubleValue (m_measurement.RangePeakExcursion[11], m_radioStdFCC15, Name_RangePeakExcursion11);
                    SetDoubleValue (m_measurement.RangePeakExcursion[12], m_radioStdFCC15, Name_RangePeakExcursion12);
                    SetDoubleValue (m_measurement.RangePeakExcursion[13], m_radioStdFCC15, Name_RangePeakExcursion13);
                    SetDoubleValue (m_measurement.RangePeakExcursion[14], m_radioStdFCC15, Name_RangePeakExcursion14);
                    SetDoubleValue (m_measurement.RangePeakExcursion[15], m_radioStdFCC15, Name_RangePeakExcursion15);
                    SetDoubleValue (m_measurement.RangePeakExcursion[16], m_radioStdFCC15, Name_RangePeakExcursion16);
                    SetDoubleValue (m_measurement.RangePeakExcursion[17], m_radioStdFCC15, Name_RangePeakExcursion17);
                    SetDoubleValue (m_measurement.RangePeakExcursion[18], m_radioStdFCC15, Name_RangePeakExcursion18);
                    // Last excursion. Thresholds follow.
                    SetDoubleValue (m_measurement.RangePeakExcursion[19], m_radioStdFCC15, Name_RangePeakExcursion19);

                    // Peak threshold per range, the second peak search setting.
                    SetDoubleValue (m_measurement.RangePeakThreshold[0], m_radioStdFCC15, Name_RangePeakThreshold00);
                    // Range 1's threshold pairs with range 1's excursion by index.
                    SetDoubleValue (m_measurement.RangePeakThreshold[1], m_radioStdFCC15, Name_RangePeakThreshold01);
                    SetDoubleValue (m_measurement.RangePeakThreshold[2], m_radioStdFCC15, Name_RangePeakThreshold02);
                    SetDoubleValue (m_measurement.RangePeakThreshold[3], m_radioStdFCC15, Name_RangePeakThreshold03);
                    SetDoubleValue (m_measurement.RangePeakThreshold[4], m_radioStdFCC15, Name_RangePeakThreshold04);
                    SetDoubleValue (m_measurement.RangePeakThreshold[5], m_radioStdFCC15, Name_RangePeakThreshold05);
                    SetDoubleValue (m_measurement.RangePeakThreshold[6], m_radioStdFCC15, Name_RangePeakThreshold06);
                    // Range 7's threshold is written regardless of range 7's state.
                    SetDoubleValue (m_measurement.RangePeakThreshold[7], m_radioStdFCC15, Name_RangePeakThreshold07);
                    SetDoubleValue (m_measurement.RangePeakThreshold[8], m_radioStdFCC15, Name_RangePeakThreshold08);
                    SetDoubleValue (m_measurement.RangePeakThreshold[9], m_radioStdFCC15, Name_RangePeakThreshold09);
                    SetDoubleValue (m_measurement.RangePeakThreshold[10], m_radioStdFCC15, Name_RangePeakThreshold10);
                    SetDoubleValue (m_measurement.RangePeakThreshold[11], m_radioStdFCC15, Name_RangePeakThreshold11);
                    SetDoubleValue (m_measurement.RangePeakThreshold[12], m_radioStdFCC15, Name_RangePeakThreshold12);
                    SetDoubleValue (m_measurement.RangePeakThreshold[13], m_radioStdFCC15, Name_RangePeakThreshold13);
                    SetDoubleValue (m_measurement.RangePeakThreshold[14], m_radioStdFCC15, Name_RangePeakThreshold14);
                    SetDoubleValue (m_measurement.RangePeakThreshold[15], m_radioStdFCC15, Name_RangePeakThreshold15);
                    SetDoubleValue (m_measurement.RangePeakThreshold[16], m_radioStdFCC15, Name_RangePeakThreshold16);
                    SetDoubleValue (m_measurement.RangePeakThreshold[17], m_radioStdFCC15, Name_RangePeakThreshold17);
                    SetDoubleValue (m_measurement.RangePeakThreshold[18], m_radioStdFCC15, Name_RangePeakThreshold18);
                    // Last threshold. The two detector groups follow.
                    SetDoubleValue (m_measurement.RangePeakThreshold[19], m_radioStdFCC15, Name_RangePeakThreshold19);

                    // First detector per range, through SetDetector1Value.
                    SetDetector1Value (m_measurement.RangeDetector1[0], m_radioStdFCC15, Name_RangeDetector1_00);
                    // Range 1's first detector reads suffix _01 after the detector number 1.
                    SetDetector1Value (m_measurement.RangeDetector1[1], m_radioStdFCC15, Name_RangeDetector1_01);
                    SetDetector1Value (m_measurement.RangeDetector1[2], m_radioStdFCC15, Name_RangeDetector1_02);
                    SetDetector1Value (m_measurement.RangeDetector1[3], m_radioStdFCC15, Name_RangeDetector1_03);
                    SetDetector1Value (m_measurement.RangeDetector1[4], m_radioStdFCC15, Name_RangeDetector1_04);
                    SetDetector1Value (m_measurement.RangeDetector1[5], m_radioStdFCC15, Name_RangeDetector1_05);
                    SetDetector1Value (m_measurement.RangeDetector1[6], m_radioStdFCC15, Name_RangeDetector1_06);
                    // Range 7's first detector reads Name_RangeDetector1_07 from the FCC15 table.
                    SetDetector1Value (m_measurement.RangeDetector1[7], m_radioStdFCC15, Name_RangeDetector1_07);
                    SetDetector1Value (m_measurement.RangeDetector1[8], m_radioStdFCC15, Name_RangeDetector1_08);
                    SetDetector1Value (m_measurement.RangeDetector1[9], m_radioStdFCC15, Name_RangeDetector1_09);
                    SetDetector1Value (m_measurement.RangeDetector1[10], m_radioStdFCC15, Name_RangeDetector1_10);
                    SetDetector1Value (m_measurement.RangeDetector1[11], m_radioStdFCC15, Name_RangeDetector1_11);
                    SetDetector1Value (m_measurement.RangeDetector1[12], m_radioStdFCC15, Name_RangeDetector1_12);
                    SetDetector1Value (m_measurement.RangeDetector1[13], m_radioStdFCC15, Name_RangeDetector1_13);
                    SetDetector1Value (m_measurement.RangeDetector1[14], m_radioStdFCC15, Name_RangeDetector1_14);
                    SetDetector1Value (m_measurement.RangeDetector1[15], m_radioStdFCC15, Name_RangeDetector1_15);
                    SetDetector1Value (m_measurement.RangeDetector1[16], m_radioStdFCC15, Name_RangeDetector1_16);
                    SetDetector1Value (m_measurement.RangeDetector1[17], m_radioStdFCC15, Name_RangeDetector1_17);
                    SetDetector1Value (m_measurement.RangeDetector1[18], m_radioStdFCC15, Name_RangeDetector1_18);
                    // Last first-detector value.
                    SetDetector1Value (m_measurement.RangeDetector1[19], m_radioStdFCC15, Name_RangeDetector1_19);

                    // Second detector per range, through SetDetector2Value.
                    SetDetector2Value (m_measurement.RangeDetector2[0], m_radioStdFCC15, Name_RangeDetector2_00);
                    // On this line the setter, the array and the key all name detector 2, and the
                    // suffix _01 matches index 1.
                    SetDetector2Value (m_measurement.RangeDetector2[1], m_radioStdFCC15, Name_RangeDetector2_01);
                    SetDetector2Value (m_measurement.RangeDetector2[2], m_radioStdFCC15, Name_RangeDetector2_02);
                    SetDetector2Value (m_measurement.RangeDetector2[3], m_radioStdFCC15, Name_RangeDetector2_03);
                    SetDetector2Value (m_measurement.RangeDetector2[4], m_radioStdFCC15, Name_RangeDetector2_04);
                    SetDetector2Value (m_measurement.RangeDetector2[5], m_radioStdFCC15, Name_RangeDetector2_05);
                    SetDetector2Value (m_measurement.RangeDetector2[6], m_radioStdFCC15, Name_RangeDetector2_06);
                    // Range 7's second detector comes from its own entry, separate from its first
                    // detector.
                    SetDetector2Value (m_measurement.RangeDetector2[7], m_radioStdFCC15, Name_RangeDetector2_07);
                    SetDetector2Value (m_measurement.RangeDetector2[8], m_radioStdFCC15, Name_RangeDetector2_08);
                    SetDetector2Value (m_measurement.RangeDetector2[9], m_radioStdFCC15, Name_RangeDetector2_09);
                    SetDetector2Value (m_measurement.RangeDetector2[10], m_radioStdFCC15, Name_RangeDetector2_10);
                    SetDetector2Value (m_measurement.RangeDetector2[11], m_radioStdFCC15, Name_RangeDetector2_11);
                    SetDetector2Value (m_measurement.RangeDetector2[12], m_radioStdFCC15, Name_RangeDetector2_12);
                    SetDetector2Value (m_measurement.RangeDetector2[13], m_radioStdFCC15, Name_RangeDetector2_13);
                    SetDetector2Value (m_measurement.RangeDetector2[14], m_radioStdFCC15, Name_RangeDetector2_14);
                    SetDetector2Value (m_measurement.RangeDetector2[15], m_radioStdFCC15, Name_RangeDetector2_15);
                    SetDetector2Value (m_measurement.RangeDetector2[16], m_radioStdFCC15, Name_RangeDetector2_16);
                    SetDetector2Value (m_measurement.RangeDetector2[17], m_radioStdFCC15, Name_RangeDetector2_17);
                    SetDetector2Value (m_measurement.RangeDetector2[18], m_radioStdFCC15, Name_RangeDetector2_18);
                    // Last second-detector value. Point counts follow.
                    SetDetector2Value (m_measurement.RangeDetector2[19], m_radioStdFCC15, Name_RangeDetector2_19);

                    // Point counts for all 20 ranges come from the FCC15 table through
                    // SetIntValue. Like None, this case writes no points mode flags, so the flags
                    // stay as they were; after Std_None_UWB they are the UWB flags.
                    SetIntValue(m_measurement.RangePointsArray[0], m_radioStdFCC15, Name_RangePoints00);
                    SetIntValue(m_measurement.RangePointsArray[1], m_radioStdFCC15, Name_RangePoints01);
                    SetIntValue(m_measurement.RangePointsArray[2], m_radioStdFCC15, Name_RangePoints02);
                    SetIntValue(m_measurement.RangePointsArray[3], m_radioStdFCC15, Name_RangePoints03);
                    SetIntValue(m_measurement.RangePointsArray[4], m_radioStdFCC15, Name_RangePoints04);
                    // Range 5's count reads Name_RangePoints05. Unlike the UWB case, this case
                    // also covers ranges 0 to 9.
                    SetIntValue(m_measurement.RangePointsArray[5], m_radioStdFCC15, Name_RangePoints05);
                    SetIntValue(m_measurement.RangePointsArray[6], m_radioStdFCC15, Name_RangePoints06);
                    SetIntValue(m_measurement.RangePointsArray[7], m_radioStdFCC15, Name_RangePoints07);
                    SetIntValue(m_measurement.RangePointsArray[8], m_radioStdFCC15, Name_RangePoints08);
                    SetIntValue(m_measurement.RangePointsArray[9], m_radioStdFCC15, Name_RangePoints09);
                    // Range 10 is the first count the UWB case also writes. From here to range 19
                    // all three cases write counts, so these ranges never keep a count across a
                    // switch.
                    SetIntValue(m_measurement.RangePointsArray[10], m_radioStdFCC15, Name_RangePoints10);
                    SetIntValue(m_measurement.RangePointsArray[11], m_radioStdFCC15, Name_RangePoints11);
                    SetIntValue(m_measurement.RangePointsArray[12], m_radioStdFCC15, Name_RangePoints12);
                    SetIntValue(m_measurement.RangePointsArray[13], m_radioStdFCC15, Name_RangePoints13);
                    SetIntValue(m_measurement.RangePointsArray[14], m_radioStdFCC15, Name_RangePoints14);
                    // A zero or negative count in the table would be passed on as given; no check
                    // is made here.
                    SetIntValue(m_measurement.RangePointsArray[15], m_radioStdFCC15, Name_RangePoints15);
                    SetIntValue(m_measurement.RangePointsArray[16], m_radioStdFCC15, Name_RangePoints16);
                    SetIntValue(m_measurement.RangePointsArray[17], m_radioStdFCC15, Name_RangePoints17);
                    SetIntValue(m_measurement.RangePointsArray[18], m_radioStdFCC15, Name_RangePoints18);
                    // Last point count and the last call of the FCC15 case.
                    SetIntValue(m_measurement.RangePointsArray[19], m_radioStdFCC15, Name_RangePoints19);

                    // End of the Std_FCC15 section; every case ends in a break, as C# requires.
                    break;
            }
        }
    }
}
