/*
 * Decides pass or fail for measured power against absolute and relative limits. Callers set the
 * measured values, the limits and a FailCondition, then call CheckIfTestPass. That method runs the
 * absolute test, the relative test or both, and combines the results according to the condition.
 */
using System;

namespace BriroDor.Measurements.Acpr
{
    public class AcpLimitEvaluator
    {
        #region Members
        public double AbsPowerInDbm { get; set; }
        public double RelPowerInDb { get; set; }
        public double RelPowerLimitInDb { get; set; }
        public FailCondition FailCondition { get; set; }
        public double AbsPowerLimitInDbm { get; set; }
        public bool IsTotalPower { get; set; }
        public double RelPsdInDb { get; set; }
        public double RelPsdLimitInDb { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// The relative test uses the total-power pair by default; set IsTotalPower to false to use
        /// the PSD pair instead.
        /// </summary>
        public AcpLimitEvaluator() { IsTotalPower = true; }
        public bool CheckIfTestPass()
        {
            var passed = false;
            var passed2 = true;
            bool passedAbs;
            bool passedRel;
            switch (FailCondition)
            {
                // Fails only when both tests fail, so the result is abs OR rel; e.g. abs passes
                // and rel fails gives a pass.
                case FailCondition.And:
                    passedAbs = DoAbsTest();
                    passedRel = DoRelTest();
                    passed2 = !passedAbs && !passedRel;
                    passed = !passed2;
                    break;
                // Fails when either test fails, so the result is abs AND rel.
                case FailCondition.Or:
                    passedAbs = DoAbsTest();
                    passedRel = DoRelTest();
                    passed2 = !passedAbs || !passedRel;
                    passed = !passed2;
                    break;
                case FailCondition.Absolute:
                    passed = DoAbsTest();
                    break;
                case FailCondition.Relative:
                    passed = DoRelTest();
                    break;
                default:
                    // Any FailCondition value outside these four cases throws.
                    throw new ArgumentOutOfRangeException();
            }
            return passed;

        }

        private bool DoRelTest()
        {
            var passed = false;
            if (IsTotalPower)
            {
                // The comparison is strict, so a value equal to its limit fails; e.g. -45 dB
                // against a -45 dB limit fails.
                if (RelPowerInDb < RelPowerLimitInDb)
                    passed = true;
            }
            else
            {
                if (RelPsdInDb < RelPsdLimitInDb)
                    passed = true;
            }
            return passed;
        }

        private bool DoAbsTest()
        {
            // The comparison is strict here too, so an absolute power equal to the limit fails.
            return AbsPowerInDbm < AbsPowerLimitInDbm;
        }
        #endregion

    }
}
