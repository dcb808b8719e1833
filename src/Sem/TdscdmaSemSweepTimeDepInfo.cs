/*
 * Extends the base SEM sweep-time dependency: after the base computes its value, an SA sweep type
 * with auto sweep time gets a further correction from the gate state, the analysis timeslot and
 * this offset's index.
 */
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    #region Support Classes

    public class TdscdmaSemSweepTimeDepInfo : SemSweepTimeDepInfo
    {
        private readonly IIntParameter _sweepPoints;
        private readonly IBooleanParameter _gateState;
        private readonly IEnumParameter _analysisTimeslot;
        private readonly int _index;

        public TdscdmaSemSweepTimeDepInfo(ITimeParameter sweepTime, IBooleanParameter sweepTimeAuto, ITimeParameter sweepTimeLimit,
            ITimeParameter fftTimeLimit, IEnumParameter sweepType, IBooleanParameter sweepTypeAuto, IEnumParameter sweepTypeRule,
            IIntParameter sweepPoints, IBooleanParameter gateState, IEnumParameter analysisTimeslot, int index, string[] superiors,
            string depInfoName, bool loCanSweep)
            : base(sweepTime, sweepTimeAuto, sweepTimeLimit, fftTimeLimit, sweepType, sweepTypeAuto, sweepTypeRule, superiors, depInfoName, loCanSweep)
        {
            _sweepPoints = sweepPoints;
            _gateState = gateState;
            _analysisTimeslot = analysisTimeslot;
            _index = index;
        }

        public override void Adjust()
        {
            // Must run first: the gated branch multiplies whatever time the base left in the
            // external object.
            base.Adjust();
            if ((BriroDor.Types.AcquisitionTech)_sweepType.Value == BriroDor.Types.AcquisitionTech.SA)
            {
                ITimeParameter parameter = (ITimeParameter)_externalObj;
                // Ungated with auto on, the base result is replaced by points × 0.005; for
                // example, 1001 sweep points gives 5.005. With auto off, the existing value stands
                // in both branches.
                if (!_gateState.Value)
                {
                    if (_sweepTimeAuto.Value)
                        parameter.Value = _sweepPoints.Value * 0.005;
                }
                else if(_sweepTimeAuto.Value)
                {
                    // Gated: DwPTS and UpPTS use their own factors, and any other timeslot uses
                    // the factor for _index, the value passed at construction.
                    if (((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)_analysisTimeslot.Value) == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS)
                        parameter.Value *= TdscdmaSweepTimeUtility.GetFactorDw();
                    else if (((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)_analysisTimeslot.Value) == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
                        parameter.Value *= TdscdmaSweepTimeUtility.GetFactorUp();
                    else 
                        parameter.Value *= TdscdmaSweepTimeUtility.GetFactorTs(_index);
               }
            }
        }
    }
    #endregion
}
