namespace BriroDor.Measurements.PvT
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져있을 때 옵션의 상태에 따라 W-MAX의 RF Envelope 결과에 따른 Y축 오토 스케일을 실행하는 클래스.</summary>
    internal class WiMaxPvtYAutoScaling : PvtYAutoScaling
    {
        #region WiMaxPvtYAutoScaling 생성자.
        #endregion

        /// <summary>WiMaxPvtYAutoScaling 타입에 맞게 Y Scaling을 실행하는 메소드.</summary>
        /// <param name="data">W-MAX PvT 측정이 가진 데이터 딕셔너리.</param>
        public override void Execute(IDataDictionary data)
        {
            #region 해당 클래스가 담당하는 RF Envelope Auto Scaling을 실행한다.

            AutoScalingInRfEnvelope(data);

            #endregion
        }

        /// <summary>PVT-Settings가 볼 Y축 오토 스케일 옵션이 켜져 있을 때 RF Envelope에서 Y축 Auto Scaling을 실행하는 메소드.</summary>
        /// <param name="data">W-MAX PvT 측정이 가진 데이터 딕셔너리.</param>
        internal static void AutoScalingInRfEnvelope(IDataDictionary data)
        {
            IBooleanParameter yAutoScaleRfEnvData = data["PVT_YAutoScale_RfEnv"] as IBooleanParameter;
            if (yAutoScaleRfEnvData == null)
            {
                return;
            }

            IDoubleParameter yRefLevelRfEnvData = data["PVT_YRefLevel_RfEnv"] as IDoubleParameter;
            if (yRefLevelRfEnvData == null)
            {
                return;
            }

            if (yAutoScaleRfEnvData.Value == true)
            {
                // The search ceiling for WiMax is a fixed 500, so a maximum power with magnitude
                // of 500 or more falls back to the default reference.
                double tempRefLevel = 500;
                double nextRefLevel = tempRefLevel;
                bool foundResult = false;

                IAmplitudeParameter maxPowerData = data["PVT_MaxPwr"] as IAmplitudeParameter;
                if (maxPowerData == null)
                {
                    return;
                }

                if (System.Math.Abs(maxPowerData.Value) >= tempRefLevel)
                {
                    yRefLevelRfEnvData.Value = yRefLevelRfEnvData.DefaultValue;
                }
                else
                {
                    while (true)
                    {
                        double prevNextRefLevel = nextRefLevel - 10;
                        if (maxPowerData.Value < nextRefLevel && maxPowerData.Value >= prevNextRefLevel)
                        {
                            foundResult = true;
                        }
                        else
                        {
                            nextRefLevel -= 10;
                        }

                        if (foundResult)
                        {
                            break;
                        }
                    }

                    // For example, a maximum power of -3.5 lands in [-10, 0), so the reference
                    // becomes 10.
                    nextRefLevel += 10;
                    yRefLevelRfEnvData.Value = nextRefLevel;
                }

                // This uses the shared "YScalePerDiv" key, the same key as the GSM RF Envelope,
                // rather than a per-view key.
                IRelativeAmplitudeParameter yScalePerDivRfEnvData = data["YScalePerDiv"] as IRelativeAmplitudeParameter;
                if (yScalePerDivRfEnvData != null)
                {
                    yScalePerDivRfEnvData.Value = 10;
                }
            }
        }
    }
}
