/*
 * Converts the Phase Noise Optimization setting between its text form in files and the integer
 * value of the PhaseNoiseOpt enum. Both directions go through the shared enum conversion helpers.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    public class PhaseNoiseOptMetaData : MetaData
    {
        public PhaseNoiseOptMetaData(IDataDictionary stateContainer) : base("Phase Noise Optimization", "Phase Noise Opt", stateContainer, false)
        {
        }

        protected override object ConvertToObject(string strValue)
        {
            // Text is first resolved to a PhaseNoiseOpt member, then unboxed to int, so the value
            // stored is the enum's integer.
            object objVal =  ImportExportCommon.ConvertStringToEnum(strValue, typeof(BriroDor.Types.PhaseNoiseOpt));
            int nVal = (int)objVal;
 
            return nVal;
        }

        protected override string ConvertToString(object objVal)
        {
            // The stored integer is turned back into a PhaseNoiseOpt member first, so the helper
            // writes the member's text rather than the number.
            return ImportExportCommon.ConvertEnumToString((Enum.ToObject(typeof(BriroDor.Types.PhaseNoiseOpt), objVal)));
        }
    }
}
