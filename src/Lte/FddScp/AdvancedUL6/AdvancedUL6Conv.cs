/*
 * Two plain holders of a channel's power and on/off state, both exposed through IParam; their
 * properties only store and return values.
 */
using System;

namespace BriroDor.Measurements.Lte.FddScp.AdvancedUL6
{
    public class Ch_PUCCH : IParam
    {
        #region Members of IPhyCh
        public double Power { get; set; }

        public Boolean State { get; set; }
        #endregion
    }

    public class Ch_ULSCH : IParam
    {
        #region Members of IPhyCh
        public double Power { get; set; }

        public Boolean State { get; set; }
        #endregion
    }
}
