/*
 * Sets up the frequency parameters for a noise figure measurement. These are a frequency-mode
 * enum, seven frequency lists, RF, LO and IF start/stop/fixed/center/span values, list-mode
 * derived values and a pair of list-mode local start/stop values. The constructor first creates
 * the shared LO and IF fixed-frequency providers. It then calls InitializeComponent, which creates
 * most parameter objects and sets defaults and current values. ConfigureComponent follows, adding
 * keys, accuracy, hardware-based limits, knob and step providers and SCPI commands. InitUxaParams
 * runs last and builds the list-mode local pair. ConfigureComponent writes into objects that
 * InitializeComponent creates, so the calls must stay in this order.
 */
using System;
using Keysight.Ccl.Api.UI;
using System.ComponentModel;

using Keysight.SA.Data;
using Keysight.Ccl.Api;

using BriroDor.Application;

using SaResources = BriroDor.Application.ResourceCatalog.SoftpanelResources;

using BriroDor.InstInterfaces;
using SADataDictionary = BriroDor.InstInterfaces.IDataDictionary;

using BriroDor.Types;

namespace BriroDor.Measurements.NoiseFigure
{
  [DesignerCategory("")]  // Must set this empty to suppress wrong generation of automated Factory code.
  public class NoiseFigureFreqSpanParamStateFactory : StateFactoryBase
  {

    /// <summary>
    /// Enum of NoiseFigureEnums.FreqMode. Its default and starting value are Swept, and its SCPI
    /// path is registered in ConfigureComponent.
    /// </summary>
    Keysight.SA.Data.IEnumParameter m_FrequencyMode;

    /// <summary>
    /// The seven list parameters all hold at most MAX_POINTS entries and share one element
    /// template. The user lists are saved with the Custom flag, while the RF/LO/IF frequency lists
    /// use the Measurement flag.
    /// </summary>
    IListParameter m_UserFrequencyList;
    IListParameter m_RFFrequencyList;
    IListParameter m_LOFrequencyList;
    IListParameter m_IFFrequencyList;

    /// <summary>
    /// Per-band user lists, saved with the Custom flag like m_UserFrequencyList.
    /// </summary>
    IListParameter m_RFUserFreqList;
    IListParameter m_LOUserFreqList;
    IListParameter m_IFUserFreqList;

    /// <summary>
    /// RF sweep parameters. Start and stop are held 10 Hz apart at the range ends, and center is
    /// limited to the hardware range narrowed by 5 Hz at each end.
    /// </summary>
    IFrequencyParameter m_RFStartFrequency;
    IFrequencyParameter m_RFStopFrequency;
    IFrequencyParameter m_RFFixedFrequency;
    IFrequencyParameter m_RFCenterFrequency;
    IFrequencyParameter m_RFSpan;

    /// <summary>
    /// Five LO fixed-frequency variants take their settings from the LOFixedFreq* fields. Only
    /// UpConv and DownConv get SCPI commands in this class.
    /// </summary>
    IFrequencyParameter m_LOStartFrequency;
    IFrequencyParameter m_LOStopFrequency;
    IFrequencyParameter m_LOFixedFrequencyFake;
    IFrequencyParameter m_LOFixedFrequencyUpConv;
    IFrequencyParameter m_LOFixedFrequencyDownConv;
    IFrequencyParameter m_LOFixedFrequencySystDownConv;
    IFrequencyParameter m_LOFixedFrequencyMultiStage;
    IFrequencyParameter m_LOCenterFrequency;
    IFrequencyParameter m_LOSpan;

    /// <summary>
    /// Five IF fixed-frequency variants take their settings from the IFFixedFreq* fields. UpConv,
    /// DownConv and SystDownConv get SCPI commands; Amplifier and MultiStage do not.
    /// </summary>
    IFrequencyParameter m_IFStartFrequency;
    IFrequencyParameter m_IFStopFrequency;
    IFrequencyParameter m_IFFixedFrequencyAmplifier;
    IFrequencyParameter m_IFFixedFrequencyUpConv;
    IFrequencyParameter m_IFFixedFrequencyDownConv;
    IFrequencyParameter m_IFFixedFrequencySystDownConv;
    IFrequencyParameter m_IFFixedFreuqencyMultiStage;
    IFrequencyParameter m_IFCenterFrequency;
    IFrequencyParameter m_IFSpan;

    /// <summary>
    /// Derived list-mode values that get only a key, a default of 0 and NoRecall, so a recall never
    /// restores them.
    /// </summary>
    IFrequencyParameter m_ListStartFrequency;
    IFrequencyParameter m_ListStopFrequency;
    IFrequencyParameter m_ListFixedFrequency;
    IFrequencyParameter m_ListSpanFrequency;
    IFrequencyParameter m_ListCenterFrequency;
    /// <summary>
    /// Created in ConfigureComponent, not InitializeComponent. It is hidden, defaults to false and
    /// uses a raw save/recall value of 2.
    /// </summary>
    IBooleanParameter m_ResolveFrequency;
    /// <summary>
    /// Also created in ConfigureComponent. It starts disabled, with RF as its default.
    /// </summary>
    Keysight.SA.Data.IEnumParameter m_SelectedFreqList;

    /// <summary>
    /// Created only in InitUxaParams and saved with UseFactoryDefault rather than Measurement.
    /// </summary>
    IFrequencyParameter m_ListModeLocalStartFreq;
    IFrequencyParameter m_ListModeLocalStopFreq;

    /// <summary>
    /// Length cap applied to every list parameter, so no list can exceed 501 points.
    /// </summary>
    readonly int MAX_POINTS = 501;

    /// <summary>
    /// Shared settings copied into all five LO fixed-frequency parameters. LOFixedFreqDefaultValue
    /// is replaced in InitializeComponent by GetDefaultLOFixedFreq before any parameter reads it,
    /// so 30e9 only matters if that order changes. The formatted-value string is not updated to
    /// match.
    /// </summary>
    Keysight.Ccl.Api.UI.ComplexAccuracy LOFixedFreqAccuracy = AccuracyFactory.Complex(11, 0);
    string LOFixedFreqDisplayName = NoiseFigureResources.FixedFrequency;
    string LOFixedFreqFormatString = "{0:A13}Hz";
    string LOFixedFreqFormattedValue = "30.000000000 GHz";
    int LOFixedFreqSaveRecallType = (int)VsaSaveRecallFlags.UseGlobalDefault;
    bool LOFixedFreqCustomerVisible = true;
    double LOFixedFreqDefaultValue = 30e9;
    string LOFixedFreqDisabledErrorMessage = "";
    /// <summary>
    /// 1.7976931348623157e+308 is double.MaxValue, so the only effective bound for LO fixed values
    /// is the 10 kHz minimum.
    /// </summary>
    double LOFixedFreqMaxValue = 1.7976931348623157e+308;
    double LOFixedFreqMinValue = 10000.0;
    /// <summary>
    /// Created once in the constructor, so all five LO fixed parameters receive the same provider
    /// instances.
    /// </summary>
    NoiseFigureFrequencyRpgProvider LOFixedFreqRpgProvider;
    NoiseFigureFixedFrequencyRpgProvider LOFixedFreqStepProvider;
    /// <summary>
    /// Never assigned in this class, so null and false are what get copied into the LO fixed
    /// parameters.
    /// </summary>
    IDoubleParameter LOFixedFreqDynamicMax;
    IDoubleParameter LOFixedFreqDynamicMin;
    Keysight.Ccl.Api.UI.INumericQuantizationProvider LOFixedFreqEntryQuantizer;
    bool LOFixedFreqNanAllowed;

    /// <summary>
    /// IF counterpart of the LO template. Its default of 30e6 Hz is never recomputed from the data
    /// dictionary, unlike the LO default.
    /// </summary>
    Keysight.Ccl.Api.UI.ComplexAccuracy IFFixedFreqAccuracy = AccuracyFactory.Complex(11, 0);
    string IFFixedFreqDisplayName = NoiseFigureResources.FixedFrequency;
    string IFFixedFreqFormatString = "{0:A13}Hz";
    string IFFixedFreqFormattedValue = "30.000000000 GHz";
    int IFFixedFreqSaveRecallType = (int)VsaSaveRecallFlags.UseGlobalDefault;
    bool IFFixedFreqCustomerVisible = true;
    double IFFixedFreqDefaultValue = 30e6;
    string IFFixedFreqDisabledErrorMessage = "";
    double IFFixedFreqMaxValue = 1.7976931348623157e+308;
    double IFFixedFreqMinValue = 10000.0;
    /// <summary>
    /// One pair of provider instances shared by all five IF fixed parameters.
    /// </summary>
    NoiseFigureFrequencyRpgProvider IFFixedFreqRpgProvider;
    NoiseFigureFixedFrequencyRpgProvider IFFixedFreqStepProvider;
    /// <summary>
    /// Left unassigned, so the IF fixed parameters get null dynamic limits, no quantizer and NaN
    /// not allowed.
    /// </summary>
    IDoubleParameter IFFixedFreqDynamicMax;
    IDoubleParameter IFFixedFreqDynamicMin;
    Keysight.Ccl.Api.UI.INumericQuantizationProvider IFFixedFreqEntryQuantizer;
    bool IFFixedFreqNanAllowed;



    /// <summary>
    /// Runs all setup in the constructor, so a fresh factory is fully configured before use.
    /// </summary>
    public NoiseFigureFreqSpanParamStateFactory(SADataDictionary dd)
      : base("NoiseFigureFreqSpanParamStateFactory")
    {
      // The providers must exist before ConfigureComponent, because that method assigns these
      // fields to the fixed-frequency parameters. Set later, the parameters would keep null
      // providers.
      LOFixedFreqRpgProvider = new NoiseFigureFrequencyRpgProvider(dd);
      LOFixedFreqStepProvider = new NoiseFigureFixedFrequencyRpgProvider();

      IFFixedFreqRpgProvider = new NoiseFigureFrequencyRpgProvider(dd);
      IFFixedFreqStepProvider = new NoiseFigureFixedFrequencyRpgProvider();

      // Must run first: it creates the parameter objects and computes LOFixedFreqDefaultValue,
      // which the LO fixed parameters copy.
      InitializeComponent(dd);
      // Adds keys, limits and SCPI bindings to the objects created above. Any parameter
      // InitializeComponent did not create would fail here with a null reference.
      ConfigureComponent(dd);

      // Independent of the two calls above; it only adds the list-mode local start/stop pair.
      InitUxaParams(dd);
    }

    /// <summary>
    /// Reads the default stop, center, span and LO fixed frequencies from the data dictionary, then
    /// creates every parameter except m_ResolveFrequency, m_SelectedFreqList and the list-mode
    /// local pair. One TimeFreqParameter template (default 10 kHz, range ±325 GHz, its own knob and
    /// step providers) becomes the element type of all seven lists, and each list starts empty. RF,
    /// LO and IF start values are fixed at 10 MHz, and stop/center/span come from the dictionary.
    /// SCPI command and query are set to null here; ConfigureComponent adds SCPI only to selected
    /// parameters.
    /// </summary>
    private void InitializeComponent(SADataDictionary data)
    {
      // Determine this NFigure measurement's starting frequency range.
      var defaultStopFreqValue = NoiseFigureFunctions.GetDefaultStopFreq(data);
      var defaultCenterFreqValue = NoiseFigureFunctions.GetyDefaultCF(data);
      var defaultSpanFreqValue = NoiseFigureFunctions.GetDefaultSpan(data);
      LOFixedFreqDefaultValue = NoiseFigureFunctions.GetDefaultLOFixedFreq(data);

      m_FrequencyMode = new EnumParameter<NoiseFigureEnums.FreqMode>();

      m_UserFrequencyList = new ListParameter();
      m_RFFrequencyList = new ListParameter();
      m_LOFrequencyList = new ListParameter();
      m_IFFrequencyList = new ListParameter();

      m_RFUserFreqList = new ListParameter();
      m_LOUserFreqList = new ListParameter();
      m_IFUserFreqList = new ListParameter();

      m_RFStartFrequency = new FrequencyParameter();
      m_RFStopFrequency = new FrequencyParameter();
      m_RFFixedFrequency = new FrequencyParameter();
      m_RFCenterFrequency = new FrequencyParameter();
      m_RFSpan = new FrequencyParameter();

      m_LOStartFrequency = new FrequencyParameter();
      m_LOStopFrequency = new FrequencyParameter();
      m_LOFixedFrequencyFake = new FrequencyParameter();
      m_LOFixedFrequencyUpConv = new FrequencyParameter();
      m_LOFixedFrequencyDownConv = new FrequencyParameter();
      m_LOFixedFrequencySystDownConv = new FrequencyParameter();
      m_LOFixedFrequencyMultiStage = new FrequencyParameter();
      m_LOCenterFrequency = new FrequencyParameter();
      m_LOSpan = new FrequencyParameter();

      m_IFStartFrequency = new FrequencyParameter();
      m_IFStopFrequency = new FrequencyParameter();
      m_IFFixedFrequencyAmplifier = new FrequencyParameter();
      m_IFFixedFrequencyUpConv = new FrequencyParameter();
      m_IFFixedFrequencyDownConv = new FrequencyParameter();
      m_IFFixedFrequencySystDownConv = new FrequencyParameter();
      m_IFFixedFreuqencyMultiStage = new FrequencyParameter();
      m_IFCenterFrequency = new FrequencyParameter();
      m_IFSpan = new FrequencyParameter();

      m_ListStartFrequency = new FrequencyParameter();
      m_ListStopFrequency = new FrequencyParameter();
      m_ListFixedFrequency = new FrequencyParameter();
      m_ListSpanFrequency = new FrequencyParameter();
      m_ListCenterFrequency = new FrequencyParameter();
      
      //--Frequency Mode--
      m_FrequencyMode.CustomerVisible = true;
      m_FrequencyMode.DefaultValue = NoiseFigureEnums.FreqMode.Swept;
      m_FrequencyMode.DisabledErrorMessage = "";
      m_FrequencyMode.DisplayName = NameStrings.FrequencyMode;
      m_FrequencyMode.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_FrequencyMode, null);
      _scpiExtender.SetScpiQuery(m_FrequencyMode, null);
      m_FrequencyMode.Value = NoiseFigureEnums.FreqMode.Swept;

      var freq10kTemplate = new TimeFreqParameter()
        {
          InternalUnit = TimeFrequencyUnit.Hz,
          DefaultValue = 10e3,
          Value = 10e3,
          MaxValue = 325E9,
          MinValue = -325E9,
          FormatString = "{0:A15} Hz",
          FrequencyAccuracy = AccuracyFactory.Fixed(3),
          FrequencyPrecision = new Precision(15,3),
          TimeAccuracy = AccuracyFactory.Relative(6),
          RpgTicksPerRevolution = 48,
          RpgProvider = new NoiseFigureFrequencyRpgProvider(data),
          StepProvider = new NoiseFigureSweptFrequencyStepProvider(data)
        };

      //--list mode--
      m_UserFrequencyList.CustomerVisible = true;
      m_UserFrequencyList.DefaultValue = new ListValue(new double[0]);
      m_UserFrequencyList.DisabledErrorMessage = "";
      m_UserFrequencyList.DisplayName = "Frequency";
      m_UserFrequencyList.Key = NameStrings.UserFrequencyList;
      m_UserFrequencyList.MaxLength = MAX_POINTS;
      m_UserFrequencyList.SaveRecallType = (int)VsaSaveRecallFlags.Custom;
      m_UserFrequencyList.Value = m_UserFrequencyList.DefaultValue;
      m_UserFrequencyList.ElementType = freq10kTemplate;

      m_RFUserFreqList.CustomerVisible = true;
      m_RFUserFreqList.DefaultValue = new ListValue(new double[0]);
      m_RFUserFreqList.DisabledErrorMessage = "";
      m_RFUserFreqList.DisplayName = "Frequency";
      m_RFUserFreqList.Key = NameStrings.RFUserFreqList;
      m_RFUserFreqList.MaxLength = MAX_POINTS;
      m_RFUserFreqList.SaveRecallType = (int)VsaSaveRecallFlags.Custom;
      m_RFUserFreqList.Value = m_RFUserFreqList.DefaultValue;
      m_RFUserFreqList.ElementType = freq10kTemplate;

      m_LOUserFreqList.CustomerVisible = true;
      m_LOUserFreqList.DefaultValue = new ListValue(new double[0]);
      m_LOUserFreqList.DisabledErrorMessage = "";
      m_LOUserFreqList.DisplayName = "Frequency";
      m_LOUserFreqList.Key = NameStrings.LOUserFreqList;
      m_LOUserFreqList.MaxLength = MAX_POINTS;
      m_LOUserFreqList.SaveRecallType = (int)VsaSaveRecallFlags.Custom;
      m_LOUserFreqList.Value = m_LOUserFreqList.DefaultValue;
      m_LOUserFreqList.ElementType = freq10kTemplate;

      m_IFUserFreqList.CustomerVisible = true;
      m_IFUserFreqList.DefaultValue = new ListValue(new double[0]);
      m_IFUserFreqList.DisabledErrorMessage = "";
      m_IFUserFreqList.DisplayName = "Frequency";
      m_IFUserFreqList.Key = NameStrings.IFUserFreqList;
      m_IFUserFreqList.MaxLength = MAX_POINTS;
      m_IFUserFreqList.SaveRecallType = (int)VsaSaveRecallFlags.Custom;
      m_IFUserFreqList.Value = m_IFUserFreqList.DefaultValue;
      m_IFUserFreqList.ElementType = freq10kTemplate;

      m_RFFrequencyList.CustomerVisible = true;
      m_RFFrequencyList.DefaultValue = new ListValue(new double[0]);
      m_RFFrequencyList.DisabledErrorMessage = "";
      m_RFFrequencyList.DisplayName = "Frequency";
      m_RFFrequencyList.Key = NameStrings.RFFrequencyList;
      m_RFFrequencyList.MaxLength = MAX_POINTS;
      m_RFFrequencyList.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      m_RFFrequencyList.Value = m_RFFrequencyList.DefaultValue;
      m_RFFrequencyList.ElementType = freq10kTemplate;

      m_LOFrequencyList.CustomerVisible = true;
      m_LOFrequencyList.DefaultValue = new ListValue(new double[0]);
      m_LOFrequencyList.DisabledErrorMessage = "";
      m_LOFrequencyList.DisplayName = "Frequency";
      m_LOFrequencyList.Key = NameStrings.LOFrequencyList;
      m_LOFrequencyList.MaxLength = MAX_POINTS;
      m_LOFrequencyList.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      m_LOFrequencyList.Value = m_LOFrequencyList.DefaultValue;
      m_LOFrequencyList.ElementType = freq10kTemplate;

      m_IFFrequencyList.CustomerVisible = true;
      m_IFFrequencyList.DefaultValue = new ListValue(new double[0]);
      m_IFFrequencyList.DisabledErrorMessage = "";
      m_IFFrequencyList.DisplayName = "Frequency";
      m_IFFrequencyList.Key = NameStrings.IFFrequencyList;
      m_IFFrequencyList.MaxLength = MAX_POINTS;
      m_IFFrequencyList.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      m_IFFrequencyList.Value = m_IFFrequencyList.DefaultValue;
      m_IFFrequencyList.ElementType = freq10kTemplate;

      m_ListStartFrequency.Key = NameStrings.ListStartFreq;
      m_ListStartFrequency.DefaultValue = 0;
      m_ListStartFrequency.SaveRecallType = (int)(VsaSaveRecallFlags.NoRecall);
      m_ListStopFrequency.Key = NameStrings.ListStopFreq;
      m_ListStopFrequency.DefaultValue = 0;
      m_ListStopFrequency.SaveRecallType = (int)(VsaSaveRecallFlags.NoRecall);
      m_ListFixedFrequency.Key = NameStrings.ListFixed;
      m_ListFixedFrequency.DefaultValue = 0;
      m_ListFixedFrequency.SaveRecallType = (int)(VsaSaveRecallFlags.NoRecall);
      m_ListSpanFrequency.Key = NameStrings.ListSpan;
      m_ListSpanFrequency.DefaultValue = 0;
      m_ListSpanFrequency.SaveRecallType = (int)(VsaSaveRecallFlags.NoRecall);
      m_ListCenterFrequency.Key = NameStrings.ListCenter;
      m_ListCenterFrequency.DefaultValue = 0;
      m_ListCenterFrequency.SaveRecallType = (int)(VsaSaveRecallFlags.NoRecall);
      //--RF Start Freq--
      m_RFStartFrequency.CustomerVisible = true;
      m_RFStartFrequency.DefaultValue = 10e6;
      m_RFStartFrequency.DisabledErrorMessage = "";
      m_RFStartFrequency.DisplayName = "RF Start Freq";
      m_RFStartFrequency.DynamicMax = null;
      m_RFStartFrequency.DynamicMin = null;
      m_RFStartFrequency.EntryQuantizer = null;
      m_RFStartFrequency.FormatString = "{0:A13}Hz";
      m_RFStartFrequency.FormattedValue = "10.000000000 MHz";
      m_RFStartFrequency.NanAllowed = false;
      m_RFStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_RFStartFrequency, null);
      _scpiExtender.SetScpiQuery(m_RFStartFrequency, null);
      m_RFStartFrequency.Value = 10e6;
      //--RF Stop Freq--
      m_RFStopFrequency.CustomerVisible = true;
      m_RFStopFrequency.DefaultValue = defaultStopFreqValue;
      m_RFStopFrequency.DisabledErrorMessage = "";
      m_RFStopFrequency.DisplayName = "RF Stop Freq";
      m_RFStopFrequency.DynamicMax = null;
      m_RFStopFrequency.DynamicMin = null;
      m_RFStopFrequency.EntryQuantizer = null;
      m_RFStopFrequency.FormatString = "{0:A13}Hz";
      m_RFStopFrequency.FormattedValue = "3.00000000000 GHz";
      m_RFStopFrequency.NanAllowed = false;
      m_RFStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_RFStopFrequency, null);
      _scpiExtender.SetScpiQuery(m_RFStopFrequency, null);
      m_RFStopFrequency.Value = m_RFStopFrequency.DefaultValue;
      //--RF Fixed Freq--
      m_RFFixedFrequency.CustomerVisible = true;
      m_RFFixedFrequency.DefaultValue = 1.505e9;
      m_RFFixedFrequency.DisabledErrorMessage = "";
      m_RFFixedFrequency.DisplayName = "RF Fixed Freq";
      m_RFFixedFrequency.DynamicMax = null;
      m_RFFixedFrequency.DynamicMin = null;
      m_RFFixedFrequency.EntryQuantizer = null;
      m_RFFixedFrequency.FormatString = "{0:A13}Hz";
      m_RFFixedFrequency.FormattedValue = "1.50500000000 GHz";
      m_RFFixedFrequency.NanAllowed = false;
      m_RFFixedFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_RFFixedFrequency, null);
      _scpiExtender.SetScpiQuery(m_RFFixedFrequency, null);
      m_RFFixedFrequency.Value = 1.505e9;
      //--RF Center Freq--
      m_RFCenterFrequency.CustomerVisible = true;
      m_RFCenterFrequency.DefaultValue = defaultCenterFreqValue;
      m_RFCenterFrequency.DisabledErrorMessage = "";
      m_RFCenterFrequency.DisplayName = "Center Freq";
      m_RFCenterFrequency.DynamicMax = null;
      m_RFCenterFrequency.DynamicMin = null;
      m_RFCenterFrequency.EntryQuantizer = null;
      m_RFCenterFrequency.FormatString = "{0:A13}Hz";
      m_RFCenterFrequency.FormattedValue = "1.505000000 GHz";
      m_RFCenterFrequency.NanAllowed = false;
      m_RFCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_RFCenterFrequency, null);
      _scpiExtender.SetScpiQuery(m_RFCenterFrequency, null);
      m_RFCenterFrequency.Value = m_RFCenterFrequency.DefaultValue;
      //--RF Span--
      m_RFSpan.CustomerVisible = true;
      m_RFSpan.DefaultValue = defaultSpanFreqValue;
      m_RFSpan.DisabledErrorMessage = "";
      m_RFSpan.DisplayName = SaResources.Span;
      m_RFSpan.DynamicMax = null;
      m_RFSpan.DynamicMin = null;
      m_RFSpan.EntryQuantizer = null;
      m_RFSpan.FormatString = "{0:A13}Hz";
      m_RFSpan.FormattedValue = "2.990000000 GHz";
      m_RFSpan.NanAllowed = false;
      m_RFSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_RFSpan, null);
      _scpiExtender.SetScpiQuery(m_RFSpan, null);
      m_RFSpan.Value = m_RFSpan.DefaultValue;
      //--LO Start Freq--
      m_LOStartFrequency.CustomerVisible = true;
      m_LOStartFrequency.DefaultValue = 10e6;
      m_LOStartFrequency.DisabledErrorMessage = "";
      m_LOStartFrequency.DisplayName = "LO Start Freq";
      m_LOStartFrequency.DynamicMax = null;
      m_LOStartFrequency.DynamicMin = null;
      m_LOStartFrequency.EntryQuantizer = null;
      m_LOStartFrequency.FormatString = "{0:A13}Hz";
      m_LOStartFrequency.FormattedValue = "10.000000000 MHz";
      m_LOStartFrequency.MaxValue = System.Double.MaxValue;
      m_LOStartFrequency.MinValue = System.Double.MinValue;
      m_LOStartFrequency.NanAllowed = false;
      m_LOStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_LOStartFrequency, null);
      _scpiExtender.SetScpiQuery(m_LOStartFrequency, null);
      m_LOStartFrequency.Value = 10e6;
      //--LO Stop Freq--
      m_LOStopFrequency.CustomerVisible = true;
      m_LOStopFrequency.DefaultValue = defaultStopFreqValue;
      m_LOStopFrequency.DisabledErrorMessage = "";
      m_LOStopFrequency.DisplayName = "LO Stop Freq";
      m_LOStopFrequency.DynamicMax = null;
      m_LOStopFrequency.DynamicMin = null;
      m_LOStopFrequency.EntryQuantizer = null;
      m_LOStopFrequency.FormatString = "{0:A13}Hz";
      m_LOStopFrequency.FormattedValue = "3.00000000000 GHz";
      m_LOStopFrequency.MaxValue = System.Double.MaxValue;
      m_LOStopFrequency.MinValue = System.Double.MinValue;
      m_LOStopFrequency.NanAllowed = false;
      m_LOStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_LOStopFrequency, null);
      _scpiExtender.SetScpiQuery(m_LOStopFrequency, null);
      m_LOStopFrequency.Value = m_LOStopFrequency.DefaultValue;
      //--LO Fixed Freq Fake--
      m_LOFixedFrequencyFake.CustomerVisible = LOFixedFreqCustomerVisible;
      m_LOFixedFrequencyFake.DefaultValue = LOFixedFreqDefaultValue;
      m_LOFixedFrequencyFake.DisabledErrorMessage = LOFixedFreqDisabledErrorMessage;
      m_LOFixedFrequencyFake.DynamicMax = LOFixedFreqDynamicMax;
      m_LOFixedFrequencyFake.DynamicMin = LOFixedFreqDynamicMin;
      m_LOFixedFrequencyFake.EntryQuantizer = LOFixedFreqEntryQuantizer;
      m_LOFixedFrequencyFake.MaxValue = LOFixedFreqMaxValue;
      m_LOFixedFrequencyFake.MinValue = LOFixedFreqMinValue;
      m_LOFixedFrequencyFake.NanAllowed = LOFixedFreqNanAllowed;
      m_LOFixedFrequencyFake.Value = LOFixedFreqDefaultValue;
      //--LO Fixed Freq UpConv--
      m_LOFixedFrequencyUpConv.CustomerVisible = LOFixedFreqCustomerVisible;
      m_LOFixedFrequencyUpConv.DefaultValue = LOFixedFreqDefaultValue;
      m_LOFixedFrequencyUpConv.DisabledErrorMessage = LOFixedFreqDisabledErrorMessage;
      m_LOFixedFrequencyUpConv.DynamicMax = LOFixedFreqDynamicMax;
      m_LOFixedFrequencyUpConv.DynamicMin = LOFixedFreqDynamicMin;
      m_LOFixedFrequencyUpConv.EntryQuantizer = LOFixedFreqEntryQuantizer;
      m_LOFixedFrequencyUpConv.MaxValue = LOFixedFreqMaxValue;
      m_LOFixedFrequencyUpConv.MinValue = LOFixedFreqMinValue;
      m_LOFixedFrequencyUpConv.NanAllowed = LOFixedFreqNanAllowed;
      m_LOFixedFrequencyUpConv.Value = LOFixedFreqDefaultValue;
      //--LO Fixed Freq DownConv--
      m_LOFixedFrequencyDownConv.CustomerVisible = LOFixedFreqCustomerVisible;
      m_LOFixedFrequencyDownConv.DefaultValue = LOFixedFreqDefaultValue;
      m_LOFixedFrequencyDownConv.DisabledErrorMessage = LOFixedFreqDisabledErrorMessage;
      m_LOFixedFrequencyDownConv.DynamicMax = LOFixedFreqDynamicMax;
      m_LOFixedFrequencyDownConv.DynamicMin = LOFixedFreqDynamicMin;
      m_LOFixedFrequencyDownConv.EntryQuantizer = LOFixedFreqEntryQuantizer;
      m_LOFixedFrequencyDownConv.MaxValue = LOFixedFreqMaxValue;
      m_LOFixedFrequencyDownConv.MinValue = LOFixedFreqMinValue;
      m_LOFixedFrequencyDownConv.NanAllowed = LOFixedFreqNanAllowed;
      m_LOFixedFrequencyDownConv.Value = LOFixedFreqDefaultValue;
      //--LO Fixed Freq SystDownConv--
      m_LOFixedFrequencySystDownConv.CustomerVisible = LOFixedFreqCustomerVisible;
      m_LOFixedFrequencySystDownConv.DefaultValue = LOFixedFreqDefaultValue;
      m_LOFixedFrequencySystDownConv.DisabledErrorMessage = LOFixedFreqDisabledErrorMessage;
      m_LOFixedFrequencySystDownConv.DynamicMax = LOFixedFreqDynamicMax;
      m_LOFixedFrequencySystDownConv.DynamicMin = LOFixedFreqDynamicMin;
      m_LOFixedFrequencySystDownConv.EntryQuantizer = LOFixedFreqEntryQuantizer;
      m_LOFixedFrequencySystDownConv.MaxValue = LOFixedFreqMaxValue;
      m_LOFixedFrequencySystDownConv.MinValue = LOFixedFreqMinValue;
      m_LOFixedFrequencySystDownConv.NanAllowed = LOFixedFreqNanAllowed;
      m_LOFixedFrequencySystDownConv.Value = LOFixedFreqDefaultValue;
      //--LO Fixed Freq MultiStage--
      m_LOFixedFrequencyMultiStage.CustomerVisible = LOFixedFreqCustomerVisible;
      m_LOFixedFrequencyMultiStage.DefaultValue = LOFixedFreqDefaultValue;
      m_LOFixedFrequencyMultiStage.DisabledErrorMessage = LOFixedFreqDisabledErrorMessage;
      m_LOFixedFrequencyMultiStage.DynamicMax = LOFixedFreqDynamicMax;
      m_LOFixedFrequencyMultiStage.DynamicMin = LOFixedFreqDynamicMin;
      m_LOFixedFrequencyMultiStage.EntryQuantizer = LOFixedFreqEntryQuantizer;
      m_LOFixedFrequencyMultiStage.MaxValue = LOFixedFreqMaxValue;
      m_LOFixedFrequencyMultiStage.MinValue = LOFixedFreqMinValue;
      m_LOFixedFrequencyMultiStage.NanAllowed = LOFixedFreqNanAllowed;
      m_LOFixedFrequencyMultiStage.Value = LOFixedFreqDefaultValue;
      //--LO Center Freq--
      m_LOCenterFrequency.CustomerVisible = true;
      m_LOCenterFrequency.DefaultValue = defaultCenterFreqValue;
      m_LOCenterFrequency.DisabledErrorMessage = "";
      m_LOCenterFrequency.DisplayName = "Center Freq";
      m_LOCenterFrequency.DynamicMax = null;
      m_LOCenterFrequency.DynamicMin = null;
      m_LOCenterFrequency.EntryQuantizer = null;
      m_LOCenterFrequency.FormatString = "{0:A13}Hz";
      m_LOCenterFrequency.FormattedValue = "1.505000000 GHz";
      m_LOCenterFrequency.MaxValue = System.Double.MaxValue;
      m_LOCenterFrequency.MinValue = System.Double.MinValue;
      m_LOCenterFrequency.NanAllowed = false;
      m_LOCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_LOCenterFrequency, null);
      _scpiExtender.SetScpiQuery(m_LOCenterFrequency, null);
      m_LOCenterFrequency.Value = m_LOCenterFrequency.DefaultValue;
      //--LO Span--
      m_LOSpan.CustomerVisible = true;
      m_LOSpan.DefaultValue = defaultSpanFreqValue;
      m_LOSpan.DisabledErrorMessage = "";
      m_LOSpan.DisplayName = SaResources.Span;
      m_LOSpan.DynamicMax = null;
      m_LOSpan.DynamicMin = null;
      m_LOSpan.EntryQuantizer = null;
      m_LOSpan.FormatString = "{0:A13}Hz";
      m_LOSpan.FormattedValue = "2.990000000 GHz";
      m_LOSpan.MinValue = 10.0;
      m_LOSpan.NanAllowed = false;
      m_LOSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_LOSpan, null);
      _scpiExtender.SetScpiQuery(m_LOSpan, null);
      m_LOSpan.Value = m_LOSpan.DefaultValue;
      //--IF Start Freq--
      m_IFStartFrequency.CustomerVisible = true;
      m_IFStartFrequency.DefaultValue = 10e6;
      m_IFStartFrequency.DisabledErrorMessage = "";
      m_IFStartFrequency.DisplayName = "IF Start Freq";
      m_IFStartFrequency.DynamicMax = null;
      m_IFStartFrequency.DynamicMin = null;
      m_IFStartFrequency.EntryQuantizer = null;
      m_IFStartFrequency.FormatString = "{0:A13}Hz";
      m_IFStartFrequency.FormattedValue = "10.000000000 MHz";
      m_IFStartFrequency.MaxValue = System.Double.MaxValue;
      m_IFStartFrequency.MinValue = System.Double.MinValue;
      m_IFStartFrequency.NanAllowed = false;
      m_IFStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_IFStartFrequency, null);
      _scpiExtender.SetScpiQuery(m_IFStartFrequency, null);
      m_IFStartFrequency.Value = 10e6;
      //--IF Stop Freq--
      m_IFStopFrequency.CustomerVisible = true;
      m_IFStopFrequency.DefaultValue = defaultStopFreqValue;
      m_IFStopFrequency.DisabledErrorMessage = "";
      m_IFStopFrequency.DisplayName = "IF Stop Freq";
      m_IFStopFrequency.DynamicMax = null;
      m_IFStopFrequency.DynamicMin = null;
      m_IFStopFrequency.EntryQuantizer = null;
      m_IFStopFrequency.FormatString = "{0:A13}Hz";
      m_IFStopFrequency.FormattedValue = "3.00000000000 GHz";
      m_IFStopFrequency.MaxValue = System.Double.MaxValue;
      m_IFStopFrequency.MinValue = System.Double.MinValue;
      m_IFStopFrequency.NanAllowed = false;
      m_IFStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_IFStopFrequency, null);
      _scpiExtender.SetScpiQuery(m_IFStopFrequency, null);
      m_IFStopFrequency.Value = m_IFStopFrequency.DefaultValue;
      //--IF Fixed Frequency Amplifier--
      m_IFFixedFrequencyAmplifier.CustomerVisible = IFFixedFreqCustomerVisible;
      m_IFFixedFrequencyAmplifier.DefaultValue = IFFixedFreqDefaultValue;
      m_IFFixedFrequencyAmplifier.DisabledErrorMessage = IFFixedFreqDisabledErrorMessage;
      m_IFFixedFrequencyAmplifier.DynamicMax = IFFixedFreqDynamicMax;
      m_IFFixedFrequencyAmplifier.DynamicMin = IFFixedFreqDynamicMin;
      m_IFFixedFrequencyAmplifier.EntryQuantizer = IFFixedFreqEntryQuantizer;
      m_IFFixedFrequencyAmplifier.MaxValue = IFFixedFreqMaxValue;
      m_IFFixedFrequencyAmplifier.MinValue = IFFixedFreqMinValue;
      m_IFFixedFrequencyAmplifier.NanAllowed = IFFixedFreqNanAllowed;
      m_IFFixedFrequencyAmplifier.Value = IFFixedFreqDefaultValue;
      //--IF Fixed Frequency UpConv--
      m_IFFixedFrequencyUpConv.CustomerVisible = IFFixedFreqCustomerVisible;
      m_IFFixedFrequencyUpConv.DefaultValue = IFFixedFreqDefaultValue;
      m_IFFixedFrequencyUpConv.DisabledErrorMessage = IFFixedFreqDisabledErrorMessage;
      m_IFFixedFrequencyUpConv.DynamicMax = IFFixedFreqDynamicMax;
      m_IFFixedFrequencyUpConv.DynamicMin = IFFixedFreqDynamicMin;
      m_IFFixedFrequencyUpConv.EntryQuantizer = IFFixedFreqEntryQuantizer;
      m_IFFixedFrequencyUpConv.MaxValue = IFFixedFreqMaxValue;
      m_IFFixedFrequencyUpConv.MinValue = IFFixedFreqMinValue;
      m_IFFixedFrequencyUpConv.NanAllowed = IFFixedFreqNanAllowed;
      m_IFFixedFrequencyUpConv.Value = IFFixedFreqDefaultValue;
      //--IF Fixed Frequency DownConv--
      m_IFFixedFrequencyDownConv.CustomerVisible = IFFixedFreqCustomerVisible;
      m_IFFixedFrequencyDownConv.DefaultValue = IFFixedFreqDefaultValue;
      m_IFFixedFrequencyDownConv.DisabledErrorMessage = IFFixedFreqDisabledErrorMessage;
      m_IFFixedFrequencyDownConv.DynamicMax = IFFixedFreqDynamicMax;
      m_IFFixedFrequencyDownConv.DynamicMin = IFFixedFreqDynamicMin;
      m_IFFixedFrequencyDownConv.EntryQuantizer = IFFixedFreqEntryQuantizer;
      m_IFFixedFrequencyDownConv.MaxValue = IFFixedFreqMaxValue;
      m_IFFixedFrequencyDownConv.MinValue = IFFixedFreqMinValue;
      m_IFFixedFrequencyDownConv.NanAllowed = IFFixedFreqNanAllowed;
      m_IFFixedFrequencyDownConv.Value = IFFixedFreqDefaultValue;
      //--IF Fixed Frequency SystDownConv--
      m_IFFixedFrequencySystDownConv.CustomerVisible = IFFixedFreqCustomerVisible;
      m_IFFixedFrequencySystDownConv.DefaultValue = IFFixedFreqDefaultValue;
      m_IFFixedFrequencySystDownConv.DisabledErrorMessage = IFFixedFreqDisabledErrorMessage;
      m_IFFixedFrequencySystDownConv.DynamicMax = IFFixedFreqDynamicMax;
      m_IFFixedFrequencySystDownConv.DynamicMin = IFFixedFreqDynamicMin;
      m_IFFixedFrequencySystDownConv.EntryQuantizer = IFFixedFreqEntryQuantizer;
      m_IFFixedFrequencySystDownConv.MaxValue = IFFixedFreqMaxValue;
      m_IFFixedFrequencySystDownConv.MinValue = IFFixedFreqMinValue;
      m_IFFixedFrequencySystDownConv.NanAllowed = IFFixedFreqNanAllowed;
      m_IFFixedFrequencySystDownConv.Value = IFFixedFreqDefaultValue;
      //--IF Fixed Freq MultiStage--
      m_IFFixedFreuqencyMultiStage.CustomerVisible = IFFixedFreqCustomerVisible;
      m_IFFixedFreuqencyMultiStage.DefaultValue = IFFixedFreqDefaultValue;
      m_IFFixedFreuqencyMultiStage.DisabledErrorMessage = IFFixedFreqDisabledErrorMessage;
      m_IFFixedFreuqencyMultiStage.DynamicMax = IFFixedFreqDynamicMax;
      m_IFFixedFreuqencyMultiStage.DynamicMin = IFFixedFreqDynamicMin;
      m_IFFixedFreuqencyMultiStage.EntryQuantizer = IFFixedFreqEntryQuantizer;
      m_IFFixedFreuqencyMultiStage.MaxValue = IFFixedFreqMaxValue;
      m_IFFixedFreuqencyMultiStage.MinValue = IFFixedFreqMinValue;
      m_IFFixedFreuqencyMultiStage.NanAllowed = IFFixedFreqNanAllowed;
      m_IFFixedFreuqencyMultiStage.Value = IFFixedFreqDefaultValue;
      //--IF Center Freq--
      m_IFCenterFrequency.CustomerVisible = true;
      m_IFCenterFrequency.DefaultValue = defaultCenterFreqValue;
      m_IFCenterFrequency.DisabledErrorMessage = "";
      m_IFCenterFrequency.DisplayName = "Center Freq";
      m_IFCenterFrequency.DynamicMax = null;
      m_IFCenterFrequency.DynamicMin = null;
      m_IFCenterFrequency.EntryQuantizer = null;
      m_IFCenterFrequency.FormatString = "{0:A13}Hz";
      m_IFCenterFrequency.FormattedValue = "1.505000000 GHz";
      m_IFCenterFrequency.MaxValue = System.Double.MaxValue;
      m_IFCenterFrequency.MinValue = System.Double.MinValue;
      m_IFCenterFrequency.NanAllowed = false;
      m_IFCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_IFCenterFrequency, null);
      _scpiExtender.SetScpiQuery(m_IFCenterFrequency, null);
      m_IFCenterFrequency.Value = m_IFCenterFrequency.DefaultValue;
      //--IF Span--
      m_IFSpan.CustomerVisible = true;
      m_IFSpan.DefaultValue = defaultSpanFreqValue;
      m_IFSpan.DisabledErrorMessage = "";
      m_IFSpan.DisplayName = SaResources.Span;
      m_IFSpan.DynamicMax = null;
      m_IFSpan.DynamicMin = null;
      m_IFSpan.EntryQuantizer = null;
      m_IFSpan.FormatString = "{0:A13}Hz";
      m_IFSpan.FormattedValue = "2.990000000 GHz";
      m_IFSpan.MinValue = 10.0;
      m_IFSpan.NanAllowed = false;
      m_IFSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      _scpiExtender.SetScpiCommand(m_IFSpan, null);
      _scpiExtender.SetScpiQuery(m_IFSpan, null);
      m_IFSpan.Value = m_IFSpan.DefaultValue;

    }

    /// <summary>
    /// Second setup pass. It reads hardware limits from the "PlatformDatabase" hashtable in the
    /// data dictionary and assigns keys, display text, disabled-state messages, accuracy, ranges,
    /// knob and step providers, and SCPI commands. It also creates the resolve-frequency flag and
    /// the selected-list enum.
    /// </summary>
    private void ConfigureComponent(SADataDictionary data)
    {
      //--Constant hardware parameters needed
      var liveHardware = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      // Unboxing cast: a missing "FreqMax" entry makes the indexer return null and the cast
      // throws, and a value not stored as a boxed double throws as well.
      var FreqMax = (double)liveHardware["FreqMax"];
      // Minimum gap in Hz between start and stop. Start may go up to FreqMax - 10 and stop may go
      // down to 1e4 + 10, so start below stop stays reachable at both ends.
      var MIN_START_STOP_SPAN = 10.0;

      //--Frequency Mode--
      m_FrequencyMode.Key = NameStrings.FrequencyMode;
      // Repeats the display name and save/recall flag already set in InitializeComponent; only the
      // key and the SCPI path are new here.
      m_FrequencyMode.DisplayName = NameStrings.FrequencyMode;
      m_FrequencyMode.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      // Binds the mode to a SCPI command; the two booleans are passed through to the base class
      // unchanged.
      SetScpiCommand(m_FrequencyMode, "[:SENSe][:NFIGure]:FREQuency:MODE", true, true);

      //--RF Start Freq--
      m_RFStartFrequency.Key = "RFFreqStart";
      m_RFStartFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_RFStartFrequency.DisplayName = "Start Freq";
      // Shown when the parameter is disabled, which ties RF start/stop to swept frequency mode.
      m_RFStartFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptFreqMode;
      m_RFStartFrequency.FormatString = "{0:A13}Hz";
      m_RFStartFrequency.FormattedValue = "10.000000000 MHz";
      m_RFStartFrequency.MinValue = 1e4;
      // Worked example: with FreqMax = 26.5e9, start may go up to 26.49999999e9 Hz and stop may go
      // down to 10010 Hz.
      m_RFStartFrequency.MaxValue = FreqMax-MIN_START_STOP_SPAN;
      // Each swept RF/LO/IF parameter gets its own new provider instances, unlike the
      // fixed-frequency parameters, which share theirs.
      m_RFStartFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_RFStartFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_RFStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--RF Stop Freq--
      m_RFStopFrequency.Key = "RFFreqStop";
      m_RFStopFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_RFStopFrequency.DisplayName = "Stop Freq";
      m_RFStopFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptFreqMode;
      m_RFStopFrequency.FormatString = "{0:A13}Hz";
      // Together with the start maximum, this keeps a 10 Hz gap available at both ends of the
      // range.
      m_RFStopFrequency.MinValue = 1e4+MIN_START_STOP_SPAN;
      m_RFStopFrequency.MaxValue = FreqMax;
      m_RFStopFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_RFStopFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_RFStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--RF Fixed Freq--
      m_RFFixedFrequency.Key = "RFFixedFreq";
      m_RFFixedFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_RFFixedFrequency.DisplayName = NoiseFigureResources.FixedFrequency;
      m_RFFixedFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedFreqMode;
      m_RFFixedFrequency.FormatString = "{0:A13}Hz";
      m_RFFixedFrequency.FormattedValue = "1.505000000 GHz";
      m_RFFixedFrequency.MinValue = 1e4;
      m_RFFixedFrequency.MaxValue = FreqMax;
      // Sets the same 1.505e9 default that InitializeComponent already assigned.
      m_RFFixedFrequency.DefaultValue = 1.505e9;
      m_RFFixedFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      // RF fixed uses the fixed-frequency step provider, the same type as the LO/IF fixed
      // parameters, rather than the swept step provider.
      m_RFFixedFrequency.StepProvider = new NoiseFigureFixedFrequencyRpgProvider();
      m_RFFixedFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--RF Center Freq--
      m_RFCenterFrequency.Key = "RFCenterFreq";
      m_RFCenterFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_RFCenterFrequency.DisplayName = SaResources.CenterFreq;
      m_RFCenterFrequency.FormatString = "{0:A13}Hz";
      // Center is limited to the hardware range minus 5 Hz at each end. Example: FreqMin 9e3 and
      // FreqMax 26.5e9 give a center range of 9005 to 26.499999995e9 Hz. This reads "FreqMax" from
      // the hashtable again instead of using the FreqMax variable.
      m_RFCenterFrequency.MaxValue = (double)liveHardware["FreqMax"] - 5;
      m_RFCenterFrequency.MinValue = (double)liveHardware["FreqMin"] + 5;
      m_RFCenterFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_RFCenterFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_RFCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--RF Span--
      m_RFSpan.Key = NameStrings.RFSpan;
      m_RFSpan.DisplayName = SaResources.Span;
      // Span uses span-specific knob and step providers. Its upper limit comes from the "SpanMax"
      // entry, which must also be a boxed double.
      m_RFSpan.RpgProvider = new NoiseFigureSpanRpgProvider();
      m_RFSpan.StepProvider = new NoiseFigureSpanStepProvider();
      m_RFSpan.MaxValue = (double)liveHardware["SpanMax"]; ;
      // Same 10 Hz minimum as the start/stop gap, so span can never be set below that gap.
      m_RFSpan.MinValue = MIN_START_STOP_SPAN;
      m_RFSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--LO Start Freq--
      m_LOStartFrequency.Key = "LOFreqStart";
      m_LOStartFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_LOStartFrequency.DisplayName = NoiseFigureResources.StartFrequency;
      // LO start/stop are disabled unless the LO is swept. Their MaxValue and MinValue stay at the
      // double extremes set in InitializeComponent; no hardware limit is applied.
      m_LOStartFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_LOStartFrequency.FormatString = "{0:A13}Hz";
      m_LOStartFrequency.FormattedValue = "10.000000000 MHz";
      m_LOStartFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_LOStartFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_LOStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--LO Stop Freq--
      m_LOStopFrequency.Key = "LOFreqStop";
      m_LOStopFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_LOStopFrequency.DisplayName = NoiseFigureResources.StopFrequency;
      m_LOStopFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_LOStopFrequency.FormatString = "{0:A13}Hz";
      m_LOStopFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_LOStopFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_LOStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--LO Fixed Freq Fake--
      m_LOFixedFrequencyFake.Key = BriroDor.Names.NoiseFigureLOFixedFreqFake;
      // Every LO fixed variant takes the same accuracy, display name, format and shared provider
      // instances from the LOFixedFreq* fields.
      m_LOFixedFrequencyFake.Accuracy = LOFixedFreqAccuracy;
      m_LOFixedFrequencyFake.DisplayName = LOFixedFreqDisplayName;
      m_LOFixedFrequencyFake.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_LOFixedFrequencyFake.FormatString = LOFixedFreqFormatString;
      m_LOFixedFrequencyFake.FormattedValue = LOFixedFreqFormattedValue;
      m_LOFixedFrequencyFake.RpgProvider = LOFixedFreqRpgProvider;
      m_LOFixedFrequencyFake.StepProvider = LOFixedFreqStepProvider;
      m_LOFixedFrequencyFake.SaveRecallType = LOFixedFreqSaveRecallType;

      //--LO Fixed Freq UpConv--
      m_LOFixedFrequencyUpConv.Key = "LOFixedFreqUpConv";
      m_LOFixedFrequencyUpConv.Accuracy = LOFixedFreqAccuracy;
      m_LOFixedFrequencyUpConv.DisplayName = LOFixedFreqDisplayName;
      m_LOFixedFrequencyUpConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_LOFixedFrequencyUpConv.FormatString = LOFixedFreqFormatString;
      m_LOFixedFrequencyUpConv.FormattedValue = LOFixedFreqFormattedValue;
      m_LOFixedFrequencyUpConv.RpgProvider = LOFixedFreqRpgProvider;
      m_LOFixedFrequencyUpConv.StepProvider = LOFixedFreqStepProvider;
      m_LOFixedFrequencyUpConv.SaveRecallType = LOFixedFreqSaveRecallType;
      // Registers the main SCPI path plus two alias spellings, one with and one without the
      // [:SENSe] prefix. The warning suppression covers mnemonic collisions among these
      // overlapping paths.
      SetScpiCommand(m_LOFixedFrequencyUpConv, "[:SENSe][:NFIGure]:MODE:UPConv:LOSCillator:FREQuency", true, true);
      SetScpiCommandAlias(m_LOFixedFrequencyUpConv, "[:SENSe]:CONFigure:MODE:UPConv:LOSCillator:FREQuency", true, true);
      SetScpiCommandAlias(m_LOFixedFrequencyUpConv, "CONFigure:MODE:UPConv:LOSCillator:FREQuency", true, true);
      SuppressAmbiguousMnemonicCollisionWarning(m_LOFixedFrequencyUpConv);

      //--LO Fixed Freq DownConv--
      m_LOFixedFrequencyDownConv.Key = "LOFixedFreqDownConv";
      m_LOFixedFrequencyDownConv.Accuracy = LOFixedFreqAccuracy;
      m_LOFixedFrequencyDownConv.DisplayName = LOFixedFreqDisplayName;
      m_LOFixedFrequencyDownConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_LOFixedFrequencyDownConv.FormatString = LOFixedFreqFormatString;
      m_LOFixedFrequencyDownConv.FormattedValue = LOFixedFreqFormattedValue;
      m_LOFixedFrequencyDownConv.RpgProvider = LOFixedFreqRpgProvider;
      m_LOFixedFrequencyDownConv.StepProvider = LOFixedFreqStepProvider;
      m_LOFixedFrequencyDownConv.SaveRecallType = LOFixedFreqSaveRecallType;
      // Same three-path SCPI registration as UpConv, under the DOWNconv node.
      SetScpiCommand(m_LOFixedFrequencyDownConv, "[:SENSe][:NFIGure]:MODE:DOWNconv:LOSCillator:FREQuency", true, true);
      SetScpiCommandAlias(m_LOFixedFrequencyDownConv, "[:SENSe]:CONFigure:MODE:DOWNconv:LOSCillator:FREQuency", true, true);
      SetScpiCommandAlias(m_LOFixedFrequencyDownConv, "CONFigure:MODE:DOWNconv:LOSCillator:FREQuency", true, true);
      SuppressAmbiguousMnemonicCollisionWarning(m_LOFixedFrequencyDownConv);

      //--LO Fixed Freq m_LOFixedFrequencySystDownConv--
      m_LOFixedFrequencySystDownConv.Key = "LOFixedFreqSystDownConv";
      m_LOFixedFrequencySystDownConv.Accuracy = LOFixedFreqAccuracy;
      m_LOFixedFrequencySystDownConv.DisplayName = LOFixedFreqDisplayName;
      m_LOFixedFrequencySystDownConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_LOFixedFrequencySystDownConv.FormatString = LOFixedFreqFormatString;
      m_LOFixedFrequencySystDownConv.FormattedValue = LOFixedFreqFormattedValue;
      m_LOFixedFrequencySystDownConv.RpgProvider = LOFixedFreqRpgProvider;
      m_LOFixedFrequencySystDownConv.StepProvider = LOFixedFreqStepProvider;
      m_LOFixedFrequencySystDownConv.SaveRecallType = LOFixedFreqSaveRecallType;

      //--LO Fixed Freq MultiStage--
      m_LOFixedFrequencyMultiStage.Key = BriroDor.Names.NoiseFigureLOFixedFreqMultiStage;
      m_LOFixedFrequencyMultiStage.Accuracy = LOFixedFreqAccuracy;
      m_LOFixedFrequencyMultiStage.DisplayName = LOFixedFreqDisplayName;
      m_LOFixedFrequencyMultiStage.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_LOFixedFrequencyMultiStage.FormatString = LOFixedFreqFormatString;
      m_LOFixedFrequencyMultiStage.FormattedValue = LOFixedFreqFormattedValue;
      m_LOFixedFrequencyMultiStage.RpgProvider = LOFixedFreqRpgProvider;
      m_LOFixedFrequencyMultiStage.StepProvider = LOFixedFreqStepProvider;
      m_LOFixedFrequencyMultiStage.SaveRecallType = LOFixedFreqSaveRecallType;

      //--LO Center Freq--
      m_LOCenterFrequency.Key = "LOCenterFreq";
      m_LOCenterFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_LOCenterFrequency.DisplayName = SaResources.CenterFreq;
      m_LOCenterFrequency.FormatString = "{0:A13}Hz";
      m_LOCenterFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_LOCenterFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_LOCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--LO Span--
      m_LOSpan.Key = NameStrings.LOSpan;
      m_LOSpan.DisplayName = SaResources.Span;
      m_LOSpan.RpgProvider = new NoiseFigureSpanRpgProvider();
      m_LOSpan.StepProvider = new NoiseFigureSpanStepProvider();
      m_LOSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--IF Start Freq--
      m_IFStartFrequency.Key = "IFFreqStart";
      m_IFStartFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_IFStartFrequency.DisplayName = NoiseFigureResources.StartFrequency;
      // IF start/stop use the fixed-LO disabled message, while the IF fixed variants below use the
      // swept-LO message, the opposite pairing from the LO parameters.
      m_IFStartFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_IFStartFrequency.FormatString = "{0:A13}Hz";
      m_IFStartFrequency.FormattedValue = "10.000000000 MHz";
      m_IFStartFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_IFStartFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_IFStartFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--IF Stop Freq--
      m_IFStopFrequency.Key = "IFFreqStop";
      m_IFStopFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_IFStopFrequency.DisplayName = NoiseFigureResources.StopFrequency;
      m_IFStopFrequency.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFixedLO;
      m_IFStopFrequency.FormatString = "{0:A13}Hz";
      m_IFStopFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_IFStopFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_IFStopFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--IF Fixed Frequency Amplifier--
      m_IFFixedFrequencyAmplifier.Key = "IFFixedFreqAmplifier";
      m_IFFixedFrequencyAmplifier.Accuracy = IFFixedFreqAccuracy;
      m_IFFixedFrequencyAmplifier.DisplayName = IFFixedFreqDisplayName;
      m_IFFixedFrequencyAmplifier.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_IFFixedFrequencyAmplifier.FormatString = IFFixedFreqFormatString;
      m_IFFixedFrequencyAmplifier.FormattedValue = IFFixedFreqFormattedValue;
      m_IFFixedFrequencyAmplifier.RpgProvider = IFFixedFreqRpgProvider;
      m_IFFixedFrequencyAmplifier.StepProvider = IFFixedFreqStepProvider;
      m_IFFixedFrequencyAmplifier.SaveRecallType = IFFixedFreqSaveRecallType;

      //--IF Fixed Frequency UpConv--
      m_IFFixedFrequencyUpConv.Key = "IFFixedFreqUpConv";
      m_IFFixedFrequencyUpConv.Accuracy = IFFixedFreqAccuracy;
      m_IFFixedFrequencyUpConv.DisplayName = IFFixedFreqDisplayName;
      m_IFFixedFrequencyUpConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_IFFixedFrequencyUpConv.FormatString = IFFixedFreqFormatString;
      m_IFFixedFrequencyUpConv.FormattedValue = IFFixedFreqFormattedValue;
      m_IFFixedFrequencyUpConv.RpgProvider = IFFixedFreqRpgProvider;
      m_IFFixedFrequencyUpConv.StepProvider = IFFixedFreqStepProvider;
      m_IFFixedFrequencyUpConv.SaveRecallType = IFFixedFreqSaveRecallType;
      // Three-path SCPI registration under UPConv:IF, with collision warnings suppressed.
      SetScpiCommand(m_IFFixedFrequencyUpConv, "[:SENSe][:NFIGure]:MODE:UPConv:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencyUpConv, "[:SENSe]:CONFigure:MODE:UPConv:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencyUpConv, "CONFigure:MODE:UPConv:IF:FREQuency", true, true);
      SuppressAmbiguousMnemonicCollisionWarning(m_IFFixedFrequencyUpConv);

      //--IF Fixed Frequency DownConv--
      m_IFFixedFrequencyDownConv.Key = "IFFixedFreqDownConv";
      m_IFFixedFrequencyDownConv.Accuracy = IFFixedFreqAccuracy;
      m_IFFixedFrequencyDownConv.DisplayName = IFFixedFreqDisplayName;
      m_IFFixedFrequencyDownConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_IFFixedFrequencyDownConv.FormatString = IFFixedFreqFormatString;
      m_IFFixedFrequencyDownConv.FormattedValue = IFFixedFreqFormattedValue;
      m_IFFixedFrequencyDownConv.RpgProvider = IFFixedFreqRpgProvider;
      m_IFFixedFrequencyDownConv.StepProvider = IFFixedFreqStepProvider;
      m_IFFixedFrequencyDownConv.SaveRecallType = IFFixedFreqSaveRecallType;
      // Three-path SCPI registration under DOWNconv:IF.
      SetScpiCommand(m_IFFixedFrequencyDownConv, "[:SENSe][:NFIGure]:MODE:DOWNconv:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencyDownConv, "[:SENSe]:CONFigure:MODE:DOWNconv:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencyDownConv, "CONFigure:MODE:DOWNconv:IF:FREQuency", true, true);
      SuppressAmbiguousMnemonicCollisionWarning(m_IFFixedFrequencyDownConv);

      //--IF Fixed Frequency SystDownConv--
      m_IFFixedFrequencySystDownConv.Key = "IFFixedFreqSystDownConv";
      m_IFFixedFrequencySystDownConv.Accuracy = IFFixedFreqAccuracy;
      m_IFFixedFrequencySystDownConv.DisplayName = IFFixedFreqDisplayName;
      m_IFFixedFrequencySystDownConv.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_IFFixedFrequencySystDownConv.FormatString = IFFixedFreqFormatString;
      m_IFFixedFrequencySystDownConv.FormattedValue = IFFixedFreqFormattedValue;
      m_IFFixedFrequencySystDownConv.RpgProvider = IFFixedFreqRpgProvider;
      m_IFFixedFrequencySystDownConv.StepProvider = IFFixedFreqStepProvider;
      m_IFFixedFrequencySystDownConv.SaveRecallType = IFFixedFreqSaveRecallType;
      // SystDownConv is bound under the SYSTem node, not DOWNconv, so its paths do not overlap the
      // down-converter ones.
      SetScpiCommand(m_IFFixedFrequencySystDownConv, "[:SENSe][:NFIGure]:MODE:SYSTem:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencySystDownConv, "[:SENSe]:CONFigure:MODE:SYSTem:IF:FREQuency", true, true);
      SetScpiCommandAlias(m_IFFixedFrequencySystDownConv, "CONFigure:MODE:SYSTem:IF:FREQuency", true, true);
      SuppressAmbiguousMnemonicCollisionWarning(m_IFFixedFrequencySystDownConv);

      //--Fixed Frequency MultiStage--
      m_IFFixedFreuqencyMultiStage.Key = BriroDor.Names.NoiseFigureIFFixedFreqMultiStage;
      m_IFFixedFreuqencyMultiStage.Accuracy = IFFixedFreqAccuracy;
      m_IFFixedFreuqencyMultiStage.DisplayName = IFFixedFreqDisplayName;
      m_IFFixedFreuqencyMultiStage.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithSweptLO;
      m_IFFixedFreuqencyMultiStage.FormatString = IFFixedFreqFormatString;
      m_IFFixedFreuqencyMultiStage.FormattedValue = IFFixedFreqFormattedValue;
      m_IFFixedFreuqencyMultiStage.RpgProvider = IFFixedFreqRpgProvider;
      m_IFFixedFreuqencyMultiStage.StepProvider = IFFixedFreqStepProvider;
      m_IFFixedFreuqencyMultiStage.SaveRecallType = IFFixedFreqSaveRecallType;

      //--IF Center Freq--
      m_IFCenterFrequency.Key = "IFCenterFreq";
      m_IFCenterFrequency.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_IFCenterFrequency.DisplayName = SaResources.CenterFreq;
      m_IFCenterFrequency.FormatString = "{0:A13}Hz";
      m_IFCenterFrequency.RpgProvider = new NoiseFigureFrequencyRpgProvider(data);
      m_IFCenterFrequency.StepProvider = new NoiseFigureSweptFrequencyStepProvider(data);
      m_IFCenterFrequency.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      //--IF Span--
      m_IFSpan.Key = NameStrings.IFSpan;
      m_IFSpan.DisplayName = SaResources.Span;
      m_IFSpan.RpgProvider = new NoiseFigureSpanRpgProvider();
      m_IFSpan.StepProvider = new NoiseFigureSpanStepProvider();
      m_IFSpan.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;

      // Created here rather than in InitializeComponent. It is hidden from the user, starts false,
      // and its save/recall type is the literal 2, not a flag constant.
      m_ResolveFrequency = new BooleanParameter();
      m_ResolveFrequency.CustomerVisible = false;
      m_ResolveFrequency.DefaultValue = false;
      m_ResolveFrequency.DisabledErrorMessage ="";
      m_ResolveFrequency.Key = NameStrings.ResolveFrequency;
      m_ResolveFrequency.SaveRecallType = 2;
      m_ResolveFrequency.Value = false;

      // Chooses which frequency list is active. It defaults to RF.
      m_SelectedFreqList = new EnumParameter<NoiseFigureEnums.SelectedFreqList>();
      m_SelectedFreqList.CustomerVisible = true;
      // Both the default enable state and the current enable state are false, so the parameter
      // starts disabled and shows its disabled message until other code enables it.
      m_SelectedFreqList.DefaultEnableState = false;
      m_SelectedFreqList.DefaultValue = NoiseFigureEnums.SelectedFreqList.RF;
      m_SelectedFreqList.DisabledErrorMessage = "This Parameter is only avaiable when DUT is Conveter";
      m_SelectedFreqList.Key = NameStrings.SelectedFreqList;
      m_SelectedFreqList.SaveRecallType = (int)VsaSaveRecallFlags.Measurement;
      m_SelectedFreqList.Value = m_SelectedFreqList.DefaultValue;

      m_SelectedFreqList.Enabled = false;
      // The SCPI command is registered even though the parameter starts disabled.
      SetScpiCommand(m_SelectedFreqList, "[:SENSe][:NFIGure]:FREQuency:LIST", true, true);
    }

    /// <summary>
    /// Adds the list-mode local start/stop pair. It reads "PlatformDatabase" again and applies the
    /// same FreqMax and 10 Hz gap rules as RF start/stop.
    /// </summary>
    private void InitUxaParams(SADataDictionary dd)
    {
      var limits = dd.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
      // Same unboxing cast as in ConfigureComponent; it throws if "FreqMax" is missing or not a
      // double.
      var FreqMax = (double)limits["FreqMax"];

      var MIN_START_STOP_SPAN = 10.0;

      // Created here because neither earlier setup method creates them.
      m_ListModeLocalStartFreq = new FrequencyParameter();
      m_ListModeLocalStopFreq = new FrequencyParameter();

      m_ListModeLocalStartFreq.Key = NameStrings.ListModeLocalStartFreq;
      m_ListModeLocalStartFreq.CustomerVisible = true;
      m_ListModeLocalStartFreq.DefaultValue = 10e6;
      m_ListModeLocalStartFreq.DisabledErrorMessage = "";
      m_ListModeLocalStartFreq.DisplayName = NameStrings.ListModeLocalStartFreq;
      m_ListModeLocalStartFreq.DynamicMax = null;
      m_ListModeLocalStartFreq.DynamicMin = null;
      m_ListModeLocalStartFreq.EntryQuantizer = null;
      m_ListModeLocalStartFreq.FormatString = "{0:A13}Hz";
      m_ListModeLocalStartFreq.FormattedValue = "10.000000000 MHz";
      m_ListModeLocalStartFreq.NanAllowed = false;
      // Starting value of 10 MHz, equal to the default, inside the range 1e4 to FreqMax - 10 set
      // below.
      m_ListModeLocalStartFreq.Value = 10e6;
      m_ListModeLocalStartFreq.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      m_ListModeLocalStartFreq.MinValue = 1e4;
      // Upper limit for start keeps a 10 Hz gap below the stop maximum.
      m_ListModeLocalStartFreq.MaxValue = FreqMax - MIN_START_STOP_SPAN;
      m_ListModeLocalStartFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(dd);
      m_ListModeLocalStartFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(dd);
      // Saved with UseFactoryDefault, unlike the RF/LO/IF values, which use the Measurement flag.
      m_ListModeLocalStartFreq.SaveRecallType = (int)VsaSaveRecallFlags.UseFactoryDefault;

      m_ListModeLocalStopFreq.Key = NameStrings.ListModeLocalStopFreq;
      m_ListModeLocalStopFreq.CustomerVisible = true;
      // Default stop is a fixed 3e9 Hz, not the dictionary stop value used by the RF/LO/IF stop
      // parameters.
      m_ListModeLocalStopFreq.DefaultValue = 3e9;
      m_ListModeLocalStopFreq.DisabledErrorMessage = "";
      m_ListModeLocalStopFreq.DisplayName = NameStrings.ListModeLocalStopFreq;
      m_ListModeLocalStopFreq.DynamicMax = null;
      m_ListModeLocalStopFreq.DynamicMin = null;
      m_ListModeLocalStopFreq.EntryQuantizer = null;
      m_ListModeLocalStopFreq.FormatString = "{0:A13}Hz";
      m_ListModeLocalStopFreq.FormattedValue = "3.00000000000 GHz";
      m_ListModeLocalStopFreq.NanAllowed = false;
      m_ListModeLocalStopFreq.Value = m_ListModeLocalStopFreq.DefaultValue;
      m_ListModeLocalStopFreq.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11);
      // Lowest stop is 10010 Hz, keeping a 10 Hz gap above the 10 kHz start minimum.
      m_ListModeLocalStopFreq.MinValue = 1e4 + MIN_START_STOP_SPAN;
      m_ListModeLocalStopFreq.MaxValue = FreqMax;
      m_ListModeLocalStopFreq.RpgProvider = new NoiseFigureFrequencyRpgProvider(dd);
      m_ListModeLocalStopFreq.StepProvider = new NoiseFigureSweptFrequencyStepProvider(dd);
      // Saved with UseFactoryDefault, like the local start value.
      m_ListModeLocalStopFreq.SaveRecallType = (int)VsaSaveRecallFlags.UseFactoryDefault;

    }
  } // End class NoiseFigureFreqSpanParamStateFactory
}// BriroDor.Measurements.NoiseFigure  
