/*
 * String constant naming the calculation parameter key used by CalcStateFactory.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringCalc
    {
        public const string EvmResultIQOffset = "EvmResultIQOffset";    
    }
}
