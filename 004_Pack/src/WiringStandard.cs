namespace Pack
{
    /// <summary>
    /// Phase colour standard. The number is saved as ColorType in Config.xml and read back by
    /// WinSetting and page_setting, so the values must not change.
    /// </summary>
    public enum WiringStandard
    {
        US = 0,
        UK = 1,
        CANADA = 2,
        EU = 3,
        CHINA = 4,
        HD388S2 = 5,
        CUSTOM = 6
    }
}
