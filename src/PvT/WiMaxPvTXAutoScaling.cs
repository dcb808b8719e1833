namespace BriroDor.Measurements.PvT
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>PVT-Settings가 볼 X축 오토 스케일 옵션이 켜져 있을 때 옵션의 상태에 따라 RF Envelope의 W-MAX 측정 결과에 따른 X축 오토 스케일을 실행하는 클래스.</summary>
    internal class WiMaxPvtXAutoScaling : PvtXAutoScaling
    {
        #region WiMaxPvtXAutoScaling 생성자.

        #endregion

        /// <summary>WiMaxPvtXAutoScaling 타입에 맞게 X Scaling을 실행하는 메소드.</summary>
        /// <param name="data">W-MAX PvT의 측정 광의 데이터 딕셔너리.</param>
        public override void Execute(IDataDictionary data)
        {
            #region 해당 클래스가 담당하는 RF Envelope Auto Scaling을 실행한다.

            this.AutoScalingInRfEnvelope(data);

            #endregion
        }

        /// <summary>PVT-Settings가 볼 X축 오토 스케일 옵션이 켜져있을 때 RF Envelope에서 X축 Auto Scaling을 실행하는 메소드.</summary>
        /// <param name="data">W-MAX PvT의 측정 광의 데이터 딕셔너리.</param>
        protected void AutoScalingInRfEnvelope(IDataDictionary data)
        {
            IBooleanParameter xAutoScaleRfEnvData = data.SafeGet<IBooleanParameter>("PVT_XAutoScale_RfEnv");
            // SafeGet is used without a null check here, so the X auto scale parameter must be
            // present in the dictionary.
            if (xAutoScaleRfEnvData.Value)
            {
                XRefPosition xRefPosition = data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv");
                double resultCaptureTime = data.SafeGetValue<double>("PVT_CaptureTime");

                RefLevelAndScalePerDiv refLevelAndScalePerDiv = CalcXRefLevelRfEnvWiMax(xRefPosition, resultCaptureTime);
                data.SafeGet<IDoubleParameter>("PVT_XRefLevel_RfEnv").Value = refLevelAndScalePerDiv.RefLevel;
                data.SafeGet<IDoubleParameter>("PVT_XScalePerDiv_RfEnv").Value = refLevelAndScalePerDiv.ScalePerDiv;
            }
        }

        /// <summary>WiMax 측정에 대한 X Ref. Level 계산.</summary>
        /// <param name="data">RF Envelope에서 X축 Auto Scaling 계산에 필요한 데이터 딕셔너리.</param>
        /// <returns>X Ref. Level 계산결과.</returns>
        public static double CalcXRefLevelRfEnvWiMax(IDataDictionary data)
        {
            XRefPosition xRefPosition = data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv");
            double resultCaptureTime = data.SafeGetValue<double>("PVT_CaptureTime");

            // Both public wrappers run the full calculation and each keeps only one field. This
            // lets them act as the Func delegates that the dependency infos expect.
            return CalcXRefLevelRfEnvWiMax(xRefPosition, resultCaptureTime).RefLevel;
        }

        /// <summary>WiMax 측정에 대한 X Scale/Div 계산.</summary>
        /// <param name="data">RF Envelope에서 X축 Auto Scaling 계산에 필요한 데이터 딕셔너리.</param>
        /// <returns>X Scale/Div 계산결과.</returns>
        public static double CalcXScalePerDivRfEnvWiMax(IDataDictionary data)
        {
            XRefPosition xRefPosition = data.SafeGetValue<XRefPosition>("PVT_XRefPosition_RfEnv");
            double resultCaptureTime = data.SafeGetValue<double>("PVT_CaptureTime");

            return CalcXRefLevelRfEnvWiMax(xRefPosition, resultCaptureTime).ScalePerDiv;
        }

        /// <summary>RF Envelope에서 X축 Reference Level을 계산하는 메소드.</summary>
        /// <param name="xRefPosition">RfEnv 화면 X축 Reference 위치.</param>
        /// <param name="resultCaptureTime">측정의 Capture Time.</param>
        /// <returns>RF Envelope에서 X축 Reference Level.</returns>
        protected static RefLevelAndScalePerDiv CalcXRefLevelRfEnvWiMax(XRefPosition xRefPosition, double resultCaptureTime)
        {
            double xRefLevel = 0;

            // For any other reference position, the level stays 0, the same as Left.
            switch (xRefPosition)
            {
                case XRefPosition.Left:
                    xRefLevel = 0;
                    break;
                case XRefPosition.Center:
                    xRefLevel = resultCaptureTime / 2;
                    break;
                case XRefPosition.Right:
                    xRefLevel = resultCaptureTime;
                    break;
            }

            // For example, a 10 ms capture at Center gives a reference of 5 ms and 1 ms/div, so
            // the ten divisions cover the whole capture.
            return new RefLevelAndScalePerDiv(xRefLevel, resultCaptureTime / 10);
        }
    }
}
