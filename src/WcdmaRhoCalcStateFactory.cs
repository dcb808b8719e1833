/*
 * Creates five WCDMA rho-calculation settings and binds each one to a SCPI path under the root
 * passed to the constructor. The parameters must be created before the SCPI nodes are built,
 * because the nodes attach to the parameter fields, which are null until then.
 */
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
  [DesignerCategory("")]
  public class WcdmaRhoCalcStateFactory : StateFactoryBase
  {
    public WcdmaRhoCalcStateFactory(IDataDictionary data, string scpiRoot)
      : base("WcdmaRhoCalcStateFactory")
    {
      CreateDataObjects();
      CreateScpiNodes(scpiRoot);
    }

    public ScpiExtender ScpiExtender
    {
      get { return _scpiExtender; }
    }

    private void CreateDataObjects()
    {
      m_MeasOffset = new IntParameter();
      m_MeasOffset.Key = "Meas Offset";
      m_MeasOffset.MaxValue = 14;
      m_MeasOffset.MinValue = 0;
      m_MeasOffset.DefaultValue = 0;
      m_MeasOffset.Value = 0;
      m_MeasOffset.FormatString = "{0:D}";
      m_MeasOffset.FormattedValueSuffix = "slots";
      // The step increment and the RPG increment are both 1, inside the 0 to 14 range.
      m_MeasOffset.StepProvider = new ConstantStepProvider(1);
      m_MeasOffset.RpgProvider = new ConstantStepProvider(1);

      m_EvmResultIqOffset = new BooleanParameter();
      m_EvmResultIqOffset.Key = "EVM Result I/Q Offset Limit";
      m_EvmResultIqOffset.DefaultValue = true;
      m_EvmResultIqOffset.Value = true;

      m_ActiveSetThreshold = new RelativeAmplitudeParameter();
      m_ActiveSetThreshold.Key = "Active Set Threshold";
      m_ActiveSetThreshold.MaxValue = 0;
      m_ActiveSetThreshold.MinValue = -100;
      m_ActiveSetThreshold.DefaultValue = 0;
      m_ActiveSetThreshold.Value = 0;
      m_ActiveSetThreshold.FormatString = "{0:F1}dB";
      // One fixed decimal place matches the F1 format and the 0.1 RPG increment, while the regular
      // step moves by 10 across the -100 to 0 range.
      m_ActiveSetThreshold.Accuracy = AccuracyFactory.Fixed(1);
      m_ActiveSetThreshold.StepProvider = new ConstantStepProvider(10);
      m_ActiveSetThreshold.RpgProvider = new ConstantStepProvider(0.1);

      m_ActiveSetThresholdAuto = new BooleanParameter();
      m_ActiveSetThresholdAuto.Key = "Active Set Threshold Auto";
      m_ActiveSetThresholdAuto.DefaultValue = true;
      m_ActiveSetThresholdAuto.Value = true;

      m_DtxBurstDetect = new BooleanParameter();
      m_DtxBurstDetect.Key = "DTX/Burst Detect";
      m_DtxBurstDetect.DefaultValue = false;
      m_DtxBurstDetect.Value = false;
    }

    /// <summary>
    /// Appends each suffix to scpiName. Example: a root of "R" gives "R:SWEep:OFFSet" and
    /// "R:ASET:THReshold:AUTO", which places the auto flag one node below the threshold path.
    /// </summary>
    private void CreateScpiNodes(string scpiName)
    {
      SetScpiCommand(m_MeasOffset, scpiName + ":SWEep:OFFSet");
      SetScpiCommand(m_EvmResultIqOffset, scpiName + ":IQOFfset:INCLude");
      SetScpiCommand(m_ActiveSetThreshold, scpiName + ":ASET:THReshold");
      SetScpiCommand(m_ActiveSetThresholdAuto, scpiName + ":ASET:THReshold:AUTO");
      SetScpiCommand(m_DtxBurstDetect, scpiName + ":DTXBurst");
    }

    private IIntParameter m_MeasOffset;
    private IBooleanParameter m_EvmResultIqOffset;
    private IRelativeAmplitudeParameter m_ActiveSetThreshold;
    private IBooleanParameter m_ActiveSetThresholdAuto;
    private IBooleanParameter m_DtxBurstDetect;
  }
}
