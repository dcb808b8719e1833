// Stand-in for the host platform's services: CCL (BriroDor.Application). Its SA types reach the SCPI status
// numbers of Keysight.Ccl.Api under the names the code gives them there.
namespace BriroDor.Application
{
    public class CCL
    {
        public static class SATypes
        {
            public static class ScpiStatusNumber
            {
                public const Keysight.Ccl.Api.ScpiStatusNumber DataSetEnable_H1GNotInstalled = Keysight.Ccl.Api.ScpiStatusNumber.DataSetEnable_H1GNotInstalled;
            }
        }
    }
}
