/*
 * Defines six test model choices as enum members with explicit consecutive values 0 through 5, in
 * listed order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Type that represent Test Model
    /// </summary>
    public enum LteTestModelType
    {
        /// <summary>
        /// Numbering starts at zero, so a cast value of 0 selects TM1_1.
        /// </summary>
        TM1_1 = 0,
        TM1_2 = 1,
        TM2 = 2,
        TM3_1 = 3,
        TM3_2 = 4,
        TM3_3 = 5,
    }
}
