using System;
using System.Drawing;

namespace SyriTor
{
    /// <summary>
    /// The icon the system shows for a file. Where the shell cannot give one (Mono on Linux, or a
    /// file it cannot read) the generic application icon stands in, so callers always get an icon.
    /// </summary>
    class GetSystemIcon
    {
        public static Icon GetIconByFileName(string fileName)
        {
            try
            {
                Icon icon = Icon.ExtractAssociatedIcon(fileName);
                if (icon != null)
                {
                    return icon;
                }
            }
            catch (Exception)
            {
            }
            return (Icon)SystemIcons.Application.Clone();
        }
    }
}
