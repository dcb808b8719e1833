/*
 * Adapts the generic CCDF measurement to ISDB-T. The constructor registers a digital-video
 * channel-plan serializer. Data-object setup runs the base setup first, then changes the defaults
 * for center-frequency step and information bandwidth to 6 MHz and adds the DVB common state
 * factory. Trigger setup marks RF burst relative, video and time sources unsupported. Dependency
 * setup adds the DVB and then the ISDB-T dependency infos after the base ones.
 */
using Common.DR;

using Keysight.SA.Data;
using BriroDor.Types;

using BriroDor.Measurements.Misc;
using BriroDor.Serialize;

using NameStrings = BriroDor.Measurements.Ccdf.DataDictionaryNames;

using Xsa.Measurement.Core;
using Agilent.Common;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.Ccdf
{
    public class ISDBTCcdf : CcdfMeasurement
    {
        #region Ccl Parameters
        #endregion Ccl Parameters

        #region Properties
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Kept in a field and also registered in DataSerializers under SpecChannelPlan, so the
        /// serializer can be found by that container type.
        /// </summary>
        private DigitalVideoChanelPlanSerializer _chanPlanSerializer;
		/// <summary>
		/// ISDBTCcdf
		/// </summary>
		public ISDBTCcdf(BriroDor.Application.IApplication app, MeasConfig measConfig, MeasMode measMode) 
            : base(app, measConfig, measMode)
		{
            // The cast to the concrete DataDictionary type throws InvalidCastException if this
            // measurement's dictionary is another IDataDictionary implementation.
            _chanPlanSerializer = new DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)this.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(Serialize.DataContainerType.SpecChannelPlan, _chanPlanSerializer);
		}
		#endregion Constructor

        #region Methods
        protected override void InitializeDataObjects(BriroDor.Application.StateFactoryManager factoryManager)
        {
            base.InitializeDataObjects(factoryManager);
            // The base call comes first so the parameters exist before their defaults are changed.
            // Only the default of the center-frequency step changes, while the information
            // bandwidth also takes the new default as its current value.
            _centerFreqStep.DefaultValue = 6e6;
            _infoBw.DefaultValue = 6e6;
            _infoBw.Value = _infoBw.DefaultValue;

            factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        protected override void CreateTriggerParams(BriroDor.Application.StateFactoryManager factoryManager)
        {
            TriggerParamFactory triggerParamFactory = new TriggerParamFactory(true, DataDictionary, ScpiName, MeasConfig.SupportBBIQ);
            // These three sources are marked unsupported after the factory is built but before it
            // is added to the manager.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurstRel, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Video, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Time, false);
            factoryManager.Add(triggerParamFactory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The DVB dependency infos are added before the ISDB-T ones, and both after the base
            // infos.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            ISDBT.ISDBTUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
        #endregion Methods
    }
} // namespace BriroDor.Measurements.Ccdf
