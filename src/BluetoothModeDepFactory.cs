/*
 * Registers the Bluetooth mode's dependency objects with the given DependencyResolver. Each object
 * is built from the shared data dictionary, the measurement, or both. Several of them name others
 * in this list as superiors; for example, BTCfStepDepInfo depends on BTRadioStdDepInfo,
 * BTMeasSwappedEventDepInfo and BTCfStepAutoDepInfo.
 */
#region Using Directives

using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
#endregion
namespace BriroDor.Measurements
{
    /// <summary>
    /// This factory class adds DependencyInfo objects to the DependencyResolver.
    /// </summary>
    public class BluetoothModeDepFactory
    {
        /// <summary>
        /// Adding BT DependencyInfo to dependency resolver
        /// </summary>
        public static void AddDependencyInfo
            (DependencyResolver resolver, IDataDictionary data, IMeasurement meas)
        {
            resolver.Add(new BTChannelNumberDepInfo(data, meas));
            resolver.Add(new BTCenterFrequencyDepInfo(data, meas));
            // BTCfStepDepInfo and BTCfStepAutoDepInfo name each other as superiors. A direct step
            // change turns auto off, and auto being on lets the step be recomputed.
            resolver.Add(new BTCfStepDepInfo(data, meas));
            resolver.Add(new BTCfStepAutoDepInfo(data));
            resolver.Add(new BTGeographyDepInfo(data));
            resolver.Add(new BTLMHDepInfo(data));
            resolver.Add(new BTRadioStdDepInfo(data));
            resolver.Add(new BTPresetEventDepInfo(meas));
            resolver.Add(new BTMeasSwappedEventDepInfo(meas));
            resolver.Add(new LEPhyDepInfo(data, meas));            
        }
    }
}
