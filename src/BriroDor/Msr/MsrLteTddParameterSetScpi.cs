/*
 * Binds the three LTE TDD parameter sets to SCPI under the LTETdd<3> radio format node, passing
 * true as the base class's TDD flag. GetParamSetKey maps an index to its dictionary key, and
 * RecordScpiCommandList stores the command lists under LteTdd1 to LteTdd3; a repeated call throws
 * on duplicate keys.
 */
using System.Collections;

using BriroDor.Measurements;
using BriroDor.Measurements.Msr;

using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Msr
{
    public class MsrLteTddParameterSetScpi : LteParameterSetScpi
    {
        public MsrLteTddParameterSetScpi(MsrSAMManager manager)
            : base(manager, true, "[:SENSe]:RADio:FORMat:LTETdd<3>", 1, 3)
        {
        }

        protected override string GetParamSetKey(int index)
        {
            return MsrKeyStrings.LteTddParamSet[index];
        }

        protected override void RecordScpiCommandList(SortedList[] scpiCommandList)
        {
            MsrSAMManager samManager = SamManager as MsrSAMManager;
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteTdd1, scpiCommandList[0]);
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteTdd2, scpiCommandList[1]);
            samManager.ParameterSetTable.Add(MsrRadioFormatAndPSet.LteTdd3, scpiCommandList[2]);
        }
    }
}
