/*
 * Sets up an occupied-bandwidth measurement for an ISDB-T mode on top of ObwMeasurement. It
 * follows the same pattern as the other digital-video variants: the constructor registers a
 * channel-plan serializer, Initialize adds the DVB common state factory, and dependency setup adds
 * DVB and then ISDB-T rules after the base ones. It also forces the detector to Normal during
 * Initialize, and its defaults table turns Detector Auto off, so both parts together decide the
 * starting detector state. Each default is written into the parameter and then copied into its
 * current value.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Measurements.ChannelPower;
using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Keysight.SA.Graph;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.OccupiedBW
{
    public class ISDBTObw : ObwMeasurement
    {
        /// <summary>
        /// Serializer built in the constructor; it is the same instance the base serializer
        /// collection holds.
        /// </summary>
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public ISDBTObw(IApplication app, IMeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode)
        {
            // The base constructor has already run, so the DataDictionary and ParentApplication
            // read here come from it. The serializer is bound to this dictionary and to the
            // application's SCPI name.
            this.m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            // Stored in the base collection under the DVBEventTrigger container type key.
            base.DataSerializers.Add(DataContainerType.DVBEventTrigger, this.m_ChanPlanSerializer);
        }

        protected override void Initialize()
        {
            base.Initialize();
            // A local manager that is not kept. The added factory works on the dictionary and SCPI
            // extender given here.
            StateFactoryManager fm = new StateFactoryManager(base.DataDictionary, base.ScpiExtender);
            fm.Add(new DVBCommonStateFactory(base.DataDictionary), true);
            // This runs after base.Initialize, so the Normal default replaces whatever default the
            // base set up. Copying the default into Value makes the detector Normal right away,
            // not only after a preset.
            this.m_DetectorType.DefaultValue = Detector.Normal;
            this.m_DetectorType.Value = this.m_DetectorType.DefaultValue;
        }

        // Mode-specific default values
        protected override void SetModeDependentDefaultValue()
        {
            // Every name is cast with as, so an entry of another parameter type becomes null and
            // the next access throws.
            SetDefaultValues(base.DataDictionary);
        }
        protected override void AddDependencyInfos()
        {
            // Registration order is base rules first, then DVB-wide rules, then ISDB-T rules.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, base.DataDictionary);
            ISDBTUtilities.AddDependencyInfo(this._dependencyResolver, base.DataDictionary, this);
        }

        #region Set Defaults

        // Set defaults
        void SetDefaultValues(IDataDictionary dictionary)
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
            // The limit defaults to 5.7 MHz and Limit State is on. The table also sets a 20 MHz
            // span, 10 kHz RBW, 300 Hz VBW, 1001 points and 10 averages. It turns Detector Auto
            // off, which goes with the Normal detector chosen in Initialize.
            double isdbtObwDefaultValue = 5.700E6;
            (dictionary["Limit"] as IFrequencyParameter).DefaultValue = isdbtObwDefaultValue;
            (dictionary["Limit"] as IFrequencyParameter).Value = (dictionary["Limit"] as IFrequencyParameter).DefaultValue;
            (dictionary["Limit State"] as IBooleanParameter).DefaultValue = true;
            (dictionary["Limit State"] as IBooleanParameter).Value = (dictionary["Limit State"] as IBooleanParameter).DefaultValue;
            (dictionary["Detector Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Detector Auto"] as IBooleanParameter).Value = (dictionary["Detector Auto"] as IBooleanParameter).DefaultValue;
        }
        #endregion
    }
}
