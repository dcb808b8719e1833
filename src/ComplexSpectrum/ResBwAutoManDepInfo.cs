/*
 * Drives SPEC_ResBwAutoMan from the FFT-length auto flag and from which node instigated the
 * resolve. When FFT length is not auto, RBW auto is forced on and disabled. Otherwise the control
 * is enabled, and a resolve started by ResBwDepInfo switches it to manual. The first change to the
 * flag asks the AcqCombinedManager for a ResBw update.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Observes FftLengthAutoMan and ResBw to determine whether ResBw should be manually changed to avoid a conflict with FftLengthAutoMan
    /// </summary>
    public class ResBwAutoManDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Adjust compares the instigator's type name with ResBwDepInfo.
        /// </summary>
        private static Type[] _superiors =
            {
                typeof (FftLengthAutoManDepInfo),
                typeof (ResBwDepInfo),
            };

        // Instrument data
        private IBooleanParameter _FftLengthAutoMan;
        private IBooleanParameter _ResBwAutoMan;
        private IFrequencyParameter _ResBw;

        AcqCombinedManager _acqCombinedMgr;

        public ResBwAutoManDepInfo(IDataDictionary data, AcqCombinedManager acqCombinedManager)
            : base(data.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan"), data, _superiors)
        {
            _ResBwAutoMan = data.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan");
            _ResBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            _FftLengthAutoMan = data.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto");
            _acqCombinedMgr = acqCombinedManager;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            _acqCombinedMgr.Update(AcqCombinedManager.Instigators.ResBw);
        }

        public override void Adjust()
        {
            // With no instigator typeName stays null, so only the first or the last branch can
            // apply.
            string typeName = null;
            if (_dependencyResolver.Instigator != null)
            {
                typeName = _dependencyResolver.Instigator.Name;
            }

            // FFT length set to manual takes precedence over everything else: RBW auto is turned
            // on and the control is disabled.
            if (_FftLengthAutoMan.Value == false)
            {
                _ResBwAutoMan.Value = true;
                _ResBwAutoMan.Enabled = false;
            }
            else if (typeName != null && typeName == typeof(ResBwDepInfo).Name)
            {
                // The resolve was started by ResBwDepInfo, so the control is enabled and auto is
                // turned off.
                _ResBwAutoMan.Enabled = true;
                _ResBwAutoMan.Value = false;
            }
            else
            {
                // Any other instigator only re-enables the control and leaves the auto value as it
                // is.
                _ResBwAutoMan.Enabled = true;
            }
        }
    }
}
