/*
 * Collects one decoded frame as a flat list of ModelLineData rows plus named slots that point into
 * that list. The decoder sets the data type and the E280 flag first, then hands the list to
 * setModelLineData, which copies rows by position into the named fields using the layout those two
 * settings select. Callers then read either the whole list or single slots through the getters.
 * Slots that the current layout does not cover, or that lie past the end of a short list, keep
 * whatever they held before, which is null on a fresh object.
 */
using System.Collections.Generic;

namespace _7760Library
{
    public class ModelAllData
    {
        public string hardVersion;

        /// <summary>
        /// Frame kind tag; only getValueType returns it, and the decoder sets it to
        /// E8_Surge_Suspended for every frame it builds.
        /// </summary>
        public AllData_valueType valueType;

        /// <summary>
        /// Selects the slot layout in setModelLineData: 0, 2 and 3 each map rows to slots, and any
        /// other value stores the list but leaves every slot untouched.
        /// </summary>
        public int dataType;

        /// <summary>
        /// Read only when dataType is 2: true selects the nine-row power layout ending in
        /// PFLineData, false the ten-row one that also fills WfundLineData.
        /// </summary>
        public bool isE280;

        /// <summary>
        /// rmsLineData through fhlLineData are filled only when dataType is 0, from list indexes 0
        /// to 12 in the order they are declared here.
        /// </summary>
        public ModelLineData rmsLineData;

        public ModelLineData peakALineData;

        public ModelLineData peakBLineData;

        public ModelLineData cfLineData;

        public ModelLineData thdrLineData;

        public ModelLineData thdfLineData;

        public ModelLineData dcLineData;

        public ModelLineData maxLineData;

        public ModelLineData minLineData;

        public ModelLineData pltLineData;

        public ModelLineData pstLineData;

        public ModelLineData fkLineData;

        public ModelLineData fhlLineData;

        /// <summary>
        /// kwhforwLineData and kWhrevLineData are never assigned by setModelLineData; only their
        /// own setters fill them.
        /// </summary>
        public ModelLineData kwhforwLineData;

        public ModelLineData kWhrevLineData;

        /// <summary>
        /// kWLineData through PFLineData serve dataType 2 and 3; index 0 goes to kWLineData in
        /// every layout, but from index 1 on type 3 uses its own order.
        /// </summary>
        public ModelLineData kWLineData;

        public ModelLineData kVALineData;

        public ModelLineData kvarLineData;

        public ModelLineData kVAHarmLineData;

        public ModelLineData kVAunbLineData;

        public ModelLineData kWfundLineData;

        public ModelLineData kVAfundLineData;

        public ModelLineData cosLineData;

        public ModelLineData WfundLineData;

        public ModelLineData PFLineData;

        protected ModelAllData modelAllData;

        /// <summary>
        /// The same list object passed to setModelLineData, not a copy; the slot fields reference
        /// its elements, so a change to a row shows through both the list and the slot.
        /// </summary>
        public List<ModelLineData> modelLineData;

        /// <summary>
        /// Kept apart from the rows; setModelLineData neither reads nor writes it.
        /// </summary>
        public string hzData;
        public string getHardVersion()
        {
            return hardVersion;
        }

        public void setHardVersion(string hardVersion)
        {
            this.hardVersion = hardVersion;
        }

        public AllData_valueType getValueType()
        {
            return valueType;
        }

        public void setValueType(AllData_valueType valueType)
        {
            this.valueType = valueType;
        }

        public int getDataType()
        {
            return dataType;
        }

        /// <summary>
        /// Changing the type after setModelLineData does not remap rows; call setModelLineData
        /// again to refill the slots.
        /// </summary>
        public void setDataType(int dataType)
        {
            this.dataType = dataType;
        }

        public bool getE280()
        {
            return isE280;
        }

        /// <summary>
        /// Only setModelLineData reads this, and only for dataType 2.
        /// </summary>
        public void setE280(bool e280)
        {
            isE280 = e280;
        }

        public List<ModelLineData> getModelLineData()
        {
            return modelLineData;
        }

        /// <summary>
        /// Stores the list reference, then copies rows into named slots by index according to
        /// dataType and, for type 2, isE280, so both must be set before this call. Each copy is
        /// guarded by a Count check, so a short list fills only the leading slots: 4 rows under
        /// type 0 fill rmsLineData, peakALineData, peakBLineData and cfLineData. Slots past the
        /// end, and all slots for types other than 0, 2 and 3, keep earlier values rather than
        /// being cleared. A null list is stored and throws on Count for types 0, 2 and 3.
        /// </summary>
        public void setModelLineData(List<ModelLineData> modelLineData)
        {
            this.modelLineData = modelLineData;
            // Type 0 maps thirteen rows; a 30-row list fills all thirteen slots, and rows 13 to 29
            // stay reachable only through modelLineData.
            if (getDataType() == 0)
            {
                if (modelLineData.Count > 0)
                {
                    rmsLineData = modelLineData[0];
                }

                if (modelLineData.Count > 1)
                {
                    peakALineData = modelLineData[1];
                }

                if (modelLineData.Count > 2)
                {
                    peakBLineData = modelLineData[2];
                }

                if (modelLineData.Count > 3)
                {
                    cfLineData = modelLineData[3];
                }

                if (modelLineData.Count > 4)
                {
                    thdrLineData = modelLineData[4];
                }

                if (modelLineData.Count > 5)
                {
                    thdfLineData = modelLineData[5];
                }

                if (modelLineData.Count > 6)
                {
                    dcLineData = modelLineData[6];
                }

                if (modelLineData.Count > 7)
                {
                    maxLineData = modelLineData[7];
                }

                if (modelLineData.Count > 8)
                {
                    minLineData = modelLineData[8];
                }

                if (modelLineData.Count > 9)
                {
                    pltLineData = modelLineData[9];
                }

                if (modelLineData.Count > 10)
                {
                    pstLineData = modelLineData[10];
                }

                if (modelLineData.Count > 11)
                {
                    fkLineData = modelLineData[11];
                }

                if (modelLineData.Count > 12)
                {
                    fhlLineData = modelLineData[12];
                }
            }
            else if (getDataType() == 2)
            {
                // With isE280 set, nine rows fill kW, kVA, kvar, kVAHarm, kVAunb, kWfund, kVAfund,
                // cos and PF in that order; WfundLineData is not assigned, so it keeps any earlier
                // value.
                if (isE280)
                {
                    if (modelLineData.Count > 0)
                    {
                        kWLineData = modelLineData[0];
                    }

                    if (modelLineData.Count > 1)
                    {
                        kVALineData = modelLineData[1];
                    }

                    if (modelLineData.Count > 2)
                    {
                        kvarLineData = modelLineData[2];
                    }

                    if (modelLineData.Count > 3)
                    {
                        kVAHarmLineData = modelLineData[3];
                    }

                    if (modelLineData.Count > 4)
                    {
                        kVAunbLineData = modelLineData[4];
                    }

                    if (modelLineData.Count > 5)
                    {
                        kWfundLineData = modelLineData[5];
                    }

                    if (modelLineData.Count > 6)
                    {
                        kVAfundLineData = modelLineData[6];
                    }

                    if (modelLineData.Count > 7)
                    {
                        cosLineData = modelLineData[7];
                    }

                    if (modelLineData.Count > 8)
                    {
                        PFLineData = modelLineData[8];
                    }
                }
                else
                {
                    // Without isE280 the first eight rows map the same way, then index 8 goes to
                    // WfundLineData and index 9 to PFLineData, so ten rows fill every slot.
                    if (modelLineData.Count > 0)
                    {
                        kWLineData = modelLineData[0];
                    }

                    if (modelLineData.Count > 1)
                    {
                        kVALineData = modelLineData[1];
                    }

                    if (modelLineData.Count > 2)
                    {
                        kvarLineData = modelLineData[2];
                    }

                    if (modelLineData.Count > 3)
                    {
                        kVAHarmLineData = modelLineData[3];
                    }

                    if (modelLineData.Count > 4)
                    {
                        kVAunbLineData = modelLineData[4];
                    }

                    if (modelLineData.Count > 5)
                    {
                        kWfundLineData = modelLineData[5];
                    }

                    if (modelLineData.Count > 6)
                    {
                        kVAfundLineData = modelLineData[6];
                    }

                    if (modelLineData.Count > 7)
                    {
                        cosLineData = modelLineData[7];
                    }

                    if (modelLineData.Count > 8)
                    {
                        WfundLineData = modelLineData[8];
                    }

                    if (modelLineData.Count > 9)
                    {
                        PFLineData = modelLineData[9];
                    }
                }
            }
            else if (getDataType() == 3)
            {
                // Type 3 order after kWLineData is kVAunb, kVA, kWfund, kvar, kVAfund, kVAHarm,
                // Wfund and cos; PFLineData is not assigned here, and nine rows fill all the rest.
                if (modelLineData.Count > 0)
                {
                    kWLineData = modelLineData[0];
                }

                if (modelLineData.Count > 1)
                {
                    kVAunbLineData = modelLineData[1];
                }

                if (modelLineData.Count > 2)
                {
                    kVALineData = modelLineData[2];
                }

                if (modelLineData.Count > 3)
                {
                    kWfundLineData = modelLineData[3];
                }

                if (modelLineData.Count > 4)
                {
                    kvarLineData = modelLineData[4];
                }

                if (modelLineData.Count > 5)
                {
                    kVAfundLineData = modelLineData[5];
                }

                if (modelLineData.Count > 6)
                {
                    kVAHarmLineData = modelLineData[6];
                }

                if (modelLineData.Count > 7)
                {
                    WfundLineData = modelLineData[7];
                }

                if (modelLineData.Count > 8)
                {
                    cosLineData = modelLineData[8];
                }
            }
        }

        public string getHzData()
        {
            return hzData;
        }

        public void setHzData(string hzData)
        {
            this.hzData = hzData;
        }

        /// <summary>
        /// Slot getters return whatever the last mapping or setter stored: null on a fresh object,
        /// or when the list was too short to reach that slot.
        /// </summary>
        public ModelLineData getRmsLineData()
        {
            return rmsLineData;
        }

        public ModelLineData getPeakALineData()
        {
            return peakALineData;
        }

        public ModelLineData getPeakBLineData()
        {
            return peakBLineData;
        }

        public ModelLineData getCfLineData()
        {
            return cfLineData;
        }

        public ModelLineData getThdrLineData()
        {
            return thdrLineData;
        }

        public ModelLineData getThdfLineData()
        {
            return thdfLineData;
        }

        public ModelLineData getDcLineData()
        {
            return dcLineData;
        }

        public ModelLineData getMaxLineData()
        {
            return maxLineData;
        }

        public ModelLineData getMinLineData()
        {
            return minLineData;
        }

        public ModelLineData getPltLineData()
        {
            return pltLineData;
        }

        public ModelLineData getPstLineData()
        {
            return pstLineData;
        }

        public ModelLineData getFkLineData()
        {
            return fkLineData;
        }

        public ModelLineData getFhlLineData()
        {
            return fhlLineData;
        }

        public ModelLineData getKwhforwLineData()
        {
            return kwhforwLineData;
        }

        /// <summary>
        /// Setters store the reference directly and are the only members here that fill
        /// kwhforwLineData and kWhrevLineData; a later setModelLineData call may overwrite power
        /// slots set this way.
        /// </summary>
        public void setKwhforwLineData(ModelLineData kwhforwLineData)
        {
            this.kwhforwLineData = kwhforwLineData;
        }

        public ModelLineData getkWhrevLineData()
        {
            return kWhrevLineData;
        }

        public void setkWhrevLineData(ModelLineData kWhrevLineData)
        {
            this.kWhrevLineData = kWhrevLineData;
        }

        public ModelLineData getkWLineData()
        {
            return kWLineData;
        }

        public void setkWLineData(ModelLineData kWLineData)
        {
            this.kWLineData = kWLineData;
        }

        public ModelLineData getkVALineData()
        {
            return kVALineData;
        }

        public void setkVALineData(ModelLineData kVALineData)
        {
            this.kVALineData = kVALineData;
        }

        public ModelLineData getKvarLineData()
        {
            return kvarLineData;
        }

        public void setKvarLineData(ModelLineData kvarLineData)
        {
            this.kvarLineData = kvarLineData;
        }

        public ModelLineData getkVAHarmLineData()
        {
            return kVAHarmLineData;
        }

        public void setkVAHarmLineData(ModelLineData kVAHarmLineData)
        {
            this.kVAHarmLineData = kVAHarmLineData;
        }

        public ModelLineData getkVAunbLineData()
        {
            return kVAunbLineData;
        }

        public void setkVAunbLineData(ModelLineData kVAunbLineData)
        {
            this.kVAunbLineData = kVAunbLineData;
        }

        public ModelLineData getkWfundLineData()
        {
            return kWfundLineData;
        }

        public void setkWfundLineData(ModelLineData kWfundLineData)
        {
            this.kWfundLineData = kWfundLineData;
        }

        public ModelLineData getkVAfundLineData()
        {
            return kVAfundLineData;
        }

        public void setkVAfundLineData(ModelLineData kVAfundLineData)
        {
            this.kVAfundLineData = kVAfundLineData;
        }

        public ModelLineData getCosLineData()
        {
            return cosLineData;
        }

        public void setCosLineData(ModelLineData cosLineData)
        {
            this.cosLineData = cosLineData;
        }

        public ModelLineData getWfundLineData()
        {
            return WfundLineData;
        }

        public void setWfundLineData(ModelLineData wfundLineData)
        {
            WfundLineData = wfundLineData;
        }

        public ModelLineData getPFLineData()
        {
            return PFLineData;
        }

        public void setPFLineData(ModelLineData PFLineData)
        {
            this.PFLineData = PFLineData;
        }

        /// <summary>
        /// Values are implicit and run 0 to 15 in declaration order, so the prefixes in the names
        /// are not the numeric values; for example EB_Record is 11 and D2_HardVersion is 15.
        /// </summary>
        public enum AllData_valueType
        {
            E0_Voltage_and_current,
            E1_Oscilloscope,
            E2_Power_electric_energy,
            E3_Harmonic,
            E4_Unbalanced,
            E5_Warning,
            E6_Flicker,
            E7_Transient,
            E8_Surge_Suspended,
            E9_Powerline_sending,
            EA_Power_wave,
            EB_Record,
            DA_Oscillograph,
            EC_INTER_Harmonic,
            D1_Calibration,
            D2_HardVersion
        }
    }
}
