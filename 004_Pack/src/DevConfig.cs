namespace Pack
{
    //设备接线配置
    public class DevConfig
    {
        /// <summary>
        /// Empty strings rather than null, so AddProject writes "" for unset fields.
        /// </summary>
        public DevConfig()
        {
            config = "";
            freq = "";
            vnom = "";
        }

        /// <summary>
        /// 接线类型
        /// </summary>
        public string config { get; set; }

        /// <summary>
        /// 频率
        /// </summary>
        public string freq { get; set; }

        /// <summary>
        /// 额定电压值
        /// </summary>
        public string vnom { get; set; }
    }
}
