/*
 * Loads a plugin assembly from a file path and scans its types for one implementing IPlugin,
 * creating it as a DevExpress user control. The constructor it asks for depends on pluginName:
 * ZjdSCP.dll gets a logger, the Blowfish, a new LcrAssist built from those two, a new
 * Advertisement and a new ADProgram; any other plugin gets the logger, the Blowfish and a new
 * Advertisement. It returns null when loading fails or no usable constructor is found.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ChannelWe.AdPlayListEditor.Logger;
using ChannelWe.AdPlayListEditor.Plugin;
using ChannelWe.AdPlayListEditor.PlayList;
using ChannelWe.AdPlayListEditor;
using SyriTor.Forms.LCR;

namespace SyriTor
{
    /// <summary>
    /// 加载plugin dll中的控件
    /// </summary>
    public static class LoadPlugin
    {
        public static DevExpress.XtraEditors.XtraUserControl CreatePluginInstance(string pluginFileName, string pluginName, ILogger logger, ChannelWe.AdPlayListEditor.Blowfish blowfish)
        {
            Assembly asm = null;
            try
            {
                // Any load error returns null instead of throwing to the caller.
                asm = Assembly.LoadFile(pluginFileName);
            }
            catch
            {
                return null;
            }

            object[] args = new object[1];
            Type[] types = new Type[2];

            //如果是播出模块，则需要增加LCR对象到控件里操作
            if(pluginName.Equals("ZjdSCP.dll"))
            {
                // The LcrAssist shares the logger and Blowfish instance given to the plugin.
                LcrAssist lca = new LcrAssist(logger, blowfish);
                types = new Type[5];
                types[0] = typeof(ILogger);
                types[1] = typeof(Blowfish);
                types[2] = typeof(LcrAssist);
                types[3] = typeof(Advertisement);
                types[4] = typeof(ADProgram);
                args = new object[5];
                args[0] = logger;
                args[1] = blowfish;
                args[2] = lca;
                args[3] = new Advertisement();
                args[4] = new ADProgram();
            }
            else
            {
                types = new Type[3];
                types[0] = typeof(ILogger);
                types[1] = typeof(Blowfish);
                types[2] = typeof(Advertisement);

                args = new object[3];
                args[0] = logger;
                args[1] = blowfish;
                args[2] = new Advertisement();
            }

            //解决EzBroad播出插件加载卡死问题
            //2013-5-16
            foreach (Type ty in asm.GetTypes())
            {
                Type[] ifaces = ty.GetInterfaces();
                foreach (Type iface in ifaces)
                {
                    if (iface == typeof(IPlugin))
                    {
                        // GetConstructor needs these exact parameter types in this order; the
                        // first IPlugin type without such a constructor ends the whole search with
                        // null.
                        ConstructorInfo ctor = ty.GetConstructor(types);
                        if (ctor == null)
                            return null;
                        try
                        {
                            return (DevExpress.XtraEditors.XtraUserControl)ctor.Invoke(args);
                        }
                        catch (System.Exception ex)
                        {
                            // A throwing constructor is only logged, and the scan moves on to the
                            // remaining types.
                            logger.Log(ChannelWe.Utilities.Logger.Level.Info, string.Format("Load Plugin SCP previewListBoxExamine Error:{0}", ex.Message));
                        }
                    }
                }
            }
            return null;
        }
    }
}
