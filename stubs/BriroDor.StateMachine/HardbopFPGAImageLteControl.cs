// Stand-in for the host platform's services: HardbopFPGAImageLteControl (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HardbopFPGAImageLteControl
    {
        public bool IsCurrentLoadedFPGAImangeEqualTo(int imageIndex) => default;
        public void ListFpgaImage() { }
        public void LoadFPGAImage(int imageIndex) { }
        public void StoreFPGAImage(int imageIndex, string imageName) { }
    }
}
