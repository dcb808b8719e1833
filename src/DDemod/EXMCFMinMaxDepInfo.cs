/*
 * Recomputes the external-mixer center frequency limits and default whenever the base class
 * reports new clip bounds, and optionally resets the value to that default.
 */
namespace BriroDor.Measurements.DDemod
{
    using Keysight.SA.Data;
    using BriroDor.Types;
    using BriroDor.InstInterfaces;
    
    internal class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {
        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            // Center Freq format option.
            InputFreqSetParameter cfparam = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            ActiveDatabase db = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double lowEndEmmCf = (double)db["ExmCfHwMin"];
            double highEndEmmCf = (double)db["ExmCfHwMax"];
            
            // The default is the midpoint of the hardware range in the active database,
            // independent of the clip bounds passed in; for example, 60e9 and 90e9 give 75e9.
            double defaultCf = (lowEndEmmCf + highEndEmmCf) / 2;
            //Adjust the clipping maximum and minimum values due to the battery overspec need.
            clipMax = clipMax - 5;  
            clipMin = clipMin + 5;  
            cfparam.Refresh();

            // Limits and default go to the entry returned for SignalInput.ExternalMixer, not to
            // the Center Frequency parameter itself.
            IFrequencyParameter activeCfSetParam = (IFrequencyParameter)cfparam.GetParameter(SignalInput.ExternalMixer);            
            FreqAdjUtilities.SafeSetMinMaxValue(activeCfSetParam, clipMin, clipMax);
            activeCfSetParam.DefaultValue = defaultCf;

            if (isNeedToUpdateCfValue)
            {
                activeCfSetParam.Value = activeCfSetParam.DefaultValue;
            }            
        }
    }
}
