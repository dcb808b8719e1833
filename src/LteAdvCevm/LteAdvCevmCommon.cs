/*
 * Declares the view choices with their SCPI and GUI names, and a one-method callback interface
 * named for copying from EVM.
 */
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LteAdvCevm
{
    public enum ViewSelect
    {
        [ScpiName("MLISt")]
        [GuiName("Summary")]
        SUMMARY = 0,

        [ScpiName("PARameter")]
        [GuiName("Parameter")]
        Parameter = 1,

        [ScpiName("RESult")]
        [GuiName("Result")]
        RESULT = 2,

        [ScpiName("RFENvelope")]
        [GuiName("RF Envelope")]
        RFENVELOPE = 3,
    }

    internal interface ILteAdvCevmCopyFromEvm
    {
        void OnCopyFromEvm();
    }
}
