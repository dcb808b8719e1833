/*
 * Ties ISDB-T channel power markers to one of three traces (the main RF spectrum and the left and
 * right shoulder-attenuation views) and converts between marker frequency, trace point index and
 * trace amplitude for each. Every per-trace calculation switches on the marker's ChpMarkerTrace3
 * value and takes its frequency origin from Center Frequency, Span and ISDBTUsefulSignalBW in the
 * data dictionary, with Sweep Points giving the point spacing. Event handlers reset a marker's X
 * when it is switched on or moved to another trace, and recompute its stored point index when X
 * changes. Amplitude reads and peak searches both work on that stored point index rather than on
 * the frequency.
 */
namespace BriroDor.Measurements.ChannelPower {
  using System;
  using BriroDor.Types;
  using BriroDor.Measurements;
  using BriroDor.InstInterfaces;
  using BriroDor.GpsaEngine;
  using BriroDor.GpsaTypes;
  using Keysight.SA.Data;
  using Keysight.Ccl.Api.UI;
  
  /// <summary>
  /// ISDBT Channel Power MarkerDataHandler class
  /// </summary>
  public class ISDBTChpMarkerDataHandler : MarkerDataHandlerBase {
    #region FIELDS
    /// <summary>
    /// Total Marker Number for headless
    /// </summary>
    public static readonly int MARKER_NUM = 12;

    /// <summary>
    /// Offset in the units of the frequency parameters. It is subtracted from the upper edge of the
    /// useful bandwidth to place the right-shoulder origin, and it widens the shoulder step in
    /// GetMarkerXStep.
    /// </summary>
    private const double REDUNDANCY_ISDBT_SHOULDERATTEN = 500000;
    private MeasMode m_measMode;
    #endregion
    #region METHODS
    /// <summary>
    /// Constructor of ISDBTChpMarkerDataHandler
    /// </summary>
    /// <param name="measMode"></param>
    /// <param name="markerCount"> marker number</param>
    /// <param name="dic"> DataDictionary instance</param>
    public ISDBTChpMarkerDataHandler(MeasMode measMode, int markerCount, IDataDictionary dic)
      : base(markerCount, dic) {
      this.m_measMode = measMode;
      return;
    }

    protected override void InitializeEvents() {
		base.InitializeEvents();

		// Besides the base subscriptions, this listens to marker trace selections. Moving a marker
		// to another trace then resets its X to that trace's origin through
		// UpdateXArrayFromMarkerTrace.
		this._eventConnectionManager.Add(this.MarkerTraceDataArray, new EventHandler(this.MarkerTraceValueChanged));
    }

	/// <summary>
	/// Picks the default X for the selected marker from its trace. With center 600 MHz, span 10 MHz
	/// and useful BW 5.6 MHz, RFSpectrum gives 600 MHz, LeftShouAtten gives 595 MHz, and
	/// RightShouAtten gives 600 + 2.8 - 0.5 = 602.3 MHz. Any other trace value gives NaN.
	/// </summary>
	protected override double MarkerDefaultPosition() {
      IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
      IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
      IIntParameter sweepPoints = this._dataDictionary.SafeGet<IIntParameter>("Sweep Points");
      IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
      double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;

      // SelectedMarker is 1-based, while the per-marker arrays are 0-based.
      int markerTrace = this.GetMarkerTrace(this.SelectedMarker.Value - 1);
      ChpMarkerTrace3 trace = (ChpMarkerTrace3)markerTrace;
      double pos = Double.NaN;

      switch (trace)
      {
          case ChpMarkerTrace3.RFSpectrum:
              pos = centerFreq.Value;
              break;
          case ChpMarkerTrace3.LeftShouAtten:
              pos = centerFreq.Value - span.Value / 2.0;
              break;
          case ChpMarkerTrace3.RightShouAtten:
              pos = centerFreq.Value + usefulBw.Value / 2.0 - redHalf;
              break;
          default:
              pos = Double.NaN;
              break;

      }
      
      return pos;
    }
    /// <summary>
    /// Get marker x-value for scpi
    /// </summary>
    /// <param name="index">index const</param>
    /// <returns>marker x-value for scpi</returns>
    public override double GetMarkerScpiX(int index) {
      // A Normal marker reports its absolute frequency. A Delta marker reports its offset from its
      // reference marker. Every other marker type reports NaN.
      if( this.GetMarkerType(index) == MarkerDepInfos.MarkerType.Normal) { // Normal Type
		  return this.GetMarkerAbsXPosition(index);
      }
      else if( this.GetMarkerType(index) == MarkerDepInfos.MarkerType.Delta) { // Delta Type
		  // GetMarkerReference returns a 1-based marker number, so it is shifted to index the
		  // arrays.
		  int refMarker = this.GetMarkerReference(index) - 1;
          IEnumParameter enumValueSelf = this.MarkerTraceDataArray[index];
          IEnumParameter enumValueRef = this.MarkerTraceDataArray[refMarker];
          ChpMarkerTrace3 mtSelf = (ChpMarkerTrace3)(Object)enumValueSelf.Value;
          ChpMarkerTrace3 mtRef = (ChpMarkerTrace3)(Object)enumValueRef.Value;
          // A frequency difference is only reported when both markers sit on the same trace.
          // Otherwise the query returns NaN.
          if (this.CheckXDiffMarkerValid(mtSelf, mtRef))
          {
              return this.GetMarkerAbsXPosition(index) - this.GetMarkerAbsXPosition((int)refMarker);;
          }
          return Double.NaN;
      }
      return Double.NaN;
    }
	/// <summary>
    /// Get Marker X Position
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public override double GetMarkerXIndex(int index) {
      // EndOfList markers have no position, so they report NaN instead of reading the index array.
      if (this.GetMarkerType(index) == MarkerDepInfos.MarkerType.EndOfList) {
        return Double.NaN;
      }
      // The index is rebuilt from the current absolute X before it is returned, so it follows any
      // change to center, span or sweep points since the marker was last moved.
      this.UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
      return (double)this.MarkerXIndexDataArray[index].Value;
    }

    /// <summary>
    /// Calculate x index value from trace
    /// </summary>
    /// <param name="markerIndex">index const</param>
    /// <param name="xIndex">x index</param>
    /// <returns></returns>
    protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
    {
        // Turns a point index into a frequency as origin + spacing × index. The origin is the span
        // start for RFSpectrum and LeftShouAtten, and center + BW/2 - offset for RightShouAtten.
        // With center 600 MHz, span 10 MHz and 1001 points, the spacing is 10 kHz, so RFSpectrum
        // index 250 gives 597.5 MHz. An unknown trace leaves the origin NaN, so the result is NaN.
        IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IIntParameter sweepPoints = this._dataDictionary.SafeGet<IIntParameter>("Sweep Points");
        IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
        double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;

        double xValue = Double.NaN;	
        // Span divided over the (points - 1) gaps between points. With one sweep point the divisor
        // is zero, and the double division yields infinity or NaN.
        double spacing = span.Value / (sweepPoints.Value - 1);
        IEnumParameter enumValue = this.MarkerTraceDataArray[markerIndex];
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)(Object)enumValue.Value;
        double result = Double.NaN;
        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                xValue = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                xValue = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.RightShouAtten:
                xValue = centerFreq.Value + usefulBw.Value / 2.0 - redHalf;
                break;
            default:
                break;
    
        }

        result = xValue + spacing * xIndex;
		return result;
    }

    /// <summary>
    /// Resets the marker's X frequency to the default origin of its current trace, using the same
    /// positions as MarkerDefaultPosition. MarkerTraceValueChanged calls it. For an unknown trace
    /// value the existing X is left untouched.
    /// </summary>
    public void UpdateXArrayFromMarkerTrace(int index)
    {
        IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
        double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;
        IEnumParameter enumValue = this.MarkerTraceDataArray[index];
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)(Object)enumValue.Value;
        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                this.MarkerXDataArray[index].Value = centerFreq.Value;
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                this.MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.RightShouAtten:
                this.MarkerXDataArray[index].Value = centerFreq.Value + usefulBw.Value / 2.0 - redHalf;
                break;
            default:
                break;
        }
		return;
    }
    /// <summary>
    /// Applies the same trace-based positions as UpdateXArrayFromMarkerTrace.
    /// MarkerStateValueChanged calls it when a marker is switched on, so the marker appears at its
    /// trace origin.
    /// </summary>
    public void InitializeXArrayFromMarkerTrace(int index)
    {
        IEnumParameter enumValue = this.MarkerTraceDataArray[index];
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)(Object)enumValue.Value;
        IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
        double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;

        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                this.MarkerXDataArray[index].Value = centerFreq.Value;
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                this.MarkerXDataArray[index].Value = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.RightShouAtten:
                this.MarkerXDataArray[index].Value = centerFreq.Value + usefulBw.Value / 2.0 - redHalf;
                break;
            default:
                break;
        }
		return;
    }
    private double TraceIndexFromAbsX(ChpMarkerTrace3 trace, double absX)
    {
        double index = 0;
        return index;
    }
    /// <summary>
    /// Retrun step of marker X in GUI
    /// </summary>
    public double GetMarkerXStep() {
        // Gives the coarse step size for the selected marker. RFSpectrum steps a tenth of the
        // span: 10 MHz gives 1 MHz. The shoulder traces step a tenth of (span - BW)/2 + offset:
        // span 10 MHz and BW 5.6 MHz give (2.2 + 0.5)/10 = 270 kHz. MarkerXStepProvider adds
        // stepCount × this value to the current X.
        int index = this.SelectedMarker.Value - 1;
        IEnumParameter enumValue = this.MarkerTraceDataArray[index];
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)(Object)enumValue.Value;

        IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
        double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;

        // Used when the trace value matches none of the cases.
        double step = 1000;
        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                step = span.Value / 10;
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                step = ((span.Value - usefulBw.Value) / 2 + redHalf) / 10;
                break;
            case ChpMarkerTrace3.RightShouAtten:
                step = ((span.Value - usefulBw.Value) / 2 + redHalf) / 10;
                break;
            default:
                break;
        }
        return step;
    }

    /// <summary>
    /// Return step of MarkerX value on rpg.
    /// </summary>
    /// <returns></returns>
    public double GetMarkerXRpgStep()
    {
        // One knob click moves the marker by exactly one trace point. For example, 10 MHz over
        // 1001 points gives 10 kHz. MarkerXRpgProvider multiplies this by the click count.
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IIntParameter pointNumber = this._dataDictionary.SafeGet<IIntParameter>("Sweep Points");
        double rpgSpacing = span.Value / (pointNumber.Value - 1);
        return rpgSpacing;
    }

    /// <summary>
    /// GetMarkerAbsYValue
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public double GetMarkerAbsYValue(int index)
    {
        // Reads the amplitude at the marker's stored point index from the first list of the array
        // for the marker's trace. The index is not recomputed here, so it reflects the last update
        // from X or from a peak search.
        IListParameterArray traceArray = this._dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
        IListParameterArray leftTraceArray = this._dataDictionary.SafeGet<IListParameterArray>("ISDBTLeftViewShoulderTrace");
        IListParameterArray rightTraceArray = this._dataDictionary.SafeGet<IListParameterArray>("ISDBTRightViewShoulderTrace");
        
        IListParameter traceData = traceArray[0];
        IListParameter leftData = leftTraceArray[0];
        IListParameter rightData = rightTraceArray[0];
        
        IEnumParameter enumValue = this.MarkerTraceDataArray[index];
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)(Object)enumValue.Value;
		
        // The stored index is truncated to an int before lookup.
        int markerIndex = (int)this.MarkerXIndexDataArray[index].Value;
        double yValue;
        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                yValue = this.CheckTraceLengthAndGetData(traceData.Value, markerIndex);
                break;
            case ChpMarkerTrace3.LeftShouAtten:
				yValue = this.CheckTraceLengthAndGetData(leftData.Value, markerIndex);
                break;
            case ChpMarkerTrace3.RightShouAtten:
				yValue = this.CheckTraceLengthAndGetData(rightData.Value, markerIndex);
                break;
            default:
                yValue = Double.NaN;
                break;
        }
        return yValue;
    }
    private double CheckTraceLengthAndGetData(ListValue trace, int index)
    {
        double yValue = Double.NaN;
        // Only indexes in [0, Length) are read. Anything outside, including negative indexes from
        // shoulder offsets, yields NaN rather than an exception.
        if (index < trace.Length && index >= 0)
        {
            yValue = Convert.ToDouble(trace[index]);
        }
        else
        {
            yValue = Double.NaN;
        }

        return yValue;
    }
    /// <summary>
    /// GetMarkerDeltaYValue
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public double GetMarkerDeltaYValue(int index)
    {
        // Delta amplitude is the marker's value minus its reference marker's value, each read by
        // GetMarkerAbsYValue. For example, -30 and -20 give -10. It is only computed when both
        // markers use the same trace, and NaN is returned otherwise.
        int refMarker = this.GetMarkerReference(index) - 1;
        IEnumParameter enumValueSelf = this.MarkerTraceDataArray[index];
        IEnumParameter enumValueRef = this.MarkerTraceDataArray[refMarker];
        ChpMarkerTrace3 mtSelf = (ChpMarkerTrace3)(Object)enumValueSelf.Value;
        ChpMarkerTrace3 mtRef = (ChpMarkerTrace3)(Object)enumValueRef.Value;
        if (this.CheckYDiffMarkerValid(mtSelf, mtRef))
        {
            double deltaMarkerSelf = Double.NaN;
            double deltaMarkerRef = Double.NaN;
            double yValue = Double.NaN;
            deltaMarkerSelf = this.GetMarkerAbsYValue(index);
            deltaMarkerRef = this.GetMarkerAbsYValue((int)refMarker);
            yValue = deltaMarkerSelf - deltaMarkerRef;
            return yValue;
        }
        return Double.NaN;
    }
    /// <summary>
    /// Wrapper method to call the appropriate delta calculation method
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public double GetMarkerYList(int index) {
      // Normal markers return their absolute amplitude and Delta markers their difference from the
      // reference. Any other marker type returns NaN.
      if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Normal)) {
        return GetMarkerAbsYValue(index);
      }
	  else if (GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta)) {
        return GetMarkerDeltaYValue(index);
      }
      return Double.NaN;
    }
    /// <summary>
    /// gets the y-value for the specified marker
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public override Double GetMarkerScpiY(int index) {
      // The SCPI Y query uses the same dispatch as the list form below.
      return GetMarkerYList(index);
    }
    /// <summary>
    /// gets the y-value list for the specified marker
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public override ListValue GetMarkerScpiYList(int index) {
      return (ListValue)GetMarkerYList(index);
    }
    /// <summary>
    /// The check is valid only when both markers are on the same one of the three known traces.
    /// Mixed or unknown traces are rejected because their frequency axes have different origins.
    /// </summary>
    private bool CheckXDiffMarkerValid(ChpMarkerTrace3 traceType, ChpMarkerTrace3 refTraceType)
    {
        bool valid = false;

        switch (traceType)
        {
            case ChpMarkerTrace3.RFSpectrum:
                if (refTraceType == ChpMarkerTrace3.RFSpectrum)
                {
                    valid = true;
                }


                break;
            case ChpMarkerTrace3.LeftShouAtten:
                if (refTraceType == ChpMarkerTrace3.LeftShouAtten)
                {
                    valid = true;
                }
                break;
            case ChpMarkerTrace3.RightShouAtten:
                if (refTraceType == ChpMarkerTrace3.RightShouAtten)
                {
                    valid = true;
                }
                break;
            default:
                valid = false;
                break;
        }

        return valid;

	}

    /// <summary>
    /// Uses the same same-trace rule as the X check, since amplitudes from different trace views
    /// are not compared.
    /// </summary>
    private bool CheckYDiffMarkerValid(ChpMarkerTrace3 traceType, ChpMarkerTrace3 refTraceType)
    {
        bool valid = false;

        switch (traceType)
        {
            case ChpMarkerTrace3.RFSpectrum:
                if (refTraceType == ChpMarkerTrace3.RFSpectrum)
                {
                    valid = true;
                }


                break;
            case ChpMarkerTrace3.LeftShouAtten:
                if (refTraceType == ChpMarkerTrace3.LeftShouAtten)
                {
                    valid = true;
                }
                break;
            case ChpMarkerTrace3.RightShouAtten:
                if (refTraceType == ChpMarkerTrace3.RightShouAtten)
                {
                    valid = true;
                }
                break;
            default:
                valid = false;
                break;
        }

        return valid;

    }

    /// <summary>
    /// The marker number is 1-based. A marker that is off is switched on first. The search then
    /// covers the whole trace for its highest point.
    /// </summary>
    public void PeakSearchMax(Int32 selectedMkr)
    {
        if (!GetMarkerState(selectedMkr - 1))
        {
            this.MarkerStateDataArray[selectedMkr - 1].Value = true;
        }

        int startPt = 0;

        this.PeakSearch(selectedMkr, startPt, MarkerNextPeakSearchMode.AllMax);
    }


    /// <summary>
    /// The search stops without moving when the marker's absolute X is NaN.
    /// </summary>
    public void PeakSearchNext(Int32 markNum)
    {
        if (!GetMarkerState(markNum - 1))
        {
            this.MarkerStateDataArray[markNum - 1].Value = true;
        }

        double cur = GetMarkerAbsXPosition(markNum - 1);
        if (Double.IsNaN(cur))
        {
            return;
        }
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
        double index = TraceIndexFromAbsX(trace, cur);

        // NextAll looks across the whole trace for the highest point strictly below the amplitude
        // at the start index.
        this.PeakSearch(markNum, (int)Math.Round(index), MarkerNextPeakSearchMode.NextAll);

    }

    public void PeakSearchNextRight(Int32 markNum)
    {
        if (!GetMarkerState(markNum - 1))
        {
            this.MarkerStateDataArray[markNum - 1].Value = true;
        }
        double cur = GetMarkerAbsXPosition(markNum - 1);
        if (Double.IsNaN(cur))
        {
            return;
        }
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
        double index = TraceIndexFromAbsX(trace, cur);
        // NextRight looks only at points after the start index.
        this.PeakSearch(markNum, (int)Math.Round(index), MarkerNextPeakSearchMode.NextRight);
    }

    public void PeakSearchNextLeft(Int32 markNum)
    {
        if (!GetMarkerState(markNum - 1))
        {
            this.MarkerStateDataArray[markNum - 1].Value = true;
        }
        double cur = GetMarkerAbsXPosition(markNum - 1);

        if (Double.IsNaN(cur))
        {
            return;
        }
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)GetMarkerTrace(markNum - 1);
        double index = TraceIndexFromAbsX(trace, cur);

        // NextLeft looks only at points before the start index.
        this.PeakSearch(markNum, (int)Math.Round(index), MarkerNextPeakSearchMode.NextLeft);
    }

    public void PeakSearchMin(Int32 markNum)
    {
        if (!GetMarkerState(markNum - 1))
        {
            this.MarkerStateDataArray[markNum - 1].Value = true;
        }

        int startPt = 0;
        // AllMin scans the whole trace for its lowest point.
        this.PeakSearch(markNum, startPt, MarkerNextPeakSearchMode.AllMin);
    }

    public void PeakSearchPkToPk(Int32 markNum)
    {
        // This marker becomes a Delta marker, and its reference is moved onto the same trace
        // before either search. Without that, CheckYDiffMarkerValid would reject the pair and the
        // delta Y would be NaN.
        this.MarkerTypeDataArray[markNum - 1].Value = MarkerDepInfos.MarkerType.Delta;

        int refMarker = GetMarkerReference(markNum - 1);

        this.MarkerTraceDataArray[refMarker - 1].Value = (ChpMarkerTrace3)this.GetMarkerTrace(markNum - 1);
        // The reference goes to the trace maximum and this marker to the minimum. The delta
        // amplitude then reads minimum minus maximum, the peak-to-peak excursion as a value of
        // zero or less.
        this.PeakSearchMax(refMarker);
        this.PeakSearchMin(markNum);
    }

    /// <summary>
    /// Selects the data array for the marker's trace, finds the target point, and stores it as the
    /// marker's point index.
    /// </summary>
    private void PeakSearch(int selectedMkr, int markPos, MarkerNextPeakSearchMode searchMode)
    {
        int traceValue = this.GetMarkerTrace(selectedMkr - 1);
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)traceValue;
        IListParameterArray traceArray = null;
        switch (trace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                traceArray = this._dataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                traceArray = this._dataDictionary.SafeGet<IListParameterArray>("ISDBTLeftViewShoulderTrace");
                break;
            case ChpMarkerTrace3.RightShouAtten:
                traceArray = this._dataDictionary.SafeGet<IListParameterArray>("ISDBTRightViewShoulderTrace");
                break;
        }
        int resultArrayIndex = GetResultTraceIndex(selectedMkr - 1);
        ListValue traceData = traceArray[resultArrayIndex].Value;
		var index = GetPeakIndex(markPos, searchMode, traceData);
        
        // Only the point index is written here, and no frequency is computed in this method.
        this.MarkerXIndexDataArray[selectedMkr - 1].Value = index;
    }

    private int GetResultTraceIndex(int index)
    {
        int iTrace = 0;
        return iTrace;
    }

    /// <summary>
    /// Returns a point index in the trace according to the search mode. Each mode sets a half-open
    /// range [min, max) and an upper cap (minValue). Points at or above the cap are skipped.
    /// </summary>
    private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace)
    {
        // Empty trace
        if (trace == null || trace.Length == 0)
        {
            return 0; // must return a valid index
        }

        // index larger then trace, return the maximal index
        if (index >= trace.Length)
        {
            return trace.Length;
        }

        // index smaller then trace, return the minimal index
        if (index < 0)
        {
            return 0;
        }

        // searching range
        int min = 0;
        int max = 0;

        // peak searching value
        double maxValue = 0;
        double minValue = 0;
        // true, search min point., false, search max point
        bool targetMin = false;

        // Divide the trace to two sections.i.e. left and right of marker
        switch (mode)
        {
            case MarkerNextPeakSearchMode.AllMax:
                min = 0;
                max = trace.Length;
                // For AllMax the cap is double.MaxValue, so effectively every point qualifies.
                minValue = double.MaxValue;
                break;
            case MarkerNextPeakSearchMode.AllMin:
                targetMin = true;
                min = 0;
                max = trace.Length;
                minValue = double.MaxValue;
                break;
            case MarkerNextPeakSearchMode.NextAll:
                min = 0;
                max = trace.Length;
                // The Next modes cap at the current amplitude. For a trace of -10, -5, -20, -8
                // starting at index 1 (-5), NextAll returns 3 (-8), NextRight over 2..3 returns 3,
                // and NextLeft over 0..0 returns 0 (-10).
                minValue = Convert.ToDouble(trace[index]);
                break;
            case MarkerNextPeakSearchMode.NextRight:
                min = index + 1;
                max = trace.Length;
                minValue = Convert.ToDouble(trace[index]);
                break;
            case MarkerNextPeakSearchMode.NextLeft:
                min = 0;
                max = index;
                minValue = Convert.ToDouble(trace[index]);
                break;
        }

        //Find peak level between min and max
        int pos = index;
        // If no point in range qualifies, pos keeps the start index, so the marker stays where it
        // was.
        if (targetMin)
        {
            // The strict < comparison keeps the first, leftmost occurrence when several points
            // share the minimum.
            maxValue = double.MaxValue;
            for (int i = min; i < max; i++)
            {
                if (Convert.ToDouble(trace[i]) < maxValue)
                {
                    pos = i;
                    maxValue = Convert.ToDouble(trace[i]);
                }
            }
        }
        else
        {
            maxValue = double.MinValue;
            for (int i = min; i < max; i++)
            {
                // The strict > comparison keeps the leftmost of equal peaks, and the < minValue
                // condition enforces the cap.
                if (Convert.ToDouble(trace[i]) > maxValue && Convert.ToDouble(trace[i]) < minValue)
                {
                    pos = i;
                    maxValue = Convert.ToDouble(trace[i]);
                }
            }
        }

        return pos;

    }

    protected override void MarkerStateValueChanged(object sender, EventArgs args)
    {
        // Finds which marker changed by locating the sender in the state array.
        int index = this.MarkerStateDataArray.FindIndex(sender);
        
        // Only an off-to-on transition resets X to the trace origin. Turning a marker off, or
        // re-setting it on, keeps its X. This reset runs before the base handler.
        if (this.MarkerStateDataArray[index].PreviousValue == false)
        {
            InitializeXArrayFromMarkerTrace(index);
        }

        base.MarkerStateValueChanged(sender, args);
        return;
    }

    protected override void MarkerXDataTouchedOrChanged(object sender, EventArgs args) {
      // Handles a marker's X changing by recomputing its point index after the base handling.
      base.MarkerXDataTouchedOrChanged(sender, args);
      var index = this.MarkerXDataArray.FindIndex(sender);
      
      // For Delta markers the reference marker's index is refreshed too. GetMarkerDeltaYValue
      // reads both stored indexes, so both must match the current settings.
      if (this.GetMarkerType(index).Equals(MarkerDepInfos.MarkerType.Delta)) {
        int refMarker = this.GetMarkerReference(index) - 1;
        this.UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(refMarker);
      }

      this.UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(index);
      return;
    }

    /// <summary>
    /// Update MarkerXIndexDataArray from MarkerXDataArray
    /// </summary>
    /// <param name="index"></param>
    private void UpdateMarkerXIndexDataArrayFromMarkerAbsXArray(int index) {

        // Inverts MarkerAbsXFromXIndex as (X - origin) / spacing, truncated toward zero. With
        // origin 595 MHz and a 10 kHz spacing, X = 597.5049 MHz gives 250.49, which becomes 250. A
        // small negative offset such as -0.7 truncates to 0, and larger negatives give negative
        // indexes that later read as NaN.
        IFrequencyParameter centerFreq = this._dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
        IFrequencyParameter span = this._dataDictionary.SafeGet<IFrequencyParameter>("Span");
        IIntParameter sweepPoints = this._dataDictionary.SafeGet<IIntParameter>("Sweep Points");
        IFrequencyParameter usefulBw = this._dataDictionary.SafeGet<IFrequencyParameter>("ISDBTUsefulSignalBW");
        double redHalf = REDUNDANCY_ISDBT_SHOULDERATTEN;
        double xValue = Double.NaN;
        double spacing = span.Value / (sweepPoints.Value - 1);
        double pos = MarkerAbsXArray[index].Value;
        int markerTrace = this.GetMarkerTrace(index);
        ChpMarkerTrace3 trace = (ChpMarkerTrace3)markerTrace;
        switch ((ChpMarkerTrace3)markerTrace)
        {
            case ChpMarkerTrace3.RFSpectrum:
                xValue = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.LeftShouAtten:
                xValue = centerFreq.Value - span.Value / 2.0;
                break;
            case ChpMarkerTrace3.RightShouAtten:
                xValue = centerFreq.Value + usefulBw.Value / 2.0 - redHalf;
                break;
        }

        double subValue = pos - xValue;
        int indexCalculated = (int)(subValue / spacing);

        int indexToSet = indexCalculated;
        this.MarkerXIndexDataArray[index].Value = indexToSet;
    }
    private void MarkerTraceValueChanged(object sender, EventArgs args)
    {
        // The sender is the changed trace parameter, and its position in the array identifies the
        // marker.
        int index = this.MarkerTraceDataArray.FindIndex(sender);
        this.UpdateXArrayFromMarkerTrace(index);
    }
    /// <summary>
    /// Get MarkerXDataArray value from given index
    /// </summary>
    /// <param name="index" > marker index start from 0</param>
    /// <returns></returns>
    public double GetMarkerXData(int index) {
      // Returns the stored X frequency as it is, without recomputing from the trace.
      return MarkerXDataArray[index].Value;
    }
    #region Subtypes
    /// <summary>
    /// Search modes for GetPeakIndex. The Next modes search relative to the marker's current point
    /// and amplitude, while AllMax and AllMin search the whole trace.
    /// </summary>
    public enum MarkerNextPeakSearchMode {
        AllMax = 0,
        AllMin = 1,
        NextAll = 2,
        NextRight = 3,
        NextLeft = 4
    }
    #endregion
    #endregion
  }
}
