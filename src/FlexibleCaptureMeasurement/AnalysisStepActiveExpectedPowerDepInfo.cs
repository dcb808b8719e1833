/*
 * Rejects an edit of the active analysis step's expected power when it exceeds the active
 * acquisition's peak power. It does this by restoring the previous value and posting a
 * settings-conflict error; accepted values go on to the base FirstChange.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Analysis Step Active Expected Power
    /// </summary>
    class AnalysisStepActiveExpectedPowerDepInfo : AnalysisStepActiveParameterDepInfoBase
    {
        IAmplitudeParameter m_AcqActivePeakPower;
        IAmplitudeParameter m_AnalysisActiveStepExpectedPower;
        public AnalysisStepActiveExpectedPowerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Analysis Step Active Expected Power"), data.SafeGet<IParameterArray>("List Seq Analysis Step Expected Power"), data, typeof(AnalysisStepExpectedPowerDepInfo))
        {
            m_AcqActivePeakPower = data.SafeGet<IAmplitudeParameter>("List Seq Active Peak Power");
            m_AnalysisActiveStepExpectedPower =  data.SafeGet<IAmplitudeParameter>("List Seq Analysis Step Active Expected Power");
        }

        public override void FirstChange()
        {
            // Strict comparison: an expected power equal to the peak, e.g. 10 against 10, passes.
            if (m_AnalysisActiveStepExpectedPower.Value> m_AcqActivePeakPower.Value)
            {
                // PreviousValue is what the parameter held before this edit, so the edit is
                // undone.
                m_AnalysisActiveStepExpectedPower.Value = m_AnalysisActiveStepExpectedPower.PreviousValue;

                IMessageService sc = InstrumentServiceProvider.GetService<IMessageService>();
                sc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "DUT Expected Power cannot be greater than Peak Power" + FlexCapCommonFunctions.buildErrorString(m_AcqActive.Value, m_AnalysisStepActive.Value));
                // Returning skips base.FirstChange for the rejected edit.
                return;
            }

            base.FirstChange();
        }           
    }
}
