/*
 * Two scaling functions map a raw value linearly onto a peak scale around a fixed baseline: 1093
 * in getRelScopeValue and 3278 in getRelAScopeValue. Values above the baseline are scaled against
 * maxValue and peakMax. Values at or below it are scaled against minValue and peakMin.
 */
namespace Pack
{
    public static class ScopeFun
    {

        #region 相对量计算
        /// <summary>
        /// 获取相对量计算实际值
        /// </summary>
        /// <param name="maxValue"></param>
        /// <param name="minValue"></param>
        /// <param name="peakMax"></param>
        /// <param name="peakMin"></param>
        /// <param name="scopeValue"></param>
        /// <returns></returns>
        public static float getRelScopeValue(float maxValue, float minValue, float peakMax, float peakMin, float scopeValue)
        {
            float defaultValue = 1093;
            float value = 0;
            // Example: maxValue 3093, peakMax 10 and scopeValue 2093 give 10 * 1000 / 2000 = 5; a
            // scopeValue equal to the baseline takes the else branch and yields 0.
            if (scopeValue > defaultValue)
            {
                // A limit equal to the baseline would divide by zero, so the result stays 0
                // instead.
                if (maxValue != defaultValue)
                {
                    value = peakMax * (scopeValue - defaultValue) / (maxValue - defaultValue);
                }
            }
            else
            {
                if (minValue != defaultValue)
                {
                    value = peakMin * (defaultValue - scopeValue) / (defaultValue - minValue);
                }
            }
            return value;
        }


        public static float getRelAScopeValue(float maxValue, float minValue, float peakMax, float peakMin, float scopeValue)
        {
            float defaultValue = 3278;
            float value = 0;
            if (scopeValue > defaultValue)
            {
                if (maxValue != defaultValue)
                {
                    value = peakMax * (scopeValue - defaultValue) / (maxValue - defaultValue);
                }
            }
            else
            {
                if (minValue != defaultValue)
                {
                    value = peakMin * (defaultValue - scopeValue) / (defaultValue - minValue);
                }
            }
            return value;
        }
        #endregion
        

    }
}
