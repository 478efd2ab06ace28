using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Pack
{
    /// <summary>
    /// Turns a list of objects into a DataTable for the CSV and Excel exports.
    /// </summary>
    public class ModelHandler<T>
    {
        /// <summary>
        /// One column per public property of T, named after it, in declaration order; one row per
        /// item. A null value becomes DBNull.
        /// </summary>
        public DataTable FillDataTable(List<T> modelList)
        {
            DataTable dt = new DataTable(typeof(T).Name);
            PropertyInfo[] propertys = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo pi in propertys)
            {
                Type colType = Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType;
                dt.Columns.Add(pi.Name, colType);
            }

            foreach (T model in modelList)
            {
                DataRow dr = dt.NewRow();
                foreach (PropertyInfo pi in propertys)
                {
                    dr[pi.Name] = pi.GetValue(model, null) ?? DBNull.Value;
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
