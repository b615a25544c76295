namespace SyriTor.PackageCore
{
    /// <summary>
    /// SCH
    /// </summary>
    internal class SCH
    {
        private string _ProgramID;
        #region Properties

        public string ProgramID
        {
            get { return _ProgramID; }
            set { _ProgramID = value; }
        }
        private string _ProgramName;

        public string ProgramName
        {
            get { return _ProgramName; }
            set { _ProgramName = value; }
        }
        private string _ProgramFid;

        public string ProgramFid
        {
            get { return _ProgramFid; }
            set { _ProgramFid = value; }
        }
        private string _ProgramSig;

        public string ProgramSig
        {
            get { return _ProgramSig; }
            set { _ProgramSig = value; }
        }

        #endregion

        #region Methods of Instantiation And Disposing

        public SCH()
        {
        }

        #endregion
    }
}
