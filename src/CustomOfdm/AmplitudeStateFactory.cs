/*
 * Builds the two amplitude settings for the internal preamplifier, an on/off state starting at
 * false and a band choice starting at Full, both saved and recalled per measurement. All
 * properties are set for every instrument. The SCPI commands are bound to them only when IoUtils
 * reports that an internal preamp is available.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;

namespace BriroDor.Measurements.CustomOfdm
{
    public class AmplitudeStateFactory : StateFactoryBase
    {
        IBooleanParameter _internalPreampState;
        IEnumParameter _internalPreampBand;

        public AmplitudeStateFactory() : base("AmplitudeStateFactory")
        {
            this._internalPreampState = (IBooleanParameter)(new BooleanParameter());
            this._internalPreampState.CustomerVisible = true;
            // The empty message set here is replaced by the resource message assigned through the
            // IScpiFactoryObject cast a few lines below.
            this._internalPreampState.DisabledErrorMessage = "";
            this._internalPreampState.DisplayName = "";
            this._internalPreampState.FormatProvider = null;
            // The formatted text "Off" is set next to the boolean value false so the text shown
            // and the value agree from the start.
            this._internalPreampState.FormattedValue = "Off";
            this._internalPreampState.Value = false;
            this._internalPreampState.WrapAround = true;
            this._internalPreampState.Key = "Internal Preamp";
            ((IScpiFactoryObject)this._internalPreampState).DisabledErrorMessage = ApplicationResourceHelper.GetMessage((Enum)BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ModeDoesNotSupportPreamp);
            ((ISetting)this._internalPreampState).SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            // With no internal preamp the state parameter still exists with its defaults, but it
            // gets no SCPI command.
            if (BriroDor.Utils.IoUtils.InternalPreampAvailable)
                this.SetScpiCommand((IParameter)this._internalPreampState, ScpiStrings.SensPowRfGainStat);
            this._internalPreampBand = (IEnumParameter)(new EnumParameter<PreampBand>(true, (EnumDisplayNameDelegate)null));
            this._internalPreampBand.CustomerVisible = true;
            this._internalPreampBand.DefaultValue = (object)PreampBand.Full;
            this._internalPreampBand.DisabledErrorMessage = "";
            this._internalPreampBand.FormatProvider = (IFormatProvider)null;
            this._internalPreampBand.FormattedValue = "Full";
            this._internalPreampBand.Key = "Internal Preamp Band";
            ((ISetting)this._internalPreampBand).SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasurementSpecific;
            this._internalPreampBand.Value = (object)PreampBand.Full;
            this._internalPreampBand.WrapAround = true;
            // This early return only skips the band's SCPI binding, because all band properties
            // are already set above. Any statement added after it would also be skipped on
            // instruments without the preamp.
            if (!BriroDor.Utils.IoUtils.InternalPreampAvailable)
                return;
            this.SetScpiCommand((IParameter)this._internalPreampBand, ScpiStrings.SensPowRfGainBand);
        }
    }
}
