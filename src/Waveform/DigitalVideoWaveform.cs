/*
 * Sets up a waveform measurement for a digital video signal. A channel-plan serializer is
 * registered under the CcdfAcpPhaseNoise container slot and handles file import and export. The
 * state setup adds the common DVB state factory and starts the information bandwidth at 8 MHz. The
 * dependencies add the center-frequency limit rule, then the DVB set, then the DVB_TH set.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using Keysight.SA.Data;


namespace BriroDor.Measurements.Waveform
{
    public class DigitalVideoWaveform: WaveformMeas
    {
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public DigitalVideoWaveform(BriroDor.Application.IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
            // Tied to this measurement's dictionary and the application's SCPI name.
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
            // The default is set first and then copied into Value, so both hold 8 MHz from the
            // start.
            infoBwParam.DefaultValue = 8e6;
            infoBwParam.Value = infoBwParam.DefaultValue;

        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // Registers the rule that recalculates the center frequency default and limits from
            // the input port each time the limits change.
            _dependencyResolver.Add(new DigitalVideoVWaveformCFMinMaxDepInfo(base.DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, base.DataDictionary);
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }
        public void DoImportFile(string path)
        {
            // Passes the path unchecked to the serializer created in the constructor.
            m_ChanPlanSerializer.Import(path, 0, null);
        }
        public void DoExportFile(string path)
        {
            m_ChanPlanSerializer.Export(path, 0);
        }
    }

}
