/*
 * Adapts the shared averaging factory to TOI: the default count is 10, the maximum is 10000, the
 * display name is Avg/Hold Number, and mode, state, count and type get TOINtercept SCPI aliases.
 */
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Toi
{
    [System.ComponentModel.DesignerCategory("")]
    public class ToiAverageStateFactory : AverageStateFactory
    {
        public ToiAverageStateFactory(IDataDictionary data)
            : base(data, "TOI", false, null)
        {
            _averageNumber.DefaultValue = 10;
            _averageNumber.MaxValue = 10000;
            _averageNumber.DisplayName = "Avg/Hold Number";

            SetScpiCommandAlias(_averageMode, "[:SENSe]:TOINtercept:AVERage:TCONtrol");
            SetScpiCommandAlias(_averageState, "[:SENSe]:TOINtercept:AVERage[:STATe]");
            SetScpiCommandAlias(_averageNumber, "[:SENSe]:TOINtercept:AVERage:COUNt");
            SetScpiCommandAlias(_averageType, "[:SENSe]:TOINtercept:AVERage:TYPE");
         }
    }
}
