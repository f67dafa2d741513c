// Stand-in for DMSoft SkinCrafter, a commercial skinning engine (a renderer) that no registry
// serves. It keeps the skin file it is given and draws nothing, so the window keeps its own look.
namespace DMSoft
{
    public class SkinCrafter
    {
        public string SkinFile { get; set; }

        public void LoadSkinFromFile(string path)
        {
            SkinFile = path;
        }

        public void ApplySkin()
        {
        }
    }
}
