/*
 * Keeps "Hspa Plus Enable" usable only while "Hsdpa Enable" is on, as a dependency node beneath
 * HsdpaEnableDepInfo.
 */
using System.Collections;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.WcdmaDeps
{
    public class HspaPlusEnableCoupledDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_hsdpaEnable;
        private IBooleanParameter m_hspaPlusEnable;
        /// <summary>
        /// Names the superior node by its class-name string, not by type.
        /// </summary>
        private static string[] m_sups = new string[] {
            "HsdpaEnableDepInfo"
        };
        
        public HspaPlusEnableCoupledDepInfo(IDataDictionary info)
            : base(
                (IParameter)(IBooleanParameter)DDUtil.NullCheck(info, "Hspa Plus Enable"),
                info, m_sups, "HspaPlusEnableCoupledDepInfo")
        {
            m_hsdpaEnable = (IBooleanParameter)info["Hsdpa Enable"];
            m_hspaPlusEnable = (IBooleanParameter)info["Hspa Plus Enable"];
        }
                
        public override void Adjust()
        {
            base.Adjust();
            bool hspaplusLicense = true;
            // Without a "PlatformDatabase" entry the license counts as present; with one,
            // "HSPAPlusLicense" decides, and when it is false Enabled is left untouched.
            Hashtable htPlatformDb = _data.SafeGet<Hashtable>("PlatformDatabase");
            if (htPlatformDb != null)
                hspaplusLicense = (bool)htPlatformDb["HSPAPlusLicense"];
            if (hspaplusLicense == true)
            {
                bool hsdpaEnable = m_hsdpaEnable.Value;
                // Only Enabled follows Hsdpa Enable; the value of Hspa Plus Enable itself is not
                // changed.
                m_hspaPlusEnable.Enabled = hsdpaEnable;
            }
        }
    }
}
