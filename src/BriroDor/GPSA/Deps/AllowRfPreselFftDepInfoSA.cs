using BriroDor.Application;
using BriroDor.Measurements;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Moves the sweep type from FFT to Sweep when the EMI preselector is on, unless
    /// AllowRfPreselFft permits FFT with the preselector.
    /// </summary>
    public class AllowRfPreselFftDepInfoSA : AllowRfPreselFftDepInfo
    {
        public AllowRfPreselFftDepInfoSA(IDataDictionary data)
            : base(data)
        {
            // Subscribes to data-touched events so that changes trigger this dependency.
            base.ConnectDataTouchedEvent();
        }

        /// <summary>
        /// Allows low band FFT sweeps. This regular SA depinfo file allowes the
        /// Swp dialog to remain in For for ZeroSpan,FFT and Sweep.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            IBooleanParameter allowRfPreselFft = _data.SafeGet<IBooleanParameter>("AllowRfPreselFft");
            //If the parameter is on return as the user does not want to remove FFT in this case
            if (allowRfPreselFft.Value == true)
            {
                return;
            }
            SweepTypeUIEnumParam sweepTypeUI = _data.SafeGet<SweepTypeUIEnumParam>("SweepTypeUI");
            IBooleanParameter sweepTypeMode = _data.SafeGet<IBooleanParameter>("SweepTypeMode");
            IBooleanParameter emiPreselectorState = _data.SafeGet<IBooleanParameter>("EMIPreselectorState");

            // Applies only to an FFT sweep chosen manually (SweepTypeMode false) while the EMI
            // preselector is on; an automatic sweep type is left as it is.
            if (sweepTypeUI.Value == SweepTypeUI.FFT && sweepTypeMode.Value == false && emiPreselectorState.Value == true)
            {
                sweepTypeUI.Value = SweepTypeUI.Sweep;
            }
        }
    }
}
