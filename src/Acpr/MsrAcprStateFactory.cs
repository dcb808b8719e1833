/*
 * Sets up the display settings for the MSR ACPR measurement. Each setting gets a key, a default
 * value and a SCPI display command, and is saved and recalled with the measurement. All the setup
 * happens in the constructor, so every setting exists once the factory has been built.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using Agilent.TMFramework;
using BriroDor.Measurements.Msr;

namespace BriroDor.Measurements.Acpr
{
    public class MsrAcprStateFactory : StateFactoryBase
    {
        private IEnumParameter _viewSelection;
        private IIntParameter _viewNumSelection;
        private IEnumParameter _carrierFreqType;
        private IEnumParameter _powerResultSelection;

        public MsrAcprStateFactory()
           : base("MsrAcprStateFactory")
        {
            _viewSelection = new EnumParameter<ViewSelection>(true);
            _viewSelection.Key = "MsrAcprViewSelection";
            _viewSelection.DefaultValue = ViewSelection.ResultTrace;
            _viewSelection.SaveRecallType = ApplicationRecallType.Measurement;
            // In SCPI, brackets mark an optional node, so the command works with or without
            // :SELect.
            SetScpiCommand(_viewSelection, ":DISPlay:ACPower:VIEW1[:SELect]");

            _viewNumSelection = new IntParameter();
            _viewNumSelection.Key = "MsrAcprViewNumSelection";
            // The view number can only be 1 or 2, and it starts at 1.
            _viewNumSelection.MinValue = 1;
            _viewNumSelection.MaxValue = 2;
            _viewNumSelection.DefaultValue = 1;
            _viewNumSelection.SaveRecallType = ApplicationRecallType.Measurement;
            SetScpiCommand(_viewNumSelection, ":DISPlay:ACPower:VIEW1:NSELect");

            _carrierFreqType = new EnumParameter<CarrierFreqType>(true);
            _carrierFreqType.Key = "MsrCarrierFreqType";
            _carrierFreqType.DefaultValue = CarrierFreqType.Offset;
            _carrierFreqType.SaveRecallType = ApplicationRecallType.Measurement;
            // Controls how carrier frequencies show in the carrier information window, with offset
            // as the default.
            SetScpiCommand(_carrierFreqType, ":DISPlay:ACPower:VIEW1:WINDow:CINFormation:FREQuency");

            _powerResultSelection = new EnumParameter<PowerResultsSelection>(true);
            _powerResultSelection.Key = "MsrPowerResultSelection";
            _powerResultSelection.DefaultValue = PowerResultsSelection.Outer;
            _powerResultSelection.SaveRecallType = ApplicationRecallType.Measurement;
            // Picks which power results the view reports, with outer as the default.
            SetScpiCommand(_powerResultSelection, ":DISPlay:ACPower:VIEW1:RTYPe");

        }
    }
}
