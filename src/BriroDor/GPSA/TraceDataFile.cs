/*
 * Holds one or more spectrum traces with their acquisition settings, and turns them into, or back
 * from, a comma-separated text file. The file has four header lines, one 'label,value' line per
 * setting, a DATA line, and then one row per x point. On the writing side, LoadData fills the x
 * and y arrays and the metadata from ISpectrum results, and Write or ToResultString emit
 * everything in a fixed order, using older spellings for several enum values. On the reading side,
 * LoadFromFile validates the file and feeds each settings line to LoadMetaDataFromFile until it
 * reaches DATA. It then reads the rows of a single trace. Both sides share _header, _metaData,
 * _xData and _yData.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;

using BriroDor.Types;
using BriroDor.Application;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
	/// <summary>
	/// Contains data for a Trace file, including: metadata, x and y value arrays, file header,
	/// file format type, and a method list for the measurement that created the data.
	/// </summary>
	public class TraceDataFile
	{
		#region protected data members
		protected DataFileHeader _header;
		/// <summary>
		/// Settings written as label,value lines and filled back one line at a time by
		/// LoadMetaDataFromFile. Only the SA_BINARY branch of Init creates a fresh one, and
		/// LoadMetaDataToStruct replaces it with the caller's value.
		/// </summary>
		protected TraceMetaData _metaData;
		/// <summary>
		/// When this is not empty, it replaces the 'Sweep Time' label on the sweep-time line in
		/// both WriteCommonParams and ToStringCommonParams. The reader still matches only the text
		/// 'Sweep Time'.
		/// </summary>
		protected string _stAlternateLabel = "";

		/// <summary>
		/// Set once in Init, where it decides how many y rows and trace-name slots are allocated.
		/// </summary>
		protected BriroDor.Types.DataFileType _dataFileType;

		/// <summary>
		/// One flag per index that LoadMetaDataFromFile returns, 0 through 38. LoadFromFile reports
		/// incomplete metadata unless every index was seen. A newly parsed label needs the next
		/// index and a matching increase of this count.
		/// </summary>
		protected const int numberOfMetaData = 39;
		#region MetaData Labels
		/// <summary>
		/// Each label is the first comma field of a metadata line. Writing emits 'label,value' and
		/// reading switches on the exact label text, so changing any of these strings stops
		/// existing files from matching their case.
		/// </summary>
		protected const string _segmentLabel               = "Segment";
		protected const string _xUnitsLabel				   = "X Axis Units";
		protected const string _yUnitsLabel                = "Y Axis Units";
		protected const string _pointsLabel                = "Number of Points";
		protected const string _traceTypeLabel             = "Trace Type";
		protected const string _sweepTimeLabel             = "Sweep Time";
		protected const string _startLabel                 = "Start Frequency";
		protected const string _stopLabel                  = "Stop Frequency";
		protected const string _averCountLabel             = "Average Count";
		protected const string _averTypeLabel              = "Average Type";
		protected const string _detectorLabel              = "Detector";
		protected const string _rbwLabel                   = "RBW";
		protected const string _rbwFilterTypeLabel         = "RBW Filter";
		protected const string _rbwFilterBWLabel           = "RBW Filter BW";
		protected const string _vbwLabel                   = "VBW";
		protected const string _sweepTypeLabel             = "Sweep Type";
		protected const string _xscaleTypeLabel            = "X Axis Scale";
		protected const string _TraceMathLabel             = "Trace Math";
		protected const string _TraceMathOp1Label          = "Trace Math Oper1";
		protected const string _TraceMathOp2Label          = "Trace Math Oper2";
		protected const string _TraceMathOffsetLabel       = "Trace Math Offset";
		protected const string _attenLabel                 = "Attenuation";
		protected const string _rflOffsetLabel             = "Ref Level Offset";
		protected const string _extAmpGainLabel            = "External Gain";
		protected const string _traceLabel                 = "Trace Name";
		protected const string _preampStateLabel           = "PreAmp State";
		protected const string _preampBandLabel            = "PreAmp Band";
		protected const string _triggerSourceLabel         = "Trigger Source";
		protected const string _triggerLevelLabel          = "Trigger Level";
		protected const string _triggerSlopeLabel          = "Trigger Slope";
		protected const string _triggerDelayLabel          = "Trigger Delay";
		protected const string _phaseNoiseOptLabel			 = "Phase Noise Optimization";
		protected const string _sweptIfGainLabel           = "Swept If Gain";
		protected const string _fftIfGainLabel			 = "FFT If Gain";
		protected const string _inputCouplingLabel         = "RF Coupling";
		protected const string _fftWidthLabel              = "FFT Width";
		protected const string _extFreqRefLabel            = "Ext Ref";
		protected const string _signalInputLabel           = "Input";
		protected const string _rfCalLabel = "RF Calibrator";
		/// <summary>
		/// Only WriteSpectrogramTime writes this label. LoadMetaDataFromFile has no case for it, so
		/// such a line falls to the default case and returns index 0.
		/// </summary>
		protected const string _dataInitialStartTimeLabel = "Start Time";


		#endregion

		/// <summary>
		/// True if external mixing is the signal input, in this case "SignalInput"
		/// is not exported but is implied by "RFCalibrator => Off"
		/// </summary>
		protected bool _externalMixing;

		/// <summary>
		/// Row count used by WriteData and ToStringData. LoadData sets it from ISpectrum.NumPoints,
		/// separately from the length of the x array.
		/// </summary>
		protected int _xLength;
		/// <summary>
		/// X values, one per data row. Init sizes the array by AcqPoints.Point1001, LoadData takes
		/// the spectrum's X array, and LoadFromFile allocates exactly 'Number of Points' values.
		/// </summary>
		protected double[] _xData;
		/// <summary>
		/// Jagged y data indexed [trace][point]. Row 0 is the main trace, and historical or
		/// AllTrace output reads the further rows.
		/// </summary>
		protected double[][] _yData;
		/// <summary>
		/// Per-trace start times, appended to the DATA line when includeTimeOfData is true and
		/// indexed by the same trace number. That index must exist before such a write.
		/// </summary>
		protected double[] _dataStartTimes;
		/// <summary>
		/// Tick count that WriteSpectrogramTime turns into a DateTime and then into a local time
		/// stamp.
		/// </summary>
		protected long _dataInitialStartTime;
		#endregion

		#region Constructor
		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="dataFileType">"Trace" or "IQTrace" or "AllTrace"</param>
		public TraceDataFile(BriroDor.Types.DataFileType dataFileType, string desc, string stLabel)
		{
			// stLabel is stored before Init runs, so it is in place for any later write. An empty
			// string keeps the standard sweep-time label.
			_stAlternateLabel = stLabel;
			Init(dataFileType, desc);
		}
		public TraceDataFile(BriroDor.Types.DataFileType dataFileType)
		{
			Init(dataFileType, null);
		}
		
		/// <summary>
		/// set up a string for the header of each "column" of data that is exported to the trace data file
		/// </summary>
		/// <param name="dataFileType"></param>
		/// <param name="desc"></param>
		private void Init(BriroDor.Types.DataFileType dataFileType, string desc)
		{
			// Every format gets a header of its own type and x and y arrays sized by
			// AcqPoints.Point1001. Only the number of y rows and trace-name slots differs between
			// the branches.
			_dataFileType = dataFileType;

			// ASCII and CSV hold one trace. Any other type, SA_BINARY among them, gets six.
			// Multi-trace LoadData and AllTrace output can therefore use only as many traces as
			// the branch taken here allocates.
			if (_dataFileType == DataFileType.ASCII)
			{
				_header = new DataFileHeader(DataFileType.ASCII);
				_xData = new double[(int)AcqPoints.Point1001];
				_yData = new double[1][];			// one single trace
				_yData[0] = new double[(int)AcqPoints.Point1001];
			}
			else if (_dataFileType == DataFileType.CSV)
			{
				_header = new DataFileHeader(DataFileType.CSV);
				// A single trace-name slot matches the single y row of the CSV layout.
				_metaData._traceName = new string[1];
				_xData = new double[(int)AcqPoints.Point1001];
				_yData = new double[1][];			// one single trace
				_yData[0] = new double[(int)AcqPoints.Point1001];
			}
			else //(dataFileType == BriroDor.Types.DataFileType.SA_BINARY)
			{
				_header = new DataFileHeader(DataFileType.SA_BINARY);
				// Only this branch creates a fresh TraceMetaData. Its six trace names pair with
				// the six y rows until LoadMetaDataToStruct replaces the array.
				_metaData = new TraceMetaData();
				_metaData._traceName = new string[6];
				_xData = new double[(int)AcqPoints.Point1001];
				_yData = new double[6][];			// six single trace
				for (int i = 0; i < 6; i++)
				{
					_yData[i] = new double[(int)AcqPoints.Point1001];
				}
			}

			if(desc != null)
				_header.DataHeaderLine2 = desc;
		}
		#endregion

		#region reading
		/// <summary>
		/// Splits the next line at every comma. Callers use only fields 0 and 1, so a value that
		/// contains a comma is cut at its first comma: 'Trace Name,A,B' yields 'A'. At the end of
		/// the stream ReadLine returns null and Split throws. LoadFromFile's catch then reports the
		/// error.
		/// </summary>
		protected string[] ReadALineOfMetaData(StreamReader sr)
		{
			string[] what = new string[2];			// word1, word2
			string line = sr.ReadLine();
			what = line.Split(',');					//"like", "like this, tho."
			return what;
		}
		
		/// <summary>
		/// Parses one label,value pair into _metaData and returns the index that LoadFromFile flags
		/// as loaded. Labels match exactly and case-sensitively, and a label that matches no case
		/// returns 0 and changes nothing. Enum values go through Enum.Parse, which throws on
		/// unknown text, and decimals use the invariant culture. A bad value therefore aborts the
		/// whole load through LoadFromFile's catch.
		/// </summary>
		protected int LoadMetaDataFromFile(string[] line)
		{
			int indexNotUsedReally;
			string typeString;					// word 1

			typeString = line[0];
			switch(typeString)
			{
				case _segmentLabel:
					this._metaData._segment = System.Convert.ToInt32(line[1]);
					indexNotUsedReally = 0;
					break;
				case _pointsLabel:
					this._metaData._points = System.Convert.ToInt32(line[1]);
					indexNotUsedReally = 1;
					break;
				case _sweepTimeLabel:
					this._metaData._spectrumMetaData.sweepTime = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 2;
					break;
				case _startLabel:
					this._metaData._spectrumMetaData.startFreq = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 3;
					break;
				case _stopLabel:
					this._metaData._spectrumMetaData.stopFreq = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 4;
					break;
				case _averCountLabel:
					this._metaData._averCount = System.Convert.ToInt32(line[1]);
					indexNotUsedReally = 5;
					break;
				// Reverses the suffixed spellings that WriteCommonParams writes, so
				// 'LogPower(Video)' parses as LogPower and 'Power(RMS)' as Power. 'Voltage' parses
				// unchanged.
				case _averTypeLabel:
					// This is needed for old files.
					if (line[1] == "LogPower(Video)") {
						line[1] = AverageType.LogPower.ToString();
					} else if (line[1] == "Power(RMS)") {
						line[1] = AverageType.Power.ToString();
					}
					this._metaData._spectrumMetaData.averType = (AverageType)Enum.Parse(typeof(AverageType), line[1]);
					indexNotUsedReally = 6;
					break;
				case _rbwLabel:
					this._metaData._spectrumMetaData.rbw = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 7;
					break;
				case _rbwFilterTypeLabel:
                    // This one line can carry either an RBW shape or an FFT window name. Gaussian
                    // and Flattop parse into both enums, so both enums must keep those member
                    // names.
                    if (line[1] == RbwShape.Gaussian.ToString() ||
                        line[1] == RbwShape.Flattop.ToString())
					{
                        this._metaData._spectrumMetaData.rbwShape = (RbwShape)Enum.Parse(typeof(RbwShape), line[1]);
                        this._metaData._spectrumMetaData.fftWindowType = (FftWindow)Enum.Parse(typeof(FftWindow), line[1]);
					}
                    else if (!Enum.TryParse<RbwShape>(line[1], out _metaData._spectrumMetaData.rbwShape))
					{
                        this._metaData._spectrumMetaData.fftWindowType = (FftWindow)Enum.Parse(typeof(FftWindow), line[1]);
					}
					indexNotUsedReally = 8;
					break;
				// Maps the writer's '3dB' and '6dB' back to ThreeDB and SixDB. Other text must
				// already be an RbwFilterBw name.
				case _rbwFilterBWLabel:
					// This is needed for old files.
					if (line[1] == "3dB") {
						line[1] = "ThreeDB";
					} else if (line[1] == "6dB") {
						line[1] = "SixDB";
					}
                    this._metaData._spectrumMetaData.rbwFilterBW = (RbwFilterBw)Enum.Parse(typeof(RbwFilterBw), line[1]);
					indexNotUsedReally = 9;
					break;
				case _vbwLabel:
					this._metaData._spectrumMetaData.vbw = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 10;
					break;
				case _sweepTypeLabel:
					this._metaData._spectrumMetaData.sweepType = (AcquisitionTech)Enum.Parse(typeof(AcquisitionTech), line[1]);
					indexNotUsedReally = 11;
					break;
				case _xscaleTypeLabel:
					this._metaData._spectrumMetaData.xscaleType = (ScaleType)Enum.Parse(typeof(ScaleType), line[1]);
					indexNotUsedReally = 12;
					break;
				// The writer stores this boolean as Off or On. Rewriting those to false and true
				// lets Convert.ToBoolean parse them, and plain True or False text also parses.
				case _preampStateLabel:
					if (line[1] == "Off") {
						line[1] = "false";
					} else if (line[1] == "On") {
						line[1] = "true";
					}
					this._metaData._spectrumMetaData.preampState = System.Convert.ToBoolean(line[1]);
					indexNotUsedReally = 13;
					break;
				case _preampBandLabel:
					this._metaData._spectrumMetaData.preampBand = (PreampBand)Enum.Parse(typeof(PreampBand), line[1]);
					indexNotUsedReally = 14;
					break;
				case _triggerSourceLabel:
					// This is needed for old files.
					switch (line[1])
					{
						case "Periodic":
							line[1] = "Period";
							break;
						case "Ext2":
							line[1] = "ExtFront";
							break;
						case "Ext1":
							line[1] = "ExtRear";
							break;
						case "TV":
							line[1] = "IfVideo";
							break;
					}			
				
					this._metaData._spectrumMetaData.triggerSource = (TriggerSource)Enum.Parse(typeof(TriggerSource), line[1]);
					indexNotUsedReally = 15;
					break;
				case _triggerDelayLabel:
					this._metaData._spectrumMetaData.triggerDelay = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 16;
					break;
				case _triggerLevelLabel:
					this._metaData._spectrumMetaData.triggerLevel = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 17;
					break;
				case _triggerSlopeLabel:
					this._metaData._spectrumMetaData.triggerSlope = (Slope)Enum.Parse(typeof(Slope), line[1]);
					indexNotUsedReally = 18;
					break;
				case _phaseNoiseOptLabel:
					// This is needed for old files.
					switch (line[1])
					{
						case "Fast":
							line[1] = "FastTune";
							break;
						case "Narrow":
							line[1] = "BestWide";
							break;
						case "Wide":
							line[1] = "BestCloseIn";
							break;
					}			
					this._metaData._spectrumMetaData.phaseNoiseOpt = (PhaseNoiseOpt)Enum.Parse(typeof(PhaseNoiseOpt), line[1]);
					indexNotUsedReally = 19;
					break;
				case _sweptIfGainLabel:
					this._metaData._spectrumMetaData.sweptIfGain = (LowHigh)Enum.Parse(typeof(LowHigh), line[1]);
					indexNotUsedReally = 20;
					break;
				case _fftIfGainLabel:
					// This is needed for old files. "Autorange" -> "Auto"
					if (line[1] == "Autorange") {line[1] = "Auto";}

					this._metaData._spectrumMetaData.fftIfGain = (FftIfGainUI) Enum.Parse(typeof(FftIfGainUI),line[1]);
					indexNotUsedReally = 21;
					break;
				case _inputCouplingLabel:
					this._metaData._spectrumMetaData.inputCoupling = (InputCoupling)Enum.Parse(typeof(InputCoupling), line[1]);
					indexNotUsedReally = 22;
					break;
				case _fftWidthLabel:
					this._metaData._spectrumMetaData.fftWidth = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 23;
					break;
				case _extFreqRefLabel:
					this._metaData._spectrumMetaData.extRefFreq = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 24;
					break;
				// Stores no value of its own. It only sets a flag for the 'RF Calibrator' line,
				// which the writer emits right after this one and which decides signalInput. Any
				// text other than 'Ext Mix' leaves the flag as it was.
				case _signalInputLabel:
					if (line[1] == "Ext Mix")
					{
						_externalMixing = true;
					}
					indexNotUsedReally = 25;
					break;
				case _rfCalLabel:
					//for previously saved metadata that corresponds to RF/Off; need to
					// interpret this correctly as External IF
					switch (line[1])
					{
						case "Off":
						  if (!_externalMixing)	//old file format
						  {
					          line[1] = RFSignalInput.FpMainRF.ToString();
						  }
                          else
                          {
                              line[1] = RFSignalInput.FpExternalIF.ToString();
						  }
						  _externalMixing = false;
						  break;
                        case "50M":
					          line[1] = RFSignalInput.Fp50MHzCW.ToString();
						 break;
						 case "4800M":
							  line[1] = RFSignalInput.Fp4800MHzCW.ToString();
							break;
						 case "Comb":
							line[1] = RFSignalInput.Fp322pt5MHzComb.ToString();
							break;
					} 
					this._metaData._spectrumMetaData.signalInput = (BriroDor.Types.RFSignalInput) Enum.Parse(typeof(BriroDor.Types.RFSignalInput), line[1]);
					indexNotUsedReally = 26;
					break;
				case _attenLabel:
					this._metaData._spectrumMetaData.atten = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 27;
					break;
				case _traceTypeLabel:
					this._metaData._traceType = (TraceType)Enum.Parse(typeof(TraceType), line[1]);
					indexNotUsedReally = 28;
					break;
				case _detectorLabel:
					// This is needed for old files.
					switch (line[1])
					{
						case "Normal":
							line[1] = "Rosenfell";
							break;
						case "NegPeak":
							line[1] = "Pit";
							break;
					}			
				
					this._metaData._spectrumMetaData.detector = (BriroDor.Types.Detector)Enum.Parse(typeof(BriroDor.Types.Detector), line[1]);
					indexNotUsedReally = 29;
					break;
				case _TraceMathLabel:
					this._metaData._math = (TraceMathMode)Enum.Parse(typeof(TraceMathMode), line[1]);
					indexNotUsedReally = 30;
					break;
				case _TraceMathOp1Label:
					this._metaData._mathOper1 = (WhichTrace)Enum.Parse(typeof(WhichTrace), line[1]);
					indexNotUsedReally = 31;
					break;
				case _TraceMathOp2Label:
					this._metaData._mathOper2 = (WhichTrace)Enum.Parse(typeof(WhichTrace), line[1]);
					indexNotUsedReally = 32;
					break;
				case _TraceMathOffsetLabel:
					this._metaData._mathOffset = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 33;
					break;
				// Only the first name after the label is kept, in slot 0. LoadFromFile allocates
				// the trace-name array before its metadata loop, so the slot exists when a file is
				// being loaded.
				case _traceLabel:
					this._metaData._traceName[0] = line[1];
					indexNotUsedReally = 34;
					break;
				case _xUnitsLabel:
					// The x unit is kept as raw text, with no check or conversion.
					this._metaData._xUnit = line[1];
					indexNotUsedReally = 35;
					break;
				case _yUnitsLabel:
					// This is needed for old files.
					switch (line[1])
					{
						case "dBm":
							line[1] = "DecibelMilliwatt";
							break;
                        case "dBmV":
                            line[1] = "DecibelMillivolt";
                            break;
                        case "dBmA":
                            line[1] = "DecibelMilliampere";
                            break;
                        case "A":
                            line[1] = "Ampere";
                            break;
                        case "dBuV":
                            line[1] = "DecibelMicrovolt";
                            break;
                        case "dBuW":
                            line[1] = "DecibelMicrowatt";
                            break;
                        case "dBpW":
                            line[1] = "DecibelPicowatt";
                            break;
                        case "dBuA":
                            line[1] = "DecibelMicroampere";
                            break;
                        case "dBuV/m":
                            line[1] = "DecibelMicrovoltPerMeter";
                            break;
                        case "dBuA/m":
                            line[1] = "DecibelMicroamperePerMeter";
                            break;
                        case "dBpT":
                            line[1] = "DecibelPicotesla";
                            break;
                        case "dBG":
                            line[1] = "DecibelGauss";
                            break;
						case "dB":
							line[1] = "Decibel";
							break;
					}	
					
					this._metaData._yUnit = (AntennaAmplitudeUnit)Enum.Parse(typeof(AntennaAmplitudeUnit), line[1]);
					indexNotUsedReally = 36;
					break;
				case _rflOffsetLabel:
					this._metaData._spectrumMetaData.rflOffset = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 37;
					break;
				case _extAmpGainLabel:
					this._metaData._spectrumMetaData.extAmpGain = System.Convert.ToDouble(line[1], CultureInfo.InvariantCulture);
					indexNotUsedReally = 38;
					break;
				default:
					// An unmatched label returns 0, which sets the Segment slot in LoadFromFile's
					// flags.
					indexNotUsedReally = 0;
					break;
			}

			return indexNotUsedReally;
		}
	
		#endregion // reading

		#region class outside writing
		/// <summary>	
		/// loads existing metadata into a structure so that it can be used for data exports such
		/// as trace or segmented trace files but it doesn't change the existing metadata
		/// </summary>
		/// <param name="traceResult"></param>
		/// <param name="traceMetaData"></param>
		public void LoadMetaDataToStruct( ISpectrum traceResult, TraceMetaData traceMetaData)
		{
		    // Takes the caller's metadata as a whole, then replaces its spectrum settings with the
		    // ones carried by the ISpectrum result. In the end, spectrum settings come from
		    // traceResult and everything else, trace names included, comes from traceMetaData.
		    // 'Trace Name' is therefore written with as many names as the caller's array holds.
		    _metaData = traceMetaData;
			_metaData._spectrumMetaData = traceResult.MetaData;
		    _metaData._averCount = traceMetaData._averCount;
		    _metaData._xUnit = traceMetaData._xUnit;
			_metaData._yUnit = traceMetaData._yUnit;
			_metaData._math = traceMetaData._math;
			_metaData._mathOper1 = traceMetaData._mathOper1;
			_metaData._mathOper2 = traceMetaData._mathOper2;
			_metaData._mathOffset = traceMetaData._mathOffset;
			_metaData._traceType = traceMetaData._traceType;
			_metaData._segment = traceMetaData._segment;
			
			// bugid 27728, original "new string[6];" causing files with "segmented vs warp" back compat failures
			_metaData._traceName = new string[1];
			
			_metaData._traceName = traceMetaData._traceName;
						
		}

        /// <summary>
        /// save ISpectrum data and metadata to the DataFileObject in instrument's core memory
        /// </summary>
        /// <param name="traceResult"></param>
        /// <param name="traceMetaData"></param>
        /// <param name="impedance"></param>
        /// <param name="freqOffset"></param>
        /// <param name="title"></param>
		public void LoadData(ISpectrum traceResult, TraceMetaData traceMetaData, IImpedanceParameter impedance, double freqOffset, string title)
		{
			_header.LoadData();
			_header.DataHeaderLine2 = title;

			// The x array and trace 0 come from the spectrum result. _xLength, not the array
			// length, sets how many rows are written later.
			_xData = traceResult.X;
			_xLength = traceResult.NumPoints;
			_yData[0] = traceResult.Y;
			// Shifts each of the first _xLength x values by freqOffset, so an offset of 1e6 turns
			// a point at 1e9 into 1.001e9. A zero offset skips the loop.
			if (freqOffset != 0.0)
			{
				for (int i = 0; i < _xLength; ++i)
				{
					_xData[i] += freqOffset;
				}
			}

		    // The metadata must be loaded before the unit check below, because that check and
		    // ConvertFromDbm read the _yUnit set here.
		    LoadMetaDataToStruct( traceResult, traceMetaData);
						
			// With dBm the trace is left as it is. Any other unit passes row 0 to
			// YAxisConversion.ConvertFromDbm together with that unit and the impedance.
			if (_metaData._yUnit != AntennaAmplitudeUnit.DecibelMilliwatt)
				ConvertFromDbm(impedance, 0);
		}

		/// <summary>
		/// Load multiple traces' youch into the corresponding _yData arrys
		/// and metaData into the core memory.
		/// </summary>
		/// <param name="traceResults"></param>
		/// <param name="metaData"></param>
		/// <param name="impedance"></param>
		/// <param name="freqOffset"></param>
		/// <param name="title"></param>
		public void LoadData(ISpectrum[] traceResults, TraceMetaData metaData,
			IImpedanceParameter impedance, double freqOffset, string title)
		{
						
		    // Load the first trace, and metaData
			LoadData(traceResults[0], metaData, impedance, freqOffset, title);
			
			// Load Y arrays.
			for (int i = 1; i < traceResults.Length; ++i)
			{
				// Further traces replace only their y rows, while x values, metadata and the
				// frequency offset come from trace 0. _yData needs one row per result: six after a
				// SA_BINARY Init and one for ASCII or CSV. More results throw
				// IndexOutOfRangeException, and an empty array fails already on traceResults[0].
				_yData[i] = traceResults[i].Y;

				// Each extra trace gets the same unit handling as trace 0, with the unit taken
				// from the shared metadata.
				if (_metaData._yUnit != AntennaAmplitudeUnit.DecibelMilliwatt)
					ConvertFromDbm(impedance, i);
			}
		}
		
		//for converting trace results data from input unit to dbM so that it can be written to file
		public void ConvertFromDbm(IImpedanceParameter impedance, int theTraceNum)
		{
			// Handles just the row the caller names, using the current _metaData._yUnit and the
			// given impedance.
			BriroDor.Measurements.YAxisConversion.ConvertFromDbm(_yData[theTraceNum], _metaData._yUnit, impedance);
		}

		//for converting trace results data from dbM to input units so that it can be read from file
		public void ConvertToDbm(IImpedanceParameter impedance)
		{
            // Only row 0 is handled, which matches LoadFromFile reading a single trace. Call it
            // after loading, once the file has set _metaData._yUnit.
            BriroDor.Measurements.YAxisConversion.ConvertToDbm(_yData[0], _metaData._yUnit, impedance);
		}
		#endregion
		
		#region Properties
		public TraceMetaData TraceMetaData
		{
			// Exposes the same _metaData that the write methods read and the file loader fills.
			get { return _metaData;}
		}

		/// <summary>
		/// These write-only setters let a caller adjust single settings before a write. Each one
		/// lands in _metaData or its spectrum settings.
		/// </summary>
		public TraceType TraceType {set { _metaData._traceType = value;} }
		//_yUnit = AntennaAmplitudeUnit (1 = "dB", 0 = "dBm" )
		public AntennaAmplitudeUnit YUnits { get { return _metaData._yUnit;} set {_metaData._yUnit = value;}}
		public int AverCount { set { this._metaData._averCount = value;} }
		public string XUnits { set { this._metaData._xUnit = value;} }
		public ScaleType XScaleType { set { _metaData._spectrumMetaData.xscaleType = value; } }
		public double Atten { set { _metaData._spectrumMetaData.atten = value; } }
		public RbwFilterBw RbwFilterBW { set { _metaData._spectrumMetaData.rbwFilterBW = value; } }
		public TraceMathMode Math { set { _metaData._math = value;}}



		/// <summary>
		/// Get the number of x points. The number of y values could be bigger because of multiple traces.
		/// </summary>
		public int Points{ get { return _metaData._points;}}

		/// <summary>
		/// Get the first y trace data
		/// </summary>
		public double[] YData 
		{
			// Row 0 is the only row that LoadFromFile fills.
			get { return _yData[0];}
		}

		/// <summary>
		/// Get all y traces data
		/// </summary>
		public double[][] AllYData
		{
			// Returns the jagged array itself, so changes made through it reach the rows that
			// WriteData emits.
			get { return _yData;}
		}

		/// <summary>
		/// Get the x data values
		/// </summary>
		public double[] XData 
		{
			// After LoadFromFile its length equals 'Number of Points'. After LoadData it is the
			// spectrum's X array, shifted by any offset.
			get { return _xData;}
		}
		#endregion

		#region writing
		/// <summary>
		/// Exports _xValues and _yValues, and the arrays for the meta data
		/// May be over-ruled for IQ or Displayed average
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public virtual bool Write(string filename)
		{
			// Writes the metadata, then trace 0 only, without start times. Both parts are virtual,
			// so derived file types can change either one. StreamWriter creates or overwrites the
			// file. The method returns true whenever it finishes, and errors from opening or
			// writing propagate to the caller.
			StreamWriter sw = new StreamWriter(filename);
			WritePreData(sw);
			WriteData(sw, 0, false);	
			sw.Close();		
			return true;
		}

		/// <summary>
		/// Builds the same data block that WriteData writes, for ToResultString. The first line is
		/// 'DATA', with the trace number appended when it is above 0 and ',start time' when
		/// requested. Each following line holds the x value and then the chosen y columns.
		/// </summary>
		private string ToStringData(int historicalTraceNum, bool includeTimeOfData)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sbLine;
			StringBuilder sbHead = new StringBuilder("DATA");
			if (historicalTraceNum > 0)
				sbHead.Append(historicalTraceNum.ToString());
			if (includeTimeOfData)
				sbHead.Append("," + _dataStartTimes[historicalTraceNum].ToString(CultureInfo.InvariantCulture));

			sb.AppendLine(sbHead.ToString());

			int iCol0 = 0;
			int cols = 1;
			if (historicalTraceNum > 0)
			{
				iCol0 = historicalTraceNum;
				cols = historicalTraceNum + 1;
			}
			else if(_header.DataHeaderLine1 == "AllTrace")
			{
				cols = _yData.GetLength(0);
			}
			for (int i = 0; i < _xLength; ++i)
			{
				// X uses the invariant culture so that the reader's invariant parse matches it. Y
				// values go through ConvertDoubleToScpiEquivalent.
				sbLine = new StringBuilder(_xData[i].ToString(CultureInfo.InvariantCulture));
				for (int iCol = iCol0; iCol < cols; ++iCol)
				{
					sbLine.Append("," + DataExportSerializerBase.ConvertDoubleToScpiEquivalent(_yData[iCol][i]));
				}
				sb.AppendLine(sbLine.ToString());
			}
			return sb.ToString();
		}

		/// <summary>
		/// String twin of WriteCommonParams. The two must emit the same lines in the same order, so
		/// any change to one needs the same change in the other.
		/// </summary>
		private string ToStringCommonParams()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine(_pointsLabel + "," + _metaData._points);
			if (_stAlternateLabel == "")		//compatibility issues
				sb.AppendLine(_sweepTimeLabel + "," + _metaData._spectrumMetaData.sweepTime.ToString(CultureInfo.InvariantCulture));
			else
			{
				sb.AppendLine(_stAlternateLabel + "," + _metaData._spectrumMetaData.sweepTime.ToString(CultureInfo.InvariantCulture));
			}
			sb.AppendLine(_startLabel + "," + _metaData._spectrumMetaData.startFreq.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_stopLabel + "," + _metaData._spectrumMetaData.stopFreq.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_averCountLabel + "," + _metaData._averCount);
			// This is needed for old files.
			string aver;
			// LogPower and Power are written with the suffixes that LoadMetaDataFromFile strips.
			// Every other average type is written as Voltage.
			switch(_metaData._spectrumMetaData.averType)
			{
				case AverageType.LogPower:
					aver = AverageType.LogPower.ToString() + "(Video)";
					break;
				case AverageType.Power:
					aver = AverageType.Power.ToString() + "(RMS)";
					break;
				default:
					aver = AverageType.Voltage.ToString();
					break;
			}			
			sb.AppendLine(_averTypeLabel + "," + aver);
			sb.AppendLine(_rbwLabel + "," + _metaData._spectrumMetaData.rbw.ToString(CultureInfo.InvariantCulture));
			// The rbwShape name is written here, and the reader accepts either a shape name or an
			// FFT window name on this line.
			sb.AppendLine(_rbwFilterTypeLabel + "," + _metaData._spectrumMetaData.rbwShape.ToString());
			// This is needed for old files.
			string filterType;
			// 3dB and 6dB are the older spellings, and the reader maps them back to ThreeDB and
			// SixDB.
			switch(_metaData._spectrumMetaData.rbwFilterBW)
			{
				case RbwFilterBw.ThreeDB:
					filterType = "3dB";
					break;
				case RbwFilterBw.SixDB:
					filterType = "6dB";
					break;
				default:
					filterType = _metaData._spectrumMetaData.rbwFilterBW.ToString();
					break;
			}
			sb.AppendLine(_rbwFilterBWLabel + "," + filterType);
			sb.AppendLine(_vbwLabel + "," + _metaData._spectrumMetaData.vbw.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_sweepTypeLabel + "," + _metaData._spectrumMetaData.sweepType.ToString());
			sb.AppendLine(_xscaleTypeLabel + "," + _metaData._spectrumMetaData.xscaleType.ToString());
			string state;
			// Written as Off or On, which the reader rewrites to false or true before
			// Convert.ToBoolean.
			if (_metaData._spectrumMetaData.preampState == false)
			{
				state = "Off";
			}
			else
			{
				state = "On";
			} 
			sb.AppendLine(_preampStateLabel + "," + state);
			sb.AppendLine(_preampBandLabel + "," + _metaData._spectrumMetaData.preampBand.ToString());
			// This is needed for old files.
			string trigSource;
			// The reverse of the trigger mapping in LoadMetaDataFromFile. Values outside the four
			// cases are written by enum name.
			switch(_metaData._spectrumMetaData.triggerSource)
			{
				case TriggerSource.Period:
					trigSource = "Periodic";
					break;
				case TriggerSource.ExtFront:
					trigSource = "Ext2";
					break;
				case TriggerSource.ExtRear:
					trigSource = "Ext1";
					break;
				case TriggerSource.IfVideo:
					trigSource = "TV";
					break;
				default:
					trigSource = _metaData._spectrumMetaData.triggerSource.ToString();
					break;
			}

			sb.AppendLine(_triggerSourceLabel + "," + trigSource);
			sb.AppendLine(_triggerLevelLabel + "," + _metaData._spectrumMetaData.triggerLevel.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_triggerSlopeLabel + "," + _metaData._spectrumMetaData.triggerSlope.ToString());
			sb.AppendLine(_triggerDelayLabel + "," + _metaData._spectrumMetaData.triggerDelay.ToString(CultureInfo.InvariantCulture));
			// This is needed for old files.
			string pnBand;
			// FastTune, BestWide and BestCloseIn are written as Fast, Narrow and Wide, which the
			// reader maps back.
			switch(_metaData._spectrumMetaData.phaseNoiseOpt)
			{
				case PhaseNoiseOpt.FastTune:
					pnBand = "Fast";
					break;
				case PhaseNoiseOpt.BestWide:
					pnBand = "Narrow";
					break;
				case PhaseNoiseOpt.BestCloseIn:
					pnBand = "Wide";
					break;
				default:
					pnBand = _metaData._spectrumMetaData.phaseNoiseOpt.ToString();
					break;
			}
			sb.AppendLine(_phaseNoiseOptLabel + "," + pnBand);
			sb.AppendLine(_sweptIfGainLabel + "," + _metaData._spectrumMetaData.sweptIfGain.ToString());
			// This is needed for old files.
			string autorange;
			// Auto is written as 'Autorange', which the reader maps back to Auto. Other gains are
			// written by enum name.
			if (_metaData._spectrumMetaData.fftIfGain == FftIfGainUI.Auto)
			{
				autorange = "Autorange";
			}
			else
			{
				autorange = _metaData._spectrumMetaData.fftIfGain.ToString();
			}
			sb.AppendLine(_fftIfGainLabel + "," + autorange);
			sb.AppendLine(_inputCouplingLabel + "," + _metaData._spectrumMetaData.inputCoupling.ToString());
			sb.AppendLine(_fftWidthLabel + "," + _metaData._spectrumMetaData.fftWidth.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_extFreqRefLabel + "," + _metaData._spectrumMetaData.extRefFreq.ToString(CultureInfo.InvariantCulture));

			// This is needed for old files.
			string inputType;
			string rfCalValue;
			// The input setting is split over the 'Input' and 'RF Calibrator' lines. Only
			// ExternalMixing writes 'Ext Mix'. The calibrator inputs write RF with their
			// calibrator tag, and every remaining value writes RF and Off.
			switch(_metaData._spectrumMetaData.signalInput)
			{
				case RFSignalInput.Fp322pt5MHzComb:
					inputType = "RF";
					rfCalValue = "Comb";
					break;
				case RFSignalInput.Fp4800MHzCW:
					inputType = "RF";
					rfCalValue = "4800M";
					break;
				case RFSignalInput.Fp50MHzCW:
					inputType = "RF";
					rfCalValue = "50M";
					break;
				case RFSignalInput.FpExternalIF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.FpMainRF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.FpPreselectedMainRF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.ExternalMixing:
					inputType = "Ext Mix";
					rfCalValue = "Off";
					break;
				default:
					inputType = "RF";
					rfCalValue = "Off";
					break;
			}			
			sb.AppendLine(_signalInputLabel + "," + inputType);
			sb.AppendLine(_rfCalLabel + "," + rfCalValue);
			sb.AppendLine(_attenLabel + "," + _metaData._spectrumMetaData.atten.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_rflOffsetLabel + "," + _metaData._spectrumMetaData.rflOffset.ToString(CultureInfo.InvariantCulture));
			sb.AppendLine(_extAmpGainLabel + "," + _metaData._spectrumMetaData.extAmpGain.ToString(CultureInfo.InvariantCulture));

			return sb.ToString();
		}

		/// <summary>
		/// Builds in memory the full text that Write sends to disk, in the same order. That is the
		/// four header lines, Segment, the common settings, trace type, detector, trace math, trace
		/// names, the x and y units, and then the data block of trace 0 without times.
		/// </summary>
		public string ToResultString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine(_header.DataHeaderLine1);
			sb.AppendLine(_header.DataHeaderLine2);
			sb.AppendLine(_header.DataHeaderLine3);
			sb.AppendLine(_header.DataHeaderLine4);
			sb.AppendLine(_segmentLabel + "," + _metaData._segment);
			sb.Append(ToStringCommonParams());
			sb.AppendLine(_traceTypeLabel + "," + _metaData._traceType.ToString());
			// This is needed for old files.
			string detector;
			// Rosenfell and Pit are written as Normal and NegPeak. LoadMetaDataFromFile reverses
			// both.
			switch(_metaData._spectrumMetaData.detector)
			{
				case BriroDor.Types.Detector.Rosenfell:
					detector = "Normal";
					break;
				case BriroDor.Types.Detector.Pit:
					detector = "NegPeak";
					break;
				default:
					detector = _metaData._spectrumMetaData.detector.ToString();
					break;
			}			
			sb.AppendLine(_detectorLabel + "," + detector);
			sb.AppendLine(_TraceMathLabel + "," + _metaData._math.ToString());
			sb.AppendLine(_TraceMathOp1Label + "," + _metaData._mathOper1.ToString());
			sb.AppendLine(_TraceMathOp2Label + "," + _metaData._mathOper2.ToString());
			sb.AppendLine(_TraceMathOffsetLabel + "," + _metaData._mathOffset.ToString(CultureInfo.InvariantCulture));
			// All names share one line after the label, but the reader keeps only the first.
			StringBuilder sbTrNms = new StringBuilder(_traceLabel);
			for (int i = 0; i < _metaData._traceName.Length; i++)
			{
				sbTrNms.Append("," + _metaData._traceName[i]);
			}
			sb.AppendLine(sbTrNms.ToString());
			sb.AppendLine(_xUnitsLabel + "," + _metaData._xUnit);
			// This is needed for old files.
			string amplitudeUnit;
			// Short unit text that LoadMetaDataFromFile reverses. Units without a case are written
			// by enum name.
			switch(_metaData._yUnit)
			{
				case AntennaAmplitudeUnit.DecibelMilliwatt:
					amplitudeUnit = "dBm";
					break;
				case AntennaAmplitudeUnit.DecibelMillivolt:
					amplitudeUnit = "dBmV";
					break;
				case AntennaAmplitudeUnit.DecibelMilliampere:
					amplitudeUnit = "dBmA";
					break;
				case AntennaAmplitudeUnit.Ampere:
					amplitudeUnit = "A";
					break;
				case AntennaAmplitudeUnit.DecibelMicrovolt:
					amplitudeUnit = "dBuV";
					break;
				case AntennaAmplitudeUnit.DecibelMicrowatt:
					amplitudeUnit = "dBuW";
					break;
				case AntennaAmplitudeUnit.DecibelPicowatt:
					amplitudeUnit = "dBpW";
					break;
				case AntennaAmplitudeUnit.DecibelMicroampere:
					amplitudeUnit = "dBuA";
					break;
				case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter:
					amplitudeUnit = "dBuV/m";
					break;
				case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
					amplitudeUnit = "dBuA/m";
					break;
				case AntennaAmplitudeUnit.DecibelPicotesla:
					amplitudeUnit = "dBpT";
					break;
				case AntennaAmplitudeUnit.DecibelGauss:
					amplitudeUnit = "dBG";
					break;
				case AntennaAmplitudeUnit.Decibel:
					amplitudeUnit = "dB";
					break;
				default:
					amplitudeUnit = _metaData._yUnit.ToString();
					break;
			}			
			sb.AppendLine(_yUnitsLabel + "," + amplitudeUnit);
			sb.Append(ToStringData(0, false));
			return sb.ToString();
		}

		/// <summary>
		/// Writes everything before the data block, in the same line order as ToResultString. It is
		/// virtual so derived file types can add or change lines.
		/// </summary>
		protected virtual void WritePreData(StreamWriter sw)
		{
			WriteHeader(sw);
			sw.WriteLine(_segmentLabel + "," + _metaData._segment);
			WriteCommonParams(sw);
			sw.WriteLine(_traceTypeLabel + "," + _metaData._traceType.ToString());
			// This is needed for old files.
			string detector;
			switch(_metaData._spectrumMetaData.detector)
			{
				case BriroDor.Types.Detector.Rosenfell:
					detector = "Normal";
					break;
				case BriroDor.Types.Detector.Pit:
					detector = "NegPeak";
					break;
				default:
					detector = _metaData._spectrumMetaData.detector.ToString();
					break;
			}			
			sw.WriteLine(_detectorLabel + "," + detector);
			sw.WriteLine(_TraceMathLabel + "," + _metaData._math.ToString());
			sw.WriteLine(_TraceMathOp1Label + "," + _metaData._mathOper1.ToString());
			sw.WriteLine(_TraceMathOp2Label + "," + _metaData._mathOper2.ToString());
			sw.WriteLine(_TraceMathOffsetLabel + "," + _metaData._mathOffset.ToString(CultureInfo.InvariantCulture));
			StringBuilder sb = new StringBuilder(_traceLabel);
			for (int i = 0; i < _metaData._traceName.Length; i++)
			{
				sb.Append("," + _metaData._traceName[i]);
			}
			sw.WriteLine(sb.ToString());
			sw.WriteLine(_xUnitsLabel + "," + _metaData._xUnit);
			// The y unit line ends the metadata block. WriteData's DATA line comes straight after
			// it.
			WriteXYAxisUnits(sw);
		}

		/// <summary>
		/// Stream counterpart of ToStringData, with the same DATA line, column choice and number
		/// formatting. It is virtual so derived types can change the data layout.
		/// </summary>
		protected virtual void WriteData(StreamWriter sw, int historicalTraceNum, bool includeTimeOfData)
		{
			StringBuilder sbLine;
			StringBuilder sbHead = new StringBuilder("DATA");
			if (historicalTraceNum > 0)
				sbHead.Append(historicalTraceNum.ToString());
			if (includeTimeOfData)
				sbHead.Append("," + _dataStartTimes[historicalTraceNum].ToString(CultureInfo.InvariantCulture));

			sw.WriteLine(sbHead.ToString());

			int iCol0 = 0;
			int cols = 1;
			if (historicalTraceNum > 0)
			{
				iCol0 = historicalTraceNum;
				cols = historicalTraceNum + 1;
			}
			else if(_header.DataHeaderLine1 == "AllTrace")
			{
				cols = _yData.GetLength(0);
			}
			// Exactly _xLength rows are written. When _xLength is 0, only the DATA line appears.
			for (int i = 0; i < _xLength; ++i)
			{
				sbLine = new StringBuilder(_xData[i].ToString(CultureInfo.InvariantCulture));
				for (int iCol = iCol0; iCol < cols; ++iCol)
				{
					sbLine.Append("," + DataExportSerializerBase.ConvertDoubleToScpiEquivalent(_yData[iCol][i]));
				}
				sw.WriteLine(sbLine.ToString());
			}
		}

		protected void WriteHeader(StreamWriter sw)
		{
			sw.WriteLine(_header.DataHeaderLine1);
			sw.WriteLine(_header.DataHeaderLine2);
			sw.WriteLine(_header.DataHeaderLine3);
			sw.WriteLine(_header.DataHeaderLine4);
		}
		
		protected void WriteCommonParams(StreamWriter sw)
		{
			// Must stay in step with ToStringCommonParams, line for line, so that Write and
			// ToResultString produce the same text.
			sw.WriteLine(_pointsLabel + "," + _metaData._points);
			// A non-empty alternate label replaces 'Sweep Time' on this line only. The value is
			// still the sweep time.
			if (_stAlternateLabel == "")		//compatibility issues
				sw.WriteLine(_sweepTimeLabel + "," + _metaData._spectrumMetaData.sweepTime.ToString(CultureInfo.InvariantCulture));
			else
			{
				sw.WriteLine(_stAlternateLabel + "," + _metaData._spectrumMetaData.sweepTime.ToString(CultureInfo.InvariantCulture));
			}
			sw.WriteLine(_startLabel + "," + _metaData._spectrumMetaData.startFreq.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_stopLabel + "," + _metaData._spectrumMetaData.stopFreq.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_averCountLabel + "," + _metaData._averCount);
			// This is needed for old files.
			string aver;
			// LogPower and Power get their legacy suffixes, and any other average type is written
			// as Voltage.
			switch(_metaData._spectrumMetaData.averType)
			{
				case AverageType.LogPower:
					aver = AverageType.LogPower.ToString() + "(Video)";
					break;
				case AverageType.Power:
					aver = AverageType.Power.ToString() + "(RMS)";
					break;
				default:
					aver = AverageType.Voltage.ToString();
					break;
			}			
			sw.WriteLine(_averTypeLabel + "," + aver);
			sw.WriteLine(_rbwLabel + "," + _metaData._spectrumMetaData.rbw.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_rbwFilterTypeLabel + "," + _metaData._spectrumMetaData.rbwShape.ToString());
			// This is needed for old files.
			string filterType;
			// The older 3dB and 6dB spellings are kept, and the reader converts them back.
			switch(_metaData._spectrumMetaData.rbwFilterBW)
			{
				case RbwFilterBw.ThreeDB:
					filterType = "3dB";
					break;
				case RbwFilterBw.SixDB:
					filterType = "6dB";
					break;
				default:
					filterType = _metaData._spectrumMetaData.rbwFilterBW.ToString();
					break;
			}
			sw.WriteLine(_rbwFilterBWLabel + "," + filterType);
			sw.WriteLine(_vbwLabel + "," + _metaData._spectrumMetaData.vbw.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_sweepTypeLabel + "," + _metaData._spectrumMetaData.sweepType.ToString());
			sw.WriteLine(_xscaleTypeLabel + "," + _metaData._spectrumMetaData.xscaleType.ToString());
			string state;
			// The boolean is written as Off or On.
			if (_metaData._spectrumMetaData.preampState == false)
			{
				state = "Off";
			}
			else
			{
				state = "On";
			} 
			sw.WriteLine(_preampStateLabel + "," + state);
			sw.WriteLine(_preampBandLabel + "," + _metaData._spectrumMetaData.preampBand.ToString());
			// This is needed for old files.
			string trigSource;
			// Same legacy trigger names as in ToStringCommonParams, reversed by the reader.
			switch(_metaData._spectrumMetaData.triggerSource)
			{
				case TriggerSource.Period:
					trigSource = "Periodic";
					break;
				case TriggerSource.ExtFront:
					trigSource = "Ext2";
					break;
				case TriggerSource.ExtRear:
					trigSource = "Ext1";
					break;
				case TriggerSource.IfVideo:
					trigSource = "TV";
					break;
				default:
					trigSource = _metaData._spectrumMetaData.triggerSource.ToString();
					break;
			}			
			sw.WriteLine(_triggerSourceLabel + "," + trigSource);
			sw.WriteLine(_triggerLevelLabel + "," + _metaData._spectrumMetaData.triggerLevel.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_triggerSlopeLabel + "," + _metaData._spectrumMetaData.triggerSlope.ToString());
			sw.WriteLine(_triggerDelayLabel + "," + _metaData._spectrumMetaData.triggerDelay.ToString(CultureInfo.InvariantCulture));
			// This is needed for old files.
			string pnBand;
			// FastTune, BestWide and BestCloseIn are written as Fast, Narrow and Wide.
			switch(_metaData._spectrumMetaData.phaseNoiseOpt)
			{
				case PhaseNoiseOpt.FastTune:
					pnBand = "Fast";
					break;
				case PhaseNoiseOpt.BestWide:
					pnBand = "Narrow";
					break;
				case PhaseNoiseOpt.BestCloseIn:
					pnBand = "Wide";
					break;
				default:
					pnBand = _metaData._spectrumMetaData.phaseNoiseOpt.ToString();
					break;
			}			
			sw.WriteLine(_phaseNoiseOptLabel + "," + pnBand);
			sw.WriteLine(_sweptIfGainLabel + "," + _metaData._spectrumMetaData.sweptIfGain.ToString());
			// This is needed for old files.
			string autorange;
			// Auto is written as 'Autorange'. The reader maps it back.
			if (_metaData._spectrumMetaData.fftIfGain == FftIfGainUI.Auto)
			{
				autorange = "Autorange";
			}
			else
			{
				autorange = _metaData._spectrumMetaData.fftIfGain.ToString();
			}
			sw.WriteLine(_fftIfGainLabel + "," + autorange);
			sw.WriteLine(_inputCouplingLabel + "," + _metaData._spectrumMetaData.inputCoupling.ToString());
			sw.WriteLine(_fftWidthLabel + "," + _metaData._spectrumMetaData.fftWidth.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_extFreqRefLabel + "," + _metaData._spectrumMetaData.extRefFreq.ToString(CultureInfo.InvariantCulture));

			//this is written to set rf cal state and so that we can use this state when reading from file
			//to set the rf input state
			string inputType;
			string rfCalValue;
			// ExternalMixing writes 'Input,Ext Mix' and 'RF Calibrator,Off', which the reader
			// turns into FpExternalIF. FpMainRF writes 'Input,RF' and 'RF Calibrator,Off', read
			// back as FpMainRF. The 50 MHz calibrator writes 'RF Calibrator,50M', read back as
			// Fp50MHzCW.
			switch(_metaData._spectrumMetaData.signalInput)
			{
				case RFSignalInput.Fp322pt5MHzComb:
					inputType = "RF";
					rfCalValue = "Comb";
					break;
				case RFSignalInput.Fp4800MHzCW:
					inputType = "RF";
					rfCalValue = "4800M";
					break;
				case RFSignalInput.Fp50MHzCW:
					inputType = "RF";
					rfCalValue = "50M";
					break;
				case RFSignalInput.FpExternalIF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.FpMainRF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.FpPreselectedMainRF:
					inputType = "RF";
					rfCalValue = "Off";
					break;
				case RFSignalInput.ExternalMixing:
					inputType = "Ext Mix";
					rfCalValue = "Off";
					break;
				default:
					inputType = "RF";
					rfCalValue = "Off";
					break;
			}
			sw.WriteLine(_signalInputLabel + "," + inputType);
			sw.WriteLine(_rfCalLabel + "," + rfCalValue);
			
			sw.WriteLine(_attenLabel + "," + _metaData._spectrumMetaData.atten.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_rflOffsetLabel + "," + _metaData._spectrumMetaData.rflOffset.ToString(CultureInfo.InvariantCulture));
			sw.WriteLine(_extAmpGainLabel + "," + _metaData._spectrumMetaData.extAmpGain.ToString(CultureInfo.InvariantCulture));
		}
		
		protected void WriteXYAxisUnits(StreamWriter sw)
		{
			// This is needed for old files.
			string amplitudeUnit;
			// The same unit table as ToResultString. Both must keep matching the reverse table in
			// LoadMetaDataFromFile.
			switch(_metaData._yUnit)
			{
				case AntennaAmplitudeUnit.DecibelMilliwatt:
					amplitudeUnit = "dBm";
					break;
				case AntennaAmplitudeUnit.DecibelMillivolt:
					amplitudeUnit = "dBmV";
					break;
				case AntennaAmplitudeUnit.DecibelMilliampere:
					amplitudeUnit = "dBmA";
					break;
				case AntennaAmplitudeUnit.Ampere:
					amplitudeUnit = "A";
					break;
				case AntennaAmplitudeUnit.DecibelMicrovolt:
					amplitudeUnit = "dBuV";
					break;
				case AntennaAmplitudeUnit.DecibelMicrowatt:
					amplitudeUnit = "dBuW";
					break;
				case AntennaAmplitudeUnit.DecibelPicowatt:
					amplitudeUnit = "dBpW";
					break;
				case AntennaAmplitudeUnit.DecibelMicroampere:
					amplitudeUnit = "dBuA";
					break;
				case AntennaAmplitudeUnit.DecibelMicrovoltPerMeter:
					amplitudeUnit = "dBuV/m";
					break;
				case AntennaAmplitudeUnit.DecibelMicroamperePerMeter:
					amplitudeUnit = "dBuA/m";
					break;
				case AntennaAmplitudeUnit.DecibelPicotesla:
					amplitudeUnit = "dBpT";
					break;
				case AntennaAmplitudeUnit.DecibelGauss:
					amplitudeUnit = "dBG";
					break;
				case AntennaAmplitudeUnit.Decibel:
					amplitudeUnit = "dB";
					break;
				default:
					amplitudeUnit = _metaData._yUnit.ToString();
					break;
			}			
			sw.WriteLine(_yUnitsLabel + "," + amplitudeUnit);
		}

		protected void WriteSpectrogramTime(StreamWriter sw)
		{
			// _dataInitialStartTime is taken as a DateTime tick count. The resulting DateTime has
			// unspecified kind, which ToLocalTime treats as UTC before shifting to local time. The
			// stamp runs from a four-digit year through month, day, hour, minute and second to
			// three-digit milliseconds, with no separators.
			DateTime startTime = new DateTime(_dataInitialStartTime);
			DateTime localDT = startTime.ToLocalTime();
			sw.WriteLine(_dataInitialStartTimeLabel + "," + localDT.ToString("yyyyMMddHHmmssfff"));
		}
		#endregion
	
		#region loading
		/// <summary>
		/// Reads a single-trace file back into _header, _metaData, _xData and _yData. Every failure
		/// posts a message through IMessageService and returns false: a missing file, an empty
		/// file, a first line without 'Trace', a SA_BINARY tag, or any exception while parsing.
		/// Incomplete metadata is reported but does not stop the load.
		/// </summary>
		public bool LoadFromFile(string filename, int numTraces)
		{
			try
			{
				if (false == File.Exists(filename))
				{
					IMessageService myService
						= InstrumentServiceProvider.GetService<IMessageService>();
					myService.PostErrorMsg
						(ScpiStatusNumber.SCPI_FILE_FILENAME_NOT_FOUND, filename);
					return false;
				}

				FileInfo info = new FileInfo(filename);
				if (info.Length == 0)
				{
					IMessageService myService
						= InstrumentServiceProvider.GetService<IMessageService>();
					myService.PostErrorMsg
						(ScpiStatusNumber.SCPI_MEMORY,
							ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.InputFileEmpty),
							ResourceCatalog.files.Common.CommonResources.InputFileEmpty,
							new object[] {filename});
					return false;
				}

				StreamReader sr = new StreamReader(filename);
				string inputTag = sr.ReadLine();
				// The first line must start or end with 'Trace'. It is then trimmed of trailing
				// commas and periods, and it must be the exact name of a DataFileType member,
				// because Enum.Parse throws otherwise and the catch reports it.
				if (!inputTag.EndsWith("Trace") && !inputTag.StartsWith("Trace"))
				{
					IMessageService myService	= InstrumentServiceProvider.GetService<IMessageService>();
					myService.PostErrorMsg(ScpiStatusNumber.SCPI_MEMORY,
							ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.InputFileWrongSegmentationLabel),
							ResourceCatalog.files.Common.CommonResources.InputFileWrongSegmentationLabel,
							new object[] {filename});
					return false;
				}
				inputTag = CheckTrimSymbols(inputTag);
				DataFileType dataFileType = (DataFileType)Enum.Parse(typeof(DataFileType), inputTag);
                // SA_BINARY files are refused here with their own message, before any header or
                // metadata field is changed.
                if (dataFileType == DataFileType.SA_BINARY)
                {
                    IMessageService myService = InstrumentServiceProvider.GetService<IMessageService>();
                    myService.PostErrorMsg(ScpiStatusNumber.SCPI_MEMORY,
                            ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.BadSegFileWarpedLabel),
                            ResourceCatalog.files.Common.CommonResources.BadSegFileWarpedLabel,
                            new object[0]);
                    return false;
                }

				// The rows are read as one y column. numTraces is set to 1 whatever the caller
				// passed, and the trace-name and y arrays are sized from it.
				numTraces = 1;

				_metaData._traceName = new string[numTraces];
				inputTag = sr.ReadLine();
				_header.DataHeaderLine2 = CheckTrimSymbols(inputTag);	
				inputTag = sr.ReadLine();
				_header.DataHeaderLine3 = CheckTrimSymbols(inputTag);
                inputTag = sr.ReadLine();
                _header.DataHeaderLine4 = CheckTrimSymbols(inputTag);

				string[] lineOfMetaData;
				// metaData = "Segment", "Points", ...
				bool[] metaDataLoaded = new bool[numberOfMetaData];		// 39 false's. columns of metaDataReceived

				for (int i = 0; i < metaDataLoaded.Length; i++)
				{
					metaDataLoaded[i] = false;
				}

				// Settings lines are consumed until one whose first field is exactly 'DATA'. A
				// 'DATA,time' line also ends the loop, but a 'DATA3' line does not. A file without
				// a DATA line runs into end of stream and fails in ReadALineOfMetaData.
				lineOfMetaData = ReadALineOfMetaData(sr);		// string "like", "like this, tho."
				int loaded;
				while( lineOfMetaData[0] != "DATA")
				{
					// Each returned index sets its flag. A repeated label sets the same flag
					// again, and the last value read wins.
					loaded = LoadMetaDataFromFile(lineOfMetaData);
					metaDataLoaded[loaded] = true;
					lineOfMetaData = ReadALineOfMetaData(sr);
				}

				// j stops at the first unset flag. j equal to the array length means all 39
				// indices were seen.
				int j = 0;
				for (; j < metaDataLoaded.Length; j++)
				{
					if (!metaDataLoaded[j])
						break;
				}

				// Missing metadata only posts a message. The load goes on, and any setting that
				// was absent keeps its earlier value.
				if (j < metaDataLoaded.Length)
				{
					IMessageService myService	= InstrumentServiceProvider.GetService<IMessageService>();
					myService.PostErrorMsg(ScpiStatusNumber.SCPI_MEMORY,
							ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.IncompleteMetaData),
							ResourceCatalog.files.Common.CommonResources.IncompleteMetaData,
							new object[] {filename});
				}

				// Load the data
				_xData = new double[_metaData._points];
				// Both arrays are sized from 'Number of Points', so that line has to appear before
				// DATA for the rows to be read.
				_yData = new double[numTraces][];
				for (int n = 0; n < numTraces; n++)		// set up dimension of (multiple) yData trace(s)
				{
					_yData[n] = new double[_metaData._points];
				}

				string[] data;
				// Exactly _points rows are read, with x from field 0 and y from field 1. A short
				// row, non-numeric text or an early end of file throws and is reported by the
				// catch. Fields beyond the y column are ignored.
				for (int i = 0; i < _metaData._points; ++i)					// for each datapoint in each trace
				{
					inputTag = sr.ReadLine();
					data = inputTag.Split(',');

					_xData[i] = Convert.ToDouble(data[0], CultureInfo.InvariantCulture);
					for (int nTrace = 0; nTrace < numTraces; nTrace ++)		// # of traces
					{
						_yData[nTrace][i] = Convert.ToDouble(data[nTrace+1], CultureInfo.InvariantCulture);
					}
				}

				sr.Close();
			}
			catch 
			{
				// report the or any parsing error.
				IMessageService myService
					= InstrumentServiceProvider.GetService<IMessageService>();
				// Any exception, including ones from Enum.Parse or Convert, ends here and returns
				// false after a generic memory error that names the file. Fields assigned before
				// the failure keep their new values.
				myService.PostErrorMsg
					(ScpiStatusNumber.SCPI_MEMORY, filename);

				return false;
			}
			

			return true;
		}
		
		
		/// <summary>
		/// Removes every trailing comma and period once the line ends with either one, so
		/// 'Title,,.' becomes 'Title'. A line that ends otherwise is returned unchanged. A null
		/// line throws, and LoadFromFile's catch reports it.
		/// </summary>
		private string CheckTrimSymbols(string line)
		{
			// special case, end of files (auto add a comma) 
			if(line.EndsWith(",") || line.EndsWith("."))
			{
				char[] charsToRemove = new char[] { ',', '.' };
				line = line.TrimEnd(charsToRemove);
			}
			return line;
		}
		#endregion
    }
}
