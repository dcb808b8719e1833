namespace BriroDor.Measurements.Sem;

public class ISDBTModeParamStateFactory
{
    public class enumRadioStd
    {
    }
}
