/*
 * Clips analysis-step expected powers down to their acquisition's peak power instead of rejecting
 * edits. Adjust picks one acquisition, walks its analysis steps through the flat expected-power
 * array and lowers each value above the peak, posting an advisory per clipped step.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class AnalysisStepExpectedPowerWithPeakPowerDepInfo : ParameterArrayDepInfo
    {
        IAmplitudeParameterArray m_AcqPeakPower;
        IAmplitudeParameterArray m_AnalysisStepExpectedPower;
        IIntParameterArray m_NumberOfAnalysisSteps;
        IIntParameter m_AcqActive;

        public AnalysisStepExpectedPowerWithPeakPowerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Analysis Step Expected Power"), typeof(AcqPeakPowerDepInfo))
        {
            m_AcqPeakPower = data.SafeGet<IAmplitudeParameterArray>("List Seq Peak Power");
            m_AnalysisStepExpectedPower =  data.SafeGet<IAmplitudeParameterArray>("List Seq Analysis Step Expected Power");
            m_AcqActive = data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_NumberOfAnalysisSteps = data.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
        }

        public override void Adjust()
        {
            base.Adjust();

            int acqindx = 0;
            int anindx = 0;

            // The acquisition index is zero-based: the array instigator's ChangedIndex, otherwise
            // the one-based active acquisition minus one, e.g. active 3 gives 2.
            if(_dependencyResolver.Instigator is ParameterArrayDepInfo)
            {
                acqindx = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
            }
            else
            {
                acqindx = m_AcqActive.Value - 1;
            }

            for(int i = 0; i < m_NumberOfAnalysisSteps[acqindx].Value; i++)
            {
                // Maps one-based acquisition and step numbers to the flat index into
                // m_AnalysisStepExpectedPower.
                anindx = FlexCapCommonFunctions.ComputeAnalysisStepReference(acqindx + 1, i + 1);
                if (m_AnalysisStepExpectedPower[anindx].Value > m_AcqPeakPower[acqindx].Value)
                {
                    // Sets the value to the peak exactly, e.g. 5 with a peak of 3 becomes 3; equal
                    // values are left alone.
                    m_AnalysisStepExpectedPower[anindx].Value = m_AcqPeakPower[acqindx].Value;

                    IMessageService sc = InstrumentServiceProvider.GetService<IMessageService>();
                    sc.PostAdvisoryMsg("DUT Expected Power is clipped to the Peak Power in Acquisition " + (acqindx + 1) + " Analysis Step " + (i + 1));
                }
            }
        }
    }
}
