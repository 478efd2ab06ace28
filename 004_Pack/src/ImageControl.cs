using System.Windows.Media;

namespace Pack
{
    /// <summary>
    /// 影像清單項目: one snapshot in PageMain's thumbnail list.
    /// </summary>
    public class ImageControl
    {
        /// <summary>
        /// Thumbnail of the image.
        /// </summary>
        public ImageSource Ico { get; set; }

        public string FileName { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// 1-based position in the list, the same as the matching IRImageFile's.
        /// </summary>
        public int Index { get; set; }
    }
}
