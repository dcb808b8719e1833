// Stand-in for the host platform's services: ISweepTimeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public interface ISweepTimeRule
    {
        double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7);
        double CalcSweptAcqSweepTime(double a0, double a1, double a2, double a3, int a4, global::BriroDor.Types.Detector a5, global::BriroDor.GPSA.SwpTimeAutoRule a6, object a7, bool a8, double a9, global::BriroDor.Types.GateControl a10, object a11, bool a12, object a13, object a14, object a15, object a16, bool a17, object a18, object a19, bool a20, bool a21);
    }
}
