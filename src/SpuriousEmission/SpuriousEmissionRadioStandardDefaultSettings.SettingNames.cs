/*
 * Builds, once per process, the fixed text names for this measurement's per-range settings. Each
 * name is the "SPUR." prefix, then the text of a member of SpuriousEmissionNameStrings, then an
 * underscore and a two-digit index from 00 to 19. Sixteen members get a full set of twenty indexed
 * names. Two more members get a single bare prefix that stops at the underscore. All names are
 * private static readonly strings set by field initializers, so they are computed while the type
 * initializes and never change afterwards. Every one of them reads MeasurementName, which is ready
 * only because it is declared above them.
 */
using System;

using BriroDor.Types;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Default settings for Spurious Emission measurement for a Radio Standard.
    /// </summary>
    public partial class SpuriousEmissionRadioStandardDefaultSettings
    {
        // Define the array name strings that will be used later in the setting name.

        private static readonly String MeasurementName            = "SPUR.";
        /// <summary>
        /// {0} receives MeasurementName and {1} receives RangeStateArray, with the literal _00
        /// after them. The result is "SPUR.", then that member's text, then "_00". No separator is
        /// written between the two placeholders; the dot comes from MeasurementName itself. This
        /// works only because MeasurementName is declared first, since static field initializers
        /// run top to bottom. Were it declared below, it would still be null here. String.Format
        /// writes a null argument as empty text, so every name would lose its prefix without any
        /// error.
        /// </summary>
        private static readonly String Name_RangeState00          = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray); 
        /// <summary>
        /// Each index is typed into its own format string rather than computed. The 01 in the field
        /// name and the _01 in the text agree only because both were written that way. If a copied
        /// initializer kept its old suffix, two fields would hold identical strings, and nothing at
        /// compile time would notice.
        /// </summary>
        private static readonly String Name_RangeState01          = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState02          = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState03          = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState04          = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        /// <summary>
        /// Being static readonly, this field can be assigned only by its initializer or a static
        /// constructor of the class, and any later assignment fails to compile. Strings are
        /// immutable, so the text built here stays the same for the life of the process.
        /// </summary>
        private static readonly String Name_RangeState05          = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState06          = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState07          = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState08          = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        /// <summary>
        /// Index 09 is the last single-digit index. The leading zero is part of the literal, so the
        /// name ends in _09, never _9, and it has the same length as the names for 10 to 19.
        /// </summary>
        private static readonly String Name_RangeState09          = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        /// <summary>
        /// The two-digit padding matters from here on. Under plain ordinal comparison _09 sorts
        /// before _10, matching the index order, whereas _9 would sort after _10. All twenty
        /// suffixes in every block have two digits, and all names in a block share the same prefix.
        /// Sorting a block's names by their text therefore keeps them in index order.
        /// </summary>
        private static readonly String Name_RangeState10          = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState11          = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState12          = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState13          = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        /// <summary>
        /// For index 14 the trace is MeasurementName, then the RangeStateArray text, then _14. What
        /// separates this name from its neighbours at 13 and 15 is only the last digit of the
        /// suffix.
        /// </summary>
        private static readonly String Name_RangeState14          = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState15          = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState16          = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState17          = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        private static readonly String Name_RangeState18          = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);
        /// <summary>
        /// Index 19 is the highest any initializer writes, so this block holds twenty names, 00 to
        /// 19. Every indexed block below repeats exactly these twenty suffixes, and no name carries
        /// _20 or above.
        /// </summary>
        private static readonly String Name_RangeState19          = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeStateArray);

        /// <summary>
        /// The start-frequency block follows the state block's pattern, with
        /// RangeStartFrequencyArray in {1}. A name here and the state name with the same index
        /// share the SPUR. prefix and the _nn suffix. They differ only in the middle text taken
        /// from SpuriousEmissionNameStrings.
        /// </summary>
        private static readonly String Name_RangeStartFrequency00 = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency01 = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency02 = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        /// <summary>
        /// These initializers run as part of the type's static initialization. The runtime
        /// completes that initialization before any static field of the class is read or an
        /// instance is created. By the time any code reads this field, it already holds its full
        /// text.
        /// </summary>
        private static readonly String Name_RangeStartFrequency03 = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency04 = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency05 = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency06 = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency07 = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency08 = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        /// <summary>
        /// Exactly two arguments follow the format string, matching {0} and {1}. A format that
        /// named {2} would throw FormatException while the type initializes. The runtime would then
        /// raise TypeInitializationException on first use of the class, and keep raising it,
        /// because a failed type initializer is not run again.
        /// </summary>
        private static readonly String Name_RangeStartFrequency09 = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency10 = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency11 = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency12 = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency13 = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency14 = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency15 = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency16 = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency17 = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        private static readonly String Name_RangeStartFrequency18 = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);
        /// <summary>
        /// With this initializer the start-frequency block also reaches index 19. Apart from
        /// sharing the _nn text, nothing in this class ties a start-frequency name to the
        /// stop-frequency name of the same index.
        /// </summary>
        private static readonly String Name_RangeStartFrequency19 = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeStartFrequencyArray);

        /// <summary>
        /// The stop-frequency block mirrors the start-frequency block one for one, with
        /// RangeStopFrequencyArray in {1}. Two indexed names can only be equal if both the member
        /// text and the index match. Every indexed name ends in exactly the three characters _nn,
        /// so equal full strings force equal suffixes and then equal middle parts.
        /// </summary>
        private static readonly String Name_RangeStopFrequency00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        /// <summary>
        /// The runtime runs a type's static initialization once, even when several threads touch
        /// the class at the same moment. Threads that arrive first together all see this name fully
        /// built, never half set.
        /// </summary>
        private static readonly String Name_RangeStopFrequency05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        private static readonly String Name_RangeStopFrequency18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);
        /// <summary>
        /// Twenty stop-frequency names end here. That makes sixty indexed names across the state,
        /// start and stop blocks, before the two unindexed prefixes that follow.
        /// </summary>
        private static readonly String Name_RangeStopFrequency19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeStopFrequencyArray);

        /// <summary>
        /// Unlike the blocks around it, this format ends in a bare underscore and has no index. The
        /// field holds SPUR., the RangeCenterFrequencyArray text and a trailing underscore, which
        /// is exactly the shape an indexed name has before its two digits. Only one field is built
        /// for this member, not twenty.
        /// </summary>
        private static readonly String Name_RangeCenterFrequency  = String.Format("{0}{1}_", MeasurementName, SpuriousEmissionNameStrings.RangeCenterFrequencyArray); 
        /// <summary>
        /// The span name is built the same way as the center-frequency name. It gives SPUR., the
        /// RangeSpanArray text and a trailing underscore with no digits. Appending, say, 05 to this
        /// string yields the same text that the indexed format "{0}{1}_05" would give for the same
        /// member.
        /// </summary>
        private static readonly String Name_RangeSpan  = String.Format("{0}{1}_", MeasurementName, SpuriousEmissionNameStrings.RangeSpanArray);

        /// <summary>
        /// From here the indexed pattern resumes with RangeResBwArray. String.Format runs once for
        /// each field, during type initialization. After that, reading the field returns the same
        /// string object every time, with no further formatting work.
        /// </summary>
        private static readonly String Name_RangeResBw00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray); 
        private static readonly String Name_RangeResBw01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        private static readonly String Name_RangeResBw18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);
        /// <summary>
        /// Index 19 closes the resolution-bandwidth block. The field name and the string suffix
        /// agree here as everywhere else, and that agreement is the only link between the field a
        /// caller picks and the index its text carries.
        /// </summary>
        private static readonly String Name_RangeResBw19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeResBwArray);

        /// <summary>
        /// The resolution-bandwidth-mode names use RangeResBwModeArray in {1}, a member separate
        /// from RangeResBwArray. Because prefix and suffix are identical, names at equal indexes in
        /// these two blocks are distinct exactly when those two member texts differ.
        /// </summary>
        private static readonly String Name_RangeResBwMode00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray); 
        private static readonly String Name_RangeResBwMode01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        /// <summary>
        /// Name_RangeResBwMode07 and Name_RangeResBw07 both end in _07. Picking the other of the
        /// two similar fields still yields a well-formed name, just one from a different block,
        /// because nothing here records which block a string came from.
        /// </summary>
        private static readonly String Name_RangeResBwMode07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);
        private static readonly String Name_RangeResBwMode19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeResBwModeArray);

        /// <summary>
        /// For index 00 the text is SPUR., the RangeVideoBwModeArray text and _00. The trailing two
        /// digits of each field name always equal the suffix in its format string, so
        /// Name_RangeVideoBwMode12 holds the _12 name.
        /// </summary>
        private static readonly String Name_RangeVideoBwMode00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray); 
        private static readonly String Name_RangeVideoBwMode01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);
        private static readonly String Name_RangeVideoBwMode19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeVideoBwModeArray);

        /// <summary>
        /// The sweep-time-mode names repeat the format with RangeSweepTimeModeArray. Every
        /// initializer reads only MeasurementName and a member of SpuriousEmissionNameStrings,
        /// never another Name_ field. These blocks could therefore be reordered among themselves
        /// without changing any value; only MeasurementName has to stay ahead of them.
        /// </summary>
        private static readonly String Name_RangeSweepTimeMode00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray); 
        private static readonly String Name_RangeSweepTimeMode01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
        private static readonly String Name_RangeSweepTimeMode19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeSweepTimeModeArray);

        /// <summary>
        /// Limit-mode names take RangeLimitModeArray for {1}. The prefix is a string field and the
        /// suffix is literal text, so culture settings cannot change either part of the names
        /// produced here.
        /// </summary>
        private static readonly String Name_RangeLimitMode00      = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray); 
        private static readonly String Name_RangeLimitMode01      = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode02      = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode03      = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode04      = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode05      = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode06      = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode07      = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode08      = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode09      = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode10      = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode11      = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode12      = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode13      = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode14      = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode15      = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode16      = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode17      = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode18      = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);
        private static readonly String Name_RangeLimitMode19      = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeLimitModeArray);

        /// <summary>
        /// The start-limit block builds its names from RangeStartLimitArray in the same way. For
        /// index 07 the result is SPUR., that member's text and _07, and Name_RangeStartLimit07
        /// holds it.
        /// </summary>
        private static readonly String Name_RangeStartLimit00     = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray); 
        private static readonly String Name_RangeStartLimit01     = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit02     = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit03     = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit04     = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit05     = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit06     = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit07     = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit08     = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit09     = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit10     = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit11     = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit12     = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit13     = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit14     = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit15     = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit16     = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit17     = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit18     = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);
        private static readonly String Name_RangeStartLimit19     = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeStartLimitArray);

        /// <summary>
        /// Stop-limit names line up with the start-limit names above only through the shared
        /// two-digit suffixes. Each stop-limit name differs from the start-limit name of the same
        /// index in the middle text alone: RangeStopLimitArray instead of RangeStartLimitArray.
        /// </summary>
        private static readonly String Name_RangeStopLimit00      = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray); 
        private static readonly String Name_RangeStopLimit01      = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit02      = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit03      = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit04      = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit05      = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit06      = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit07      = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit08      = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit09      = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit10      = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit11      = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit12      = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit13      = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit14      = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit15      = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit16      = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit17      = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit18      = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);
        private static readonly String Name_RangeStopLimit19      = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeStopLimitArray);

        /// <summary>
        /// Peak-excursion names use RangePeakExcursionArray. Each of these fields is private, so
        /// only code inside this class can read them, and the whole set is fixed once the type has
        /// initialized.
        /// </summary>
        private static readonly String Name_RangePeakExcursion00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray); 
        private static readonly String Name_RangePeakExcursion01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);
        private static readonly String Name_RangePeakExcursion19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangePeakExcursionArray);

        /// <summary>
        /// The peak-threshold block uses RangePeakThresholdArray in {1}. Its twenty names are laid
        /// out as in the other blocks, with index 00 giving SPUR., the member's text and _00.
        /// </summary>
        private static readonly String Name_RangePeakThreshold00  = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray); 
        private static readonly String Name_RangePeakThreshold01  = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold02  = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold03  = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold04  = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold05  = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold06  = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold07  = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold08  = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold09  = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold10  = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold11  = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold12  = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold13  = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold14  = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold15  = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold16  = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        private static readonly String Name_RangePeakThreshold17  = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        /// <summary>
        /// Index 18 of the peak-threshold block. The blank line after it is layout only, and the
        /// next field still belongs to this block.
        /// </summary>
        private static readonly String Name_RangePeakThreshold18  = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);
        
        /// <summary>
        /// Index 19 closes the peak-threshold block. Despite the blank line above it, the block
        /// holds exactly twenty names, 00 through 19.
        /// </summary>
        private static readonly String Name_RangePeakThreshold19  = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangePeakThresholdArray);

        /// <summary>
        /// The field names in this block carry an extra underscore, as in Name_RangeDetector1_00,
        /// but the string value does not. The format adds only the single underscore before the two
        /// digits. The text between SPUR. and _00 is exactly the RangeDetector1Array text, and the
        /// format writes no digit of its own there.
        /// </summary>
        private static readonly String Name_RangeDetector1_00     = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array); 
        private static readonly String Name_RangeDetector1_01     = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_02     = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_03     = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_04     = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_05     = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_06     = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_07     = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_08     = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_09     = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_10     = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_11     = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_12     = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_13     = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_14     = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_15     = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_16     = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_17     = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_18     = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);
        private static readonly String Name_RangeDetector1_19     = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeDetector1Array);

        /// <summary>
        /// The second detector block has the same form, with RangeDetector2Array in {1}. A name
        /// here and the first-detector name of the same index are distinct only if those two member
        /// texts differ.
        /// </summary>
        private static readonly String Name_RangeDetector2_00     = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array); 
        private static readonly String Name_RangeDetector2_01     = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_02     = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_03     = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_04     = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_05     = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_06     = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_07     = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_08     = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_09     = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_10     = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_11     = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_12     = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_13     = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_14     = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_15     = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_16     = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_17     = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_18     = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);
        private static readonly String Name_RangeDetector2_19     = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangeDetector2Array);

        /// <summary>
        /// RangePointsArray supplies the middle text of the points names. For index 19, at the end
        /// of this block, the text is SPUR., that member's text and _19.
        /// </summary>
        private static readonly String Name_RangePoints00         = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray); 
        private static readonly String Name_RangePoints01         = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints02         = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints03         = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints04         = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints05         = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints06         = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints07         = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints08         = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints09         = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints10         = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints11         = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints12         = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints13         = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints14         = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints15         = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints16         = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints17         = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints18         = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);
        private static readonly String Name_RangePoints19         = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangePointsArray);

        /// <summary>
        /// The points-mode block is the last set of indexed names, using RangePointsModeArray. Its
        /// suffixes run from 00 to 19, as in all fifteen indexed blocks above it.
        /// </summary>
        private static readonly String Name_RangePointsMode00     = String.Format("{0}{1}_00", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray); 
        private static readonly String Name_RangePointsMode01     = String.Format("{0}{1}_01", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode02     = String.Format("{0}{1}_02", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode03     = String.Format("{0}{1}_03", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode04     = String.Format("{0}{1}_04", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode05     = String.Format("{0}{1}_05", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode06     = String.Format("{0}{1}_06", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode07     = String.Format("{0}{1}_07", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode08     = String.Format("{0}{1}_08", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode09     = String.Format("{0}{1}_09", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode10     = String.Format("{0}{1}_10", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode11     = String.Format("{0}{1}_11", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode12     = String.Format("{0}{1}_12", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode13     = String.Format("{0}{1}_13", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode14     = String.Format("{0}{1}_14", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode15     = String.Format("{0}{1}_15", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode16     = String.Format("{0}{1}_16", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode17     = String.Format("{0}{1}_17", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        private static readonly String Name_RangePointsMode18     = String.Format("{0}{1}_18", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
        /// <summary>
        /// This is the 320th indexed name, twenty in each of sixteen blocks. Together with
        /// MeasurementName and the two unindexed prefixes, 323 string fields are initialized in
        /// this declaration, in the order they are written.
        /// </summary>
        private static readonly String Name_RangePointsMode19     = String.Format("{0}{1}_19", MeasurementName, SpuriousEmissionNameStrings.RangePointsModeArray);
    }
}
