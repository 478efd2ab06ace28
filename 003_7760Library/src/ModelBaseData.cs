/*
 * Holds one reading as a float, a decimal count and display text, plus a unit and a kind tag that
 * are only stored and returned. setData stores the float and derives the text through dataProcess;
 * setValue overwrites the text alone, so the float and the text can disagree afterwards.
 */
namespace _7760Library
{
    public class ModelBaseData
    {
        public enum EM_valueType
        {
            GAN_XING,
            RONG_XING,
            OTHER
        }
        public string value;

        public string value_Unit;

        public EM_valueType valueType;

        public int dataPoint;

        public float valueFl;
        /// <summary>
        /// Readings at or above this threshold, compared as floats, display as "----" whatever
        /// dataPoint holds.
        /// </summary>
        private int olValue = 15658734;
        public ModelBaseData()
        {
        }

        public ModelBaseData(string value)
        {
            this.value = value;
        }

        public string getValue()
        {
            return value;
        }

        public void setValue(string value)
        {
            this.value = value;
        }

        public void setValue_Unit(string value_Unit)
        {
            this.value_Unit = value_Unit;
        }

        public string getValue_Unit()
        {
            return value_Unit;
        }

        public EM_valueType getValueType()
        {
            return valueType;
        }

        public void setValueType(EM_valueType valueType)
        {
            this.valueType = valueType;
        }

        public ModelBaseData(float valueFl)
        {
            setData(valueFl);
        }

        public ModelBaseData(float value, int pointCount)
        {
            setData(value, pointCount);
        }

        public float getValueFl()
        {
            return valueFl;
        }

        /// <summary>
        /// Formats with the current dataPoint, which is 0 on a new object, so 3.7f gives "4".
        /// </summary>
        public void setData(float value)
        {
            valueFl = value;
            this.value = dataProcess(value);
        }

        public void setData(float value, int pointCount)
        {
            valueFl = value;
            dataPoint = pointCount;
            this.value = dataProcess(value);
        }

        public string dataProcess(float data)
        {
            string text = FormatData(data, dataPoint);
            if (data >= (float)olValue)
            {
                text = "----";
            }

            return text;
        }

        public string FormatData(float data, int pointCount)
        {
            // Rounds to pointCount decimals using the current culture's separator; for example
            // 3.14159f with 2 gives "3.14".
            return data.ToString("F" + pointCount);
        }
    }
}
