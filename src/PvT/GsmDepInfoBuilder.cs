/*
 * Registers the GSM power-versus-time display dependencies on the DependencyResolver held by the
 * DepInfoBuilder base, working from one data dictionary. After the common scaling entries, it adds
 * X reference-level and scale-per-division entries for the RF envelope, rise, fall and multi-slot
 * views. Each of these is given a GsmPvtXAutoScaling delegate and tied to that view's X auto-scale
 * and reference-position keys. Y auto-scale entries for rise, fall and multi-slot follow, then the
 * view-switch entries that link the ViewSwitch parameter to the view names.
 */
namespace BriroDor.Measurements.PvT
{
    using System;
    using System.Collections.Generic;

    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.SA.Data;

    /// <summary>GSM PvT에 대한 Dependency Resolver를 생성하는 클래스.</summary>
    internal class GsmDepInfoBuilder : DepInfoBuilder
    {
        /// <summary>GsmDepInfoBuilder 클래스의 새 인스턴스를 초기화한다.</summary>
        /// <param name="measMode">측정 모드.</param>
        /// <param name="dependencyResolver">Dependency 측정 정보가 등록되어 있는 Dependency Resolver.</param>
        /// <param name="measurementInfo">측정 정보.</param>
        public GsmDepInfoBuilder(MeasMode measMode, DependencyResolver dependencyResolver, IMeasurementInfo measurementInfo) 
            : base(measMode, dependencyResolver, measurementInfo)
        {
        }

        /// <summary>Display에 대한 Dependency Resolver를 생성하는 메소드.</summary>
        /// <param name="data">측정 광의 데이터 딕셔너리.</param>
        public override void AddDisplayDepInfos(IDataDictionary data)
        {
            // The common scaling entries are added first, and every entry below goes onto the same
            // resolver after them.
            this.AddScalingDepInfosCommon(data);

            #region RfEnv에 관한 Dependency Resolver를 추가한다.
            // XRefLevelDepInfo writes the delegate's result into PVT_XRefLevel_RfEnv only while
            // PVT_XAutoScale_RfEnv is true, and its FirstChange sets that flag to false; the
            // auto-scale and reference-position keys are passed as its superiors. Unlike the rise,
            // fall and multi-slot groups, this method adds no InstigationDepInfo entries for the
            // RfEnv keys.
            this.DependencyResolver.Add(new XRefLevelDepInfo(data, "PVT_XRefLevel_RfEnv", "PVT_XAutoScale_RfEnv", GsmPvtXAutoScaling.CalcXRefLevelRfEnvGsmEdge, new string[] { "PVT_XAutoScale_RfEnv", "PVT_XRefPosition_RfEnv" }));
            // XScalePerDivDepInfo follows the same rule as the entry above, but writes into
            // PVT_XScalePerDiv_RfEnv.
            this.DependencyResolver.Add(new XScalePerDivDepInfo(data, "PVT_XScalePerDiv_RfEnv", "PVT_XAutoScale_RfEnv", GsmPvtXAutoScaling.CalcXScalePerDivRfEnvGsmEdge, new string[] { "PVT_XAutoScale_RfEnv", "PVT_XRefPosition_RfEnv" }));
            
            #endregion

            #region Rise에 관한 Dependency Resolver를 추가한다.

            // The auto-scale flag and the reference-position enum are registered under their own
            // key names. These are the same strings that the X entries below list as superiors.
            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Rise"), "PVT_XAutoScale_Rise"));
            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IEnumParameter>("PVT_XRefPosition_Rise"), "PVT_XRefPosition_Rise"));
            // The rise pair mirrors the RfEnv pair and differs only in its keys and delegates; the
            // fall and multi-slot groups below repeat this pattern with their own suffixes.
            this.DependencyResolver.Add(new XRefLevelDepInfo(data, "PVT_XRefLevel_Rise", "PVT_XAutoScale_Rise", GsmPvtXAutoScaling.CalcXRefLevelRise, new string[] { "PVT_XAutoScale_Rise", "PVT_XRefPosition_Rise"}));
            this.DependencyResolver.Add(new XScalePerDivDepInfo(data, "PVT_XScalePerDiv_Rise", "PVT_XAutoScale_Rise", GsmPvtXAutoScaling.CalcXScalePerDivRise, new string[] { "PVT_XAutoScale_Rise", "PVT_XRefPosition_Rise"}));

            #endregion
            
            #region Fall에 관한 Dependency Resolver를 추가한다.

            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Fall"), "PVT_XAutoScale_Fall"));
            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IEnumParameter>("PVT_XRefPosition_Fall"), "PVT_XRefPosition_Fall"));
            this.DependencyResolver.Add(new XRefLevelDepInfo(data, "PVT_XRefLevel_Fall", "PVT_XAutoScale_Fall", GsmPvtXAutoScaling.CalcXRefLevelFall, new string[] { "PVT_XAutoScale_Fall", "PVT_XRefPosition_Fall" }));
            this.DependencyResolver.Add(new XScalePerDivDepInfo(data, "PVT_XScalePerDiv_Fall", "PVT_XAutoScale_Fall", GsmPvtXAutoScaling.CalcXScalePerDivFall, new string[] { "PVT_XAutoScale_Fall", "PVT_XRefPosition_Fall"}));
            
            #endregion
            
            #region MultiSlot에 관한 Dependency Resolver를 추가한다.

            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IBooleanParameter>("PVT_XAutoScale_Multi"), "PVT_XAutoScale_Multi"));
            this.DependencyResolver.Add(new InstigationDepInfo(data.SafeGet<IEnumParameter>("PVT_XRefPosition_Multi"), "PVT_XRefPosition_Multi"));
            this.DependencyResolver.Add(new XRefLevelDepInfo(data, "PVT_XRefLevel_Multi", "PVT_XAutoScale_Multi", GsmPvtXAutoScaling.CalcXRefLevelMulti, new string[] { "PVT_XAutoScale_Multi", "PVT_XRefPosition_Multi" }));
            this.DependencyResolver.Add(new XScalePerDivDepInfo(data, "PVT_XScalePerDiv_Multi", "PVT_XAutoScale_Multi", GsmPvtXAutoScaling.CalcXScalePerDivMulti, new string[] { "PVT_XAutoScale_Multi", "PVT_XRefPosition_Multi" }));

            #endregion

            #region Rise에 대한 Dependency Resolver.

            // The Y auto-scale entries receive MeasMode as well as the data, while the
            // reference-level and scale-per-division entries receive only the data.
            this.DependencyResolver.Add(new YAutoScaleRiseDepInfo(data, this.MeasMode));
            this.DependencyResolver.Add(new YScaleRefLevelRiseDepInfo(data));
            this.DependencyResolver.Add(new YScaleDivRiseDepInfo(data));

            #endregion

            #region Fall에 대한 Dependency Resolver.

            this.DependencyResolver.Add(new YAutoScaleFallDepInfo(data, this.MeasMode));
            this.DependencyResolver.Add(new YScaleRefLevelFallDepInfo(data));
            this.DependencyResolver.Add(new YScaleDivFallDepInfo(data));

            #endregion

            #region Multi Slot에 대한 Dependency Resolver.

            this.DependencyResolver.Add(new YAutoScaleMultiSlotDepInfo(data, this.MeasMode));
            this.DependencyResolver.Add(new YScaleRefLevelMultiDepInfo(data));
            this.DependencyResolver.Add(new YScaleDivMultiDepInfo(data));

            #endregion

            #region ViewSwitch에 대한 Dependency Resolver.

            this.DependencyResolver.Add(new ViewSelectEnumDepInfo(data));
            this.DependencyResolver.Add(new ViewSelectNumberDepInfo(data));
            // The name given here, ScpiViewSwitchDepInfo, is the string that
            // WpfSimpleViewSwitchDepInfo lists as its superior below, which links the two entries.
            this.DependencyResolver.Add(new ScpiViewSwitchDepInfo(data.SafeGet<Keysight.SA.Data.IParameter>("ViewSwitch"), "ScpiViewSwitchDepInfo"));

            // Maps the three ViewSelect values to the view names handed to
            // WpfSimpleViewSwitchDepInfo through ViewNameTable.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>()
            {
                { ViewSelect.Burst, "PVT Burst" },
                { ViewSelect.RiseAndFall, "PVT Rise Fall" },
                { ViewSelect.MultiSlot, "Multi-Slot" },
            };

            // Gets the builder's measurement info and reads the view selection through the
            // ViewSwitch key, the same key used for the SCPI entry above.
            this.DependencyResolver.Add(
                new WpfSimpleViewSwitchDepInfo(data, new string[] { "ScpiViewSwitchDepInfo" }) { Measinfo = this.MeasurementInfo, ViewSwitchDataKey = "ViewSwitch", ViewNameTable = viewNameTable, });

            #endregion
        }
    }
}
