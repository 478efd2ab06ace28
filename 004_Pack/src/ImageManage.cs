using System.Collections.Generic;

namespace Pack
{
    /// <summary>
    /// Kind of image folder, stored as the Type of a Path row.
    /// </summary>
    public enum ImgType
    {
        IRImg
    }

    /// <summary>
    /// A folder of the snapshot browser; the list shows its Name.
    /// </summary>
    public class IRFold
    {
        public string Name { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// An image of the folder on show, with its list item.
    /// </summary>
    public class IRImageFile
    {
        public string Path { get; set; }

        public int Index { get; set; }

        public ImageControl ImgControl { get; set; }
    }

    /// <summary>
    /// 影像管理: the folders of the snapshot browser and the images of the folder on show, shared
    /// by PageMain.
    /// </summary>
    public static class ImageManage
    {
        public static List<IRFold> LstFoldList = new List<IRFold>();

        public static List<IRImageFile> FileList = new List<IRImageFile>();
    }
}
