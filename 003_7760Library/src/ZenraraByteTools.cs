/*
 * Turns three bytes into decimal text scaled by a code. byteToIntV9E8 first checks two reserved
 * byte patterns; otherwise it reads the bytes as a big-endian unsigned value, divides it by a
 * power of ten chosen by the code (a negative one for 0x081 and 0x082), and passes the quotient to
 * formatByScale, which picks the digit count for the same code.
 */
namespace _7760Library
{
    public class ZenraraByteTools
    {
        /// <summary>
        /// Needs at least three bytes. Example: 0x00 0x04 0xD2 is 1234, so code 2 gives 12.34 and
        /// code 0x081 gives -123.4.
        /// </summary>
        public string byteToIntV9E8(byte[] arr, int xiaoshudian)
        {
            if (arr[0] == 0xfe && arr[1] == 0xee && arr[2] == 0xee) 
            {
                return "- - -";
            }
            else if (arr[0] == 0xf0 && arr[1] == 0x00 && arr[2] == 0x00)
            {
                return "";
            }
            else
            {
                // Ranges from 0 to 16777215, and only the first three bytes are read.
                int magnitude = ((arr[0] & 0xff) << 16) + ((arr[1] & 0xff) << 8) + (arr[2] & 0xff);
                double v1 = (double)1;
                switch (xiaoshudian)
                {
                    case 0x00: if (magnitude == 0) return "0"; break;
                    case 0x01: v1 = 10; if (magnitude == 0) return "0.0"; break;
                    case 0x02: v1 = 100; if (magnitude == 0) return "0.00"; break;
                    case 0x03: v1 = 1000; if (magnitude == 0) return "0.000"; break;
                    // Codes 0x012 and 0x022 divide by 100 yet are formatted with three decimals,
                    // so 1234 becomes 12.340.
                    case 0x012: v1 = 100; if (magnitude == 0) return "0.00"; break;
                    case 0x022: v1 = 100; if (magnitude == 0) return "0.00"; break;
                    case 0x081: v1 = -10; if (magnitude == 0) return "-0.0"; break;
                    case 0x082: v1 = -100; if (magnitude == 0) return "-0.00"; break;
                }
                double v2 = magnitude / v1;
                string v3 = formatByScale(xiaoshudian, v2);
                return v3;
            }
        }
        public string formatByScale(int nums, double value)
        {
            string resultStr = "";
            switch (nums)
            {
                case 0:
                    resultStr = value.ToString("F0");
                    break;
                case 1:
                    resultStr = value.ToString("F1");
                    break;
                case 2:
                    resultStr = value.ToString("F2");
                    break;
                case 3:
                    resultStr = value.ToString("F3");
                    break;
                case 0x012:
                    resultStr = value.ToString("F3");
                    break;
                case 0x022:
                    resultStr = value.ToString("F3");
                    break;
                case 0x081:
                    resultStr = value.ToString("F1");
                    break;
                case 0x082:
                    resultStr = value.ToString("F2");
                    break;
            }
            return resultStr;
        }
    }
}
