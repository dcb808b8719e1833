/*
 * Keeps measurement frequency parameters inside instrument limits: center frequency and span are
 * clipped so the swept window fits a frequency range, min and max limits are rebuilt from platform
 * values plus an offset, and a few helpers choose starting values. The public AdjustCenterFreq and
 * AdjustSpan overloads funnel into one five-argument form each, and the center path first descends
 * through nested frequency set parameters to the selected leaf. When the center is clipped the
 * span is re-fitted, and when the span is clipped the center is re-fitted. Two static flags shared
 * by both paths stop that mutual call from bouncing back a second time. Limits come from an
 * ActiveIFDatabase when one is given, otherwise from a platform Hashtable or the active database
 * service.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
    public class FreqAdjUtilities
    {
        /// <summary>
        /// Set while AdjustCenterFreq is re-fitting the span, so that AdjustSpan does not call back
        /// into AdjustCenterFreq during that pass.
        /// </summary>
        private static bool _cfIsClippedDuringSet = false;
        /// <summary>
        /// Set while AdjustSpan is re-centering, so that AdjustCenterFreq does not call back into
        /// AdjustSpan during that pass.
        /// </summary>
        private static bool _spanIsClippedDuringSet = false;

        public static void AdjustCenterFreq(IDataDictionary dic)
        {
            // Reads the center, span and platform database from the dictionary by key and uses the
            // RF input limits.
            AdjustCenterFreq(
                dic.SafeGet<IFrequencyParameter>("Center Frequency"),
                dic.SafeGet<IFrequencyParameter>("Span"),
                dic.SafeGet<Hashtable>("PlatformDatabase"));
        }

        // Retained to not break all the measurements using this function
        public static void AdjustCenterFreq(IFrequencyParameter centerFreqParam, IFrequencyParameter spanParam, Hashtable platformDatabase)
        {
            AdjustCenterFreq(centerFreqParam, spanParam, platformDatabase, SignalInput.RFInput );
        }

        /// <summary>
        /// activeIFDB must be non-null here, because its PDB is read before any null check.
        /// </summary>
        public static void AdjustCenterFreq(IFrequencyParameter centerFreqParam, IFrequencyParameter spanParam, BriroDor.Utils.ActiveIFDatabase activeIFDB)
        {
            AdjustCenterFreq(centerFreqParam, spanParam, activeIFDB, activeIFDB.PDB, SignalInput.RFInput);
        }

        public static void AdjustCenterFreq(IFrequencyParameter centerFreqParam, IFrequencyParameter spanParam, Hashtable platformDatabase, SignalInput defaultInput)
        {
            AdjustCenterFreq(centerFreqParam, spanParam, null, platformDatabase, defaultInput);
        }

        /// <summary>
        /// Moves the center so that the window of width span stays inside [minFreq, maxFreq]. If
        /// the span is wider than the range, or overflows both edges, the center goes to the
        /// midpoint: with min 10, max 110 and span 200, the center becomes 60. Otherwise a left
        /// overflow pushes the center right: with min 10, center 20 and span 40, the left edge is
        /// 0, so the center becomes 10 + 20 = 30. A right overflow mirrors this against maxFreq.
        /// </summary>
        private static bool AdjustCenterFreq(IFrequencyParameter centerFreqParam, IFrequencyParameter spanParam, double minFreq, double maxFreq)
        {
            double spanVal = spanParam.Value;
            double cfVal = centerFreqParam.Value;
            double cfActualLeftClipped = cfVal - (spanParam.Value / 2);
            double cfActualRightClipped = cfVal + (spanParam.Value / 2);
            if ((cfActualLeftClipped < minFreq && cfActualRightClipped > maxFreq) || spanVal > (maxFreq - minFreq))
            {
                cfVal = (minFreq + maxFreq) / 2;
                centerFreqParam.Value = cfVal;
            }
            else if (cfActualLeftClipped < minFreq)
            {
                cfVal = minFreq + spanParam.Value / 2;
                centerFreqParam.Value = cfVal;
            }
            else if (cfActualRightClipped > maxFreq)
            {
                cfVal = maxFreq - spanParam.Value / 2;
                centerFreqParam.Value = cfVal;
            }
            // True only when reading Value back gives a different number than was written or
            // computed. When no branch ran, cfVal still holds the value read at the start.
            return (cfVal != centerFreqParam.Value) ? true : false;
        }

        /// <summary>
        /// Chooses where the limits come from. A frequency set parameter is clipped at its selected
        /// leaf. Otherwise the min and max for defaultInput come from activeIFDB, or, without it,
        /// from the active database UI clip entries. Those entries are unboxed as double, so they
        /// must be present and hold doubles.
        /// </summary>
        public static void AdjustCenterFreq(IFrequencyParameter centerFreqParam, IFrequencyParameter spanParam, 
                                            BriroDor.Utils.ActiveIFDatabase activeIFDB, Hashtable platformDatabase, 
                                            SignalInput defaultInput)
        {
            bool valueClipped = false;
            Keysight.SA.Data.FrequencySetParameter fspCf = centerFreqParam as Keysight.SA.Data.FrequencySetParameter;
            if (fspCf != null)
            {
                if (activeIFDB != null)
                {
                    valueClipped = AdjustFspCenterFreq(fspCf, spanParam, activeIFDB, activeIFDB.PDB);
                }
                else
                {
                    valueClipped = AdjustFspCenterFreq(fspCf, spanParam, platformDatabase);
                }
            }
            else
            {
                if (activeIFDB != null)
                {
                    double minFreq = InputFreqSetParameter.LookupPlatformMinFrequency(defaultInput, activeIFDB);
                    double maxFreq = InputFreqSetParameter.LookupPlatformMaxFrequency(defaultInput, activeIFDB);
                    valueClipped = AdjustCenterFreq(centerFreqParam, spanParam, minFreq, maxFreq);
                }
                else
                {
                    IActiveDatabase adb = InstrumentServiceProvider.GetService<IActiveDatabase>();
                    valueClipped = AdjustCenterFreq(centerFreqParam, spanParam, (double)adb["CurrentCfUiClipMin"], (double)adb["CurrentCfUiClipMax"]);
                }
            }
            // A clipped center may leave the span overflowing the other edge, so the span is
            // re-fitted. The flag around the call makes AdjustSpan skip its own re-center. The
            // span flag check stops this from running when AdjustSpan is the caller.
            if (valueClipped && (_spanIsClippedDuringSet == false))
            {
                _cfIsClippedDuringSet = true;
                if (activeIFDB != null)
                {
                    AdjustSpan(spanParam, centerFreqParam, activeIFDB, activeIFDB.PDB, defaultInput);
                }
                else
                {
                    AdjustSpan(spanParam, centerFreqParam, platformDatabase, defaultInput);
                }
                _cfIsClippedDuringSet = false;
            }
        }

        /// <summary>
        /// Platform-database variant: the leaf is clipped against its own MinValue and MaxValue
        /// rather than per-input platform limits.
        /// </summary>
        private static bool AdjustFspCenterFreq(Keysight.SA.Data.FrequencySetParameter fspCf, IFrequencyParameter spanParam, Hashtable platformDatabase)
        { 
            return AdjustFspCenterFreq(fspCf, spanParam, null, platformDatabase);
        }

        /// <summary>
        /// Follows SelectedKey down through nested set parameters until the entry is not a set.
        /// That leaf is then clipped, using platform limits for the key when activeIFDB is present,
        /// or else the leaf's own limits.
        /// </summary>
        private static bool AdjustFspCenterFreq(Keysight.SA.Data.FrequencySetParameter fspCf, IFrequencyParameter spanParam,
                                                BriroDor.Utils.ActiveIFDatabase activeIFDB, Hashtable platformDatabase)
        {
            bool valueClipped = false;
            object selectedKey = fspCf.SelectedKey;
            Keysight.SA.Data.SetItemInfo<IFrequencyParameter> setInfo = fspCf.GetFreqItemInfo(selectedKey);
            Keysight.SA.Data.FrequencySetParameter fspSub = setInfo.TypedParm as Keysight.SA.Data.FrequencySetParameter;
            if (fspSub != null)
            {
                if (activeIFDB != null)
                {
                    valueClipped |= AdjustFspCenterFreq(fspSub, spanParam, activeIFDB, activeIFDB.PDB);
                }
                else
                {
                    valueClipped |= AdjustFspCenterFreq(fspSub, spanParam, platformDatabase);
                }
            }
            else
            {
                if (activeIFDB != null)
                {
                    valueClipped |= AdjustCenterFreq(setInfo.TypedParm, spanParam,
                                            fspCf.GetPlatformMinFrequency(selectedKey, activeIFDB),
                                            fspCf.GetPlatformMaxFrequency(selectedKey, activeIFDB));
                }
                else
                {
                    valueClipped |= AdjustCenterFreq(setInfo.TypedParm, spanParam,
                                            setInfo.TypedParm.MinValue, setInfo.TypedParm.MaxValue);
                }
            }
            return valueClipped;
        }

        /// <summary>
        /// Prefers the "Center Frequency UI" entry when the dictionary has one, and falls back to
        /// "Center Frequency".
        /// </summary>
        public static IFrequencyParameter GetCenterFrequencyUIBasedOnDic(IDataDictionary dic)
        {
            if (dic.Contains("Center Frequency UI"))
            {
                return dic.SafeGet<IFrequencyParameter>("Center Frequency UI");
            }
            return dic.SafeGet<IFrequencyParameter>("Center Frequency");
        }

        /// <summary>
        /// Uses the same UI-first choice of center entry as GetCenterFrequencyUIBasedOnDic, then
        /// fits the span around that center.
        /// </summary>
        public static void AdjustSpan(IDataDictionary dic)
        {
            IFrequencyParameter span = DDUtil.NullCheck(dic, "Span") as IFrequencyParameter;
            Hashtable PlatformDatabase = DDUtil.NullCheck(dic, "PlatformDatabase") as Hashtable;
            string centerfrequencyname = "Center Frequency";
            if (dic.Contains("Center Frequency UI")) centerfrequencyname = "Center Frequency UI";
            IFrequencyParameter centerFrequency = DDUtil.NullCheck(dic, centerfrequencyname) as IFrequencyParameter;
            AdjustSpan(span, centerFrequency, PlatformDatabase);
        }

        // Retained to not break all the measurements using this function
        public static void AdjustSpan(IFrequencyParameter spanParam, IFrequencyParameter centerFreqParam, Hashtable platformDatabase)
        {
            AdjustSpan(spanParam, centerFreqParam, platformDatabase, SignalInput.RFInput);
        }

        /// <summary>
        /// activeIFDB must be non-null, since its PDB is dereferenced directly.
        /// </summary>
        public static void AdjustSpan(IFrequencyParameter spanParam, IFrequencyParameter centerFreqParam,
                                        BriroDor.Utils.ActiveIFDatabase activeIFDB)
        {
            AdjustSpan(spanParam, centerFreqParam, activeIFDB, activeIFDB.PDB, SignalInput.RFInput);
        }

        public static void AdjustSpan(IFrequencyParameter spanParam, IFrequencyParameter centerFreqParam, 
                                        Hashtable platformDatabase, SignalInput defaultInput)
        {
            AdjustSpan(spanParam, centerFreqParam, null, platformDatabase, defaultInput);
        }

        /// <summary>
        /// Shrinks the span symmetrically so that the edge which overflows just touches the limit,
        /// with the center kept fixed. Limits come from activeIFDB for the input parameter's
        /// selected key. In every other case they come from the active database UI clip entries.
        /// </summary>
        public static void AdjustSpan(IFrequencyParameter spanParam, IFrequencyParameter centerFreqParam, 
                                        BriroDor.Utils.ActiveIFDatabase activeIFDB, Hashtable platformDatabase, 
                                        SignalInput defaultInput, double minSpan = 10)
        {
            double span = spanParam.Value;
            double minFreq = 0.0;
            double maxFreq = 0.0;

            IActiveDatabase adb = InstrumentServiceProvider.GetService<IActiveDatabase>();
            InputFreqSetParameter inputFreqParm = centerFreqParam as InputFreqSetParameter;
            if(inputFreqParm != null)
            {
                if (activeIFDB != null)
                {
                    minFreq = inputFreqParm.GetPlatformMinFrequency(inputFreqParm.SelectedKey, activeIFDB);
                    maxFreq = inputFreqParm.GetPlatformMaxFrequency(inputFreqParm.SelectedKey, activeIFDB);
                }
                else
                {
                    minFreq = (double)adb["CurrentCfUiClipMin"];
                    maxFreq = (double)adb["CurrentCfUiClipMax"];
                }
            }
            else
            {
                minFreq = (double)adb["CurrentCfUiClipMin"];
                maxFreq = (double)adb["CurrentCfUiClipMax"];
            }
            // Only one edge is corrected; the left edge is checked first.
            double cfActualLeftClipped = centerFreqParam.Value - span / 2;
            double cfActualRightClipped = centerFreqParam.Value + span / 2;

            if (cfActualLeftClipped < minFreq)
            {
                // Twice the distance from the center to the limit. With center 100, min 60 and
                // span 100, the left edge 50 is below 60, so the span becomes 80.
                span = (centerFreqParam.Value - minFreq) * 2;
                if (spanParam.Value != span)
                {
                    // The span never drops below 10, even when the center sits at or beyond the
                    // limit and the computed span is zero or negative.
                    if(span < 10)
                    {
                        span = 10;
                    }
                    spanParam.Value = span;
                    // minSpan only matters above 10, since 10 is already the floor. Raising the
                    // span to minSpan lets the window overflow again, which the re-center step
                    // below corrects.
                    if((minSpan>10) && (spanParam.Value < minSpan))
                    {
                        spanParam.Value = minSpan;
                    }
                }
            }
            else if (cfActualRightClipped > maxFreq)
            {
                span = (maxFreq - centerFreqParam.Value) * 2;
                if (spanParam.Value != span)
                {
                    if (span < 10)
                    {
                        span = 10;
                    }
                    spanParam.Value = span;
                    if ((minSpan > 10) && (spanParam.Value < minSpan))
                    {
                        spanParam.Value = minSpan;
                    }
                }
            }

            // A difference here means the stored span is not the computed one, for example after
            // the minSpan override. The center is then re-fitted, unless this call was itself
            // started by AdjustCenterFreq. The re-center goes through the overload that passes a
            // null activeIFDB.
            if ((spanParam.Value != span) && (_cfIsClippedDuringSet == false))
            {
                _spanIsClippedDuringSet = true;
                AdjustCenterFreq(centerFreqParam, spanParam, platformDatabase, defaultInput);
                _spanIsClippedDuringSet = false;
            }
        }

        /// <summary>
        /// For an input frequency set, this returns the RF input entry's value whatever input is
        /// selected. Any other parameter returns its own Value.
        /// </summary>
        public static double GetRFValue(IDoubleParameter freqParam)
        {
            double rfVal = 0.0;
            InputFreqSetParameter inputFreqSet = freqParam as InputFreqSetParameter;
            if (inputFreqSet != null)
            {
                rfVal = inputFreqSet.GetFreqParm(SignalInput.RFInput).Value;
            }
            else
            {
                rfVal = freqParam.Value;
            }

            return rfVal;
        }

        /// <summary>
        /// The offset is negated, so the new max is the platform max plus freqOffset. For example,
        /// an offset of 1e6 raises the limit by 1e6.
        /// </summary>
        public static void OffsetMaxValue(IFrequencyParameter freqParam, IDataDictionary data, double freqOffset)
        {
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            OffsetMaxValueFromDbMax(freqParam, null, platformDatabase, (-freqOffset), data);
        }

        public static void OffsetMaxValue(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset)
        {
            OffsetMaxValueFromDbMax(freqParam, null, platformDatabase, (-freqOffset), null);
        }

        public static void OffsetMaxValueFromDbMax(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset, IDataDictionary data)
        {
            OffsetMaxValueFromDbMax(freqParam, null, platformDatabase, freqOffset, data);
        }

        public static void OffsetMaxValueFromDbMax(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset)
        {
            OffsetMaxValueFromDbMax(freqParam, null, platformDatabase, freqOffset, null);
        }

        public static void OffsetMaxValueFromDbMax(IFrequencyParameter freqParam, BriroDor.Utils.ActiveIFDatabase activeIFDB, double freqOffset)
        {
            OffsetMaxValueFromDbMax(freqParam, activeIFDB, activeIFDB.PDB, freqOffset, null);
        }

        public static void OffsetMaxValueFromDbMax(IFrequencyParameter freqParam, BriroDor.Utils.ActiveIFDatabase activeIFDB,
                                                    Hashtable platformDatabase, double freqOffset, IDataDictionary data)
        {
            OffsetMaxValueFromDbMax(freqParam, activeIFDB, platformDatabase, freqOffset, data, false);
        }

        /// <summary>
        /// Sets each entry's max to the platform max for its key minus freqOffset. Nested sets are
        /// walked recursively, but the recursive overloads pass skipExtMixing as false.
        /// skipExtMixing leaves the external mixing entry untouched at this level.
        /// </summary>
        public static void OffsetMaxValueFromDbMax(IFrequencyParameter freqParam, BriroDor.Utils.ActiveIFDatabase activeIFDB,
                                            Hashtable platformDatabase, double freqOffset, IDataDictionary data, bool skipExtMixing)
        {
            Keysight.SA.Data.FrequencySetParameter fspSource = freqParam as Keysight.SA.Data.FrequencySetParameter;
            if (fspSource != null)
            {
                foreach (object key in fspSource.GetKeys())
                {
                    if (!skipExtMixing || !key.Equals(SignalInput.ExternalMixing))
                    {
                        IFrequencyParameter freqItemParam = fspSource.GetFreqParm(key);
                        if (freqItemParam is Keysight.SA.Data.FrequencySetParameter)
                        {
                            if (activeIFDB != null)
                            {
                                OffsetMaxValueFromDbMax(freqItemParam, activeIFDB, freqOffset);
                            }
                            else
                            {
                                OffsetMaxValueFromDbMax(freqItemParam, platformDatabase, freqOffset, data);
                            }
                        }
                        else
                        {
                            double newMax;
                            if (activeIFDB != null)
                            {
                                // Keys are cast to SignalInput in the database path, so a set's
                                // keys must be SignalInput values.
                                newMax = fspSource.GetPlatformMaxFrequency(key, activeIFDB) - freqOffset;
                            }
                            else
                            {
                                newMax = InputFreqSetParameter.LookupPlatformMaxFrequency((SignalInput)key, platformDatabase) - freqOffset;
                            }
                            // If the current min is above the new max, the min is opened to
                            // negative infinity first. This keeps min below max before the new max
                            // is written.
                            if (freqItemParam.MinValue > newMax)
                            {
                                freqItemParam.MinValue = Double.NegativeInfinity;
                            }
                            freqItemParam.MaxValue = newMax;
                        }
                    }
                }
                // Refresh runs after every entry has been updated.
                fspSource.Refresh();
            }
            else 
            {
                if (activeIFDB != null)
                {
                    // A plain parameter is limited by the RF input's platform max.
                    freqParam.MaxValue = InputFreqSetParameter.LookupPlatformMaxFrequency(SignalInput.RFInput, activeIFDB) - freqOffset;
                }
                else
                {
                    freqParam.MaxValue = InputFreqSetParameter.LookupPlatformMaxFrequency(SignalInput.RFInput, platformDatabase) - freqOffset;
                }
            }
        }

        public static void OffsetMinValueFromDbMin(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset)
        {
            OffsetMinValueFromDbMin(freqParam, platformDatabase, freqOffset, null);
        }

        public static void OffsetMinValueFromDbMin(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset, IDataDictionary data)
        {
            OffsetMinValueFromDbMin(freqParam, platformDatabase, freqOffset, data, false);
        }

        /// <summary>
        /// Mirror of OffsetMaxValueFromDbMax for the lower limit: min = platform min for the key +
        /// freqOffset. If the current max is below that, the max is opened to positive infinity
        /// before the min is written.
        /// </summary>
        public static void OffsetMinValueFromDbMin(IFrequencyParameter freqParam, Hashtable platformDatabase, double freqOffset, 
                                                   IDataDictionary data, bool skipExtMixing)
        {
            Keysight.SA.Data.FrequencySetParameter fspSource = freqParam as Keysight.SA.Data.FrequencySetParameter;
            if (fspSource != null)
            {
                foreach (object key in fspSource.GetKeys())
                {
                    if (!skipExtMixing || !key.Equals(SignalInput.ExternalMixing))
                    {
                        IFrequencyParameter freqItemParam = fspSource.GetFreqParm(key);
                        if (freqItemParam is Keysight.SA.Data.FrequencySetParameter)
                        {
                            OffsetMinValueFromDbMin(freqItemParam, platformDatabase, freqOffset, data);
                        }
                        else
                        {
                            double newMin = InputFreqSetParameter.LookupPlatformMinFrequency((SignalInput)key, platformDatabase) + freqOffset;
                            if (freqItemParam.MaxValue < newMin)
                            {
                                freqItemParam.MaxValue = Double.PositiveInfinity;
                            }
                            freqItemParam.MinValue = newMin;
                        }
                    }
                }
                fspSource.Refresh();
            }
            else
            {
                // A plain parameter takes the RF input's platform min plus the offset.
                freqParam.MinValue = InputFreqSetParameter.LookupPlatformMinFrequency(SignalInput.RFInput, platformDatabase) + freqOffset;
            }
        }

        /// <summary>
        /// Only the selected key's entry is initialised; if that key has no entry, only Refresh
        /// runs. Value is read back from DefaultValue, so both end up equal to whatever the
        /// parameter stored.
        /// </summary>
        public static void InitializeDefaultAndValue(IFrequencyParameter freqParam, double initValue, object selectedKey)
        {
            Keysight.SA.Data.FrequencySetParameter fspSource = freqParam as Keysight.SA.Data.FrequencySetParameter;
            if (fspSource != null)
            {
                IFrequencyParameter freqItemParam = fspSource.GetFreqParm(selectedKey);
                if (freqItemParam != null)
                {
                    freqItemParam.DefaultValue = initValue;
                    freqItemParam.Value = freqItemParam.DefaultValue;
                }
                fspSource.Refresh();
            }
            else
            {
                freqParam.DefaultValue = initValue;
                freqParam.Value = freqParam.DefaultValue;
            }
        }

        /// <summary>
        /// Returns proposedCF when it lies inside an allowed range, or when the database has no
        /// "AllowedFreqRanges" entry or that entry is empty. The loop treats the ranges as
        /// ascending [low, high] pairs. With ranges {1,2},{5,6}: 1.5 stays; 3 snaps up to 5, the
        /// start of the next range; 7 snaps down to 6, the top of the last range.
        /// </summary>
        public static double SnapToValidRFCenterFreq(double proposedCF, Hashtable platformdatabase)
        {
            double centralFrequency = proposedCF;

            if (platformdatabase.Contains("AllowedFreqRanges"))
            {
                double[][] freqRanges = platformdatabase.SafeGet<double[][]>("AllowedFreqRanges");

                for (int i = 0; i < freqRanges.Length; i++)
                {
                    // snap to minRange if proposedCF is lower than it
                    if (proposedCF < freqRanges[i][0])
                    {
                        centralFrequency = freqRanges[i][0];
                        break;
                    }

                    // current proposedCF is in the current band
                    if (proposedCF >= freqRanges[i][0] && proposedCF <= freqRanges[i][1])
                        break;

                    // proposedCF is higher than the last band. Snap to maxrange of the last band
                    if (i == (freqRanges.Length - 1))
                    {
                        centralFrequency = freqRanges[i][1];
                        break;
                    }
                }
            }
            return centralFrequency;
        }

        /// <summary>
        /// Applies the same limits to each element of the array.
        /// </summary>
        public static void SafeSetMinMaxValue(IFrequencyParameterArray paramArray, double minVal, double maxVal)
        {
            for (int i = 0; i < paramArray.Size; i++)
            {
                SafeSetMinMaxValue(paramArray[i], minVal, maxVal);
            }
        }

        /// <summary>
        /// Writes the two limits in an order that never leaves min above max in between. With a
        /// current range of [100, 200] and a new one of [10, 50], the min is written first. With a
        /// current range of [10, 50] and a new one of [100, 200], the max is written first. If
        /// maxVal is below minVal, the range collapses to the single value minVal.
        /// </summary>
        public static void SafeSetMinMaxValue(IDoubleParameter param, double minVal, double maxVal)
        {
            if (maxVal < minVal)
            {
                maxVal = minVal;
            }
            if (param.MinValue > maxVal)
            {
                param.MinValue = minVal;
                param.MaxValue = maxVal;
            }
            else
            {
                param.MaxValue = maxVal;
                param.MinValue = minVal;
            }
        }

        /// <summary>
        /// Before the new max is written, the min drops to double.MinValue if it would exceed the
        /// max, and the default is lowered to the max if it sits above it.
        /// </summary>
        public static void SafeSetMaxValue(IDoubleParameter param, double maxVal)
        {
            if (param.MinValue > maxVal)
            {
                param.MinValue = double.MinValue;
            }
            if (param.DefaultValue > maxVal)
            {
                param.DefaultValue = maxVal;
            }
            param.MaxValue = maxVal;
        }

        /// <summary>
        /// Mirror of SafeSetMaxValue: the max opens to double.MaxValue if it is below the new min,
        /// and the default is raised to the min if needed.
        /// </summary>
        public static void SafeSetMinValue(IDoubleParameter param, double minVal)
        {
            if (param.MaxValue < minVal)
            {
                param.MaxValue = double.MaxValue;
            }
            if (param.DefaultValue < minVal)
            {
                param.DefaultValue = minVal;
            }
            param.MinValue = minVal;
        }

        /// <summary>
        /// Step function of the stop frequency: up to 70e6 gives 2e6, up to 230e6 gives 6e6, and
        /// anything higher gives 10e6. For example, a stop frequency of 100e6 returns 6e6.
        /// </summary>
        public static double GetMaxRbwFromFreq(double stopFreq)
        {
            double maxRbw = 10e6;
            if (stopFreq <= 70e6)
            {
                maxRbw = 2e6;
            }
            else if (stopFreq <= 230e6)
            {
                maxRbw = 6e6;
            }

            return maxRbw;
        }

        /// <summary>
        /// Checks the IF port and then each RF head port in a fixed order; the first one that is
        /// both available and selected decides the start value. Heads whose max frequency exceeds
        /// 55e9 start at 58.32e9, and other heads start at 28e9. Every choice is snapped into the
        /// allowed ranges. The availability and max frequency entries are unboxed, so they must
        /// exist with bool and double values.
        /// </summary>
        public static double SetNcpObtInitCenterFreq(Hashtable platformdatabase)
        {
            double cf;

            if ((bool)platformdatabase["IFInputOutputAvailable"] && IoUtils.RFInputPortIFIOPortSelected)
            {
                cf = SnapToValidRFCenterFreq(16e9, platformdatabase);
            }
            else if ((bool)platformdatabase["RFInputHeadA1Available"] && IoUtils.RFInputPortRFHeadA1PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadA1MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else if ((bool)platformdatabase["RFInputHeadA2Available"] && IoUtils.RFInputPortRFHeadA2PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadA2MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else if ((bool)platformdatabase["RFInputHeadA3Available"] && IoUtils.RFInputPortRFHeadA3PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadA3MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else if ((bool)platformdatabase["RFInputHeadB1Available"] && IoUtils.RFInputPortRFHeadB1PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadB1MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else if ((bool)platformdatabase["RFInputHeadB2Available"] && IoUtils.RFInputPortRFHeadB2PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadB2MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else if ((bool)platformdatabase["RFInputHeadB3Available"] && IoUtils.RFInputPortRFHeadB3PortSelected)
            {
                if ((double)platformdatabase["RFInputHeadB3MaxFreq"] > 55e9)
                {
                    cf = SnapToValidRFCenterFreq(58.32e9, platformdatabase);
                }
                else
                {
                    cf = SnapToValidRFCenterFreq(28e9, platformdatabase);
                }
            }
            else
            {
                // No listed port is both available and selected.
                cf = SnapToValidRFCenterFreq(2.412e9, platformdatabase);
            }

            return cf;
        }
    }
}
