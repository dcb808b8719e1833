/*
 * Overrides the center-frequency step of the assign operation so that the CenterFrequency MAC
 * variable takes the value of the MsrRFBWCenterFrequency frequency parameter.
 */
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
	class MsrSemAssignOperation : SemAssignOperation
	{
		protected override void AssignCenterFrequency(SetupAssistant setupAssistant)
		{
			IFrequencyParameter rfbwCenterFreqParam = setupAssistant.DataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			setupAssistant.MacVariables["CenterFrequency"].Value = rfbwCenterFreqParam.Value;
		}
   }
}
