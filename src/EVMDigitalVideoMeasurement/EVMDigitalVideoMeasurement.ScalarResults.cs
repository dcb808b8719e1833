/*
 * Publishes this measurement's scalar results by fetching named parameters from DataDictionary and
 * writing their values. The IQ mismatch results are read from m_macMeas and written only when the
 * mismatch estimation type is FAST; in any other mode those four parameters keep whatever value
 * they already held. The RMS magnitude and phase errors, and the peak values with their positions,
 * come from member fields and are written on every call.
 */
using System.CodeDom;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.Interfaces1;
using Agilent.SAPhysics.Interfaces17;
using BriroDor.Data;
using BriroDor.Application;
using BriroDor.InstConfiguration;
using Keysight.SA.Data;
using BriroDor.Licensing;
using BriroDor.MAC;
using System.Xml.Serialization;
using Keysight.NativeMemory.Arrays;
using BriroDor.Dsp;
using Keysight.SA.Hooks;
using BriroDor.BackusDsp;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Methods
        #region Private Methods
        #region Metric calculations
        // Publish shared metrics
        private void CalcResultsScalars()
        {

            // Each parameter is looked up by its string key before any value is written; assigning
            // to a parameter's Value is what publishes the result.
            IDoubleParameter iDvbQENAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbQENAvg");
            IDoubleParameter iDvbAINAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbAINAvg");
            IDoubleParameter iDvbAIdBNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbAIdBNAvg");
            IDoubleParameter iDvbCSNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbCSNAvg");
            IDoubleParameter iDvbMagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbMagErmsNAvg");
            IDoubleParameter iDvbPErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dvbPErmsNAvg");

            IDoubleParameter iDvbMERpk = DataDictionary.SafeGet<IDoubleParameter>("dvbMERpk");
            IDoubleParameter iDvbEVMpk = DataDictionary.SafeGet<IDoubleParameter>("dvbEVMpk");
            IDoubleParameter iDvbMagEpk = DataDictionary.SafeGet<IDoubleParameter>("dvbMagEpk");
            IDoubleParameter iDvbPEpk = DataDictionary.SafeGet<IDoubleParameter>("dvbPEpk");
            IIntParameter iDvbMERpkPos = DataDictionary.SafeGet<IIntParameter>("dvbMERpkPos");
            IIntParameter iDvbEVMpkPos = DataDictionary.SafeGet<IIntParameter>("dvbEVMpkPos");
            IIntParameter iDvbMagEpkPos = DataDictionary.SafeGet<IIntParameter>("dvbMagEpkPos");
            IIntParameter iDvbPEpkPos = DataDictionary.SafeGet<IIntParameter>("dvbPEpkPos");
            
            // The enum parameter's raw Value is cast to enumIQMismatchEstType before the
            // comparison, so only the FAST case refreshes the four mismatch results.
            if ((enumIQMismatchEstType)DataDictionary.SafeGet<IEnumParameter>("IQMismatchEstType").Value == enumIQMismatchEstType.FAST)
            {
                iDvbQENAvg.Value = m_macMeas.DvbQE;
                // DvbAI is scaled by 100 (0.02 becomes 2.0), while DvbAIdB on the next line is
                // copied unscaled.
                iDvbAINAvg.Value = m_macMeas.DvbAI * 100.0;
                iDvbAIdBNAvg.Value = m_macMeas.DvbAIdB;
                iDvbCSNAvg.Value = m_macMeas.DvbCS;
            }

            // These writes sit outside the mode check and run every time.
            iDvbMagErmsNAvg.Value = m_MagErrRms;
            iDvbPErmsNAvg.Value = m_PhaseErrRms;
            iDvbMERpk.Value = m_MERpk ;
            iDvbEVMpk.Value = m_EVMpk;
            iDvbMagEpk.Value = m_MagErrPk;
            iDvbPEpk.Value = m_PhaseErrPk;
            // Each peak position is an integer parameter paired with the peak value written above
            // it, for example dvbMERpkPos with dvbMERpk.
            iDvbMERpkPos.Value = m_MERpkPos;
            iDvbEVMpkPos.Value = m_EVMpkPos;
            iDvbMagEpkPos.Value = m_MagErrPkPos;
            iDvbPEpkPos.Value = m_PhaseErrPkPos;
                        
        }

        #endregion Metric Calculations
        #endregion
       
    #endregion
    }

}
