/*
 * Sets up marker peak search, next peak and minimum search as SCPI-callable immediate actions for
 * a strip chart measurement, along with the peak criteria, excursion and threshold parameters. The
 * constructor builds each action, registers it in the factory's own DataDictionary, builds the
 * parameters and then calls ConnectScpi. ConnectScpi attaches the MAXimum, MAXimum:NEXT and
 * MINimum commands under the given measurement node. Each action's callback passes the int marker
 * number to the measurement's MarkerDataHandler.
 */
namespace BriroDor.Measurements.StripChart
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;

    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog;
    using BriroDor.InstInterfaces;
    
    using Keysight.Ccl.Api.UI;
    using Keysight.SA.AppCommon;
    using Keysight.SA.Data;
    
  public class PeakSearchStateFactory : StateFactoryBase
  {
    private StripChartMeasurement m_meas;
    private string m_measNode;

    #region State Members

    private ImmediateAction m_peakSearch;
    private ImmediateAction m_nextPeak;
    private ImmediateAction m_minSearch;

    private IEnumParameter m_peakSearchCriteria;
    private IRelativeAmplitudeParameter m_excursion;
    private IBooleanParameter m_excursionOn;
    private IAmplitudeParameter m_threshold;
    private IBooleanParameter m_thresholdOn;
    private IBooleanParameter m_pkThresLineState;

    #endregion

    #region Constructors

    public PeakSearchStateFactory(StripChartMeasurement meas, IDataDictionary data, string measNode)
      : base(measNode+"PeakSearchStateFactory")
    {
      this.m_meas = meas;
      this.m_measNode = measNode;

      // One int element, starting at 1, is shared as the single method parameter of all three
      // actions and carries the marker number into the callbacks.
      IntDataElement theDataElement = new IntDataElement(1);
      this.m_peakSearch = new ImmediateAction();
      this.m_peakSearch.CallbackDelegate = new DoPeakDelegate(this.DoPeak);
      this.m_peakSearch.IsArray = true;
      this.m_peakSearch.MethodParameters = new DataElement[1] { theDataElement };
      // Registered in the base class dictionary, not in the data argument, which is read only for
      // the unit and impedance lookups below.
      base.DataDictionary.Add("PeakSearchAction", m_peakSearch);

      this.m_nextPeak = new ImmediateAction();
      this.m_nextPeak.CallbackDelegate = new DoNextPeakDelegate(this.DoNextPeak);
      this.m_nextPeak.IsArray = true;
      this.m_nextPeak.MethodParameters = new DataElement[1] { theDataElement };
      base.DataDictionary.Add("NextPeakAction", m_nextPeak);

      this.m_minSearch = new ImmediateAction();
      this.m_minSearch.CallbackDelegate = new DoMinSearchDelegate(this.DoMinSearch);
      this.m_minSearch.IsArray = true;
      this.m_minSearch.MethodParameters = new DataElement[1] { theDataElement };
      base.DataDictionary.Add("MinSearchAction", m_minSearch);

      // Defaults to HighestPeak and is saved and recalled with the measurement.
      this.m_peakSearchCriteria = new EnumParameter<PeakSearchCriteria>(true, null);
      this.m_peakSearchCriteria.CustomerVisible = true;
      this.m_peakSearchCriteria.Key = "PeakSearchCriteria";
      this.m_peakSearchCriteria.SaveRecallType = SaveRecallType.Meas;
      this.m_peakSearchCriteria.Value = this.m_peakSearchCriteria.DefaultValue = PeakSearchCriteria.HighestPeak;

      // Excursion ranges from 0 to 100 dB in 1 dB steps, with 48 knob ticks per turn, and defaults
      // to 6 dB; only DefaultValue is set here, not Value.
      this.m_excursion = new RelativeAmplitudeParameter();
      this.m_excursion.Key = "PeakExcursion";
      this.m_excursion.DisplayName = "Peak Excursion";
      this.m_excursion.FormatString = "{0:F2} dB";
      this.m_excursion.MaxValue = 100;
      this.m_excursion.MinValue = 0;
      this.m_excursion.StepProvider = new LinearSequenceProvider(1);
      this.m_excursion.RpgProvider = new LinearSequenceProvider(1);
      this.m_excursion.RpgTicksPerRevolution = 48;
      this.m_excursion.DefaultValue = 6;

      this.m_excursionOn = new BooleanParameter();
      this.m_excursionOn.Key = "PeakExcursionOn";
      this.m_excursionOn.DefaultValue = false;

      // Threshold takes its amplitude unit and impedance from the "Y Axis Unit" and "Impedance"
      // parameters in the data dictionary; it ranges from -200 to 0 in steps of 1 and defaults to
      // -90.
      this.m_threshold = new AmplitudeParameter();
      this.m_threshold.AmplitudeUnit = data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
      this.m_threshold.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
      this.m_threshold.Key = "PeakThreshold";
      this.m_threshold.DisplayName = "Peak Threshold";
      this.m_threshold.FormatString = "{0:F2} dBm";
      this.m_threshold.MaxValue = 0;
      this.m_threshold.MinValue = -200;
      this.m_threshold.StepProvider = new LinearSequenceProvider(1);
      this.m_threshold.RpgProvider = new LinearSequenceProvider(1);
      this.m_threshold.RpgTicksPerRevolution = 48;
      this.m_threshold.DefaultValue = -90;

      this.m_thresholdOn = new BooleanParameter();
      this.m_thresholdOn.Key = "PeakThresholdOn";
      this.m_thresholdOn.DefaultValue = false;

      this.m_pkThresLineState = new BooleanParameter();
      this.m_pkThresLineState.Key = "PeakThreshLineState";
      this.m_pkThresLineState.DefaultValue = false;
      this.m_pkThresLineState.Value = false;

        // Must run after the three actions are built, because it registers and wires them.
        this.ConnectScpi();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Each action is added to DataDictionary a second time under its field name and then given its
    /// command; with node "X", peak search reads "CALCulate:X" plus the marker token plus
    /// ":MAXimum".
    /// </summary>
    private void ConnectScpi()
    {
      ScpiExtender ext = this._scpiExtender;
      string begin = "CALCulate:";
      // Marker token built from MARKER_NUM, shared by all three commands.
      string markerName = ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">";

      // Peak Search
      this.DataDictionary.Add("m_peakSearch", this.m_peakSearch);
      string err = begin + this.m_measNode + markerName + ":MAXimum";
      ext.SetImmediateActionCommand(this.m_peakSearch, err);

      // Next Peak
      this.DataDictionary.Add("m_nextPeak", this.m_nextPeak);
      err = begin + this.m_measNode + markerName + ":MAXimum:NEXT";
      ext.SetImmediateActionCommand(this.m_nextPeak, err);

      // MinSearch
      this.DataDictionary.Add("m_minSearch", this.m_minSearch);
      err = begin + this.m_measNode + markerName + ":MINimum";
      ext.SetImmediateActionCommand(this.m_minSearch, err);
    }

    #endregion Private Methods

    #region Callback Delegate and Method

    private delegate void DoPeakDelegate(int mkrNum);
    private delegate void DoNextPeakDelegate(int mkrNum);
    private delegate void DoMinSearchDelegate(int mkrNum);

    public void DoPeak(int mkrNum)
    {
       m_meas.MarkerDataHandler.MarkerMax(mkrNum);
    }

    /// <summary>
    /// Next peak is served by MarkerNextLower on the marker data handler.
    /// </summary>
    public void DoNextPeak(int mkrNum)
    {  
        m_meas.MarkerDataHandler.MarkerNextLower(mkrNum);;
    }

    public void DoMinSearch(int mkrNum)
    {
        m_meas.MarkerDataHandler.MarkerMin(mkrNum);
    }

    #endregion Callback Delegate and Method
  }
}
