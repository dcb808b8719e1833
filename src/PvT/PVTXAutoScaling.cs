namespace BriroDor.Measurements.PvT
{
    using BriroDor.InstInterfaces;
    using Keysight.SA.Data;

    /// <summary>X Scaling에 대해 Division의 Reference Level과 Scale을 설정하여 Auto Scaling을 실행하는 추상 클래스.</summary>
    internal abstract class PvtXAutoScaling
    {
        #region protected 구조체.
        
        /// <summary> Auto Scale에서 Horizontal scale and reference value 계산 결과 리턴 용 구조체.</summary>
        protected struct RefLevelAndScalePerDiv
        {
            /// <summary> Reference Level. </summary>
            public double RefLevel;

            /// <summary> Scale Per Division. </summary>
            public double ScalePerDiv;

            /// <summary> Instance가 생성될 때 이 메소드가 호출된다.</summary>
            /// <param name="refLevel">Reference Level.</param>
            /// <param name="scalePerDiv">Scale Per Division.</param>
            public RefLevelAndScalePerDiv(double refLevel, double scalePerDiv)
            {
                this.RefLevel = refLevel;
                this.ScalePerDiv = scalePerDiv;
            }
        }

        #endregion

        #region public,protected 메소드.

        /// <summary>X Scaling 클래스의 타입에 맞게 X Scaling을 실행하는 함수.</summary>
        /// <param name="data">측정 광의 데이터 딕셔너리.</param>
        public abstract void Execute(IDataDictionary data);

        #endregion
    }
}
