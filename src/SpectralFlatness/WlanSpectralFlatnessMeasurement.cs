/*
 * Specializes the spectral flatness measurement for WLAN: construction passes straight to the base
 * class, and both the radio device restriction hook and the preset hook are overridden with bodies
 * that do nothing.
 */
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Vsa.LTE;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class WlanSpectralFlatnessMeasurement : SpectralFlatnessMeasurement
    {
        public WlanSpectralFlatnessMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
        }

        protected override void AddRadioDeviceRestrictDepInfos()
        {
        }
        protected override void SetRadioDevicePresetValue()
        {
        }
    }
}
