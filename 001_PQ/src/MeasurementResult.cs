namespace PQ
{
    /// <summary>
    /// Outcome of one measurement in a report; the enum has no explicit values, so inserting or
    /// reordering members changes the numbers behind every later member.
    /// </summary>
    public enum MeasurementResult
    {
        /// <summary>
        /// Default value of the enum, so an unset result reads as None rather than any real
        /// outcome.
        /// </summary>
        None,
        /// <summary>
        /// Измерение входит в соответствует предельным значениям
        /// </summary>
        Passed,
        /// <summary>
        /// Измерение не соответствует предельным значениям
        /// </summary>
        Failed,
        /// <summary>
        /// Измерено, но не нормируется
        /// </summary>
        Measured,
        /// <summary>
        /// Не измерялось
        /// </summary>
        NotMeasured,
        
    }
}
