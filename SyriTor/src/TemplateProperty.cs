/*
 * Holds one template's settings: orientation, date and time style, colour, font and size, display
 * flags, background and resolution. All but three of these live in static fields behind plain
 * get/set properties, so there is one shared copy for the whole program, and setting another
 * template's values replaces the previous ones. Only Width, Height and Remark are stored per
 * instance. No property checks or converts its value, so a read returns exactly what was last
 * written.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SyriTor
 {
    /// <summary>
    /// 模板属性
    /// </summary>
    public class TemplateProperty
    {
        /// <summary>
        /// Until assigned, the static strings are null, the bools false, the ints 0 and the colours
        /// Color.Empty.
        /// </summary>
        private static string _templateName;
        private static bool _Horizon;                                                       // 横竖版
        private static int _date_style;                                                     //日期类型
        private static System.Drawing.Color _date_color;                                    //日期颜色
        /// <summary>
        /// Font and size are kept as strings and never parsed here, so any text, including null, is
        /// accepted.
        /// </summary>
        private static string _date_font;                                                   //日期字体id
        private static string _date_size;                                                   //日期字号
       
        private static int _time_style;                                                     //时间类型
        private static System.Drawing.Color _time_color;                                    //时间颜色
        private static string _time_font;                                                   //时间字体
        private static string _time_size;                                                   //时间字号

        private static bool be_date;
        private static bool be_time;
        private static bool _video;
        /// <summary>
        /// This field is public and is also exposed through BeExist, so writes by either route
        /// change the same single value.
        /// </summary>
        public static bool _exist;
        private static bool _beBackGround;
        private static string _Resolution;

        /// <summary>
        /// These are instance fields, unlike the statics above, so each object has its own width,
        /// height and remark, starting at 0, 0 and null.
        /// </summary>
        private int _width;                                                                 //宽度
        private int _height;                                                                //高度
        private string _remark;                                                             //备注

        public static string TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }

        public static bool Horizon
        {
            get { return _Horizon; }
            set { _Horizon = value; }
        }

        /// <summary>
        /// There is no range check: zero or negative sizes are stored as given.
        /// </summary>
        public int Width 
        { 
             get { return _width; } 
             set { _width = value; } 
        }

        public int Height 
        { 
            get { return _height; } 
            set { _height = value; } 
        }

        public string Remark 
        { 
             get { return _remark; } 
             set { _remark = value; }
        }

       

      

        public static int DateStyle
        {
            get { return _date_style; }
            set { _date_style = value; }
        }

        /// <summary>
        /// default(Color) equals Color.Empty, so a date colour that was never set reads back as
        /// Color.Empty rather than black.
        /// </summary>
        public static Color DateColor
        {
            get { return _date_color; }
            set { _date_color = value; }
        }

        public static string DateFont
        {
            get { return _date_font; }
            set { _date_font = value; }
        }

        public static string DateSize
        {
            get { return _date_size; }
            set { _date_size = value; }
        }

       

        public static int TimeStyle
        {
            get { return _time_style; }
            set { _time_style = value; }
        }

        public static Color TimeColor
        {
            get { return _time_color; }
            set { _time_color = value; }
        }

        public static string TimeFont
        {
            get { return _time_font; }
            set { _time_font = value; }
        }

        public static string TimeSize
        {
            get { return _time_size; }
            set { _time_size = value; }
        }

       

        public static bool BeDate
        {
            get { return be_date; }
            set { be_date = value; }
        }

        public static bool BeTime
        {
            get { return be_time; }
            set { be_time = value; }
        }

        public static bool Video
        {
            get { return _video; }
            set { _video = value; }
        }

        /// <summary>
        /// Reads and writes _exist directly.
        /// </summary>
        public static bool BeExist
        {
            get { return _exist; }
            set { _exist = value; }
        }

        public static bool BeBackGround
        {
            get { return _beBackGround; }
            set { _beBackGround = value; }
        }

       
        /// <summary>
        /// The resolution is free text with no format check.
        /// </summary>
        public static string Resolution
        {
            get { return _Resolution; }
            set { _Resolution = value; }
        }
    }
 }
