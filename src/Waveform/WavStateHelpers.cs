/*
 * Holds static helpers shared by the waveform measurements. They cover three jobs: checking
 * hardware averaging, running an IQ-pairs preview from the active IF path, and rebuilding the
 * enabled trigger source list. The preview builds its request from the data dictionary and the
 * chosen IF path, then maps the filter shape setting onto the physics RBW type. CustomMessage
 * holds a message text for features the current IF path lacks.
 */
using System;
using System.Collections;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Agilent.SAPhysics.IQPairs;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.Misc;
using Keysight.SA.Data;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements.Waveform
{
    public class WavStateHelpers
    {
        /// <summary>
        /// Returns true only when HwAveraging is enabled and its count is above 1. A count of 1 or
        /// a disabled parameter counts as off, whatever the auto flag says.
        /// </summary>
        public static bool IsHwAvgOn(BriroDor.InstInterfaces.IDataDictionary data)
        {
            var isHardwareAvgOn = false;
            var hardwareAvgParam = data.SafeGet<IIntParameter>("HwAveraging");
            var hwAutoParam = data.SafeGet<IBooleanParameter>("HwAveragingAuto");

            if (hardwareAvgParam.Enabled
                && hardwareAvgParam.Value > 1
                )
            {
                isHardwareAvgOn = true;
            }

            return isHardwareAvgOn;
        }

        /// <summary>
        /// Fills an IQPairs request with the sample-rate mode, IF bandwidth, filter shape and
        /// extended flatness. It then runs the preview. When useMaxBwPath is true, the IF type
        /// comes from the max-bandwidth path instead of the current one.
        /// </summary>
        public static CompleteEventArgs DoPreviewSettings(BriroDor.InstInterfaces.IDataDictionary data, double ifBW, bool useMaxBwPath)
        {
            Hashtable platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            var wav_ifPath = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            IQPairsRequest request = PreviewSettingsUtil.GetRequest("IQPairs") as IQPairsRequest;
            request.ArbitrarySampleRate = IFPathStateHelpers.IsArbitrarySampleRateActive(data);
            request.IFBW = ifBW;
            request.FilterShape = GetFilterShape(data);
            request.ExtendIfFlatness = PlatformUtils.GetWBExtendIfFlatness(ifBW, platform);

            // get IFType
            string ifType = (string)wav_ifPath.CurrentPath["IFType"];
            if (useMaxBwPath)
                ifType = (string)wav_ifPath.MaxBwPath["IFType"];
            // Enum.Parse throws if the stored IF type name has no matching IFTypes member.
            var _ifType = (Agilent.Physics.IFTypes)Enum.Parse(typeof(Agilent.Physics.IFTypes), ifType);
            request.IFType = _ifType;

            var completed = PreviewSettingsUtil.RunPreviewSettings("IQPairs", request) as CompleteEventArgs;
            // The as-cast gives null when the result is not CompleteEventArgs; the assert reports
            // that case and the value is returned unchanged.
            AssertUtil.DebugAssert("PreviewSettings failed", completed != null);

            return completed;
        }


        /// <summary>
        /// Only Gaussian maps to GaussianBW; every other shape, Flatness included, maps to FlatBW.
        /// </summary>
        private static MAC.PhysicsEnums.RBWType GetFilterShape(IDataDictionary data)
        {
            // Set default to Flat
            MAC.PhysicsEnums.RBWType filterShape = MAC.PhysicsEnums.RBWType.FlatBW;

            // Check for Gaussian
            ChannelFilterType fType = (ChannelFilterType)data.SafeGet<IEnumParameter>("WAV_IFFilterShape").Value;
            if (fType == ChannelFilterType.Gaussian)
                filterShape = MAC.PhysicsEnums.RBWType.GaussianBW;

            return filterShape;
        }

        /// <summary>
        /// Rebuilds which trigger sources are enabled from the current IF path's supported list and
        /// its full RF list, passing the caller's default source along.
        /// </summary>
        public static void EnableTrigSource(BriroDor.InstInterfaces.IDataDictionary data, TriggerSource defaultTrigSrc)
        {
            var wav_ifPath = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            var trigSrc = data.SafeGet<TriggerSourceSetParameter>("TriggerSource");

            var enabledSrcList = wav_ifPath.GetSupportedTrigSourceList();
            var rfTrigSrc = wav_ifPath.TrigSrcListRfAll;           

            TriggerUtils.UpdateEnabledTrigSrcList(trigSrc, defaultTrigSrc, enabledSrcList, rfTrigSrc);
        }
    }

    public class CustomMessage
    {
        /// <summary>
        /// Message text shared by code that finds a feature missing on the current IF path.
        /// </summary>
        public const string FeatureNotInIFPath = "Feature not available with current IF Path";
    }
}
