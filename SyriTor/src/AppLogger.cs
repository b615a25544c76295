/*
 * Wraps one process-wide file logger behind static methods: the static constructor creates,
 * configures and opens it on first use, Log maps the app's own level enum onto the library's
 * levels and forwards the message, and Close shuts it. Every call goes through the single shared
 * m_Logger, so Close belongs at the end of the process.
 */
using System;
using System.Windows.Forms;
using ChannelWe.Utilities.Logger;
using ChannelWe.Utilities.Logger.Loggers;
namespace SyriTor {
    public class AppLogger {
        public enum LoggerLevel {
            Debug,
            Verbose,
            Config,
            Info,
            Warning,
            Exception
        }
        /// <summary>
        /// Set once in the static constructor and never replaced, so every Log and Close call
        /// reaches the same file logger.
        /// </summary>
        private static ChannelWe.Utilities.Logger.Loggers.FileLogger m_Logger;

        /// <summary>
        /// Private, so no instances are made and the class is used only through its static members.
        /// </summary>
        private AppLogger() {
        }

        /// <summary>
        /// Runs on first use of AppLogger and writes torrano.log beside the executable, so that
        /// folder must be writable. An exception here surfaces as TypeInitializationException and
        /// leaves the class unusable for the process.
        /// </summary>
        static AppLogger() {
            m_Logger = ChannelWe.Utilities.Logger.Logger.CreateFileLogger(Application.StartupPath + @"\torrano.log", "{ts}{z}  [{ln:1w}]  {msg}");
            // The threshold is Info, while the one-argument Log writes at Debug.
            m_Logger.Level = ChannelWe.Utilities.Logger.Level.Info;
            m_Logger.IsBufferingEnabled = true;
            m_Logger.BufferSize = 1000;
            m_Logger.Open();
        }

        #region Static methods
        /// <summary>
        /// Shorthand that logs at Debug, which is below the Info threshold set in the static
        /// constructor.
        /// </summary>
        public static void Log(string message) {
            AppLogger.Log(AppLogger.LoggerLevel.Debug, message);
        }

        public static void Log(AppLogger.LoggerLevel loggerLevel, string message) {
            switch (loggerLevel) {
                case AppLogger.LoggerLevel.Debug:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Debug, message);
                    break;
                case AppLogger.LoggerLevel.Verbose:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Verbose, message);
                    break;
                case AppLogger.LoggerLevel.Config:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Config, message);
                    break;
                case AppLogger.LoggerLevel.Info:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, message);
                    break;
                case AppLogger.LoggerLevel.Warning:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Warning, message);
                    break;
                case AppLogger.LoggerLevel.Exception:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Exception, message);
                    break;
                // Each of the six enum values has its own case, so this branch is reached only by
                // integers cast outside the enum, e.g. (LoggerLevel)99, which are logged at Info.
                default:
                    m_Logger.Log(ChannelWe.Utilities.Logger.Level.Info, message);
                    break;
            }
        }

        /// <summary>
        /// Closes the shared logger without resetting the field, so later Log calls still go to
        /// this closed instance.
        /// </summary>
        public static void Close() {
            m_Logger.Close();
        }
        #endregion
    }
}
