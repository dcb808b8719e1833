/*
 * Defines key strings for the rho measurement's sense settings, following the same constant-key
 * pattern as the result names.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
    [DesignerCategory("")]
    public class NameStringSense
    {
        /// <summary>
        /// Only this key matches its identifier exactly, with no spaces.
        /// </summary>
        public const string MeasInterval = "MeasInterval";
        public const string SpectrumInversion = "Spectrum Inversion";
        public const string Alpha = "Alpha";
        public const string ChipRate = "Chip Rate";
        public const string MultiChannelEstimator = "Multi Channel Estimator";
        public const string LongCodeMask = "Long Code Mask";
    }
}
