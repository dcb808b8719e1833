/*
 * Keeps the IF gain state consistent with the auto flag, the active IF path and the digital bus
 * LVDS output. When a user picks a gain state directly, FirstChange checks it against LVDS output
 * and then switches gain to manual. On later resolver passes, Adjust picks a high or low state
 * from the current path's maximum IF gain while auto is on, then re-applies the LVDS check.
 * CheckLvdsOut is the shared step: while LVDS output is on it clears Autorange and disables it as
 * a choice, and it re-enables it when that output is off.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Utils;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class IFGainDepInfo : DataObjDepInfo
    {
        #region Fields
        private IEnumParameter _IFGain;
        private IBooleanParameter _IFGainAuto;
        private IBooleanParameter _DigitalBusLvdsOut;
        private ActiveIFDatabase _activeIfDb;
        #endregion

        public IFGainDepInfo(IDataDictionary data)
            : base(
            data.SafeGet<IEnumParameter>("SPEC_IFGainState"),
            data,
            _superiors)
        {
            _IFGain = data.SafeGet<IEnumParameter>("SPEC_IFGainState");
            _IFGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            _DigitalBusLvdsOut = data.SafeGet<IBooleanParameter>("Digital Bus LVDS Out");
            _activeIfDb = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            ConnectDataTouchedEvent();
        }

        #region DependencyInfo Overrides
        public override void FirstChange()
        {
            base.FirstChange();

            // Passing true makes an Autorange conflict post an error, because the user chose the
            // state directly; Adjust passes false so only an advisory is posted.
            CheckLvdsOut(true);

            _IFGainAuto.Value = false;  //IF Gain goes manual after user picked a IF gain state            
        }

        public override void Adjust()
        {
            if (_IFGainAuto.Value)
            {
                // Without a current path there is no MaxIFGain entry to read, so auto falls back
                // to Low.
                if (_activeIfDb.CurrentPath == null)
                {
                    // In RFPN or first spin boards.IFPathSelection isnt supported by PDB yet.
                    _IFGain.Value = AutoIfGainState.Low;
                }
                else
                {
                    // For example, a path with MaxIFGain 0 or a negative value selects High, while
                    // any positive value selects Low.
                    double maxIFGain = (double)_activeIfDb.CurrentPath["MaxIFGain"];
                    // For now we only support high/low mode.
                    if (maxIFGain <= 0.0)
                        _IFGain.Value = AutoIfGainState.High;
                    else
                        _IFGain.Value = AutoIfGainState.Low;
                }
            }

            // This runs whether or not auto is on, so an Autorange state left over from manual
            // mode is still forced to Low when LVDS output is on.
            CheckLvdsOut(false);
        }
        #endregion

        private void CheckLvdsOut(bool isFirstChange)
        {
            AutoIfGainState ifGain = (AutoIfGainState)_IFGain.Value;
            if (_DigitalBusLvdsOut.Value)
            {
                //if Digital Bus LVDS Out is true, then Autorange is no longer allowed!
                string msg = MessageResource.Common_IFGainAutorangeWithDBus;
                // Both sides are cast to int, so this compares the underlying enum values.
                if ((int)ifGain == (int)AutoIfGainState.Autorange)
                {
                    _IFGain.Value = AutoIfGainState.Low;
                    IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                    if (isFirstChange)
                    {
                        msgSvc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, msg);
                    }
                    else
                    {
                        string advisory = "IF Gain Autorange changed to Low";
                        msgSvc.PostAdvisoryMsg(advisory);
                    }
                }
                // The Autorange member stays disabled, with the conflict message attached, for as
                // long as LVDS output is on; the else branch below is the only place it is
                // re-enabled.
                _IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).DisabledErrorMessage = msg;
                _IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled = false;
            }
            // LVDS Out is false. If Auto range disabled, enable it.
            else
            {
                if (!_IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled)
                {
                    _IFGain.GetEnumMemberInfo(AutoIfGainState.Autorange).Enabled = true;
                }
            }
        }
        
        /// <summary>
        /// Changes to auto mode, LVDS output, IF path selection or IF bandwidth all trigger Adjust.
        /// </summary>
        private static Type[] _superiors = new Type[] { 
            typeof(IFGainAutoDepInfo),
            typeof(DigitalBusLvdsOutDepInfo), 
            typeof(IFPathSelectionDepInfo),
            typeof(IFBwDepInfo)};

    }
}
