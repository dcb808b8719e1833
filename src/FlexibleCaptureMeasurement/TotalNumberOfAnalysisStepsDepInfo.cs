/*
 * Keeps the "TotalAnalysisSteps" integer current by applying deltas instead of recounting. Adjust
 * branches on which dependency info started the change. A new acquisition count adds one per added
 * acquisition or subtracts the steps held by the removed ones. A per-acquisition or
 * active-acquisition edit adds the step-count change only for CorrPower or InverseCorrPower
 * acquisitions. Each applied change is followed by a FlexCapCommonFunctions reference refresh.
 */
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>
    /// TotalNumberOfAnalysisStepsDepInfo
    /// </summary>
    internal class TotalNumberOfAnalysisStepsDepInfo : DataObjDepInfo
    {
        private static Type[] sups = { typeof(NumberOfAcqDepInfo), typeof(NumberOfAnalysisStepsDepInfo) };
        IIntParameter m_NumberOfAcquisition;
        IIntParameterArray m_NumberOfAnalysisSteps;
        IIntParameter m_NumberOfActiveAnalysisStep;
        IIntParameter m_AcqActive;
        /// <summary>
        /// Indexed by zero-based acquisition and read here as that acquisition's step count.
        /// </summary>
        IIntParameterArray m_AnalysisStepsReference;
        IEnumParameterArray m_AcqCooperationType;

        public TotalNumberOfAnalysisStepsDepInfo(IDataDictionary data)
            : base(data["TotalAnalysisSteps"], data, sups)
        {
            m_NumberOfAcquisition = data["List Seq Number of Acquisitions"] as IIntParameter;
            m_NumberOfAnalysisSteps = data["List Seq Number of Analysis Steps"] as IIntParameterArray;
            m_AnalysisStepsReference = data["List Seq Analysis Steps Reference"] as IIntParameterArray;
            m_NumberOfActiveAnalysisStep = data["List Seq Number of Analysis Steps Active"] as IIntParameter;
            m_AcqActive = data["List Seq Acq Active"] as IIntParameter;
            m_AcqCooperationType = data.SafeGet<IEnumParameterArray>("List Seq Acq Cooperation Type");
        }

        public override void Adjust()
        {
            base.Adjust();

            IIntParameter dep = (ExternalObject as IIntParameter);

            if (_dependencyResolver.Instigator is NumberOfAcqDepInfo)
            {
                // Strictly greater; an unchanged count falls into the subtracting branch.
                if (m_NumberOfAcquisition.Value > m_NumberOfAcquisition.PreviousValue)
                {
                    // E.g. going from 3 to 5 acquisitions adds 2.
                    dep.Value += (m_NumberOfAcquisition.Value - m_NumberOfAcquisition.PreviousValue);
                }
                else
                {
                    // A single insert or delete subtracts only the steps of the one-based
                    // InsertDelAcquisition.
                    if (FlexCapCommonFunctions.InsertDelActivity)
                    {
                        dep.Value -= m_AnalysisStepsReference[(FlexCapCommonFunctions.InsertDelAcquisition - 1)].Value;
                    }
                    else
                    {
                        int ctr = 0;
                        // Otherwise the removed acquisitions are taken from the end, e.g. going
                        // from 5 to 3 sums entries 3 and 4; with no change the loop adds nothing.
                        for (int i = 0; i < m_NumberOfAcquisition.PreviousValue - m_NumberOfAcquisition.Value; i++)
                        {
                            ctr += m_AnalysisStepsReference[m_NumberOfAcquisition.Value + i].Value;
                        }

                        dep.Value -= ctr;
                    }
                }

                // Runs after the total is updated, for every change in the acquisition count.
                FlexCapCommonFunctions.UpdateAcquisitionReferenece();
            }
            else if (_dependencyResolver.Instigator is AcqParameterArrayDepInfoBase)
            {
                ParameterArrayDepInfo pararray = (_dependencyResolver.Instigator as ParameterArrayDepInfo);

                // Only CorrPower and InverseCorrPower acquisitions contribute step-count changes;
                // other types leave the total as it is.
                if (m_AcqCooperationType[pararray.ChangedIndex].Value == ListSequencerCooperationType.CorrPower ||
                    m_AcqCooperationType[pararray.ChangedIndex].Value == ListSequencerCooperationType.InverseCorrPower)
                {
                    // E.g. going from 2 to 4 steps adds 2; going from 4 to 1 subtracts 3.
                    dep.Value += m_NumberOfAnalysisSteps[pararray.ChangedIndex].Value - m_NumberOfAnalysisSteps[pararray.ChangedIndex].PreviousValue;
                    // Takes the one-based acquisition number.
                    FlexCapCommonFunctions.UpdateAnalysisStepReference(pararray.ChangedIndex + 1);
                }
            }
            else if (_dependencyResolver.Instigator is AcqActiveParameterDepInfoBase)
            {
                // m_AcqActive is one-based, hence the minus one.
                if (m_AcqCooperationType[m_AcqActive.Value - 1].Value == ListSequencerCooperationType.CorrPower ||
                    m_AcqCooperationType[m_AcqActive.Value - 1].Value == ListSequencerCooperationType.InverseCorrPower)
                {
                    dep.Value += (m_NumberOfActiveAnalysisStep.Value - m_NumberOfActiveAnalysisStep.PreviousValue);
                    FlexCapCommonFunctions.UpdateAnalysisStepReference(m_AcqActive.Value);
                }
            }
        }
    }
}
