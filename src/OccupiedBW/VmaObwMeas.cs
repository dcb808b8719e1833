/*
 * Sets up an occupied-bandwidth measurement that keeps the base ObwMeasurement behaviour except
 * for the detector. After the base initialization, Initialize makes Normal both the default and
 * the current detector value. The mode-defaults hook is overridden with an empty body. A private
 * routine holds a defaults table that writes each named parameter's default into the shared data
 * dictionary and then copies it into the current value.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.ChannelPower;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Types;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.OccupiedBW
{
    public class VmaObwMeas : ObwMeasurement
    {
        /// <summary>
        /// No extra setup in the constructor: no serializer and no state factory is added, unlike
        /// the digital-video variants.
        /// </summary>
        public VmaObwMeas(IApplication app, IMeasConfig measConfig, MeasMode measMode) :
            base(app, measConfig, measMode)
        { }

        protected override void Initialize()
        {
            base.Initialize();
            // This runs after base.Initialize, so Normal replaces the base detector default.
            // Copying it into Value makes Normal the current setting at once.
            this.m_DetectorType.DefaultValue = Detector.Normal;
            this.m_DetectorType.Value = this.m_DetectorType.DefaultValue;
        }

        // Mode-specific default values
        protected override void SetModeDependentDefaultValue()
        {
        }


        // Set defaults
        private void SetDefaultValues(IDataDictionary dictionary)
        {
            (dictionary["Sweep Time Auto"] as IBooleanParameter).DefaultValue = true;
            (dictionary["Sweep Time Auto"] as IBooleanParameter).Value = (dictionary["Sweep Time Auto"] as IBooleanParameter).DefaultValue; ;

            (dictionary["Average Number"] as IIntParameter).DefaultValue = 10;
            (dictionary["Average Number"] as IIntParameter).Value = (dictionary["Average Number"] as IIntParameter).DefaultValue;
            (dictionary["Span"] as IFrequencyParameter).DefaultValue = 20000000.0;
            (dictionary["Span"] as IFrequencyParameter).Value = (dictionary["Span"] as IFrequencyParameter).DefaultValue;
            (dictionary["Resolution Band Width"] as IFrequencyParameter).DefaultValue = 10000;
            (dictionary["Resolution Band Width"] as IFrequencyParameter).Value = (dictionary["Resolution Band Width"] as IFrequencyParameter).DefaultValue;
            (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).Value = (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).DefaultValue;

            (dictionary["Video Bandwidth"] as IFrequencyParameter).DefaultValue = 300;
            (dictionary["Video Bandwidth"] as IFrequencyParameter).Value = (dictionary["Video Bandwidth"] as IFrequencyParameter).DefaultValue;
            (dictionary["Video Bandwidth Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Video Bandwidth Auto"] as IBooleanParameter).Value = (dictionary["Video Bandwidth Auto"] as IBooleanParameter).DefaultValue;
            (dictionary["Sweep Points"] as IIntParameter).DefaultValue = 1001;
            (dictionary["Sweep Points"] as IIntParameter).Value = (dictionary["Sweep Points"] as IIntParameter).DefaultValue;
            // The table sets a 5.7 MHz limit with Limit State on, a 20 MHz span, 10 kHz RBW, 300
            // Hz VBW with both autos off, 1001 points, 10 averages and Detector Auto off. Each
            // entry is cast with as, so a parameter of another type becomes null and the access
            // that follows throws.
            double obwDefaultValue = 5.7E6;
            (dictionary["Limit"] as IFrequencyParameter).DefaultValue = obwDefaultValue;
            (dictionary["Limit"] as IFrequencyParameter).Value = (dictionary["Limit"] as IFrequencyParameter).DefaultValue;
            (dictionary["Limit State"] as IBooleanParameter).DefaultValue = true;
            (dictionary["Limit State"] as IBooleanParameter).Value = (dictionary["Limit State"] as IBooleanParameter).DefaultValue;
            (dictionary["Detector Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Detector Auto"] as IBooleanParameter).Value = (dictionary["Detector Auto"] as IBooleanParameter).DefaultValue;
        }
    }
}
