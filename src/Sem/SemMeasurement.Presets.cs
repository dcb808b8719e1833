/*
 * Copies radio-standard preset values from a Hashtable, keyed by parameter name, into the SEM
 * measurement's parameters, and can also make them the new defaults.
 * SetRadioStdDependentPresetValues handles the scalar and two-element channel settings itself. It
 * then passes the outer-offset work, and the inner-offset work when SupportNonContiguous is true,
 * to helpers. Those helpers pair each per-offset parameter array with its BTS or MS list array and
 * send each pair to a generic routine chosen by element type. A key missing from the hash leaves
 * its parameter untouched. OnPresetting runs on preset: it enables the electrical attenuation
 * state, widens the Y reference limits and narrows the center-frequency range to hardware limits.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Measurement;
using static BriroDor.MAC.Sem;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem {

    public partial class SemMeasurement : MeasurementBase
    {
        #region Presetter and related functions

        /// <summary>
        /// Handles each setting independently: a key the hash lacks reads back null and is skipped,
        /// so a partial hash only changes what it names, and a null hash changes nothing. When
        /// doDefaultChanges is true, DefaultValue is written before Value for every item, so a
        /// later reset to default returns to this preset. The casts are exact: a key holding a
        /// different runtime type throws InvalidCastException instead of being skipped.
        /// </summary>
        protected virtual void SetRadioStdDependentPresetValues(Hashtable radioStdHash, bool doDefaultChanges)
        {
            if (radioStdHash != null)
            {
                // The view selection is passed through as a plain object, with no cast, so
                // whatever type the hash holds is handed straight to the parameter.
                object obj1 = radioStdHash["ViewSelection"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ViewSelection.DefaultValue = obj1;
                    }
                    m_ViewSelection.Value = obj1;
                }

                // The value is unboxed with (int), which needs a boxed int exactly; a boxed long
                // or short would throw. intParameter stays null when the key is absent, and the
                // block below uses that as its "present" test.
                obj1 = radioStdHash["ViewNumSelection"];
                IIntParameter intParameter = null;
                if (obj1 != null)
                {
                    intParameter = new IntParameter();
                    intParameter.Value = (int)obj1;
                }
                if (intParameter != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ViewNumSelection.DefaultValue = intParameter.Value;
                    }
                    m_ViewNumSelection.Value = intParameter.Value;
                }
                
                obj1 = radioStdHash["MeasType"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_MeasType.DefaultValue = obj1;
                    }
                    m_MeasType.Value = obj1;
                }

                // Each channel array below is read at exactly indices 0 and 1, so it needs at
                // least two entries; a shorter array throws IndexOutOfRangeException and extra
                // entries are ignored.
                double[] doubleArray;
                doubleArray = (double[])radioStdHash["ChanSpan"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanSpan[0].DefaultValue = doubleArray[0];
                        m_ChanSpan[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanSpan[0].Value = doubleArray[0];
                    m_ChanSpan[1].Value = doubleArray[1];
                }
                doubleArray = (double[])radioStdHash["ChanIntegBW"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanIntegBW[0].DefaultValue = doubleArray[0];
                        m_ChanIntegBW[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanIntegBW[0].Value = doubleArray[0];
                    m_ChanIntegBW[1].Value = doubleArray[1];
                }
                doubleArray = (double[])radioStdHash["ChanSweepTime"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanSweepTime[0].DefaultValue = doubleArray[0];
                        m_ChanSweepTime[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanSweepTime[0].Value = doubleArray[0];
                    m_ChanSweepTime[1].Value = doubleArray[1];
                }
                bool[] boolArray;
                // The Auto flags are separate keys from their numeric values, so a standard may
                // preset a value without touching its Auto state, or the other way round.
                boolArray = (bool[])radioStdHash["ChanSweepTimeAuto"];
                if (boolArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanSweepTimeAuto[0].DefaultValue = boolArray[0];
                        m_ChanSweepTimeAuto[1].DefaultValue = boolArray[1];
                    }
                    m_ChanSweepTimeAuto[0].Value = boolArray[0];
                    m_ChanSweepTimeAuto[1].Value = boolArray[1];
                }
                doubleArray = (double[])radioStdHash["ChanResBW"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanResBW[0].DefaultValue = doubleArray[0];
                        m_ChanResBW[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanResBW[0].Value = doubleArray[0];
                    m_ChanResBW[1].Value = doubleArray[1];
                }
                boolArray = (bool[])radioStdHash["ChanResBWAuto"];
                if (boolArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanResBWAuto[0].DefaultValue = boolArray[0];
                        m_ChanResBWAuto[1].DefaultValue = boolArray[1];
                    }
                    m_ChanResBWAuto[0].Value = boolArray[0];
                    m_ChanResBWAuto[1].Value = boolArray[1];
                }
                doubleArray = (double[])radioStdHash["ChanVideoBW"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanVideoBW[0].DefaultValue = doubleArray[0];
                        m_ChanVideoBW[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanVideoBW[0].Value = doubleArray[0];
                    m_ChanVideoBW[1].Value = doubleArray[1];
                }
                boolArray = (bool[])radioStdHash["ChanVideoBWAuto"];
                if (boolArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanVideoBWAuto[0].DefaultValue = boolArray[0];
                        m_ChanVideoBWAuto[1].DefaultValue = boolArray[1];
                    }
                    m_ChanVideoBWAuto[0].Value = boolArray[0];
                    m_ChanVideoBWAuto[1].Value = boolArray[1];
                }
                // Same two-element pattern as above, with the ratio as a double array and its Auto
                // flag as a bool array under a separate key.
                doubleArray = (double[])radioStdHash["ChanVbwRbwRatio"];
                if (doubleArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanVbwRbwRatio[0].DefaultValue = doubleArray[0];
                        m_ChanVbwRbwRatio[1].DefaultValue = doubleArray[1];
                    }
                    m_ChanVbwRbwRatio[0].Value = doubleArray[0];
                    m_ChanVbwRbwRatio[1].Value = doubleArray[1];
                }
                boolArray = (bool[])radioStdHash["ChanVbwRbwRatioAuto"];
                if (boolArray != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChanVbwRbwRatioAuto[0].DefaultValue = boolArray[0];
                        m_ChanVbwRbwRatioAuto[1].DefaultValue = boolArray[1];
                    }
                    m_ChanVbwRbwRatioAuto[0].Value = boolArray[0];
                    m_ChanVbwRbwRatioAuto[1].Value = boolArray[1];
                }

                // Unboxed as bool; FilterAlpha below is unboxed as double, so a boxed int stored
                // under that key would throw, not convert.
                obj1 = radioStdHash["RrcFilter"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_RrcFilter.DefaultValue = (bool)obj1;
                    }
                    m_RrcFilter.Value = (bool)obj1;
                }

                obj1 = radioStdHash["FilterAlpha"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_FilterAlpha.DefaultValue = (double)obj1;
                    }
                    m_FilterAlpha.Value = (double)obj1;
                }

                // After the live detector is set, its resulting Value is also copied into
                // m_channelDetectorPresetValue. That keeps a separate record of the detector the
                // preset chose, read back after the parameter has accepted it.
                obj1 = radioStdHash["ChannelDetector"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_ChannelDetector.DefaultValue = obj1;
                    }
                    m_ChannelDetector.Value = obj1;
                    m_channelDetectorPresetValue.Value = m_ChannelDetector.Value;
                }
                // Same pattern as the channel detector: the accepted offset detector value is also
                // stored in m_offsetDetectorPresetValue.
                obj1 = radioStdHash["OffsetDetector"];
                if (obj1 != null)
                {
                    if (doDefaultChanges)
                    {
                        m_OffsetDetector.DefaultValue = obj1;
                    }
                    m_OffsetDetector.Value = obj1;
                    m_offsetDetectorPresetValue.Value = m_OffsetDetector.Value;
                }
            
                // Outer offsets are always preset. Inner offsets are preset only when
                // SupportNonContiguous is true, so their parameters keep earlier values otherwise.
                SetRadioStdDependentPresetValuesForOuterOffsets(radioStdHash, doDefaultChanges);

                if (SupportNonContiguous)
                {
                    SetRadioStdDependentPresetValuesForInnerOffsets(radioStdHash, doDefaultChanges);
                }
            }
        }

        /// <summary>
        /// Each OffsetDefaultsParams pairs a per-offset parameter array with the list array for the
        /// same band. bts and ms are the FreqBandType values used as list indices. The hash key for
        /// each group is taken from the parameter array's own Key inside SetOffsetDefaults, so hash
        /// entries must use those exact keys. Groups are split by element type (bool, double, int,
        /// enum) because each needs a differently typed array cast. Start/stop frequencies get
        /// their own helper because of the ordering rule they need.
        /// </summary>
        protected virtual void SetRadioStdDependentPresetValuesForOuterOffsets(Hashtable radioStdHash, bool doDefaultChanges)
        {
            int bts = (int)FreqBandType.BTS;
            int ms = (int)FreqBandType.MS;
            Collection<OffsetDefaultsParams> boolArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_OffsetStateArrayBTS, m_OffsetStateListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetSweepTimeAutoArrayBTS, m_OffsetSweepTimeAutoListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetResolutionBWAutoArrayBTS, m_OffsetResolutionBWAutoListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetVideoBWAutoArrayBTS, m_OffsetVideoBWAutoListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStopAutoArrayBTS, m_OffsetLimitAbsStopAutoListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStopAutoArrayBTS, m_OffsetLimitRelStopAutoListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetStateArrayMS, m_OffsetStateListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetSweepTimeAutoArrayMS, m_OffsetSweepTimeAutoListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetResolutionBWAutoArrayMS, m_OffsetResolutionBWAutoListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetVideoBWAutoArrayMS, m_OffsetVideoBWAutoListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStopAutoArrayMS, m_OffsetLimitAbsStopAutoListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStopAutoArrayMS, m_OffsetLimitRelStopAutoListArray[ms])
                };
            
            // Each entry is looked up on its own; a missing key skips only that array and leaves
            // the rest of the group to be preset.
            foreach (var boolArrayInfo in boolArrayColl)
            {
                SetOffsetDefaults<bool>(boolArrayInfo, radioStdHash, doDefaultChanges);
            }

            Collection<OffsetDefaultsParams> doubleArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_OffsetSweepTimeArrayBTS, m_OffsetSweepTimeListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetResolutionBWArrayBTS, m_OffsetResolutionBWListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetVideoBWArrayBTS, m_OffsetVideoBWListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetVbwRbwRatioArrayBTS, m_OffsetVbwRbwRatioListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStartArrayBTS, m_OffsetLimitAbsStartListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStopArrayBTS, m_OffsetLimitAbsStopListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStartArrayBTS, m_OffsetLimitRelStartListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStopArrayBTS, m_OffsetLimitRelStopListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetSweepTimeArrayMS, m_OffsetSweepTimeListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetResolutionBWArrayMS, m_OffsetResolutionBWListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetVideoBWArrayMS, m_OffsetVideoBWListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetVbwRbwRatioArrayMS, m_OffsetVbwRbwRatioListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStartArrayMS, m_OffsetLimitAbsStartListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitAbsStopArrayMS, m_OffsetLimitAbsStopListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStartArrayMS, m_OffsetLimitRelStartListArray[ms]),
                    new OffsetDefaultsParams(m_OffsetLimitRelStopArrayMS, m_OffsetLimitRelStopListArray[ms])
                };
            foreach (var doubleArrayInfo in doubleArrayColl)
            {
                SetOffsetDefaults<double>(doubleArrayInfo, radioStdHash, doDefaultChanges);
            }

            // The measurement bandwidth arrays are int-typed, so the hash must store them as int[]
            // for the cast in SetOffsetDefaults<int> to succeed.
            Collection<OffsetDefaultsParams> intArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_OffsetMeasBWArrayBTS, m_OffsetMeasBWListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetMeasBWArrayMS, m_OffsetMeasBWListArray[ms])
                };
            foreach (var intArrayInfo in intArrayColl)
            {
                SetOffsetDefaults<int>(intArrayInfo, radioStdHash, doDefaultChanges);
            }

            // Fail-mask arrays go through the enum helper, which reads them as Enum[] and writes
            // the list as FailMask.
            Collection<OffsetDefaultsParams> enumArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_OffsetLimitFailMaskArrayBTS, m_OffsetLimitFailMaskListArray[bts]),
                    new OffsetDefaultsParams(m_OffsetLimitFailMaskArrayMS, m_OffsetLimitFailMaskListArray[ms])
                };
            foreach (var enumArrayInfo in enumArrayColl)
            {
                SetOffsetEnumDefaults(enumArrayInfo, radioStdHash, doDefaultChanges);
            }

            // Start and stop are preset per band as a pair, so the helper can order the two writes
            // and keep start at or below stop. The BTS call runs before the MS call; each writes
            // only its own band's arrays and list entry.
            SetOffsetStartStopDefaults(radioStdHash, doDefaultChanges, "OffsetStartFrequencyBTS", "OffsetStopFrequencyBTS", 
                                                        m_OffsetStartFrequencyArrayBTS, m_OffsetStopFrequencyArrayBTS,
                                                        m_OffsetStartFrequencyListArray, m_OffsetStopFrequencyListArray, RadioDevice.BTS);
            SetOffsetStartStopDefaults(radioStdHash, doDefaultChanges, "OffsetStartFrequencyMS", "OffsetStopFrequencyMS", 
                                                        m_OffsetStartFrequencyArrayMS, m_OffsetStopFrequencyArrayMS,
                                                        m_OffsetStartFrequencyListArray, m_OffsetStopFrequencyListArray, RadioDevice.MS);

            // The two-element define array is cast element by element to OffsetFreqDefineType
            // before assignment; both elements 0 and 1 must be present.
            Enum[] enumArray = (Enum[])radioStdHash["OffsetFreqDefineArray"];
            if (enumArray != null)
            {
                if (doDefaultChanges)
                {
                    m_OffsetFreqDefineArray[0].DefaultValue = (OffsetFreqDefineType)enumArray[0];
                    m_OffsetFreqDefineArray[1].DefaultValue = (OffsetFreqDefineType)enumArray[1];
                }

                m_OffsetFreqDefineArray[0].Value = (OffsetFreqDefineType)enumArray[0];
                m_OffsetFreqDefineArray[1].Value = (OffsetFreqDefineType)enumArray[1];
            }
        }
        /// <summary>
        /// Presets the inner-offset parameters with the same grouping and steps as the outer ones.
        /// It uses the m_InnerOffset fields, and its start/stop and define keys carry the "Inner"
        /// prefix. It is reached only from SetRadioStdDependentPresetValues when
        /// SupportNonContiguous is true.
        /// </summary>
        private void SetRadioStdDependentPresetValuesForInnerOffsets(Hashtable radioStdHash, bool doDefaultChanges)
        {
            int bts = (int)FreqBandType.BTS;
            int ms = (int)FreqBandType.MS;

            Collection<OffsetDefaultsParams> boolArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_InnerOffsetStateArrayBTS, m_InnerOffsetStateListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetSweepTimeAutoArrayBTS, m_InnerOffsetSweepTimeAutoListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetResolutionBWAutoArrayBTS, m_InnerOffsetResolutionBWAutoListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetVideoBWAutoArrayBTS, m_InnerOffsetVideoBWAutoListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStopAutoArrayBTS, m_InnerOffsetLimitAbsStopAutoListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStopAutoArrayBTS, m_InnerOffsetLimitRelStopAutoListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetStateArrayMS, m_InnerOffsetStateListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetSweepTimeAutoArrayMS, m_InnerOffsetSweepTimeAutoListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetResolutionBWAutoArrayMS, m_InnerOffsetResolutionBWAutoListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetVideoBWAutoArrayMS, m_InnerOffsetVideoBWAutoListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStopAutoArrayMS, m_InnerOffsetLimitAbsStopAutoListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStopAutoArrayMS, m_InnerOffsetLimitRelStopAutoListArray[ms])
                };

            // As for outer offsets, a missing key skips only that one array.
            foreach (var boolArrayInfo in boolArrayColl)
            {
                SetOffsetDefaults<bool>(boolArrayInfo, radioStdHash, doDefaultChanges);
            }

            Collection<OffsetDefaultsParams> doubleArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_InnerOffsetSweepTimeArrayBTS, m_InnerOffsetSweepTimeListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetResolutionBWArrayBTS, m_InnerOffsetResolutionBWListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetVideoBWArrayBTS, m_InnerOffsetVideoBWListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetVbwRbwRatioArrayBTS, m_InnerOffsetVbwRbwRatioListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStartArrayBTS, m_InnerOffsetLimitAbsStartListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStopArrayBTS, m_InnerOffsetLimitAbsStopListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStartArrayBTS, m_InnerOffsetLimitRelStartListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStopArrayBTS, m_InnerOffsetLimitRelStopListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetSweepTimeArrayMS, m_InnerOffsetSweepTimeListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetResolutionBWArrayMS, m_InnerOffsetResolutionBWListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetVideoBWArrayMS, m_InnerOffsetVideoBWListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetVbwRbwRatioArrayMS, m_InnerOffsetVbwRbwRatioListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStartArrayMS, m_InnerOffsetLimitAbsStartListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitAbsStopArrayMS, m_InnerOffsetLimitAbsStopListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStartArrayMS, m_InnerOffsetLimitRelStartListArray[ms]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitRelStopArrayMS, m_InnerOffsetLimitRelStopListArray[ms])
                };
            foreach (var doubleArrayInfo in doubleArrayColl)
            {
                SetOffsetDefaults<double>(doubleArrayInfo, radioStdHash, doDefaultChanges);
            }

            Collection<OffsetDefaultsParams> intArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_InnerOffsetMeasBWArrayBTS, m_InnerOffsetMeasBWListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetMeasBWArrayMS, m_InnerOffsetMeasBWListArray[ms])
                };
            foreach (var intArrayInfo in intArrayColl)
            {
                SetOffsetDefaults<int>(intArrayInfo, radioStdHash, doDefaultChanges);
            }

            Collection<OffsetDefaultsParams> enumArrayColl = new Collection<OffsetDefaultsParams>
                {
                    new OffsetDefaultsParams(m_InnerOffsetLimitFailMaskArrayBTS, m_InnerOffsetLimitFailMaskListArray[bts]),
                    new OffsetDefaultsParams(m_InnerOffsetLimitFailMaskArrayMS, m_InnerOffsetLimitFailMaskListArray[ms])
                };
            foreach (var enumArrayInfo in enumArrayColl)
            {
                SetOffsetEnumDefaults(enumArrayInfo, radioStdHash, doDefaultChanges);
            }

            // The inner start/stop pairs use the same ordering helper as the outer ones, run BTS
            // first and then MS.
            SetOffsetStartStopDefaults(radioStdHash, doDefaultChanges, "InnerOffsetStartFrequencyBTS", "InnerOffsetStopFrequencyBTS", 
                                                        m_InnerOffsetStartFrequencyArrayBTS, m_InnerOffsetStopFrequencyArrayBTS,
                                                        m_InnerOffsetStartFrequencyListArray, m_InnerOffsetStopFrequencyListArray, RadioDevice.BTS);
            SetOffsetStartStopDefaults(radioStdHash, doDefaultChanges, "InnerOffsetStartFrequencyMS", "InnerOffsetStopFrequencyMS", 
                                                        m_InnerOffsetStartFrequencyArrayMS, m_InnerOffsetStopFrequencyArrayMS,
                                                        m_InnerOffsetStartFrequencyListArray, m_InnerOffsetStopFrequencyListArray, RadioDevice.MS);

            // The two elements are assigned as Enum values, with no cast to OffsetFreqDefineType
            // as in the outer version.
            Enum[] enumArray = (Enum[])radioStdHash["InnerOffsetFreqDefineArray"];
            if (enumArray != null)
            {
                if (doDefaultChanges)
                {
                    m_InnerOffsetFreqDefineArray[0].DefaultValue = enumArray[0];
                    m_InnerOffsetFreqDefineArray[1].DefaultValue = enumArray[1];
                }
                m_InnerOffsetFreqDefineArray[0].Value = enumArray[0];
                m_InnerOffsetFreqDefineArray[1].Value = enumArray[1];
            }
        }

        /// <summary>
        /// Nothing happens unless both the start and the stop keys are present. For each of
        /// NUM_OF_OFFSETS offsets, the preset at that index is used. Once the index passes the end
        /// of the start array, the last start and stop entries repeat. For example, with
        /// three-entry arrays, offset 3 and later all take entry [2]. The index test uses only
        /// startFrequencies.Length, so the stop array must be at least as long as the start array.
        /// Both arrays must be non-empty, or the fallback index becomes -1.
        /// </summary>
        private void SetOffsetStartStopDefaults(Hashtable radioStdHash, bool doDefaultChanges, string startFrequencyPresetKey, string stopFrequencyPresetKey, 
                                                    IFrequencyParameterArray startFrequencyArray, IFrequencyParameterArray stopFrequencyArray,
                                                    IListParameterArray startFrequencyListArray, IListParameterArray stopFrequencyListArray, RadioDevice radioDevice)
        {
            double[] startFrequencies = (double[])radioStdHash[startFrequencyPresetKey];
            double[] stopFrequencies = (double[])radioStdHash[stopFrequencyPresetKey];
            if ((startFrequencies != null) && (stopFrequencies != null))
            {
                for (int ndx = 0; ndx < NUM_OF_OFFSETS; ++ndx)
                {
                    double startValue, stopValue;
                    // The stop array is read at the same index, on the assumption that it covers
                    // every index the start array does.
                    if (ndx < startFrequencies.Length)
                    {
                        startValue = startFrequencies[ndx];
                        stopValue = stopFrequencies[ndx];
                    }
                    else
                    {
                        // use the last defined preset value;
                        startValue = startFrequencies[startFrequencies.Length - 1];
                        stopValue = stopFrequencies[stopFrequencies.Length - 1];
                    }
                    // Defaults are written before the live values, and they are not subject to the
                    // ordering check below.
                    if (doDefaultChanges)
                    {
                        startFrequencyArray[ndx].DefaultValue = startValue;
                        stopFrequencyArray[ndx].DefaultValue = stopValue;
                    }

                    // Prevent setting Start to be greater than Stop.
                    if (startValue >= stopFrequencyArray[ndx].Value)
                    {
                        stopFrequencyArray[ndx].Value = stopValue;
                        startFrequencyArray[ndx].Value = startValue;
                    }
                    else
                    {
                        startFrequencyArray[ndx].Value = startValue;
                        stopFrequencyArray[ndx].Value = stopValue;
                    }
                }
                // Once every offset is set, the list for this device is refreshed from the
                // parameter arrays. (int)radioDevice selects the entry, so the RadioDevice value
                // must match the list array's index layout.
                SemUtilities.SetOffsetList<double>(startFrequencyListArray[(int)radioDevice], startFrequencyArray, doDefaultChanges);
                SemUtilities.SetOffsetList<double>(stopFrequencyListArray[(int)radioDevice], stopFrequencyArray, doDefaultChanges);
            }
        }

        /// <summary>
        /// Reads the preset by the parameter array's Key and casts it to T[]. The stored array must
        /// be exactly T[]: a double[] for T = double, a bool[] for T = bool. A missing key is
        /// skipped. The preset is written into the parameter array first, then the list array is
        /// refreshed from it; the reverse order would copy the old values into the list.
        /// </summary>
        private void SetOffsetDefaults<T>(OffsetDefaultsParams offsetDefaultsParams, Hashtable radioStdHash, bool doDefaultChanges) where T : struct
        {
            T[] presetArray = (T[])radioStdHash[offsetDefaultsParams.OffsetParameterArray.Key];
            if(presetArray != null)
            {
                SemUtilities.SetOffsetPreset<T>(presetArray, offsetDefaultsParams.OffsetParameterArray, doDefaultChanges);
                SemUtilities.SetOffsetList<T>(offsetDefaultsParams.OffsetListArray, offsetDefaultsParams.OffsetParameterArray, doDefaultChanges);
            }
        }

    	/// <summary>
    	/// Enum variant of SetOffsetDefaults. The hash stores Enum[], which is written into the
    	/// parameter array and then copied into the list as FailMask. It touches no instance state,
    	/// so it is static.
    	/// </summary>
    	private static void SetOffsetEnumDefaults(OffsetDefaultsParams defaultsParams, Hashtable radioStdHash, bool doDefaultChanges)
        {
			Enum[] enumArray = (Enum[])radioStdHash[defaultsParams.OffsetParameterArray.Key];
			if (enumArray != null)
			{
				SemUtilities.SetOffsetPreset(enumArray, defaultsParams.OffsetParameterArray, doDefaultChanges);
				SemUtilities.SetOffsetList<FailMask>(defaultsParams.OffsetListArray, defaultsParams.OffsetParameterArray, doDefaultChanges);
			}
        }

        private void MarkerAllOffCalled()
        {
            // Forwards to the marker data handler and adds no logic of its own.
            m_markerDataHandler.MarkerAllOff();
        }

        /// <summary>
        /// The base preset runs first, so these adjustments are applied over whatever the base
        /// class sets.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // Looks up the shared electrical attenuation state parameter by name and enables it on
            // every preset.
            IBooleanParameter eaState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            eaState.Enabled = true;

            // Sets the Y reference value's limits to -250 through 250.
            m_YRefValue.MaxValue = 250;
            m_YRefValue.MinValue = -250;

            // Runs last, after the base preset, so the center-frequency range is set again on each
            // preset.
            ResetDynamicLimits();
        }

        /// <summary>
        /// Narrows the Center Frequency UI parameter's range to the hardware clip limits read from
        /// ActiveDB, pulled in by 5 Hz on each side. Example: clip limits of 10 Hz and
        /// 1,000,000,000 Hz give a range of 15 Hz to 999,999,995 Hz. The ActiveDB entries are
        /// unboxed with (double), so they must be stored as boxed doubles.
        /// </summary>
        private void ResetDynamicLimits()
        {
            // only try to change the center frequency range in a runtime environment
            if (DataDictionary.Contains("Center Frequency UI"))
            {
                IFrequencyParameter cf = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");

                ActiveDatabase activeDB = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");

                double hwMin = (double)activeDB["CurrentCfHwClipMin"] + 5; // 5 Hz is margin for error.
                double hwMax = (double)activeDB["CurrentCfHwClipMax"] - 5;
                // The new limits are applied through FreqAdjUtilities.SafeSetMinMaxValue, not by
                // writing MinValue and MaxValue directly.
                FreqAdjUtilities.SafeSetMinMaxValue(cf, hwMin, hwMax);
            }
        }
        #endregion
    }
}
