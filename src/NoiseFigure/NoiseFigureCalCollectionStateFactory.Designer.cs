namespace BriroDor.Measurements.NoiseFigure
{
    using System.ComponentModel;
    using BriroDor.Application;
    using BriroDor.Data;
    using BriroDor.Types;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using EnumParameter = Keysight.SA.Data.EnumParameter;
    using ListParameter = Keysight.SA.Data.ListParameter;
    using StringParameter = Keysight.SA.Data.StringParameter;

    [DesignerCategory("")]
    public class NoiseFigureCalCollectionStateFactory : StateFactoryBase
    {
        private IIntParameter m_FreqPoints;
        private IIntParameter m_AttenSteps;
        private IDoubleParameter m_Tcold;
        private IIntParameter m_AnyPtsInterpolated;
        private IIntParameter m_AnyPtsRBWAdjusted;
        private IIntParameter m_CalPointIndex;
        private IStringParameter m_CalUsbPASerialNum;
        private IIntParameter m_NumCalPoints;
        private IBooleanParameter m_CalSystDownConv;
        private IEnumParameter m_CalSysLOMode;
        private IEnumParameter m_CalSysSideband;
        private IFrequencyParameter m_CalSysFixedFreq;
        private IDoubleParameterArray m_Freq;
        private IIntParameterArray m_Atten;
        private IDoubleParameterArray m_ResBW;
        private IBooleanParameterArray m_PreampOn;
        private IDoubleParameterArray m_ENRvalue;
        private IDoubleParameterArray m_PowerOn;
        private IDoubleParameterArray m_PowerOff;
        private IBooleanParameterArray m_Valid;
        private IBooleanParameterArray m_Interpolatable;
        private IBooleanParameterArray m_RBAdjustable;
        private IDoubleParameterArray m_IntUppFreq;
        private IDoubleParameterArray m_IntUppPowerOn;
        private IDoubleParameterArray m_IntUppPowerOff;
        private IDoubleParameterArray m_IntUppRBW;
        private IListParameter m_YTFFrequencies;
        private IListParameter m_YTFValues;


        #region constructor
        public NoiseFigureCalCollectionStateFactory()
            : base("NoiseFigureCalCollectionStateFactory")
        {
            #region member variables

            CreateParameters();
            #endregion
        }
        #endregion



        private void CreateParameters()
        {
            m_FreqPoints = new IntParameter();
            m_FreqPoints.Key = NameStrings.NoiseFigureCalFreqPoints;
            m_FreqPoints.SaveRecallType = BriroDor.Data.SaveRecall.Copy;


            m_AttenSteps = new IntParameter();
            m_AttenSteps.Key = NameStrings.NoiseFigureCalAttenSteps;
            m_AttenSteps.SaveRecallType = BriroDor.Data.SaveRecall.Copy;


            m_Tcold = new DoubleParameter();
            m_Tcold.Key = NameStrings.NoiseFigureCalTcold;
            m_Tcold.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;


            m_AnyPtsInterpolated = new IntParameter();
            m_AnyPtsInterpolated.Key = NameStrings.NoiseFigureCalAnyPtsInterpolated;
            m_AnyPtsInterpolated.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;


            m_AnyPtsRBWAdjusted = new IntParameter();
            m_AnyPtsRBWAdjusted.Key = NameStrings.NoiseFigureCalAnyPtsRBWAdjusted;
            m_AnyPtsRBWAdjusted.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_CalPointIndex = new IntParameter();
            m_CalPointIndex.DefaultValue = 0;
            m_CalPointIndex.Key = NameStrings.NoiseFigureCalCalPointIndex;
            m_CalPointIndex.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;


            m_CalUsbPASerialNum = new StringParameter();
            m_CalUsbPASerialNum.DefaultValue = string.Empty;
            m_CalUsbPASerialNum.Key = NameStrings.NoiseFigureCalUsbPASerialNumber;
            m_CalUsbPASerialNum.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_CalSystDownConv = new BooleanParameter();
            m_CalSystDownConv.DefaultValue = false;
            m_CalSystDownConv.Key = NameStrings.NoiseFigureCalSystDownConv;
            m_CalSystDownConv.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_CalSysLOMode = new EnumParameter(typeof(ExtLOMode), true);
            m_CalSysLOMode.DefaultValue = ExtLOMode.Tunable;
            m_CalSysLOMode.Key = NameStrings.NoiseFigureCalSystDownConvLOMode;
            m_CalSysLOMode.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_CalSysSideband = new EnumParameter(typeof(SideBandTypes), true);
            m_CalSysSideband.DefaultValue = SideBandTypes.UpperSideBand;
            m_CalSysSideband.Key = NameStrings.NoiseFigureCalSystDownConvSideband;
            m_CalSysSideband.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_CalSysFixedFreq = new FrequencyParameter();
            m_CalSysFixedFreq.DefaultValue = 30e9;
            m_CalSysFixedFreq.Key = NameStrings.NoiseFigureCalSystDownConvFixedFrequency;
            m_CalSysFixedFreq.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_Freq = new DoubleParameterArray();
            m_Freq.Key = NameStrings.NoiseFigureCalPointFreq;
            m_Freq.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_Atten = new IntParameterArray();
            m_Atten.Key = NameStrings.NoiseFigureCalPointAtten;
            m_Atten.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_ResBW = new DoubleParameterArray();
            m_ResBW.Key = NameStrings.NoiseFigureCalPointResBW;
            m_ResBW.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_PreampOn = new BooleanParameterArray();
            m_PreampOn.Key = NameStrings.NoiseFigureCalPointPreampOn;
            m_PreampOn.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_ENRvalue = new DoubleParameterArray();
            m_ENRvalue.Key = NameStrings.NoiseFigureCalPointENRvalue;
            m_ENRvalue.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_PowerOn = new DoubleParameterArray();
            m_PowerOn.Key = NameStrings.NoiseFigureCalPointPowerOn;
            m_PowerOn.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_PowerOff = new DoubleParameterArray();
            m_PowerOff.Key = NameStrings.NoiseFigureCalPointPowerOff;
            m_PowerOff.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_Valid = new BooleanParameterArray();
            m_Valid.Key = NameStrings.NoiseFigureCalPointValid;
            m_Valid.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_Interpolatable = new BooleanParameterArray();
            m_Interpolatable.Key = NameStrings.NoiseFigureCalPointInterpolatable;
            m_Interpolatable.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_RBAdjustable = new BooleanParameterArray();
            m_RBAdjustable.Key = NameStrings.NoiseFigureCalPointRBAdjustable;
            m_RBAdjustable.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_IntUppFreq = new DoubleParameterArray();
            m_IntUppFreq.Key = NameStrings.NoiseFigureCalPointIntUppFreq;
            m_IntUppFreq.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_IntUppPowerOn = new DoubleParameterArray();
            m_IntUppPowerOn.Key = NameStrings.NoiseFigureCalPointIntUppPowerOn;
            m_IntUppPowerOn.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_IntUppPowerOff = new DoubleParameterArray();
            m_IntUppPowerOff.Key = NameStrings.NoiseFigureCalPointIntUppPowerOff;
            m_IntUppPowerOff.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_IntUppRBW = new DoubleParameterArray();
            m_IntUppRBW.Key = NameStrings.NoiseFigureCalPointIntUppRBW;
            m_IntUppRBW.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;

            m_YTFFrequencies = new ListParameter();
            m_YTFFrequencies.CustomerVisible = false;
            m_YTFFrequencies.DefaultValue = new ListValue(new double[] { });
            m_YTFFrequencies.Key = NameStrings.NoiseFigureYTFFrequencies;
            m_YTFFrequencies.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;
            m_YTFFrequencies.Value = m_YTFFrequencies.DefaultValue;


            m_YTFValues = new ListParameter();
            m_YTFValues.CustomerVisible = false;
            m_YTFValues.DefaultValue = new ListValue(new double[] { });
            m_YTFValues.Key = NameStrings.NoiseFigureYTFValues;
            m_YTFValues.SaveRecallType = BriroDor.Data.SaveRecall.DoNotSave;
            m_YTFValues.Value = m_YTFValues.DefaultValue;


            m_NumCalPoints = new IntParameter();
            m_NumCalPoints.Key = NameStrings.NumCalPoints;
            m_NumCalPoints.DefaultValue = 33;
            m_NumCalPoints.Value = m_NumCalPoints.DefaultValue;
            m_NumCalPoints.SaveRecallType = BriroDor.Data.SaveRecall.Copy;
        }
    }
}
