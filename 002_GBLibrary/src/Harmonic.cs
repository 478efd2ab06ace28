/*
 * Checks harmonic measurements against fixed limits for each grid voltage level. The constructor
 * fills one voltage-limit table and one current-limit table. GetReport sorts the samples of each
 * harmonic index and computes max, min, average and the 95% value. For graded indices,
 * GetAVHarmPass compares that 95% value with the matching limit. Both methods read the two limit
 * tables, so gridV must be one of the six levels added in the constructor, or the dictionary
 * lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace GBLibrary
{
    public class Harmonic
    {
        /// <summary>
        /// Both tables are rebuilt for every instance, so editing one instance's tables does not
        /// affect another instance.
        /// </summary>
        public Harmonic()
        {
            VHarmLimits = new Dictionary<Utility_Grid_V, VHarmLimit>();
            AHarmLimits = new Dictionary<Utility_Grid_V, AHarmLimit>();
            // Voltage limits are read by GetAVHarmPass: THD for index -1, ODD for odd indices and
            // EVEN for even ones.
            VHarmLimits.Add(Utility_Grid_V.Volt_380V, new VHarmLimit() { THD = 5.0, ODD = 4.0, EVEN = 2.0 });
            VHarmLimits.Add(Utility_Grid_V.Volt_6KV, new VHarmLimit() { THD = 4.0, ODD = 3.2, EVEN = 1.6 });
            VHarmLimits.Add(Utility_Grid_V.Volt_10KV, new VHarmLimit() { THD = 4.0, ODD = 3.2, EVEN = 1.6 });
            VHarmLimits.Add(Utility_Grid_V.Volt_35KV, new VHarmLimit() { THD = 3.0, ODD = 2.4, EVEN = 1.2 });
            VHarmLimits.Add(Utility_Grid_V.Volt_66KV, new VHarmLimit() { THD = 3.0, ODD = 2.4, EVEN = 1.2 });
            VHarmLimits.Add(Utility_Grid_V.Volt_110KV, new VHarmLimit() { THD = 2.0, ODD = 1.6, EVEN = 0.8 });

            // Each array has 26 entries, positions 0 to 25, and GetAVHarmPass reads them by
            // harmonic index. Only indices 2 to 25 reach that lookup, so positions 0 and 1 are
            // never compared.
            AHarmLimits.Add(Utility_Grid_V.Volt_380V, new AHarmLimit() {AmpLimits = new double[]{ 0.38,10,78,62,39,62,26,44,19,21,16,28,13,24,11,12,9.7,18,8.6,16,7.8,8.9,7.1,14,6.5,12
                }});//单位A
            AHarmLimits.Add(Utility_Grid_V.Volt_6KV, new AHarmLimit()
            {
                AmpLimits = new double[]{ 6,100,43,34,21,34,14,24,11,11,8.5,16,7.1,13,6.1,6.8,5.3,10,4.7,9,4.3,4.9,3.9,7.4,3.6,6.8
                }
            });
            AHarmLimits.Add(Utility_Grid_V.Volt_10KV, new AHarmLimit()
            {
                AmpLimits = new double[]{ 10,100,26,20,13,20,8.5,15,6.4,6.8,5.1,9.3,4.3,7.9,3.7,4.1,3.2,6,2.8,5.4,2.6,2.9,2.3,4.5,2.1,4.1
                }
            });
            AHarmLimits.Add(Utility_Grid_V.Volt_35KV, new AHarmLimit()
            {
                AmpLimits = new double[]{ 35,250,15,12,7.7,12,5.1,8.8,3.8,4.1,3.1,5.6,2.6,4.7,2.2,2.5,1.9,3.6,1.7,3.2,1.5,1.8,1.4,2.7,1.3,2.5
                }
            });
            AHarmLimits.Add(Utility_Grid_V.Volt_66KV, new AHarmLimit()
            {
                AmpLimits = new double[]{ 66,500,16,13,8.1,13,5.4,9.3,4.1,4.3,3.3,5.9,2.7,5,2.3,2.6,2,3.8,1.8,3.4,1.6,1.9,1.5,2.8,1.4,2.6
                }
            });
            AHarmLimits.Add(Utility_Grid_V.Volt_110KV, new AHarmLimit()
            {
                AmpLimits = new double[]{ 110,750,12,9.6,6,9.6,4,6.8,3,3.2,2.4,4.3,2,3.7,1.7,1.9,1.5,2.8,1.3,2.5,1.2,1.4,1.1,2.1,1,1.9
                }
            });
        }

        public Dictionary<Utility_Grid_V, VHarmLimit> VHarmLimits { get; set; }
        public Dictionary<Utility_Grid_V, AHarmLimit> AHarmLimits { get; set; }

        public Dictionary<int, List<double>> VSourceData { get; set; }
        public Dictionary<int, List<double>> ASourceData { get; set; }
        /// <summary>
        /// Builds one row per accepted key of data. Keys such as 1 or 26 match no branch and are
        /// skipped.
        /// </summary>
        public AVHarmReport GetReport(Utility_Grid_V gridV, ValueType valueType, PhaseType phaseType, Dictionary<int, List<double>> data)
        {
            AVHarmReport rsl = new AVHarmReport()
             {
                 ValueType = valueType,
                 PhaseType = phaseType,
                 Grid_V = gridV
             };
            foreach (int h in data.Keys)
            {
                // Index 0 gets statistics but no pass check, so its Result stays false.
                if (h == 0)
                {
                    AVHarmReportData aData = new AVHarmReportData();
                    // Sorting is needed because the 95% value is read by position from this list.
                    List<double> lstData = data[h].OrderBy(x => x).ToList();
                    // Sorted ascending: the 95% value leaves the top 5% above it, e.g. 100
                    // samples give index 94, the 95th smallest.
                    int indx95 = lstData.Count - 1 - (int)(lstData.Count * 0.05);
                    aData.Index = h;
                    // With no samples, indx95 would be -1. This guard leaves every statistic at
                    // zero and Result false for that row.
                    if (lstData.Count != 0)
                    {
                        aData.MaxValue = lstData.Max();
                        aData.MinValue = lstData.Min();
                        // For example, with 20 samples, indx95 = 19 - (int)1.0 = 18, the
                        // second-largest value. With fewer than 20 samples the 5% part truncates
                        // to 0, and the row takes the maximum.
                        aData.Value95 = indx95 < lstData.Count ? lstData[indx95] : lstData[indx95 - 1];
                        aData.AvgValue = lstData.Average();
                        //没有允许值不用求了
                    }
                    rsl.reportDatas.Add(aData);
                }
                if (h >= 2 && h <= 25)
                {
                    AVHarmReportData aData = new AVHarmReportData();
                    List<double> lstData = data[h].OrderBy(x => x).ToList();
                    int indx95 = lstData.Count - 1 - (int)(lstData.Count * 0.05);
                    aData.Index = h;
                    if (lstData.Count != 0)
                    {
                        aData.MaxValue = lstData.Max();
                        aData.MinValue = lstData.Min();
                        aData.Value95 = indx95 < lstData.Count ? lstData[indx95] : lstData[indx95 - 1];
                        aData.AvgValue = lstData.Average();
                        // A row passes only if its 95% value, not its maximum, is within the
                        // limit.
                        aData.Result = GetAVHarmPass(gridV, valueType, aData.Value95, h);
                    }
                    rsl.reportDatas.Add(aData);
                }
                if (h == -1)
                {
                    AVHarmReportData aData = new AVHarmReportData();
                    List<double> lstData = data[h].OrderBy(x => x).ToList();
                    int indx95 = lstData.Count - 1 - (int)(lstData.Count * 0.05);
                    aData.Index = h;
                    if (lstData.Count != 0)
                    {
                        aData.MaxValue = lstData.Max();
                        aData.MinValue = lstData.Min();
                        aData.Value95 = indx95 < lstData.Count ? lstData[indx95] : lstData[indx95 - 1];
                        aData.AvgValue = lstData.Average();
                        aData.Result = GetAVHarmPass(gridV, valueType, aData.Value95, h);
                    }
                    rsl.reportDatas.Add(aData);
                }
            }
            return rsl;
        }

        /// <summary>
        /// Returns true when value95 is at or below the limit. A value exactly equal to the limit
        /// passes.
        /// </summary>
        private bool GetAVHarmPass(Utility_Grid_V gridV, ValueType valueType, double value95, int index)
        {
            bool rsl = false;
            switch (valueType)
            {
                case ValueType.Voltage:
                    switch (index)
                    {
                        case -1:
                            VHarmLimit limitV = VHarmLimits[gridV];
                            double THD = limitV.THD;
                            // For example, at 380V a value95 of 5.0 passes and 5.1 fails.
                            rsl = value95 > THD ? false : true;
                            break;
                        default:
                            VHarmLimit limitVIndex = VHarmLimits[gridV];
                            // Index 3 checks against ODD and index 4 against EVEN. For example, at
                            // 10KV a value95 of 1.7 on index 4 fails, because 1.7 is above 1.6.
                            bool bIsOdd = index % 2 == 0 ? false : true;
                            if (bIsOdd)
                            {
                                double odd = limitVIndex.ODD;
                                rsl = value95 > odd ? false : true;
                            }
                            else
                            {
                                double even = limitVIndex.EVEN;
                                rsl = value95 > even ? false : true;
                            }
                            break;
                    }

                    break;
                case ValueType.Current:
                    switch (index)
                    {
                        case -1:
                            // For current, index -1 has no limit, so the method returns its
                            // initial false.
                            break;
                        default:
                            AHarmLimit limit = AHarmLimits[gridV];
                            // The harmonic index is used directly as the array position. For
                            // example, 380V with index 2 reads 78, so a value95 of 80 fails.
                            double indexLimit = limit.AmpLimits[index];
                            rsl = value95 > indexLimit ? false : true;
                            break;
                    }
                    break;
            }
            return rsl;
        }
    }
}
