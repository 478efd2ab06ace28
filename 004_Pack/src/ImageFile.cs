namespace Pack
{
    /// <summary>
    /// One image file of a PhotoList.
    /// </summary>
    public class ImageFile
    {
        public ImageFile(string path)
        {
            Path = path;
        }

        /// <summary>
        /// Full path of the file.
        /// </summary>
        public string Path { get; private set; }
    }
}
