/*
 * Plain data holders for one harmonic report: the grid level, value type and phase it was built
 * for, plus one statistics row per harmonic index.
 */
using System;
using System.Collections.Generic;

namespace GBLibrary
{
    public class AVHarmReport
    {

        public Utility_Grid_V Grid_V { get; set; }
        public ValueType ValueType { get; set; }
        public PhaseType PhaseType { get; set; }
        /// <summary>
        /// Filled by Harmonic.GetReport in the order the source dictionary yields its keys. Only
        /// indices -1, 0 and 2 to 25 appear.
        /// </summary>
        public List<AVHarmReportData> reportDatas = new List<AVHarmReportData>();
    }

    public class AVHarmReportData
    {
        public AVHarmReportData()
        {

        }

        public int Index { get; set; }
        public double MaxValue { get; set; }
        public double MinValue { get; set; }
        public double AvgValue { get; set; }
        public double Value95 { get; set; }
        public bool Result { get; set; }
    }
}
