/*
 * Holds one measurement's data as public fields with no behaviour of its own. For each of three
 * groups it keeps a target range, a measured range and a result. It also keeps raw sample values
 * with their timestamps and an optional image.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

namespace PQ
{
    public class MeasurementInfo
    {
        public Phase phase = Phase.A;
        public ValueType valueType = ValueType.None;


        public double Target_95_MinValue;
        public double Target_95_MaxValue;
        public double Measurement_95_MinValue;
        public double Measurement_95_MaxValue;
        /// <summary>
        /// Only the 95 group has a single measured value besides its min and max.
        /// </summary>
        public double Measurement_95_Value;

        public double Target_995_MinValue;
        public double Target_995_MaxValue;
        public double Measurement_995_MinValue;
        public double Measurement_995_MaxValue;

        public double Target_100_MinValue;
        public double Target_100_MaxValue;
        public double Measurement_100_MinValue;
        public double Measurement_100_MaxValue;
        

        public int Number = 0;
        /// <summary>
        /// Nothing here keeps values and times the same length or pairs them by index.
        /// </summary>
        public List<double> values = new List<double>();
        public List<DateTime> times = new List<DateTime>();

        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public Bitmap ResultImage;


        /// <summary>
        /// Each result starts as NotMeasured until a caller sets it.
        /// </summary>
        public MeasurementResult Measurement_95_Result = MeasurementResult.NotMeasured;
        public MeasurementResult Measurement_995_Result = MeasurementResult.NotMeasured;
        public MeasurementResult Measurement_100_Result = MeasurementResult.NotMeasured;

    }
}
