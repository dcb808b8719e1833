/*
 * Extends the common waveform measurement with a digital-video channel-plan serializer, a DVB
 * common state factory, DVB and ISDBT dependency rules, and a 6 MHz information-bandwidth default.
 * The constructor builds the serializer once and registers it in DataSerializers under FYI2, and
 * DoImportFile and DoExportFile reuse that same instance. Each override calls its base
 * implementation first and then adds its own pieces.
 */
using BriroDor.Application;
using BriroDor.Serialize;
using Keysight.SA.Data;

namespace BriroDor
{
    namespace Measurements
    {
        namespace Waveform
        {
            public class ISDBTWaveform : WaveformMeas
            {
                public ISDBTWaveform(IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
                    : base(app, measConfig)
                {
                    // The serializer is created before it is registered, so the FYI2 entry in
                    // DataSerializers and m_ChanPlanSerializer refer to the same object.
                    m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((DataDictionary)(object)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
                    DataSerializers.Add(DataContainerType.FYI2, m_ChanPlanSerializer);
                }

                /// <summary>
                /// Create MeasWaveforms state-based factory
                /// </summary>
                protected override void CreateStateFactory(StateFactoryManager factoryManager)
                {
                    base.CreateStateFactory(factoryManager);

                    factoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
                }

                protected override void InitializeOtherDataObjects()
                {
                    base.InitializeOtherDataObjects();

                    IParameter wav_InfoBw = DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
                    wav_InfoBw.DefaultValue = 6.0e+6; //default infoBw for ISDBT
                    // Value is copied from the new default so the parameter starts at 6 MHz
                    // instead of the default the base set.
                    wav_InfoBw.Value = wav_InfoBw.DefaultValue;
                }

                protected override void AddDependencyInfos()
                {
                    base.AddDependencyInfos();
                    // DVB rules are registered before the ISDBT ones, and the two helpers take
                    // their arguments in different orders.
                    DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
                    ISDBTUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
                }

                public void DoImportFile(string path)
                {
                    // Import and export both go through the serializer registered in the
                    // constructor, so the file path is the only input a caller supplies.
                    m_ChanPlanSerializer.Import(path, 0, null);
                }

                public void DoExportFile(string path)
                {
                    m_ChanPlanSerializer.Export(path, 0);
                }

                DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
            };
        }
    }
}
