/*
 * Represents one schedule entry: a begin and end date-time, flags for whether the date part and
 * the time part apply, per-zone media lists, scrolling and static text, enable flags and screen
 * settings. The dates and times are shown as text. DateString both formats and parses the date
 * range, the other string properties only format, and the string-taking constructor parses dates
 * and times when the entry is created. ToString joins the date text and the time text, and
 * CompareTo sorts entries by that joined text. Every constructor creates empty media lists and new
 * text objects, so those properties start non-null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace SyriTor.PackageCore
{
    public sealed class ScheduleItem : IComparable
    {
        #region Romeive

        /// <summary>
        /// Stores m_checkDate and m_checkTime, which are declared further down and start false.
        /// Nothing in this class reads either one.
        /// </summary>
        public bool CheckDate
        {
            get { return m_checkDate; }
            set { m_checkDate = value; }
        }

        public bool CheckTime
        {
            get { return m_checkTime; }
            set { m_checkTime = value; }
        }
        #endregion
        // Field

        private string encoding = null;
        /// <summary>
        /// Only stored; it starts null and no member here reads it.
        /// </summary>
        public string Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        private bool m_IsDateEnabled;
        /// <summary>
        /// Like the other is_*Enabled flags, this is a stored boolean that starts false and is not
        /// read anywhere in this class.
        /// </summary>
        public bool is_dateEnabled
        {
            get { return m_IsDateEnabled; }
            set { m_IsDateEnabled = value; }
        }

        private bool m_IsTimeEnabled;
        public bool is_timeEnabled
        {
            get { return m_IsTimeEnabled; }
            set { m_IsTimeEnabled = value; }
        }

        private bool m_IsbgdEnabled;
        public bool is_bgdEnabled
        {
            get { return m_IsbgdEnabled; }
            set { m_IsbgdEnabled = value; }
        }

        private bool m_IsvidEnabled;
        public bool is_vidEnabled
        {
            get { return m_IsvidEnabled; }
            set { m_IsvidEnabled = value; }
        }

        private bool m_Isimg1Enabled;
        public bool is_img1Enabled
        {
            get { return m_Isimg1Enabled; }
            set { m_Isimg1Enabled = value; }
        }

        private bool m_Isimg2Enabled;
        public bool is_img2Enabled
        {
            get { return m_Isimg2Enabled; }
            set { m_Isimg2Enabled = value; }
        }

        private bool m_Isimg3Enabled;
        public bool is_img3Enabled
        {
            get { return m_Isimg3Enabled; }
            set { m_Isimg3Enabled = value; }
        }

        private bool m_Isimg4Enabled;
        public bool is_img4Enabled
        {
            get { return m_Isimg4Enabled; }
            set { m_Isimg4Enabled = value; }
        }

        private bool m_IslogoEnabled;
        public bool is_logoEnabled
        {
            get { return m_IslogoEnabled; }
            set { m_IslogoEnabled = value; }
        }


        private bool m_IsTextEnabled;
        public bool is_textEnabled
        {
            get { return m_IsTextEnabled; }
            set { m_IsTextEnabled = value; }
        }


        private string m_Id;

        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        // Property bgdCollection

        private List<MediaItem> m_MediaCollection;
        /// <summary>
        /// MediaCollection and vidCollection read and write the same field, so both names refer to
        /// one list. Assigning through either name replaces the list for both.
        /// </summary>
        public List<MediaItem> MediaCollection
        {
            get { return m_MediaCollection; }
            set { m_MediaCollection = value; }
        }

        private List<MediaItem> m_bgdCollection;
        public List<MediaItem> bgdCollection
        {
            get { return m_bgdCollection; }
            set { m_bgdCollection = value; }
        }

        public List<MediaItem> vidCollection
        {
            get { return m_MediaCollection; }
            set { m_MediaCollection = value; }
        }
        private List<MediaItem> m_img1Collection;
        public List<MediaItem> img1Collection
        {
            get { return m_img1Collection; }
            set { m_img1Collection = value; }
        }
        private List<MediaItem> m_img2Collection;
        public List<MediaItem> img2Collection
        {
            get { return m_img2Collection; }
            set { m_img2Collection = value; }
        }
        private List<MediaItem> m_img3Collection;
        public List<MediaItem> img3Collection
        {
            get { return m_img3Collection; }
            set { m_img3Collection = value; }
        }
        private List<MediaItem> m_img4Collection;
        public List<MediaItem> img4Collection
        {
            get { return m_img4Collection; }
            set { m_img4Collection = value; }
        }
        private List<MediaItem> m_logoCollection;
        public List<MediaItem> logoCollection
        {
            get { return m_logoCollection; }
            set { m_logoCollection = value; }
        }
        // Property ScrollingText

        private ScrollingText m_ScrollingText;
        /// <summary>
        /// Every constructor creates both text objects, so they start non-null.
        /// </summary>
        public ScrollingText ScrollingText
        {
            get { return m_ScrollingText; }
            set { m_ScrollingText = value; }
        }

        private StaticTextEdit m_StaticTextEdit;
        public StaticTextEdit StaticText
        {
            get { return m_StaticTextEdit; }
            set { m_StaticTextEdit = value; }
        }

        private bool m_Rotate;
        /// <summary>
        /// Only the parameterless constructor sets this explicitly; the other constructors keep the
        /// default, which is also false.
        /// </summary>
        public bool Rotate
        {
            get { return m_Rotate; }
            set { m_Rotate = value; }
        }
        // Property IsDateAssigned

        private bool m_IsDateAssigned;
        /// <summary>
        /// Decides whether the date strings show the range or a placeholder. BeginDateTime and
        /// EndDateTime keep their dates either way.
        /// </summary>
        public bool IsDateAssigned
        {
            get { return m_IsDateAssigned; }
            set { m_IsDateAssigned = value; }
        }

        // Property IsTimeAssigned

        private bool m_IsTimeAssigned;
        /// <summary>
        /// Decides whether the time strings show the hours and minutes or a placeholder, with the
        /// same stored DateTimes behind them.
        /// </summary>
        public bool IsTimeAssigned
        {
            get { return m_IsTimeAssigned; }
            set { m_IsTimeAssigned = value; }
        }

        // Property BeginDateTime

        private DateTime m_BeginDateTime;
        /// <summary>
        /// Holds both the date and the time of the start. The date strings use its date part and
        /// the time strings use its hour and minute.
        /// </summary>
        public DateTime BeginDateTime
        {
            get { return m_BeginDateTime; }
            set { m_BeginDateTime = value; }
        }

        // Property EndDateTime

        private DateTime m_EndDateTime;
        public DateTime EndDateTime
        {
            get { return m_EndDateTime; }
            set { m_EndDateTime = value; }
        }

        // Property DateString
        private bool m_checkDate = false;
        private bool m_checkTime = false;

        public string DateString
        {
            get
            {
                // The quoted hyphens are literal, so the output is always yyyy-MM-dd -> yyyy-MM-dd
                // whatever the culture's date separator is. The placeholder returned here is the
                // same text the setter treats as a clear, so the getter's output can be assigned
                // back.
                if (m_IsDateAssigned)
                    return m_BeginDateTime.ToString("yyyy'-'MM'-'dd") + " -> " + m_EndDateTime.ToString("yyyy'-'MM'-'dd");
                else
                    return "----/--/--";
            }

            set
            {
                // Null or empty input is ignored, leaving the flag and the dates as they were.
                if (string.IsNullOrEmpty(value))
                    return;
                if (value == "----/--/--")
                {
                    // Clears only the flag. The stored dates remain and show again once the flag
                    // is set.
                    m_IsDateAssigned = false;
                    return;
                }

                string[] sArray, sBeginArray, sEndArray;
                // "->" comes before "-" so that at an arrow the longer separator wins. If "-" won,
                // a lone ">" would remain as a seventh part and the value would be ignored.
                string[] sSeperator = { "->", "/", "-" };

                // Spaces are removed and then the text is split on "->", "/" and "-", with empty parts
                // dropped. For example "2024/01/05 -> 2024/02/05" gives six parts: 2024, 01, 05,
                // 2024, 02, 05.
                string new_value = value.Replace(" ", "");
                sArray = new_value.Split(sSeperator, StringSplitOptions.RemoveEmptyEntries);
                // Any other count, such as a single date giving three parts, changes nothing and
                // raises no error.
                if (sArray != null && sArray.Length == 6)
                {
                    int iYear = 2000, iMonth = 1, iDay = 1;
                    int iEndYear = 2000, iEndMonth = 1, iEndDay = 1;
                    // The && chains stop at the first failed parse, and the dates are updated only
                    // when all six numbers parse.
                    bool isBg = int.TryParse(sArray[0], out iYear) && int.TryParse(sArray[1], out iMonth) && int.TryParse(sArray[2], out iDay);
                    bool isEn = int.TryParse(sArray[3], out iEndYear) && int.TryParse(sArray[4], out iEndMonth) && int.TryParse(sArray[5], out iEndDay);
                    if (isBg && isEn)
                    {
                        // Keeps the current hour and minute and sets seconds to 0. A number
                        // outside DateTime's range, such as month 13, throws
                        // ArgumentOutOfRangeException. A bad end date throws after the begin date
                        // has already been replaced.
                        m_BeginDateTime = new DateTime(iYear, iMonth, iDay, m_BeginDateTime.Hour, m_BeginDateTime.Minute, 0);
                        m_EndDateTime = new DateTime(iEndYear, iEndMonth, iEndDay, m_EndDateTime.Hour, m_EndDateTime.Minute, 0);
                        m_IsDateAssigned = true;
                    }
                }

            }
        }

        // Property BeginDateString

        public string BeginDateString
        {
            get
            {
                // Returns an empty string when no date is set, unlike DateString, which returns a
                // placeholder.
                if (m_IsDateAssigned)
                    return m_BeginDateTime.ToString("yyyy'-'MM'-'dd");
                else
                    return string.Empty;
            }
        }

        // Property EndDateString

        public string EndDateString
        {
            get
            {
                if (m_IsDateAssigned)
                    return m_EndDateTime.ToString("yyyy'-'MM'-'dd");
                else
                    return string.Empty;
            }
        }

        // Property TimeString

        public string TimeString
        {
            get
            {
                // HH is the 24-hour clock and the format puts spaces around the colon, giving text
                // like 08 : 00 -> 09 : 00. The string constructor removes spaces before parsing,
                // so it accepts this form.
                if (m_IsTimeAssigned)
                    return m_BeginDateTime.ToString("HH : mm") + " -> " + m_EndDateTime.ToString("HH : mm");
                else
                    return "-- : --";
            }
        }

        // Property BeginTimeString

        public string BeginTimeString
        {
            get
            {
                if (m_IsTimeAssigned)
                    return m_BeginDateTime.ToString("HH : mm");
                else
                    return string.Empty;
            }
        }

        // Property EndTimeString

        public string EndTimeString
        {
            get
            {
                if (m_IsTimeAssigned)
                    return m_EndDateTime.ToString("HH : mm");
                else
                    return string.Empty;
            }
        }

        // Property ScreenMode

        private string m_ScreenMode;
        /// <summary>
        /// ScreenMode, ScreenScale and Zones are stored as text. Only the parameterless constructor
        /// fills them, with "100", "1" and "1"; the other constructors leave them null.
        /// </summary>
        public string ScreenMode
        {
            get { return m_ScreenMode; }
            set { m_ScreenMode = value; }
        }

        // Property ScreenScale

        private string m_ScreenScale;
        public string ScreenScale
        {
            get { return m_ScreenScale; }
            set { m_ScreenScale = value; }
        }

        // Property Zones

        private string m_Zones;
        public string Zones
        {
            get { return m_Zones; }
            set { m_Zones = value; }
        }

        // Property ThumbnailSig

        private string m_ThumbnailSig;
        public string ThumbnailSig
        {
            get { return m_ThumbnailSig; }
            set { m_ThumbnailSig = value; }
        }

        // Property XmlFilePath

        private string m_XmlFilePath;
        public string XmlFilePath
        {
            get { return m_XmlFilePath; }
            set { m_XmlFilePath = value; }
        }


        #region Constructors
        /// <summary>
        /// Starts the window at the current hour with minutes set to 0 and ends it one hour later,
        /// with both flags false. The end's year, month and day come from now plus one hour, so at
        /// 23:40 the end rolls to 00:00 on the next day, and on a year's last day into the next
        /// year. Every AddHours call uses the same captured now, so the parts agree.
        /// </summary>
        public ScheduleItem()
        {
            m_Id = Guid.NewGuid().ToString();
            m_IsDateAssigned = false;
            m_IsTimeAssigned = false;
            DateTime now = DateTime.Now;
            int iYear = now.Year;
            int iMonth = now.Month;
            int iDay = now.Day;
            int iHour = now.Hour;
            int iMinute = 0;
            int iEndyear = now.AddHours(1).Year;
            int iEndmohth = now.AddHours(1).Month;
            int iEndDay = now.AddHours(1).Day;
            int iEndHour = (now.AddHours(1)).Hour;
            int iEndMinute = 0;
            m_BeginDateTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, 0);
            m_EndDateTime = new DateTime(iEndyear, iEndmohth, iEndDay, iEndHour, iEndMinute, 0);
            m_MediaCollection = new List<MediaItem>();

            m_bgdCollection = new List<MediaItem>();
            m_img1Collection = new List<MediaItem>();
            m_img2Collection = new List<MediaItem>();
            m_img3Collection = new List<MediaItem>();
            m_img4Collection = new List<MediaItem>();
            m_logoCollection = new List<MediaItem>();

            m_ScrollingText = new ScrollingText();
            m_StaticTextEdit = new StaticTextEdit();
            m_ScreenMode = "100";
            m_ScreenScale = "1";
            m_Zones = "1";
            Rotate = false;
        }

        // Constructor ScheduleItem(bool, bool, DateTime, DateTime)
        public ScheduleItem(bool isDateAssigned, bool isTimeAssigned, DateTime beginDateTime, DateTime endDateTime)
        {
            // Uses both DateTimes exactly as passed, seconds included.
            m_Id = Guid.NewGuid().ToString();
            m_IsDateAssigned = isDateAssigned;
            m_IsTimeAssigned = isTimeAssigned;
            m_BeginDateTime = beginDateTime;
            m_EndDateTime = endDateTime;

            m_MediaCollection = new List<MediaItem>();

            m_bgdCollection = new List<MediaItem>();
            m_img1Collection = new List<MediaItem>();
            m_img2Collection = new List<MediaItem>();
            m_img3Collection = new List<MediaItem>();
            m_img4Collection = new List<MediaItem>();
            m_logoCollection = new List<MediaItem>();
            m_ScrollingText = new ScrollingText();
            m_StaticTextEdit = new StaticTextEdit();
        }

        // Constructor ScheduleItem(string, string, string, string)
        public ScheduleItem(string beginDate, string endDate, string beginTime, string endTime)
        {
            // Each flag is set only when both of its strings are non-empty, and is cleared again
            // if parsing fails. Until parsed, the date parts default to now and to now plus one
            // hour, and the minutes default to 0.
            m_Id = Guid.NewGuid().ToString();
            m_IsDateAssigned = !string.IsNullOrEmpty(beginDate) && !string.IsNullOrEmpty(endDate);
            m_IsTimeAssigned = !string.IsNullOrEmpty(beginTime) && !string.IsNullOrEmpty(endTime);

            DateTime now = DateTime.Now;
            int iYear = now.Year;
            int iMonth = now.Month;
            int iDay = now.Day;
            int iHour = now.Hour;
            int iMinute = 0;
            int iEndyear = now.AddHours(1).Year;
            int iEndmohth = now.AddHours(1).Month;
            int iEndDay = now.AddHours(1).Day;
            int iEndHour = (now.AddHours(1)).Hour;
            int iEndMinute = 0;
            if (m_IsDateAssigned)
            {
                // Each date is split on '-' and must give exactly three numeric parts, year then
                // month then day.
                string[] dates = beginDate.Split('-');
                string[] ends = endDate.Split('-');
                if (dates != null && ends != null && dates.Length == 3 && ends.Length == 3)
                {
                    // A failed parse clears the date flag and restores the default date values.
                    if (!int.TryParse(dates[0], out iYear) || !int.TryParse(dates[1], out iMonth) || !int.TryParse(dates[2], out iDay) || !int.TryParse(ends[0], out iEndyear) || !int.TryParse(ends[1], out iEndmohth) || !int.TryParse(ends[2], out iEndDay))
                    {
                        m_IsDateAssigned = false;
                        iYear = now.Year; iMonth = now.Month; iDay = now.Day;
                        iEndyear = now.AddHours(1).Year; iEndmohth = now.AddHours(1).Month; iEndDay = now.AddHours(1).Day;
                    }
                }
            }
            if (m_IsTimeAssigned)
            {
                // Spaces are removed before splitting on ':', so "08 : 30" and "8:30" both give
                // hour 8, minute 30.
                string[] times = beginTime.Replace(" ", "").Split(':');
                string[] ends = endTime.Replace(" ", "").Split(':');
                if (times != null && ends != null && times.Length == 2 && ends.Length == 2)
                {
                    if (!int.TryParse(times[0], out iHour) || !int.TryParse(times[1], out iMinute) || !int.TryParse(ends[0], out iEndHour) || !int.TryParse(ends[1], out iEndMinute))
                        m_IsTimeAssigned = false;
                }
            }
            // Parsed values outside DateTime's range, such as hour 25 or day 32, throw
            // ArgumentOutOfRangeException here.
            m_BeginDateTime = new DateTime(iYear, iMonth, iDay, iHour, iMinute, 0);
            m_EndDateTime = new DateTime(iEndyear, iEndmohth, iEndDay, iEndHour, iEndMinute, 0);
            m_MediaCollection = new List<MediaItem>();

            m_bgdCollection = new List<MediaItem>();
            m_img1Collection = new List<MediaItem>();
            m_img2Collection = new List<MediaItem>();
            m_img3Collection = new List<MediaItem>();
            m_img4Collection = new List<MediaItem>();
            m_logoCollection = new List<MediaItem>();
            m_ScrollingText = new ScrollingText();
            m_StaticTextEdit = new StaticTextEdit();
        }
        #endregion


        public override string ToString()
        {
            // A dated entry without a time gives its date range followed by "-- : --".
            return DateString + " " + TimeString;
        }

        public int CompareTo(object obj)
        {
            // Entries are ordered by their ToString text through string.CompareTo. Years, months,
            // days, hours and minutes are all zero-padded and fixed-width, so dated entries sort
            // by begin date, then end date, then time text. For any object that is not exactly a
            // ScheduleItem this returns -1, placing this item first. A null argument throws
            // NullReferenceException at GetType.
            if (obj.GetType() != typeof(ScheduleItem))
                return -1;
            return ToString().CompareTo(obj.ToString());
        }
    }
}
