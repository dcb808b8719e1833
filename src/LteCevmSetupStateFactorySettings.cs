/*
 * Holds a fixed set of measurement setup options: nine on/off flags and two slot-count limits. The
 * constructor is the only logic, and it gives every option a known starting value. Callers then
 * read or overwrite the values through plain properties.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using BriroDor.Vsa.LTE.UI.ObjectModel;

namespace BriroDor.Measurements
{
    [DesignerCategory("")]
    public class LteCevmSetupStateFactorySettings
    {
        
        public bool IncludeBandWidth { get; set; }

        
        public bool EnableMcFilter { get; set; }

        
        public bool EnableSlotAnalysisBoundary { get; set; }

        
        public int MaxMeasTimeInSlots { get; set; }

        
        public int MaxMeasOffsetInSlots { get; set; }

        
        public bool IsPucchExtFormatEnabled { get; set; }

        
        public bool IncludeDecodeRnti { get; set; }

        
        public bool IncludeDecodeDciFormat { get; set; }

        
        public bool IncludePuschDecodeType { get; set; }

        
        public bool IncludeHOM { get; set; }

        
        public bool IncludeeMtc { get; set; }


        /// <summary>
        /// Every flag is set to false, which a bool would hold anyway, so the assignments keep all
        /// defaults visible in one place.
        /// </summary>
        public LteCevmSetupStateFactorySettings()
        {
            IncludeBandWidth = false;
            EnableMcFilter = false;
            EnableSlotAnalysisBoundary = false;
            IsPucchExtFormatEnabled = false;
            IncludeDecodeRnti = false;
            IncludeDecodeDciFormat = false;
            IncludePuschDecodeType = false;
            // The offset default (39) is one below the time default (40), so the two limits do not
            // start equal.
            MaxMeasTimeInSlots = 40;
            MaxMeasOffsetInSlots = 39;
            IncludeHOM = false;
            IncludeeMtc = false;
        }
    }
}
