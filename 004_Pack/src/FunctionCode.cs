namespace Pack
{
    /// <summary>
    /// 功能码: the 16-bit code of a request and of its reply, sent high byte first
    /// (MainWindow.GetFunctionCode) and rebuilt from bytes 2 and 3 of a reply frame.
    /// High byte = frame type (_7760Library.DataType: E0 volts, E1 scope, E2 power/energy,
    /// E3 harmonics, E4 unbalance, E6 flicker, E7 transient, E8 inrush, EB record).
    /// Low byte = the view within that type, the byte DataDecode2 switches on (bytes[3]):
    /// 0x00/0x01/0x02 the all-phase views, 0x10..0x50 one phase (L1, L2, L3, N); +1 the 60 Hz
    /// variant where the 50 Hz and 60 Hz frames differ in length (flicker, transient, inrush).
    /// Record codes are stored in the database as (ushort), so values must not change.
    /// </summary>
    public enum FunctionCode : ushort
    {
        None = 0x0000,

        //V A Hz
        Volts4V = 0xE000,
        Volts3U = 0xE001,
        Volts4A = 0xE002,
        VoltsL1 = 0xE010,
        VoltsL2 = 0xE020,
        VoltsL3 = 0xE030,
        VoltsN = 0xE040,

        //波形
        Scope4V = 0xE100,
        Scope3U = 0xE101,
        Scope4A = 0xE102,
        ScopeL1 = 0xE110,
        ScopeL2 = 0xE120,
        ScopeL3 = 0xE130,
        ScopeN = 0xE140,

        //功率 能量
        Power3LTotal = 0xE200,
        Energy3LTotal = 0xE201,

        //谐波
        HarmonicsV = 0xE300,
        HarmonicsS = 0xE310,
        HarmonicsA = 0xE320,

        //不平衡
        Unbalance = 0xE400,

        //闪变
        Flicker = 0xE600,
        Flicker60 = 0xE601,

        //异常
        Transient4V = 0xE700,
        Transient4V60 = 0xE701,
        Transient4A = 0xE710,
        Transient4A60 = 0xE711,
        TransientL1 = 0xE720,
        TransientL160 = 0xE721,
        TransientL2 = 0xE730,
        TransientL260 = 0xE731,
        TransientL3 = 0xE740,
        TransientL360 = 0xE741,
        TransientN = 0xE750,
        TransientN60 = 0xE751,

        //浪涌
        Inrush4V = 0xE800,
        Inrush4V60 = 0xE801,
        Inrush4A = 0xE810,
        Inrush4A60 = 0xE811,
        InrushL1 = 0xE820,
        InrushL160 = 0xE821,
        InrushL2 = 0xE830,
        InrushL260 = 0xE831,
        InrushL3 = 0xE840,
        InrushL360 = 0xE841,
        InrushN = 0xE850,
        InrushN60 = 0xE851,

        //记录: the low byte picks the name list of Tools.getEBLineName
        RecordVoltAmp = 0xEB00,
        RecordFlicker = 0xEB01,
        RecordFrequency = 0xEB02,
        RecordVoltHarm = 0xEB03,
        RecordAmpHarm = 0xEB04,
        RecordUnbalance = 0xEB05,
        RecordPower = 0xEB06
    }
}
