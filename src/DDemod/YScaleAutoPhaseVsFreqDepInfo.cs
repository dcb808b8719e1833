using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System;
using Common.DR;
using BriroDor.Measurements;
using BriroDor.Types;

namespace BriroDor.Measurements.DDemod
{
	/// <summary>
	/// Holds the shared auto-scale flag for the phase display, pushes it to matching windows and
	/// turns it off after a manual scale edit.
	/// </summary>
	public class YScaleAutoPhaseVsFreqDepInfo : DataObjDepInfo
	{
	    /// <summary>
	    /// Listing the per-division and reference-value handlers as superiors lets their changes
	    /// reach Adjust with a known instigator.
	    /// </summary>
	    private static Type[] _superiors =
		    new Type[] {typeof (YScaleDivPhaseVsFreqDepInfo), typeof (YScaleRefValuePhaseVsFreqDepInfo)};
		private IBooleanParameter _yAutoScale;
		private IEnumParameterArray _winTraceData;
		private IEnumParameterArray _winTraceFormat;

        /// <summary>
        /// It is the yscaling auto value for each window.
        /// </summary>
        private IBooleanParameterArray _yScaleAutoValues;
		private String _yScaleRef = String.Empty;
		private String _yScaleDiv = String.Empty;
        /// <summary>
        /// Constructor of a YScaleAutoPhaseVsFreqDepInfo.
        /// </summary>
        /// <param name="data">Data dictionary.</param>
        /// <param name="yAutoScale">Auto scaling of phase chart.</param>
        /// <param name="yScaleRef">Reference of phase chart.</param>
        /// <param name="yScaleDiv">Div of phase chart.</param>
        public YScaleAutoPhaseVsFreqDepInfo(IDataDictionary data, String yAutoScale, String yScaleRef, String yScaleDiv)
			: base(data.SafeGet<IBooleanParameter>(yAutoScale),
				   data,
				  _superiors)
		{
			_yAutoScale = data.SafeGet<IBooleanParameter>(yAutoScale);
			_yScaleRef = yScaleRef;
			_yScaleDiv = yScaleDiv;
            _winTraceData = data.SafeGet<IEnumParameterArray>("WindowResultSelection");
            _winTraceFormat = data.SafeGet<IEnumParameterArray>("WindowResultFormat");
            _yScaleAutoValues = data.SafeGet<IBooleanParameterArray>("YScaleAuto");
		}

		/// <summary>
		/// To keep track of the initial value of the dependency.
		/// </summary>
		public override void FirstChange()
		{
			base.FirstChange();
			//now set the value for the phase vs freq format.
			for (int i = 0; i < 6; i++)
			{
				// Only windows showing channel frequency response as wrapped phase receive the
				// shared flag.
				if ((TraceDataType)_winTraceData[i].Value == TraceDataType.ChFreqResponse &&
					(TraceFormatType)_winTraceFormat[i].Value == TraceFormatType.WrapPhase)
				{
					_yScaleAutoValues[i].Value = _yAutoScale.Value;
				}

			}
		}

		/// <summary>
		/// To update the state of the data object whenever any of its explicit dependencies change.
		/// </summary>
		public override void Adjust()
		{
			base.Adjust();
			// With no instigator the change did not come through a superior, so auto-scaling is
			// left as it is.
			if (_dependencyResolver.Instigator == null)
				return;
			string instigator = _dependencyResolver.Instigator.Name;
            // A change instigated by the reference-value or per-division handler counts as a
            // manual edit, so auto-scaling is switched off. The instigator is compared by type
            // name, so renaming either class breaks this check.
            if (instigator == typeof(YScaleRefValuePhaseVsFreqDepInfo).Name ||
				instigator == typeof(YScaleDivPhaseVsFreqDepInfo).Name)
			{
				_yAutoScale.Value = false;
			}
		}
	}
}
