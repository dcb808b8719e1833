namespace BriroDor.Measurements.PvT
{
    using BriroDor.InstInterfaces;

    /// <summary>Y Scaling에 대해 Division의 Reference Level과 Scale을 설정하여 Auto Scaling을 실행하는 추상 클래스.</summary>
    public abstract class PvtYAutoScaling
    {
        #region PVTYAutoScaling 생성자.
        
        /// <summary>이 클래스를 상속받는 클래스의 생성자에서 호출하여 생성한다.</summary>
        protected PvtYAutoScaling()
        {
        }

        #endregion
        
        #region public 메소드.

        /// <summary>Y Scaling 클래스의 타입에 맞게 Y Scaling을 실행하는 메소드.</summary>
        /// <param name="data">측정 광의 데이터 딕셔너리.</param>
        public abstract void Execute(IDataDictionary data);

        #endregion
    }
}
