// Stand-in for the host platform's services: HardbopFPGAImageLteControl (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HardbopFPGAImageLteControl
    {
        public bool IsCurrentLoadedFPGAImangeEqualTo(int a0) => default;
        public void ListFpgaImage() { }
        public void LoadFPGAImage(int a0) { }
        public void StoreFPGAImage(int a0, string a1) { }
    }
}
