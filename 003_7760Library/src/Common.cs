/*
 * Holds one shared static display string made of dashes and a dot.
 */
namespace _7760Library
{
    public class Common
    {
        
        public Common()
        {
        }
        /// <summary>
        /// //"--.--"
        /// </summary>
        public static string olShow = "--.--";
    }
}
