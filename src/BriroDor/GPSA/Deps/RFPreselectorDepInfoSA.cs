using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Utils;
using BriroDor.Graph;
using BriroDor.Types;
using BriroDor.Measurements;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
	/// <summary>
	/// This dependency updates the UI according to the hardware's limits 
	/// </summary>
	public class RFPreselectorDepInfoSA : RFPreselectorDepInfo
    {
        /// <summary>
        /// Sweep type and the FFT allowance have to settle before the preselector enable state is
        /// decided from them.
        /// </summary>
        private static string[] s_superiors = new string[] { "SweepTypeUIDepInfo", "AllowRfPreselFftDepInfoSA" };
        private IBooleanParameter _serviceOverride;   // For APS csm 1221
        private IMeasurement _meas; // added for APS

        #region Constructors and Destructor
        public RFPreselectorDepInfoSA(IMeasurement meas)
            : base(meas.DataDictionary, s_superiors)
		{
            _data = meas.DataDictionary;
            _meas = meas; // added for APS
            _serviceOverride = _data.SafeGet< IBooleanParameter>("AllowRfPreselFft"); // For APS CMS 1221
        }
		#endregion


        public override void Adjust()
        {
            base.Adjust();
            if (!_rfPreselectorHwPresent)
                return;


            // ADDED FOR APS. These dep infos run on the APS, and _data is the APS's that doesn't get changed with the presel hardware. Skip in that case.
            if (_meas.ParentApplication.CurrentMeasurement.Name != _meas.Name)
                return;

            SweepTypeUIEnumParam sweepTypeUI = _data.SafeGet<SweepTypeUIEnumParam>("SweepTypeUI");
            IBooleanParameter sweepTypeMode = _data.SafeGet<IBooleanParameter>("SweepTypeMode");
            IBooleanParameter emiPresel = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");

            // Manual FFT rules out the EMI preselector unless the AllowRfPreselFft override is on;
            // in every other case the control is enabled again.
            if (sweepTypeUI.Value == SweepTypeUI.FFT && !sweepTypeMode.Value && !_serviceOverride.Value)     // ignore when in service mode. CMS 1221
            {
                // The message is set before disabling, so the reason is already present when the
                // control turns disabled.
                if (emiPresel.Enabled)
                {
                    emiPresel.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.EMI_Presel_NoFFT_Error);
                    emiPresel.Enabled = false;
                }
            }
            else
            {
                if (!emiPresel.Enabled)
                {
                    emiPresel.Enabled = true;
                }
            }
        }
    }
}
