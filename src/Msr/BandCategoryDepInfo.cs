/*
 * Derives the "BandCategory" integer from "OperatingBand" through MsrUtils while
 * "BandCategoryAuto" is on. FirstChange switches auto off when it is on, after which Adjust leaves
 * the category as it is.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Used to resolve "Band Category" fixed value dependency, this dependency will change the
    /// "Band Category" value based on operating band and Auto state.
    /// </summary>
    public class BandCategoryDepInfo : DataObjDepInfo
    {
        public BandCategoryDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IIntParameter>("BandCategory"),
                    dict, new string[] { "BandCategoryAuto",
                                         "OperatingBand" }, 
                    "BandCategoryDepInfo")
        {
        }

        public override void FirstChange()
        {
            IBooleanParameter bandCatAuto = _data.SafeGet<IBooleanParameter>("BandCategoryAuto");

            if ((bandCatAuto != null) && (bandCatAuto.Value == true))
            {
                bandCatAuto.Value = false;
            }
        }

        public override void Adjust()
        {
            IBooleanParameter bandCatAuto = _data.SafeGet<IBooleanParameter>("BandCategoryAuto");
            bool bandCatAutoOn = bandCatAuto.Value;

            // With auto off, Adjust writes nothing.
            if (bandCatAutoOn)
            {
                IEnumParameter oBKBandPropertyParam = _data.SafeGet<IEnumParameter>("OperatingBand");
                OperatingBand operatingBand = (OperatingBand)oBKBandPropertyParam.Value;

                // OperatingBand.None keeps the current category instead of looking one up.
                if (operatingBand != OperatingBand.None)
                {
                    ExternalObject.Value = MsrUtils.GetBandCategory(operatingBand);
                }
            }
        }
    }
}
