/*
 * Plain data holders for ACP results, with no logic beyond a few derived values. The aggregate
 * results holder carries readiness flags and arrays of per-carrier, per-offset, inner-offset,
 * DTMB-offset and reference results. The carrier and offset records turn a power reading and an
 * integration bandwidth into a power spectral density: subtract 10·log10(bandwidth) for dBm/Hz,
 * then add 60 for dBm/MHz. The bar classes pair a bar count with an untyped table and describe one
 * bar's position, limit and readout. The DTMB record keeps every value as a string.
 */
using System.Collections;
using System.Collections.Generic;
using BriroDor.Types;
using BriroDor.UIElementsAndTheirInfo;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Pairs a bar count with a bar table. Nothing links the two: NumberOfBars is not computed from
    /// the table, so whoever fills the table must also set the count to match. The empty
    /// constructor leaves the count at 0 and the table null until they are assigned.
    /// </summary>
    public class AcpResultBarDataCollectionHolder : IAcpResultBarDataCollectionHolder
    {
        private int m_numberOfBars;

        /// <summary>
        /// Untyped Hashtable, so keys and values are plain objects and readers must cast whatever
        /// entries the filler stored.
        /// </summary>
        private Hashtable m_barDataCollection;

        public AcpResultBarDataCollectionHolder()
        {
        }

        public int NumberOfBars
        {
            get
            {
                return m_numberOfBars;
            }

            set
            {
                m_numberOfBars = value;
            }
        }

        public Hashtable BarDataCollection
        {
            get
            {
                return m_barDataCollection;
            }

            set
            {
                m_barDataCollection = value;
            }
        }
    }

    /// <summary>
    /// Display and limit values for a single result bar. All members are auto-properties with no
    /// checks, so a LimitValue is kept even when LimitEnable is false.
    /// </summary>
    public class ResultBarDataHolder
    {
        public int Index { get; set; }
        public double xPosition { get; set; }
        public double IntegBw { get; set; }
        public int MarginPercent { get; set; }
        public bool LimitEnable { get; set; }
        public double LimitValue { get; set; }
        public double ReadoutValue { get; set; }
        public string ReadoutUnit { get; set; }
        public bool Visible { get; set; }
    }

    public class AcpResultsHolder : IAcpResultsHolder
    {
        public AcpResultsHolder()
        {
            // Both flags are set explicitly, although false is already the bool default. Every
            // result array stays null until a producer assigns it, so readers must check the flags
            // or test for null.
            IsEntireDataReady = false;
            IsDataReady = false;
        }

        public bool IsDataReady { get; set; }
        public bool IsEntireDataReady { get; set; }
        public double[] AllPowerResults { get; set; }
        public double TotalCarrierPower { get; set; }
        public double TotalCarrierWidth { get; set; }
        public double PsdReference { get; set; }
        public ICarrierResultsHolder[] CarrierResults { get; set; }
        public IOffsetResultsHolder[] OffsetResults { get; set; }
        public IOffsetResultsHolder[] InnerOffsetResults { get; set; }
        public IOffsetResultsHolderForDTMB[] OffsetResultsForDTMB { get; set; }
        public IAcpSingleRefCarrierResult[] ReferenceResults { get; set; }
    }

    public class CarrierResultsHolder : ICarrierResultsHolder
    {
        public double CenterFrequency { get; set; }
        public double ResultPower { get; set; }
        public string ResultUnit { get; set; }
        public double IntegBW { get; set; }
        public string Filter { get; set; }
        /// <summary>
        /// Density per hertz is power minus 10·log10(IntegBW). With ResultPower −10 dBm and IntegBW
        /// 3.84e6, log10 is about 6.584, giving −10 − 65.84 = −75.84 dBm/Hz. An IntegBW of 0 makes
        /// Log10 return −Infinity, so the result becomes +Infinity. A negative IntegBW gives NaN.
        /// </summary>
        public double PsdInDbmPerHz
        {
            get { return ResultPower - 10.0 * System.Math.Log10(IntegBW); }
        }

        public double PsdInDbmPerMHz
        {
            // Adding 60 rescales from per-Hz to per-MHz, because 10·log10(1e6) = 60. The example
            // above gives −75.84 + 60 = −15.84 dBm/MHz.
            get { return PsdInDbmPerHz + 60; }
        }
    }

    public class OffsetResultsHolder : IOffsetResultsHolder
    {
        /// <summary>
        /// NaN in the dBm value marks a missing side. Availability is judged from LowerDBm/UpperDBm
        /// alone, not from the dBc or PSD fields.
        /// </summary>
        public bool LowerResultAvailable => !double.IsNaN(LowerDBm);
        public bool UpperResultAvailable => !double.IsNaN(UpperDBm);

        public double OffsetFrequency { get; set; }
        public double IntegBw { get; set; }
        public double LowerDBc { get; set; }
        public double LowerDBm { get; set; }
        public double LowerRelPsdInDB { get; set; }
        public double LowerAbsPsd { get; set; }
        public double LowerRefPowerDBm { get; set; }
        public double UpperDBc { get; set; }
        public double UpperDBm { get; set; }
        public double UpperRelPsdInDB { get; set; }
        public double UpperAbsPsd { get; set; }
        public double UpperRefPowerDBm { get; set; }
        public string Filter { get; set; }
        public Offset Offset { get; set; }
        public OffsetGroup OffsetGroup { get; set; }
        public OffsetPowerRefType PowerRefType { get; set; }
        public IList<int> LowerReferenceCarrierIndices { get; set; }
        public IList<int> UpperReferenceCarrierIndices { get; set; }

        public bool LowerTestPass { get; set; }
        public bool UpperTestPass { get; set; }

        /// <summary>
        /// Used to decide displaying PsdInDBmPerHz or PsdInDBmPerMHz in Upper/Lower offset result labels.
        /// </summary>
        public bool CurrentPsdUnitBwIsMHz { get; set; }

        /// <summary>
        /// Both sides use the single shared IntegBw. The results are recomputed on every read from
        /// the current LowerDBm/UpperDBm, and a NaN power carries through as a NaN density.
        /// </summary>
        public double LowerPsdInDBmPerHz => GetAbsPsdPerHzValue(LowerDBm, IntegBw);

        public double LowerPsdInDBmPerMHz => GetAbsPsdPerMHzValue(LowerDBm, IntegBw);

        public double UpperPsdInDBmPerHz => GetAbsPsdPerHzValue(UpperDBm, IntegBw);

        public double UpperPsdInDBmPerMHz => GetAbsPsdPerMHzValue(UpperDBm, IntegBw);

        /// <summary>
        /// Unlike the absolute densities above, the reference densities are stored values and are
        /// not derived from LowerRefPowerDBm/UpperRefPowerDBm.
        /// </summary>
        public double LowerRefPsdDBmPerHz { get; set; }
        public double LowerRefPsdDBmPerMHz { get; set; }
        public double UpperRefPsdDBmPerHz { get; set; }
        public double UpperRefPsdDBmPerMHz { get; set; }

        /// <summary>
        /// Same formula as CarrierResultsHolder.PsdInDbmPerHz: 0 dBm over 1e6 Hz gives 0 − 60 = −60
        /// dBm/Hz.
        /// </summary>
        private double GetAbsPsdPerHzValue(double power,double integBw)
        {
            double offset = System.Math.Log10(integBw) * 10.0;
            return power - offset;
        }

        /// <summary>
        /// Builds on the per-Hz value, so the example above becomes −60 + 60 = 0 dBm/MHz.
        /// </summary>
        private double GetAbsPsdPerMHzValue(double power, double integBw)
        {
            return GetAbsPsdPerHzValue(power, integBw) + 60.0;
        }
    }

    /// <summary>
    /// Every field is a string, so values arrive already formatted. Nothing here parses them or
    /// checks their units.
    /// </summary>
    public class OffsetResultsHolderForDTMB : IOffsetResultsHolderForDTMB
    {
        private string m_relativeDBc;

        private string m_absoluteDBm;
        private string m_psd;

        private string m_relativeDB;
        private string m_offsetFilter;

        public string RelativeDBc
        {
            get { return m_relativeDBc; }
            set { m_relativeDBc = value; }
        }

        public string AbsoluteDBm
        {
            get { return m_absoluteDBm; }
            set { m_absoluteDBm = value; }
        }

        public string Filter
        {
            get { return m_offsetFilter; }
            set { m_offsetFilter = value; }
        }

        public string PSD
        {
            get { return m_psd; }
            set { m_psd = value; }
        }

        public string RelativeDB
        {
            get { return m_relativeDB; }
            set { m_relativeDB = value; }
        }
    }
}
