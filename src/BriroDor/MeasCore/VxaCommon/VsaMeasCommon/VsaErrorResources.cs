namespace BriroDor.MeasCore.VxaCommon.VsaMeasCommon
{
    [System.CodeDom.Compiler.GeneratedCode("Keysight.Ccl.Api.ResXStatusEnumGenerator.CdfResourceStatusEnumGenerator", "5.2.1.2013")]
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true)]
    public enum VsaErrorResources
    {
        WaitingForTrigger = 711
    }
}
