/*
 * Builds fixed default settings for a channel-power measurement, one Hashtable per radio standard
 * and channel bandwidth: twelve WiMAX OFDMA, seven LTE and eighteen WLAN presets. The constructor
 * first creates every table empty. InitializeEachRadioStdParamValues then sets the integration
 * bandwidth, span, resolution and video bandwidth flags, RRC filter values and sweep values on one
 * RadioStdDependentParams object per preset. AddDefaultSettingsToHash copies each object into its
 * table under fixed string keys. Two presets, WiMAX 1.25 MHz and LTE 10 MHz, are built as local
 * objects and copied during the initialize step instead, which is why the constructor's copy calls
 * skip them. Every table is filled once, during construction, and no method here changes it
 * afterwards.
 */
using System;
using System.Collections;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Holds one preset table per standard and bandwidth. A caller picks the table for the selected
    /// standard and reads values by the string keys that AddDefaultSettingsToHash writes, checking
    /// each auto flag before expecting the matching manual value.
    /// </summary>
    public class RadioStandardOnChp
    {
        //  These parameters are not in the task list (menu controller) like others.  They are helpers for the radio standard stuff.
        internal const string RrcFilterOnOffName = "RRC Filter State";
        /// <summary>
        /// Key for the RRC filter bandwidth entry. It is a shared constant so that code reading the
        /// tables uses exactly the string that AddDefaultSettingsToHash writes.
        /// </summary>
        internal const string RrcFilterBWName = "RRC Filter BW";
        /// <summary>
        /// Key for the RRC roll-off entry; every preset in this class stores 0.22 under it.
        /// </summary>
        internal const string RrcFilterAlphaName = "RRC Filter Alpha";

        /// <summary>
        /// WiMAX OFDMA tables, one per channel bandwidth. Each stores a span of twice the
        /// integration bandwidth, a manual 100e3 resolution bandwidth, and an RRC filter that is
        /// off with a 10e6 bandwidth; for example, the 3.5 MHz table holds Integ BW 3.5e6 and Span
        /// 7e6. The private setters mean only this class assigns the references, and only the
        /// constructor does so.
        /// </summary>
        internal Hashtable RadioStdHashtableWimaxOfdmaBw1_25MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw3_5MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw4_375MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw5MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw7MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw8_75MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw10MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw14MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw15MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw17_5MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw20MHz { get; private set; }
        internal Hashtable RadioStdHashtableWimaxOfdmaBw28MHz { get; private set; }

        /// <summary>
        /// LTE tables. Resolution bandwidth auto is on in every LTE preset, so the ResBW figures in
        /// InitializeEachRadioStdParamValues are never written into these tables. For the MHz
        /// presets the span is 1.5 times the integration bandwidth, so 1.4e6 gives 2.1e6.
        /// </summary>
        internal Hashtable RadioStdHashtableLteBw1_4MHz { get; private set; }
        internal Hashtable RadioStdHashtableLteBw3MHz { get; private set; }
        internal Hashtable RadioStdHashtableLteBw5MHz { get; private set; }
        internal Hashtable RadioStdHashtableLteBw10MHz { get; private set; }
        internal Hashtable RadioStdHashtableLteBw15MHz { get; private set; }
        internal Hashtable RadioStdHashtableLteBw20MHz { get; private set; }
        /// <summary>
        /// The 200 kHz preset differs from the other LTE presets: its span is twice the integration
        /// bandwidth (400e3), and its RRC filter bandwidth is 180e3 instead of 3.84e6.
        /// </summary>
        internal Hashtable RadioStdHashtableLteBw200kHz { get; private set; }

        /// <summary>
        /// The WLAN tables are public, unlike the internal WiMAX and LTE ones, so code outside this
        /// assembly can read them. The private setter blocks reassigning a table, but because
        /// Hashtable is mutable, any holder of the reference can still change its entries.
        /// </summary>
        public Hashtable RadioStdHashWlan11ag { get; private set; }
        public Hashtable RadioStdHashWlan11bg { get; private set; }
        public Hashtable RadioStdHashWlan11n20M { get; private set; }
        public Hashtable RadioStdHashWlan11n40M { get; private set; }
        public Hashtable RadioStdHashWlanDSSSOFDM { get; private set; }
        public Hashtable RadioStdHashWlan11ac80M { get; private set; }
        /// <summary>
        /// This preset keeps Integ BW at 80e6 but widens Span to 360e6, 4.5 times the integration
        /// bandwidth. Every other WLAN preset uses 1.5 times.
        /// </summary>
        public Hashtable RadioStdHashWlan11acTwo80M { get; private set; }
        public Hashtable RadioStdHashWlan11ac160M { get; private set; }
        public Hashtable RadioStdHashWlan11ah1M { get; private set; }
        public Hashtable RadioStdHashWlan11ah2M { get; private set; }
        public Hashtable RadioStdHashWlan11ah4M { get; private set; }
        public Hashtable RadioStdHashWlan11ah8M { get; private set; }
        public Hashtable RadioStdHashWlan11ah16M { get; private set; }
        public Hashtable RadioStdHashWlan11p10M { get; private set; }
        public Hashtable RadioStdHashWlan11p5M { get; private set; }
        public Hashtable RadioStdHashWlan11af6M { get; private set; }
        public Hashtable RadioStdHashWlan11af7M { get; private set; }
        public Hashtable RadioStdHashWlan11af8M { get; private set; }

        /// <summary>
        /// Parameter objects that InitializeEachRadioStdParamValues fills and the constructor then
        /// copies into the matching tables. Field initializers run before the constructor body, so
        /// each object already exists when the initialize step sets its properties.
        /// </summary>
        private readonly RadioStdDependentParams m_lteBw10MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw15MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw1_4MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw20MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw3MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw5MHzParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_lteBw200kHzParams = new RadioStdDependentParams();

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
        /// For these WLAN objects, InitializeEachRadioStdParamValues never assigns RrcFilterOnOff
        /// or SweepTime. The RRC state copied into each WLAN table is therefore whatever
        /// RadioStdDependentParams starts with.
        /// </summary>
        private readonly RadioStdDependentParams m_wlan11agParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11bgParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11n20MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11n40MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlanDSSSOFDMParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ac80MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ac160MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11acTwo80MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ah1MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ah2MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ah4MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ah8MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11ah16MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11p10MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11p5MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11af6MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11af7MParams = new RadioStdDependentParams();
        private readonly RadioStdDependentParams m_wlan11af8MParams = new RadioStdDependentParams();

        /// <summary>
        /// The steps must run in this order. Every table has to exist before
        /// InitializeEachRadioStdParamValues runs, because that method adds entries directly to two
        /// of them. The parameter objects have to be filled before AddDefaultSettingsToHash copies
        /// them, or the tables would receive unset values.
        /// </summary>
        public RadioStandardOnChp()
        {
            // The order in which the tables are created has no effect; what matters is that all of
            // them exist before any fill call.
            RadioStdHashWlanDSSSOFDM = new Hashtable();
            RadioStdHashWlan11n40M = new Hashtable();
            RadioStdHashWlan11n20M = new Hashtable();
            RadioStdHashWlan11bg = new Hashtable();
            RadioStdHashWlan11ag = new Hashtable();
            RadioStdHashWlan11ac80M = new Hashtable();
            RadioStdHashWlan11ac160M = new Hashtable();
            RadioStdHashWlan11acTwo80M = new Hashtable();
            RadioStdHashWlan11ah1M = new Hashtable();
            RadioStdHashWlan11ah2M = new Hashtable();
            RadioStdHashWlan11ah4M = new Hashtable();
            RadioStdHashWlan11ah8M = new Hashtable();
            RadioStdHashWlan11ah16M = new Hashtable();
            RadioStdHashWlan11p10M = new Hashtable();
            RadioStdHashWlan11p5M = new Hashtable();
            RadioStdHashWlan11af6M = new Hashtable();
            RadioStdHashWlan11af7M = new Hashtable();
            RadioStdHashWlan11af8M = new Hashtable();

            RadioStdHashtableLteBw20MHz = new Hashtable();
            RadioStdHashtableLteBw15MHz = new Hashtable();
            RadioStdHashtableLteBw10MHz = new Hashtable();
            RadioStdHashtableLteBw5MHz = new Hashtable();
            RadioStdHashtableLteBw3MHz = new Hashtable();
            RadioStdHashtableLteBw1_4MHz = new Hashtable();
            RadioStdHashtableLteBw200kHz = new Hashtable();

            RadioStdHashtableWimaxOfdmaBw28MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw20MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw17_5MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw15MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw14MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw10MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw8_75MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw7MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw5MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw4_375MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw3_5MHz = new Hashtable();
            RadioStdHashtableWimaxOfdmaBw1_25MHz = new Hashtable();

            // Fills all the parameter objects and, for the WiMAX 1.25 MHz and LTE 10 MHz presets,
            // fills their tables directly.
            InitializeEachRadioStdParamValues();

            // The WiMAX copies start at 3.5 MHz because the 1.25 MHz table is already full by this
            // point. Copying it again would make Hashtable.Add throw ArgumentException on the
            // first duplicate key, "Integ BW".
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw3_5MHz, m_wimaxOfdmaBw3_5MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw4_375MHz, m_wimaxOfdmaBw4_375MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw5MHz, m_wimaxOfdmaBw5MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw7MHz, m_wimaxOfdmaBw7MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw8_75MHz, m_wimaxOfdmaBw8_75MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw10MHz, m_wimaxOfdmaBw10MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw14MHz, m_wimaxOfdmaBw14MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw15MHz, m_wimaxOfdmaBw15MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw17_5MHz, m_wimaxOfdmaBw17_5MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw20MHz, m_wimaxOfdmaBw20MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw28MHz, m_wimaxOfdmaBw28MHzParams);

            // LTE 10 MHz is left out for the same reason: its table was filled from a local object
            // inside InitializeEachRadioStdParamValues.
            AddDefaultSettingsToHash(RadioStdHashtableLteBw1_4MHz, m_lteBw1_4MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableLteBw3MHz, m_lteBw3MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableLteBw5MHz, m_lteBw5MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableLteBw15MHz, m_lteBw15MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableLteBw20MHz, m_lteBw20MHzParams);
            AddDefaultSettingsToHash(RadioStdHashtableLteBw200kHz, m_lteBw200kHzParams);


            // Every WLAN preset sets SweepTimeAuto true and VideoBWAuto true, so none of these
            // tables gets a Sweep Time or Video Bandwidth entry. Each does get Resolution Band
            // Width, because ResBWAuto is false.
            AddDefaultSettingsToHash(RadioStdHashWlan11ag, m_wlan11agParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11bg, m_wlan11bgParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11n20M, m_wlan11n20MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11n40M, m_wlan11n40MParams);
            AddDefaultSettingsToHash(RadioStdHashWlanDSSSOFDM, m_wlanDSSSOFDMParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ac80M, m_wlan11ac80MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ac160M, m_wlan11ac160MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11acTwo80M, m_wlan11acTwo80MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ah1M, m_wlan11ah1MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ah2M, m_wlan11ah2MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ah4M, m_wlan11ah4MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ah8M, m_wlan11ah8MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11ah16M, m_wlan11ah16MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11p10M, m_wlan11p10MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11p5M, m_wlan11p5MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11af6M, m_wlan11af6MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11af7M, m_wlan11af7MParams);
            AddDefaultSettingsToHash(RadioStdHashWlan11af8M, m_wlan11af8MParams);
        }

        /// <summary>
        /// Writes one preset into a table under fixed string keys. Nine entries are always written;
        /// Resolution Band Width, Video Bandwidth and Sweep Time are added only when their auto
        /// flag is false. For example, WiMAX 3.5 MHz has ResBWAuto false and the other two flags
        /// true, which gives ten entries including Resolution Band Width = 100e3. Hashtable.Add
        /// throws if a key already exists, so each table can pass through here only once. A null
        /// table or null params throws NullReferenceException.
        /// </summary>
        private void AddDefaultSettingsToHash(Hashtable radioStdHash, RadioStdDependentParams radioStdParams)
        {
            // These key strings are what readers look up, so renaming one here breaks every reader
            // that still uses the old text. Note that the manual RBW key is Resolution Band Width,
            // which is worded differently from the Resolution Bandwidth Auto key.
            radioStdHash.Add("Integ BW", radioStdParams.IntegBW);
            radioStdHash.Add("Span", radioStdParams.Span);
            radioStdHash.Add("Resolution Bandwidth Auto", radioStdParams.ResBWAuto);
            // A manual resolution bandwidth is stored only when auto is off. Among these presets
            // that holds for WiMAX and WLAN, but not for LTE.
            if (!radioStdParams.ResBWAuto)
            {
                radioStdHash.Add("Resolution Band Width", radioStdParams.ResBW);
            }
            radioStdHash.Add("Video Bandwidth Auto", radioStdParams.VideoBWAuto);
            // Every preset in this class sets VideoBWAuto true, so this branch adds nothing for
            // any of them.
            if (!radioStdParams.VideoBWAuto)
            {
                radioStdHash.Add("Video Bandwidth", radioStdParams.VideoBW);
            }
            // The three RRC entries use the class constants as keys. The filter bandwidth and
            // alpha are stored even when the filter state is off.
            radioStdHash.Add(RrcFilterOnOffName, radioStdParams.RrcFilterOnOff);
            radioStdHash.Add(RrcFilterBWName, radioStdParams.RrcFilterBW);
            radioStdHash.Add(RrcFilterAlphaName, radioStdParams.RrcFilterAlpha);
            // Every preset stores 1001 sweep points.
            radioStdHash.Add("Sweep Points", radioStdParams.SweepPoints);
            radioStdHash.Add("Sweep Time Auto", radioStdParams.SweepTimeAuto);
            // Sweep time follows the same pattern as RBW. All presets set SweepTimeAuto true, so
            // the .002 and .0036 SweepTime values never reach a table.
            if (!radioStdParams.SweepTimeAuto)
            {
                radioStdHash.Add("Sweep Time", radioStdParams.SweepTime);
            }
        }

        /// <summary>
        /// Sets the values of every preset. Most presets are written into the readonly field
        /// objects for the constructor to copy. The WiMAX 1.25 MHz and LTE 10 MHz presets are
        /// instead built as local objects and written straight into their tables here, so this
        /// method must run after the tables are created and only once per instance.
        /// </summary>
        private void InitializeEachRadioStdParamValues()
        {
            // A local preset with the same values as the other WiMAX presets apart from IntegBW
            // 1.25e6 and Span 2.5e6. The object is not kept once this method returns; only the
            // table entries remain.
            var wimaxOfdmaBw1_25MHzParams = new RadioStdDependentParams
            {
                IntegBW = 1.25e6,
                Span = 2.5e6,
                ResBW = 100e3,
                ResBWAuto = false,
                VideoBWAuto = true,
                RrcFilterBW = 10e6,
                RrcFilterAlpha = 0.22,
                RrcFilterOnOff = false,
                SweepPoints = 1001,
                SweepTime = .002,
                SweepTimeAuto = true
            };
            // Fills the table now, which is why the constructor has no copy call for this preset.
            AddDefaultSettingsToHash(RadioStdHashtableWimaxOfdmaBw1_25MHz, wimaxOfdmaBw1_25MHzParams);

            // The WiMAX presets share ResBW 100e3 with auto off, an RRC filter that is off at 10e6
            // bandwidth, and alpha 0.22. Only IntegBW and Span change between them, with Span
            // always twice IntegBW.
            m_wimaxOfdmaBw3_5MHzParams.IntegBW = 3.5e6;
            m_wimaxOfdmaBw3_5MHzParams.Span = 7e6;
            m_wimaxOfdmaBw3_5MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw3_5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw3_5MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw3_5MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw3_5MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw3_5MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw3_5MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw3_5MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw3_5MHzParams.SweepTimeAuto = true;

            // Doubling 4.375e6 gives a span of 8.75e6, which is the integration bandwidth of the
            // 8.75 MHz preset.
            m_wimaxOfdmaBw4_375MHzParams.IntegBW = 4.375e6;
            m_wimaxOfdmaBw4_375MHzParams.Span = 8.75e6;
            m_wimaxOfdmaBw4_375MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw4_375MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw4_375MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw4_375MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw4_375MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw4_375MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw4_375MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw4_375MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw4_375MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw5MHzParams.IntegBW = 5e6;
            m_wimaxOfdmaBw5MHzParams.Span = 10.0e6;
            m_wimaxOfdmaBw5MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw5MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw5MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw5MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw5MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw5MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw5MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw5MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw7MHzParams.IntegBW = 7e6;
            m_wimaxOfdmaBw7MHzParams.Span = 14e6;
            m_wimaxOfdmaBw7MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw7MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw7MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw7MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw7MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw7MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw7MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw7MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw7MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw8_75MHzParams.IntegBW = 8.75e6;
            m_wimaxOfdmaBw8_75MHzParams.Span = 17.5e6;
            m_wimaxOfdmaBw8_75MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw8_75MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw8_75MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw8_75MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw8_75MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw8_75MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw8_75MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw8_75MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw8_75MHzParams.SweepTimeAuto = true;

            // The RRC filter bandwidth is 10e6 for every WiMAX size, so it equals IntegBW only in
            // this preset.
            m_wimaxOfdmaBw10MHzParams.IntegBW = 10e6;
            m_wimaxOfdmaBw10MHzParams.Span = 20e6;
            m_wimaxOfdmaBw10MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw10MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw10MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw10MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw10MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw10MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw10MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw10MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw10MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw14MHzParams.IntegBW = 14e6;
            m_wimaxOfdmaBw14MHzParams.Span = 28e6;
            m_wimaxOfdmaBw14MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw14MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw14MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw14MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw14MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw14MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw14MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw14MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw14MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw15MHzParams.IntegBW = 15e6;
            m_wimaxOfdmaBw15MHzParams.Span = 30e6;
            m_wimaxOfdmaBw15MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw15MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw15MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw15MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw15MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw15MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw15MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw15MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw15MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw17_5MHzParams.IntegBW = 17.5e6;
            m_wimaxOfdmaBw17_5MHzParams.Span = 35e6;
            m_wimaxOfdmaBw17_5MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw17_5MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw17_5MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw17_5MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw17_5MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw17_5MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw17_5MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw17_5MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw17_5MHzParams.SweepTimeAuto = true;

            m_wimaxOfdmaBw20MHzParams.IntegBW = 20e6;
            m_wimaxOfdmaBw20MHzParams.Span = 40e6;
            m_wimaxOfdmaBw20MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw20MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw20MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw20MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw20MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw20MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw20MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw20MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw20MHzParams.SweepTimeAuto = true;

            // The largest WiMAX preset: 28e6 integrated over a 56e6 span.
            m_wimaxOfdmaBw28MHzParams.IntegBW = 28e6;
            m_wimaxOfdmaBw28MHzParams.Span = 56e6;
            m_wimaxOfdmaBw28MHzParams.ResBW = 100e3;
            m_wimaxOfdmaBw28MHzParams.ResBWAuto = false;
            m_wimaxOfdmaBw28MHzParams.VideoBWAuto = true;
            m_wimaxOfdmaBw28MHzParams.RrcFilterBW = 10e6;
            m_wimaxOfdmaBw28MHzParams.RrcFilterAlpha = 0.22;
            m_wimaxOfdmaBw28MHzParams.RrcFilterOnOff = false;
            m_wimaxOfdmaBw28MHzParams.SweepPoints = 1001;
            m_wimaxOfdmaBw28MHzParams.SweepTime = .002;
            m_wimaxOfdmaBw28MHzParams.SweepTimeAuto = true;

            // The LTE presets turn ResBWAuto on, so the ResBW set here stays in the object and is
            // not copied to the table. The RRC filter bandwidth is 3.84e6 for every MHz-wide LTE
            // preset.
            m_lteBw1_4MHzParams.IntegBW = 1.4e6;
            m_lteBw1_4MHzParams.Span = 2.1e6;
            m_lteBw1_4MHzParams.ResBW = 20e3;
            m_lteBw1_4MHzParams.ResBWAuto = true;
            m_lteBw1_4MHzParams.VideoBWAuto = true;
            m_lteBw1_4MHzParams.RrcFilterBW = 3.84e6;
            m_lteBw1_4MHzParams.RrcFilterAlpha = 0.22;
            m_lteBw1_4MHzParams.RrcFilterOnOff = false;
            m_lteBw1_4MHzParams.SweepPoints = 1001;
            m_lteBw1_4MHzParams.SweepTime = .002;
            m_lteBw1_4MHzParams.SweepTimeAuto = true;

            m_lteBw3MHzParams.IntegBW = 3.0e6;
            m_lteBw3MHzParams.Span = 4.5e6;
            m_lteBw3MHzParams.ResBW = 43e3;
            m_lteBw3MHzParams.ResBWAuto = true;
            m_lteBw3MHzParams.VideoBWAuto = true;
            m_lteBw3MHzParams.RrcFilterBW = 3.84e6;
            m_lteBw3MHzParams.RrcFilterAlpha = 0.22;
            m_lteBw3MHzParams.RrcFilterOnOff = false;
            m_lteBw3MHzParams.SweepPoints = 1001;
            m_lteBw3MHzParams.SweepTime = .002;
            m_lteBw3MHzParams.SweepTimeAuto = true;


            // Span 7.5e6 is 1.5 times the 5e6 integration bandwidth. The table gets exactly nine
            // entries because all three auto flags are true.
            m_lteBw5MHzParams.IntegBW = 5e6;
            m_lteBw5MHzParams.Span = 7.5e6;
            m_lteBw5MHzParams.ResBW = 68e3;
            m_lteBw5MHzParams.ResBWAuto = true;
            m_lteBw5MHzParams.VideoBWAuto = true;
            m_lteBw5MHzParams.RrcFilterBW = 3.84e6;
            m_lteBw5MHzParams.RrcFilterAlpha = 0.22;
            m_lteBw5MHzParams.RrcFilterOnOff = false;
            m_lteBw5MHzParams.SweepPoints = 1001;
            m_lteBw5MHzParams.SweepTime = .002;
            m_lteBw5MHzParams.SweepTimeAuto = true;

            // A local object like the WiMAX 1.25 MHz one; it is written to the LTE 10 MHz table
            // immediately below.
            var lteBw10MHzParams = new RadioStdDependentParams
            {
                IntegBW = 10e6,
                Span = 15e6,
                ResBW = 150e3,
                ResBWAuto = true,
                VideoBWAuto = true,
                RrcFilterBW = 3.84e6,
                RrcFilterAlpha = 0.22,
                RrcFilterOnOff = false,
                SweepPoints = 1001,
                SweepTime = .002,
                SweepTimeAuto = true
            };
            // This table is filled here, before the constructor's own copy calls run, which is why
            // those calls skip LTE 10 MHz.
            AddDefaultSettingsToHash(RadioStdHashtableLteBw10MHz, lteBw10MHzParams);

            m_lteBw15MHzParams.IntegBW = 15e6;
            m_lteBw15MHzParams.Span = 22.5e6;
            m_lteBw15MHzParams.ResBW = 220e3;
            m_lteBw15MHzParams.ResBWAuto = true;
            m_lteBw15MHzParams.VideoBWAuto = true;
            m_lteBw15MHzParams.RrcFilterBW = 3.84e6;
            m_lteBw15MHzParams.RrcFilterAlpha = 0.22;
            m_lteBw15MHzParams.RrcFilterOnOff = false;
            m_lteBw15MHzParams.SweepPoints = 1001;
            m_lteBw15MHzParams.SweepTime = .002;
            m_lteBw15MHzParams.SweepTimeAuto = true;


            // ResBW 270e3 is set on the object but never stored in the table, because ResBWAuto is
            // true.
            m_lteBw20MHzParams.IntegBW = 20e6;
            m_lteBw20MHzParams.Span = 30e6;
            m_lteBw20MHzParams.ResBW = 270e3;
            m_lteBw20MHzParams.ResBWAuto = true;
            m_lteBw20MHzParams.VideoBWAuto = true;
            m_lteBw20MHzParams.RrcFilterBW = 3.84e6;
            m_lteBw20MHzParams.RrcFilterAlpha = 0.22;
            m_lteBw20MHzParams.RrcFilterOnOff = false;
            m_lteBw20MHzParams.SweepPoints = 1001;
            m_lteBw20MHzParams.SweepTime = .002;
            m_lteBw20MHzParams.SweepTimeAuto = true;

            // The 200 kHz preset has a span of twice IntegBW, an RRC bandwidth of 180e3 and a
            // SweepTime of .0036. Since SweepTimeAuto is true, that time is not stored.
            m_lteBw200kHzParams.IntegBW = 200e3;
            m_lteBw200kHzParams.Span = 400e3;
            m_lteBw200kHzParams.ResBW = 10e3;
            m_lteBw200kHzParams.ResBWAuto = true;
            m_lteBw200kHzParams.VideoBWAuto = true;
            m_lteBw200kHzParams.RrcFilterBW = 180e3;
            m_lteBw200kHzParams.RrcFilterAlpha = 0.22;
            m_lteBw200kHzParams.RrcFilterOnOff = false;
            m_lteBw200kHzParams.SweepPoints = 1001;
            m_lteBw200kHzParams.SweepTime = .0036;
            m_lteBw200kHzParams.SweepTimeAuto = true;


            // The WLAN presets set neither RrcFilterOnOff nor SweepTime. The RRC state written to
            // the table comes from the object's initial value, and Sweep Time is skipped because
            // SweepTimeAuto is true.
            m_wlan11agParams.IntegBW = 20e6;
            m_wlan11agParams.Span = 30e6;
            m_wlan11agParams.RrcFilterBW = 16.6e6;
            m_wlan11agParams.RrcFilterAlpha = .22;
            m_wlan11agParams.ResBW = 100e3;
            m_wlan11agParams.ResBWAuto = false;
            m_wlan11agParams.VideoBWAuto = true;
            m_wlan11agParams.SweepPoints = 1001;
            m_wlan11agParams.SweepTimeAuto = true;

            // Unlike the other WLAN presets, 11b/g uses IntegBW 25e6 with an RRC bandwidth of 22e6
            // and a span of 37.5e6.
            m_wlan11bgParams.IntegBW = 25e6;
            m_wlan11bgParams.Span = 37.5e6;
            m_wlan11bgParams.RrcFilterBW = 22e6;
            m_wlan11bgParams.RrcFilterAlpha = .22;
            m_wlan11bgParams.ResBW = 100e3;
            m_wlan11bgParams.ResBWAuto = false;
            m_wlan11bgParams.VideoBWAuto = true;
            m_wlan11bgParams.SweepPoints = 1001;
            m_wlan11bgParams.SweepTimeAuto = true;

            m_wlan11n20MParams.IntegBW = 20e6;
            m_wlan11n20MParams.Span = 30e6;
            m_wlan11n20MParams.RrcFilterBW = 17.8e6;
            m_wlan11n20MParams.RrcFilterAlpha = .22;
            m_wlan11n20MParams.ResBW = 100e3;
            m_wlan11n20MParams.ResBWAuto = false;
            m_wlan11n20MParams.VideoBWAuto = true;
            m_wlan11n20MParams.SweepPoints = 1001;
            m_wlan11n20MParams.SweepTimeAuto = true;

            // The RRC bandwidth of 36.6e6 sits below the 40e6 integration bandwidth, as 17.8e6
            // does against 20e6 in the 20 MHz preset.
            m_wlan11n40MParams.IntegBW = 40e6;
            m_wlan11n40MParams.Span = 60e6;
            m_wlan11n40MParams.RrcFilterBW = 36.6e6;
            m_wlan11n40MParams.RrcFilterAlpha = .22;
            m_wlan11n40MParams.ResBW = 100e3;
            m_wlan11n40MParams.ResBWAuto = false;
            m_wlan11n40MParams.VideoBWAuto = true;
            m_wlan11n40MParams.SweepPoints = 1001;
            m_wlan11n40MParams.SweepTimeAuto = true;

            m_wlanDSSSOFDMParams.IntegBW = 20e6;
            m_wlanDSSSOFDMParams.Span = 30e6;
            m_wlanDSSSOFDMParams.RrcFilterBW = 16.6e6;
            m_wlanDSSSOFDMParams.RrcFilterAlpha = .22;
            m_wlanDSSSOFDMParams.ResBW = 100e3;
            m_wlanDSSSOFDMParams.ResBWAuto = false;
            m_wlanDSSSOFDMParams.VideoBWAuto = true;
            m_wlanDSSSOFDMParams.SweepPoints = 1001;
            m_wlanDSSSOFDMParams.SweepTimeAuto = true;

            // From this preset on, the RRC filter bandwidth equals IntegBW in every WLAN preset.
            m_wlan11ac80MParams.IntegBW = 80e6;
            m_wlan11ac80MParams.Span = 120e6;
            m_wlan11ac80MParams.RrcFilterBW = 80e6;
            m_wlan11ac80MParams.RrcFilterAlpha = .22;
            m_wlan11ac80MParams.ResBW = 100e3;
            m_wlan11ac80MParams.ResBWAuto = false;
            m_wlan11ac80MParams.VideoBWAuto = true;
            m_wlan11ac80MParams.SweepPoints = 1001;
            m_wlan11ac80MParams.SweepTimeAuto = true;

            m_wlan11ac160MParams.IntegBW = 160e6;
            m_wlan11ac160MParams.Span = 240e6;
            m_wlan11ac160MParams.RrcFilterBW = 160e6;
            m_wlan11ac160MParams.RrcFilterAlpha = .22;
            m_wlan11ac160MParams.ResBW = 100e3;
            m_wlan11ac160MParams.ResBWAuto = false;
            m_wlan11ac160MParams.VideoBWAuto = true;
            m_wlan11ac160MParams.SweepPoints = 1001;
            m_wlan11ac160MParams.SweepTimeAuto = true;

            // A two-segment preset: the integration bandwidth stays at 80e6 while the span widens
            // to 360e6.
            m_wlan11acTwo80MParams.IntegBW = 80e6;
            m_wlan11acTwo80MParams.Span = 360e6;
            m_wlan11acTwo80MParams.RrcFilterBW = 80e6;
            m_wlan11acTwo80MParams.RrcFilterAlpha = .22;
            m_wlan11acTwo80MParams.ResBW = 100e3;
            m_wlan11acTwo80MParams.ResBWAuto = false;
            m_wlan11acTwo80MParams.VideoBWAuto = true;
            m_wlan11acTwo80MParams.SweepPoints = 1001;
            m_wlan11acTwo80MParams.SweepTimeAuto = true;

            // The 11ah presets use a manual resolution bandwidth of 10e3 instead of 100e3. Because
            // ResBWAuto is false, that value is stored under Resolution Band Width.
            m_wlan11ah1MParams.IntegBW = 1e6;
            m_wlan11ah1MParams.Span = 1.5e6;
            m_wlan11ah1MParams.RrcFilterBW = 1e6;
            m_wlan11ah1MParams.RrcFilterAlpha = .22;
            m_wlan11ah1MParams.ResBW = 10e3;
            m_wlan11ah1MParams.ResBWAuto = false;
            m_wlan11ah1MParams.VideoBWAuto = true;
            m_wlan11ah1MParams.SweepPoints = 1001;
            m_wlan11ah1MParams.SweepTimeAuto = true;

            m_wlan11ah2MParams.IntegBW = 2e6;
            m_wlan11ah2MParams.Span = 3e6;
            m_wlan11ah2MParams.RrcFilterBW = 2e6;
            m_wlan11ah2MParams.RrcFilterAlpha = .22;
            m_wlan11ah2MParams.ResBW = 10e3;
            m_wlan11ah2MParams.ResBWAuto = false;
            m_wlan11ah2MParams.VideoBWAuto = true;
            m_wlan11ah2MParams.SweepPoints = 1001;
            m_wlan11ah2MParams.SweepTimeAuto = true;

            m_wlan11ah4MParams.IntegBW = 4e6;
            m_wlan11ah4MParams.Span = 6e6;
            m_wlan11ah4MParams.RrcFilterBW = 4e6;
            m_wlan11ah4MParams.RrcFilterAlpha = .22;
            m_wlan11ah4MParams.ResBW = 10e3;
            m_wlan11ah4MParams.ResBWAuto = false;
            m_wlan11ah4MParams.VideoBWAuto = true;
            m_wlan11ah4MParams.SweepPoints = 1001;
            m_wlan11ah4MParams.SweepTimeAuto = true;

            m_wlan11ah8MParams.IntegBW = 8e6;
            m_wlan11ah8MParams.Span = 12e6;
            m_wlan11ah8MParams.RrcFilterBW = 8e6;
            m_wlan11ah8MParams.RrcFilterAlpha = .22;
            m_wlan11ah8MParams.ResBW = 10e3;
            m_wlan11ah8MParams.ResBWAuto = false;
            m_wlan11ah8MParams.VideoBWAuto = true;
            m_wlan11ah8MParams.SweepPoints = 1001;
            m_wlan11ah8MParams.SweepTimeAuto = true;

            m_wlan11ah16MParams.IntegBW = 16e6;
            m_wlan11ah16MParams.Span = 24e6;
            m_wlan11ah16MParams.RrcFilterBW = 16e6;
            m_wlan11ah16MParams.RrcFilterAlpha = .22;
            m_wlan11ah16MParams.ResBW = 10e3;
            m_wlan11ah16MParams.ResBWAuto = false;
            m_wlan11ah16MParams.VideoBWAuto = true;
            m_wlan11ah16MParams.SweepPoints = 1001;
            m_wlan11ah16MParams.SweepTimeAuto = true;

            // The 11p presets return to ResBW 100e3, while IntegBW, Span and RRC bandwidth follow
            // the same 1, 1.5 and 1 ratios as the 11ah presets.
            m_wlan11p10MParams.IntegBW = 10e6;
            m_wlan11p10MParams.Span = 15e6;
            m_wlan11p10MParams.RrcFilterBW = 10e6;
            m_wlan11p10MParams.RrcFilterAlpha = .22;
            m_wlan11p10MParams.ResBW = 100e3;
            m_wlan11p10MParams.ResBWAuto = false;
            m_wlan11p10MParams.VideoBWAuto = true;
            m_wlan11p10MParams.SweepPoints = 1001;
            m_wlan11p10MParams.SweepTimeAuto = true;

            m_wlan11p5MParams.IntegBW = 5e6;
            m_wlan11p5MParams.Span = 7.5e6;
            m_wlan11p5MParams.RrcFilterBW = 5e6;
            m_wlan11p5MParams.RrcFilterAlpha = .22;
            m_wlan11p5MParams.ResBW = 100e3;
            m_wlan11p5MParams.ResBWAuto = false;
            m_wlan11p5MParams.VideoBWAuto = true;
            m_wlan11p5MParams.SweepPoints = 1001;
            m_wlan11p5MParams.SweepTimeAuto = true;

            // The 11af presets use 6e6, 7e6 and 8e6 integration bandwidths, each with a span 1.5
            // times larger and an equal RRC bandwidth.
            m_wlan11af6MParams.IntegBW = 6e6;
            m_wlan11af6MParams.Span = 9e6;
            m_wlan11af6MParams.RrcFilterBW = 6e6;
            m_wlan11af6MParams.RrcFilterAlpha = .22;
            m_wlan11af6MParams.ResBW = 100e3;
            m_wlan11af6MParams.ResBWAuto = false;
            m_wlan11af6MParams.VideoBWAuto = true;
            m_wlan11af6MParams.SweepPoints = 1001;
            m_wlan11af6MParams.SweepTimeAuto = true;

            m_wlan11af7MParams.IntegBW = 7e6;
            m_wlan11af7MParams.Span = 10.5e6;
            m_wlan11af7MParams.RrcFilterBW = 7e6;
            m_wlan11af7MParams.RrcFilterAlpha = .22;
            m_wlan11af7MParams.ResBW = 100e3;
            m_wlan11af7MParams.ResBWAuto = false;
            m_wlan11af7MParams.VideoBWAuto = true;
            m_wlan11af7MParams.SweepPoints = 1001;
            m_wlan11af7MParams.SweepTimeAuto = true;

            // The last preset. The constructor copies it into RadioStdHashWlan11af8M after this
            // method returns.
            m_wlan11af8MParams.IntegBW = 8e6;
            m_wlan11af8MParams.Span = 12e6;
            m_wlan11af8MParams.RrcFilterBW = 8e6;
            m_wlan11af8MParams.RrcFilterAlpha = .22;
            m_wlan11af8MParams.ResBW = 100e3;
            m_wlan11af8MParams.ResBWAuto = false;
            m_wlan11af8MParams.VideoBWAuto = true;
            m_wlan11af8MParams.SweepPoints = 1001;
            m_wlan11af8MParams.SweepTimeAuto = true;
        }
    }
}
