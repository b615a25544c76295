namespace SyriTor
{
    /// <summary>
    /// The area a PreviewForm.Resource plays in: background, video, or one of the four image areas.
    /// </summary>
    public enum areaType { BGD, VID, IMG1, IMG2, IMG3, IMG4 }

    /// <summary>
    /// How the preview page plays a PreviewForm.Resource: a video (.wpl list), an image, or a Flash movie.
    /// </summary>
    public enum ReType { video, jpg, flash }
}
