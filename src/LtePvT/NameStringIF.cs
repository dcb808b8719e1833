/*
 * Holds the string keys for the IF-path parameters that StateFactoryIF creates and assigns. Each
 * constant is the Key that parameter is stored under. Two keys differ from their names:
 * IFFilterShape maps to "PVT_IFFilterType", and FreqRpg has no "PVT_" prefix.
 */
namespace BriroDor.Measurements.LtePvT
{
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using BriroDor.Dsp;
    using GpsaEngine = BriroDor.GpsaEngine;
    using BriroDor.Application.ResourceCatalog;
    using System.Drawing.Printing;
    using Keysight.SA.Data;
    using Keysight.SA.Hooks;
    using Keysight.Ccl.Api.UI;
    using System.Runtime.CompilerServices;
    
    [DesignerCategory("")]
    public class NameStringIF
    {
        // Parameter which is different depend on measurement class
        public const String InfoBw = "PVT_InfoBw";
        /// <summary>
        /// The value reads "FilterType" although the constant is named FilterShape. Lookups match
        /// the value.
        /// </summary>
        public const String IFFilterShape = "PVT_IFFilterType";
        public const String IFGainForScpi = "PVT_IFGainForScpi";
        public const String IFFlatnessOnOff = "PVT_IFFlatnessOnOff";
        public const String PreAdcFilterBw = "PVT_PreAdcFilterBw";
        public const String PreAdcFilterBwOnOff = "PVT_PreAdcFilterBwOnOff";

        public const String FreqRpg = "FreqRpg";

    }
}
