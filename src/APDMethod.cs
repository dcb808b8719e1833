using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Selects whether the APD result is given as a distribution level or as a probability.
    /// </summary>
    public enum APDMethod
    {
        /// <summary>
        /// The ScpiName attributes define the remote-command tokens, so renaming them changes the
        /// command set.
        /// </summary>
        [EnumGuiName("DistLevel"), ScpiName("DLEVel")]
        DistLevel,

        [EnumGuiName("Probability"), ScpiName("PROBability")]
        Probability
    }
}
