// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which has no package:
// only the members WebLoginForm.AddShortcut calls. A shortcut keeps its path and Description.
namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string Description { get; set; }
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }

        class WshShortcut : IWshShortcut
        {
            public WshShortcut(string path)
            {
                FullName = path;
            }

            public string FullName { get; private set; }
            public string Description { get; set; }
        }
    }
}
