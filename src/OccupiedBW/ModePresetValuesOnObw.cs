/*
 * Writes fixed preset measurement settings into a caller-supplied parameter dictionary, with one
 * static method per signal mode and no state of its own. Each method looks up named entries and
 * casts each one to its typed parameter interface. For most entries it stores a new DefaultValue
 * and then copies that default into Value, so one call both redefines the preset and applies it.
 * The methods do not depend on each other and can be called in any order. Each one writes only its
 * own set of keys, so any entry a method skips keeps whatever an earlier call or the user left in
 * it.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;


namespace BriroDor.Measurements.OccupiedBW
{
    /// <summary>
    /// Has only static methods and no fields, so the dictionary passed in is the only thing any
    /// call changes. Each lookup result is cast explicitly to the interface for that key, and a
    /// wrong entry type throws InvalidCastException partway through a method. Writes made before
    /// the throw stay in place, because nothing rolls them back. All nine methods set Average
    /// Number to 10. Every method except SetWlanDefaultValues also writes a Sweep Time default and
    /// a Sweep Points default.
    /// </summary>
    public class ModePresetValuesOnObw
    {
        /// <summary>
        /// Within each pair, DefaultValue is written before Value is copied from it. Reversing the
        /// two lines would copy the previous default rather than the new one. This preset is the
        /// only one that sets Resolution Bandwidth Auto to true, and the only one that turns Limit
        /// State off. Its Resolution Band Width of 27000 and Video Bandwidth of 270000 keep a 1:10
        /// ratio. Sweep Time Auto and Video Bandwidth Auto also end up true here, so three of the
        /// four Auto flags are on after this call.
        /// </summary>
        public static void SetSAMSDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.001;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 5000000;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 3000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 27000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 270000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Pairs an explicit Sweep Time of 0.0326 with Sweep Time Auto false, and an explicit
        /// Resolution Band Width of 30000 with Resolution Bandwidth Auto false. Video Bandwidth is
        /// written as 300000, but Video Bandwidth Auto is left true. The Limit of 5000000 is
        /// exactly half the Span of 10000000. The Resolution Band Width to Video Bandwidth ratio is
        /// 30000 to 300000, which is 1:10. The same pair of values appears in the TD-SCDMA and
        /// 1xEV-DO presets, but each method writes its own literals, so editing one does not change
        /// the others.
        /// </summary>
        public static void SetWCDMADefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.0326;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 10000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 300000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 5000000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Writes Sweep Time 0.03 but leaves Sweep Time Auto true, unlike the WCDMA preset, which
        /// turns it off. The Span is 4800000 and the Limit is 1600000, exactly one third of the
        /// span. Resolution Band Width 30000 is fixed with its Auto flag false, while Video
        /// Bandwidth 300000 keeps its Auto flag true. Sweep Points is 1001 and Limit State is on,
        /// as in most of the other presets.
        /// </summary>
        public static void SetTdscdmaDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.03;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 4800000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 300000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 1600000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Uses Sweep Time 0.0406 with Sweep Time Auto true, and a Span of 2000000. The Limit of
        /// 1480000 is 74 percent of that span. Resolution Band Width 12000 and Video Bandwidth
        /// 120000 keep the 1:10 ratio seen in most presets; this is the smallest fixed Resolution
        /// Band Width apart from the Bluetooth preset. The Limit literal 1480000 is repeated in
        /// SetCDMA1xEVDODefaultValues, so a change meant for both methods has to be made in both
        /// places.
        /// </summary>
        public static void SetCDMA2kDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.0406;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 2000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 12000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 120000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 1480000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Shares the Limit of 1480000 with the CDMA2000 preset but uses a wider Span of 3750000.
        /// Here the limit is about 39.5 percent of the span, against 74 percent in
        /// SetCDMA2kDefaultValues. Sweep Time is 0.005 with Sweep Time Auto true. Resolution Band
        /// Width 30000 is fixed with its Auto flag false, and Video Bandwidth 300000 keeps its Auto
        /// flag true. These bandwidth values match the WCDMA and TD-SCDMA presets.
        /// </summary>
        public static void SetCDMA1xEVDODefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.005;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 3750000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 300000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 1480000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Sets Sweep Time 0.002 with Sweep Time Auto false, and uses a Span of 20000000 with a
        /// Limit of 10000000, exactly half. Resolution Band Width 100000 and Video Bandwidth
        /// 1000000 keep a 1:10 ratio. The Sweep Time, Sweep Time Auto and Video Bandwidth writes
        /// match the LTE preset. Span, Resolution Band Width and Limit differ from LTE, so the two
        /// methods are not interchangeable.
        /// </summary>
        public static void SetWiMAXOFDMADefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.002;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 20000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 100000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 1000000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 10000000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// The only preset that sets Sweep Points to 2001; every other method that writes it uses
        /// 1001. Span 10000000 and Limit 5000000 match the WCDMA preset, with the limit again half
        /// the span. Resolution Band Width is 30000 while Video Bandwidth is 1000000, a ratio of
        /// about 1:33 rather than the 1:10 used by most presets. Sweep Time is fixed at 0.002 with
        /// Sweep Time Auto false.
        /// </summary>
        public static void SetLTEDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 0.002;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 10000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 1000000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 2001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 5000000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }

        /// <summary>
        /// Writes fifteen entries, the most of any method, against eleven in most others. It is the
        /// only method that writes x DB, Detector, Detector Auto and TriggerSource. Because no
        /// other method writes those four keys, they keep the values set here (-20, Rms, false and
        /// Free) after a later call to any other preset. It is also the only method that turns
        /// Video Bandwidth Auto off, with Resolution Band Width 10000 and Video Bandwidth 30000 at
        /// a 1:3 ratio. Sweep Time 1 is the largest of the presets, and the Limit of 1000000 is
        /// half the Span of 2000000.
        /// </summary>
        public static void SetBluetoothDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue = 1;
            ((ITimeParameter)dictionary["Sweep Time"]).Value = ((ITimeParameter)dictionary["Sweep Time"]).DefaultValue;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 2000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 10000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 30000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Sweep Points"]).DefaultValue = 1001;
            ((IIntParameter)dictionary["Sweep Points"]).Value = ((IIntParameter)dictionary["Sweep Points"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 1000000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IRelativeAmplitudeParameter)dictionary["x DB"]).DefaultValue = -20;
            ((IRelativeAmplitudeParameter)dictionary["x DB"]).Value = ((IRelativeAmplitudeParameter)dictionary["x DB"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
            ((IEnumParameter)dictionary["Detector"]).DefaultValue = BriroDor.Types.Detector.Rms;
            ((IEnumParameter)dictionary["Detector"]).Value = ((IEnumParameter)dictionary["Detector"]).DefaultValue;
            ((IBooleanParameter)dictionary["Detector Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Detector Auto"]).Value = ((IBooleanParameter)dictionary["Detector Auto"]).DefaultValue;
            ((IEnumParameter)dictionary["TriggerSource"]).DefaultValue = BriroDor.Types.TriggerSource.Free;
            ((IEnumParameter)dictionary["TriggerSource"]).Value = ((IEnumParameter)dictionary["TriggerSource"]).DefaultValue;
        }

        /// <summary>
        /// Writes nine entries and skips Sweep Time and Sweep Points, so both keep their prior
        /// default and value. For example, calling this after SetLTEDefaultValues leaves Sweep
        /// Points at 2001 and Sweep Time at 0.002, while Sweep Time Auto becomes true. The Limit of
        /// 20000000 is 80 percent of the Span of 25000000. Resolution Band Width 100000 and Video
        /// Bandwidth 1000000 keep a 1:10 ratio and match the WiMAX preset. Resolution Bandwidth
        /// Auto is off, while Video Bandwidth Auto is on.
        /// </summary>
        public static void SetWlanDefaultValues(IDataDictionary dictionary)
        {
            // Reset to default
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Sweep Time Auto"]).Value = ((IBooleanParameter)dictionary["Sweep Time Auto"]).DefaultValue;
            ((IIntParameter)dictionary["Average Number"]).DefaultValue = 10;
            ((IIntParameter)dictionary["Average Number"]).Value = ((IIntParameter)dictionary["Average Number"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Span"]).DefaultValue = 25000000;
            ((IFrequencyParameter)dictionary["Span"]).Value = ((IFrequencyParameter)dictionary["Span"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue = 100000;
            ((IFrequencyParameter)dictionary["Resolution Band Width"]).Value = ((IFrequencyParameter)dictionary["Resolution Band Width"]).DefaultValue;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue = false;
            ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Resolution Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue = 1000000;
            ((IFrequencyParameter)dictionary["Video Bandwidth"]).Value = ((IFrequencyParameter)dictionary["Video Bandwidth"]).DefaultValue;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).Value = ((IBooleanParameter)dictionary["Video Bandwidth Auto"]).DefaultValue;
            ((IFrequencyParameter)dictionary["Limit"]).DefaultValue = 20000000;
            ((IFrequencyParameter)dictionary["Limit"]).Value = ((IFrequencyParameter)dictionary["Limit"]).DefaultValue;
            ((IBooleanParameter)dictionary["Limit State"]).DefaultValue = true;
            ((IBooleanParameter)dictionary["Limit State"]).Value = ((IBooleanParameter)dictionary["Limit State"]).DefaultValue;
        }
    }
}
