/*
 * Binds the three LTE FDD parameter sets to SCPI under the LTEFdd<3> radio format node, passing
 * false as the base class's TDD flag. RecordScpiCommandList stores each set's command list under
 * LteFdd1 to LteFdd3. Because Dictionary.Add throws on a duplicate key, it must run only once per
 * manager.
 */
using BriroDor.Measurements;
using BriroDor.Measurements.Msr;
using System.Collections;

namespace BriroDor.Msr
{
    public class MsrLteFddParameterSetScpi : LteParameterSetScpi
    {
        public MsrLteFddParameterSetScpi(MsrSAMManager manager)
            : base(manager, false, "[:SENSe]:RADio:FORMat:LTEFdd<3>", 1, 3)
        {
        }

        protected override string GetParamSetKey(int index)
        {
            return MsrKeyStrings.LteFddParamSet[index];
        }

        protected override void RecordScpiCommandList(SortedList[] scpiCommandList)
        {
            MsrSAMManager samManager = SamManager as MsrSAMManager;
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteFdd1, scpiCommandList[0]);
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteFdd2, scpiCommandList[1]);
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteFdd3, scpiCommandList[2]);
        }
    }
}
