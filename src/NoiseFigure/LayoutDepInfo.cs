using System;
using System.Collections.Generic;
using System.Linq;
using BriroDor.Types;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Layout changes automatically based on "LayoutAuto" and "Frequency Mode" parameters.
    /// </summary>
    internal class LayoutDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// first change LayoutAuto to false when Layout changes.  Only when adjust  the LayoutAuto is true,
        /// and the result follow the guideline
        ///  "Frequency Mode" --> "Layout"
        ///  SWEEP --> Graph
        ///  LIST  --> Table
        ///  FIXED --> Meter        
        /// </summary>
        private static Type[] sups = { typeof(FrequencyModeDepInfo), typeof(LayoutAutoDepInfo) };
        private Keysight.SA.Data.IEnumParameter m_Layout;

        /// <summary>
        /// Superiors are frequency mode and LayoutAuto, so Adjust reruns when either changes.
        /// </summary>
        public LayoutDepInfo(IDataDictionary info) : base(info[NameStrings.Layout], info, sups)
        {
            this.m_Layout = info.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.Layout);
        }

        /// <summary>
        /// A direct Layout change turns LayoutAuto off so the chosen layout is not overwritten by
        /// the frequency-mode default.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            var layoutAuto = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.LayoutAuto);
            layoutAuto.Value = false;
        }

        //we will set layout to default 
        //when freqMode has been setting from the GUI
        public override void Adjust()
        {
            base.Adjust();

            //if AutoLayout is on
            bool Mode = _data.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.LayoutAuto).Value;
            var frequencyData = _data.SafeGet<Keysight.SA.Data.IEnumParameter>(NameStrings.FrequencyMode);
            NoiseFigureEnums.FreqMode frequencyMode = (NoiseFigureEnums.FreqMode)frequencyData.Value;

            //set layout to default
            if (!Mode) return;
            // Only with LayoutAuto on: Swept -> Graph, List -> Table, Fixed -> Meter. Any other
            // mode leaves Layout alone.
            switch (frequencyMode)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                    m_Layout.Value = NoiseFigureEnums.Layout.Graph;
                    break;
                case NoiseFigureEnums.FreqMode.List:
                    m_Layout.Value = NoiseFigureEnums.Layout.Table;
                    break;
                case NoiseFigureEnums.FreqMode.Fixed:
                    m_Layout.Value = NoiseFigureEnums.Layout.Meter;
                    break;
            }
        }
    }

}
