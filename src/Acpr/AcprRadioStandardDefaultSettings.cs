/*
 * Holds preset values for the adjacent channel power measurement for each radio standard, and
 * copies the matching set onto an AcprMeasurement's parameters. The constructor fills one
 * Hashtable per channel bandwidth, keyed by parameter-name strings. It then files those tables
 * into parent tables keyed by WiMAX profile or LTE standard enum values. SetMeasurementDefault
 * reads the measurement's mode, radio standard, preset profile and device selection, picks the
 * tables, and writes each value through small helpers that skip any key a table lacks. The state
 * shared by the methods is the measurement reference and the tables, which only the constructor
 * fills.
 */
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Types;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.MAC;
using AclrEnum = BriroDor.MAC.AclrEnum;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// One instance serves one measurement. The constructor builds every preset table for this
    /// instance. SetMeasurementDefault can then be called any number of times, and each call
    /// overwrites measurement parameters according to the mode, standard and device selection
    /// current at that moment. Nothing in the class keeps track of earlier calls.
    /// </summary>
    public class AcprRadioStandardDefaultSettings
    {
        /// <summary>
        /// Target of every write in SetMeasurementDefault. It is set from the constructor's
        /// argument with an as-cast, so it is null when that argument is not an AcprMeasurement.
        /// SetMeasurementDefault reads MeasurementMode from it before anything else and would throw
        /// NullReferenceException, so callers must pass an AcprMeasurement.
        /// </summary>
        private readonly AcprMeasurement m_acprMeasurement;

        /// <summary>
        /// Per-bandwidth WiMAX OFDMA preset tables, each mapping a parameter-name string to a boxed
        /// value. They are filled only in the constructor and reached later through the two WiMAX
        /// parent tables, never directly. Readonly fixes the reference, not the contents, so an
        /// entry changed through any reference is seen by every parent that holds the same table.
        /// </summary>
        private readonly Hashtable m_radioStdWimaxOfdmaBw10MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw14MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw15MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw17_5MHz = new Hashtable();
        /// <summary>
        /// Holds the set built around 1.25E6: a 6.25E6 span and 1.25E6 for carrier noise bandwidth,
        /// offset A and both integration bandwidths. It is filed in the IEEE parent under
        /// WimaxOfdmaPredefBW05.Bw125MHz and in no other parent.
        /// </summary>
        private readonly Hashtable _mRadioStdWimaxOfdmaBw125MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw20MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw28MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw3_5MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw4_375MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw5MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw7MHz = new Hashtable();
        private readonly Hashtable m_radioStdWimaxOfdmaBw8_75MHz = new Hashtable();
        /// <summary>
        /// Parent table for the IEEE WiMAX standard. Its keys are WimaxOfdmaPredefBW05 values and
        /// its values are the per-bandwidth tables. GetStandardPresetTableWiMAXOFDMA indexes it
        /// with the measurement's PresetProfileWimaxOfdmaIeee802_16e2005 cast to that enum. A
        /// profile with no entry yields null, and then no WiMAX preset is applied.
        /// </summary>
        private readonly Hashtable m_radioStdWimaxOfdmaIeee802_16e2005 = new Hashtable();
        /// <summary>
        /// Parent table for the WiBro standard, keyed by WimaxOfdmaPredefWibro values. It holds
        /// three tables. Two of them, the 8.75E6 and 1.75E7 ones, are the same objects that the
        /// IEEE parent holds, not copies.
        /// </summary>
        private readonly Hashtable m_radioStdWimaxOfdmaWibro = new Hashtable();

        /// <summary>
        /// Downlink parent table keyed by LteStandards values. SetMeasurementDefault reads it for
        /// every base-station-side parameter. It also reads it for the shared method, RBW, VBW and
        /// span settings, unless the device selection is RadioDevice.MS.
        /// </summary>
        private readonly Hashtable m_radioStdFddLte_DL = new Hashtable();
        /// <summary>
        /// Downlink per-bandwidth tables. Beyond what the WiMAX tables hold, they add carrier
        /// spacing, per-offset resolution-bandwidth and video-bandwidth flags, offset methods,
        /// absolute and carrier-relative limits, fail conditions and the offset-frequency
        /// definition. Only the LTE-family branch of SetMeasurementDefault reads them.
        /// </summary>
        private readonly Hashtable m_radioStdFddLte_DL_Bw10MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw15MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw1_4MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw20MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw3MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw5MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_DL_Bw200kHz = new Hashtable();
        /// <summary>
        /// Uplink parent table, keyed by the same seven LteStandards values as the downlink one.
        /// SetMeasurementDefault looks up both parents with one standard value and calls Contains
        /// on both results. The two key sets must therefore stay identical; otherwise one lookup
        /// returns null and that Contains call throws NullReferenceException.
        /// </summary>
        private readonly Hashtable m_radioStdFddLte_UL = new Hashtable();
        /// <summary>
        /// Uplink per-bandwidth tables. They feed every mobile-station-side parameter. They supply
        /// the shared method, RBW, VBW and span only when the device selection is RadioDevice.MS.
        /// </summary>
        private readonly Hashtable m_radioStdFddLte_UL_Bw10MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw15MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw1_4MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw20MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw3MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw5MHz = new Hashtable();
        private readonly Hashtable m_radioStdFddLte_UL_Bw200kHz = new Hashtable();

        /// <summary>
        /// Key strings shared by the writer, the constructor, and the reader,
        /// SetMeasurementDefault. Inside this class they serve only as Hashtable keys, so what
        /// matters is that writer and reader use the same constant. A value written under one key
        /// and read under another is skipped without error, because the Set helpers ignore keys
        /// they cannot find.
        /// </summary>
        private const string Name_MeasMethod = "AcpMeasurementMethod";
        /// <summary>
        /// Carrier spacing appears only in the LTE tables; the WiMAX branch does not look it up.
        /// </summary>
        private const string Name_CarrierSpacing = "AcpCarrierSpacingArray_BS";
        private const string Name_CarrierMeasNoiseBw = "AcpCarrierMeasurementNoiseBandwidthArray_BS";
        private const string Name_OffsetType = "AcpOffsetType";
        /// <summary>
        /// Letters A to F map, in order, to indices 0 to 5 of the measurement's per-offset
        /// parameter arrays. The same A-to-0 through F-to-5 mapping holds for every lettered group
        /// of keys below, on both the BS and the MS side.
        /// </summary>
        private const string Name_OffsetFrequency_A = "AcpOffsetFrequencyArray_BS_A";
        private const string Name_OffsetFrequency_B = "AcpOffsetFrequencyArray_BS_B";
        private const string Name_OffsetFrequency_C = "AcpOffsetFrequencyArray_BS_C";
        private const string Name_OffsetFrequency_D = "AcpOffsetFrequencyArray_BS_D";
        private const string Name_OffsetFrequency_E = "AcpOffsetFrequencyArray_BS_E";
        private const string Name_OffsetFrequency_F = "AcpOffsetFrequencyArray_BS_F";
        /// <summary>
        /// On/off flag per offset. WiMAX tables and downlink LTE tables turn on A and B and turn
        /// off C to F. Uplink LTE tables turn on only A, except the 200000 Hz uplink table, which
        /// turns on A and B.
        /// </summary>
        private const string Name_OffsetFrequencyState_A = "AcpOffsetFrequencyStateArrayBS_A";
        private const string Name_OffsetFrequencyState_B = "AcpOffsetFrequencyStateArrayBS_B";
        private const string Name_OffsetFrequencyState_C = "AcpOffsetFrequencyStateArrayBS_C";
        private const string Name_OffsetFrequencyState_D = "AcpOffsetFrequencyStateArrayBS_D";
        private const string Name_OffsetFrequencyState_E = "AcpOffsetFrequencyStateArrayBS_E";
        private const string Name_OffsetFrequencyState_F = "AcpOffsetFrequencyStateArrayBS_F";
        /// <summary>
        /// Integration bandwidth per offset, stored as a double. WiMAX tables set it equal to the
        /// channel bandwidth value for A and B. LTE tables set it equal to the carrier noise
        /// bandwidth. The one exception is offset B of the 200000 Hz uplink table, which uses
        /// 3840000.
        /// </summary>
        private const string Name_OffsetIntegBw_A = "AcpOffsetIntegrationBandwidthArray_BS_A";
        private const string Name_OffsetIntegBw_B = "AcpOffsetIntegrationBandwidthArray_BS_B";
        private const string Name_OffsetIntegBw_C = "AcpOffsetIntegrationBandwidthArray_BS_C";
        private const string Name_OffsetIntegBw_D = "AcpOffsetIntegrationBandwidthArray_BS_D";
        private const string Name_OffsetIntegBw_E = "AcpOffsetIntegrationBandwidthArray_BS_E";
        private const string Name_OffsetIntegBw_F = "AcpOffsetIntegrationBandwidthArray_BS_F";
        /// <summary>
        /// Values under these keys go to OffsetRbwUI in the WiMAX branch and to OffsetRbwUI_BS and
        /// OffsetRbwUI_MS in the LTE-family branch. No WiMAX table has any of these keys, and LTE
        /// tables have only A and B. So index 2 to 5, and for WiMAX every index, keeps whatever
        /// value the measurement already had.
        /// </summary>
        private const string Name_OffsetInfoBw_A = "AcpOffsetResolutionBandwidthArrayHW_BS_A";
        private const string Name_OffsetInfoBw_B = "AcpOffsetResolutionBandwidthArrayHW_BS_B";
        private const string Name_OffsetInfoBw_C = "AcpOffsetResolutionBandwidthArrayHW_BS_C";
        private const string Name_OffsetInfoBw_D = "AcpOffsetResolutionBandwidthArrayHW_BS_D";
        private const string Name_OffsetInfoBw_E = "AcpOffsetResolutionBandwidthArrayHW_BS_E";
        private const string Name_OffsetInfoBw_F = "AcpOffsetResolutionBandwidthArrayHW_BS_F";
        /// <summary>
        /// Per-offset resolution-bandwidth mode flags, read into OffsetRbwModeBS and
        /// OffsetRbwModeMS. The LTE tables from 1.4E6 to 2E7 set all six to true. The 200000 Hz
        /// tables set false instead: the downlink one for A and B, the uplink one for A only.
        /// </summary>
        private const string Name_OffsetResBwMode_A = "AcpOffsetResolutionBandwidthModeArrayBS_A";
        private const string Name_OffsetResBwMode_B = "AcpOffsetResolutionBandwidthModeArrayBS_B";
        private const string Name_OffsetResBwMode_C = "AcpOffsetResolutionBandwidthModeArrayBS_C";
        private const string Name_OffsetResBwMode_D = "AcpOffsetResolutionBandwidthModeArrayBS_D";
        private const string Name_OffsetResBwMode_E = "AcpOffsetResolutionBandwidthModeArrayBS_E";
        private const string Name_OffsetResBwMode_F = "AcpOffsetResolutionBandwidthModeArrayBS_F";
        /// <summary>
        /// Per-offset video-bandwidth state flags. LTE tables store only A and B, and the 200000 Hz
        /// uplink table stores only A. So indices 2 to 5 of these arrays are never changed by a
        /// preset.
        /// </summary>
        private const string Name_OffsetVideoBwMode_A = "AcpOffsetVideoBandwidthStateArrayBS_A";
        private const string Name_OffsetVideoBwMode_B = "AcpOffsetVideoBandwidthStateArrayBS_B";
        private const string Name_OffsetVideoBwMode_C = "AcpOffsetVideoBandwidthStateArrayBS_C";
        private const string Name_OffsetVideoBwMode_D = "AcpOffsetVideoBandwidthStateArrayBS_D";
        private const string Name_OffsetVideoBwMode_E = "AcpOffsetVideoBandwidthStateArrayBS_E";
        private const string Name_OffsetVideoBwMode_F = "AcpOffsetVideoBandwidthStateArrayBS_F";
        /// <summary>
        /// Per-offset method flags, stored as bool and read with SetBooleanValue. Every LTE table
        /// sets A and B to false, except the 200000 Hz uplink table, which sets B to true.
        /// </summary>
        private const string Name_OffsetMethod_A = "AcpOffsetMethodArrayBS_A";
        private const string Name_OffsetMethod_B = "AcpOffsetMethodArrayBS_B";
        private const string Name_OffsetMethod_C = "AcpOffsetMethodArrayBS_C";
        private const string Name_OffsetMethod_D = "AcpOffsetMethodArrayBS_D";
        private const string Name_OffsetMethod_E = "AcpOffsetMethodArrayBS_E";
        private const string Name_OffsetMethod_F = "AcpOffsetMethodArrayBS_F";
        /// <summary>
        /// One value per table rather than per offset. It is read separately for the two sides into
        /// OffsetFreqDefineBS and OffsetFreqDefineMS, with an inline cast to OffsetFreqDefineType.
        /// </summary>
        private const string Name_OffsetFreqDefine = "AcpOffsetFreqDefineArray";
        /// <summary>
        /// Absolute limits per offset, stored as doubles. Each downlink table uses one value for
        /// its stored offsets, and that value rises with bandwidth from -14.61 at 1.4E6 to -2.44 at
        /// 2E7. Uplink tables use -50.0 at every bandwidth.
        /// </summary>
        private const string Name_OffsetAbsLimit_A = "AcpOffsetAbsoluteLimitArrayBS_A";
        private const string Name_OffsetAbsLimit_B = "AcpOffsetAbsoluteLimitArrayBS_B";
        private const string Name_OffsetAbsLimit_C = "AcpOffsetAbsoluteLimitArrayBS_C";
        private const string Name_OffsetAbsLimit_D = "AcpOffsetAbsoluteLimitArrayBS_D";
        private const string Name_OffsetAbsLimit_E = "AcpOffsetAbsoluteLimitArrayBS_E";
        private const string Name_OffsetAbsLimit_F = "AcpOffsetAbsoluteLimitArrayBS_F";
        /// <summary>
        /// Carrier-relative limits per offset. Tables define only A and B, so indices 2 to 5 of
        /// CarRelativeLimitBS and CarRelativeLimitMS are left untouched by every preset.
        /// </summary>
        private const string Name_OffsetCarRelLimit_A = "AcpOffsetCarrierRelativeLimitArrayBS_A";
        private const string Name_OffsetCarRelLimit_B = "AcpOffsetCarrierRelativeLimitArrayBS_B";
        private const string Name_OffsetCarRelLimit_C = "AcpOffsetCarrierRelativeLimitArrayBS_C";
        private const string Name_OffsetCarRelLimit_D = "AcpOffsetCarrierRelativeLimitArrayBS_D";
        private const string Name_OffsetCarRelLimit_E = "AcpOffsetCarrierRelativeLimitArrayBS_E";
        private const string Name_OffsetCarRelLimit_F = "AcpOffsetCarrierRelativeLimitArrayBS_F";
        /// <summary>
        /// Fail conditions per offset, stored as FailCondition enum values. There is no helper for
        /// that type, so SetMeasurementDefault checks Contains and casts each one inline.
        /// </summary>
        private const string Name_OffsetFailMask_A = "AcpOffsetFailConditionArrayBS_A";
        private const string Name_OffsetFailMask_B = "AcpOffsetFailConditionArrayBS_B";
        private const string Name_OffsetFailMask_C = "AcpOffsetFailConditionArrayBS_C";
        private const string Name_OffsetFailMask_D = "AcpOffsetFailConditionArrayBS_D";
        private const string Name_OffsetFailMask_E = "AcpOffsetFailConditionArrayBS_E";
        private const string Name_OffsetFailMask_F = "AcpOffsetFailConditionArrayBS_F";

        /// <summary>
        /// Builds every preset table eagerly, and no other member changes them afterwards.
        /// Hashtable.Add throws ArgumentException on a repeated key, so adding a second entry under
        /// the same name in one table makes construction fail. If an existing entry must be
        /// replaced, use the indexer instead of Add.
        /// </summary>
        public AcprRadioStandardDefaultSettings(IMeasurement theMeas)
        {
            // The as-cast gives null for any other IMeasurement type. The rest of the constructor
            // works either way because it touches only the tables, but SetMeasurementDefault needs
            // a non-null measurement.
            m_acprMeasurement = theMeas as AcprMeasurement;

            // _radioStdWimaxOfdmaBw125MHz
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            // Every WiMAX table follows this layout. It holds a measurement method, detector
            // entries, a 100000 RBW, video-bandwidth auto false with a 1E6 value, sweep-time auto
            // true and 1001 sweep points. After these come carrier and offset values that scale
            // with the channel value. Span is five times that value, here 5 × 1.25E6 = 6.25E6.
            _mRadioStdWimaxOfdmaBw125MHz.Add("Detector", Detector.Average);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Detector Auto", true);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Resolution Band Width", 100000.0);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Video Bandwidth Auto", false);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Video Bandwidth", 1.0E6);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Span", 6.25E6);
            _mRadioStdWimaxOfdmaBw125MHz.Add("Sweep Time Auto", true);
            // Stored as a boxed int, not a double. The Set helpers unbox with an exact cast, so
            // this entry can be read only through SetIntValue; SetDoubleValue on it would throw
            // InvalidCastException. For the same reason, every value meant for SetDoubleValue must
            // be written as a double literal such as 5E6 or 100000.0, never as a bare integer.
            _mRadioStdWimaxOfdmaBw125MHz.Add("Sweep Points", 1001);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_CarrierMeasNoiseBw, 1.25E6);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            // States A and B are on and C to F off. OffsetFrequency and IntegBw entries exist only
            // for A and B, so when this preset is applied the disabled offsets keep their previous
            // frequency and bandwidth values.
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_A, true);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_B, true);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_C, false);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_D, false);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_E, false);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequencyState_F, false);
            // Offset A sits one channel width away and offset B two: 1.25E6 and 2.5E6, each
            // integrated over 1.25E6. Half the span is 3.125E6, which equals offset B plus half
            // its integration bandwidth (2.5E6 + 0.625E6). Every WiMAX table keeps this
            // relationship, since half of five widths equals two widths plus half a width.
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequency_A, 1.25E6);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetFrequency_B, 2.5E+06);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetIntegBw_A, 1.25E6);
            _mRadioStdWimaxOfdmaBw125MHz.Add(Name_OffsetIntegBw_B, 1.25E6);

            // m_radioStdWimaxOfdmaBw3_5MHz
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 3.5E6 = 1.75E7, the same five-times rule as every WiMAX table.
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Span", 1.75E+07);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw3_5MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_CarrierMeasNoiseBw, 3.5E6);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequencyState_F, false);
            // Offsets 3.5E6 and 7E6. Half the span is 8.75E6, which equals 7E6 + 3.5E6 / 2.
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequency_A, 3.5E6);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetFrequency_B, 7E+06);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetIntegBw_A, 3.5E6);
            m_radioStdWimaxOfdmaBw3_5MHz.Add(Name_OffsetIntegBw_B, 3.5E6);

            // m_radioStdWimaxOfdmaBw4_375MHz
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Video Bandwidth", 1.0E6);
            // 2.1875E7 = 5 × 4.375E6. This table is filed only in the WiBro parent and can be
            // reached only through the WiBro profile.
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Span", 2.1875E+07);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw4_375MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_CarrierMeasNoiseBw, 4.375E6);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequency_A, 4.375E6);
            // Offset B is twice offset A: 2 × 4.375E6 = 8.75E6.
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetFrequency_B, 8.75E6);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetIntegBw_A, 4.375E6);
            m_radioStdWimaxOfdmaBw4_375MHz.Add(Name_OffsetIntegBw_B, 4.375E6);

            // m_radioStdWimaxOfdmaBw5MHz
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw5MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw5MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw5MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw5MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw5MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 5E6 = 2.5E7.
            m_radioStdWimaxOfdmaBw5MHz.Add("Span", 2.5E+07);
            m_radioStdWimaxOfdmaBw5MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw5MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_CarrierMeasNoiseBw, 5E6);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequencyState_F, false);
            // 1E+07 and 1.0E7 are the same double. The exponent style differs across tables, but
            // each value read through SetDoubleValue is a double literal, which that method's
            // unboxing cast requires.
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequency_A, 5E6);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetFrequency_B, 1E+07);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetIntegBw_A, 5E6);
            m_radioStdWimaxOfdmaBw5MHz.Add(Name_OffsetIntegBw_B, 5E6);

            // m_radioStdWimaxOfdmaBw7MHz
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw7MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw7MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw7MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw7MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw7MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 7E6 = 3.5E7. Offsets are 7E6 and 1.4E7, each integrated over 7E6.
            m_radioStdWimaxOfdmaBw7MHz.Add("Span", 3.5E+07);
            m_radioStdWimaxOfdmaBw7MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw7MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_CarrierMeasNoiseBw, 7E6);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequency_A, 7E6);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetFrequency_B, 1.4E+07);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetIntegBw_A, 7E6);
            m_radioStdWimaxOfdmaBw7MHz.Add(Name_OffsetIntegBw_B, 7E6);

            // m_radioStdWimaxOfdmaBw8_75MHz
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Video Bandwidth", 1.0E6);
            // 4.375E7 = 5 × 8.75E6. This table object is added to both the IEEE and the WiBro
            // parent, so editing its entries changes the preset for both standards at once. To
            // make the two standards differ at this bandwidth, build and register a separate
            // table.
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Span", 4.375E+07);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw8_75MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_CarrierMeasNoiseBw, 8.75E+06);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequency_A, 8.75E+06);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetFrequency_B, 1.75E+07);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetIntegBw_A, 8.75E+06);
            m_radioStdWimaxOfdmaBw8_75MHz.Add(Name_OffsetIntegBw_B, 8.75E+06);

            // m_radioStdWimaxOfdmaBw10MHz
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw10MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw10MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw10MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw10MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw10MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 1E7 = 5E7 span, with offsets 1E7 and 2E7.
            m_radioStdWimaxOfdmaBw10MHz.Add("Span", 5E+07);
            m_radioStdWimaxOfdmaBw10MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw10MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_CarrierMeasNoiseBw, 1.0E+07);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequency_A, 1E+07);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetFrequency_B, 2E+07);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetIntegBw_A, 1E+07);
            m_radioStdWimaxOfdmaBw10MHz.Add(Name_OffsetIntegBw_B, 1E+07);

            // m_radioStdWimaxOfdmaBw14MHz
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw14MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw14MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw14MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw14MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw14MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 1.4E7 = 7E7. Offset B is 2.8E7.
            m_radioStdWimaxOfdmaBw14MHz.Add("Span", 7E+07);
            m_radioStdWimaxOfdmaBw14MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw14MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_CarrierMeasNoiseBw, 1.4E+07);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequency_A, 1.4E+07);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetFrequency_B, 2.8E+07);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetIntegBw_A, 1.4E+07);
            m_radioStdWimaxOfdmaBw14MHz.Add(Name_OffsetIntegBw_B, 1.4E+07);

            // m_radioStdWimaxOfdmaBw15MHz
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw15MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw15MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw15MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw15MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw15MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 1.5E7 = 7.5E7. Offset B is 3E7.
            m_radioStdWimaxOfdmaBw15MHz.Add("Span", 7.5E+07);
            m_radioStdWimaxOfdmaBw15MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw15MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_CarrierMeasNoiseBw, 1.5E+07);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequency_A, 1.5E+07);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetFrequency_B, 3E+07);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetIntegBw_A, 1.5E+07);
            m_radioStdWimaxOfdmaBw15MHz.Add(Name_OffsetIntegBw_B, 1.5E+07);

            // m_radioStdWimaxOfdmaBw17_5MHz
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Video Bandwidth", 1.0E6);
            // 8.75E7 = 5 × 1.75E7. Like the 8.75E6 table, this one is shared by reference with the
            // WiBro parent.
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Span", 8.75E+07);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw17_5MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_CarrierMeasNoiseBw, 1.75E+07);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequency_A, 1.75E+07);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetFrequency_B, 3.5E+07);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetIntegBw_A, 1.75E+07);
            m_radioStdWimaxOfdmaBw17_5MHz.Add(Name_OffsetIntegBw_B, 1.75E+07);

            // m_radioStdWimaxOfdmaBw20MHz
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw20MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw20MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw20MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw20MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw20MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 2E7 = 1E8. Offset B at 4E7 plus half of 2E7 gives 5E7, exactly half the span.
            m_radioStdWimaxOfdmaBw20MHz.Add("Span", 1E+08);
            m_radioStdWimaxOfdmaBw20MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw20MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_CarrierMeasNoiseBw, 2.0E+07);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequency_A, 2E+07);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetFrequency_B, 4E+07);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetIntegBw_A, 2E+07);
            m_radioStdWimaxOfdmaBw20MHz.Add(Name_OffsetIntegBw_B, 2E+07);

            // m_radioStdWimaxOfdmaBw28MHz
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdWimaxOfdmaBw28MHz.Add("Detector", Detector.Average);
            m_radioStdWimaxOfdmaBw28MHz.Add("Detector Auto", true);
            m_radioStdWimaxOfdmaBw28MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdWimaxOfdmaBw28MHz.Add("Video Bandwidth Auto", false);
            m_radioStdWimaxOfdmaBw28MHz.Add("Video Bandwidth", 1.0E6);
            // 5 × 2.8E7 = 1.4E8, the widest WiMAX span among these tables.
            m_radioStdWimaxOfdmaBw28MHz.Add("Span", 1.4E+08);
            m_radioStdWimaxOfdmaBw28MHz.Add("Sweep Time Auto", true);
            m_radioStdWimaxOfdmaBw28MHz.Add("Sweep Points", 1001);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_CarrierMeasNoiseBw, 2.8E+07);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequency_A, 2.8E+07);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetFrequency_B, 5.6E+07);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetIntegBw_A, 2.8E+07);
            m_radioStdWimaxOfdmaBw28MHz.Add(Name_OffsetIntegBw_B, 2.8E+07);

            // m_radioStdWimaxOfdmaIeee802_16e2005
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw125MHz, _mRadioStdWimaxOfdmaBw125MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw3_5MHz, m_radioStdWimaxOfdmaBw3_5MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw5MHz, m_radioStdWimaxOfdmaBw5MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw7MHz, m_radioStdWimaxOfdmaBw7MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw8_75MHz, m_radioStdWimaxOfdmaBw8_75MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw10MHz, m_radioStdWimaxOfdmaBw10MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw14MHz, m_radioStdWimaxOfdmaBw14MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw15MHz, m_radioStdWimaxOfdmaBw15MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw17_5MHz, m_radioStdWimaxOfdmaBw17_5MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw20MHz, m_radioStdWimaxOfdmaBw20MHz);
            m_radioStdWimaxOfdmaIeee802_16e2005.Add(WimaxOfdmaPredefBW05.Bw28MHz, m_radioStdWimaxOfdmaBw28MHz);

            // m_radioStdWimaxOfdmaWibro
            m_radioStdWimaxOfdmaWibro.Add(WimaxOfdmaPredefWibro.Bw4_375MHz, m_radioStdWimaxOfdmaBw4_375MHz);
            m_radioStdWimaxOfdmaWibro.Add(WimaxOfdmaPredefWibro.Bw8_75MHz, m_radioStdWimaxOfdmaBw8_75MHz);
            m_radioStdWimaxOfdmaWibro.Add(WimaxOfdmaPredefWibro.Bw17_5MHz, m_radioStdWimaxOfdmaBw17_5MHz);

            // m_radioStdFddLte_DL_Bw1_4MHz
            m_radioStdFddLte_DL_Bw1_4MHz.Add("Span", 7000000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            // The 1.4E6 and 3E6 downlink tables use a 51000 RBW, and 5E6 and wider use 100000. In
            // every mode that reads these tables, SetMeasurementDefault sets ResBwMode to true
            // just before writing this value.
            m_radioStdFddLte_DL_Bw1_4MHz.Add("Resolution Band Width", 51000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add("Video Bandwidth Auto", true);
            // Carrier spacing equals the bandwidth value, here 1.4E6. SetMeasurementDefault writes
            // it to every CarrierSpacingBS index below maxNumOfCarriers.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_CarrierSpacing, 1.4E+06);
            // Each downlink noise bandwidth is exactly 15000 wider than the uplink value for the
            // same bandwidth. Here it is 1095000 against 1080000 in the uplink 1.4E6 table, and
            // likewise 2715000 against 2700000, up to 18015000 against 18000000 at 2E7.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_CarrierMeasNoiseBw, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequencyState_F, false);
            // Offset A is one carrier spacing out and B two: 1.4E6 and 2.8E6. Half the 7E6 span is
            // 3.5E6, which is beyond offset B's outer edge at 2.8E6 + 1095000 / 2 = 3347500.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequency_A, 1400000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFrequency_B, 2800000.0);
            // Integration bandwidth is stored for all six offsets even though only A and B are on.
            // So OffsetIntegrationBandWidthBS entries 2 to 5 also become 1095000 when this preset
            // is applied.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_A, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_B, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_C, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_D, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_E, 1095000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetIntegBw_F, 1095000.0);
            // Per-offset RBW of 100000 for A and B only. It is 100000 even in the tables whose
            // main RBW is 51000.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            // All six resolution-bandwidth mode flags are true here and in the other downlink and
            // uplink tables from 1.4E6 to 2E7.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetVideoBwMode_B, true);
            // Offset methods A and B are false. Every LTE table except the 200000 Hz uplink one
            // uses false for both.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetMethod_B, false);
            // CenterFrequency in every LTE table except the 200000 Hz uplink one.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // Absolute limit of -14.61 for all six offsets. Across the downlink tables the value
            // rises with bandwidth: -14.61, -10.66, -8.45, -5.45, -3.69 and -2.44 for 1.4E6 to
            // 2E7.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_A, -14.61);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_B, -14.61);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_C, -14.61);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_D, -14.61);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_E, -14.61);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetAbsLimit_F, -14.61);
            // Carrier-relative limit of -44.2 for A and B, the same in all six downlink tables
            // from 1.4E6 to 2E7. The 200000 Hz downlink table uses different values per offset.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            // Only A and B fail conditions are stored. The reader checks Contains, so
            // OffsetFailConditionBS entries 2 to 5 keep their previous values whenever a downlink
            // preset is applied.
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw1_4MHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // m_radioStdFddLte_DL_Bw3MHz
            m_radioStdFddLte_DL_Bw3MHz.Add("Span", 15000000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_DL_Bw3MHz.Add("Resolution Band Width", 51000.0);
            // Resolution Bandwidth Auto appears in every LTE table except the two 1.4E6 ones. Its
            // key text differs from the Resolution Band Width key, so keep the two apart when
            // adding a reader, since a mistyped key is skipped without error.
            m_radioStdFddLte_DL_Bw3MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw3MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_CarrierSpacing, 3E+06);
            // 2715000 = 2700000 + 15000, the downlink margin over the uplink value.
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_CarrierMeasNoiseBw, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequencyState_F, false);
            // Offsets 3E6 and 6E6. Half the span is 7.5E6, which is beyond 6E6 + 2715000 / 2 =
            // 7357500.
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequency_A, 3E+06);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFrequency_B, 6E+06);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_A, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_B, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_C, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_D, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_E, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetIntegBw_F, 2715000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // -10.66 for all six offsets.
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_A, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_B, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_C, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_D, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_E, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetAbsLimit_F, -10.66);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw3MHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // m_radioStdFddLte_DL_Bw5MHz
            m_radioStdFddLte_DL_Bw5MHz.Add("Span", 25000000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_DL_Bw5MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw5MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_CarrierSpacing, 5E+06);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_CarrierMeasNoiseBw, 4515000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequency_A, 5E+06);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFrequency_B, 1E+07);
            // Only A and B integration bandwidths are stored in this table. Applying it therefore
            // leaves OffsetIntegrationBandWidthBS entries 2 to 5 as they were, whereas the 1.4E6,
            // 3E6, 1E7, 1.5E7 and 2E7 downlink tables write all six.
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetIntegBw_A, 4515000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetIntegBw_B, 4515000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // -8.45 for all six offsets.
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_A, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_B, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_C, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_D, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_E, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetAbsLimit_F, -8.45);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw5MHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // m_radioStdFddLte_DL_Bw10MHz
            m_radioStdFddLte_DL_Bw10MHz.Add("Span", 50000000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_DL_Bw10MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw10MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_CarrierSpacing, 1E+07);
            // 9015000 = 9000000 + 15000.
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_CarrierMeasNoiseBw, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequency_A, 1E+07);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFrequency_B, 2E+07);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_A, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_B, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_C, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_D, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_E, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetIntegBw_F, 9015000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // -5.45 for all six offsets.
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_A, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_B, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_C, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_D, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_E, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetAbsLimit_F, -5.45);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw10MHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // m_radioStdFddLte_DL_Bw15MHz
            m_radioStdFddLte_DL_Bw15MHz.Add("Span", 75000000.0);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_DL_Bw15MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_DL_Bw15MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw15MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw15MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_CarrierSpacing, 1.5E+07);
            // 1.3515E7 = 1.35E7 + 15000.
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_CarrierMeasNoiseBw, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequency_A, 1.5E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFrequency_B, 3E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_A, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_B, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_C, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_D, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_E, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetIntegBw_F, 1.3515E+07);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // -3.69 for all six offsets.
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_A, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_B, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_C, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_D, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_E, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetAbsLimit_F, -3.69);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw15MHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // m_radioStdFddLte_DL_Bw20MHz
            m_radioStdFddLte_DL_Bw20MHz.Add("Span", 100000000.0);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_DL_Bw20MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_DL_Bw20MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw20MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_DL_Bw20MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_CarrierSpacing, 2E+07);
            // 1.8015E7 = 1.8E7 + 15000.
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_CarrierMeasNoiseBw, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequency_A, 2E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFrequency_B, 4E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_A, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_B, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_C, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_D, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_E, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetIntegBw_F, 1.8015E+07);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // -2.44, the highest of the downlink absolute limits.
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_A, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_B, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_C, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_D, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_E, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetAbsLimit_F, -2.44);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetCarRelLimit_A, -44.2);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetCarRelLimit_B, -44.2);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw20MHz.Add(Name_OffsetFailMask_B, FailCondition.And);


            // m_radioStdFddLte_DL_Bw200kHz
            m_radioStdFddLte_DL_Bw200kHz.Add("Span", 1200000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            // RBW and VBW are both one tenth of the values in the 5E6 to 2E7 tables: 10000 and
            // 100000.
            m_radioStdFddLte_DL_Bw200kHz.Add("Resolution Band Width", 10000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_DL_Bw200kHz.Add("Video Bandwidth", 100000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_CarrierSpacing, 200000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_CarrierMeasNoiseBw, 180000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequencyState_F, false);
            // Offsets 300000 and 500000, rather than one and two carrier spacings.
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequency_A, 300000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFrequency_B, 500000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetIntegBw_A, 180000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetIntegBw_B, 180000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetInfoBw_A, 10000.0);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetInfoBw_B, 10000.0);
            // Resolution-bandwidth mode is false for A and B, where the wider tables use true. C
            // to F have no entries and keep their prior values.
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetResBwMode_A, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetResBwMode_B, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // Absolute limit of -22.45, stored for A and B only.
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetAbsLimit_A, -22.45);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetAbsLimit_B, -22.45);
            // Carrier-relative limits differ per offset here: -39.2 for A and -49.2 for B.
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetCarRelLimit_A, -39.2);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetCarRelLimit_B, -49.2);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_DL_Bw200kHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // Seven downlink standards are registered. A radio standard outside these keys makes
            // the Hashtable indexer return null, and the whole LTE-family block of
            // SetMeasurementDefault then writes nothing.
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw1_4MHz, m_radioStdFddLte_DL_Bw1_4MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw3MHz, m_radioStdFddLte_DL_Bw3MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw5MHz, m_radioStdFddLte_DL_Bw5MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw10MHz, m_radioStdFddLte_DL_Bw10MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw15MHz, m_radioStdFddLte_DL_Bw15MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw20MHz, m_radioStdFddLte_DL_Bw20MHz);
            m_radioStdFddLte_DL.Add(LteStandards.LteRelease8FddBw200kHz, m_radioStdFddLte_DL_Bw200kHz);

            // m_radioStdFddLte_UL_Bw1_4MHz
            m_radioStdFddLte_UL_Bw1_4MHz.Add("Span", 4200000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            // RBW of 51000, the same as the matching downlink table.
            m_radioStdFddLte_UL_Bw1_4MHz.Add("Resolution Band Width", 51000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_CarrierSpacing, 1.4E+06);
            // Noise bandwidth of 1080000; the downlink counterpart is 15000 higher.
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_CarrierMeasNoiseBw, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_A, true);
            // Only offset A is on for uplink. Offset B still has frequency and bandwidth entries,
            // so its MS-side values are written even while it stays off.
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequency_A, 1400000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFrequency_B, 2800000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_A, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_B, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_C, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_D, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_E, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetIntegBw_F, 1080000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            // Uplink absolute limit of -50.0 for all six offsets, the same at every uplink
            // bandwidth.
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            // Carrier-relative limit of -29.2 for A and B in all six uplink tables from 1.4E6 to
            // 2E7.
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            // The uplink tables from 1.4E6 to 2E7 store all six fail conditions, so
            // OffsetFailConditionMS entries 0 to 5 are all overwritten. Downlink presets touch
            // only OffsetFailConditionBS entries 0 and 1.
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw1_4MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw3MHz
            m_radioStdFddLte_UL_Bw3MHz.Add("Span", 9000000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw3MHz.Add("Resolution Band Width", 51000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw3MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_CarrierSpacing, 3E+06);
            // Noise bandwidth of 2700000, used for the carrier and for all six offset integration
            // bandwidths.
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_CarrierMeasNoiseBw, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequency_A, 3E+06);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFrequency_B, 6E+06);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_A, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_B, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_C, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_D, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_E, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetIntegBw_F, 2700000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw3MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw5MHz
            m_radioStdFddLte_UL_Bw5MHz.Add("Span", 15000000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw5MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw5MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_CarrierSpacing, 5E+06);
            // Noise bandwidth of 4500000. Unlike the downlink 5E6 table, this one stores all six
            // integration bandwidths.
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_CarrierMeasNoiseBw, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequency_A, 5E+06);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFrequency_B, 1E+07);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_A, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_B, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_C, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_D, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_E, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetIntegBw_F, 4500000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw5MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw10MHz
            m_radioStdFddLte_UL_Bw10MHz.Add("Span", 30000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw10MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw10MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_CarrierSpacing, 1E+07);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_CarrierMeasNoiseBw, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequency_A, 1E+07);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFrequency_B, 2E+07);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_A, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_B, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_C, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_D, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_E, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetIntegBw_F, 9000000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw10MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw15MHz
            m_radioStdFddLte_UL_Bw15MHz.Add("Span", 45000000.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw15MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_UL_Bw15MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw15MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw15MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_CarrierSpacing, 1.5E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_CarrierMeasNoiseBw, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequency_A, 1.5E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFrequency_B, 3E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_A, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_B, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_C, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_D, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_E, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetIntegBw_F, 1.35E+07);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw15MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw20MHz
            m_radioStdFddLte_UL_Bw20MHz.Add("Span", 60000000.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw20MHz.Add("Resolution Band Width", 100000.0);
            m_radioStdFddLte_UL_Bw20MHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw20MHz.Add("Video Bandwidth", 1000000.0);
            m_radioStdFddLte_UL_Bw20MHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_CarrierSpacing, 2E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_CarrierMeasNoiseBw, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_B, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequencyState_F, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequency_A, 2E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFrequency_B, 4E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_A, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_B, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_C, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_D, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_E, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetIntegBw_F, 1.8E+07);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetInfoBw_A, 100000.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetInfoBw_B, 100000.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_A, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_B, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_C, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_D, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_E, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetResBwMode_F, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetVideoBwMode_B, true);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetMethod_A, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetMethod_B, false);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.CenterFrequency);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_B, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_C, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_D, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_E, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetAbsLimit_F, -50.0);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetCarRelLimit_A, -29.2);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetCarRelLimit_B, -29.2);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_B, FailCondition.And);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_C, FailCondition.And);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_D, FailCondition.And);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_E, FailCondition.And);
            m_radioStdFddLte_UL_Bw20MHz.Add(Name_OffsetFailMask_F, FailCondition.And);

            // m_radioStdFddLte_UL_Bw200kHz
            m_radioStdFddLte_UL_Bw200kHz.Add("Span", 9884800.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_MeasMethod, AclrEnum.MeasurementMethod.Default);
            m_radioStdFddLte_UL_Bw200kHz.Add("Resolution Band Width", 10000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add("Resolution Bandwidth Auto", false);
            m_radioStdFddLte_UL_Bw200kHz.Add("Video Bandwidth", 100000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add("Video Bandwidth Auto", true);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_CarrierSpacing, 200000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_CarrierMeasNoiseBw, 180000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetType, AcprMiscParamStateFactory.OffsetType.Center);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_A, true);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_B, true);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_C, false);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_D, false);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_E, false);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequencyState_F, false);
            // Offset A sits one spacing out at 200000, and offset B much further out at 2500000.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequency_A, 200000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFrequency_B, 2500000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetIntegBw_A, 180000.0);
            // Offset B integrates over 3840000, far wider than the 180000 carrier. It is the only
            // LTE integration bandwidth that differs from the table's carrier noise bandwidth.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetIntegBw_B, 3840000.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetInfoBw_A, 10000.0);
            // Offset B uses a 30000 RBW and offset A 10000.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetInfoBw_B, 30000.0);
            // Only offset A has resolution-bandwidth mode and video-bandwidth state entries in
            // this table. OffsetRbwModeMS[1] and OffsetVideoBandwidthStateMS[1] therefore keep
            // their prior values for this standard.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetResBwMode_A, false);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetVideoBwMode_A, true);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetMethod_A, false);
            // Offset method B is true here, the only true offset method in any table.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetMethod_B, true);
            // The only table with FreqSpacingFromCarrier; every other LTE table uses
            // CenterFrequency.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFreqDefine, OffsetFreqDefineType.FreqSpacingFromCarrier);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetAbsLimit_A, -50.0);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetAbsLimit_B, -50.0);
            // -19.2 for A and -36.2 for B. Only A and B fail conditions are stored, so
            // OffsetFailConditionMS entries 2 to 5 keep their prior values for this standard.
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetCarRelLimit_A, -19.2);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetCarRelLimit_B, -36.2);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFailMask_A, FailCondition.And);
            m_radioStdFddLte_UL_Bw200kHz.Add(Name_OffsetFailMask_B, FailCondition.And);

            // Same seven keys as the downlink parent. When adding a standard, keep the two sets
            // identical, because SetMeasurementDefault reads both parents with one key.
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw1_4MHz, m_radioStdFddLte_UL_Bw1_4MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw3MHz, m_radioStdFddLte_UL_Bw3MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw5MHz, m_radioStdFddLte_UL_Bw5MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw10MHz, m_radioStdFddLte_UL_Bw10MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw15MHz, m_radioStdFddLte_UL_Bw15MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw20MHz, m_radioStdFddLte_UL_Bw20MHz);
            m_radioStdFddLte_UL.Add(LteStandards.LteRelease8FddBw200kHz, m_radioStdFddLte_UL_Bw200kHz);
        }

        /// <summary>
        /// Applies the preset for the measurement's current mode and radio standard. Parameters
        /// whose key is absent from the chosen table are left alone, so a call overwrites only what
        /// a preset defines. maxNumOfCarriers bounds the per-carrier loop of the LTE-family branch,
        /// and the four per-carrier arrays must have at least that many elements or indexing
        /// throws. The WiMAX branch does not use it.
        /// </summary>
        public void SetMeasurementDefault(int maxNumOfCarriers)
        {
            // Read once to choose the branch. The check inside the LTE-family branch reads
            // MeasurementMode again from the measurement.
            MeasMode curMeasMode = m_acprMeasurement.MeasurementMode;
            // Modes without a case, like SAMS, fall out of the switch and leave every parameter
            // unchanged.
            switch (curMeasMode)
            {
                // No preset tables exist for this mode, so nothing is written.
                case MeasMode.SAMS:
                    break;

                // WiMAX presets live in two parents chosen by radio standard, so the lookup goes
                // through GetStandardPresetTableWiMAXOFDMA. Values go to the single-sided arrays
                // such as OffsetFrequency and OffsetRbwUI, not to the BS/MS pairs that the
                // LTE-family branch uses.
                case MeasMode.WiMAXOFDMA:
                {
                    Hashtable curStandardPreset = GetStandardPresetTableWiMAXOFDMA();

                    // Null when the radio standard is neither WiMAX standard or the preset profile
                    // has no table; in that case nothing is written.
                    if(curStandardPreset != null)
                    {
                        // Read without a Contains check, so a missing key would come back from the
                        // Hashtable indexer as null and be assigned as is. Every table in this
                        // class stores this key.
                        m_acprMeasurement.MeasurementMethod.Value = curStandardPreset[Name_MeasMethod];
                        // Example for the IEEE 5E6 profile: ResBW becomes 100000, VideoBW 1E6,
                        // VideoBwAutoState false and Span 2.5E7.
                        SetDoubleValue(m_acprMeasurement.ResBW, curStandardPreset, "Resolution Band Width");
                        SetDoubleValue(m_acprMeasurement.VideoBW, curStandardPreset, "Video Bandwidth");
                        SetBooleanValue(m_acprMeasurement.VideoBwAutoState, curStandardPreset, "Video Bandwidth Auto");
                        SetDoubleValue(m_acprMeasurement.SweepTime, curStandardPreset, "Sweep Time");                        
                        SetDoubleValue(m_acprMeasurement.Span, curStandardPreset, "Span");

                        // Only indices 0 and 1 are written, both with the same noise bandwidth.
                        SetDoubleValue(m_acprMeasurement.CarrierMeasurementNoiseBandwidth[0], curStandardPreset, Name_CarrierMeasNoiseBw);
                        SetDoubleValue(m_acprMeasurement.CarrierMeasurementNoiseBandwidth[1], curStandardPreset, Name_CarrierMeasNoiseBw);

                        // With any WiMAX table, A and B become true and C to F false.
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[0], curStandardPreset, Name_OffsetFrequencyState_A);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[1], curStandardPreset, Name_OffsetFrequencyState_B);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[2], curStandardPreset, Name_OffsetFrequencyState_C);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[3], curStandardPreset, Name_OffsetFrequencyState_D);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[4], curStandardPreset, Name_OffsetFrequencyState_E);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyState[5], curStandardPreset, Name_OffsetFrequencyState_F);

                        // WiMAX tables hold only A and B frequencies, so the C to F lookups find
                        // nothing and indices 2 to 5 keep their values.
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[0], curStandardPreset, Name_OffsetFrequency_A);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[1], curStandardPreset, Name_OffsetFrequency_B);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[2], curStandardPreset, Name_OffsetFrequency_C);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[3], curStandardPreset, Name_OffsetFrequency_D);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[4], curStandardPreset, Name_OffsetFrequency_E);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequency[5], curStandardPreset, Name_OffsetFrequency_F);

                        // As with the frequencies, only indices 0 and 1 change. For the 7E6
                        // profile both become 7E6.
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[0], curStandardPreset, Name_OffsetIntegBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[1], curStandardPreset, Name_OffsetIntegBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[2], curStandardPreset, Name_OffsetIntegBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[3], curStandardPreset, Name_OffsetIntegBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[4], curStandardPreset, Name_OffsetIntegBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidth[5], curStandardPreset, Name_OffsetIntegBw_F);

                        // No WiMAX table has any of these keys, so all six OffsetRbwUI values stay
                        // as they were.
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[0], curStandardPreset, Name_OffsetInfoBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[1], curStandardPreset, Name_OffsetInfoBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[2], curStandardPreset, Name_OffsetInfoBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[3], curStandardPreset, Name_OffsetInfoBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[4], curStandardPreset, Name_OffsetInfoBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI[5], curStandardPreset, Name_OffsetInfoBw_F);
                    }
                }
                    break;

                // Three modes share the LTE tables. Both parents are indexed with
                // RadioStandard.Value cast to LteStandards, so in these modes RadioStandard must
                // hold a value that unboxes to that enum.
                case MeasMode.FDDLTEADV:
                case MeasMode.TDDLTEADV:
                case MeasMode.NR5G:
                {
                    // The downlink and uplink tables for the current standard. They feed the
                    // BS-side and MS-side parameters respectively, whatever the device selection.
                    Hashtable curStandardPresetForDL = (Hashtable)m_radioStdFddLte_DL[(LteStandards)m_acprMeasurement.RadioStandard.Value];
                    Hashtable curStandardPresetForUL = (Hashtable)m_radioStdFddLte_UL[(LteStandards)m_acprMeasurement.RadioStandard.Value];

                    // The table for the settings shared by both sides: method, RBW, VBW and span.
                    // It is the downlink table by default and is replaced just below for a mobile
                    // station.
                    Hashtable curStandardPreset = (Hashtable)m_radioStdFddLte_DL[(LteStandards)m_acprMeasurement.RadioStandard.Value];

                    if ((RadioDevice)m_acprMeasurement.DeviceSelectionDataObject.Value == RadioDevice.MS) // Mobile Station (UpLink)
                    {
                        // Example: for the 5E6 standard with MS selected, Span becomes 1.5E7 from
                        // the uplink table instead of 2.5E7 from the downlink one.
                        curStandardPreset = (Hashtable)m_radioStdFddLte_UL[(LteStandards)m_acprMeasurement.RadioStandard.Value];
                    }

                    // Null only for a standard missing from the parents. Because both parents hold
                    // the same keys, a non-null result also means curStandardPresetForDL and
                    // curStandardPresetForUL are both non-null, which the Contains calls below
                    // rely on.
                    if (curStandardPreset != null)
                    {
                        m_acprMeasurement.MeasurementMethod.Value = curStandardPreset[Name_MeasMethod];

                        // True for each of the three modes that reach this case, so RBW mode is
                        // set before ResBW is written.
                        if(m_acprMeasurement.MeasurementMode == MeasMode.TDDLTEADV
                           || m_acprMeasurement.MeasurementMode == MeasMode.FDDLTEADV
                           || m_acprMeasurement.MeasurementMode == MeasMode.NR5G)
                        {
                            m_acprMeasurement.ResBwMode.Value = true; // Auto RBW
                        }

                        // Only these four settings come from curStandardPreset. Everything after
                        // this point takes its value from the downlink or uplink table according
                        // to side.
                        SetDoubleValue(m_acprMeasurement.ResBW, curStandardPreset, "Resolution Band Width");
                        SetDoubleValue(m_acprMeasurement.VideoBW, curStandardPreset, "Video Bandwidth");
                        SetBooleanValue(m_acprMeasurement.VideoBwAutoState, curStandardPreset, "Video Bandwidth Auto");
                        SetDoubleValue(m_acprMeasurement.Span, curStandardPreset, "Span");

                        // When the measurement has no PresetNumOfCarriers parameter, both carrier
                        // counts reset to 1. Otherwise both take its value, so BS and MS always
                        // end up with equal counts.
                        if (m_acprMeasurement.PresetNumOfCarriers == null)
                        {
                            m_acprMeasurement.NumberOfCarriersBS.Value = 1;
                            m_acprMeasurement.NumberOfCarriersMS.Value = 1;
                        }
                        else
                        {
                            m_acprMeasurement.NumberOfCarriersBS.Value = m_acprMeasurement.PresetNumOfCarriers.Value;
                            m_acprMeasurement.NumberOfCarriersMS.Value = m_acprMeasurement.PresetNumOfCarriers.Value;
                        }

                        // Every carrier index below maxNumOfCarriers gets the same spacing and
                        // noise bandwidth, independent of the carrier counts just set. Example
                        // with the 1E7 standard and maxNumOfCarriers 3: both spacing arrays get
                        // 1E7 at indices 0 to 2, BS noise bandwidths get 9015000 and MS noise
                        // bandwidths 9000000. With 0, nothing is written.
                        for (int i = 0; i < maxNumOfCarriers; i++)
                        {
                            SetDoubleValue(m_acprMeasurement.CarrierSpacingBS[i], curStandardPresetForDL, Name_CarrierSpacing);
                            SetDoubleValue(m_acprMeasurement.CarrierSpacingMS[i], curStandardPresetForUL, Name_CarrierSpacing);

                            SetDoubleValue(m_acprMeasurement.CarrierMeasurementNoiseBandwidthBS[i], curStandardPresetForDL, Name_CarrierMeasNoiseBw);
                            SetDoubleValue(m_acprMeasurement.CarrierMeasurementNoiseBandwidthMS[i], curStandardPresetForUL, Name_CarrierMeasNoiseBw);
                        }

                        // From here each lettered key is copied twice: from the downlink table
                        // into a BS array and from the uplink table into an MS array, at index 0
                        // to 5 for A to F.
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[0], curStandardPresetForDL, Name_OffsetFrequencyState_A);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[1], curStandardPresetForDL, Name_OffsetFrequencyState_B);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[2], curStandardPresetForDL, Name_OffsetFrequencyState_C);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[3], curStandardPresetForDL, Name_OffsetFrequencyState_D);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[4], curStandardPresetForDL, Name_OffsetFrequencyState_E);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateBS[5], curStandardPresetForDL, Name_OffsetFrequencyState_F);

                        // For the 1.4E6 to 2E7 standards this turns MS offset A on and B to F off,
                        // while on the BS side A and B are on.
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[0], curStandardPresetForUL, Name_OffsetFrequencyState_A);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[1], curStandardPresetForUL, Name_OffsetFrequencyState_B);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[2], curStandardPresetForUL, Name_OffsetFrequencyState_C);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[3], curStandardPresetForUL, Name_OffsetFrequencyState_D);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[4], curStandardPresetForUL, Name_OffsetFrequencyState_E);
                        SetBooleanValue(m_acprMeasurement.OffsetFrequencyStateMS[5], curStandardPresetForUL, Name_OffsetFrequencyState_F);

                        // Example for the 2E7 standard: OffsetFrequencyBS[0] becomes 2E7 and [1]
                        // becomes 4E7, while indices 2 to 5 are untouched because no table stores
                        // C to F frequencies.
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[0], curStandardPresetForDL, Name_OffsetFrequency_A);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[1], curStandardPresetForDL, Name_OffsetFrequency_B);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[2], curStandardPresetForDL, Name_OffsetFrequency_C);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[3], curStandardPresetForDL, Name_OffsetFrequency_D);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[4], curStandardPresetForDL, Name_OffsetFrequency_E);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyBS[5], curStandardPresetForDL, Name_OffsetFrequency_F);

                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[0], curStandardPresetForUL, Name_OffsetFrequency_A);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[1], curStandardPresetForUL, Name_OffsetFrequency_B);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[2], curStandardPresetForUL, Name_OffsetFrequency_C);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[3], curStandardPresetForUL, Name_OffsetFrequency_D);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[4], curStandardPresetForUL, Name_OffsetFrequency_E);
                        SetDoubleValue(m_acprMeasurement.OffsetFrequencyMS[5], curStandardPresetForUL, Name_OffsetFrequency_F);

                        // Which entries change depends on the table. Most LTE tables store all six
                        // integration bandwidths; the 5E6 downlink table and both 200000 Hz tables
                        // store only A and B.
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[0], curStandardPresetForDL, Name_OffsetIntegBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[1], curStandardPresetForDL, Name_OffsetIntegBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[2], curStandardPresetForDL, Name_OffsetIntegBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[3], curStandardPresetForDL, Name_OffsetIntegBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[4], curStandardPresetForDL, Name_OffsetIntegBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthBS[5], curStandardPresetForDL, Name_OffsetIntegBw_F);

                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[0], curStandardPresetForUL, Name_OffsetIntegBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[1], curStandardPresetForUL, Name_OffsetIntegBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[2], curStandardPresetForUL, Name_OffsetIntegBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[3], curStandardPresetForUL, Name_OffsetIntegBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[4], curStandardPresetForUL, Name_OffsetIntegBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetIntegrationBandWidthMS[5], curStandardPresetForUL, Name_OffsetIntegBw_F);

                        // Only entries 0 and 1 can change here, since no table stores C to F
                        // resolution bandwidths.
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[0], curStandardPresetForDL, Name_OffsetInfoBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[1], curStandardPresetForDL, Name_OffsetInfoBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[2], curStandardPresetForDL, Name_OffsetInfoBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[3], curStandardPresetForDL, Name_OffsetInfoBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[4], curStandardPresetForDL, Name_OffsetInfoBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_BS[5], curStandardPresetForDL, Name_OffsetInfoBw_F);

                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[0], curStandardPresetForUL, Name_OffsetInfoBw_A);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[1], curStandardPresetForUL, Name_OffsetInfoBw_B);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[2], curStandardPresetForUL, Name_OffsetInfoBw_C);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[3], curStandardPresetForUL, Name_OffsetInfoBw_D);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[4], curStandardPresetForUL, Name_OffsetInfoBw_E);
                        SetDoubleValue(m_acprMeasurement.OffsetRbwUI_MS[5], curStandardPresetForUL, Name_OffsetInfoBw_F);

                        // For the 200000 Hz standard, BS flags 0 and 1 and MS flag 0 become false.
                        // Every other LTE standard sets all six to true on both sides.
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[0], curStandardPresetForDL, Name_OffsetResBwMode_A);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[1], curStandardPresetForDL, Name_OffsetResBwMode_B);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[2], curStandardPresetForDL, Name_OffsetResBwMode_C);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[3], curStandardPresetForDL, Name_OffsetResBwMode_D);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[4], curStandardPresetForDL, Name_OffsetResBwMode_E);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeBS[5], curStandardPresetForDL, Name_OffsetResBwMode_F);

                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[0], curStandardPresetForUL, Name_OffsetResBwMode_A);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[1], curStandardPresetForUL, Name_OffsetResBwMode_B);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[2], curStandardPresetForUL, Name_OffsetResBwMode_C);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[3], curStandardPresetForUL, Name_OffsetResBwMode_D);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[4], curStandardPresetForUL, Name_OffsetResBwMode_E);
                        SetBooleanValue(m_acprMeasurement.OffsetRbwModeMS[5], curStandardPresetForUL, Name_OffsetResBwMode_F);

                        // Only indices 0 and 1 change on each side, and only index 0 on the MS
                        // side for the 200000 Hz standard.
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[0], curStandardPresetForDL, Name_OffsetVideoBwMode_A);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[1], curStandardPresetForDL, Name_OffsetVideoBwMode_B);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[2], curStandardPresetForDL, Name_OffsetVideoBwMode_C);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[3], curStandardPresetForDL, Name_OffsetVideoBwMode_D);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[4], curStandardPresetForDL, Name_OffsetVideoBwMode_E);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateBS[5], curStandardPresetForDL, Name_OffsetVideoBwMode_F);

                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[0], curStandardPresetForUL, Name_OffsetVideoBwMode_A);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[1], curStandardPresetForUL, Name_OffsetVideoBwMode_B);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[2], curStandardPresetForUL, Name_OffsetVideoBwMode_C);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[3], curStandardPresetForUL, Name_OffsetVideoBwMode_D);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[4], curStandardPresetForUL, Name_OffsetVideoBwMode_E);
                        SetBooleanValue(m_acprMeasurement.OffsetVideoBandwidthStateMS[5], curStandardPresetForUL, Name_OffsetVideoBwMode_F);

                        // The only true offset method any preset writes is OffsetMethodMS[1], for
                        // the 200000 Hz standard.
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[0], curStandardPresetForDL, Name_OffsetMethod_A);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[1], curStandardPresetForDL, Name_OffsetMethod_B);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[2], curStandardPresetForDL, Name_OffsetMethod_C);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[3], curStandardPresetForDL, Name_OffsetMethod_D);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[4], curStandardPresetForDL, Name_OffsetMethod_E);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodBS[5], curStandardPresetForDL, Name_OffsetMethod_F);

                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[0], curStandardPresetForUL, Name_OffsetMethod_A);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[1], curStandardPresetForUL, Name_OffsetMethod_B);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[2], curStandardPresetForUL, Name_OffsetMethod_C);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[3], curStandardPresetForUL, Name_OffsetMethod_D);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[4], curStandardPresetForUL, Name_OffsetMethod_E);
                        SetBooleanValue(m_acprMeasurement.OffsetMethodMS[5], curStandardPresetForUL, Name_OffsetMethod_F);

                        // BS limits come from the downlink table, for example -8.45 at all six
                        // indices for the 5E6 standard. MS limits are -50.0.
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[0], curStandardPresetForDL, Name_OffsetAbsLimit_A);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[1], curStandardPresetForDL, Name_OffsetAbsLimit_B);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[2], curStandardPresetForDL, Name_OffsetAbsLimit_C);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[3], curStandardPresetForDL, Name_OffsetAbsLimit_D);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[4], curStandardPresetForDL, Name_OffsetAbsLimit_E);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitBS[5], curStandardPresetForDL, Name_OffsetAbsLimit_F);

                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[0], curStandardPresetForUL, Name_OffsetAbsLimit_A);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[1], curStandardPresetForUL, Name_OffsetAbsLimit_B);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[2], curStandardPresetForUL, Name_OffsetAbsLimit_C);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[3], curStandardPresetForUL, Name_OffsetAbsLimit_D);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[4], curStandardPresetForUL, Name_OffsetAbsLimit_E);
                        SetDoubleValue(m_acprMeasurement.OffsetAbsLimitMS[5], curStandardPresetForUL, Name_OffsetAbsLimit_F);

                        // Carrier-relative limits exist for A and B only, so indices 2 to 5 on
                        // both sides are never written by a preset.
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[0], curStandardPresetForDL, Name_OffsetCarRelLimit_A);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[1], curStandardPresetForDL, Name_OffsetCarRelLimit_B);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[2], curStandardPresetForDL, Name_OffsetCarRelLimit_C);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[3], curStandardPresetForDL, Name_OffsetCarRelLimit_D);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[4], curStandardPresetForDL, Name_OffsetCarRelLimit_E);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitBS[5], curStandardPresetForDL, Name_OffsetCarRelLimit_F);

                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[0], curStandardPresetForUL, Name_OffsetCarRelLimit_A);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[1], curStandardPresetForUL, Name_OffsetCarRelLimit_B);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[2], curStandardPresetForUL, Name_OffsetCarRelLimit_C);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[3], curStandardPresetForUL, Name_OffsetCarRelLimit_D);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[4], curStandardPresetForUL, Name_OffsetCarRelLimit_E);
                        SetDoubleValue(m_acprMeasurement.CarRelativeLimitMS[5], curStandardPresetForUL, Name_OffsetCarRelLimit_F);

                        // FailCondition values are cast inline because there is no enum helper.
                        // Each key is checked first because downlink tables store only A and B,
                        // and the indexer would otherwise return null, which cannot be unboxed to
                        // FailCondition.
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_A))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[0].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_A];
                        }
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_B))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[1].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_B];
                        }
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_C))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[2].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_C];
                        }
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_D))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[3].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_D];
                        }
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_E))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[4].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_E];
                        }
                        if (curStandardPresetForDL.Contains(Name_OffsetFailMask_F))
                        {
                            m_acprMeasurement.OffsetFailConditionBS[5].Value =
                                (FailCondition)curStandardPresetForDL[Name_OffsetFailMask_F];
                        }

                        // The uplink tables from 1.4E6 to 2E7 store all six conditions; the 200000
                        // Hz one stores only A and B.
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_A))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[0].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_A];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_B))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[1].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_B];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_C))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[2].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_C];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_D))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[3].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_D];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_E))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[4].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_E];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFailMask_F))
                        {
                            m_acprMeasurement.OffsetFailConditionMS[5].Value =
                                (FailCondition)curStandardPresetForUL[Name_OffsetFailMask_F];
                        }

                        // Every LTE table stores this key, so both sides are always set. For the
                        // 200000 Hz standard the MS side gets FreqSpacingFromCarrier while the BS
                        // side gets CenterFrequency.
                        if (curStandardPresetForDL.Contains(Name_OffsetFreqDefine))
                        {
                            m_acprMeasurement.OffsetFreqDefineBS.Value =
                                (OffsetFreqDefineType)curStandardPresetForDL[Name_OffsetFreqDefine];
                        }
                        if (curStandardPresetForUL.Contains(Name_OffsetFreqDefine))
                        {
                            m_acprMeasurement.OffsetFreqDefineMS.Value =
                                (OffsetFreqDefineType)curStandardPresetForUL[Name_OffsetFreqDefine];
                        }
                    }
                }
                    break;
            }
        }

        /// <summary>
        /// Writes the table value only when the key is present, so a preset that omits a key leaves
        /// the parameter as it was. The stored value must be a boxed bool, and any other type
        /// throws InvalidCastException at the cast. Example: Name_OffsetFrequencyState_C holds
        /// false in a WiMAX table, so target.Value becomes false; in a table without that key,
        /// nothing happens.
        /// </summary>
        private void SetBooleanValue(IParameter<bool> target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                target.Value = (bool)table[key];
            }
        }

        /// <summary>
        /// Same pattern for int parameters. The stored value must be a boxed int exactly, such as
        /// the 1001 kept under Sweep Points, because unboxing does not convert between numeric
        /// types.
        /// </summary>
        private void SetIntValue(IParameter<int> target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                target.Value = (int)table[key];
            }
        }

        /// <summary>
        /// Same pattern for double parameters. The cast is an unboxing, so an entry stored as an
        /// int, for example 5000000 with no decimal point or exponent, would throw
        /// InvalidCastException instead of converting.
        /// </summary>
        private void SetDoubleValue(IParameter<double> target, Hashtable table, string key)
        {
            if (table.Contains(key))
            {
                target.Value = (double)table[key];
            }
        }

        /// <summary>
        /// Picks the WiMAX per-bandwidth table in two steps. The radio standard selects the parent,
        /// then that standard's own preset-profile parameter selects the table within it. It
        /// returns null when either step finds nothing.
        /// </summary>
        private Hashtable GetStandardPresetTableWiMAXOFDMA()
        {
            Hashtable curStdPreset = null;
            // Radio standards other than the two handled cases leave curStdPreset null.
            switch ((WimaxOfdmaRadioStandard)m_acprMeasurement.RadioStandard.Value)
            {
                case WimaxOfdmaRadioStandard.Ieee802_16e2005:
                    // The profile value is cast to WimaxOfdmaPredefBW05 so that the boxed key has
                    // the same type as the keys stored in the parent. The indexer returns null for
                    // a profile with no table, and casting null to Hashtable gives null.
                    curStdPreset = (Hashtable)m_radioStdWimaxOfdmaIeee802_16e2005[
                        (WimaxOfdmaPredefBW05)m_acprMeasurement.PresetProfileWimaxOfdmaIeee802_16e2005.Value];
                    break;

                case WimaxOfdmaRadioStandard.Wibro:
                    // WiBro uses its own profile parameter and key enum, so only the 4.375E6,
                    // 8.75E6 and 1.75E7 tables are reachable this way.
                    curStdPreset =
                        (Hashtable)
                        m_radioStdWimaxOfdmaWibro[(WimaxOfdmaPredefWibro)m_acprMeasurement.PresetProfileWimaxOfdmaWibro.Value];
                    break;
            }

            // Callers must handle null; SetMeasurementDefault writes nothing in that case.
            return curStdPreset;
        }
    }
}
