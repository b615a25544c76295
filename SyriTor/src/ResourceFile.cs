/*
 * A mutable record of six strings describing one resource placed in a control area: its area,
 * name, source and cached locations, transition and duration. Every property reads and writes its
 * backing field directly, with no validation or conversion, so callers handle any parsing and any
 * null checks.
 */
namespace SyriTor
{
    public class ResourceFile
    {
        #region Data members

        string m_AreaType;                  //控件名字                              Control name
        string m_Name;                      //名称                                  Name                                 
        string m_URL;                       //原始路径                              Original path                         
        string m_FileFullName;              //缓存路径                              Cache path                           
        string m_TransMode;                 //过渡效果                              Transition
        /// <summary>
        /// Kept as text even though it holds a time or a speed; callers must convert it, and
        /// nothing here checks that it is numeric.
        /// </summary>
        string m_Duration;                  //文件时长/文字动态显示速度              File duration/Scroll speed

        #endregion
        
        #region Properties

        public string AreaType
        {
            get { return m_AreaType; }
            set { m_AreaType = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string URL
        {
            get { return m_URL; }
            set { m_URL = value; }
        }
        public string FileFullName
        {
            get { return m_FileFullName; }
            set { m_FileFullName = value; }
        }
        public string TransMode
        {
            get { return m_TransMode; }
            set { m_TransMode = value; }
        }
        public string Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field null until the setters are called.
        /// </summary>
        public ResourceFile()
        {
        }

        #endregion

    }
}
