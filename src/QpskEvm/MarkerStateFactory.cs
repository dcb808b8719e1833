/*
 * Builds and configures the QPSK EVM marker parameters on top of CommonMarkerStateFactory. The
 * constructor stores the marker count and SCPI node name, creates the extra parameter arrays in
 * InitializeDataObjects, then configures them in Initialize. Initialize must run second because it
 * writes to those arrays and to the base-created m_markerXArray. It sets chip-based stepping and
 * suffixes, per-marker keys and defaults, and binds SCPI command paths built from the node name
 * and the marker count.
 */
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Application;


namespace BriroDor.Measurements.QpskEvm
{
	#region MarkerStateFactory
	/// <summary>
	/// The MarkerStateFactory creates state factories in the markers to store and control its states.
	/// The measurement uses this to store its states.
	/// </summary>
	[DesignerCategory("")]
	public class MarkerStateFactory : CommonMarkerStateFactory
	{
		private readonly int _numOfMarker;
		private IBooleanParameterArray _continuousPeakSearch;
		private IDoubleParameterArray _markerXChipArray;
        private readonly string _scpiName;
	    public MarkerStateFactory(string scpiMeasNode, int markerCount, Type markerYType, Type markerXType, Enum markerTraceDefaultValue, MarkerDataHandlerQpskEvm dataHandler) :
			base(scpiMeasNode, markerCount, markerYType, markerXType, markerTraceDefaultValue, dataHandler)
		{
			// The marker count sizes every configuration loop and is embedded in each SCPI path
			// below.
			_numOfMarker = markerCount;
		    _scpiName = scpiMeasNode;
            // Order matters: the arrays must exist before Initialize dereferences them, or it
            // would throw a NullReferenceException.
            InitializeDataObjects(dataHandler);
			Initialize();
		}

		#region private functions
		private void Initialize()
		{
			// X parameters provided by the base class step by one on both knob and key press and
			// show their value in chips.
			for (int i = 0; i < _numOfMarker; ++i)
			{
				((INumericParameter)m_markerXArray[i]).RpgProvider = new ConstantStepProvider(1.0);
				((INumericParameter)m_markerXArray[i]).StepProvider = new ConstantStepProvider(1.0);
				((INumericParameter) m_markerXArray[i]).FormattedValueSuffix = "chips";
			}

			// The chip array steps by 10 on key press but by 1 on the knob. NaN is allowed so that
			// a marker can hold no position.
			for (int i = 0; i < _numOfMarker; ++i)
			{
				_markerXChipArray[i].Key = GetMarkerParamElementKey(i);
				_markerXChipArray[i].DisplayName = GetNormalMarkerDisplayName(i);
				_markerXChipArray[i].NanAllowed = true;
				_markerXChipArray[i].DefaultValue = 0;
				_markerXChipArray[i].Accuracy = AccuracyFactory.Fixed(0);
				_markerXChipArray[i].FormatString = "{0:F4}";
                _markerXChipArray[i].AllowReentrantCalls = true;
                ((INumericParameter)_markerXChipArray[i]).RpgProvider = new ConstantStepProvider(1.0);
                ((INumericParameter)_markerXChipArray[i]).StepProvider = new ConstantStepProvider(10.0);
                ((INumericParameter)_markerXChipArray[i]).FormattedValueSuffix = "chips";
            }

            // The chip parameters are bound under the CALCulate marker path, with the marker count
            // placed in angle brackets.
            SetScpiCommand(_markerXChipArray,
		            ("CALCulate:" + _scpiName + ":MARKer<" + _numOfMarker + ">:CHIP"), false);

            // InitializeDataObjects only creates these arrays, so their keys and sizes are set
            // here. Each element then starts at 0 for absolute X and false for continuous peak
            // search.
            m_markerAbsXArray.Key = "MarkerAbsX";
			m_markerAbsXArray.Size = _numOfMarker;
			_continuousPeakSearch.Key = "ContinuousPeakSearch";
			_continuousPeakSearch.DefaultValue = false;
			_continuousPeakSearch.Size = _numOfMarker;
			for (int i = 0; i < _numOfMarker; ++i)
			{
				_continuousPeakSearch[i].DefaultValue = false;
				_continuousPeakSearch[i].Value = false;
				m_markerAbsXArray[i].DefaultValue = 0;
				m_markerAbsXArray[i].Value = 0;
				m_markerAbsXArray[i].NanAllowed = true;
			}

			SetupScpiCommands();
		}

		private void InitializeDataObjects(MarkerDataHandlerQpskEvm dataHandler)
		{
			m_markerAbsXArray = new DoubleParameterArray();

			_continuousPeakSearch = new BooleanParameterArray();
			// The chip array is built around the data handler's GetMarkerScpiXChip callback, is
			// sized to the marker count and uses the default save/recall behaviour.
			_markerXChipArray = new ExtendedDoubleParameterArray(dataHandler.GetMarkerScpiXChip)
			{
				Key = "MarkerChip",
				Size = _numOfMarker,
				DefaultValue = 0.0,
				SaveRecallType = SaveRecallType.Default
			};
		}

		private void SetupScpiCommands()
		{
			string scpiCmd = ":CALCulate:" + _scpiName + ":MARKer<" + _numOfMarker + ">";
			// Absolute X is bound under a DIAGnostic path, while continuous peak search uses the
			// CALCulate marker path with an optional STATe node.
			SetScpiCommand(m_markerAbsXArray, ":DIAGnostic:" + _scpiName + ":MARKer<" + _numOfMarker + ">:ABS", false);
            SetScpiCommand(_continuousPeakSearch, scpiCmd + ":CPEak[:STATe]", false);
		}
		#endregion
	}
	#endregion
}
