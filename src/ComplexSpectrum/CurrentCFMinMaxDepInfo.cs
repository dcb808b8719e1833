using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Handle the dependency between the center frequency and input port.
    /// </summary>
    public class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
    {
        /// <summary>
        /// constructor function
        /// </summary>
        /// <param name="dic">The Data Dictionary</param>
        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        { }
        /// <summary>
        /// Adjust the related parameters if the input port is changed.
        /// </summary>
        /// <param name="clipMin">The minimum frequency</param>
        /// <param name="clipMax">The maximum frequency</param>
        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
            // Recomputes the centre-frequency limits and default whenever the port-dependent range
            // changes.
            var cfParm = _dic.SafeGet<InputFreqSetParameter>(Keysight.SA.Data.CE.Input.CenterFrequencyTag);
            var inputPortParm = _dic.SafeGet<IEnumParameter>(Keysight.SA.Data.CE.Input.InputPortTag);
            var inputPortParm1 = _dic.SafeGet<IEnumParameter>(Keysight.SA.Data.CE.Input.RFInputPortTag);
            var platformDBService = InstrumentServiceProvider.GetService<ISystemDataService>();
            Hashtable platformDB = platformDBService.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>(CE.Configuration.ActiveDBTag);
            // 1 GHz default unless a port-specific branch below replaces it.
            double cfDefault = 1e9;
            if ((inputPortParm.Value).Equals(BriroDor.Types.SignalInput.SpecA) &&
                 (inputPortParm1.Value.Equals(BriroDor.Types.RfInputPort.Input2)))
            {
                var en = BriroDor.Utils.IoUtils.RFInput2mmWaveAvailable;
                // The preselector default takes precedence over the mm-wave default when both
                // apply.
                var flagRFPreselAvail = (bool)platformDB["RF Preselector Avail"];

                //change to use the CfDefault that is defined in Database
                if (flagRFPreselAvail)
                    cfDefault = (double)platformDB["RFPreselPort2CFDef"];
                else if (en)
                    cfDefault = (double)platformDB["RF2InputmmWaveCFDefault"]; //changed to use the CfDefault that is defined in Database

                // A centre frequency above the new maximum is moved to half the maximum, e.g. a 20
                // GHz limit gives 10 GHz.
                if (cfParm.Value > clipMax)
                { cfParm.Value = clipMax / 2.0; }
            }
            //For EXM, the default CF is the middle of the hardware range.
            if ((inputPortParm.Value).Equals(BriroDor.Types.SignalInput.SpecX))
            {
                // For SpecX the default is the midpoint, e.g. limits 1 GHz and 3 GHz give 2 GHz.
                double exmMin = (double)activeDB["ExmCfHwMin"];
                double exmMax = (double)activeDB["ExmCfHwMax"];
                cfDefault = (exmMin + exmMax) / 2.0;
            }
            IFrequencyParameter cfSourceExt;
            double disableAdjMin = InputFreqSetParameter.LookupPlatformMinFrequency(BriroDor.Types.SignalInput.SourceExternal, platformDB);
            double disableAdjMax = InputFreqSetParameter.LookupPlatformMaxFrequency(BriroDor.Types.SignalInput.SourceExternal, platformDB);
            cfSourceExt = (IFrequencyParameter)cfParm.GetFreqParm(BriroDor.Types.SignalInput.SourceExternal);

            if (cfSourceExt != null)
            {
                // The external-source range is reset only when its current min or max would itself
                // be rejected, keeping 5 Hz inside the platform limits.
                if (!cfSourceExt.IsValid(cfSourceExt.MaxValue)
                    || !cfSourceExt.IsValid(cfSourceExt.MinValue))
                {
                    //change to use the minimum or maxiumu frequency
                    //which is defined in Platform;
                    FreqAdjUtilities.SafeSetMinMaxValue(cfSourceExt, disableAdjMin + 5.0, disableAdjMax - 5.0);
                }
            }
            if (inputPortParm.Value.Equals(BriroDor.Types.SignalInput.SourceExternal))
            {
                //Force the cf set to the value between minimum and maxiumu frequency.
                clipMin = disableAdjMin;
                clipMax = disableAdjMax;
                // Selecting the external source discards the normal limits and uses a 0 Hz
                // default.
                cfDefault = 0.0;
            }
            // Limits are narrowed by 5 Hz on each side, e.g. 10 Hz to 26.5 GHz becomes 15 Hz to
            // 26.5 GHz minus 5 Hz.
            clipMax -= 5.0;
            clipMin += 5.0;
            // Refresh happens before the new limits are applied so they act on the parameter for
            // the current port.
            cfParm.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(cfParm, clipMin, clipMax);
            cfParm.DefaultValue = cfDefault;
        }
    }
}
