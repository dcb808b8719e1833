/*
 * Declares the contracts that split the noise figure measurement into parts: band tables,
 * per-frequency instrument data, dialog coordination, user actions, calibration profiles, ENR
 * tables, limits, reference traces, result access, signal-path checks, noise source specs and
 * preselector optimisation, plus two small enums. Only System.Threading is imported, for the
 * ManualResetEvent handles the dialog helper exposes. No behaviour is defined here; implementers
 * supply it.
 */
using System.Threading;

namespace BriroDor.Measurements.NoiseFigure
{
    public interface IBandTable
    {
        BandInfo[] Table { get; }
    }

    /// <summary>
    /// Each lookup takes a frequency except two: GetInstNFUncertainty takes an ENR value, and
    /// GetInstNF takes the preamp state as well as the frequency.
    /// </summary>
    public interface IInstrumentNoiseFigureData
    {
        double GetInstMatch(double freq);
        double GetInstNfeImprovement(double freq);
        double GetInstGainUncertainty(double freq);
        double GetInstNFUncertainty(double enr);
        double GetInstNF(double instFreq, bool preampOn);
        BriroDor.PlatformDatabase.FreqRange[] ImageResponseFreqRanges { get; }
    }

    /// <summary>
    /// Pairs cancel flags with two ManualResetEvent handles. A ManualResetEvent stays signalled
    /// from Set until Reset, so one Set releases every thread waiting on it, including threads that
    /// start waiting later.
    /// </summary>
    public interface INFDialogHelper
    {
        bool CancalOptPresel { get; set; }
        bool CancalUserCal { get; set; }
        ManualResetEvent WaitManualModeMsgLoadEvent { get; }
        ManualResetEvent WaitManualModeMsgClosedEvent { get; }
        bool CancalManualMode { get; set; }
    }

    public interface INoiseFigureActions
    {
        void DoCalibrateNow();
        void DoDeleteUserCal();
        void DoManualCalNow();
        void DoManualMeas(bool isScpi);
    }

    public interface INoiseFigureCalProfile
    {
        NoiseFigureEnums.ProfileCalibrationStatus ProfileCalStatus { get; }
        bool CheckingSignalPath { get; set; }
        void CalibrateProfiles();
        void ClearProfileCalData();
    }

    /// <summary>
    /// Tables move in and out as ListValue objects: each Fill method takes one, each Query method
    /// returns one, and there is a matching Count method per table. GetENR has two overloads, and
    /// the longer one adds a leading useCommonTable flag.
    /// </summary>
    public interface INoiseFigureENR
    {
        void FillMeasTableFromSNS();
        void FillCalTableFromSNS();
        void FillENRTableFromSNS(NoiseFigureEnums.ENRTables table);
        void FillENRMeasTable(Keysight.Ccl.Api.UI.ListValue lv);
        Keysight.Ccl.Api.UI.ListValue QueryENRMeasTable();
        void FillENRCalTable(Keysight.Ccl.Api.UI.ListValue lv);
        Keysight.Ccl.Api.UI.ListValue QueryENRCalTable();
        int CountCalTable();
        int CountMeasTable();
        double GetENR(double freq, bool measValid);
        double GetENR(bool useCommonTable, double freq, bool measValid);
        void GetMeasENRFromSNS();
        bool IsENRTableValid();
        void UpdateMeasEnrState();
    }

    public interface INoiseFigureLimitHandler
    {
        int CLimit();
        void BuildLimitTraces(double startFreq, double stopFreq);
        BriroDor.GPSA.XYList BuildExtrema(int limitNum);
        NoiseFigureLimit this[int i] { get; }
    }

    public interface INoiseFigureReferenceTrace
    {
        void Save();
        bool RefTracesOn { get; }
        double[] RefTrace1 { get; }
        double[] RefTrace2 { get; }
        double[] FreqList { get; }
    }

    /// <summary>
    /// Each quantity comes as a Get...Array and a Fetch...Scalar pair, mostly in corrected and
    /// uncorrected forms. GAIN has only a corrected form and YFAC only an uncorrected one.
    /// </summary>
    public interface INoiseFigureResults
    {
        double TColdValue { get; set; }
        bool OneMeasurementDone { get; }
        void UpdateResultsFromMac(double[] macResults, int setPtCtr);
        void UpdateStripChartResults(bool uncal, BriroDor.Types.NFTraceDataType traceDataType);
        void DoAverage(int point);
        void Initialize(int points, bool continuousMode);
        void IntializeStripChartResults();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedNFIGArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedNFIGArray();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedNFACArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedNFACArray();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedGAINArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedYFACArray();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedTEFFArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedTEFFArray();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedPHOTArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedPHOTArray();
        Keysight.Ccl.Api.UI.ListValue GetCorrectedPCOLArray();
        Keysight.Ccl.Api.UI.ListValue GetUncorrectedPCOLArray();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedNFIGScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedNFIGScalar();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedNFACScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedNFACScalar();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedGAINScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedYFACScalar();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedTEFFScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedTEFFScalar();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedPHOTScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedPHOTScalar();
        Keysight.Ccl.Api.UI.ListValue FetchCorrectedPCOLScalar();
        Keysight.Ccl.Api.UI.ListValue FetchUncorrectedPCOLScalar();
        Keysight.Ccl.Api.UI.ListValue GetMeterNfigArray();
        double GetMinMeterNfig();
        double[] GetStripChartTrace();
        double[][] GetTotalResultArray();
        double[][] GetAveragedTotalResultArray();
        double[] GetResultArrayByDataType(BriroDor.Types.NFTraceDataType type, bool corrected);
    }

    public interface INoiseFigureSignalPathConfig
    {
        void Optimize();
        void Clear();
        SignalPathError VerifySignalPath();
    }

    /// <summary>
    /// INoiseSourceSpec returns float, while INoiseSourceSpecContainer returns double for the same
    /// two lookups. The two interfaces are therefore not interchangeable, though any float result
    /// widens exactly to double.
    /// </summary>
    public interface INoiseSourceSpec
    {
        float GetEnrUncertainty(double freq);
        float GetMatch(double freq);
    }

    public interface INoiseSourceSpecContainer
    {
        double GetEnrUncertainty(double freq);
        double GetMatch(double freq);
    }

    public interface INoiseSourceSpecFactory
    {
        INoiseSourceSpec Create(NoiseFigureEnums.UncertaintyCalcNoiseSource noiseSourceModel);
    }

    public interface IOptimizePresel
    {
        void DoOptimisePreselector();
        bool AnyHighBandFreqsInMeasList(bool isreplaceCurrentList);
    }

    public interface IResolver
    {
        void Resolve();
    }

    /// <summary>
    /// Extends INoiseSourceSpec, so smart noise source data can be passed wherever the float
    /// uncertainty and match lookups are expected; UpdateTables is its only addition.
    /// </summary>
    public interface ISmartNoiseSourceData : INoiseSourceSpec
    {
        void UpdateTables();
    }

    /// <summary>
    /// Cancel is 0 and OK is 1, so default(NFDialogResult) is Cancel.
    /// </summary>
    public enum NFDialogResult
    {
        Cancel,
        OK
    }

    /// <summary>
    /// NoError is the zero value, so a default or unassigned field of this type reads as NoError.
    /// </summary>
    public enum SignalPathError
    {
        NoError,
        UsbPreampRequired,
        UsbPreampNotRequired
    }
}
