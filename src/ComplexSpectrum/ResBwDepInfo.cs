/*
 * Keeps "SPEC_ResBw" in step with the shared AcqCombinedManager, which computes the actual value.
 * A direct edit turns auto mode off, updates the manager with ResBw as instigator, writes the
 * manager's result back and switches "HwAveraging" on or off. Later adjustments, reached through
 * AcqCombinedDepInfo as superior, only copy the manager's value.
 */
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class ResBwDepInfo : DataObjDepInfo
	{
		private IFrequencyParameter _resBw;
		private IIntParameter _HwAvg;
		private IBooleanParameter _resBwAuto;
		private AcqCombinedManager _acqCombinedMgr;

		private static Type[] _superiors = new Type[]
		{
			typeof(AcqCombinedDepInfo)
		};

		public ResBwDepInfo(BriroDor.InstInterfaces.IDataDictionary data, AcqCombinedManager acqCombinedManager) : base(data.SafeGet<IFrequencyParameter>("SPEC_ResBw"), data, _superiors)
		{
			this._resBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
			this._resBwAuto = data.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan");
			this._HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
			this._acqCombinedMgr = acqCombinedManager;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			this._resBwAuto.Value = false;
			
			// The manager must recompute first; reading ResBw before Update would write back its
			// previous result.
			this._acqCombinedMgr.Update(AcqCombinedManager.Instigators.ResBw);
			this._resBw.Value = this._acqCombinedMgr.ResBw;
			double sampleRate = this._acqCombinedMgr.AcqTime;
			// HwAveraging is enabled only when CheckHwAvgCondition passes for the value read just
			// above; otherwise it is disabled.
			if (HwAvgUtilities.CheckHwAvgCondition(this._data, "SPEC_SampleRate", sampleRate))
				this._HwAvg.Enabled = true;
			else
				this._HwAvg.Enabled = false;
		}

		public override void Adjust()
		{
			string instigator = String.Empty;
			if (this._dependencyResolver.Instigator != null)
				instigator = this._dependencyResolver.Instigator.Name;

			// A missing instigator or one with an empty name leaves the parameter as it is.
			if (instigator == string.Empty)
				return;

			BriroDor.Utils.AssertUtil.DebugAssert("ResBw is not valid", this._acqCombinedMgr.ResBw >= 0.0, "Instigator: " + instigator);
			this._resBw.Value = this._acqCombinedMgr.ResBw;
		}
	}
}
