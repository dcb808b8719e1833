// Stand-in for the host platform's data model: GeneralAbortAndRestartDepInfo (Common.DR), a rule that
// follows the given rules on behalf of a measurement (whose restart the host performs).
using System.Collections;
using BriroDor.Application;

namespace Common.DR
{
    public class GeneralAbortAndRestartDepInfo : DependencyInfo
    {
        public GeneralAbortAndRestartDepInfo(IMeasurement measurement, params System.Type[] superiors) : base(superiors) { Measurement = _theMeas = measurement; }
        public GeneralAbortAndRestartDepInfo(IMeasurement measurement, IEnumerable superiors) : base(superiors) { Measurement = _theMeas = measurement; }
        protected IMeasurement _theMeas;
        public IMeasurement Measurement { get; }
        public int RestartCount { get; private set; }
        public override void Adjust() { RestartCount++; }
    }
}
