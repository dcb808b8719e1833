namespace BriroDor.Measurements.PvT
{
    using System;

    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;

    /// <summary>Scale Per Division의 Auto Scale을 처리하기 위한 Dependency 클래스.</summary>
    public class XScalePerDivDepInfo : DataObjDepInfo
    {
        #region XScalePerDivDepInfo의 private 필드.

        /// <summary>X축에 대해 Scale Per Division을 계산하는 델리게이트.</summary>
        private readonly Func<IDataDictionary, double> _calcXScalePerDiv;
        
        /// <summary>Auto Scale의 스테이터스. 어떤 클래스에 대해 계산하느냐에 따라 RF Envelope, Rise And Fall, MultiSlot 3개 중 1개다.</summary>
        private readonly string _xAutoScale;

        #endregion

        #region XScalePerDivDepInfo 생성자.

        /// <summary>XScalePerDivDepInfo 클래스의 새 인스턴스를 초기화한다.</summary>
        /// <param name="data">측정 광의 데이터 딕셔너리.</param>
        /// <param name="xScalePerDiv">Scale Per Division에 대한 파라미터 이름.</param>
        /// <param name="xAutoScale">Auto Scale Status에 대한 파라미터 이름.</param>
        /// <param name="func">항상 존재함으로.</param>
        /// <param name="superiors">항상 존재함으로.</param>
        public XScalePerDivDepInfo(IDataDictionary data, string xScalePerDiv, string xAutoScale, Func<IDataDictionary, double> func, string[] superiors)
            : base(data.SafeGet<IDoubleParameter>(xScalePerDiv), data, superiors, xScalePerDiv)
        {
            this._xAutoScale = xAutoScale;
            this._calcXScalePerDiv = func;
        }

        #endregion

        #region public 메소드.

        /// <summary>기본 값으로 돌리는 메소드.</summary>
        public override void FirstChange()
        {
            // A change to the scale per division turns X auto scale off, so the calculated value
            // does not overwrite the entry the user made.
            IBooleanParameter data = this._data.SafeGet<IBooleanParameter>(this._xAutoScale);
            data.Value = false;
        }

        /// <summary>Scale Per Div 상태에 맞는 화면을 출력하는 함수.</summary>
        public override void Adjust()
        {
            IBooleanParameter xAutoScaleData = this._data.SafeGet<IBooleanParameter>(this._xAutoScale);
            if (xAutoScaleData.Value)
            {
                // The controlled object is read as a time parameter, and the delegate's result is
                // written to it as a time value.
                ITimeParameter data = this._externalObj as ITimeParameter;
                data.Value = this._calcXScalePerDiv(this._data);
            }
        }

        #endregion
    }
}
