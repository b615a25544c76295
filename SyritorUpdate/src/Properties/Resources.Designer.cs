//------------------------------------------------------------------------------
// Strongly typed access to Properties/Resources.resx: the updater's images (blank placeholders).
//------------------------------------------------------------------------------

namespace SyritorUpdate.Properties {
    using System;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SyritorUpdate.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Retry_cn {
            get {
                object obj = ResourceManager.GetObject("Retry_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Retry_en {
            get {
                object obj = ResourceManager.GetObject("Retry_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Next_cn {
            get {
                object obj = ResourceManager.GetObject("Next_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Next_en {
            get {
                object obj = ResourceManager.GetObject("Next_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Finish_cn {
            get {
                object obj = ResourceManager.GetObject("Finish_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Finish_en {
            get {
                object obj = ResourceManager.GetObject("Finish_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CancelBar_cn {
            get {
                object obj = ResourceManager.GetObject("CancelBar_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CancelBar_en {
            get {
                object obj = ResourceManager.GetObject("CancelBar_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RetryHightLight_cn {
            get {
                object obj = ResourceManager.GetObject("RetryHightLight_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RetryHightLight_en {
            get {
                object obj = ResourceManager.GetObject("RetryHightLight_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NextHightLight_cn {
            get {
                object obj = ResourceManager.GetObject("NextHightLight_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NextHightLight_en {
            get {
                object obj = ResourceManager.GetObject("NextHightLight_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FinishHightLight_cn {
            get {
                object obj = ResourceManager.GetObject("FinishHightLight_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FinishHithgtLight_en {
            get {
                object obj = ResourceManager.GetObject("FinishHithgtLight_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CancelHightLightBar_cn {
            get {
                object obj = ResourceManager.GetObject("CancelHightLightBar_cn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CancelHightLightBar_en {
            get {
                object obj = ResourceManager.GetObject("CancelHightLightBar_en", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 箭头 {
            get {
                object obj = ResourceManager.GetObject("箭头", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap 蓝色 {
            get {
                object obj = ResourceManager.GetObject("蓝色", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap tupian {
            get {
                object obj = ResourceManager.GetObject("tupian", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Android {
            get {
                object obj = ResourceManager.GetObject("Android", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon Androidlogo {
            get {
                object obj = ResourceManager.GetObject("Androidlogo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
