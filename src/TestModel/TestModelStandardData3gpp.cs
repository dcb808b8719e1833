/*
 * Holds fixed OVSF code lists for the 3GPP downlink test models and maps a test-model enum value
 * to one of those lists, plus a count of how many leading entries apply. Each entry is built from
 * three values: a rate-like number (15000, 30000 or 240000), a code index and a modulation scheme.
 * There are two lookup methods, one for the general models and one for the HomeBS models. Both
 * select with an if/else chain, read no instance state, share only the static arrays and need no
 * call order. Several enum values share one array and differ only in the count returned, so the
 * order of entries inside the larger arrays decides which codes each count selects.
 */
using BriroDor.Vsa;

namespace BriroDor.Measurements.TestModel
{
    /// <summary>
    /// OVSF code tables for the 3GPP downlink test models.
    /// </summary>
    public class TestModelStandardData3gpp
    {
        /// <summary>
        /// Every member is static, so an instance carries no state; the tables and lookups are
        /// reached through the type name, and this constructor does nothing.
        /// </summary>
        public TestModelStandardData3gpp()
        {
        }

        #region OVSF Codes
        /// <summary>
        /// Entry order is a rule here: four common entries come first, then dedicated codes in
        /// groups of 16, 16 and 32, 68 entries in all. Taking the first 20, 36 or 68 entries gives
        /// the 16, 32 or 64 dedicated codes that ReferTestModelDownlink pairs with this array, so
        /// inserting or reordering a dedicated code shifts what the shorter counts pick up. The SF
        /// comments match 3,840,000 divided by the first argument: 3,840,000 / 30000 = 128, and by
        /// the same ratio the 15000 entries correspond to 256.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel1wSccpch = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,2,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,11,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,17,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,31,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,38,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,47,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,55,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,62,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,69,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,78,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,85,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,94,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,102,TestModelEntryModSchemeType.QPSK), // SF=128
            new OvsfCodeStruct3gppDownlink(30000,113,TestModelEntryModSchemeType.QPSK), // SF=128
            new OvsfCodeStruct3gppDownlink(30000,119,TestModelEntryModSchemeType.QPSK), // SF=128
            new OvsfCodeStruct3gppDownlink(30000,7,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,13,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,20,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,27,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,35,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,41,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,51,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,58,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,64,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,74,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,82,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,88,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,97,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,108,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,117,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,125,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,4,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,12,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,14,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,19,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,22,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,26,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,28,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,34,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,36,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,40,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,44,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,49,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,53,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,56,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,61,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,63,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,66,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,71,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,80,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,84,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,87,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,91,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,95,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,99,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,105,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,110,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,116,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,118,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,122,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,126,TestModelEntryModSchemeType.QPSK),  // SF=128
        };

        /// <summary>
        /// Four dedicated codes (2, 38, 78, 119), all taken from the first 16 dedicated codes of
        /// EntryTable3gppTestModel1wSccpch but not its first four, so a shorter count on that array
        /// could not produce them. ReferTestModelDownlinkHomeBS returns this array with a count of
        /// 8, its full length of 4 common plus 4 dedicated.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel1wSccpch4DpchHomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,2,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,38,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,78,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,119,TestModelEntryModSchemeType.QPSK),   // SF=128
        };

        /// <summary>
        /// Eight dedicated codes, again a non-prefix subset of the first 16 in
        /// EntryTable3gppTestModel1wSccpch; with the four common entries the array is 12 long,
        /// matching the count of 12 given for TM1w8DpchwSccpch.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel1wSccpch8DpchHomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,2,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,11,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,38,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,55,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,78,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,85,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,113,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,119,TestModelEntryModSchemeType.QPSK), // SF=128
        };

        /// <summary>
        /// Three dedicated codes at the 30000 value (24, 72, 120) follow the common four, 7 entries
        /// in all; ReferTestModelDownlink returns a count of 7, so every entry is used.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel2wSccpch = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,24,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,72,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,120,TestModelEntryModSchemeType.QPSK),  // SF=128
        };

        /// <summary>
        /// Dedicated entries here use 15000, unlike the 30000 in the TM1 table. The 32 dedicated
        /// codes form two groups of 16: a count of 20 takes the four common entries plus the first
        /// group (64 through 125), and a count of 36 takes the whole array.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel3wSccpch = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(15000,64,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,69,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,74,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,78,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,83,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,89,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,93,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,96,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,100,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,105,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,109,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,111,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,115,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,118,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,122,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,125,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,67,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,71,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,76,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,81,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,86,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,90,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,95,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,98,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,103,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,108,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,110,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,112,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,117,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,119,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,123,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,126,TestModelEntryModSchemeType.QPSK),
        };

        /// <summary>
        /// Four of the first 16 dedicated codes of EntryTable3gppTestModel3wSccpch (64, 89, 109,
        /// 125); 8 entries, matching the count returned for TM3w4DpchwSccpch.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel3wSccpch4DpchHomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(15000,64,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,89,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,109,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,125,TestModelEntryModSchemeType.QPSK),
        };

        /// <summary>
        /// Eight codes chosen from the first 16 dedicated codes of EntryTable3gppTestModel3wSccpch;
        /// with the common four that makes 12 entries, matching the count returned for
        /// TM3w8DpchwSccpch.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel3wSccpch8DpchHomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(15000,64,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,74,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,89,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,96,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,109,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,111,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,122,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,125,TestModelEntryModSchemeType.QPSK),
        };

        /// <summary>
        /// A single entry: code 1 only, with no code 0 entry, paired with a count of 1 for TM4.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel4 = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),       // P-CCPCH
        };

        /// <summary>
        /// Code 0 followed by code 1; the count for TM4wCpich is 2, so both are used.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel4wPcpich = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
        };

        /// <summary>
        /// Laid out as four common entries, 6 dedicated, 2 HS-SCCH, then 2 HS-PDSCH entries at
        /// 240000 with QAM16, 14 in total. The count of 14 for TM5Hspdsch2 covers the whole array,
        /// and the HS entries at the end are included only because the count equals the length.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel5wDpch6wHspdsch2 = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,82,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,90,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-PDSCH2
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM16),// SF=16
        };

        /// <summary>
        /// Its 14 dedicated codes begin with the same 6 as the Hspdsch2 array, followed by 8 more.
        /// With 4 common, 2 HS-SCCH and 4 HS-PDSCH entries (codes 4, 5, 12, 13 at 240000), the
        /// array has 24 entries, the count returned for TM5Hspdsch4. Because the HS entries sit
        /// after the dedicated ones, any smaller count would drop HS-PDSCH codes first.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel5wDpch14wHspdsch4 = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,82,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,90,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,5,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,11,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,17,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,27,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,64,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,72,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,86,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,94,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),   // SF=128
            // HS-PDSCH4
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM16),  // SF=16
            new OvsfCodeStruct3gppDownlink(240000,5,TestModelEntryModSchemeType.QAM16),  // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,13,TestModelEntryModSchemeType.QAM16), // SF=16
        };

        /// <summary>
        /// Holds 30 dedicated codes (the 14 of the Hspdsch4 array, then 16 more), 2 HS-SCCH entries
        /// and 8 HS-PDSCH entries, codes 4–7 and 12–15. That gives 4 + 30 + 2 + 8 = 44, the count
        /// returned for TM5Hspdsch8.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel5wDpch30wHspdsch8 = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,82,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,90,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,5,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,11,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,17,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,27,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,64,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,72,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,86,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,94,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,3,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,7,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,13,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,19,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,21,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,25,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,31,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,66,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,70,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,74,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,78,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,80,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,84,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,88,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,89,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,92,TestModelEntryModSchemeType.QPSK),   // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),   // SF=128
            // HS-PDSCH8
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,5,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,6,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,7,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM16),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,13,TestModelEntryModSchemeType.QAM16),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,14,TestModelEntryModSchemeType.QAM16),    // SF=16
            new OvsfCodeStruct3gppDownlink(240000,15,TestModelEntryModSchemeType.QAM16),    // SF=16
        };

        /// <summary>
        /// HomeBS variant with the first 4 dedicated codes of the TM5 arrays (15, 23, 68, 76), the
        /// same HS-SCCH pair, and HS-PDSCH codes 4, 5, 12 and 13 with QAM16. That gives 4 + 4 + 2 +
        /// 4 = 14 entries, the count returned for TM5Dpch4.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel5wDpch4wHspdsch4HomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-PDSCH4
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,5,TestModelEntryModSchemeType.QAM16), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM16),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,13,TestModelEntryModSchemeType.QAM16),// SF=16
        };

        /// <summary>
        /// Same codes and order as EntryTable3gppTestModel5wDpch30wHspdsch8; only the eight
        /// HS-PDSCH entries differ, using QAM64 instead of QAM16. Nothing links the two arrays, so
        /// a change to a shared code must be made in both. It has 44 entries and is returned with a
        /// count of 44 for TM6Hspdsch8.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel6wDpch30wHspdsch8 = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,82,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,90,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,5,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,11,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,17,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,27,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,64,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,72,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,86,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,94,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,3,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,7,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,13,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,19,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,21,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,25,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,31,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,66,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,70,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,74,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,78,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,80,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,84,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,88,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,89,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,92,TestModelEntryModSchemeType.QPSK),   // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),    // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),   // SF=128
            // HS-PDSCH8
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,5,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,6,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,7,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM64),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,13,TestModelEntryModSchemeType.QAM64),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,14,TestModelEntryModSchemeType.QAM64),    // SF=16
            new OvsfCodeStruct3gppDownlink(240000,15,TestModelEntryModSchemeType.QAM64),    // SF=16
        };

        /// <summary>
        /// Matches EntryTable3gppTestModel5wDpch4wHspdsch4HomeBS entry for entry, except that the
        /// four HS-PDSCH entries use QAM64; its 14 entries match the count for TM6Dpch4.
        /// </summary>
        public static readonly OvsfCodeStruct3gppDownlink[] EntryTable3gppTestModel6wDpch4wHspdsch4HomeBS = new OvsfCodeStruct3gppDownlink[] {
            new OvsfCodeStruct3gppDownlink(15000,0,TestModelEntryModSchemeType.QPSK),   // CPICH
            new OvsfCodeStruct3gppDownlink(15000,1,TestModelEntryModSchemeType.QPSK),   // P-CCPCH
            new OvsfCodeStruct3gppDownlink(15000,3,TestModelEntryModSchemeType.QPSK),
            new OvsfCodeStruct3gppDownlink(15000,16,TestModelEntryModSchemeType.QPSK),
            // Dedicated Channel
            new OvsfCodeStruct3gppDownlink(30000,15,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,23,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,68,TestModelEntryModSchemeType.QPSK),  // SF=128
            new OvsfCodeStruct3gppDownlink(30000,76,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-SCCH
            new OvsfCodeStruct3gppDownlink(30000,9,TestModelEntryModSchemeType.QPSK),   // SF=128
            new OvsfCodeStruct3gppDownlink(30000,29,TestModelEntryModSchemeType.QPSK),  // SF=128
            // HS-PDSCH4
            new OvsfCodeStruct3gppDownlink(240000,4,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,5,TestModelEntryModSchemeType.QAM64), // SF=16
            new OvsfCodeStruct3gppDownlink(240000,12,TestModelEntryModSchemeType.QAM64),// SF=16
            new OvsfCodeStruct3gppDownlink(240000,13,TestModelEntryModSchemeType.QAM64),// SF=16
        };
        #endregion

        /// <summary>
        /// Picks one of the static arrays by comparing testModelId against enum values in an
        /// if/else chain, and reports through totalChannelNumber how many leading entries belong to
        /// that model. The reference returned is the shared static array itself, so callers must
        /// only read it: overwriting an element changes every later lookup. For the TM1 and TM3
        /// models the count is smaller than the array; for example, TM1w16Dpch gets the 68-entry
        /// TM1 array with a count of 20.
        /// </summary>
        public static OvsfCodeStruct3gppDownlink[] ReferTestModelDownlink(TestModelConfig3GPPType testModelId, out int totalChannelNumber)
        {
            // C# requires every branch below to assign both this local and the out parameter
            // before the return, so a new branch that forgets either will not build.
            OvsfCodeStruct3gppDownlink[] table;

            // Each pair of enum values with and without wSccpch gets the same array and count, so
            // this method does not tell them apart; both include the four common entries.
            if (testModelId == TestModelConfig3GPPType.TM1w16Dpch || testModelId == TestModelConfig3GPPType.TM1w16DpchwSccpch)
            {
                // 4 common entries plus the first 16 dedicated codes: 4 + 16 = 20, ending at code
                // 119.
                totalChannelNumber = 20;
                // Three TM1 counts share this one array and rely on its 16/16/32 ordering.
                table = EntryTable3gppTestModel1wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM1w32Dpch || testModelId == TestModelConfig3GPPType.TM1w32DpchwSccpch)
            {
                // 4 + 16 + 16 = 36, ending at the last code of the second group of 16 (code 125).
                totalChannelNumber = 36;
                table = EntryTable3gppTestModel1wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM1w64Dpch || testModelId == TestModelConfig3GPPType.TM1w64DpchwSccpch)
            {
                // 4 + 64 = 68, the full length of EntryTable3gppTestModel1wSccpch.
                totalChannelNumber = 68;
                table = EntryTable3gppTestModel1wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM2 || testModelId == TestModelConfig3GPPType.TM2wSccpch)
            {
                // Equals the array length of 7, so all three dedicated codes are used.
                totalChannelNumber = 7;
                table = EntryTable3gppTestModel2wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM3w16Dpch || testModelId == TestModelConfig3GPPType.TM3w16DpchwSccpch)
            {
                // 4 + 16 = 20 from EntryTable3gppTestModel3wSccpch, ending at code 125, the last
                // code of the first group.
                totalChannelNumber = 20;
                table = EntryTable3gppTestModel3wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM3w32Dpch || testModelId == TestModelConfig3GPPType.TM3w32DpchwSccpch)
            {
                // 36 is the whole TM3 array: both groups of 16 dedicated codes.
                totalChannelNumber = 36;
                table = EntryTable3gppTestModel3wSccpch;
            }
            else if (testModelId == TestModelConfig3GPPType.TM4)
            {
                // TM4 uses only the single code 1 entry.
                totalChannelNumber = 1;
                table = EntryTable3gppTestModel4;
            }
            else if (testModelId == TestModelConfig3GPPType.TM4wCpich)
            {
                // Both entries, code 0 then code 1.
                totalChannelNumber = 2;
                table = EntryTable3gppTestModel4wPcpich;
            }
            else if (testModelId == TestModelConfig3GPPType.TM5Hspdsch2)
            {
                // The full array: 4 + 6 + 2 + 2 = 14.
                totalChannelNumber = 14;
                // Modulation comes from each entry: QPSK everywhere except the two QAM16 HS-PDSCH
                // entries.
                table = EntryTable3gppTestModel5wDpch6wHspdsch2;
            }
            else if (testModelId == TestModelConfig3GPPType.TM5Hspdsch4)
            {
                // 4 + 14 + 2 + 4 = 24, the full array.
                totalChannelNumber = 24;
                table = EntryTable3gppTestModel5wDpch14wHspdsch4;
            }
            else if (testModelId == TestModelConfig3GPPType.TM5Hspdsch8)
            {
                // 4 + 30 + 2 + 8 = 44, the full array.
                totalChannelNumber = 44;
                table = EntryTable3gppTestModel5wDpch30wHspdsch8;
            }
            else if (testModelId == TestModelConfig3GPPType.TM6Hspdsch8)
            {
                // The same 44 as TM5Hspdsch8; the two arrays differ only in HS-PDSCH modulation.
                totalChannelNumber = 44;
                // The eight HS-PDSCH entries of this array carry QAM64.
                table = EntryTable3gppTestModel6wDpch30wHspdsch8;
            }
            else
            {
                // Any enum value not matched above, HomeBS values included, lands here with no
                // error. 19 = 4 common entries + the first 15 dedicated codes of the TM1 array, so
                // the 19th entry is code 113 and code 119, the 16th dedicated code, is left out.
                totalChannelNumber = 19;
                // This is the same array as the TM1 branches, so the default still yields TM1
                // codes.
                table = EntryTable3gppTestModel1wSccpch;   // default
            }
            // Returned by reference; totalChannelNumber, not table.Length, says how many entries
            // apply.
            return table;
        }

        /// <summary>
        /// HomeBS counterpart of ReferTestModelDownlink, using the same if/else selection over the
        /// HomeBS enum values. Here each matched count equals its array's length, so every entry of
        /// the chosen array applies. Values it does not match fall to the same default as the
        /// general lookup: the TM1 array with a count of 19. As in the other method, the array
        /// returned is the shared static instance, not a copy.
        /// </summary>
        public static OvsfCodeStruct3gppDownlink[] ReferTestModelDownlinkHomeBS(TestModelConfig3GPPType testModelId, out int totalChannelNumber)
        {
            OvsfCodeStruct3gppDownlink[] table;
            // TM1 with 4 dedicated codes needs its own array because its codes (2, 38, 78, 119)
            // are not a prefix of the general TM1 array.
            if (testModelId == TestModelConfig3GPPType.TM1w4DpchwSccpch)
            {
                // 4 common + 4 dedicated = 8, the whole array.
                totalChannelNumber = 8;
                table = EntryTable3gppTestModel1wSccpch4DpchHomeBS;
            }
            else if (testModelId == TestModelConfig3GPPType.TM1w8DpchwSccpch)
            {
                // 4 + 8 = 12, the whole array.
                totalChannelNumber = 12;
                table = EntryTable3gppTestModel1wSccpch8DpchHomeBS;
            }
            else if (testModelId == TestModelConfig3GPPType.TM3w4DpchwSccpch)
            {
                // 4 common + 4 dedicated = 8, the whole array.
                totalChannelNumber = 8;
                table = EntryTable3gppTestModel3wSccpch4DpchHomeBS;
            }
            else if (testModelId == TestModelConfig3GPPType.TM3w8DpchwSccpch)
            {
                // 4 + 8 = 12, the whole array.
                totalChannelNumber = 12;
                table = EntryTable3gppTestModel3wSccpch8DpchHomeBS;
            }
            else if (testModelId == TestModelConfig3GPPType.TM5Dpch4)
            {
                // 4 common + 4 dedicated + 2 HS-SCCH + 4 HS-PDSCH = 14.
                totalChannelNumber = 14;
                // The HS-PDSCH entries in this array use QAM16.
                table = EntryTable3gppTestModel5wDpch4wHspdsch4HomeBS;
            }
            else if (testModelId == TestModelConfig3GPPType.TM6Dpch4)
            {
                // The same 14 as TM5Dpch4; only the HS-PDSCH modulation differs between the two
                // arrays.
                totalChannelNumber = 14;
                table = EntryTable3gppTestModel6wDpch4wHspdsch4HomeBS;
            }
            else
            {
                // Unmatched values, general models such as TM2 included, get the general TM1 array
                // with a count of 19 rather than an error, so passing a non-HomeBS value here does
                // not select that model's codes.
                totalChannelNumber = 19;
                // This is the general TM1 array, not one of the HomeBS arrays above.
                table = EntryTable3gppTestModel1wSccpch;   // default
            }
            // The shared static array; the count, not the length, bounds which entries apply.
            return table;
        }

    }
}
