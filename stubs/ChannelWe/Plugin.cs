// Stand-in for the maker's plugin contract (ChannelWe.AdPlayListEditor Logger/Plugin/PlayList) and
// the LCR helper that LoadPlugin hands to a plugin's constructor: only the names LoadPlugin uses,
// written from it. No plugin ships with the editor.
namespace ChannelWe.AdPlayListEditor.Logger
{
    public interface ILogger
    {
        void Log(ChannelWe.Utilities.Logger.Level level, string message);
    }
}

namespace ChannelWe.AdPlayListEditor.Plugin
{
    /// <summary>Marks the control type a plugin assembly exports.</summary>
    public interface IPlugin
    {
    }
}

namespace ChannelWe.AdPlayListEditor.PlayList
{
    public class Advertisement
    {
    }

    public class ADProgram
    {
    }
}

namespace SyriTor.Forms.LCR
{
    public class LcrAssist
    {
        public LcrAssist(ChannelWe.AdPlayListEditor.Logger.ILogger logger, ChannelWe.AdPlayListEditor.Blowfish blowfish)
        {
        }
    }
}
