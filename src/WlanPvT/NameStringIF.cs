/*
 * Defines the key strings for the PvT IF settings; StateFactoryIF assigns them to its parameters
 * so that other code can find those parameters by key.
 */
using BriroDor.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.MiscEnums;
using BriroDor.Utils;
using Agilent.TMFramework;
using BriroDor.Application;

namespace BriroDor.Measurements.WlanPvT
{
    /// =summary
    /// adding string to idictionary
    /// =/summary
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class NameStringIF
    {
        public const string InfoBw = "PVT_InfoBw";
        /// <summary>
        /// The stored text here is PVT_IFFilterType, so this constant's name and its key text
        /// differ.
        /// </summary>
        public const string IFFilterShape = "PVT_IFFilterType";

        public const string IFGainForScpi = "PVT_IFGainForScpi";

        
        public const string IFFlatnessOnOff = "PVT_IFFlatnessOnOff";
        
        public const string PreAdcFilterBw = "PVT_PreAdcFilterBw";
        public const string PreAdcFilterBwOnOff = "PVT_PreAdcFilterBwOnOff";

        public const string FreqRpg = "FreqRpg";
    }
}
