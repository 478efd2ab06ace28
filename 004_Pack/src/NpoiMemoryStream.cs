/*
 * A MemoryStream that ignores Close while AllowClose is false, so its bytes can still be read
 * after other code closes it. Set AllowClose to true to really close it.
 */
using System.IO;

namespace Pack
{
    /// <summary>
    /// 重新Close，避免NPOI把stream close掉後，後面無法存取
    /// </summary>
    public class NpoiMemoryStream : MemoryStream
    {
        public NpoiMemoryStream()
        {
            AllowClose = true;
        }

        public bool AllowClose { get; set; }

        public override void Close()
        {
            // Stream.Dispose calls Close, so a using block also leaves the stream open while
            // AllowClose is false.
            if (AllowClose) base.Close();
        }
    }
}
