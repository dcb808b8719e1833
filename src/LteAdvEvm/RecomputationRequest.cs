/*
 * Names one component carrier and the recomputation to run for it. By default it names CC0 with
 * SubCcAnalysis.
 */
using System;

namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// This class indicates which 
    /// cc we need to init or reset when we aren't on the pulse dsp thread already
    /// </summary>
    public class RecomputationRequest
    {
        private LteAdvActiveCarrier _ccNumber = LteAdvActiveCarrier.CC0;

        private MAC.LteAdvEvmMac.RecomputationType _operation = MAC.LteAdvEvmMac.RecomputationType.SubCcAnalysis;

        public RecomputationRequest() { }

        /// <summary>
        /// CC number, CC0, CC1 etc.
        /// </summary>
        public LteAdvActiveCarrier CCNumber
        {
            set
            {
                _ccNumber = value;
            }

            get
            {
                return _ccNumber;
            }
        }

        /// <summary>
        /// Convert CCNumber to the index 
        /// </summary>
        public int CCIndex
        {
            get
            {
                // Takes the base-2 logarithm of the carrier's underlying value, so it assumes
                // one-bit flag values: a value of 4 gives index 2. The double result is truncated
                // to int.
                return (int)Math.Log((int)CCNumber, 2);
            }
        }

        /// <summary>
        /// The recomputation kind to run for the carrier; it defaults to SubCcAnalysis when never
        /// set.
        /// </summary>
        public MAC.LteAdvEvmMac.RecomputationType Operation
        {
            set
            {
                _operation = value;
            }

            get
            {
                return _operation;
            }
        }
    }
}
