/*
 * Applies a fixed window layout when the measurement's view selection changes. For each of six
 * windows it writes a trace data type and a trace format, and it resets scales through
 * DDemodScaleUtils. The first change after a view switch runs only when the active view is not a
 * user view. It raises the IsDefaultViewSwitch flag and defers dependency resolution. It then runs
 * the trace preset and the scale preset for the selected view, resolves dependencies, and clears
 * the flag. Each trace preset writes the same values to two places: the indexed parameter arrays
 * and the WindowTraceTypes dictionary.
 */
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.MacUtilities;
using BriroDor.UI;
using BriroDor.Vsa.UI;
using BriroDor.GpsaTypes;
using BriroDor.Measurements;


namespace BriroDor.Measurements.DDemod
{
	/// <summary>
	/// Every preset in this class assumes exactly six windows. Both parameter arrays need at least
	/// six elements, and the dictionary needs keys 1 through 6.
	/// </summary>
	class DDemodWpfViewSwitchDepInfo : WpfSimpleViewSwitchDepInfo
	{
		/// <summary>
		/// Per-window trace data selection and trace format, read from the dictionary entries
		/// WindowResultSelection and WindowResultFormat. They are indexed from zero, so window n is
		/// element n - 1.
		/// </summary>
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _winTraceFormat;

		/// <summary>
		/// The selected view, cast to DDemodView in FirstChange to choose which preset runs.
		/// </summary>
		private IEnumParameter _view;
		/// <summary>
		/// Set true for the duration of a default-layout switch and false after it, so code reading
		/// this parameter can tell preset writes from user edits.
		/// </summary>
		private IBooleanParameter _isDefaultViewSwitch;

		/// <summary>
		/// The same window data and format settings as the parameter arrays, but keyed by window
		/// number starting at 1. Every preset updates these entries alongside the arrays, so the
		/// two stores stay in step.
		/// </summary>
		Dictionary<int, WindowTraceType> _winTraceTypes;

        #region Construction

		/// <summary>
		/// Each lookup uses an `as` cast, so a missing key or a value of another type leaves the
		/// field null. That only surfaces later, as an exception the first time FirstChange or a
		/// preset uses the field.
		/// </summary>
		public DDemodWpfViewSwitchDepInfo(IDataDictionary dict, string[] superiors) : base(dict, superiors)
		{
			_winTraceData = dict["WindowResultSelection"] as IEnumParameterArray;
			_winTraceFormat = dict["WindowResultFormat"] as IEnumParameterArray;

			_winTraceTypes = dict["WindowTraceTypes"] as Dictionary<int, WindowTraceType>;
			_isDefaultViewSwitch = dict["IsDefaultViewSwitch"] as IBooleanParameter;

			_view = dict["View"] as IEnumParameter;
		}

		#endregion

		/// <summary>
		/// Runs after the base class has handled the first change. The flag is raised before
		/// dependency resolution is deferred, and resolution runs before the flag is lowered.
		/// Anything that reacts to the trace and scale writes therefore still sees the flag as
		/// true.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();

			// A user view keeps its own window layout. The early return comes before any flag or
			// resolver call, so nothing here changes for user views.
			if (IsActiveViewAUserView())
				return;

			// To tell everyone that we're in the middle of switching between default view settings
			_isDefaultViewSwitch.Value = true;
			
			// Temporarily force dependencies to always be recalculated
			_dependencyResolver.DeferResolve();

			// Each case writes the trace layout first and then the scales for the same view. Both
			// run while resolution is deferred.
			switch ((DDemodView)_view.Value)
			{
				// Any view value without its own case, including one outside the enum, gets the
				// Normal layout.
				default:
				case DDemodView.Normal:
					PresetNormalViewTrace();
					DDemodScaleUtils.PresetNormalViewScales(_data);
					break;
				case DDemodView.DemodTrace:
					PresetDemodTraceViewTrace();
					DDemodScaleUtils.PresetDemodTraceViewScales(_data);
					break;
				case DDemodView.DemodError:
					PresetDemodErrorViewTrace();
					DDemodScaleUtils.PresetDemodErrorViewScales(_data);
					break;
				case DDemodView.Decode:
					PresetDecodeViewTrace();
					DDemodScaleUtils.PresetDecodeViewScales(_data);
					break;
				case DDemodView.NumericResults:
					PresetNumericResultViewTrace();
					DDemodScaleUtils.PresetNumericResultViewScales(_data);
					break;
			}

			// Return dependencies being calculated as needed
			_dependencyResolver.Resolve();

			// To tell everyone that we're done switching between default view settings
			_isDefaultViewSwitch.Value = false;
			
		}

        /// <summary>
        /// Normal view layout, window by window: 1 is IqMeasTime as IQ, 2 is RawMainTime as LogMag,
        /// 3 is Spectrum as LogMag, 4 is DemodResults with format None, and 5 and 6 are empty.
        /// </summary>
        private void PresetNormalViewTrace()
		{
			// The array index is written as window number minus one. For example, window 3 is
			// _winTraceData[2] here but _winTraceTypes[3] below.
			_winTraceData[1 - 1].Value = TraceDataType.IqMeasTime;
			_winTraceData[2 - 1].Value = TraceDataType.RawMainTime;
			_winTraceData[3 - 1].Value = TraceDataType.Spectrum;
			_winTraceData[4 - 1].Value = TraceDataType.DemodResults;
			_winTraceData[5 - 1].Value = TraceDataType.NoData;
			_winTraceData[6 - 1].Value = TraceDataType.NoData;

			_winTraceFormat[1 - 1].Value = TraceFormatType.IQ;
			_winTraceFormat[2 - 1].Value = TraceFormatType.LogMag;
			_winTraceFormat[3 - 1].Value = TraceFormatType.LogMag;
			_winTraceFormat[4 - 1].Value = TraceFormatType.None;
			_winTraceFormat[5 - 1].Value = TraceFormatType.None;
			_winTraceFormat[6 - 1].Value = TraceFormatType.None;


            // These repeat the array values above under one-based keys. Changing a window's
            // setting in one block without the other leaves the two stores disagreeing.
            _winTraceTypes[1].TraceDataType = TraceDataType.IqMeasTime;
            _winTraceTypes[2].TraceDataType = TraceDataType.RawMainTime;
            _winTraceTypes[3].TraceDataType = TraceDataType.Spectrum;
            _winTraceTypes[4].TraceDataType = TraceDataType.DemodResults;
            _winTraceTypes[5].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[6].TraceDataType = TraceDataType.NoData;

            _winTraceTypes[1].TraceFormatType = TraceFormatType.IQ;
            _winTraceTypes[2].TraceFormatType = TraceFormatType.LogMag;
            _winTraceTypes[3].TraceFormatType = TraceFormatType.LogMag;
            _winTraceTypes[4].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[5].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[6].TraceFormatType = TraceFormatType.None;

		}

        /// <summary>
        /// Demod trace view: window 1 shows IqMeasSpectrum as LogMag and window 2 shows IqMeasTime
        /// as Real. Windows 3 to 6 get NoData with format None.
        /// </summary>
        private void PresetDemodTraceViewTrace()
		{
			_winTraceData[1 - 1].Value = TraceDataType.IqMeasSpectrum;
			_winTraceData[2 - 1].Value = TraceDataType.IqMeasTime;
			_winTraceData[3 - 1].Value = TraceDataType.NoData;
			_winTraceData[4 - 1].Value = TraceDataType.NoData;
			_winTraceData[5 - 1].Value = TraceDataType.NoData;
			_winTraceData[6 - 1].Value = TraceDataType.NoData;

			_winTraceFormat[1 - 1].Value = TraceFormatType.LogMag;
			_winTraceFormat[2 - 1].Value = TraceFormatType.Real;
			_winTraceFormat[3 - 1].Value = TraceFormatType.None;
			_winTraceFormat[4 - 1].Value = TraceFormatType.None;
			_winTraceFormat[5 - 1].Value = TraceFormatType.None;
			_winTraceFormat[6 - 1].Value = TraceFormatType.None;


            _winTraceTypes[1].TraceDataType = TraceDataType.IqMeasSpectrum;
            _winTraceTypes[2].TraceDataType = TraceDataType.IqMeasTime;
            _winTraceTypes[3].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[4].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[5].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[6].TraceDataType = TraceDataType.NoData;

            _winTraceTypes[1].TraceFormatType = TraceFormatType.LogMag;
            _winTraceTypes[2].TraceFormatType = TraceFormatType.Real;
            _winTraceTypes[3].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[4].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[5].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[6].TraceFormatType = TraceFormatType.None;
		}

        /// <summary>
        /// Demod error view: magnitude error and error vector time as LinMag in windows 1 and 3,
        /// phase error as WrapPhase in window 2, and DemodResults with format None in window 4.
        /// Windows 5 and 6 are cleared.
        /// </summary>
        private void PresetDemodErrorViewTrace()
		{
			_winTraceData[1 - 1].Value = TraceDataType.IqMagError;
			_winTraceData[2 - 1].Value = TraceDataType.IqPhaseError;
			_winTraceData[3 - 1].Value = TraceDataType.ErrorVectorTime;
			_winTraceData[4 - 1].Value = TraceDataType.DemodResults;
			_winTraceData[5 - 1].Value = TraceDataType.NoData;
			_winTraceData[6 - 1].Value = TraceDataType.NoData;

			_winTraceFormat[1 - 1].Value = TraceFormatType.LinMag;
			_winTraceFormat[2 - 1].Value = TraceFormatType.WrapPhase;
			_winTraceFormat[3 - 1].Value = TraceFormatType.LinMag;
			_winTraceFormat[4 - 1].Value = TraceFormatType.None;
			_winTraceFormat[5 - 1].Value = TraceFormatType.None;
			_winTraceFormat[6 - 1].Value = TraceFormatType.None;


            _winTraceTypes[1].TraceDataType = TraceDataType.IqMagError;
            _winTraceTypes[2].TraceDataType = TraceDataType.IqPhaseError;
            _winTraceTypes[3].TraceDataType = TraceDataType.ErrorVectorTime;
            _winTraceTypes[4].TraceDataType = TraceDataType.DemodResults;
            _winTraceTypes[5].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[6].TraceDataType = TraceDataType.NoData;

            _winTraceTypes[1].TraceFormatType = TraceFormatType.LinMag;
            _winTraceTypes[2].TraceFormatType = TraceFormatType.WrapPhase;
            _winTraceTypes[3].TraceFormatType = TraceFormatType.LinMag;
            _winTraceTypes[4].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[5].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[6].TraceFormatType = TraceFormatType.None;

		}

        /// <summary>
        /// Decode view: only window 1 holds data, DecodeResults. Every window, including window 1,
        /// gets format None.
        /// </summary>
        private void PresetDecodeViewTrace()
		{
			_winTraceData[1 - 1].Value = TraceDataType.DecodeResults;
			_winTraceData[2 - 1].Value = TraceDataType.NoData;
			_winTraceData[3 - 1].Value = TraceDataType.NoData;
			_winTraceData[4 - 1].Value = TraceDataType.NoData;
			_winTraceData[5 - 1].Value = TraceDataType.NoData;
			_winTraceData[6 - 1].Value = TraceDataType.NoData;

			_winTraceFormat[1 - 1].Value = TraceFormatType.None;
			_winTraceFormat[2 - 1].Value = TraceFormatType.None;
			_winTraceFormat[3 - 1].Value = TraceFormatType.None;
			_winTraceFormat[4 - 1].Value = TraceFormatType.None;
			_winTraceFormat[5 - 1].Value = TraceFormatType.None;
			_winTraceFormat[6 - 1].Value = TraceFormatType.None;


            _winTraceTypes[1].TraceDataType = TraceDataType.DecodeResults;
            _winTraceTypes[2].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[3].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[4].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[5].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[6].TraceDataType = TraceDataType.NoData;

            _winTraceTypes[1].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[2].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[3].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[4].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[5].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[6].TraceFormatType = TraceFormatType.None;
            
		}

        /// <summary>
        /// Numeric result view: DemodResults in window 1 and DemodBits in window 2, both with
        /// format None. Windows 3 to 6 hold NoData.
        /// </summary>
        private void PresetNumericResultViewTrace()
        {
            _winTraceData[1 - 1].Value = TraceDataType.DemodResults;
            _winTraceData[2 - 1].Value = TraceDataType.DemodBits;
            _winTraceData[3 - 1].Value = TraceDataType.NoData;
            _winTraceData[4 - 1].Value = TraceDataType.NoData;
            _winTraceData[5 - 1].Value = TraceDataType.NoData;
            _winTraceData[6 - 1].Value = TraceDataType.NoData;

            _winTraceFormat[1 - 1].Value = TraceFormatType.None;
            _winTraceFormat[2 - 1].Value = TraceFormatType.None;
            _winTraceFormat[3 - 1].Value = TraceFormatType.None;
            _winTraceFormat[4 - 1].Value = TraceFormatType.None;
            _winTraceFormat[5 - 1].Value = TraceFormatType.None;
            _winTraceFormat[6 - 1].Value = TraceFormatType.None;

            _winTraceTypes[1].TraceDataType = TraceDataType.DemodResults;
            _winTraceTypes[2].TraceDataType = TraceDataType.DemodBits;
            _winTraceTypes[3].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[4].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[5].TraceDataType = TraceDataType.NoData;
            _winTraceTypes[6].TraceDataType = TraceDataType.NoData;

            _winTraceTypes[1].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[2].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[3].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[4].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[5].TraceFormatType = TraceFormatType.None;
            _winTraceTypes[6].TraceFormatType = TraceFormatType.None;
        }

	}
}
