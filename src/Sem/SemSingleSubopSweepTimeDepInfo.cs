using BriroDor.GPSA.Rules;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem {
	/// <summary>
    /// These dependency information objects allow us to calculate the sweep and fft sweep times. We know that the
    /// sweep time is a function of a number of input parameters, but they each rely on information that
    /// isn't known until runtime. Therefore these dependency information objects all allow us to hook up the
    /// IThresholdedParameter object to these runtime parameters so that the sweep time threshold will come from these
    /// parameters, and the class implementation of the sweep time calculation will calculate the sweep times based
    /// on these values.
    /// </summary>
    public class SemSingleSubopSweepTimeDepInfo : SemSweepTimeDepInfo {
		// used only to autocopy from MS measurement
		private readonly ITimeParameter _sweepTimeBts;
		private readonly IBooleanParameter _sweepTimeAutoBts;
		private readonly IBooleanParameter _copyMsToBts;

		public SemSingleSubopSweepTimeDepInfo(ITimeParameter sweepTime, IBooleanParameter sweepTimeAutoState, ITimeParameter sweepTimeLimit, ITimeParameter fftTimeLimit, IEnumParameter sweepType, IBooleanParameter sweepTypeAuto, IEnumParameter sweepTypeRule, ITimeParameter sweepTimeBts, IBooleanParameter sweepTimeAutoBts, IBooleanParameter copyMsToBts, string[] superiors, string depInfoName, bool loCanSweep)
			: base(sweepTime, sweepTimeAutoState, sweepTimeLimit, fftTimeLimit, sweepType, sweepTypeAuto, sweepTypeRule, superiors, depInfoName, loCanSweep) {
			_sweepTimeBts = sweepTimeBts;
			_sweepTimeAutoBts = sweepTimeAutoBts;
			_copyMsToBts = copyMsToBts;
		}
		/// <summary>
		/// This method is called on a change and it is used to generate an error whenever the result of this dependent
		/// parameter will not actually be chosen. This is used to present information to the user so that they are aware
		/// that some parameter change has resulted in an autocouple decision causing their desired value to not be
		/// effective.
		/// </summary>
		public override void FirstChange() {
			base.FirstChange();
			// The copy to the BTS settings happens only when that option exists and is on. BTS
			// auto is switched off first, so the copied value stays in place instead of being
			// coupled again.
			if(_copyMsToBts != null && _copyMsToBts.Value) {
				_sweepTimeAutoBts.Value = false;
				// This relies on the external object being the time parameter; any other type
				// throws an InvalidCastException.
				_sweepTimeBts.Value = ((ITimeParameter)_externalObj).Value;
			}
		}
	}
}
