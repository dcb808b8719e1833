namespace BriroDor.Measurements.Sem
{    
    //Created to solve compliation error TestVerify for absRelEnum.
    public enum AbsRel
    {
        Absolute = 1,

        Relative = 2
    }
}
