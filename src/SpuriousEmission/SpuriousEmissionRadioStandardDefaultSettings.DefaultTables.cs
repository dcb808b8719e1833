/*
 * Builds three lookup tables of per-range default settings, one each for the NONE, UWB and FCC15
 * radio standards. Each table maps a key name for one setting of one of twenty numbered ranges to
 * a boxed value: on/off state, start and stop frequency, derived center frequency and span,
 * bandwidth and sweep modes, limits, peak search values, detector choices and point counts. The
 * constructor first binds the measurement and its data dictionary, then fills the tables one after
 * another. Within each table, the center and span entries are computed from start and stop entries
 * added earlier, so the frequency blocks must precede them. Every insertion uses Hashtable.Add, so
 * one repeated key throws and stops construction.
 */
using System.Collections;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.SpuriousEmission
{
	/// <summary>
	/// Contains the methods to handle the selection of the default settings
	/// required by a given radio standard.
	/// </summary>
	public partial class SpuriousEmissionRadioStandardDefaultSettings
	{
		/// <summary>
		/// Default table for the NONE standard. It is created by the field initializer, which runs
		/// before the constructor body, so it is an empty, non-null Hashtable when the constructor
		/// starts adding to it. It is an instance field, so each new object builds its own copy of
		/// all entries.
		/// </summary>
		private Hashtable m_radioStdNONE = new Hashtable();
		/// <summary>
		/// Default table for the UWB standard. Like the other two tables, its keys and values are
		/// typed as object, so nothing at compile time checks that a value has the type a reader
		/// will later cast it to.
		/// </summary>
		private Hashtable m_radioStdUWB = new Hashtable();
		/// <summary>
		/// Default table for the FCC15 standard. It is filled last in the constructor, after the
		/// NONE and UWB tables, and holds the same kinds of per-range keys except for any explicit
		/// resolution bandwidth values.
		/// </summary>
		private Hashtable m_radioStdFCC15 = new Hashtable();

		/// <summary>
		/// Does all the work of the class in one pass: binds the measurement and its data
		/// dictionary, then fills the three standard tables in the order NONE, UWB, FCC15. Any
		/// failed Add, such as a duplicate key, throws out of the constructor and leaves the object
		/// unconstructed.
		/// </summary>
		public SpuriousEmissionRadioStandardDefaultSettings(IMeasurement theMeas)
		{
			// The "as" cast yields null when theMeas is not a SpuriousEmissionMeasurement or a
			// derived type, so callers must pass that type; with null the DataDictionary access
			// two lines below throws NullReferenceException.
			m_measurement = theMeas as SpuriousEmissionMeasurement;
			// Assigning to an IDataContainer local compiles only because
			// SpuriousEmissionMeasurement converts to that interface; reading DataDictionary
			// through the interface reaches it even if it is implemented explicitly.
			IDataContainer ds = m_measurement;

			// Keeps a reference to the measurement's data dictionary in m_data. Nothing in this
			// constructor writes the default tables into it; they are only built here.
			m_data = ds.DataDictionary;

			// NONE table: ranges 00 to 04 are switched on and ranges 05 to 19 are off, so five of
			// the twenty ranges are active by default for this standard.
			m_radioStdNONE.Add(Name_RangeState00, true); // Turn on the range
			m_radioStdNONE.Add(Name_RangeState01, true); // Turn on the range
			m_radioStdNONE.Add(Name_RangeState02, true); // Turn on the range
			m_radioStdNONE.Add(Name_RangeState03, true); // Turn on the range
			m_radioStdNONE.Add(Name_RangeState04, true); // Turn on the range
			// From here on the NONE ranges are switched off; their remaining settings are still
			// added below, so every key group still has an entry for the disabled ranges.
			m_radioStdNONE.Add(Name_RangeState05, false);
			m_radioStdNONE.Add(Name_RangeState06, false);
			m_radioStdNONE.Add(Name_RangeState07, false);
			m_radioStdNONE.Add(Name_RangeState08, false);
			m_radioStdNONE.Add(Name_RangeState09, false);
			m_radioStdNONE.Add(Name_RangeState10, false);
			m_radioStdNONE.Add(Name_RangeState11, false);
			m_radioStdNONE.Add(Name_RangeState12, false);
			m_radioStdNONE.Add(Name_RangeState13, false);
			m_radioStdNONE.Add(Name_RangeState14, false);
			m_radioStdNONE.Add(Name_RangeState15, false);
			m_radioStdNONE.Add(Name_RangeState16, false);
			m_radioStdNONE.Add(Name_RangeState17, false);
			m_radioStdNONE.Add(Name_RangeState18, false);
			m_radioStdNONE.Add(Name_RangeState19, false);

			// Start frequencies for the NONE ranges. The active ranges are not in ascending order:
			// range 04 starts at 800e6, below range 01 at 1893.5e6, so later code must not assume
			// range index follows frequency.
			m_radioStdNONE.Add(Name_RangeStartFrequency00, 1920e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency01, 1893.5e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency02, 2100e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency03, 2175e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency04, 800e6);
			// Every disabled NONE range from 05 to 19 shares the same start value 1500e6, paired
			// with the stop value 2500e6 further down; the same pair appears for the disabled
			// ranges of the other two tables.
			m_radioStdNONE.Add(Name_RangeStartFrequency05, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency06, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency07, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency08, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency09, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency10, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency11, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency12, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency13, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency14, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency15, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency16, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency17, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency18, 1500e6);
			m_radioStdNONE.Add(Name_RangeStartFrequency19, 1500e6);

			// Stop frequencies for the NONE ranges, paired by suffix with the starts above. For
			// example range 00 covers 1920e6 to 1980e6, a width of 60e6, and range 01 covers
			// 1893.5e6 to 1919.6e6, ending 0.4e6 below range 00.
			m_radioStdNONE.Add(Name_RangeStopFrequency00, 1980e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency01, 1919.6e6);
			// Range 02 covers 2100e6 to 2101.5e6, a width of only 1.5e6, and range 03 covers
			// 2175e6 to 2180e6, a width of 5e6; range 04 covers 800e6 to 1000e6.
			m_radioStdNONE.Add(Name_RangeStopFrequency02, 2101.5e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency03, 2180e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency04, 1000e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency05, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency06, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency07, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency08, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency09, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency10, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency11, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency12, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency13, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency14, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency15, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency16, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency17, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency18, 2500e6);
			m_radioStdNONE.Add(Name_RangeStopFrequency19, 2500e6);

			// Center frequency keys are built from a base name plus the range index rather than
			// from a per-range constant. CalculateCenterFreq is handed this same table and the
			// start and stop keys of that range, so those entries must already be present, which
			// is why this block follows the frequency blocks. For range 00 the inputs are the
			// entries holding 1920e6 and 1980e6.
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 0), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 1), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 2), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 3), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 4), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 5), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 6), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 7), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 8), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 9), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			// From index 10 on the integer passed to CreateKeyName has two digits like the
			// constant suffixes; each line pairs index n with the start and stop keys ending in
			// the same number, and a mismatch would give a range the center of another range.
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 10), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 11), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 12), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 13), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 14), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 15), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 16), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 17), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 18), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeCenterFrequency, 19), CalculateCenterFreq(m_radioStdNONE, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// Span entries are built the same way as the center entries, from this table's start
			// and stop values for the same range. For range 04 the inputs are 800e6 and 1000e6.
			// Because Add rejects duplicates, two indices producing the same key name would throw
			// here.
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 0), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 1), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 2), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 3), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 4), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 5), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 6), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 7), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 8), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 9), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 10), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 11), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 12), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 13), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 14), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 15), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 16), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 17), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 18), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdNONE.Add( CreateKeyName(Name_RangeSpan, 19), CalculateSpan(m_radioStdNONE, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// Explicit resolution bandwidth values exist in the NONE table only for ranges 00 to
			// 04. These are exactly the ranges whose ResBwMode entry below is false; ranges 05 to
			// 19 have no ResBw key at all.
			m_radioStdNONE.Add(Name_RangeResBw00, 1200e3);
			m_radioStdNONE.Add(Name_RangeResBw01, 510e3);
			m_radioStdNONE.Add(Name_RangeResBw02, 100e3);
			m_radioStdNONE.Add(Name_RangeResBw03, 100e3);
			m_radioStdNONE.Add(Name_RangeResBw04, 4e6);

			// ResBwMode is false for ranges 00 to 04, which are also the only ranges given a ResBw
			// value above; a reader looking up ResBw for a range whose mode is true finds no entry
			// in this table.
			m_radioStdNONE.Add(Name_RangeResBwMode00, false); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode01, false); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode02, false); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode03, false); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode04, false); // Set ResBW for the range
			// ResBwMode is true for ranges 05 to 19, none of which has a ResBw entry. The same
			// pairing holds in the UWB table, where false modes go with explicit ResBw values and
			// true modes go without.
			m_radioStdNONE.Add(Name_RangeResBwMode05, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode06, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode07, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode08, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode09, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode10, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode11, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode12, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode13, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode14, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode15, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode16, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode17, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode18, true); // Set ResBW for the range
			m_radioStdNONE.Add(Name_RangeResBwMode19, true); // Set ResBW for the range

			// VideoBwMode is true for all twenty NONE ranges; the UWB and FCC15 tables also set it
			// true for every range, and none of the three tables stores a video bandwidth value.
			m_radioStdNONE.Add(Name_RangeVideoBwMode00, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode01, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode02, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode03, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode04, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode05, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode06, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode07, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode08, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode09, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode10, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode11, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode12, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode13, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode14, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode15, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode16, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode17, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode18, true); // Set VideoBW for the range
			m_radioStdNONE.Add(Name_RangeVideoBwMode19, true); // Set VideoBW for the range

			// SweepTimeMode is true for every NONE range, and the other two tables do the same; no
			// sweep time value is stored in any table.
			m_radioStdNONE.Add(Name_RangeSweepTimeMode00, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode01, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode02, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode03, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode04, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode05, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode06, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode07, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode08, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode09, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode10, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode11, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode12, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode13, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode14, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode15, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode16, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode17, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode18, true); // Set SweepTime for the range
			m_radioStdNONE.Add(Name_RangeSweepTimeMode19, true); // Set SweepTime for the range

			// LimitMode is true for all twenty NONE ranges. In this table each range also has
			// equal start and stop limits below, which differs from the FCC15 table where some
			// ranges have a false LimitMode and unequal limits.
			m_radioStdNONE.Add(Name_RangeLimitMode00, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode01, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode02, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode03, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode04, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode05, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode06, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode07, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode08, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode09, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode10, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode11, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode12, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode13, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode14, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode15, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode16, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode17, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode18, true); 
			m_radioStdNONE.Add(Name_RangeLimitMode19, true);

			// Start limits of the NONE table are -50.0 for every range. The values are double
			// literals, so readers must unbox them as double; a boxed double cannot be unboxed
			// directly as float or int.
			m_radioStdNONE.Add(Name_RangeStartLimit00, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit01, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit02, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit03, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit04, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit05, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit06, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit07, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit08, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit09, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit10, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit11, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit12, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit13, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit14, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit15, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit16, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit17, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit18, -50.0);
			m_radioStdNONE.Add(Name_RangeStartLimit19, -50.0);

			// Stop limits match the start limits range for range, so each NONE range has a single
			// flat value of -50.0 from its start to its stop frequency.
			m_radioStdNONE.Add(Name_RangeStopLimit00, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit01, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit02, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit03, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit04, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit05, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit06, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit07, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit08, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit09, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit10, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit11, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit12, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit13, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit14, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit15, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit16, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit17, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit18, -50.0);
			m_radioStdNONE.Add(Name_RangeStopLimit19, -50.0);

			// Peak excursion is 6.0 for every range, and the UWB and FCC15 tables repeat exactly
			// the same value for all twenty ranges, so changing it for one standard does not
			// change the others.
			m_radioStdNONE.Add(Name_RangePeakExcursion00, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion01, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion02, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion03, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion04, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion05, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion06, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion07, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion08, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion09, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion10, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion11, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion12, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion13, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion14, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion15, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion16, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion17, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion18, 6.0);
			m_radioStdNONE.Add(Name_RangePeakExcursion19, 6.0);

			// Peak threshold is -90.0 for every NONE range; the other two tables store the same
			// -90.0 for all their ranges as well.
			m_radioStdNONE.Add(Name_RangePeakThreshold00, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold01, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold02, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold03, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold04, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold05, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold06, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold07, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold08, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold09, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold10, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold11, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold12, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold13, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold14, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold15, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold16, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold17, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold18, -90.0);
			m_radioStdNONE.Add(Name_RangePeakThreshold19, -90.0);

			// The first detector is Peak for every NONE range. Values are stored as boxed enum
			// members of Detector1Selection, so a reader must cast them back to that enum type
			// rather than to another enum or to int directly.
			m_radioStdNONE.Add(Name_RangeDetector1_00, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_01, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_02, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_03, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_04, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_05, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_06, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_07, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_08, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_09, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_10, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_11, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_12, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_13, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_14, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_15, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_16, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_17, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_18, Detector1Selection.Peak);
			m_radioStdNONE.Add(Name_RangeDetector1_19, Detector1Selection.Peak);

			// The second detector is Off for every NONE range; it is stored as a
			// Detector2Selection member, a separate enum from the first detector, so the two key
			// groups cannot share a cast.
			m_radioStdNONE.Add(Name_RangeDetector2_00, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_01, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_02, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_03, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_04, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_05, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_06, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_07, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_08, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_09, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_10, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_11, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_12, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_13, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_14, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_15, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_16, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_17, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_18, Detector2Selection.Off);
			m_radioStdNONE.Add(Name_RangeDetector2_19, Detector2Selection.Off);

			// Point counts are 601 for every NONE range. The literal is an int, so the boxed value
			// must be unboxed as int; unboxing it straight to double or long throws
			// InvalidCastException. The NONE table has no PointsMode entries.
			m_radioStdNONE.Add(Name_RangePoints00, 601);
			m_radioStdNONE.Add(Name_RangePoints01, 601);
			m_radioStdNONE.Add(Name_RangePoints02, 601);
			m_radioStdNONE.Add(Name_RangePoints03, 601);
			m_radioStdNONE.Add(Name_RangePoints04, 601);
			m_radioStdNONE.Add(Name_RangePoints05, 601);
			m_radioStdNONE.Add(Name_RangePoints06, 601);
			m_radioStdNONE.Add(Name_RangePoints07, 601);
			m_radioStdNONE.Add(Name_RangePoints08, 601);
			m_radioStdNONE.Add(Name_RangePoints09, 601);
			m_radioStdNONE.Add(Name_RangePoints10, 601);
			m_radioStdNONE.Add(Name_RangePoints11, 601);
			m_radioStdNONE.Add(Name_RangePoints12, 601);
			m_radioStdNONE.Add(Name_RangePoints13, 601);
			m_radioStdNONE.Add(Name_RangePoints14, 601);
			m_radioStdNONE.Add(Name_RangePoints15, 601);
			m_radioStdNONE.Add(Name_RangePoints16, 601);
			m_radioStdNONE.Add(Name_RangePoints17, 601);
			m_radioStdNONE.Add(Name_RangePoints18, 601);
			m_radioStdNONE.Add(Name_RangePoints19, 601);

			// UWB table: ranges 00 to 09 are switched on and ranges 10 to 19 are off, twice as
			// many active ranges as the NONE table.
			m_radioStdUWB.Add(Name_RangeState00, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState01, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState02, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState03, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState04, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState05, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState06, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState07, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState08, true); // Turn on the range
			m_radioStdUWB.Add(Name_RangeState09, true); // Turn on the range
			// UWB ranges 10 to 19 are off; they still get entries in every key group except ResBw
			// and Points, where only some ranges are covered.
			m_radioStdUWB.Add(Name_RangeState10, false);
			m_radioStdUWB.Add(Name_RangeState11, false);
			m_radioStdUWB.Add(Name_RangeState12, false);
			m_radioStdUWB.Add(Name_RangeState13, false);
			m_radioStdUWB.Add(Name_RangeState14, false);
			m_radioStdUWB.Add(Name_RangeState15, false);
			m_radioStdUWB.Add(Name_RangeState16, false);
			m_radioStdUWB.Add(Name_RangeState17, false);
			m_radioStdUWB.Add(Name_RangeState18, false);
			m_radioStdUWB.Add(Name_RangeState19, false);

			// UWB start frequencies. Range 00 runs from 960e6 to 1610e6, which contains ranges 01
			// through 04 entirely, so the active ranges overlap instead of tiling the band.
			m_radioStdUWB.Add(Name_RangeStartFrequency00, 960e6);
			// Ranges 01 and 02 are back to back: 1164e6 to 1202e6 and 1202e6 to 1240e6, each 38e6
			// wide, with the stop of 01 equal to the start of 02.
			m_radioStdUWB.Add(Name_RangeStartFrequency01, 1164e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency02, 1202e6);
			// Ranges 03 and 04 are also back to back: 1559e6 to 1584.5e6 and 1584.5e6 to 1610e6,
			// each 25.5e6 wide, and range 04 ends where range 00 ends.
			m_radioStdUWB.Add(Name_RangeStartFrequency03, 1559e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency04, 1584.5e6);
			// Ranges 05 to 09 form an unbroken chain in which each start equals the previous stop:
			// 1610e6, 1990e6, 3100e6, 6850e6, 10600e6, ending at 13000e6.
			m_radioStdUWB.Add(Name_RangeStartFrequency05, 1610e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency06, 1990e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency07, 3100e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency08, 6850e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency09, 10600e6);
			// The disabled UWB ranges 10 to 19 use the same 1500e6 start and 2500e6 stop as the
			// disabled ranges of the NONE table.
			m_radioStdUWB.Add(Name_RangeStartFrequency10, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency11, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency12, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency13, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency14, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency15, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency16, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency17, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency18, 1500e6);
			m_radioStdUWB.Add(Name_RangeStartFrequency19, 1500e6);

			// UWB stop frequencies, paired by suffix with the starts above. Range 05 stops at
			// 1990e6, which is the start of range 06, and so on through range 09.
			m_radioStdUWB.Add(Name_RangeStopFrequency00, 1610e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency01, 1202e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency02, 1240e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency03, 1584.5e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency04, 1610e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency05, 1990e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency06, 3100e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency07, 6850e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency08, 10600e6);
			// Range 09 covers 10600e6 to 13000e6, a width of 2400e6 and the highest stop in the
			// UWB table; the FCC15 table ends its range 09 at the same 13000e6.
			m_radioStdUWB.Add(Name_RangeStopFrequency09, 13000e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency10, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency11, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency12, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency13, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency14, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency15, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency16, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency17, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency18, 2500e6);
			m_radioStdUWB.Add(Name_RangeStopFrequency19, 2500e6);

			// UWB center frequencies are derived from this table's own start and stop entries,
			// added just above, so editing a start or stop literal also changes the derived
			// center. For range 01 the inputs are 1164e6 and 1202e6.
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 0), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 1), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 2), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 3), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 4), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 5), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 6), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 7), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 8), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 9), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 10), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 11), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 12), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 13), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 14), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 15), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 16), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 17), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 18), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeCenterFrequency, 19), CalculateCenterFreq(m_radioStdUWB, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// UWB spans are derived from the same start and stop pairs; for range 07 the inputs
			// are 3100e6 and 6850e6, values 3750e6 apart.
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 0), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 1), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 2), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 3), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 4), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 5), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 6), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 7), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 8), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 9), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 10), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 11), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 12), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 13), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 14), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 15), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 16), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 17), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 18), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdUWB.Add( CreateKeyName(Name_RangeSpan, 19), CalculateSpan(m_radioStdUWB, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// UWB explicit resolution bandwidths cover ranges 00 to 09, the ten active ranges,
			// matching the ten ResBwMode entries set false below. Range 00, 650e6 wide, gets 1e6.
			m_radioStdUWB.Add(Name_RangeResBw00, 1e6);
			// The narrow ranges 01 to 04, each 38e6 or 25.5e6 wide, get 10e3, a hundredth of the
			// 1e6 used for range 00 and ranges 05 to 09.
			m_radioStdUWB.Add(Name_RangeResBw01, 10e3);
			m_radioStdUWB.Add(Name_RangeResBw02, 10e3);
			m_radioStdUWB.Add(Name_RangeResBw03, 10e3);
			m_radioStdUWB.Add(Name_RangeResBw04, 10e3);
			// Ranges 05 to 09 go back to 1e6; together with range 00 that makes six ranges at 1e6
			// and four at 10e3.
			m_radioStdUWB.Add(Name_RangeResBw05, 1e6);
			m_radioStdUWB.Add(Name_RangeResBw06, 1e6);
			m_radioStdUWB.Add(Name_RangeResBw07, 1e6);
			m_radioStdUWB.Add(Name_RangeResBw08, 1e6);
			m_radioStdUWB.Add(Name_RangeResBw09, 1e6);

			// ResBwMode is false for all ten UWB ranges that have an explicit ResBw value above,
			// keeping the same pairing seen in the NONE table.
			m_radioStdUWB.Add(Name_RangeResBwMode00, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode01, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode02, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode03, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode04, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode05, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode06, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode07, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode08, false); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode09, false); // Set ResBW for the range
			// ResBwMode is true for UWB ranges 10 to 19, which have no ResBw entry in this table.
			m_radioStdUWB.Add(Name_RangeResBwMode10, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode11, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode12, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode13, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode14, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode15, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode16, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode17, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode18, true); // Set ResBW for the range
			m_radioStdUWB.Add(Name_RangeResBwMode19, true); // Set ResBW for the range

			// VideoBwMode is true for every UWB range, the same as in the NONE table.
			m_radioStdUWB.Add(Name_RangeVideoBwMode00, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode01, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode02, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode03, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode04, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode05, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode06, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode07, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode08, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode09, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode10, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode11, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode12, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode13, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode14, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode15, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode16, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode17, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode18, true); // Set VideoBW for the range
			m_radioStdUWB.Add(Name_RangeVideoBwMode19, true); // Set VideoBW for the range

			// SweepTimeMode is true for every UWB range.
			m_radioStdUWB.Add(Name_RangeSweepTimeMode00, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode01, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode02, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode03, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode04, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode05, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode06, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode07, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode08, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode09, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode10, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode11, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode12, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode13, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode14, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode15, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode16, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode17, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode18, true); // Set SweepTime for the range
			m_radioStdUWB.Add(Name_RangeSweepTimeMode19, true); // Set SweepTime for the range

			// LimitMode is true for all twenty UWB ranges; each range also has identical start and
			// stop limits below.
			m_radioStdUWB.Add(Name_RangeLimitMode00, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode01, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode02, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode03, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode04, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode05, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode06, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode07, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode08, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode09, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode10, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode11, true);
			m_radioStdUWB.Add(Name_RangeLimitMode12, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode13, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode14, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode15, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode16, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode17, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode18, true); 
			m_radioStdUWB.Add(Name_RangeLimitMode19, true); 

			// UWB start limits differ by range: -75.3 for range 00, -85.3 for ranges 01 to 04,
			// then -53.3, -51.3, -41.3, -41.3 and -51.3 for ranges 05 to 09. Disabled ranges 10 to
			// 19 keep -50.0.
			m_radioStdUWB.Add(Name_RangeStartLimit00, -75.3);
			m_radioStdUWB.Add(Name_RangeStartLimit01, -85.3);
			m_radioStdUWB.Add(Name_RangeStartLimit02, -85.3);
			m_radioStdUWB.Add(Name_RangeStartLimit03, -85.3);
			m_radioStdUWB.Add(Name_RangeStartLimit04, -85.3);
			// The chained ranges 05 to 09 each get their own level; ranges 07 and 08, spanning
			// 3100e6 to 10600e6, share the highest value, -41.3.
			m_radioStdUWB.Add(Name_RangeStartLimit05, -53.3);
			m_radioStdUWB.Add(Name_RangeStartLimit06, -51.3);
			m_radioStdUWB.Add(Name_RangeStartLimit07, -41.3);
			m_radioStdUWB.Add(Name_RangeStartLimit08, -41.3);
			m_radioStdUWB.Add(Name_RangeStartLimit09, -51.3);
			m_radioStdUWB.Add(Name_RangeStartLimit10, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit11, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit12, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit13, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit14, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit15, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit16, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit17, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit18, -50.0);
			m_radioStdUWB.Add(Name_RangeStartLimit19, -50.0);

			// UWB stop limits repeat the start limits range for range, so each range has one flat
			// level; changing only the start value would make a range's two ends disagree.
			m_radioStdUWB.Add(Name_RangeStopLimit00, -75.3);
			m_radioStdUWB.Add(Name_RangeStopLimit01, -85.3);
			m_radioStdUWB.Add(Name_RangeStopLimit02, -85.3);
			m_radioStdUWB.Add(Name_RangeStopLimit03, -85.3);
			m_radioStdUWB.Add(Name_RangeStopLimit04, -85.3);
			m_radioStdUWB.Add(Name_RangeStopLimit05, -53.3);
			m_radioStdUWB.Add(Name_RangeStopLimit06, -51.3);
			m_radioStdUWB.Add(Name_RangeStopLimit07, -41.3);
			m_radioStdUWB.Add(Name_RangeStopLimit08, -41.3);
			m_radioStdUWB.Add(Name_RangeStopLimit09, -51.3);
			m_radioStdUWB.Add(Name_RangeStopLimit10, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit11, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit12, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit13, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit14, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit15, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit16, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit17, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit18, -50.0);
			m_radioStdUWB.Add(Name_RangeStopLimit19, -50.0);

			// Peak excursion stays 6.0 for all UWB ranges, identical to the other tables.
			m_radioStdUWB.Add(Name_RangePeakExcursion00, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion01, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion02, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion03, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion04, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion05, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion06, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion07, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion08, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion09, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion10, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion11, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion12, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion13, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion14, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion15, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion16, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion17, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion18, 6.0);
			m_radioStdUWB.Add(Name_RangePeakExcursion19, 6.0);

			// Peak threshold stays -90.0 for all UWB ranges.
			m_radioStdUWB.Add(Name_RangePeakThreshold00, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold01, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold02, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold03, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold04, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold05, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold06, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold07, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold08, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold09, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold10, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold11, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold12, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold13, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold14, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold15, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold16, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold17, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold18, -90.0);
			m_radioStdUWB.Add(Name_RangePeakThreshold19, -90.0);

			// The first detector is Average for the ten active UWB ranges 00 to 09, unlike the
			// NONE table where it is always Peak.
			m_radioStdUWB.Add(Name_RangeDetector1_00, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_01, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_02, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_03, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_04, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_05, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_06, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_07, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_08, Detector1Selection.Average);
			m_radioStdUWB.Add(Name_RangeDetector1_09, Detector1Selection.Average);
			// Disabled UWB ranges 10 to 19 fall back to Peak for the first detector, matching the
			// NONE table's setting.
			m_radioStdUWB.Add(Name_RangeDetector1_10, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_11, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_12, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_13, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_14, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_15, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_16, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_17, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_18, Detector1Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector1_19, Detector1Selection.Peak);

			// The second detector is Peak for UWB ranges 00 to 09, so each active range pairs an
			// Average first detector with a Peak second detector; the other tables never turn the
			// second detector on.
			m_radioStdUWB.Add(Name_RangeDetector2_00, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_01, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_02, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_03, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_04, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_05, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_06, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_07, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_08, Detector2Selection.Peak);
			m_radioStdUWB.Add(Name_RangeDetector2_09, Detector2Selection.Peak);
			// The second detector is Off for UWB ranges 10 to 19.
			m_radioStdUWB.Add(Name_RangeDetector2_10, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_11, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_12, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_13, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_14, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_15, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_16, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_17, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_18, Detector2Selection.Off);
			m_radioStdUWB.Add(Name_RangeDetector2_19, Detector2Selection.Off);

			// UWB point counts exist only for ranges 10 to 19. These are exactly the ranges whose
			// PointsMode below is false; ranges 00 to 09 have no Points key in this table.
			m_radioStdUWB.Add(Name_RangePoints10, 601);
			m_radioStdUWB.Add(Name_RangePoints11, 601);
			m_radioStdUWB.Add(Name_RangePoints12, 601);
			m_radioStdUWB.Add(Name_RangePoints13, 601);
			m_radioStdUWB.Add(Name_RangePoints14, 601);
			m_radioStdUWB.Add(Name_RangePoints15, 601);
			m_radioStdUWB.Add(Name_RangePoints16, 601);
			m_radioStdUWB.Add(Name_RangePoints17, 601);
			m_radioStdUWB.Add(Name_RangePoints18, 601);
			m_radioStdUWB.Add(Name_RangePoints19, 601);

			// PointsMode is true for UWB ranges 00 to 09, the ranges with no explicit point count,
			// mirroring the ResBw and ResBwMode pairing. Only the UWB table contains PointsMode
			// keys.
			m_radioStdUWB.Add(Name_RangePointsMode00, true);
			m_radioStdUWB.Add(Name_RangePointsMode01, true);
			m_radioStdUWB.Add(Name_RangePointsMode02, true);
			m_radioStdUWB.Add(Name_RangePointsMode03, true);
			m_radioStdUWB.Add(Name_RangePointsMode04, true);
			m_radioStdUWB.Add(Name_RangePointsMode05, true);
			m_radioStdUWB.Add(Name_RangePointsMode06, true);
			m_radioStdUWB.Add(Name_RangePointsMode07, true);
			m_radioStdUWB.Add(Name_RangePointsMode08, true);
			m_radioStdUWB.Add(Name_RangePointsMode09, true);
			// PointsMode is false for UWB ranges 10 to 19, each of which has a Points value of 601
			// above.
			m_radioStdUWB.Add(Name_RangePointsMode10, false);
			m_radioStdUWB.Add(Name_RangePointsMode11, false);
			m_radioStdUWB.Add(Name_RangePointsMode12, false);
			m_radioStdUWB.Add(Name_RangePointsMode13, false);
			m_radioStdUWB.Add(Name_RangePointsMode14, false);
			m_radioStdUWB.Add(Name_RangePointsMode15, false);
			m_radioStdUWB.Add(Name_RangePointsMode16, false);
			m_radioStdUWB.Add(Name_RangePointsMode17, false);
			m_radioStdUWB.Add(Name_RangePointsMode18, false);
			m_radioStdUWB.Add(Name_RangePointsMode19, false);

			// FCC15 table: ranges 00 to 09 are on and 10 to 19 off, the same split as the UWB
			// table.
			m_radioStdFCC15.Add(Name_RangeState00, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState01, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState02, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState03, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState04, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState05, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState06, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState07, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState08, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState09, true); // Turn on the range
			m_radioStdFCC15.Add(Name_RangeState10, false);
			m_radioStdFCC15.Add(Name_RangeState11, false);
			m_radioStdFCC15.Add(Name_RangeState12, false);
			m_radioStdFCC15.Add(Name_RangeState13, false);
			m_radioStdFCC15.Add(Name_RangeState14, false);
			m_radioStdFCC15.Add(Name_RangeState15, false);
			m_radioStdFCC15.Add(Name_RangeState16, false);
			m_radioStdFCC15.Add(Name_RangeState17, false);
			m_radioStdFCC15.Add(Name_RangeState18, false);
			m_radioStdFCC15.Add(Name_RangeState19, false);

			// FCC15 start frequencies tile the band without gaps or overlaps: each start equals
			// the stop of the previous range, from 9e3 up through 1000e6. For example range 00
			// runs 9e3 to 90e3 and range 01 runs 90e3 to 110e3.
			m_radioStdFCC15.Add(Name_RangeStartFrequency00, 9e3);
			m_radioStdFCC15.Add(Name_RangeStartFrequency01, 90e3);
			m_radioStdFCC15.Add(Name_RangeStartFrequency02, 110e3);
			m_radioStdFCC15.Add(Name_RangeStartFrequency03, 490e3);
			// Range 04 starts at 1705e3, the stop of range 03, and runs to 30e6, a width of
			// 28.295e6; range 05 then starts at that same 30e6.
			m_radioStdFCC15.Add(Name_RangeStartFrequency04, 1705e3);
			m_radioStdFCC15.Add(Name_RangeStartFrequency05, 30e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency06, 88e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency07, 216e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency08, 960e6);
			// Range 09 starts at 1000e6, which equals the 1e9 stop of range 08, so the chain stays
			// unbroken up to the final stop of 13000e6.
			m_radioStdFCC15.Add(Name_RangeStartFrequency09, 1000e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency10, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency11, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency12, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency13, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency14, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency15, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency16, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency17, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency18, 1500e6);
			m_radioStdFCC15.Add(Name_RangeStartFrequency19, 1500e6);

			// FCC15 stop frequencies, paired by suffix with the starts above. Widths grow from
			// 81e3 for range 00 and 20e3 for range 01 up to 12000e6 for range 09.
			m_radioStdFCC15.Add(Name_RangeStopFrequency00, 90e3);
			m_radioStdFCC15.Add(Name_RangeStopFrequency01, 110e3);
			m_radioStdFCC15.Add(Name_RangeStopFrequency02, 490e3);
			m_radioStdFCC15.Add(Name_RangeStopFrequency03, 1705e3);
			m_radioStdFCC15.Add(Name_RangeStopFrequency04, 30e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency05, 88e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency06, 216e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency07, 960e6);
			// 1e9 and 1000e6 are the same double value, so range 08 ends exactly where range 09
			// begins even though the literals are written differently.
			m_radioStdFCC15.Add(Name_RangeStopFrequency08, 1e9);
			m_radioStdFCC15.Add(Name_RangeStopFrequency09, 13000e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency10, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency11, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency12, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency13, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency14, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency15, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency16, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency17, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency18, 2500e6);
			m_radioStdFCC15.Add(Name_RangeStopFrequency19, 2500e6);

			// FCC15 center frequencies are derived from the start and stop entries above; for
			// range 00 the inputs are 9e3 and 90e3, and for range 09 they are 1000e6 and 13000e6.
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 0), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 1), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 2), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 3), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 4), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 5), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 6), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 7), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 8), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 9), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 10), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 11), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 12), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 13), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 14), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 15), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 16), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 17), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 18), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeCenterFrequency, 19), CalculateCenterFreq(m_radioStdFCC15, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// FCC15 spans come from the same pairs; for range 08 the inputs are 960e6 and 1e9,
			// values 40e6 apart.
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 0), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency00, Name_RangeStopFrequency00));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 1), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency01, Name_RangeStopFrequency01));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 2), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency02, Name_RangeStopFrequency02));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 3), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency03, Name_RangeStopFrequency03));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 4), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency04, Name_RangeStopFrequency04));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 5), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency05, Name_RangeStopFrequency05));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 6), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency06, Name_RangeStopFrequency06));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 7), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency07, Name_RangeStopFrequency07));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 8), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency08, Name_RangeStopFrequency08));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 9), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency09, Name_RangeStopFrequency09));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 10), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency10, Name_RangeStopFrequency10));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 11), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency11, Name_RangeStopFrequency11));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 12), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency12, Name_RangeStopFrequency12));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 13), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency13, Name_RangeStopFrequency13));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 14), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency14, Name_RangeStopFrequency14));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 15), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency15, Name_RangeStopFrequency15));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 16), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency16, Name_RangeStopFrequency16));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 17), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency17, Name_RangeStopFrequency17));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 18), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency18, Name_RangeStopFrequency18));
			m_radioStdFCC15.Add( CreateKeyName(Name_RangeSpan, 19), CalculateSpan(m_radioStdFCC15, Name_RangeStartFrequency19, Name_RangeStopFrequency19));

			// ResBwMode is true for every FCC15 range, and the FCC15 table stores no ResBw values
			// at all, continuing the rule that only ranges with a false mode get an explicit
			// bandwidth.
			m_radioStdFCC15.Add(Name_RangeResBwMode00, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode01, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode02, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode03, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode04, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode05, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode06, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode07, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode08, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode09, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode10, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode11, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode12, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode13, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode14, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode15, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode16, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode17, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode18, true); // Set ResBW for the range
			m_radioStdFCC15.Add(Name_RangeResBwMode19, true); // Set ResBW for the range

			// VideoBwMode is true for every FCC15 range, as in the other two tables.
			m_radioStdFCC15.Add(Name_RangeVideoBwMode00, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode01, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode02, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode03, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode04, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode05, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode06, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode07, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode08, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode09, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode10, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode11, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode12, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode13, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode14, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode15, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode16, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode17, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode18, true); // Set VideoBW for the range
			m_radioStdFCC15.Add(Name_RangeVideoBwMode19, true); // Set VideoBW for the range

			// SweepTimeMode is true for every FCC15 range, as in the other two tables.
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode00, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode01, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode02, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode03, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode04, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode05, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode06, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode07, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode08, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode09, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode10, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode11, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode12, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode13, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode14, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode15, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode16, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode17, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode18, true); // Set SweepTime for the range
			m_radioStdFCC15.Add(Name_RangeSweepTimeMode19, true); // Set SweepTime for the range

			// LimitMode is false for FCC15 ranges 00 to 03. These are the only ranges in any of
			// the three tables whose start and stop limits below differ.
			m_radioStdFCC15.Add(Name_RangeLimitMode00, false);
			m_radioStdFCC15.Add(Name_RangeLimitMode01, false);
			m_radioStdFCC15.Add(Name_RangeLimitMode02, false);
			m_radioStdFCC15.Add(Name_RangeLimitMode03, false);
			// LimitMode turns true from range 04 on, the first FCC15 range whose start and stop
			// limits are equal.
			m_radioStdFCC15.Add(Name_RangeLimitMode04, true);
			m_radioStdFCC15.Add(Name_RangeLimitMode05, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode06, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode07, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode08, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode09, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode10, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode11, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode12, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode13, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode14, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode15, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode16, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode17, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode18, true); 
			m_radioStdFCC15.Add(Name_RangeLimitMode19, true); 

			// FCC15 start limits. For the first three ranges each start equals the previous
			// range's stop: range 00 stops at -78.47 and range 01 starts there, range 01 stops at
			// -80.21 and range 02 starts there.
			m_radioStdFCC15.Add(Name_RangeStartLimit00, -58.47);
			m_radioStdFCC15.Add(Name_RangeStartLimit01, -78.47);
			m_radioStdFCC15.Add(Name_RangeStartLimit02, -80.21);
			// Range 03 starts at -73.19, which does not continue from range 02's stop of -93.19,
			// so the limit line steps up by 20 at the 490e3 boundary.
			m_radioStdFCC15.Add(Name_RangeStartLimit03, -73.19);
			m_radioStdFCC15.Add(Name_RangeStartLimit04, -77.48);
			// From range 04 the start limits are single values per range: -77.48, -66.99, -63.47,
			// -60.97, then -53.01 for both ranges 08 and 09.
			m_radioStdFCC15.Add(Name_RangeStartLimit05, -66.99);
			m_radioStdFCC15.Add(Name_RangeStartLimit06, -63.47);
			m_radioStdFCC15.Add(Name_RangeStartLimit07, -60.97);
			m_radioStdFCC15.Add(Name_RangeStartLimit08, -53.01);
			m_radioStdFCC15.Add(Name_RangeStartLimit09, -53.01);
			m_radioStdFCC15.Add(Name_RangeStartLimit10, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit11, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit12, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit13, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit14, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit15, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit16, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit17, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit18, -50.0);
			m_radioStdFCC15.Add(Name_RangeStartLimit19, -50.0);

			// FCC15 stop limits. Range 00 falls from -58.47 at its start to -78.47 at its stop, a
			// drop of 20 across 9e3 to 90e3; range 02 falls by 12.98 and range 03 by 10.83.
			m_radioStdFCC15.Add(Name_RangeStopLimit00, -78.47);
			m_radioStdFCC15.Add(Name_RangeStopLimit01, -80.21);
			m_radioStdFCC15.Add(Name_RangeStopLimit02, -93.19);
			m_radioStdFCC15.Add(Name_RangeStopLimit03, -84.02);
			// From range 04 on each stop limit equals the start limit of the same range, giving
			// flat levels like those in the NONE and UWB tables.
			m_radioStdFCC15.Add(Name_RangeStopLimit04, -77.48);
			m_radioStdFCC15.Add(Name_RangeStopLimit05, -66.99);
			m_radioStdFCC15.Add(Name_RangeStopLimit06, -63.47);
			m_radioStdFCC15.Add(Name_RangeStopLimit07, -60.97);
			m_radioStdFCC15.Add(Name_RangeStopLimit08, -53.01);
			m_radioStdFCC15.Add(Name_RangeStopLimit09, -53.01);
			m_radioStdFCC15.Add(Name_RangeStopLimit10, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit11, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit12, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit13, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit14, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit15, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit16, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit17, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit18, -50.0);
			m_radioStdFCC15.Add(Name_RangeStopLimit19, -50.0);

			// Peak excursion is 6.0 for all FCC15 ranges, unchanged across all three tables.
			m_radioStdFCC15.Add(Name_RangePeakExcursion00, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion01, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion02, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion03, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion04, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion05, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion06, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion07, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion08, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion09, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion10, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion11, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion12, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion13, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion14, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion15, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion16, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion17, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion18, 6.0);
			m_radioStdFCC15.Add(Name_RangePeakExcursion19, 6.0);

			// Peak threshold is -90.0 for all FCC15 ranges, unchanged across all three tables.
			m_radioStdFCC15.Add(Name_RangePeakThreshold00, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold01, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold02, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold03, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold04, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold05, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold06, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold07, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold08, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold09, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold10, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold11, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold12, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold13, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold14, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold15, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold16, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold17, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold18, -90.0);
			m_radioStdFCC15.Add(Name_RangePeakThreshold19, -90.0);

			// The first detector alternates in the FCC15 table: Average for ranges 00, 02 and 09,
			// Peak for ranges 01 and 03 to 08.
			m_radioStdFCC15.Add(Name_RangeDetector1_00, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_01, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_02, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_03, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_04, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_05, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_06, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_07, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_08, Detector1Selection.Peak);
			m_radioStdFCC15.Add(Name_RangeDetector1_09, Detector1Selection.Average);
			// Disabled FCC15 ranges 10 to 19 use Average for the first detector, whereas the
			// disabled ranges of the NONE and UWB tables use Peak.
			m_radioStdFCC15.Add(Name_RangeDetector1_10, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_11, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_12, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_13, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_14, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_15, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_16, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_17, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_18, Detector1Selection.Average);
			m_radioStdFCC15.Add(Name_RangeDetector1_19, Detector1Selection.Average);

			// The second detector is Off for every FCC15 range, as in the NONE table.
			m_radioStdFCC15.Add(Name_RangeDetector2_00, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_01, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_02, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_03, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_04, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_05, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_06, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_07, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_08, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_09, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_10, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_11, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_12, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_13, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_14, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_15, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_16, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_17, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_18, Detector2Selection.Off);
			m_radioStdFCC15.Add(Name_RangeDetector2_19, Detector2Selection.Off);

			// Point counts are 601 for every FCC15 range, stored as boxed int like the NONE
			// table's values; this table has no PointsMode keys.
			m_radioStdFCC15.Add(Name_RangePoints00, 601);
			m_radioStdFCC15.Add(Name_RangePoints01, 601);
			m_radioStdFCC15.Add(Name_RangePoints02, 601);
			m_radioStdFCC15.Add(Name_RangePoints03, 601);
			m_radioStdFCC15.Add(Name_RangePoints04, 601);
			m_radioStdFCC15.Add(Name_RangePoints05, 601);
			m_radioStdFCC15.Add(Name_RangePoints06, 601);
			m_radioStdFCC15.Add(Name_RangePoints07, 601);
			m_radioStdFCC15.Add(Name_RangePoints08, 601);
			m_radioStdFCC15.Add(Name_RangePoints09, 601);
			m_radioStdFCC15.Add(Name_RangePoints10, 601);
			m_radioStdFCC15.Add(Name_RangePoints11, 601);
			m_radioStdFCC15.Add(Name_RangePoints12, 601);
			m_radioStdFCC15.Add(Name_RangePoints13, 601);
			m_radioStdFCC15.Add(Name_RangePoints14, 601);
			m_radioStdFCC15.Add(Name_RangePoints15, 601);
			m_radioStdFCC15.Add(Name_RangePoints16, 601);
			m_radioStdFCC15.Add(Name_RangePoints17, 601);
			m_radioStdFCC15.Add(Name_RangePoints18, 601);
			m_radioStdFCC15.Add(Name_RangePoints19, 601);
		}
	}
}
