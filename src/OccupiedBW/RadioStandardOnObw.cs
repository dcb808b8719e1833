/*
 * Builds a fixed set of occupied-bandwidth measurement settings, one table for each of 41 radio
 * standard and channel bandwidth combinations, keyed by strings that all begin with "OBW.". The
 * constructor first fills one RadioStdDependentParams object per combination with span, resolution
 * bandwidth, video bandwidth, sweep points, limit and sweep time plus their auto or on/off flags.
 * It then copies each object into its own Hashtable through AddDefaultSettingsToHash, which always
 * stores the flags but stores a numeric value only when its flag says the manual value applies.
 * Callers read the tables through get-only properties that return the Hashtable instance itself.
 */
using System.Collections;

// Hash Tables for Obw measurements parameters for each Radio Standards
namespace BriroDor.Measurements.OccupiedBW {
    /// <summary>
    /// Pairs each private Hashtable with a private RadioStdDependentParams object of the same
    /// configuration; the params objects act only as staging for the constructor, and the tables
    /// are the product callers see. Every table is filled once, during construction, and no other
    /// member of this class writes to them afterwards.
    /// </summary>
    public class RadioStandardOnObw {
        /// <summary>
        /// Shared prefix of every public key name, so SpanName evaluates to "OBW.Span"; because
        /// these are const fields the concatenation is fixed at compile time and a change here
        /// renames every key at once.
        /// </summary>
        private const string MeasNameDot = "OBW.";
        /// <summary>
        /// Public so that code reading a table can look up entries with the same constant used to
        /// store them; a Hashtable key lookup on strings is exact and case-sensitive, so a
        /// hand-typed literal that differs by one character finds nothing.
        /// </summary>
        public const string SpanName = MeasNameDot + "Span";
        /// <summary>
        /// Evaluates to "OBW.Resolution Band Width"; present in a table only when the paired
        /// ResBWAuto flag is false.
        /// </summary>
        public const string ResBWName = MeasNameDot + "Resolution Band Width";
        /// <summary>
        /// Evaluates to "OBW.Resolution Bandwidth Auto", which is worded differently from
        /// ResBWName, so the two keys can only be matched reliably through these constants; always
        /// present in every table.
        /// </summary>
        public const string ResBWAutoName = MeasNameDot + "Resolution Bandwidth Auto"; 
        /// <summary>
        /// Evaluates to "OBW.Video Bandwidth"; stored only when VideoBWAuto is false, which no
        /// configuration in this class sets, so no table built here contains this key.
        /// </summary>
        public const string VideoBWName = MeasNameDot + "Video Bandwidth";
        /// <summary>
        /// Always stored; with the values set below it is true in every table, which is why the
        /// VideoBWName entry is never present.
        /// </summary>
        public const string VideoBWAutoName = MeasNameDot + "Video Bandwidth Auto";
        /// <summary>
        /// Always stored, unconditionally, alongside the span.
        /// </summary>
        public const string SweepPointsName = MeasNameDot + "Sweep Points";
        /// <summary>
        /// Unlike the resolution, video and sweep time keys, this value key is stored when its flag
        /// is true rather than false.
        /// </summary>
        public const string OBWLimitName = MeasNameDot + "Limit";
        /// <summary>
        /// Always stored; it decides whether OBWLimitName is added, and every configuration below
        /// sets it to true.
        /// </summary>
        public const string OBWLimitOnOffName = MeasNameDot + "Limit State"; 
        /// <summary>
        /// Stored only when SweepTimeAuto is false; no configuration here does that, so this key is
        /// absent from every table built by this class.
        /// </summary>
        public const string SweepTimeName = MeasNameDot + "Sweep Time";
        /// <summary>
        /// Always stored; true in every configuration, which keeps SweepTimeName out of all tables.
        /// </summary>
        public const string SweepTimeAutoName = MeasNameDot + "Sweep Time Auto";   

        /// <summary>
        /// One table per LTE channel bandwidth; each receives its entries from the matching
        /// m_lteBw...Params object in the constructor, and the field is readonly only in the sense
        /// that the reference cannot be replaced.
        /// </summary>
        private readonly Hashtable m_radioStdHashLteBw10MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashLteBw15MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashLteBw1_4MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashLteBw20MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashLteBw3MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashLteBw5MHz = new Hashtable();
        /// <summary>
        /// Filled from m_lteBw200kHzParams, the narrowest configuration in the class, with a span
        /// of 4e5 Hz.
        /// </summary>
        private readonly Hashtable m_radioStdHashLteBw200kHz = new Hashtable();

        /// <summary>
        /// One table per WLAN amendment and channel width, 22 in all, each filled from the
        /// m_WLAN...Params object with the same suffix.
        /// </summary>
        private readonly Hashtable m_radioStdHashWLAN11ag = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11bg = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11n20M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11n40M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ac20M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ac40M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ac80M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ac160M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ax20M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ax40M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ax80M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ax160M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ah1M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ah2M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ah4M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ah8M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11ah16M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11p10M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11p5M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11af6M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11af7M = new Hashtable();
        private readonly Hashtable m_radioStdHashWLAN11af8M = new Hashtable();
        /// <summary>
        /// One table per WiMAX OFDMA channel bandwidth, 12 in all, filled from the
        /// m_wimaxOfdma...Params objects.
        /// </summary>
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw10MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw14MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw15MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw17_5MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw1_25MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw20MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw28MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw3_5MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw4_375MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw5MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw7MHz = new Hashtable();
        private readonly Hashtable m_radioStdHashWimaxOfdmaBw8_75MHz = new Hashtable();

        /// <summary>
        /// Staging objects for the values each table should hold; InitializeEachRadioStdParamValues
        /// sets their properties and the constructor then copies them into the tables. readonly
        /// prevents swapping the object but not setting its properties, which is how initialization
        /// works.
        /// </summary>
        private readonly RadioStdDependentParams m_WLAN11agParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11bgParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11n20MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11n40MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ac20MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ac40MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ac80MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ac160MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ax20MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ax40MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ax80MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ax160MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ah1MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ah2MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ah4MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ah8MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11ah16MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11p10MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11p5MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11af6MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11af7MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_WLAN11af8MParams = new RadioStdDependentParams();
        /// <summary>
        /// LTE staging objects; their SweepTime is set, unlike the WLAN ones above, though it still
        /// never reaches a table because SweepTimeAuto is true.
        /// </summary>
        private readonly RadioStdDependentParams m_lteBw10MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw15MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw1_4MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw20MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw3MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw5MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw200kHzParams = new RadioStdDependentParams();
        /// <summary>
        /// WiMAX staging objects, each given all ten settings by InitializeEachRadioStdParamValues.
        /// </summary>
        private readonly RadioStdDependentParams m_wimaxOfdmaBw10MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw14MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw15MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw17_5MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw1_25MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw20MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw28MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw3_5MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw4_375MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw5MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw7MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wimaxOfdmaBw8_75MHzParams = new RadioStdDependentParams();

        /// <summary>
        /// Returns the live table, not a copy, so any caller can add, remove or overwrite entries
        /// and every later reader of this same instance sees the change; the properties below all
        /// behave the same way.
        /// </summary>
        public Hashtable RadioStdHashtableWimaxOfdmaBw1_25MHz {
            get { return m_radioStdHashWimaxOfdmaBw1_25MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw3_5MHz {
            get { return m_radioStdHashWimaxOfdmaBw3_5MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw4_375MHz {
            get { return m_radioStdHashWimaxOfdmaBw4_375MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw5MHz {
            get { return m_radioStdHashWimaxOfdmaBw5MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw7MHz {
            get { return m_radioStdHashWimaxOfdmaBw7MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw8_75MHz {
            get { return m_radioStdHashWimaxOfdmaBw8_75MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw10MHz {
            get { return m_radioStdHashWimaxOfdmaBw10MHz; }
        }        
        public Hashtable RadioStdHashtableWimaxOfdmaBw14MHz {
            get { return m_radioStdHashWimaxOfdmaBw14MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw15MHz {
            get { return m_radioStdHashWimaxOfdmaBw15MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw17_5MHz {
            get { return m_radioStdHashWimaxOfdmaBw17_5MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw20MHz {
            get { return m_radioStdHashWimaxOfdmaBw20MHz; }
        }
        public Hashtable RadioStdHashtableWimaxOfdmaBw28MHz {
            get { return m_radioStdHashWimaxOfdmaBw28MHz; }
        }
        /// <summary>
        /// LTE getters; each returns a table holding eight entries after construction.
        /// </summary>
        public Hashtable RadioStdHashtableLteBw1_4MHz {
            get { return m_radioStdHashLteBw1_4MHz; }
        }
        public Hashtable RadioStdHashtableLteBw3MHz {
            get { return m_radioStdHashLteBw3MHz; }
        }
        public Hashtable RadioStdHashtableLteBw5MHz {
            get { return m_radioStdHashLteBw5MHz; }
        }
        public Hashtable RadioStdHashtableLteBw10MHz {
            get { return m_radioStdHashLteBw10MHz; }
        }
        public Hashtable RadioStdHashtableLteBw15MHz {
            get { return m_radioStdHashLteBw15MHz; }
        }
        public Hashtable RadioStdHashtableLteBw20MHz {
            get { return m_radioStdHashLteBw20MHz; }
        }
        public Hashtable RadioStdHashtableLteBw200kHz {
            get { return m_radioStdHashLteBw200kHz; }
        }

        /// <summary>
        /// WLAN getters; each returns the table filled from the params object with the matching
        /// suffix.
        /// </summary>
        public Hashtable RadioStdHashtableWLAN11ag {
            get { return m_radioStdHashWLAN11ag; }
        }

        public Hashtable RadioStdHashtableWLAN11bg {
            get { return m_radioStdHashWLAN11bg; }
        }

        public Hashtable RadioStdHashtableWLAN11n20M {
            get { return m_radioStdHashWLAN11n20M; }
        }

        public Hashtable RadioStdHashtableWLAN11n40M {
            get { return m_radioStdHashWLAN11n40M; }
        }

        public Hashtable RadioStdHashtableWLAN11ac20M {
            get { return m_radioStdHashWLAN11ac20M; }
        }

        public Hashtable RadioStdHashtableWLAN11ac40M {
            get { return m_radioStdHashWLAN11ac40M; }
        }

        public Hashtable RadioStdHashtableWLAN11ac80M {
            get { return m_radioStdHashWLAN11ac80M; }
        }

        public Hashtable RadioStdHashtableWLAN11ac160M {
            get { return m_radioStdHashWLAN11ac160M; }
        }

        public Hashtable RadioStdHashtableWLAN11ax20M {
            get { return m_radioStdHashWLAN11ax20M; }
        }

        public Hashtable RadioStdHashtableWLAN11ax40M {
            get { return m_radioStdHashWLAN11ax40M; }
        }

        public Hashtable RadioStdHashtableWLAN11ax80M {
            get { return m_radioStdHashWLAN11ax80M; }
        }

        public Hashtable RadioStdHashtableWLAN11ax160M {
            get { return m_radioStdHashWLAN11ax160M; }
        }

        public Hashtable RadioStdHashtableWLAN11ah1M {
            get { return m_radioStdHashWLAN11ah1M; }
        }

        public Hashtable RadioStdHashtableWLAN11ah2M {
            get { return m_radioStdHashWLAN11ah2M; }
        }

        public Hashtable RadioStdHashtableWLAN11ah4M {
            get { return m_radioStdHashWLAN11ah4M; }
        }

        public Hashtable RadioStdHashtableWLAN11ah8M {
            get { return m_radioStdHashWLAN11ah8M; }
        }

        public Hashtable RadioStdHashtableWLAN11ah16M {
            get { return m_radioStdHashWLAN11ah16M; }
        }

        public Hashtable RadioStdHashtableWLAN11p10M {
            get { return m_radioStdHashWLAN11p10M; }
        }

        public Hashtable RadioStdHashtableWLAN11p5M {
            get { return m_radioStdHashWLAN11p5M; }
        }

        public Hashtable RadioStdHashtableWLAN11af6M {
            get { return m_radioStdHashWLAN11af6M; }
        }

        public Hashtable RadioStdHashtableWLAN11af7M {
            get { return m_radioStdHashWLAN11af7M; }
        }

        public Hashtable RadioStdHashtableWLAN11af8M {
            get { return m_radioStdHashWLAN11af8M; }
        }

        /// <summary>
        /// The order inside the constructor matters: parameter values must be assigned before any
        /// table is filled, because filling reads the params objects at the moment of the call.
        /// </summary>
        public RadioStandardOnObw() {
            // Must run first; if the AddDefaultSettingsToHash calls came earlier, each table would
            // receive whatever values RadioStdDependentParams holds before initialization instead
            // of the settings below.
            InitializeEachRadioStdParamValues();
            // Each call pairs a table with the params object of the same configuration; a
            // mismatched pair would not fail, it would silently give one standard another's
            // settings. Each table may be filled only once, since a second Add of an existing key
            // throws ArgumentException.
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw1_25MHz, m_wimaxOfdmaBw1_25MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw3_5MHz, m_wimaxOfdmaBw3_5MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw4_375MHz, m_wimaxOfdmaBw4_375MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw5MHz, m_wimaxOfdmaBw5MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw7MHz, m_wimaxOfdmaBw7MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw8_75MHz, m_wimaxOfdmaBw8_75MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw10MHz, m_wimaxOfdmaBw10MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw14MHz, m_wimaxOfdmaBw14MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw15MHz, m_wimaxOfdmaBw15MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw17_5MHz, m_wimaxOfdmaBw17_5MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw20MHz, m_wimaxOfdmaBw20MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashWimaxOfdmaBw28MHz, m_wimaxOfdmaBw28MHzParams);
            // LTE tables, filled in the same way from their own params objects.
            AddDefaultSettingsToHash(m_radioStdHashLteBw1_4MHz, m_lteBw1_4MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw3MHz, m_lteBw3MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw5MHz, m_lteBw5MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw10MHz, m_lteBw10MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw15MHz, m_lteBw15MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw20MHz, m_lteBw20MHzParams);
            AddDefaultSettingsToHash(m_radioStdHashLteBw200kHz, m_lteBw200kHzParams);
            // WLAN tables; these are filled last, but the order among calls does not matter
            // because each call touches only its own table.
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ag, m_WLAN11agParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11bg, m_WLAN11bgParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11n20M, m_WLAN11n20MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11n40M, m_WLAN11n40MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ac20M, m_WLAN11ac20MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ac40M, m_WLAN11ac40MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ac80M, m_WLAN11ac80MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ac160M, m_WLAN11ac160MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ax20M, m_WLAN11ax20MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ax40M, m_WLAN11ax40MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ax80M, m_WLAN11ax80MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ax160M, m_WLAN11ax160MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ah1M, m_WLAN11ah1MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ah2M, m_WLAN11ah2MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ah4M, m_WLAN11ah4MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ah8M, m_WLAN11ah8MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11ah16M, m_WLAN11ah16MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11p10M, m_WLAN11p10MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11p5M, m_WLAN11p5MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11af6M, m_WLAN11af6MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11af7M, m_WLAN11af7MParams);
            AddDefaultSettingsToHash(m_radioStdHashWLAN11af8M, m_WLAN11af8MParams);
        }

        /// <summary>
        /// Copies one params object into one table as key/value pairs, storing every flag but each
        /// numeric value only when the flag means it is used. Traced for WiMAX 1.25 MHz: Span
        /// 2.5e6, ResBWAuto false, ResBW 1e5, VideoBWAuto true, SweepPoints 1001, OBWLimitOnOff
        /// true, OBWLimit 1.25e6, SweepTimeAuto true, eight entries, with VideoBW and SweepTime
        /// left out. Readers should check the flag or ContainsKey first, since the Hashtable
        /// indexer returns null for a missing key. The table must not already hold any of these
        /// keys, or Add throws.
        /// </summary>
        private void AddDefaultSettingsToHash(Hashtable radioStdHash, RadioStdDependentParams radioStdParams) {
            // Span and SweepPoints have no flag and are stored for every configuration.
            radioStdHash.Add(SpanName, radioStdParams.Span);
            // The flag is stored even when it is true, so a reader can always tell auto mode apart
            // from a missing table.
            radioStdHash.Add(ResBWAutoName, radioStdParams.ResBWAuto);
            // Added only for manual resolution bandwidth; since every configuration here sets
            // ResBWAuto to false, ResBW appears in all 41 tables.
            if (!radioStdParams.ResBWAuto) radioStdHash.Add(ResBWName, radioStdParams.ResBW);
            radioStdHash.Add(VideoBWAutoName, radioStdParams.VideoBWAuto);
            // With VideoBWAuto true everywhere, this branch never adds an entry, so the VideoBW
            // values assigned below never reach any table.
            if (!radioStdParams.VideoBWAuto) radioStdHash.Add(VideoBWName, radioStdParams.VideoBW);
            radioStdHash.Add(SweepPointsName, radioStdParams.SweepPoints);
            radioStdHash.Add(OBWLimitOnOffName, radioStdParams.OBWLimitOnOff);
            // Note the reversed test: the limit is stored when its flag is true, the opposite of
            // the auto flags around it; every configuration has it on, so OBWLimit is in all
            // tables.
            if (radioStdParams.OBWLimitOnOff) radioStdHash.Add(OBWLimitName, radioStdParams.OBWLimit);
            radioStdHash.Add(SweepTimeAutoName, radioStdParams.SweepTimeAuto);
            // SweepTimeAuto is true everywhere, so no table gets SweepTime; this is also why the
            // WLAN blocks can leave SweepTime unassigned without any effect on the tables.
            if (!radioStdParams.SweepTimeAuto) radioStdHash.Add(SweepTimeName, radioStdParams.SweepTime);
        }

        /// <summary>
        /// Sets every property of the 41 params objects by hand, one block per configuration; WiMAX
        /// and LTE blocks set all ten values while WLAN blocks omit SweepTime. Spans follow two
        /// patterns: WiMAX and most LTE spans are twice the OBW limit, WLAN spans are 1.25 times
        /// it. A new configuration needs a block here, a field pair, a getter and a call in the
        /// constructor, otherwise its table stays empty.
        /// </summary>
        private void InitializeEachRadioStdParamValues() {
            //****************************
            // WiMAX OFDMA 1.25MHz CBW  **
            //****************************
            m_wimaxOfdmaBw1_25MHzParams.Span = 2.5e6; 
            // The span set just above is 2.5e6, twice the 1.25e6 limit below, so the channel fills
            // the middle half of the sweep and the same ratio holds for every WiMAX block.
            m_wimaxOfdmaBw1_25MHzParams.ResBW = 1e5;  // ResBW = 8.9285e4 Hz at Span 2.5e6 Hz. Choose 1e5 
            m_wimaxOfdmaBw1_25MHzParams.ResBWAuto = false;
            // Assigned but not stored in the table because VideoBWAuto below is true; changing
            // this value alone has no effect on the output.
            m_wimaxOfdmaBw1_25MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw1_25MHzParams.VideoBWAuto = true; 
            // Across 2.5e6 Hz, 1001 points sit roughly 2.5 kHz apart; every WiMAX block uses the
            // same point count, so spacing grows with the span.
            m_wimaxOfdmaBw1_25MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw1_25MHzParams.OBWLimit = 1.25e6; // 90% power
            m_wimaxOfdmaBw1_25MHzParams.OBWLimitOnOff = true;
            // Kept only for completeness; with SweepTimeAuto true this value is left out of the
            // table.
            m_wimaxOfdmaBw1_25MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw1_25MHzParams.SweepTimeAuto = true;
            //****************************
            // WiMAX OFDMA 3.5MHz CBW  ***
            //****************************
            m_wimaxOfdmaBw3_5MHzParams.Span = 7e6;
            // The span above is 7e6, exactly twice the 3.5e6 limit; the resolution bandwidth stays
            // at 1e5 as in every WiMAX block regardless of span.
            m_wimaxOfdmaBw3_5MHzParams.ResBW = 1e5; //100kHz at Span 7e6 Hz
            m_wimaxOfdmaBw3_5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw3_5MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw3_5MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw3_5MHzParams.SweepPoints = 1001;
            // This limit equals the channel bandwidth named in the block header, as in every WiMAX
            // block.
            m_wimaxOfdmaBw3_5MHzParams.OBWLimit = 3.5e6; // 90% power
            m_wimaxOfdmaBw3_5MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw3_5MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw3_5MHzParams.SweepTimeAuto = true;
            //*******************************
            // WiMAX OFDMA 4.375MHz CBW  ***
            //*******************************
            m_wimaxOfdmaBw4_375MHzParams.Span = 8.75e6;
            // The span above is 8.75e6, twice the 4.375e6 limit.
            m_wimaxOfdmaBw4_375MHzParams.ResBW = 1e5; // 125kHz at Span 8.75e6Hz
            m_wimaxOfdmaBw4_375MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw4_375MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw4_375MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw4_375MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw4_375MHzParams.OBWLimit = 4.375e6; // 90% power
            m_wimaxOfdmaBw4_375MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw4_375MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw4_375MHzParams.SweepTimeAuto = true;
            //***************************
            // WiMAX OFDMA 5MHz CBW  ***
            //***************************
            m_wimaxOfdmaBw5MHzParams.Span = 1e7;
            // The span above is 1e7, twice the 5e6 limit; at 1e5 resolution the sweep covers 100
            // resolution bandwidths.
            m_wimaxOfdmaBw5MHzParams.ResBW = 1e5; //125kHz at Span 1e7Hz
            m_wimaxOfdmaBw5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw5MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw5MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw5MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw5MHzParams.OBWLimit = 5e6; // 90% power
            m_wimaxOfdmaBw5MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw5MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw5MHzParams.SweepTimeAuto = true;
            //*****************************
            // WiMAX OFDMA 7MHz CBW  ***
            //*****************************
            m_wimaxOfdmaBw7MHzParams.Span = 1.4e7; 
            // The span above is 1.4e7, twice the 7e6 limit, giving 140 resolution bandwidths
            // across the sweep.
            m_wimaxOfdmaBw7MHzParams.ResBW = 1e5; // 175kHz at Span 1.4e7Hz
            m_wimaxOfdmaBw7MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw7MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw7MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw7MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw7MHzParams.OBWLimit = 7e6; // 90% power
            m_wimaxOfdmaBw7MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw7MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw7MHzParams.SweepTimeAuto = true;
            //*******************************
            // WiMAX OFDMA 8.75MHz CBW  *****
            //*******************************
            m_wimaxOfdmaBw8_75MHzParams.Span = 1.75e7;
            // The span above is 1.75e7, twice the 8.75e6 limit.
            m_wimaxOfdmaBw8_75MHzParams.ResBW = 1e5; // 125kHz at Span 1.75e7Hz
            m_wimaxOfdmaBw8_75MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw8_75MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw8_75MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw8_75MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw8_75MHzParams.OBWLimit = 8.75e6; // 90% power
            m_wimaxOfdmaBw8_75MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw8_75MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw8_75MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 10MHz CBW  **
            //*************************
            m_wimaxOfdmaBw10MHzParams.Span = 2e7;
            // The span above is 2e7, twice the 1e7 limit; with 1001 points over 2e7 Hz the points
            // are roughly 20 kHz apart, wider than the 1e5 resolution bandwidth's fifth.
            m_wimaxOfdmaBw10MHzParams.ResBW = 1e5; // 125kHz at Span 2e7Hz
            m_wimaxOfdmaBw10MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw10MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw10MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw10MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw10MHzParams.OBWLimit = 1e7; // 90% power
            m_wimaxOfdmaBw10MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw10MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw10MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 14MHz CBW  ***
            //*************************
            m_wimaxOfdmaBw14MHzParams.Span = 2.8e7;
            // The span above is 2.8e7, twice the 1.4e7 limit.
            m_wimaxOfdmaBw14MHzParams.ResBW = 1e5; // 175kHz at Span 2.8e7Hz
            m_wimaxOfdmaBw14MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw14MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw14MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw14MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw14MHzParams.OBWLimit = 1.4e7; // 90% power
            m_wimaxOfdmaBw14MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw14MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw14MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 15MHz CBW  ***
            //*************************
            m_wimaxOfdmaBw15MHzParams.Span = 3e7;
            // The span above is 3e7, twice the 1.5e7 limit.
            m_wimaxOfdmaBw15MHzParams.ResBW = 1e5; // 125kHz at Span 3e7Hz
            m_wimaxOfdmaBw15MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw15MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw15MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw15MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw15MHzParams.OBWLimit = 1.5e7; // 90% power
            m_wimaxOfdmaBw15MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw15MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw15MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 17.5MHz CBW  **
            //*************************
            m_wimaxOfdmaBw17_5MHzParams.Span = 3.5e7;
            // The span above is 3.5e7, twice the 1.75e7 limit.
            m_wimaxOfdmaBw17_5MHzParams.ResBW = 1e5; // 175kHz at Span 3.5e7Hz
            m_wimaxOfdmaBw17_5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw17_5MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw17_5MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw17_5MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw17_5MHzParams.OBWLimit = 1.75e7; // 90% power
            m_wimaxOfdmaBw17_5MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw17_5MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw17_5MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 20MHz CBW  **
            //*************************
            m_wimaxOfdmaBw20MHzParams.Span = 4e7;
            // The span above is 4e7, twice the 2e7 limit.
            m_wimaxOfdmaBw20MHzParams.ResBW = 1e5; // 125kHz at Span 4e7Hz
            m_wimaxOfdmaBw20MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw20MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw20MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw20MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw20MHzParams.OBWLimit = 2e7; // 90% power
            m_wimaxOfdmaBw20MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw20MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw20MHzParams.SweepTimeAuto = true;
            //*************************
            // WiMAX OFDMA 28MHz CBW  ***
            //*************************
            m_wimaxOfdmaBw28MHzParams.Span = 5.6e7;
            // The widest WiMAX setting: the span above is 5.6e7, twice the 2.8e7 limit, so 1001
            // points sit roughly 56 kHz apart at the same 1e5 resolution bandwidth.
            m_wimaxOfdmaBw28MHzParams.ResBW = 1e5; // 175kHz at Span 5.6e7Hz
            m_wimaxOfdmaBw28MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw28MHzParams.VideoBW = 1e6; // For best avarage
            m_wimaxOfdmaBw28MHzParams.VideoBWAuto = true; 
            m_wimaxOfdmaBw28MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw28MHzParams.OBWLimit = 2.8e7; // 90% power
            m_wimaxOfdmaBw28MHzParams.OBWLimitOnOff = true;
            m_wimaxOfdmaBw28MHzParams.SweepTime = 0.002; // 2ms at minimumly available Resolution bandwidth
            m_wimaxOfdmaBw28MHzParams.SweepTimeAuto = true;

            //******************
            //** LTE 1.4MHz CBW  *
            //******************
            m_lteBw1_4MHzParams.Span = 1e7;
            // The span above is 1e7, about 7 times the 1.4e6 limit rather than the doubled span
            // used from 10 MHz upward; LTE blocks use a 3e4 resolution bandwidth, a third of the
            // WiMAX value.
            m_lteBw1_4MHzParams.ResBW = 3e4;	//3.2552e4
            m_lteBw1_4MHzParams.ResBWAuto = false;
            m_lteBw1_4MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw1_4MHzParams.VideoBWAuto = true; 
            // LTE blocks use 2001 points instead of 1001, so over 1e7 Hz the points are roughly 5
            // kHz apart.
            m_lteBw1_4MHzParams.SweepPoints = 2001;	// Occupied Bandwisth = 1.4e6 Hz(for 1.4MHz BW, 90% power)
            m_lteBw1_4MHzParams.OBWLimit = 1.4e6; // 90% power default
            m_lteBw1_4MHzParams.OBWLimitOnOff = true;	
            m_lteBw1_4MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw1_4MHzParams.SweepTimeAuto = true;
            //*************
            //** LTE 3MHz *
            //*************
            m_lteBw3MHzParams.Span = 1e7;
            // Same 1e7 span as the 1.4 MHz block, here about 3.3 times the 3e6 limit.
            m_lteBw3MHzParams.ResBW = 3e4;	//9.6154e4
            m_lteBw3MHzParams.ResBWAuto = false;
            m_lteBw3MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw3MHzParams.VideoBWAuto = true;
            m_lteBw3MHzParams.SweepPoints = 2001;
            // The limit tracks the channel bandwidth of the block header while the span stays
            // fixed at 1e7 for the three narrowest LTE settings.
            m_lteBw3MHzParams.OBWLimit = 3e6; // 90% power default
            m_lteBw3MHzParams.OBWLimitOnOff = true;
            m_lteBw3MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw3MHzParams.SweepTimeAuto = true;
            //***************
            //** LTE 5MHz CBW *
            //***************
            m_lteBw5MHzParams.Span = 1e7;
            // The span above is 1e7, exactly twice the 5e6 limit, the first LTE block where the
            // doubled ratio holds.
            m_lteBw5MHzParams.ResBW = 3e4;	// 3.2552e4
            m_lteBw5MHzParams.ResBWAuto = false;
            m_lteBw5MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw5MHzParams.VideoBWAuto = true;
            m_lteBw5MHzParams.SweepPoints = 2001;
            m_lteBw5MHzParams.OBWLimit = 5e6; // 90% power default
            m_lteBw5MHzParams.OBWLimitOnOff = true;
            m_lteBw5MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw5MHzParams.SweepTimeAuto = true;
            //****************
            //** LTE 10MHz CBW *
            //****************
            m_lteBw10MHzParams.Span = 2e7;
            // The span above is 2e7, twice the 1e7 limit; 2001 points over 2e7 Hz sit roughly 10
            // kHz apart.
            m_lteBw10MHzParams.ResBW = 3e4;	//3.2552e4
            m_lteBw10MHzParams.ResBWAuto = false;
            m_lteBw10MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw10MHzParams.VideoBWAuto = true; 
            m_lteBw10MHzParams.SweepPoints = 2001;
            m_lteBw10MHzParams.OBWLimit = 1e7; // 90% power default
            m_lteBw10MHzParams.OBWLimitOnOff = true;
            m_lteBw10MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw10MHzParams.SweepTimeAuto = true;
            //****************
            //** LTE 15MHz CBW *
            //****************
            m_lteBw15MHzParams.Span = 3e7;
            // The span above is 3e7, twice the 1.5e7 limit.
            m_lteBw15MHzParams.ResBW = 3e4;	//3.2552e4
            m_lteBw15MHzParams.ResBWAuto = false;
            m_lteBw15MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw15MHzParams.VideoBWAuto = true;
            m_lteBw15MHzParams.SweepPoints = 2001;
            m_lteBw15MHzParams.OBWLimit = 1.5e7; // 90% power default
            m_lteBw15MHzParams.OBWLimitOnOff = true;
            m_lteBw15MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw15MHzParams.SweepTimeAuto = true;
            //****************
            //** LTE 20MHz CBW *
            //****************
            m_lteBw20MHzParams.Span = 4e7;
            // The span above is 4e7, twice the 2e7 limit; at 3e4 resolution this is about 1333
            // resolution bandwidths across the sweep.
            m_lteBw20MHzParams.ResBW = 3e4;	//3.2552e4
            m_lteBw20MHzParams.ResBWAuto = false;
            m_lteBw20MHzParams.VideoBW = 1e6; // For best avarage 
            m_lteBw20MHzParams.VideoBWAuto = true;
            m_lteBw20MHzParams.SweepPoints = 2001;
            m_lteBw20MHzParams.OBWLimit = 2e7; // 90% power default
            m_lteBw20MHzParams.OBWLimitOnOff = true;
            m_lteBw20MHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw20MHzParams.SweepTimeAuto = true;
            //*****************
            //** LTE 200kHz CBW (PSCH)*
            //*****************
            m_lteBw200kHzParams.Span = 4e5;
            // The narrowest setting: the span above is 4e5, twice the 200e3 limit, and the
            // resolution bandwidth drops to 1e4 so about 40 fit across the span.
            m_lteBw200kHzParams.ResBW = 1e4;	//1.6276e4
            m_lteBw200kHzParams.ResBWAuto = false;
            // Lower than the 1e6 used elsewhere, but like every VideoBW here it is not stored
            // because VideoBWAuto is true.
            m_lteBw200kHzParams.VideoBW = 1e5; // For best avarage 
            m_lteBw200kHzParams.VideoBWAuto = true;
            m_lteBw200kHzParams.SweepPoints = 2001;
            m_lteBw200kHzParams.OBWLimit = 200e3; // 90% power default
            m_lteBw200kHzParams.OBWLimitOnOff = true;
            m_lteBw200kHzParams.SweepTime = 0.002;	// 2ms at minimumly available Resolution bandwidth
            m_lteBw200kHzParams.SweepTimeAuto = true;

            //*****************
            //**802.11a/g 20MHz CBW *****
            //*****************
            m_WLAN11agParams.Span = 25e6;
            // The span above is 25e6, 1.25 times the 20e6 limit, the ratio used by nearly every
            // WLAN block. WLAN blocks assign no SweepTime; the table is unaffected because
            // SweepTimeAuto is true.
            m_WLAN11agParams.ResBW = 1e5;	//8.9285e4
            m_WLAN11agParams.ResBWAuto = false;
            m_WLAN11agParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11agParams.VideoBWAuto = true;
            m_WLAN11agParams.SweepPoints = 1001;
            // The limit equals the channel width named in the block header.
            m_WLAN11agParams.OBWLimit = 20e6; // 99% power default
            m_WLAN11agParams.OBWLimitOnOff = true;
            m_WLAN11agParams.SweepTimeAuto = true;
            //****************
            //**802.11b/g 22MHz CBW *****
            //****************
            m_WLAN11bgParams.Span = 30e6;
            // The one WLAN block off the 1.25 ratio: the span above is 30e6 against a 25e6 limit,
            // a ratio of 1.2, and the limit is larger than the 22 MHz in the block header.
            m_WLAN11bgParams.ResBW = 1e5;	// 10e4
            m_WLAN11bgParams.ResBWAuto = false;
            m_WLAN11bgParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11bgParams.VideoBWAuto = true; 
            m_WLAN11bgParams.SweepPoints = 1001;
            m_WLAN11bgParams.OBWLimit = 25e6; // 99% power default
            m_WLAN11bgParams.OBWLimitOnOff = true;
            m_WLAN11bgParams.SweepTimeAuto = true;
            //***************
            //**802.11n 20MHz CB  *****
            //***************
            m_WLAN11n20MParams.Span = 25e6;
            // The span above is 25e6, 1.25 times the 20e6 limit.
            m_WLAN11n20MParams.ResBW = 1e5;	//8.9888e4
            m_WLAN11n20MParams.ResBWAuto = false;
            m_WLAN11n20MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11n20MParams.VideoBWAuto = true; 
            m_WLAN11n20MParams.SweepPoints = 1001;
            m_WLAN11n20MParams.OBWLimit = 20e6; // 99% power default
            m_WLAN11n20MParams.OBWLimitOnOff = true;
            m_WLAN11n20MParams.SweepTimeAuto = true;
            //***************
            //**802.11n 40MHz CB  *****
            //***************
            m_WLAN11n40MParams.Span = 50e6;
            // The span above is 50e6, 1.25 times the 40e6 limit; the resolution bandwidth is still
            // 1e5, unchanged from the 20 MHz setting.
            m_WLAN11n40MParams.ResBW = 1e5;	// 17.6125e4
            m_WLAN11n40MParams.ResBWAuto = false;
            m_WLAN11n40MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11n40MParams.VideoBWAuto = true; 
            m_WLAN11n40MParams.SweepPoints = 1001;
            m_WLAN11n40MParams.OBWLimit = 40e6; // 99% power default
            m_WLAN11n40MParams.OBWLimitOnOff = true;
            m_WLAN11n40MParams.SweepTimeAuto = true;
            //***************
            //**802.11ac 20MHz CB  *****
            //***************
            m_WLAN11ac20MParams.Span = 25e6;
            // Same values as the 802.11n 20 MHz block: span 25e6, limit 20e6.
            m_WLAN11ac20MParams.ResBW = 1e5; // 8.9285e4
            m_WLAN11ac20MParams.ResBWAuto = false;
            m_WLAN11ac20MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ac20MParams.VideoBWAuto = true; 
            m_WLAN11ac20MParams.SweepPoints = 1001;
            m_WLAN11ac20MParams.OBWLimit = 20e6; // 99% power default
            m_WLAN11ac20MParams.OBWLimitOnOff = true;
            m_WLAN11ac20MParams.SweepTimeAuto = true;
            //***************
            //**802.11ac 40MHz CB  *****
            //***************
            m_WLAN11ac40MParams.Span = 50e6;
            // Span 50e6 above against a 40e6 limit, ratio 1.25.
            m_WLAN11ac40MParams.ResBW = 1e5; // 17.6125e4
            m_WLAN11ac40MParams.ResBWAuto = false;
            m_WLAN11ac40MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ac40MParams.VideoBWAuto = true; 
            m_WLAN11ac40MParams.SweepPoints = 1001;
            m_WLAN11ac40MParams.OBWLimit = 40e6; // 99% power default
            m_WLAN11ac40MParams.OBWLimitOnOff = true;
            m_WLAN11ac40MParams.SweepTimeAuto = true;
            //***************
            //**802.11ac 80MHz CB  *****
            //***************
            m_WLAN11ac80MParams.Span = 100e6;
            // Span 100e6 above against an 80e6 limit; 1001 points over 100e6 Hz sit roughly 100
            // kHz apart, equal to the resolution bandwidth.
            m_WLAN11ac80MParams.ResBW = 1e5; // 24.082e4
            m_WLAN11ac80MParams.ResBWAuto = false;
            m_WLAN11ac80MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ac80MParams.VideoBWAuto = true; 
            m_WLAN11ac80MParams.SweepPoints = 1001;
            m_WLAN11ac80MParams.OBWLimit = 80e6; // 99% power default
            m_WLAN11ac80MParams.OBWLimitOnOff = true;
            m_WLAN11ac80MParams.SweepTimeAuto = true;
            //***************
            //**802.11ac 160MHz CB  *****
            //***************
            m_WLAN11ac160MParams.Span = 200e6;
            // Widest WLAN sweep: span 200e6 above against a 160e6 limit, points roughly 200 kHz
            // apart, twice the 1e5 resolution bandwidth.
            m_WLAN11ac160MParams.ResBW = 1e5; // 65.795e4
            m_WLAN11ac160MParams.ResBWAuto = false;
            m_WLAN11ac160MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ac160MParams.VideoBWAuto = true; 
            m_WLAN11ac160MParams.SweepPoints = 1001;
            m_WLAN11ac160MParams.OBWLimit = 160e6; // 99% power default
            m_WLAN11ac160MParams.OBWLimitOnOff = true;
            m_WLAN11ac160MParams.SweepTimeAuto = true;
            //***************
            //**802.11ax 20MHz CB  *****
            //***************
            m_WLAN11ax20MParams.Span = 25e6;
            // Same span and limit as the 802.11ac 20 MHz block; the four 802.11ax blocks repeat
            // the 802.11ac values.
            m_WLAN11ax20MParams.ResBW = 1e5; // 9.0544e4
            m_WLAN11ax20MParams.ResBWAuto = false;
            m_WLAN11ax20MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ax20MParams.VideoBWAuto = true; 
            m_WLAN11ax20MParams.SweepPoints = 1001;
            m_WLAN11ax20MParams.OBWLimit = 20e6; // 99% power default
            m_WLAN11ax20MParams.OBWLimitOnOff = true;
            m_WLAN11ax20MParams.SweepTimeAuto = true;
            //***************
            //**802.11ax 40MHz CB  *****
            //***************
            m_WLAN11ax40MParams.Span = 50e6;
            // Span 50e6 above against a 40e6 limit.
            m_WLAN11ax40MParams.ResBW = 1e5; // 17.600e4
            m_WLAN11ax40MParams.ResBWAuto = false;
            m_WLAN11ax40MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ax40MParams.VideoBWAuto = true; 
            m_WLAN11ax40MParams.SweepPoints = 1001;
            m_WLAN11ax40MParams.OBWLimit = 40e6; // 99% power default
            m_WLAN11ax40MParams.OBWLimitOnOff = true;
            m_WLAN11ax40MParams.SweepTimeAuto = true;
            //***************
            //**802.11ax 80MHz CB  *****
            //***************
            m_WLAN11ax80MParams.Span = 100e6;
            // Span 100e6 above against an 80e6 limit.
            m_WLAN11ax80MParams.ResBW = 1e5; // 24.084e4
            m_WLAN11ax80MParams.ResBWAuto = false;
            m_WLAN11ax80MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ax80MParams.VideoBWAuto = true; 
            m_WLAN11ax80MParams.SweepPoints = 1001;
            m_WLAN11ax80MParams.OBWLimit = 80e6; // 99% power default
            m_WLAN11ax80MParams.OBWLimitOnOff = true;
            m_WLAN11ax80MParams.SweepTimeAuto = true;
            //***************
            //**802.11ax 160MHz CB  *****
            //***************
            m_WLAN11ax160MParams.Span = 200e6;
            // Span 200e6 above against a 160e6 limit, the same as the 802.11ac 160 MHz block.
            m_WLAN11ax160MParams.ResBW = 1e5; // 65.795e4
            m_WLAN11ax160MParams.ResBWAuto = false;
            m_WLAN11ax160MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ax160MParams.VideoBWAuto = true; 
            m_WLAN11ax160MParams.SweepPoints = 1001;
            m_WLAN11ax160MParams.OBWLimit = 160e6; // 99% power default
            m_WLAN11ax160MParams.OBWLimitOnOff = true;
            m_WLAN11ax160MParams.SweepTimeAuto = true;
            //***************
            //**802.11ah 1MHz CB  *****
            //***************
            m_WLAN11ah1MParams.Span = 1.25e6;
            // The 802.11ah blocks drop to a 1e4 resolution bandwidth; against the 1.25e6 span
            // above that is 125 resolution bandwidths, with points roughly 1.25 kHz apart.
            m_WLAN11ah1MParams.ResBW = 1e4; // 0.8929e4
            m_WLAN11ah1MParams.ResBWAuto = false;
            m_WLAN11ah1MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ah1MParams.VideoBWAuto = true; 
            m_WLAN11ah1MParams.SweepPoints = 1001;
            m_WLAN11ah1MParams.OBWLimit = 1e6; // 99% power default
            m_WLAN11ah1MParams.OBWLimitOnOff = true;
            m_WLAN11ah1MParams.SweepTimeAuto = true;
            //***************
            //**802.11ah 2MHz CB  *****
            //***************
            m_WLAN11ah2MParams.Span = 2.5e6;
            // Span 2.5e6 above against a 2e6 limit, ratio 1.25, at the same 1e4 resolution
            // bandwidth.
            m_WLAN11ah2MParams.ResBW = 1e4; // 1.7680e4
            m_WLAN11ah2MParams.ResBWAuto = false;
            m_WLAN11ah2MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ah2MParams.VideoBWAuto = true; 
            m_WLAN11ah2MParams.SweepPoints = 1001;
            m_WLAN11ah2MParams.OBWLimit = 2e6; // 99% power default
            m_WLAN11ah2MParams.OBWLimitOnOff = true;
            m_WLAN11ah2MParams.SweepTimeAuto = true;
            //***************
            //**802.11ah 4MHz CB  *****
            //***************
            m_WLAN11ah4MParams.Span = 5e6;
            // Span 5e6 above against a 4e6 limit.
            m_WLAN11ah4MParams.ResBW = 1e4; // 3.5312e4
            m_WLAN11ah4MParams.ResBWAuto = false;
            m_WLAN11ah4MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ah4MParams.VideoBWAuto = true; 
            m_WLAN11ah4MParams.SweepPoints = 1001;
            m_WLAN11ah4MParams.OBWLimit = 4e6; // 99% power default
            m_WLAN11ah4MParams.OBWLimitOnOff = true;
            m_WLAN11ah4MParams.SweepTimeAuto = true;
            //***************
            //**802.11ah 8MHz CB  *****
            //***************
            m_WLAN11ah8MParams.Span = 1e7;
            // Span 1e7 above against an 8e6 limit; the resolution bandwidth stays 1e4 while the
            // span grows eightfold from the 1 MHz block.
            m_WLAN11ah8MParams.ResBW = 1e4; // 7.0880e4
            m_WLAN11ah8MParams.ResBWAuto = false;
            m_WLAN11ah8MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ah8MParams.VideoBWAuto = true; 
            m_WLAN11ah8MParams.SweepPoints = 1001;
            m_WLAN11ah8MParams.OBWLimit = 8e6; // 99% power default
            m_WLAN11ah8MParams.OBWLimitOnOff = true;
            m_WLAN11ah8MParams.SweepTimeAuto = true;
            //***************
            //**802.11ah 16MHz CB  *****
            //***************
            m_WLAN11ah16MParams.Span = 2e7;
            // Widest 802.11ah setting: span 2e7 above against a 16e6 limit, 2000 resolution
            // bandwidths across the sweep at 1e4.
            m_WLAN11ah16MParams.ResBW = 1e4; // 14.1760e4
            m_WLAN11ah16MParams.ResBWAuto = false;
            m_WLAN11ah16MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11ah16MParams.VideoBWAuto = true; 
            m_WLAN11ah16MParams.SweepPoints = 1001;
            m_WLAN11ah16MParams.OBWLimit = 16e6; // 99% power default
            m_WLAN11ah16MParams.OBWLimitOnOff = true;
            m_WLAN11ah16MParams.SweepTimeAuto = true;
            //***************
            //**802.11p 10MHz CB  *****
            //***************
            m_WLAN11p10MParams.Span = 1.25e7;
            // The 802.11p blocks return to a 1e5 resolution bandwidth; span 1.25e7 above against a
            // 10e6 limit.
            m_WLAN11p10MParams.ResBW = 1e5; // 8.9285e4
            m_WLAN11p10MParams.ResBWAuto = false;
            m_WLAN11p10MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11p10MParams.VideoBWAuto = true; 
            m_WLAN11p10MParams.SweepPoints = 1001;
            m_WLAN11p10MParams.OBWLimit = 10e6; // 99% power default
            m_WLAN11p10MParams.OBWLimitOnOff = true;
            m_WLAN11p10MParams.SweepTimeAuto = true;
            //***************
            //**802.11p 5MHz CB  *****
            //***************
            m_WLAN11p5MParams.Span = 6.25e6;
            // Span 6.25e6 above against a 5e6 limit, ratio 1.25.
            m_WLAN11p5MParams.ResBW = 1e5; // 4.4643e4
            m_WLAN11p5MParams.ResBWAuto = false;
            m_WLAN11p5MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11p5MParams.VideoBWAuto = true; 
            m_WLAN11p5MParams.SweepPoints = 1001;
            m_WLAN11p5MParams.OBWLimit = 5e6; // 99% power default
            m_WLAN11p5MParams.OBWLimitOnOff = true;
            m_WLAN11p5MParams.SweepTimeAuto = true;
            //***************
            //**11af 6MHz CB  *****
            //***************
            m_WLAN11af6MParams.Span = 7.5e6;
            // The 802.11af blocks also use 1e5; span 7.5e6 above against a 6e6 limit.
            m_WLAN11af6MParams.ResBW = 1e5; // 5.3570e4
            m_WLAN11af6MParams.ResBWAuto = false;
            m_WLAN11af6MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11af6MParams.VideoBWAuto = true; 
            m_WLAN11af6MParams.SweepPoints = 1001;
            m_WLAN11af6MParams.OBWLimit = 6e6; // 99% power default
            m_WLAN11af6MParams.OBWLimitOnOff = true;
            m_WLAN11af6MParams.SweepTimeAuto = true;
            //***************
            //**11af 7MHz CB  *****
            //***************
            m_WLAN11af7MParams.Span = 8.75e6;
            // Span 8.75e6 above against a 7e6 limit.
            m_WLAN11af7MParams.ResBW = 1e5; // 6.2500e4
            m_WLAN11af7MParams.ResBWAuto = false;
            m_WLAN11af7MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11af7MParams.VideoBWAuto = true; 
            m_WLAN11af7MParams.SweepPoints = 1001;
            m_WLAN11af7MParams.OBWLimit = 7e6; // 99% power default
            m_WLAN11af7MParams.OBWLimitOnOff = true;
            m_WLAN11af7MParams.SweepTimeAuto = true;
            //***************
            //**11af 8MHz CB  *****
            //***************
            m_WLAN11af8MParams.Span = 1e7;
            // Last configuration: span 1e7 above against an 8e6 limit, ratio 1.25; its table is
            // filled by the final AddDefaultSettingsToHash call in the constructor.
            m_WLAN11af8MParams.ResBW = 1e5; // 7.1430e4
            m_WLAN11af8MParams.ResBWAuto = false;
            m_WLAN11af8MParams.VideoBW = 1e6; // For best avarage 
            m_WLAN11af8MParams.VideoBWAuto = true; 
            m_WLAN11af8MParams.SweepPoints = 1001;
            m_WLAN11af8MParams.OBWLimit = 8e6; // 99% power default
            m_WLAN11af8MParams.OBWLimitOnOff = true;
            m_WLAN11af8MParams.SweepTimeAuto = true;
        }
    }
}
