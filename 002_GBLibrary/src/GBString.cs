/*
 * Enumerations naming utility grid voltage levels from 380 V to 110 kV, phases including neutral,
 * and voltage versus current.
 */
using System;

namespace GBLibrary
{
    public enum Utility_Grid_V
    {
        Volt_380V,
        Volt_6KV,
        Volt_10KV,
        Volt_35KV,
        Volt_66KV,
        Volt_110KV,
    }
    public enum PhaseType
    {
        APhase,
        BPhase,
        CPhase,
        NPhase,
    }
    public enum ValueType
    {
        Voltage,
        Current
    }
   
}
