// Stand-in for the host's SDRSharp.Common library: what a plugin offers the host that loads it.
using System.Windows.Forms;

namespace SDRSharp.Common
{
    public interface ISharpPlugin
    {
        string DisplayName { get; }
        UserControl GuiControl { get; }
        void Initialize(ISharpControl control);
        void Close();
    }
}
