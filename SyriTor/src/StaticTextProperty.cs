namespace SyriTor
{
    /// <summary>
    /// Bold, italic, underline and alignment of the static text area selected on the step 2
    /// page. Selecting an area loads them from its StaticTextEdit record; the style buttons flip
    /// them and copy them back into that record.
    /// </summary>
    public static class StaticTextProperty
    {
        public static bool TextBold;
        public static bool TextTilt;
        public static bool TextUnderline;
        /// <summary>
        /// "Left", "Middle" or "Right".
        /// </summary>
        public static string TextAligent;
    }
}
