/*
 * Guards edits to List Seq Number of Analysis Steps Active. On the first change it passes the
 * increase or decrease to FlexCapCommonFunctions.CheckTotalAnalysisStepCount. If the check fails,
 * it restores the previous count and posts an OutOfMemory SCPI error. Its array partner,
 * NumberOfAnalysisStepsDepInfo, applies the same check to the per-acquisition array.
 */
using BriroDor.InstInterfaces;

using Keysight.Ccl.Api;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Number of Analysis Steps Active.
    /// </summary>
    class NumberOfAnalysisStepsActiveDepInfo : AcqActiveParameterDepInfoBase
    {
        IIntParameter m_AcqActvie;
        IIntParameter m_NumberOfAnalysisStepsActive;

        public NumberOfAnalysisStepsActiveDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Number of Analysis Steps Active"),
            data.SafeGet<IParameterArray>("List Seq Number of Analysis Steps"),
            data, typeof(NumberOfAnalysisStepsDepInfo))
        {
            this.m_NumberOfAnalysisStepsActive = this._data.SafeGet<IIntParameter>("List Seq Number of Analysis Steps Active");
            this.m_AcqActvie = this._data.SafeGet<IIntParameter>("List Seq Acq Active");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // The check gets the difference, not the new count: going from 4 to 7 passes 3, and
            // going from 7 to 4 passes -3.
            if (!FlexCapCommonFunctions.CheckTotalAnalysisStepCount(this
                .m_NumberOfAnalysisStepsActive.Value
                - this.m_NumberOfAnalysisStepsActive.PreviousValue))
            {
                // The value is reverted before the error is posted, leaving the parameter at its
                // last accepted count.
                this.m_NumberOfAnalysisStepsActive.Value = this
                    .m_NumberOfAnalysisStepsActive.PreviousValue;
                IMessageService messageService = InstrumentServiceProvider
                    .GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, 
                    "Total analysis step reaches its limitation");
            }
        }
    }
}
