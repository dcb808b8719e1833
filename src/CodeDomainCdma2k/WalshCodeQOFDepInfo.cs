/*
 * Registers the Walsh code QOF value with the resolver and names both view switch dep infos, which
 * force the first view for a mobile device when the value is nonzero.
 */
using Common;
using Keysight.SA.Data;
using Common.DR;
using System;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class WalshCodeQOFDepInfo : DataObjDepInfo {

        public WalshCodeQOFDepInfo(IIntParameter walshCodeQOF) 
            : base(walshCodeQOF, new Type[] { typeof(ViewSwitchDepInfo), typeof(ViewSwitchNumDepInfo) }) {

        }
    }
}
