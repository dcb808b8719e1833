/*
 * Sets up a waveform measurement for a digital video signal. The constructor registers a
 * channel-plan serializer under the CcdfAcpPhaseNoise container slot. The state setup adds the
 * common DVB state factory, sets the information bandwidth to 8 MHz, and registers the DVB
 * dependencies followed by the CMMB ones. DoImportFile and DoExportFile both go through that one
 * serializer, so a channel plan is read and written with the same object that saves state.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class CMMBWaveform : WaveformMeas
    {
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public CMMBWaveform(BriroDor.Application.IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {

            // Built from the measurement's own data dictionary and the parent application's SCPI
            // name, so it works on this measurement's parameters.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            base.DataSerializers.Add(DataContainerType.CcdfAcpPhaseNoise, m_ChanPlanSerializer); // use a value exclusive of any in the learn data
        }

        protected override void CreateStateFactory(BriroDor.Application.StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);
            factoryManager.Add(new DVBCommonStateFactory(base.DataDictionary), true);
        }
        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            IParameter infoBwParam = base.DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
            // Setting the default and then copying it into Value makes the current bandwidth 8 MHz
            // right away, not only after a preset.
            infoBwParam.DefaultValue = 8e6;
            infoBwParam.Value = infoBwParam.DefaultValue;
         }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The base dependencies are in place first, then the shared DVB set, then the
            // CMMB-specific set.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, base.DataDictionary);
            CMMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
        public void DoImportFile(string path)
        {
            // The path goes straight to the serializer created in the constructor; nothing here
            // checks it first.
            m_ChanPlanSerializer.Import(path, 0, null);
        }
        public void DoExportFile(string path)
        {
            m_ChanPlanSerializer.Export(path, 0);
        }
    }

}
