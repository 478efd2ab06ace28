/*
 * Static settings shared across the application: the product model string and which report types
 * are enabled.
 */
namespace Pack
{
    public class CustomConfig
    {
        public CustomConfig()
        {
        }

        // 设置返回的产品型号，用于区分不通产品的设置界面
        public static string Model = "TT7760";
        public static bool GBTReport = false;
        public static bool EN50160Report = true;
        public static bool SummaryReport = true;
    }
}
