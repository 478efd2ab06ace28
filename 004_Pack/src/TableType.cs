namespace Pack
{
    /// <summary>
    /// Kind of session in an analyser database; picks the databean/meterdata table pair in
    /// ADBManager. The values are the session's modetype column (Record 104, Oscill 105, as the
    /// storage pages compare), so the first three continue the same series.
    /// </summary>
    public enum TableType
    {
        Inrush = 101,
        Dips = 102,
        Transient = 103,
        Record = 104,
        Oscill = 105
    }
}
