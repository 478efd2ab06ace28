/*
 * Names the type byte values; 0xE0 is 224, the bytes[2] value that TestPrase maps to data type 0.
 */
namespace _7760Library
{
    public enum DataType : byte
    {
        Volts_Amps_Hertz = 0xE0,
        Scope = 225,
        Power_Energy = 226,
        Harmonics = 227,
        Unbalance = 228,
        Flicker = 230,
        Transient = 231,
        Inrush = 232,
        Record = 235
    }
}
