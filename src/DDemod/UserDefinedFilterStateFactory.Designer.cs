using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.ComponentModel;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    [DesignerCategory("")]
    public class UserDefinedFilterStateFactory : StateFactoryBase
    {
        // Data members
        private IDataDictionary _dict;
        private FilterCoefSerializer _filterCoefSerializer;
        private IListParameter _userDefinedMeasFilterCoef;
        private IListParameter _userDefinedRefFilterCoef;

        //Private parameter
        private IListParameter _udFilterCoefCache;

        public UserDefinedFilterStateFactory(IMeasurement meas, IDataDictionary dict, string measNode, string dirName)
            : base("UserDefinedFilterStateFactory")
        {
            _dict = dict;
            CreateParameters(meas, dict, measNode, dirName);
            ConnectScpi(measNode);
        }

        // Create parameters
        private void CreateParameters(IMeasurement meas, IDataDictionary dict, string measNode, string dirName)
        {
            _userDefinedMeasFilterCoef = new ListParameter();
            _userDefinedMeasFilterCoef.Key = "UserDefinedMeasFilterCoef";
            _userDefinedMeasFilterCoef.SaveRecallType = (SaveRecallType)21;
            _userDefinedMeasFilterCoef.ElementType = new DoubleParameter()
            {
                FormatString = "{0:F8}",
            };
            _userDefinedMeasFilterCoef.MaxLength = 1000;
            _userDefinedMeasFilterCoef.DefaultValue = new ListValue(new double[] { 0 });
            _userDefinedMeasFilterCoef.Value = _userDefinedMeasFilterCoef.DefaultValue;

            _userDefinedRefFilterCoef = new ListParameter();
            _userDefinedRefFilterCoef.Key = "UserDefinedRefFilterCoef";
            _userDefinedRefFilterCoef.SaveRecallType = (SaveRecallType)21;
            _userDefinedRefFilterCoef.ElementType = new DoubleParameter()
            {
                FormatString = "{0:F8}",
            };
            _userDefinedRefFilterCoef.MaxLength = 1000;
            _userDefinedRefFilterCoef.DefaultValue = new ListValue(new double[] { 0 });
            _userDefinedRefFilterCoef.Value = _userDefinedRefFilterCoef.DefaultValue;

            _udFilterCoefCache = new ListParameter();
            _udFilterCoefCache.Key = "UdFilterCoefCache";
            _udFilterCoefCache.ElementType = _userDefinedMeasFilterCoef.ElementType;
            _udFilterCoefCache.MaxLength = 1000;
            _udFilterCoefCache.DefaultValue = new ListValue(new double[] { 0 });
            _udFilterCoefCache.Value = _udFilterCoefCache.DefaultValue;
            _udFilterCoefCache.SaveRecallType = SaveRecallType.Preset;

            // create the serializer
            _filterCoefSerializer = new FilterCoefSerializer(meas, dirName);
            _dict.Add("FilterCoefSerializer", _filterCoefSerializer);
        }

        private void ConnectScpi(string measNode)
        {
            string scpiBase = ":CALCulate:FILTer:COEFficient";
            SetScpiCommand(_userDefinedMeasFilterCoef, scpiBase + ":MEASure[:DATA]");
            SetScpiCommand(_userDefinedRefFilterCoef, scpiBase + ":REFerence[:DATA]");
        }

    }

}
