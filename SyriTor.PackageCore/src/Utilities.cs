using System;
using System.Collections.Generic;
using System.IO;

namespace SyriTor.PackageCore
{
    /// <summary>
    /// Shared paths, terminal lists and path helpers of the package library. The path helpers
    /// split like SyriTor.Utilities in the editor.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// SQLite file of the publish data, set by the editor to StartupPath\data\SyriTor.db
        /// </summary>
        public static string dataBasePath = "";
        public static List<string> terminalSNList = new List<string>();
        public static List<string> terminalIPList = new List<string>();
        public static bool bePhone = false;
        public static string currentTemplatePath = "";
        public static string Trade = "";
        public static string MainStatus = "";
        /// <summary>
        /// characters not allowed in a file name
        /// </summary>
        public static List<char> specialCharList = new List<char>(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' });

        /// <summary>
        /// extension after the last dot, without the dot; empty when there is none
        /// </summary>
        public static string GetFileExtension(string fullPath)
        {
            int i = string.IsNullOrEmpty(fullPath) ? -1 : fullPath.LastIndexOf(".");
            if (i >= 0 && i + 1 < fullPath.Length)
            {
                return fullPath.Substring(i + 1);
            }
            return string.Empty;
        }

        /// <summary>
        /// name after the last "\" or "/"; empty when there is none
        /// </summary>
        public static string GetFileName(string fullPath)
        {
            int i = string.IsNullOrEmpty(fullPath) ? -1 : fullPath.LastIndexOfAny(new char[] { '\\', '/' });
            return i < 0 ? string.Empty : fullPath.Substring(i + 1);
        }

        /// <summary>
        /// folder before the last "\", without a trailing "\"; empty when there is none
        /// </summary>
        public static string GetFilePath(string fullPath)
        {
            int i = string.IsNullOrEmpty(fullPath) ? -1 : fullPath.LastIndexOf("\\");
            return i < 0 ? string.Empty : fullPath.Substring(0, i);
        }

        public static long GetFileSize(string fullPath)
        {
            return new FileInfo(fullPath).Length;
        }

        /// <summary>
        /// escapes a file name for an XML attribute written by string.Format
        /// </summary>
        public static string PreProcessFileName4Xml(string fileName)
        {
            return System.Security.SecurityElement.Escape(fileName);
        }

        /// <summary>
        /// A tool the program ships beside itself ("ffmpeg.exe"), or where that file is not there,
        /// the same tool by its plain name, found on the PATH (Debian's /usr/bin/ffmpeg).
        /// </summary>
        public static string ToolPath(string name)
        {
            string beside = System.Windows.Forms.Application.StartupPath + "\\" + name;
            return File.Exists(beside) ? beside : Path.GetFileNameWithoutExtension(name);
        }
    }
}
