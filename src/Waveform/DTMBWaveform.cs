/*
 * Sets up the DTMB waveform measurement for a digital video signal. A channel-plan serializer is
 * registered under the CcdfAcpPhaseNoise container slot and also handles file import and export.
 * The state setup adds the common DVB state factory and starts the information bandwidth at 8 MHz.
 * The dependencies are the DVB set, the DTMB set, and a radio-bandwidth object that later resets
 * the information bandwidth whenever Radio BW changes.
 */
#region --- Import directives

using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InternalSource;
using BriroDor.Application;
using Keysight.SA.Data;

#endregion --- Import directives

namespace BriroDor.Measurements.Waveform
{
    public class DTMBWaveform : WaveformMeas
    {
        DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        #region --- Constructors ---

        public DTMBWaveform(BriroDor.Application.IApplication app, Xsa.Measurement.Core.WaveformMeasConfig measConfig)
            : base(app, measConfig)
        {
            // Uses this measurement's dictionary and the application's SCPI name, so the plan is
            // tied to this measurement's parameters.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName);
            base.DataSerializers.Add(DataContainerType.CcdfAcpPhaseNoise, m_ChanPlanSerializer); // use a value exclusive of any in the learn data
        }

        #endregion

        #region --- Measurement Overrides ---

        protected override void CreateStateFactory(BriroDor.Application.StateFactoryManager factoryManager)
        {
            base.CreateStateFactory(factoryManager);
            factoryManager.Add(new DVBCommonStateFactory(base.DataDictionary), true);
        }
        protected override void InitializeOtherDataObjects()
        {
            base.InitializeOtherDataObjects();

            IParameter infoBwParam = DataDictionary.SafeGet<IParameter>("WAV_InfoBw");
            // 8 MHz matches what the radio-bandwidth dependency picks for every Radio BW value
            // except BW_6, so the start value and that rule agree.
            infoBwParam.DefaultValue = 8E6;
            infoBwParam.Value = infoBwParam.DefaultValue;
        }

        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, base.DataDictionary);
            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            // Added last, so it is in place after the DTMB dependencies that handle the Radio BW
            // parameter.
            _dependencyResolver.Add(new DTMBWaveformRadioBWDepInfo(DataDictionary, this));
        }
        public void DoImportFile(string path)
        {
            // Import and export share the serializer from the constructor; the path is passed on
            // unchecked.
            m_ChanPlanSerializer.Import(path, 0, null);
        }
        public void DoExportFile(string path)
        {
            m_ChanPlanSerializer.Export(path, 0);
        }
        #endregion
    }
}
