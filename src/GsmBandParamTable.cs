/*
 * Supplies preset parameters for eleven GSM radio bands and writes the chosen band's values into a
 * measurement's data dictionary. Constructing a table first makes sure GsmChannelTuningPlan has
 * tried to load the CSV channel plan. It then fills each still-empty static band slot from that
 * plan, or from built-in constants when the plan gives no entry. Because the slots are static,
 * every instance shares the same BandParams objects, and the first construction that fills a slot
 * decides which object it holds. SetGsmBandParam uses GetBandParam to pick the band, copies its
 * values into the dictionary, converts the bottom, middle and top ARFCNs to frequencies through
 * ArfcnManager, and resets the ARFCN parameter's allowed range.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    /// <summary>
    /// A class to carry GSM band parameters for presets
    /// </summary>
    public class GsmBandParamTable
    {
        #region Static Variables
        /// <summary>
        /// Static, so they are shared by all instances and live for the whole process; only the
        /// constructor assigns them, and only while they are still null.
        /// </summary>
        static BandParams m_pGsm;
        static BandParams m_eGsm;
        static BandParams m_rGsm;
        static BandParams m_erGsm;
        static BandParams m_dcs1800;
        static BandParams m_pcs1900;
        static BandParams m_gsm450;
        static BandParams m_gsm480;
        static BandParams m_gsm850;
        static BandParams m_gsm700;
        static BandParams m_tgsm810;
        #endregion

        #region internal properties
        /// <summary>
        /// Each band property hands out the shared static object itself, not a copy, so a caller
        /// that changes its arrays changes them for every table instance.
        /// </summary>
        internal BandParams PGSM
        {
            get { return m_pGsm; }
        }

        internal BandParams EGSM
        {
            get { return m_eGsm; }
        }

        internal BandParams RGSM
        {
            get { return m_rGsm; }
        }

        internal BandParams ERGSM
        {
            get { return m_erGsm; }
        }

        internal BandParams DCS1800
        {
            get { return m_dcs1800; }
        }

        internal BandParams PCS1900
        {
            get { return m_pcs1900; }
        }

        internal BandParams GSM450
        {
            get { return m_gsm450; }
        }

        internal BandParams GSM480
        {
            get { return m_gsm480; }
        }

        internal BandParams GSM850
        {
            get { return m_gsm850; }
        }

        internal BandParams GSM700
        {
            get { return m_gsm700; }
        }

        internal BandParams TGSM810
        {
            get { return m_tgsm810; }
        }
        #endregion

        #region internal classes
        /// <summary>
        /// A class to carry band parameters
        /// </summary>
        public class BandParams
        {
            #region public variables
            /// <summary>
            /// Three ARFCNs in the order bottom, middle, top of the band; from the plan they are
            /// first, first + count / 2 and first + count - 1, e.g. DCS 1800 with 374 channels from
            /// 512 gives 512, 699, 885.
            /// </summary>
            public int[] BmtArfcnArray;

            /// <summary>
            /// Uplink centre frequency in Hz used as the ARFCN-to-frequency reference; the plan
            /// derives it as a first-channel centre plus that range's duplex offset.
            /// </summary>
            public double UplinkRefFrequency;

            /// <summary>
            /// ARFCN offset to change ARFCN to frequency
            /// </summary>
            public int[] ArfcnOffsetArray;

            /// <summary>
            /// Downlink minus uplink in Hz; in the built-in values it equals TxBand[0] - RxBand[0],
            /// e.g. 935e6 - 890e6 = 45e6 for P-GSM, and it is negative for GSM 700 where Tx sits
            /// below Rx.
            /// </summary>
            public double TxRxSpacing;

            /// <summary>
            /// Start and stop of the transmit band in Hz, index 0 being the start.
            /// </summary>
            public double[] TxBand;

            /// <summary>
            /// Start and stop of the receive band in Hz, index 0 being the start.
            /// </summary>
            public double[] RxBand;
            #endregion
            /// <summary>
            /// Initialize
            /// </summary>
            public BandParams()
            {
                // The array lengths are fixed here and the rest of the code indexes them directly,
                // so BmtArfcnArray needs three slots and the others two.
                BmtArfcnArray = new int[3];
                UplinkRefFrequency = 0;
                ArfcnOffsetArray = new int[2];
                TxRxSpacing = 0;
                TxBand = new double[2];
                RxBand = new double[2];
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Constructor to load present GSM configuration
        /// </summary>
        public GsmBandParamTable()
        {
            // read channel plan from csv file
            // if csv file can't be read, use data in hard code below
            string csvPath = ".\\Applications\\GsmApplication\\GSMSTD.csv";
            // The plan is read at most once successfully; if the file was missing or unreadable,
            // IsInitialized stays false and the next construction tries to read it again. The
            // relative path is resolved against the process's current directory.
            if(false == GsmChannelTuningPlan.IsInitialized)
            {
                GsmChannelTuningPlan.ReadFromCsv(csvPath);
            }
            

            // Each band is filled only while its slot is null, so a slot already filled from the
            // constants is kept even if a later construction manages to load the CSV.
            if (m_pGsm == null)
            {
                // Returns null when the plan is not loaded or has no standard of the matching
                // name, which sends control into the fallback below.
                m_pGsm = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.PGSM);
                // backup data
                if (null == m_pGsm)
                {
                    // Fallback values follow the same layout as plan data: one range of 124
                    // channels from ARFCN 1 gives 1, 1 + 62 = 63 and 124, with both offsets equal
                    // to the first ARFCN.
                    m_pGsm = new BandParams();
                    m_pGsm.BmtArfcnArray[0] = 1;
                    m_pGsm.BmtArfcnArray[1] = 63;
                    m_pGsm.BmtArfcnArray[2] = 124;
                    m_pGsm.UplinkRefFrequency = 890.0e6;
                    m_pGsm.ArfcnOffsetArray[0] = 0;
                    m_pGsm.ArfcnOffsetArray[1] = 0;
                    m_pGsm.TxRxSpacing = 45e6;
                    m_pGsm.TxBand[0] = 935e6;
                    m_pGsm.TxBand[1] = 960e6;
                    m_pGsm.RxBand[0] = 890e6;
                    m_pGsm.RxBand[1] = 915e6;
                }
            }
            if (m_eGsm == null)
            {
                m_eGsm = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.EGSM);
                // backup data
                if (null == m_eGsm)
                {
                    // Extended bands span ARFCNs 975..1023 below 0..124 in frequency, so the
                    // bottom ARFCN is numerically larger than the top one; the second offset 1024
                    // marks where the low sub-band's numbering wraps.
                    m_eGsm = new BandParams();
                    m_eGsm.BmtArfcnArray[0] = 975;
                    m_eGsm.BmtArfcnArray[1] = 38;
                    m_eGsm.BmtArfcnArray[2] = 124;
                    m_eGsm.UplinkRefFrequency = 890.0e6;
                    m_eGsm.ArfcnOffsetArray[0] = 0;
                    m_eGsm.ArfcnOffsetArray[1] = 1024;
                    m_eGsm.TxRxSpacing = 45e6;
                    m_eGsm.TxBand[0] = 925e6;
                    m_eGsm.TxBand[1] = 960e6;
                    m_eGsm.RxBand[0] = 880e6;
                    m_eGsm.RxBand[1] = 915e6;
                }
            }
            if (m_rGsm == null)
            {
                m_rGsm = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.RGSM);
                // backup data
                if (null == m_rGsm)
                {
                    m_rGsm = new BandParams();
                    m_rGsm.BmtArfcnArray[0] = 955;
                    m_rGsm.BmtArfcnArray[1] = 28;
                    m_rGsm.BmtArfcnArray[2] = 124;
                    m_rGsm.UplinkRefFrequency = 890.0e6;
                    m_rGsm.ArfcnOffsetArray[0] = 0;
                    m_rGsm.ArfcnOffsetArray[1] = 1024;
                    m_rGsm.TxRxSpacing = 45e6;
                    m_rGsm.TxBand[0] = 921e6;
                    m_rGsm.TxBand[1] = 960e6;
                    m_rGsm.RxBand[0] = 876e6;
                    m_rGsm.RxBand[1] = 915e6;
                }
            }
            if (m_erGsm == null)
            {
                m_erGsm = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.ERGSM);
                // backup data
                if (null == m_erGsm)
                {
                    m_erGsm = new BandParams();
                    m_erGsm.BmtArfcnArray[0] = 940;
                    m_erGsm.BmtArfcnArray[1] = 20;
                    m_erGsm.BmtArfcnArray[2] = 124;
                    m_erGsm.UplinkRefFrequency = 890.0e6;
                    m_erGsm.ArfcnOffsetArray[0] = 0;
                    m_erGsm.ArfcnOffsetArray[1] = 1024;
                    m_erGsm.TxRxSpacing = 45e6;
                    m_erGsm.TxBand[0] = 918e6;
                    m_erGsm.TxBand[1] = 960e6;
                    m_erGsm.RxBand[0] = 873e6;
                    m_erGsm.RxBand[1] = 915e6;
                }
            }
            if (m_dcs1800 == null)
            {
                m_dcs1800 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.DCS1800);
                // backup data
                if (null == m_dcs1800)
                {
                    m_dcs1800 = new BandParams();
                    m_dcs1800.BmtArfcnArray[0] = 512;
                    m_dcs1800.BmtArfcnArray[1] = 699;
                    m_dcs1800.BmtArfcnArray[2] = 885;
                    m_dcs1800.ArfcnOffsetArray[0] = 512;
                    m_dcs1800.ArfcnOffsetArray[1] = 512;
                    m_dcs1800.UplinkRefFrequency = 1710.2e6;
                    m_dcs1800.TxRxSpacing = 95e6;
                    m_dcs1800.TxBand[0] = 1805e6;
                    m_dcs1800.TxBand[1] = 1880e6;
                    m_dcs1800.RxBand[0] = 1710e6;
                    m_dcs1800.RxBand[1] = 1785e6;
                }
            }
            if (m_pcs1900 == null)
            {
                m_pcs1900 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.PCS1900);
                // backup data
                if (null == m_pcs1900)
                {
                    m_pcs1900 = new BandParams();
                    m_pcs1900.BmtArfcnArray[0] = 512;
                    m_pcs1900.BmtArfcnArray[1] = 661;
                    m_pcs1900.BmtArfcnArray[2] = 810;
                    m_pcs1900.UplinkRefFrequency = 1850.2e6;
                    m_pcs1900.ArfcnOffsetArray[0] = 512;
                    m_pcs1900.ArfcnOffsetArray[1] = 512;
                    m_pcs1900.TxRxSpacing = 80e6;
                    m_pcs1900.TxBand[0] = 1930.0e6;
                    m_pcs1900.TxBand[1] = 1990.0e6;
                    m_pcs1900.RxBand[0] = 1850.0e6;
                    m_pcs1900.RxBand[1] = 1910.0e6;
                }
            }

            if (m_gsm450 == null)
            {
                m_gsm450 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.GSM450);
                if (null == m_gsm450)
                {
                    m_gsm450 = new BandParams();
                    m_gsm450.BmtArfcnArray[0] = 259;
                    m_gsm450.BmtArfcnArray[1] = 276;
                    m_gsm450.BmtArfcnArray[2] = 293;
                    m_gsm450.UplinkRefFrequency = 450.6e6;
                    m_gsm450.ArfcnOffsetArray[0] = 259;
                    m_gsm450.ArfcnOffsetArray[1] = 259;
                    m_gsm450.TxRxSpacing = 10e6;
                    m_gsm450.TxBand[0] = 460.4e6;
                    m_gsm450.TxBand[1] = 467.6e6;
                    m_gsm450.RxBand[0] = 450.4e6;
                    m_gsm450.RxBand[1] = 457.6e6;
                }
            }

            if (m_gsm480 == null)
            {
                m_gsm480 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.GSM480);
                if (null == m_gsm480)
                {
                    m_gsm480 = new BandParams();
                    m_gsm480.BmtArfcnArray[0] = 306;
                    m_gsm480.BmtArfcnArray[1] = 323;
                    m_gsm480.BmtArfcnArray[2] = 340;
                    m_gsm480.UplinkRefFrequency = 479.0e6;
                    m_gsm480.ArfcnOffsetArray[0] = 306;
                    m_gsm480.ArfcnOffsetArray[1] = 306;
                    m_gsm480.TxRxSpacing = 10e6;
                    m_gsm480.TxBand[0] = 488.8e6;
                    m_gsm480.TxBand[1] = 496.0e6;
                    m_gsm480.RxBand[0] = 478.8e6;
                    m_gsm480.RxBand[1] = 486.0e6;
                }
            }

            if (m_gsm850 == null)
            {
                m_gsm850 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.GSM850);
                if (null == m_gsm850)
                {
                    m_gsm850 = new BandParams();
                    m_gsm850.BmtArfcnArray[0] = 128;
                    m_gsm850.BmtArfcnArray[1] = 190;
                    m_gsm850.BmtArfcnArray[2] = 251;
                    m_gsm850.UplinkRefFrequency = 824.2e6;
                    m_gsm850.ArfcnOffsetArray[0] = 128;
                    m_gsm850.ArfcnOffsetArray[1] = 128;
                    m_gsm850.TxRxSpacing = 45e6;
                    m_gsm850.TxBand[0] = 869.0e6;
                    m_gsm850.TxBand[1] = 894.0e6;
                    m_gsm850.RxBand[0] = 824.0e6;
                    m_gsm850.RxBand[1] = 849.0e6;
                }
            }

            if (m_gsm700 == null)
            {
                m_gsm700 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.GSM700);
                if (null == m_gsm700)
                {
                    m_gsm700 = new BandParams();
                    m_gsm700.BmtArfcnArray[0] = 438;
                    m_gsm700.BmtArfcnArray[1] = 477;
                    m_gsm700.BmtArfcnArray[2] = 516;
                    m_gsm700.UplinkRefFrequency = 777.2e6;
                    m_gsm700.ArfcnOffsetArray[0] = 438;
                    m_gsm700.ArfcnOffsetArray[1] = 438;
                    // Negative because this band's transmit range (747-763 MHz) lies below its
                    // receive range (777-793 MHz).
                    m_gsm700.TxRxSpacing = -30e6;
                    m_gsm700.TxBand[0] = 747.0e6;
                    m_gsm700.TxBand[1] = 763.0e6;
                    m_gsm700.RxBand[0] = 777.0e6;
                    m_gsm700.RxBand[1] = 793.0e6;
                }
            }

            if (m_tgsm810 == null)
            {
                m_tgsm810 = GsmChannelTuningPlan.GetBandParams(GsmRadioBand.TGSM810);
                if (null == m_tgsm810)
                {
                    m_tgsm810 = new BandParams();
                    m_tgsm810.BmtArfcnArray[0] = 350;
                    m_tgsm810.BmtArfcnArray[1] = 388;
                    m_tgsm810.BmtArfcnArray[2] = 425;
                    m_tgsm810.UplinkRefFrequency = 806.0e6;
                    m_tgsm810.ArfcnOffsetArray[0] = 350;
                    m_tgsm810.ArfcnOffsetArray[1] = 350;
                    m_tgsm810.TxRxSpacing = 45e6;
                    m_tgsm810.TxBand[0] = 851.0e6;
                    m_tgsm810.TxBand[1] = 866.0e6;
                    m_tgsm810.RxBand[0] = 806.0e6;
                    m_tgsm810.RxBand[1] = 821.0e6;
                }
            }
        }

        /// <summary>
        /// Set GSM band parameters in data dictionary
        /// </summary>
        public void SetGsmBandParam(IDataDictionary dict)
        {
            // Parameters are looked up by their exact dictionary names; the radio device and
            // channel spacing are not touched here and are only handed on to ArfcnManager.
            IEnumParameter radioBand = dict.SafeGet<IEnumParameter>("RadioBand");
            IEnumParameter<RadioDevice> radioDevice = dict.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            IIntParameter Arfcn = dict.SafeGet<IIntParameter>("ARFCN");
            IIntParameterArray bmtArfcn = dict.SafeGet<IIntParameterArray>("BmtARFCN");
            IDoubleParameterArray bmtFreq = dict.SafeGet<IDoubleParameterArray>("BmtFrequency");
            IDoubleParameter refFreq = dict.SafeGet<IDoubleParameter>("UplinkReferenceFrequency");
            IIntParameterArray arfcnOffset = dict.SafeGet<IIntParameterArray>("ArfcnOffset");
            IDoubleParameter freqSpacing = dict.SafeGet<IDoubleParameter>("ChannelSpacing");
            IDoubleParameter tx_rx = dict.SafeGet<IDoubleParameter>("TxRxSpacing");

            // The enum value of the RadioBand parameter is cast to GsmRadioBand; an unmatched
            // value falls back to P-GSM inside GetBandParam.
            BandParams bmtParam = GetBandParam((GsmRadioBand)radioBand.Value);
            //bmt
            bmtArfcn[0].Value = bmtParam.BmtArfcnArray[0];
            bmtArfcn[1].Value = bmtParam.BmtArfcnArray[1];
            bmtArfcn[2].Value = bmtParam.BmtArfcnArray[2];
            // Reference frequency, offsets and Tx/Rx spacing are written before ArfcnManager is
            // created, so it is given parameter objects already holding the new band's values.
            refFreq.Value = bmtParam.UplinkRefFrequency;
            arfcnOffset[0].Value = bmtParam.ArfcnOffsetArray[0];
            arfcnOffset[1].Value = bmtParam.ArfcnOffsetArray[1];
            tx_rx.Value = bmtParam.TxRxSpacing;

            // ArfcnToFrequency then turns each of the three band-edge and middle ARFCNs into the
            // BmtFrequency entries.
            ArfcnManager mgr = new ArfcnManager(radioBand, radioDevice, refFreq, bmtFreq, freqSpacing, tx_rx, arfcnOffset);
            //get the frequencies for the arfcn

            bmtFreq[0].Value = mgr.ArfcnToFrequency(bmtArfcn[0].Value);
            bmtFreq[1].Value = mgr.ArfcnToFrequency(bmtArfcn[1].Value);
            bmtFreq[2].Value = mgr.ArfcnToFrequency(bmtArfcn[2].Value);

            //update arfcn's min/max values
            if (((GsmRadioBand)radioBand.Value == GsmRadioBand.EGSM) ||
                ((GsmRadioBand)radioBand.Value == GsmRadioBand.RGSM) ||
                ((GsmRadioBand)radioBand.Value == GsmRadioBand.ERGSM))
            {
                // For the three extended 900 MHz bands the allowed ARFCN range is 0 up to the
                // second offset minus one, e.g. 0..1023 with an offset of 1024, because their
                // ARFCNs wrap from 1023 back to 0.
                if (Arfcn.MinValue < bmtArfcn[2].Value)
                {

                    Arfcn.MaxValue = arfcnOffset[1].Value - 1;
                    Arfcn.MinValue = 0;
                }
                else
                {
                    Arfcn.MinValue = 0;
                    Arfcn.MaxValue = arfcnOffset[1].Value - 1;
                }
            }
            else
            {
                // Other bands allow bottom..top ARFCN. Both branches set the same bounds; the
                // order is chosen so min never passes max in between: going from 512..885 to
                // 1..124, the old min 512 is not below 124, so min becomes 1 first, then max 124.
                if (Arfcn.MinValue < bmtArfcn[2].Value)
                {

                    Arfcn.MaxValue = bmtArfcn[2].Value;
                    Arfcn.MinValue = bmtArfcn[0].Value;
                }
                else
                {
                    Arfcn.MinValue = bmtArfcn[0].Value;
                    Arfcn.MaxValue = bmtArfcn[2].Value;
                }
            }
        }

        /// <summary>
        /// Get band parameters based on GSM band radio band.
        /// </summary>
        public BandParams GetBandParam(GsmRadioBand radioBand)
        {
            BandParams param;
            // Maps each radio band to its shared slot; any value not listed gets the P-GSM
            // parameters rather than an error.
            switch (radioBand)
            {
                case GsmRadioBand.PGSM:
                    param = PGSM;
                    break;

                case GsmRadioBand.EGSM:
                    param = EGSM;
                    break;

                case GsmRadioBand.RGSM:
                    param = RGSM;
                    break;

                case GsmRadioBand.ERGSM:
                    param = ERGSM;
                    break;

                case GsmRadioBand.DCS1800:
                    param = DCS1800;
                    break;

                case GsmRadioBand.PCS1900:
                    param = PCS1900;
                    break;

                case GsmRadioBand.GSM450:
                    param = GSM450;
                    break;

                case GsmRadioBand.GSM480:
                    param = GSM480;
                    break;

                case GsmRadioBand.GSM700:
                    param = GSM700;
                    break;

                case GsmRadioBand.GSM850:
                    param = GSM850;
                    break;

                case GsmRadioBand.TGSM810:
                    param = TGSM810;
                    break;
                default:
                    param = PGSM;
                    break;
            }
            // The returned object is the shared static instance, so SetGsmBandParam reads the same
            // data other instances see.
            return param;
        }
        #endregion
    }
}
