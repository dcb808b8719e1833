/*
 * Guards edits to elements of List Seq Number of Analysis Steps, which holds one count per
 * acquisition. On the first change it finds which element changed and checks that element's
 * difference against the total limit. On failure it restores the element's previous value and
 * posts an OutOfMemory SCPI error, matching NumberOfAnalysisStepsActiveDepInfo for the scalar.
 */
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Number of Analysis Steps.
    /// </summary>
    class NumberOfAnalysisStepsDepInfo : AcqParameterArrayDepInfoBase
    {
        IIntParameterArray m_NumberOfAnalysisSteps;

        public NumberOfAnalysisStepsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Number of Analysis Steps"), 
            data.SafeGet<IParameter>("List Seq Number of Analysis Steps Active"),
            data, typeof(NumberOfAnalysisStepsActiveDepInfo))
        {
            this.m_NumberOfAnalysisSteps = this._data.SafeGet<IIntParameterArray>("List Seq Number of Analysis Steps");
        }
        
        public override void FirstChange()
        {
            base.FirstChange();
            // The changed element's index comes from the instigator, read as a
            // ParameterArrayDepInfo.
            global::Common.DR.ParameterArrayDepInfo sup = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            int index = sup.ChangedIndex;
            // Only the changed element's delta is checked: element 1 going from 2 to 5 passes 3.
            if (!FlexCapCommonFunctions.CheckTotalAnalysisStepCount(
                m_NumberOfAnalysisSteps[index].Value 
                - m_NumberOfAnalysisSteps[index].PreviousValue))
            {
                // Only that element is reverted; the other acquisitions' counts are left as they
                // are.
                m_NumberOfAnalysisSteps[index].Value = m_NumberOfAnalysisSteps[index].PreviousValue;
                IMessageService messageService = InstrumentServiceProvider
                    .GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, 
                    "Total analysis step reaches its limitation");
            }
        }
    }
}
