/*
 * Array counterpart of the active-step guard: FirstChange takes the changed analysis-step entry
 * and finds its acquisition. It rejects the new expected power if it exceeds that acquisition's
 * peak power, restoring the old entry and posting a settings-conflict error.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// Dependency Information for List Seq Analysis Step Expected Power
    /// </summary>
    class AnalysisStepExpectedPowerDepInfo : AnalysisStepParameterArrayDepInfoBase
    {
        IAmplitudeParameterArray m_AcqPeakPower;
        IAmplitudeParameterArray m_AnalysisStepExpectedPower;
        public AnalysisStepExpectedPowerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Analysis Step Expected Power"), data.SafeGet<IParameter>("List Seq Analysis Step Active Expected Power"), data, typeof(AnalysisStepActiveExpectedPowerDepInfo))
        {
            m_AcqPeakPower = data.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power");
            m_AnalysisStepExpectedPower =  data.SafeGet<IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");
        }

        public override void FirstChange()
        {
            // Assumes the instigator is a ParameterArrayDepInfo; its ChangedIndex is the flat
            // index of the edited entry in the analysis-step expected power array.
            int curselection = ((_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex);
            int acqnumber, anstepnumber;
            // Splits the flat index into an acquisition number and a step number, one-based as the
            // acqnumber - 1 lookup below shows.
            FlexCapCommonFunctions.ComputeAcqNumberFromReference(curselection, out acqnumber, out anstepnumber);

            // E.g. acqnumber 2 compares against m_AcqPeakPower[1]; equal values pass.
            if (m_AnalysisStepExpectedPower[curselection].Value > m_AcqPeakPower[acqnumber - 1].Value)
            {
                m_AnalysisStepExpectedPower[curselection].Value = m_AnalysisStepExpectedPower[curselection].PreviousValue;

                IMessageService sc = InstrumentServiceProvider.GetService<IMessageService>();
                sc.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, "DUT Expected Power cannot be greater than Peak Power" + FlexCapCommonFunctions.buildErrorString(acqnumber, anstepnumber));
                return;
            }

            base.FirstChange();
        }           
    }
}
