/*
 * Creates the single measurement-type enum parameter for a frequency scan, defaulting to
 * AutoMeasure, and binds it to "[:SENSe]:<measNode>:TYPE".
 */
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;

using BriroDor.Types;
using BriroDor.GpsaTypes;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.FrequencyScan
{
    [System.ComponentModel.DesignerCategory("")]
    public class MeasTypeStateFactory : StateFactoryBase
	{
        IEnumParameter m_measType;

		public MeasTypeStateFactory(IDataDictionary data, string measNode)
            : base("MeasTypeStateFactory")
		{
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            InitializeComponent();
            // ConnectScpi must run after InitializeComponent, because it binds m_measType, which
            // is still null until InitializeComponent creates it.
            ConnectScpi(measNode);
		}

		private void InitializeComponent()
		{
			m_measType = new EnumParameter<MeasType>(true, (EnumDisplayNameDelegate)null);
			m_measType.CustomerVisible = true;
			m_measType.DefaultValue = MeasType.AutoMeasure;
			m_measType.DisabledErrorMessage = "";
			m_measType.DisplayName = "MeasType";
			m_measType.Key = NameStrings.MeasType;
			m_measType.SaveRecallType = 22;
		} 

        private void ConnectScpi(string measNode)
        {
			string measCommand = "[:SENSe]:" + measNode;
            SetScpiCommand(m_measType, measCommand + ":TYPE", true, true);
		}
	}
}
