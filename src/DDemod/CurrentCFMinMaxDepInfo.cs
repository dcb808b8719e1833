namespace BriroDor.Measurements.DDemod
{
    using System;
    using Keysight.SA.Data;
    using System.Collections;
    using BriroDor.Types;
    using BriroDor.InstInterfaces;
    
    /// <summary>
    /// Recomputes the center frequency default and limits when the current center frequency
    /// clipping range changes.
    /// </summary>
    internal class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }
        
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            InputFreqSetParameter cf = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            IEnumParameter port = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
            Hashtable pladb = _dic.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase db = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            
            double defaultCf = 1000000000; //Default value.
            // Port 2 defaults only apply when the Input Port is RF and the RF Input Port is Port
            // 2.
            bool isDefaultForRf = ((SignalInput)port.Value).Equals(SignalInput.Rf) && ((RfInputPort)rfPort.Value).Equals(RfInputPort.Port2); //Bool check for port values of Input port and RF Input Port for default values of Port 2 center freq.
            bool rfIn275Avail = (bool)pladb["RFInput2_75ohm_Available"] && isDefaultForRf; //Bool check for the port availablity
            bool rfPathSelAvail = (bool)pladb["RF Preselector Avail"] && isDefaultForRf;//Bool check for the port availablity
            
            if (isDefaultForRf)
            {
                // The 75 ohm default takes priority over the preselector default when the platform
                // reports both.
                if (rfIn275Avail)
                {
                    defaultCf = (double)pladb["RF2_75ohm_CFDefault"];
                }
                else if (rfPathSelAvail)
                {
                    defaultCf = (double)pladb["RFPreselPort2CFDef"];
                }

                //Center Frequency adjust within clipping range.
                if (cf.Value > clipMax)
                {
                    // An out-of-range center frequency is moved to half of clipMax, which is below
                    // the limit for any positive clipMax.
                    cf.Value = clipMax / 2;
                }

            }
            // For the external mixer the default is the midpoint of the hardware range, e.g. 10
            // and 20 give 15, overriding any Port 2 default.
            if (((SignalInput)port.Value).Equals(SignalInput.ExternalMixer))
            {
                double lowEndEmmCf = (double)db["ExmCfHwMin"];
                double highEndEmmCf = (double)db["ExmCfHwMax"];
                
                defaultCf = (lowEndEmmCf + highEndEmmCf) / 2;
            }
            
            //Adjust the clipping maximum and minimum values due to the battery overspec need.
           clipMax = clipMax - 5;  
           // Both limits narrow by 5 Hz, so a range of 100 to 200 becomes 105 to 195.
           clipMin = clipMin + 5;  
           cf.Refresh();
            
            // Limits are set before the default so the default is judged against the narrowed
            // range.
            FreqAdjUtilities.SafeSetMinMaxValue(cf, clipMin, clipMax);
            cf.DefaultValue = defaultCf;
        }
    }
}
