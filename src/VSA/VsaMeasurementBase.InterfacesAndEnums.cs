/*
 * Declares the contracts and value sets that VSA measurement code shares: a measurement interface,
 * marker and trace view interfaces with their list interfaces, and many enums. There are no method
 * bodies here, only signatures, properties, events and enum values. The measurement reaches its
 * views through Traces and Markers. Each list hands out single views through an int indexer, and a
 * marker view points back to its trace through Trace. Most enum members carry a ScpiNameAttribute
 * mnemonic. Several enums pin explicit numbers, so those numbers, not declaration order, decide
 * each member's value and each type's default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Ccl = Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI;
using Xml = System.Xml;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Dsp;
using BriroDor.Types;
using AgtVsaDataLib;
using AgtVsaStepsLib;
using Units = BriroDor.Types.Units;
using System.Diagnostics.Contracts;
using Keysight.SA.Data;


namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// The contract a VSA measurement presents to callers: data queries, state flags, the trace and
    /// marker views, and data-name handling.
    /// </summary>
    public interface IVsaMeasurementBase
    {

        // from MeasurementCommon

        Ccl.ListValue CalcDataQuery(int index1, CalcDataPartType partType, bool isScaleLimit);
        string CalcDataNamesQuery(int index1);
        Ccl.ListValue CalcRawDataQuery(int index1);
        string CalcDataHeadNamesQuery(int index1);
        /// <summary>
        /// Header values are reached by name: CalcDataHeadNamesQuery gives the names, this method
        /// gives the value type for one name, and that type tells whether to read the value with
        /// CalcDataHeadNumbQuery or CalcDataHeadStrQuery. The Tabl queries follow the same
        /// name-keyed pattern, adding a unit per name.
        /// </summary>
        CalcDataValueType CalcDataHeadTypeQuery(int index1, string name);
        Ccl.ListValue CalcDataHeadNumbQuery(int index1, string name);
        string CalcDataHeadStrQuery(int index1, string name);
        string CalcDataTablNamesQuery(int index1);
        string CalcDataTablUnitQuery(int index1, string name);
        Ccl.ListValue CalcDataTablNumbQuery(int index1, string name);
        string CalcDataTablStrQuery(int index1, string name);


        /// <summary>
        /// Unlike the other members of this group, this one is settable, so implementations must
        /// accept the parent application being assigned after construction.
        /// </summary>
        IApplication ParentApplication { get; set; }

        IDataDictionary DataDictionary { get; }
        string ScpiName { get; }
        // in MeasurementBase

        #region Other Properties

        // New to Morro.  Will be needed to properly resume operation
        // of legacy measurements that use a Current data pendulum.
        bool IsBooting { get; }

        /// <summary>
        /// These read-only flags report what the measurement is doing right now (changing group,
        /// forced change, presetting, recalling). Callers can test them to decide how to react
        /// while such an operation is running.
        /// </summary>
        bool   IsChangeGroup { get; }
        bool   IsForceChange { get; }
        Measurement Measurement { get; }
        bool   IsPresetting { get; }
        SaveRecallType  PresetType { get; }
        bool   IsRecalling { get; }

        /// <summary>
        /// Traces and Markers are the entry points into the ITraceViewList and IMarkerViewList
        /// contracts declared below.
        /// </summary>
        ITraceViewList Traces { get; }
        IMarkerViewList Markers { get; }
        DataRegisters  DataRegisters { get; }
        ISynchronizeInvoke UISync { get; }
        FileData      FileData { get; }
        IMessageService MessageService { get; }

        #endregion

        #region spectogram
        bool UWPathControlEnabled { get; }
        #endregion

        #region SGRAM
        /// <summary>
        /// Both arguments are plain ints, so nothing in the signature limits which trace or
        /// register numbers may be passed.
        /// </summary>
        void CopyTraceToRegister(int i, int reg);

        #endregion

        #region Preset

        /// <summary>
        /// Restore the recalled measurement in the UI with the correct state for the
        /// instrument hardware.
        /// </summary>
        void Preset();

        #endregion Preset

        #region Profile Fixes
        bool IsDigitalDemod { get; }
        bool IsFskMod { get; }
        #endregion
        #region measCore Agilent2Keysight

        /// <summary>
        /// 为maker切BW生成动态的切换名称
        /// </summary>
        /// <param name="index"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        string ValidateDataName(int index, string name);
        /// <summary>
        /// 为SaveAs保存时生成动态的切换名称
        /// </summary>
        /// <param name="dataName"></param>
        /// <returns></returns>
        string TranslateDataName(string dataName);
        /// <summary>
        /// SetTraceDataName, ConnectDataRegWithTrace and DataNames work with the same trace data
        /// names that ValidateDataName and TranslateDataName produce.
        /// </summary>
        void SetTraceDataName(ITraceView trace, string sResult);
        void ConnectDataRegWithTrace();
        string[] DataNames { get; }
        void WaitMeasureDone();
        bool IsCurrentMeas { get; }
        #endregion
    }
    #region Measurement Types
    #region TDMeasBase
    /// <summary>
    /// Normal is 0, so default(SpectrumOrderType) and any freshly zeroed field read as Normal.
    /// Invert is pinned at -1.
    /// </summary>
    public enum SpectrumOrderType
    {
        [ScpiNameAttribute("INVert")]
        Invert = -1,
        [ScpiNameAttribute("NORMal")]
        Normal = 0,
    }
    #endregion



    #endregion
    #region Enumerations
    #region vsaMeasBase

    /// <summary>
    /// The values are explicit and out of declaration order, and 2, 4, 8 and 10 are unused. None =
    /// 0 makes None the default. If you cast numerically to RefFilterType, Gaussian (5),
    /// Rectangular (1), RootRaisedCosine (3) and UserDefined (6) land on members of the same name.
    /// Edge (11), LowPass (7), Is95BaseEq (9) and None (0) match no RefFilterType member.
    /// </summary>
    public enum MeasFilterType
    {
        [ScpiNameAttribute("EDGE")]
        Edge = 11,
        [ScpiNameAttribute("GAUSsian")]
        Gaussian = 5,
        [ScpiNameAttribute("IS95EQ")]
        Is95BaseEq = 9,
        [ScpiNameAttribute("LPASs")]
        LowPass = 7,
        [ScpiNameAttribute("NONE")]
        None = 0,
        [ScpiNameAttribute("RECTangle")]
        Rectangular = 1,
        [ScpiNameAttribute("RRCosine")]
        RootRaisedCosine = 3,
        [ScpiNameAttribute("USER")]
        UserDefined = 6
    }
    #endregion
    #region TDMeasBase
    /// <summary>
    /// The underlying type is short and there are no SCPI names. The members take the implicit
    /// values 0 to 3, so reordering them changes their numbers.
    /// </summary>
    public enum PhNoiseOptHwParmType : short
    {
        CloseIn,
        WideOffset,
        FastTuning,
        BestBalance
    }


    /// <summary>
    /// The values are pinned: Modulation is 0 and so is the default, even though FullSignal is
    /// declared first.
    /// </summary>
    public enum PowerFrom
    {
        [ScpiNameAttribute("FULL")]
        FullSignal = 1,
        [ScpiNameAttribute("MOD")]
        Modulation = 0
    }
    /// <summary>
    /// The values are implicit, from 0 to 2, so default(RBWType) is Min.
    /// </summary>
    public enum RBWType
    {
        [ScpiNameAttribute("MIN")]
        Min,
        [ScpiNameAttribute("SPAN")]
        Span,
        [ScpiNameAttribute("FIXed")]
        Fixed
    }
    #endregion

    #region Markers
    /// <summary>
    /// These members have no SCPI mnemonics and take the implicit values 0 to 3 in declaration
    /// order.
    /// </summary>
    public enum MarkerAdjust
    {
        X,
        Y,
        Z,
        Time,            // Portion of Modulation Accuracy
    }
    /// <summary>
    /// MarkerBandType, MarkerMode and MarkerPolar also use the implicit values 0 upward, so each
    /// type's default is its first declared member.
    /// </summary>
    public enum MarkerBandCalc
    {
        [ScpiNameAttribute("MEAN")]
        Mean,
        [ScpiNameAttribute("RMS")]
        RMS,
        [ScpiNameAttribute("STANdard")]
        Standard,
        [ScpiNameAttribute("LPPM")]
        LogPpm
    }
    /// <summary>
    /// Off is declared last and is therefore 2, so default(MarkerBandType) is BandPower, not Off.
    /// </summary>
    public enum MarkerBandType
    {
        [ScpiNameAttribute("BPOWer")]
        BandPower,
        [ScpiNameAttribute("BDENsity")]
        BandDensity,
        [ScpiNameAttribute("OFF")]
        Off
    }
    /// <summary>
    /// Off comes first, so an uninitialised MarkerMode is Off. The member Normal maps to the SCPI
    /// mnemonic POSition, not to a name spelled like itself.
    /// </summary>
    public enum MarkerMode
    {
        [ScpiNameAttribute("OFF")]
        Off,
        [ScpiNameAttribute("POSition")]
        Normal,
        [ScpiNameAttribute("DELTa")]
        Delta,
        [ScpiNameAttribute("FIXed")]
        Fixed
    }
    /// <summary>
    /// The mnemonic names the coordinate form: MagPhase sends POLar and RealImag sends RECTangular.
    /// </summary>
    public enum MarkerPolar
    {
        [ScpiNameAttribute("POLar")]
        MagPhase,
        [ScpiNameAttribute("RECTangular")]
        RealImag
    }
    #endregion Markers

    #region Built-in Mod
    /// <summary>
    /// Declaration order differs from value order. TestStandard = 0 is the default, and PvtBoth = 1
    /// is declared third.
    /// </summary>
    public enum IdenDemodPresetViewEnum
    {
        [ScpiNameAttribute("EVMQUAD")]
        EVM = 2,
        [ScpiNameAttribute("EVMSYMS")]
        EVMSymbols = 3,
        [ScpiNameAttribute("PVTBOTH")]
        PvtBoth = 1,
        [ScpiNameAttribute("TSTD")]
        TestStandard = 0,
        [ScpiNameAttribute("WPVT")]
        WiDENPvT = 4
    }
    /// <summary>
    /// The member names and SCPI mnemonics differ for the first entry: QPSK sends M4QAM. The values
    /// are implicit, from 0 to 2.
    /// </summary>
    public enum IdenFormat
    {
        [ScpiNameAttribute("M4QAM")]
        QPSK,
        [ScpiNameAttribute("M16QAM")]
        QAM16,
        [ScpiNameAttribute("M64QAM")]
        QAM64
    }
    /// <summary>
    /// TestStandard is 0 and uses the same TSTD mnemonic as IdenDemodPresetViewEnum.TestStandard,
    /// which is also 0.
    /// </summary>
    public enum IdenPowerPresetViewEnum
    {
        [ScpiNameAttribute("ACP")]
        ACP = 1,
        [ScpiNameAttribute("ACPOBW")]
        ACPOBW = 2,
        [ScpiNameAttribute("ACPBURST")]
        ACPBURST = 3,
        [ScpiNameAttribute("TSTD")]
        TestStandard = 0
    }
    /// <summary>
    /// The first five members take implicit values 0 to 4, and the next four are fixed at 6 to 9,
    /// leaving 5 unused. Adding a member after OutWiden without a value would make it 5; adding one
    /// after InResE61 would make it 9 and clash with InWiden. The last four are fixed at 10 to 13.
    /// </summary>
    public enum IdenSlotFormat
    {
        [ScpiNameAttribute("OTCFull")]
        Out,
        [ScpiNameAttribute("TCHFull")]
        InRes,
        [ScpiNameAttribute("RAP")]
        InRand,
        [ScpiNameAttribute("OTCN61")]
        OutNew61,
        [ScpiNameAttribute("OWIDen")]
        OutWiden,
        [ScpiNameAttribute("WIDen")]
        InWiden = 9,
        [ScpiNameAttribute("TCHN61")]
        InResNew61 = 6,
        [ScpiNameAttribute("TCHN61T")]
        InResNew61_T = 7,
        [ScpiNameAttribute("TCHE61")]
        InResE61 = 8,
        // Formats that only the iDEN power measurement compares with; no SCPI name is given for
        // them, and their numbers follow the highest present one.
        Auto = 10,
        BpskI = 11,
        BpskQ = 12,
        InResNew61_D = 13,
    }
    /// <summary>
    /// The four subchannels take implicit values 0 to 3, and each mnemonic equals its member name.
    /// </summary>
    public enum IdenSubchan
    {
        [ScpiNameAttribute("LO")]
        LO,
        [ScpiNameAttribute("LI")]
        LI,
        [ScpiNameAttribute("RI")]
        RI,
        [ScpiNameAttribute("RO")]
        RO
    }
    #endregion Built-in Mod

    #region Mmemory
    /// <summary>
    /// The values are implicit, so DataRegister1 is 0, while RegisterNum.D1 is 1 for the same D1
    /// mnemonic. A numeric cast is off by one: DataRegister3 (2) becomes RegisterNum.D2. This enum
    /// has eight members, against six in RegisterNum.
    /// </summary>
    public enum MMemDataRegister
    {
        [ScpiNameAttribute("D1")]
        DataRegister1,
        [ScpiNameAttribute("D2")]
        DataRegister2,
        [ScpiNameAttribute("D3")]
        DataRegister3,
        [ScpiNameAttribute("D4")]
        DataRegister4,
        [ScpiNameAttribute("D5")]
        DataRegister5,
        [ScpiNameAttribute("D6")]
        DataRegister6,
        [ScpiNameAttribute("D7")]
        DataRegister7,
        [ScpiNameAttribute("D8")]
        DataRegister8,
    };

    /// <summary>
    /// Txt is pinned to 0 and so is the default, even though it is declared last. Csv is 1 and Sdf
    /// is 2.
    /// </summary>
    public enum MMemFileType
    {
        [ScpiNameAttribute("CSV")]
        FileTypeCsv = 1,
        [ScpiNameAttribute("SDF")]
        FileTypeSdf = 2,
        [ScpiNameAttribute("TXT")]
        FileTypeTxt = 0,
    };
    /// <summary>
    /// The six members match the first six of MMemTraceWpf in name, value (0 to 5) and mnemonic.
    /// Values 0 to 5 therefore cast between the two enums unchanged.
    /// </summary>
    public enum MMemTrace
    {
        [ScpiNameAttribute("TRACE1")]
        Trace1,
        [ScpiNameAttribute("TRACE2")]
        Trace2,
        [ScpiNameAttribute("TRACE3")]
        Trace3,
        [ScpiNameAttribute("TRACE4")]
        Trace4,
        [ScpiNameAttribute("TRACE5")]
        Trace5,
        [ScpiNameAttribute("TRACE6")]
        Trace6,
    };
    /// <summary>
    /// This enum extends MMemTrace with Trace7 to Trace9 (values 6 to 8). Casting those values to
    /// MMemTrace gives unnamed values.
    /// </summary>
    public enum MMemTraceWpf
    {
        [ScpiNameAttribute("TRACE1")]
        Trace1,
        [ScpiNameAttribute("TRACE2")]
        Trace2,
        [ScpiNameAttribute("TRACE3")]
        Trace3,
        [ScpiNameAttribute("TRACE4")]
        Trace4,
        [ScpiNameAttribute("TRACE5")]
        Trace5,
        [ScpiNameAttribute("TRACE6")]
        Trace6,
        [ScpiNameAttribute("TRACE7")]
        Trace7,
        [ScpiNameAttribute("TRACE8")]
        Trace8,
        [ScpiNameAttribute("TRACE9")]
        Trace9
    };
    #endregion Mmemory

    #region Reference Input

    /// <summary>
    /// The values run from 1 to 16, with 4, 7, 9 and 11 unused, and there is no member for 0. So
    /// default(RefFilterType) is a value that none of the named members hold.
    /// </summary>
    public enum RefFilterType
    {
        [ScpiNameAttribute("EDGE")]
        Edge = 10,
        [ScpiNameAttribute("F1REC")]
        Rectangular1Symbol = 13,
        [ScpiNameAttribute("F3RC")]
        RaisedCosine3Symbol = 14,
        [ScpiNameAttribute("F4RC")]
        RaisedCosine4Symbol = 16,
        [ScpiNameAttribute("GAUSsian")]
        Gaussian = 5,
        [ScpiNameAttribute("HSINe")]
        HalfSine = 12,
        [ScpiNameAttribute("IS95BB")]
        Is95Baseband = 8,
        [ScpiNameAttribute("RCOSine")]
        RaisedCosine = 2,
        [ScpiNameAttribute("RECTangle")]
        Rectangular = 1,
        [ScpiNameAttribute("RRCosine")]
        RootRaisedCosine = 3,
        [ScpiNameAttribute("SOQPSKTG")]
        SoqpskTg = 15,
        [ScpiNameAttribute("USER")]
        UserDefined = 6,
    }
    #endregion Reference Input
    #region Spectrogram
    /// <summary>
    /// The values are implicit, from 0 to 4, with ColorNormal as the default. The mnemonics pair
    /// colour or grey with normal or reverse.
    /// </summary>
    public enum SpecColorMapType
    {
        [ScpiNameAttribute("CNORmal")]
        ColorNormal,
        [ScpiNameAttribute("CREVerse")]
        ColorReverse,
        [ScpiNameAttribute("GNORmal")]
        GreyNormal,
        [ScpiNameAttribute("GREVerse")]
        GreyReverse,
        [ScpiNameAttribute("USER")]
        User
    }

    #endregion Spectrogram
    #region Dsp
    /// <summary>
    /// There is no SCPI mapping. Off is 0 and On is 1, so a zeroed field means Off.
    /// </summary>
    public enum InstrUserCorrectionsHwParmType
    {
        Off,
        On
    }
    #endregion Dsp

    #region Normalization
    /// <summary>
    /// There is no SCPI mapping. ConstellationMaximum is 0 and the default.
    /// </summary>
    public enum NormalizationReference
    {
        ConstellationMaximum,
        ReferenceRms,
    }
    #endregion Normalization
    #region Registers

    /// <summary>
    /// Only D1 is pinned, to 1, and the rest follow as 2 to 6. A zero value therefore names no
    /// register.
    /// </summary>
    public enum RegisterNum
    {
        [ScpiNameAttribute("D1")]
        D1 = 1,
        [ScpiNameAttribute("D2")]
        D2,
        [ScpiNameAttribute("D3")]
        D3,
        [ScpiNameAttribute("D4")]
        D4,
        [ScpiNameAttribute("D5")]
        D5,
        [ScpiNameAttribute("D6")]
        D6,
    };
    #endregion Registers
    #endregion Enumerations

    /// <summary>
    /// The contract for one marker. It links to its trace through Trace and can refer to another
    /// marker through MkrRef, which is itself an IMarkerView. Index0 is the marker's own index, and
    /// the shape of its name matches ITraceView.Index0.
    /// </summary>
    public interface IMarkerView
    {
        MarkerBandCalc BandDensityCalcValue { get; set; }
        double BandPower { get; }
        MarkerBandCalc BandPowerCalcValue { get; set; }
        string BandPowerUnit { get; }
        double BandSpan { get; set; }
        double BandSpanValue { get; set; }
        MarkerBandType BandTypeValue { get; set; }
        MarkerBandType CalcBandTypeValue { get; }
        void ConnectEvents();
        double CountResult { get; }
        bool CountValue { get; set; }
        void CoupleSave();
        double CoupleX { get; }
        double CoupleZ { get; }
        void DisconnectEvents();
        int Index0 { get; }
        void InitializeMarker();
        bool IsBandCalculate { get; }
        bool IsBandVisible { get; }
        bool IsCount { get; set; }
        bool IsCountValid { get; }
        /// <summary>
        /// IsMarkerPositionDirty is read-only here, so the contract gives callers no way to clear
        /// it.
        /// </summary>
        bool IsMarkerPositionDirty { get; }
        bool IsRelative { get; }
        bool IsSelected { get; set; }
        bool IsTrackPeak { get; set; }
        bool IsVisible { get; set; }
        bool IsXData { get; }
        bool IsXDataUnits { get; }
        bool IsYImag { get; }
        bool IsZ { get; }
        void MarkerChanged();
        object MkrControl { get; }
        IMarkerView MkrRef { get; }
        MarkerMode ModeValue { get; set; }
        void MoveTo(object mkrMove);
        /// <summary>
        /// Both events share the MarkerViewBase.UpdateMarkerHandler delegate, so one handler method
        /// can subscribe to either of them.
        /// </summary>
        event MarkerViewBase.UpdateMarkerHandler OnUpdateMarker;
        event MarkerViewBase.UpdateMarkerHandler OnUpdateMarkerPosition;
        int Point { get; set; }
        int PointNearest(int iBin, int nIncr);
        /// <summary>
        /// This overload matches the two-argument one and adds iMin and iMax. The argument lists of
        /// the two overloads are the only difference between them.
        /// </summary>
        int PointNearest(int iBin, int nIncr, int iMin, int iMax);
        MarkerPolar PolarFormat { get; set; }
        MarkerPolar PolarValue { get; set; }
        void RawMoveTo(object mkrMove);
        double RawX { get; set; }
        double RawXDelta { get; }
        double RawXGapStart { get; }
        double RawXGapWidth { get; }
        double RawXOffset { get; }
        string RawXUnit { get; }
        double RawZ { get; set; }
        string RawZUnit { get; }
        void RefreshMarkerPosition();
        void Refresh();
        int RefValue { get; set; }
        void Restore();
        void RestoreIfValueChange();
        void SetBandMode(MarkerBandType bandType, MarkerBandCalc powerCalc, MarkerBandCalc densityCalc);
        void SetPixValue(int xPix, int yPix);
        ITraceView Trace { get; }
        int TraceNumValue { get; set; }
        void TrackPeakOff();
        bool TrackPeakValue { get; set; }
        void UpdateMarker(bool checkOtherTraces);
        void UpdateMarkerPosition(int iTrace1);
        void UpdateUnits();
        double X { get; set; }
        double XAbsToRel(double value);
        double XAxis { get; set; }
        double XAxisRelative { get; }
        string XAxisUnit { get; }
        double XData { get; set; }
        double XDataRelative { get; }
        double XDataResolution { get; }
        string XDataUnit { get; }
        double XRelative { get; }
        double XRelToAbs(double value);
        double XScpiValue { get; set; }
        /// <summary>
        /// XStep, YStep, YImagStep and ZStep share one signature: a count and a flag choosing a big
        /// step. Each returns a double.
        /// </summary>
        double XStep(int count, bool isBigStep);
        string XUnit { get; }
        double XValue { get; set; }
        double Y { get; set; }
        double YImag { get; set; }
        double YImagRelative { get; }
        double YImagStep(int count, bool isBigStep);
        double YImagValue { get; set; }
        double YRelative { get; }
        string YRelativeUnit { get; }
        double YScpi { get; set; }
        string YScpiUnit { get; }
        double YStep(int count, bool isBigStep);
        string YUnit { get; }
        double YValue { get; set; }
        double Z { get; set; }
        double ZRelative { get; }
        double ZResolution { get; }
        double ZScpiValue { get; set; }
        double ZStep(int count, bool isBigStep);
        string ZUnit { get; }
        double ZValue { get; set; }
    }

    /// <summary>
    /// The list of markers. It is indexed by int through the indexer and sized by Length. Because
    /// GetEnumerator is declared directly rather than through IEnumerable&lt;IMarkerView&gt;,
    /// foreach works on this interface by pattern, but LINQ extension methods do not.
    /// </summary>
    public interface IMarkerViewList
    {
        void ConnectEvents();
        void CountUpdate();
        int CoupleNextMarkerOnTrace(int iTrc, int iMkr);
        void CoupleSave();
        /// <summary>
        /// forceRefresh defaults to false here. A default declared on an interface method applies
        /// only to calls made through the interface type, and an implementing class may declare its
        /// own.
        /// </summary>
        void CoupleUpdate(int iMkrChg, bool forceRefresh = false);
        void DisconnectEvents();
        bool IsAllOffMarkers { get; }
        bool IsZeroDelta { get; }
        bool IsCouple { get; }
        int Length { get; }
        void RefreshMarkerPosition();
        void RestoreIfValueChange();
        int SelectedMarkerValue { get; set; }
        IMarkerView this[int inx] { get; }
        /// <summary>
        /// Walks the markers in index order.
        /// </summary>
        IEnumerator<IMarkerView> GetEnumerator();
        void UpdateMarkerPosition(int iTrace1);
        void UpdateUnits(int trcIdx1);
    }

    /// <summary>
    /// The contract for one trace view. Index is 1-based and Index0 is its companion. Parent is an
    /// IList&lt;ITraceView&gt;, so a trace can reach its sibling traces.
    /// </summary>
    public interface ITraceView
    {
        /// <summary>
        /// The colours are exposed as ARGB integers rather than colour objects, packed as alpha,
        /// red, green and blue.
        /// </summary>
        int[] AllBurstColorsArgb { get; }
        int ModTypeColorArgb(int index);
        int ColorInactiveMarkerArgb { get; }
        int ColorSelectedMarkerArgb { get; }
        IMeasStep Acp { get; }
        double[] AcpFetch { get; }
        double CarrierFreq { get; }
        void Clear();
        Object Control { get; }
        void CopyToDataRegister(int iReg);
        AgtVsaDisplayLib.VsaVectorTrace Custom { get; }
        AgtVsaDisplayLib.IDisplayTraceInfo CustomInfo { get; }
        /// <summary>
        /// The parameter pair here matches the dataPart and isScaleLimit arguments of
        /// IVsaMeasurementBase.CalcDataQuery.
        /// </summary>
        double[] Data(CalcDataPartType dataPart, bool isScaleLimit);
        string DataName { get; set; }
        string DataNameNoData { get; }
        string[] DataNames { get; }
        TallalorVsaDataLib.IState DataState { get; }
        IDataVector DataVector { get; set; }
        IDataVector DataVectorB { get; set; }
        void DebugPrint(string title);
        string DefaultDataName { get; }
        void DisplayIndicatorReason();
        int DrawTraceNumber { get; set; }
        /// <summary>
        /// disposeAdapter defaults to false. Callers through this interface get that value unless
        /// they pass true.
        /// </summary>
        void Exit(bool disposeAdapter = false);
        string[] HeaderNames { get; }
        Object HeaderValue(string key);
        int Index { get; }   // 1-based
        int Index0 { get; }
        bool IsChanged { get; set; }
        bool IsConnectedWithCtrl { get; set; }
        bool IsDataMinMax { get; }
        bool IsMkrFreq { get; }
        bool IsMkrXY { get; }
        bool IsRawDataComplex { get; }
        bool IsValueChange { get; }
        bool IsVectorXY { get; }
        bool IsVisible { get; }
        bool IsXUnitChan { get; }
        bool IsXUnitSymOrChip { get; }
        IMeasStep Limit { get; }      // For where measurement does limit checking.
        IMeasStep MultiScanStep { get; }
        string Name { get; set; }
        IMeasStep Obw { get; }
        double[] ObwFetch { get; }
        IList<ITraceView> Parent { get; set; }
        void PrepareResources();
        double[] RawData { get; }
        int RawDataPoints { get; }
        void RefreshTraceScale();
        void ReleaseResources();
        void ResetDrawEngineCtl();
        void Restore();
        void RestoreAfterUpdate();
        void RestoreBeforeUpdate();
        void RestoreDataVector();
        void RestoreIfValueChange();
        /// <summary>
        /// format defaults to an empty string and doSaveHeader defaults to true when these
        /// arguments are omitted.
        /// </summary>
        void SaveFile(string fileName, string format = "", bool doSaveHeader = true);
        double SegExternal(double value);
        double SegInternal(double value);
        Spectrogram Spectrogram { get; }
        IMeasStep Step { get; }
        int SummaryTrace { get; }
        SummaryType SummaryType { get; }
        /// <summary>
        /// TableIndex turns a table name into an index. TableUnitAt, TableValueAt and
        /// TableValueStrAt take index0, while TableValueAt also has an overload keyed by name.
        /// </summary>
        int TableIndex(string name);
        string[] TableNames { get; }
        string TableUnitAt(int index0);
        string[] TableUnits { get; }
        double TableValueAt(int index0);
        double TableValueAt(string name);
        double[] TableValues { get; }
        string[] TableValuesStr { get; }
        string TableValueStrAt(int index0);
        void UpdateTraceViewStatesOnConnected();
        double XAxisLeft { get; }
        double XAxisRight { get; }
        string XAxisUnit { get; }
        double XDelta { get; }
        /// <summary>
        /// xScale and xOffset default to Double.NaN, so a caller that omits them passes NaN. An
        /// implementation cannot tell an omitted argument from an explicit NaN. ZExternal uses the
        /// same defaults.
        /// </summary>
        double XExternal(double value, double xScale = Double.NaN, double xOffset = Double.NaN);
        double XInternal(double value);
        double XLeft { get; set; }
        double XRight { get; set; }
        string YAxisUnit { get; }
        double YBottom { get; set; }
        YCoordinateType YCoordinate { get; set; }
        double YPerDiv { get; set; }
        void YScaleAuto();
        double YTop { get; set; }
        string ZAxisUnit { get; }
        double ZDelta { get; }
        double ZExternal(double value, double xScale = Double.NaN, double xOffset = Double.NaN);
        double ZFirst { get; }
        double ZInternal(double value);
        double ZLast { get; }
        int ZPoints { get; }
        string ZUnit { get; }
    }

    /// <summary>
    /// The list of trace views, reached through the int indexer and sized by Length. The per-trace
    /// fetches AcpFetch and ObwFetch take the trace number as an int argument.
    /// </summary>
    public interface ITraceViewList
    {
        double[] AcpFetch(int iTrace);
        int ActiveTrace { get; set; }
        void Connect();
        void DebugPrint(string title);
        void Disconnect();
        int DrawTraceNumber { get; set; }
        bool IsChanged { get; set; }
        bool IsRestoring { get; set; }
        int Length { get; }
        double[] ObwFetch(int iTrace);
        void PrepareResources();
        void Refresh();
        void RefreshChanged();
        /// <summary>
        /// wndIndex defaults to -1 here and in SetYScaleAuto. The -1 reaches the implementation
        /// unchanged whenever the argument is omitted.
        /// </summary>
        void RefreshScale(int wndIndex = -1);
        void RefreshVector(VsaDataVector data);
        void ReleaseResources();
        void Restore();
        void RestoreAfterUpdate();
        void RestoreBeforeUpdate();
        void RestoreIfValueChange();
        void RestoreIfValueChangeNew();
        void SetYScaleAuto(int wndIndex = -1);
        /// <summary>
        /// The summary table is fetched by name, not by trace number, unlike AcpFetch and ObwFetch.
        /// </summary>
        double[] SummaryTableFetch(string name);
        ITraceView this[int inx] { get; }
    }

}
