/*
 * Groups one row: a row index, a name and up to four ModelBaseData readings held in aValue,
 * bValue, cValue and nValue. The four-argument constructor fills only the readings; lineNumber and
 * lineName keep 0 and null until their setters run. Setters store references, so a reading shared
 * between rows changes in both.
 */
namespace _7760Library
{
    public class ModelLineData
    {
        public int lineNumber;

        public string lineName;

        public ModelBaseData aValue;

        public ModelBaseData bValue;

        public ModelBaseData cValue;

        public ModelBaseData nValue;

        /// <summary>
        /// Nothing is checked, so any argument may be null; the decoder's grouped layout fills only
        /// one of the four and leaves the other three null.
        /// </summary>
        public ModelLineData(ModelBaseData aValue, ModelBaseData bValue, ModelBaseData cValue, ModelBaseData nValue)
        {
            this.aValue = aValue;
            this.bValue = bValue;
            this.cValue = cValue;
            this.nValue = nValue;
        }

        public ModelLineData()
        {
        }

        public int getLineNumber()
        {
            return lineNumber;
        }

        public void setLineNumber(int lineNumber)
        {
            this.lineNumber = lineNumber;
        }

        public string getLineName()
        {
            return lineName;
        }

        public void setLineName(string lineName)
        {
            this.lineName = lineName;
        }

        public ModelBaseData getaValue()
        {
            return aValue;
        }

        public void setaValue(ModelBaseData aValue)
        {
            this.aValue = aValue;
        }

        public ModelBaseData getbValue()
        {
            return bValue;
        }

        public void setbValue(ModelBaseData bValue)
        {
            this.bValue = bValue;
        }

        public ModelBaseData getcValue()
        {
            return cValue;
        }

        public void setcValue(ModelBaseData cValue)
        {
            this.cValue = cValue;
        }

        public ModelBaseData getnValue()
        {
            return nValue;
        }

        public void setnValue(ModelBaseData nValue)
        {
            this.nValue = nValue;
        }
    }
}
