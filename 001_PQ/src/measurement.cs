using System;

namespace PQ
{
    /// <summary>
    /// Stored as a byte; phases A to C and N take values 1 to 4, Total is 5, and zero means no
    /// phase.
    /// </summary>
    public enum Phase : byte
    {
        /// <summary>
        /// No phase
        /// </summary>
        None = 0,
        /// <summary>
        /// Phase A or 1
        /// </summary>
        A = 0x01,
        /// <summary>
        /// Phase B or 2
        /// </summary>
        B = 0x02,
        /// <summary>
        /// Phase C or 3
        /// </summary>
        C = 0x03,
        /// <summary>
        /// Phase N or 4 (neutral)
        /// </summary>
        N = 0x04,
        /// <summary>
        /// Sum for all phases or mean for almost all channels (exept some where maximum is used)
        /// </summary>
        Total = 0x05,
    }

    /// <summary>
    /// Members take implicit values counting from zero, so new kinds must go at the end to keep
    /// existing byte values.
    /// </summary>
    public enum ValueType : byte
    {
        /// <summary>
        /// Zero value, the default for an unset quantity kind.
        /// </summary>
        None,
        Frequency,
        VoltageHarmonic,
        CurrentHarmonic,
        VoltageInterHarmonic,
        CurrentInterHarmonic,
        Voltage,
        Current,
        FlickerPST,
        FlickerPLT,
        VoltageUnbalancePositivePhase,
        VoltageUnbalanceNegativePhase,
        VoltageTHD,
        CurrentTHD,
        SignalingVoltage,
        ActivePower,
        ReactivePower,
        PowerFactor,
        ApparentPower,
    }
}
