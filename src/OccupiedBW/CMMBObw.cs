/*
 * Sets up an occupied-bandwidth measurement for a CMMB mode on top of ObwMeasurement. The
 * constructor registers a digital-video channel-plan serializer. Initialize adds the DVB common
 * state factory after the base setup. AddDependencyInfos stacks DVB and CMMB dependency rules on
 * top of the base ones. The mode-defaults hook writes a fixed table into the shared data
 * dictionary, setting each parameter's default and then copying that default into its current
 * value, so the new value is live at once and not only after a later reset.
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
    public class CMMBObw : ObwMeasurement
    {
        /// <summary>
        /// Serializer built in the constructor; it is the same instance handed to the base
        /// serializer collection.
        /// </summary>
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public CMMBObw(IApplication app, IMeasConfig measConfig, MeasMode measMode)
            : base(app, measConfig, measMode)
        {
            // C# runs the base constructor first, so the DataDictionary and ParentApplication read
            // here come from that setup. The serializer is bound to this measurement's dictionary
            // and to the application's SCPI name.
            this.m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            // Stored in the base collection under the DVBEventTrigger container type key.
            base.DataSerializers.Add(DataContainerType.DVBEventTrigger, this.m_ChanPlanSerializer);
        }

        protected override void Initialize()
        {
            // The base initialization runs first, and the DVB factory is added after it.
            base.Initialize();
            // The manager is a local and is not kept in a field. What the factory added to it does
            // persists through the dictionary and SCPI extender passed in here.
            StateFactoryManager fm = new StateFactoryManager(base.DataDictionary, base.ScpiExtender);
            fm.Add(new DVBCommonStateFactory(base.DataDictionary), true);
        }

        // Mode-specific default values
        protected override void SetModeDependentDefaultValue()
        {
            // Each entry is looked up by name and cast with as. An entry of a different parameter
            // type gives null, and the member access that follows then throws a
            // NullReferenceException.
            SetDefaultValues(base.DataDictionary);
        }
        protected override void AddDependencyInfos()
        {
            // Registration order is base rules first, then DVB-wide rules, then CMMB-specific
            // rules, all into the same _dependencyResolver.
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, base.DataDictionary);
            CMMBUtilities.AddDependencyInfo(this._dependencyResolver, base.DataDictionary, this);
        }
        #region Set Defaults

        // Set defaults
        void SetDefaultValues(IDataDictionary dictionary)
        {
            (dictionary["Sweep Time Auto"] as IBooleanParameter).DefaultValue = true ;
            (dictionary["Sweep Time Auto"] as IBooleanParameter).Value = (dictionary["Sweep Time Auto"] as IBooleanParameter).DefaultValue; ;

            (dictionary["Average Number"] as IIntParameter).DefaultValue = 10;
            (dictionary["Average Number"] as IIntParameter).Value = (dictionary["Average Number"] as IIntParameter).DefaultValue;
            (dictionary["Span"] as IFrequencyParameter).DefaultValue = 8000000.0;
            (dictionary["Span"] as IFrequencyParameter).Value = (dictionary["Span"] as IFrequencyParameter).DefaultValue;
            (dictionary["Resolution Band Width"] as IFrequencyParameter).DefaultValue = 3000;
            (dictionary["Resolution Band Width"] as IFrequencyParameter).Value = (dictionary["Resolution Band Width"] as IFrequencyParameter).DefaultValue;
            (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).Value = (dictionary["Resolution Bandwidth Auto"] as IBooleanParameter).DefaultValue;

            (dictionary["Video Bandwidth"] as IFrequencyParameter).DefaultValue = 3000;
            (dictionary["Video Bandwidth"] as IFrequencyParameter).Value = (dictionary["Video Bandwidth"] as IFrequencyParameter).DefaultValue;
            (dictionary["Video Bandwidth Auto"] as IBooleanParameter).DefaultValue = false;
            (dictionary["Video Bandwidth Auto"] as IBooleanParameter).Value = (dictionary["Video Bandwidth Auto"] as IBooleanParameter).DefaultValue;
            (dictionary["Sweep Points"] as IIntParameter).DefaultValue = 1001;
            (dictionary["Sweep Points"] as IIntParameter).Value = (dictionary["Sweep Points"] as IIntParameter).DefaultValue;
            // The limit defaults to 7.512 MHz and Limit State is switched on. The rest of the
            // table sets an 8 MHz span, 3 kHz RBW and VBW with both autos off, 1001 sweep points
            // and 10 averages.
            double cmmbObwDefaultValue = 7.512E6;
            (dictionary["Limit"] as IFrequencyParameter).DefaultValue = cmmbObwDefaultValue;
            (dictionary["Limit"] as IFrequencyParameter).Value = (dictionary["Limit"] as IFrequencyParameter).DefaultValue;
            (dictionary["Limit State"] as IBooleanParameter).DefaultValue = true;
            (dictionary["Limit State"] as IBooleanParameter).Value = (dictionary["Limit State"] as IBooleanParameter).DefaultValue;
        }
        #endregion
    }
}
