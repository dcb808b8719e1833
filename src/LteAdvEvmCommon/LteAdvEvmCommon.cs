/*
 * Declares a carrier-copy interface with the selected carrier key, a MAC setup helper contract,
 * and spectrum order choices with SCPI and GUI names.
 */
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LteAdvEvmCommon 
{
    public interface ILteAdvEvmCommon
    {
        void OnCopyToCc();
        string SelectedCCKey { get; }
    }

    /// <summary>
    /// Besides Execute, the helper exposes resource preparation and release, and returns a
    /// Hashtable of parameter data for a given carrier id.
    /// </summary>
    internal interface IMacSetupHelper
    {
        void Execute();
        System.Collections.Hashtable GetParameterDataForCC(int ccID);
        void PrepareResources();
        void ReleaseResources();
    }

    public enum SpectrumOrderType
    {
        [ScpiName("NORMal"), EnumGuiName("CommonNormal")]
        Normal = 0,
        [ScpiName("INVert"), EnumGuiName("Invert")]
        Invert = 1,
    }
}
