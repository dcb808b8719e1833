/*
 * Turns a deserialized VSA LTE setup, held as a Hashtable of key/value pairs, into the key names
 * and value shapes the data dictionaries expect. DeserializeLteSetup calls the base Deserialize
 * and then runs three passes in fixed order. CreatePerUserParameterArray folds numbered per-user
 * and per-allocation keys into 50-slot arrays. ConvertParameters renames keys and converts
 * peak-voltage levels to dBm. RemoveParameters drops keys that must not be recalled.
 * DeserializeLteAdvSetup splits a multi-carrier file by its DemodLTEACC prefix into per-carrier
 * tables, writes some values straight into the first dictionary, and runs the same three passes on
 * each carrier before applying the result to that carrier's dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.Interfaces;
using BriroDor.Data;
using BriroDor.Measurements.VSA;
using Keysight.Ccl.Api.UI;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte
{
    /// <summary>
    /// Defines the LteVsaSetupSerializerBase class that is the base serializer class for VSA Lte Setup files.
    /// </summary>
    public abstract class LteVsaSetupSerializerBase : VsaSetupSerializerBase
    {
        /// <summary>
        /// These are key names used by ConvertParameters. GateDelay and GateLength are rename
        /// sources, and the other keys drive the impedance-based dBm conversions.
        /// </summary>
        private const string GateDelay = "GateDelay";
        private const string GateLength = "GateLength";
        private const string InputRange = "InputRange";
        private const string InputRefImped = "InputRefImped";
        private const string RangeInDbm = "RangeInDbm";
        private const string TriggerMagLevel = "TriggerMagLevel";

        /// <summary>
        /// Deserialize method for LteVsaSetupSerializer.
        /// </summary>
        /// <param name="filename">filename.</param>
        /// <param name="data">Instance of a <see cref="IDataDictionary"/></param>
        /// <returns>New recalled state in Hashtable.</returns>
        public static Hashtable DeserializeLteSetup(string filename, IDataDictionary data)
        {
            // The dictionary is required because SetUserParameter and SetAllocationParameter index
            // into it to find parameter definitions. The exception is thrown without a parameter
            // name.
            if (data == null)
            {
                throw new ArgumentNullException();
            }

            // A null result from the base deserializer is passed straight back, so callers must
            // treat null as "nothing recalled".
            Hashtable state = Deserialize(filename, data);
            if (state == null)
            {
                return null;
            }

            // Each pass mutates state in place. DeserializeLteAdvSetup repeats this same sequence
            // once per carrier table.
            CreatePerUserParameterArray(state, data);
            ConvertParameters(state, data);
            RemoveParameters(state);

            return state;
        }

        private static void CreatePerUserParameterArray(Hashtable state, IDataDictionary data)
        {
            // New arrays and consumed keys are gathered on the side because a Hashtable cannot be
            // changed while foreach is enumerating it; doing so throws InvalidOperationException.
            Hashtable convertedParameters = new Hashtable();
            List<string> removedKeys = new List<string>();
            foreach (DictionaryEntry pair in state)
            {
                string key = pair.Key.ToString();
                // Example: DemodLTE_DL_U3_Power gives user "3" and name "Power", so the value goes
                // to slot 2 of DemodLTE_DL_U_Power_Array.
                Match demodUserKeyMatch = Regex.Match(key, @"DemodLTE_DL_U(\d+)_(.+)");
                if (demodUserKeyMatch.Success)
                {
                    // Allocation keys also match the plain user pattern, so the more specific
                    // pattern is tried first. Example: DemodLTE_DL_U2_A4_Mod gives user 2,
                    // allocation 4 and array DemodLTE_DL_U_Alloc_Mod_Array.
                    Match allocationMatch = Regex.Match(key, @"DemodLTE_DL_U(\d+)_A(\d+)_(.+)");
                    if (allocationMatch.Success)
                    {
                        SetAllocationParameter(pair.Value, convertedParameters, data, allocationMatch, "DemodLTE_DL_U_Alloc_{0}_Array");
                    }
                    else
                    {
                        SetUserParameter(pair.Value, convertedParameters, data, demodUserKeyMatch, "DemodLTE_DL_U_{0}_Array");
                    }

                    removedKeys.Add(key);
                }

                Match autoDecodeUserKeyMatch = Regex.Match(key, @"DemodLTE_Auto_Decode_DL_U(\d+)_(.+)");
                if (autoDecodeUserKeyMatch.Success)
                {
                    SetUserParameter(pair.Value, convertedParameters, data, autoDecodeUserKeyMatch, "DemodLTE_Auto_Decode_DL_U_{0}_Array");
                    removedKeys.Add(key);
                }

                Match uplinkUserKeyMatch = Regex.Match(key, @"DemodLTE_UL_U(\d+)_(.+)");
                if (uplinkUserKeyMatch.Success)
                {
                    // Example: DemodLTE_UL_U1_PUCCH_A2_Format gives user 1, allocation 2 and array
                    // DemodLTE_UL_U_Slot_PUCCH_Format_Array. An uplink key with neither allocation
                    // form becomes a plain per-user array entry.
                    Match uplinkPuschAllocationMatch = Regex.Match(key, @"DemodLTE_UL_U(\d+)_PUSCH_A(\d+)_(.+)");
                    Match uplinkPucchAllocationMatch = Regex.Match(key, @"DemodLTE_UL_U(\d+)_PUCCH_A(\d+)_(.+)");

                    if (uplinkPuschAllocationMatch.Success)
                    {
                        SetAllocationParameter(pair.Value, convertedParameters, data, uplinkPuschAllocationMatch, "DemodLTE_UL_U_Slot_PUSCH_{0}_Array");
                    }
                    else if (uplinkPucchAllocationMatch.Success)
                    {
                        SetAllocationParameter(pair.Value, convertedParameters, data, uplinkPucchAllocationMatch, "DemodLTE_UL_U_Slot_PUCCH_{0}_Array");
                    }
                    else
                    {
                        SetUserParameter(pair.Value, convertedParameters, data, uplinkUserKeyMatch, "DemodLTE_UL_U_{0}_Array");
                    }

                    removedKeys.Add(key);
                }
            }

            foreach (DictionaryEntry convertedParameter in convertedParameters)
            {
                // The new arrays are written back before the numbered keys are removed. Any
                // existing key with the same array name is overwritten.
                state[convertedParameter.Key] = convertedParameter.Value;
            }

            foreach (string removedKey in removedKeys)
            {
                state.Remove(removedKey);
            }
        }

        private static void SetUserParameter(object value, Hashtable destination, IDataDictionary data, Match match, string arrayKeyFormat)
        {
            // Users are numbered from 1, so U1 fills slot 0. A user number of 0 or above 50 makes
            // the final store throw IndexOutOfRangeException.
            int userNumber = int.Parse(match.Groups[1].ToString());
            string key = string.Format(arrayKeyFormat, match.Groups[2]);

            object[] parameterArray = destination[key] as object[];
            if (parameterArray == null)
            {
                // The array is created once per array key and then reused for every later user of
                // the same parameter. Without a matching IParameterArray in the dictionary, the
                // slots not named in the file stay null.
                parameterArray = new object[50];
                destination[key] = parameterArray;

                IParameterArray dataArray = data[key] as IParameterArray;
                if (dataArray != null)
                {
                    var defaultValue = dataArray[0].DefaultValue;
                    if (defaultValue is Enum)
                    {
                        // An enum default is stored as its Int32 value, so unset slots hold plain
                        // integers rather than enum objects.
                        defaultValue = Convert.ToInt32(defaultValue, CultureInfo.InvariantCulture);
                    }

                    for (int i = 0; i < 50; i++)
                    {
                        parameterArray[i] = defaultValue;
                    }
                }
            }

            // ChangeType converts the raw file value against the definition found under the array
            // key, not under the original numbered key.
            parameterArray[userNumber - 1] = ChangeType(value, data, key);
        }

        private static void SetAllocationParameter(object value, Hashtable destination, IDataDictionary data, Match match, string arrayKeyFormat)
        {
            int userNumber = int.Parse(match.Groups[1].ToString());
            int allocationNumber = int.Parse(match.Groups[2].ToString());
            string key = string.Format(arrayKeyFormat, match.Groups[3]);

            object[] allocationArray = destination[key] as object[];
            if (allocationArray == null)
            {
                allocationArray = new object[50];
                destination[key] = allocationArray;

                IListParameterArray dataArray = data[key] as IListParameterArray;
                if (dataArray != null)
                {
                    // Every one of the 50 user slots receives its own array built from element 0's
                    // default list. In the enum branch, a new Int32 array is allocated for each
                    // slot.
                    for (int i = 0; i < 50; i++)
                    {
                        var defaultValue = dataArray[0].DefaultValue;

                        Array array;
                        if (defaultValue.ElementType.IsEnum)
                        {
                            array = new Int32[defaultValue.Length];
                            for (int k = 0; k < defaultValue.Length; k++)
                            {
                                array.SetValue(Convert.ToInt32(defaultValue[k], CultureInfo.InvariantCulture), k);
                            }
                        }
                        else
                        {
                            array = defaultValue.ToArray();                            
                        }

                        allocationArray[i] = array;
                    }
                }
            }

            // If the dictionary had no list-array definition, the slot is null and the file value
            // is silently dropped.
            Array convertedArray = (Array)allocationArray[userNumber - 1];
            if (convertedArray == null)
            {
                return;
            }

            // Allocations beyond the default list's length are ignored. For example, with a
            // default length of 4, A1 to A4 are stored and A5 is discarded.
            if (allocationNumber - 1 < convertedArray.Length)
            {
                convertedArray.SetValue(ChangeType(value, data, key), allocationNumber - 1);
            }
        }

        private static void ConvertParameters(Hashtable state, IDataDictionary data)
        {
            // Each entry maps a key from the file to its current name. GateDelay and GateLength
            // resolve to the literal names through the constants above.
            Dictionary<string, string> fiveGParameterRenames = new Dictionary<string, string>
            {
                { GateDelay, "VxaGateDelay" },
                { GateLength, "VxaGateLength" },
                { "DemodLTEPSCHEnabled", "PSSInclude" },
                { "DemodLTESSCHEnabled", "SSSInclude" },
                { "DemodLTEPBCHEnabled", "PBCHInclude" },
                { "DemodLTEPCFICHEnabled", "PCFICHInclude" },
                { "DemodLTEPHICHEnabled", "PHICHInclude" },
                { "DemodLTERSEnabled", "RSInclude" },
                { "DemodLTEPDCCHEnabled", "PDCCHInclude" },
                { "DemodLTEPRSEnabled", "PRSInclude" },
                { "DemodLTEMBSFNRSEnabled", "MBSFNRSInclude" },
                { "DemodLTEPMCHEnabled", "PMCHInclude" },
                { "DemodLTEInactiveEnabled", "NonAllocInclude" },
                { "DemodLTEIncludeInactivePaths", "InactiveAntPathInclude" },
                { "DemodLTE_Auto_DL_U1_Include", "QPSKInclude" },
                { "DemodLTE_Auto_DL_U2_Include", "QAM16Include" },
                { "DemodLTE_Auto_DL_U3_Include", "QAM64Include" },
                { "DemodLTE_Auto_UL_U1_PUSCH_Include", "PuschAutoInclude" },
                { "DemodLTE_Auto_UL_U1_PUSCH_IncludeDmrs", "PuschDmrsAutoInclude" },
                { "DemodLTE_Auto_UL_U1_PUCCH_Include", "PucchAutoInclude" },
                { "DemodLTE_Auto_UL_U1_PUCCH_IncludeDmrs", "PucchDmrsAutoInclude" },
                { "DemodLTE_Auto_UL_U1_PRACH_Include", "PrachAutoInclude" },
                { "DemodLTE_Auto_UL_U1_SRS_Include", "SrsAutoInclude" },
            };

            foreach (KeyValuePair<string, string> rename in fiveGParameterRenames)
            {
                // Absent or null entries are skipped. A present value is converted using the
                // definition for the new name, stored under that name, and then the old key is
                // removed.
                var value = state[rename.Key];
                if (value != null)
                {
                    state[rename.Value] = ChangeType(state[rename.Key], data, rename.Value);
                    state.Remove(rename.Key);
                }
            }

            // The link type must be present as a value that unboxes to LteLinkType. Unboxing null
            // throws NullReferenceException before any of the later conversions run.
            LteLinkType linkType = (LteLinkType)state["DemodLTELinkType"];
            
            object syncType = state["DemodLTESyncType"];
            if (syncType != null)
            {
                // The single legacy sync type goes to the key for the active direction, and the
                // other direction is reset to its dictionary default as an int.
                // UplinkSyncType/DownlinkSyncType is checked before ULSyncType/DLSyncType. Any
                // non-downlink link type takes the uplink path.
                if (linkType == LteLinkType.Downlink)
                {
                    if (data != null)
                    {
                        if (data.Contains("UplinkSyncType", false))
                        {
                            state["DownlinkSyncType"] = syncType;
                            LteSyncType value = (LteSyncType)(int)data.SafeGet<IEnumParameter>("UplinkSyncType").DefaultValue;
                            state["UplinkSyncType"] = (int)value;
                        }
                        else if (data.Contains("ULSyncType", false))
                        {
                            state["DLSyncType"] = syncType;
                            LteCevmUlSyncType value = (LteCevmUlSyncType)(int)data.SafeGet<IEnumParameter>("ULSyncType").DefaultValue;
                            state["ULSyncType"] = (int)value;
                        }
                    }
                }
                else
                {
                    if (data != null)
                    {
                        if (data.Contains("DownlinkSyncType", false))
                        {
                            state["UplinkSyncType"] = syncType;
                            LteSyncType value = (LteSyncType)(int)data.SafeGet<IEnumParameter>("DownlinkSyncType").DefaultValue;
                            state["DownlinkSyncType"] = (int)value;

                        }
                        else if (data.Contains("DLSyncType", false))
                        {
                            state["ULSyncType"] = syncType;
                            LteCevmDlSyncType value = (LteCevmDlSyncType)(int)data.SafeGet<IEnumParameter>("DLSyncType").DefaultValue;
                            state["DLSyncType"] = (int)value;
                        }


                    }
                }

                // The legacy key is removed even when data is null or neither naming scheme
                // exists, and in that case the sync type is lost.
                state.Remove("DemodLTESyncType");
            }

            if (state.Contains("DemodLTEUseAntenna"))
            {
                try
                {
                    // The new flag is the inverse of the old one. A value that is not a bool makes
                    // the cast throw, which leaves LTEAntennaAutoLocal unset, but
                    // DemodLTEUseAntenna is still removed.
                    state["LTEAntennaAutoLocal"] = !(bool)state["DemodLTEUseAntenna"];
                }
                catch (Exception)
                {
                }

                state.Remove("DemodLTEUseAntenna");
            }

            // The default is 50 ohms, and it is replaced only by a readable InputRefImped. A value
            // that fails to convert keeps 50, and the impedance key itself stays in state.
            double impedance = 50.0;
            if (state.Contains(InputRefImped))
            {
                try
                {
                    impedance = Convert.ToDouble(state[InputRefImped], CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }
            }

            if (state.Contains(LteVsaSetupSerializerBase.InputRange))
            {
                try
                {
                    // This uses the invariant culture, like the conversions beside it.
                    // On failure RangeInDbm is not set, yet InputRange is still
                    // removed.
                    state[RangeInDbm] = ConvertVpkToDbm(Convert.ToDouble(state[LteVsaSetupSerializerBase.InputRange], CultureInfo.InvariantCulture), impedance);
                }
                catch (Exception)
                {
                }

                state.Remove(LteVsaSetupSerializerBase.InputRange);
            }

            // Uses the same peak-to-dBm conversion as InputRange. The target key contains spaces,
            // and the source key is removed whether or not the conversion succeeded.
            if (state.Contains(LteVsaSetupSerializerBase.TriggerMagLevel))
            {
                try
                {
                    state["Video Trigger Level"] = ConvertVpkToDbm(Convert.ToDouble(state[LteVsaSetupSerializerBase.TriggerMagLevel], CultureInfo.InvariantCulture), impedance);
                }
                catch (Exception)
                {
                }

                state.Remove(LteVsaSetupSerializerBase.TriggerMagLevel);
            }
        }

        private static void RemoveParameters(Hashtable state)
        {
            // StartFrequency and StopFrequency should not be recalled, because they are LTM parameter. (obsolete)
            // And RbwType was also LTM parameter. (obsolete)
            string[] removePaths = null;

            // The WPF presentation removes the first nine limit-visibility entries, and the other
            // presentation removes the first six. LimVisibleArray must hold at least that many
            // names. Removing a key that is absent does nothing.
            if (MeasurementBase.IsWpfPresentation())
            {
                removePaths = new[] { "StartFrequency", "StopFrequency", NameStringMeas.LimVisibleArray[0], NameStringMeas.LimVisibleArray[1], NameStringMeas.LimVisibleArray[2], NameStringMeas.LimVisibleArray[3], NameStringMeas.LimVisibleArray[4], NameStringMeas.LimVisibleArray[5], NameStringMeas.LimVisibleArray[6], NameStringMeas.LimVisibleArray[7], NameStringMeas.LimVisibleArray[8], "RbwType" };
            }
            else
            {
                removePaths = new[] { "StartFrequency", "StopFrequency", NameStringMeas.LimVisibleArray[0], NameStringMeas.LimVisibleArray[1], NameStringMeas.LimVisibleArray[2], NameStringMeas.LimVisibleArray[3], NameStringMeas.LimVisibleArray[4], NameStringMeas.LimVisibleArray[5], "RbwType" };
            }
            foreach (string removePath in removePaths)
            {
                state.Remove(removePath);
            }
        }

        /// <summary>
        /// Vrms² is Vpk²/2, and power in mW is Vrms²/R × 1000, which gives Vpk² × 500 / R. Example:
        /// 1 Vpk into 50 ohms is 10·log10(10) = 10 dBm. A vpk of 0 gives negative infinity rather
        /// than throwing.
        /// </summary>
        private static double ConvertVpkToDbm(double vpk, double impedance)
        {
            return 10 * Math.Log10((vpk * vpk * 500) / impedance);
        }

        /// <summary>
        /// Deserialize method for LteVsaSetupSerializer.
        /// </summary>
        /// <param name="filename">filename.</param>
        /// <param name="dataDictionaries">Instance of a <see cref="IDataDictionary"/></param>
        /// <param name="recallIndex">The carrier to recall</param>
        /// <returns>New recalled for adv measurement state in Hashtable.</returns>
        public static Hashtable DeserializeLteAdvSetup(string filename, IDataDictionary[] dataDictionaries, LteAdvExtendedCarrier recallIndex)
        {
            // Only the array is checked. Each carrier index that gets recalled must also have a
            // dictionary at that position.
            if (dataDictionaries == null)
            {
                throw new ArgumentNullException();
            }

            int componentCount = 1;
            int numberOfCarriersToRecall = 0;
            // No dictionary is passed, so state keeps raw file values. Each carrier's values are
            // converted later against that carrier's own dictionary.
            Hashtable state = Deserialize(filename, null);
            if (state == null)
            {
                return null;
            }

            // get the number of carrier in the state
            if (state.ContainsKey("DemodLTEANumCompCarriers"))
            {
                // The count must unbox to int. A file without this key is treated as not an
                // advanced setup, and null is returned.
                componentCount = (int)state["DemodLTEANumCompCarriers"];
            }
            else
            {
                return null;
            }

            // Only 1 to 5 component carriers are accepted. Any other count returns null instead of
            // throwing.
            if (componentCount > 5 || componentCount < 1)
            {
                return null;
            }

            // Example: with 2 carriers in the file, a recall index of 2 gives 3 > 2, so null is
            // returned.
            if (((int)recallIndex + 1) > componentCount)
            {
                return null;
            }

            IEnumParameter dupLinkType = dataDictionaries[0].SafeGet<IEnumParameter>("DemodLTELinkType");
            // Carrier 0's link type and duplex mode drive the link and duplex settings in the first dictionary.
            dupLinkType.Value = (LteLinkType)state["DemodLTEACC0LinkType"];

           IEnumParameter  duplexType = dataDictionaries[0].SafeGet<IEnumParameter>("DemodLTEDuplexMode");
            (duplexType).Value = (LteDuplexDivisionMode)state["DemodLTEACC0DuplexMode"];

            // All recalls every carrier and writes the count into NumComponentCarriers. A single
            // index recalls one carrier and leaves that count untouched.
            if (recallIndex == LteAdvExtendedCarrier.All)
            {
                numberOfCarriersToRecall = componentCount;
                IIntParameter  ANumCompCarriersExtendedData = dataDictionaries[0].SafeGet<IIntParameter>("NumComponentCarriers");
                (ANumCompCarriersExtendedData).Value = numberOfCarriersToRecall;
            }
            else
            {
                numberOfCarriersToRecall = 1;
            }

            // The reference frequency, offset array and bandwidth array all live in
            // dataDictionaries[0], whichever carrier is recalled. With All, each carrier writes
            // CarrierRefFreq in turn, and the last carrier processed keeps its value.
            IFrequencyParameter  AggregatedCarrierRefCarrierFreqExtendedData = dataDictionaries[0].SafeGet<IFrequencyParameter>("CarrierRefFreq");
            // use the union-ed Hashtable state for demod.SetData()
            Hashtable[] convertedUnionStates = new Hashtable[componentCount];
            string prefix = string.Empty;
            string newKey = string.Empty;

            IFrequencyParameterArray CarrierFreqOffsetArrayExtendedData = dataDictionaries[0].SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");

            // set acc(i) states
            IEnumParameterArray ccBandWith = dataDictionaries[0].SafeGet<IEnumParameterArray>("ModeDemodLTEBW");

            for (int cci = 0; cci < numberOfCarriersToRecall; cci++)
            {
                // acc selects the state prefix and the dictionary, while cci is the slot in
                // convertedUnionStates. Example: recalling carrier 2 alone uses prefix
                // DemodLTEACC2 and dictionary 2, and stores the result in slot 0.
                int acc = (int)(recallIndex == LteAdvExtendedCarrier.All ? (LteAdvExtendedCarrier)cci : recallIndex);
                convertedUnionStates[cci] = new Hashtable();
                prefix = string.Format("DemodLTEACC{0}", acc);
                foreach (string key in state.Keys)
                {
                    // all the adv stuff for one ACCx is in the ACCx head
                    if (key.StartsWith(prefix))
                    {
                        // Inside this switch, continue moves on to the next state key, so these
                        // four fields are never added to the carrier table.
                        switch (key.Substring(prefix.Length))
                        {
                            case "NumInputChans":       // ignore this;
                                continue;

                            case "InputChannelsInclude":       // ignore this;
                                continue;

                            case "FrequencyOffset":
                                CarrierFreqOffsetArrayExtendedData[acc].Value = (Double)state[key];
                                continue;

                            case "CarrierCenterFreq":
                                AggregatedCarrierRefCarrierFreqExtendedData.Value = (Double)state[key];
                                continue;

                            default:
                                break;
                        }

                        // because the LteMeas has no Adv configuration at all,
                        //// NumComponentCarriers parameter will not be set by this step.
                        //// Instead, it should be calculated when it is needed
                        newKey = string.Format("DemodLTE{0}", key.Substring(prefix.Length));
                        // Removing the carrier prefix restores the single-carrier name. For
                        // example, DemodLTEACC1BW becomes DemodLTEBW.
                        convertedUnionStates[cci].Add(newKey, ChangeType(state[key], dataDictionaries[acc], newKey));
                    }
                }

                // Every recalled carrier must have its BW key. Unboxing a missing value throws
                // NullReferenceException.
                ccBandWith[acc].Value = (LteBWType)state[prefix + "BW"];

                // at last, for each ACC(i) ...
                CreatePerUserParameterArray(convertedUnionStates[cci], dataDictionaries[acc]);
                ConvertParameters(convertedUnionStates[cci], dataDictionaries[acc]);
                RemoveParameters(convertedUnionStates[cci]);
                if (state.Contains("DemodLTEUseMulticarrierFilter"))
                {
                    convertedUnionStates[cci].Remove("DemodLTEUseMulticarrierFilter");
                }

                ((ISaveRecallable)dataDictionaries[acc]).SetDataCollection(convertedUnionStates[cci]);

                // Add default parameter when set incomplete states
                if (!convertedUnionStates[cci].Contains("DemodLTEUsePerAntennaEPRE"))
                {
                    // Each of these three flags is forced to false after SetDataCollection if the
                    // file did not supply it, so no value left over in the dictionary carries into
                    // the recalled setup.
                    dataDictionaries[acc].SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;
                }

                if (!convertedUnionStates[cci].Contains("DemodLTEAutoDetectPowerLevelsInPowerMode"))
                {
                    dataDictionaries[acc].SafeGet<IBooleanParameter>("DemodLTEAutoDetectPowerLevelsInPowerMode").Value = false;
                }

                if (!convertedUnionStates[cci].Contains("DemodLTEAutoDetectCtlChPowerLevels"))
                {
                    dataDictionaries[acc].SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value = false;
                }
            }

            // The raw, unconverted state is returned. The converted per-carrier values reach the
            // program only through the dictionaries updated above.
            return state;
        }
    }
}
