/*
 * Sets up a waveform measurement for digital cable TV. The constructor registers a channel-plan
 * serializer under the CcdfAcpPhaseNoise container slot, and the same serializer handles file
 * import and export. At startup the information bandwidth is set to 8 MHz and the capture time to
 * 5 ms. The dependencies register, in order, the Radio Std to information-bandwidth rule, the
 * center-frequency limit rule, the DVB set and the cable TV set.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class DigitalCATVWaveform : WaveformMeas
    {
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        public DigitalCATVWaveform(BriroDor.Application.IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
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

            // 8 MHz matches what the information-bandwidth rule sets for J83A; J83B and J83C later
            // change it to 6 MHz.
            IParameter infoBwParam = base.DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
            infoBwParam.DefaultValue = 8e6;
            infoBwParam.Value = infoBwParam.DefaultValue;
            
            // The same local variable is reused for the capture time parameter, which is set to
            // 0.005 s, or 5 ms, in both default and value.
            infoBwParam = base.DataDictionary.SafeGet<IParameter>("WAV_CaptureTime");
            infoBwParam.DefaultValue = 0.005;
            infoBwParam.Value = 0.005;

        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            // The information-bandwidth rule is ranked under the Radio Std dependency, so it reads
            // the standard after that dependency has handled it.
            _dependencyResolver.Add(new DigitalCATVWaveformInfoBWDepInfo(base.DataDictionary));
            _dependencyResolver.Add(new DigitalVideoVWaveformCFMinMaxDepInfo(base.DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, base.DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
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
