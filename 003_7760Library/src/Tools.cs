/*
 * Static helpers that turn instrument bytes into display text. returnDataBy4bytes reads a 24-bit
 * big-endian magnitude and a scale code, divides by the power of ten that code selects, multiplies
 * by an optional factor and formats through formatByScale. NewFucName and getEBLineName map codes
 * to labels, and the two GetMultiple overloads return 1000 for a fixed set of byte codes or label
 * strings and 1 otherwise. Nothing here holds state, so the methods can be called in any order.
 */
using System.Collections.Generic;

namespace _7760Library
{
    public static class Tools
    {
        /// <summary>
        /// Needs at least four bytes. Two marker patterns in the first three bytes return fixed
        /// strings before any arithmetic; otherwise the result is the number from bytes 0 to 2, in
        /// 0 to 16777215, times Multiple, divided by the code's divisor. Example: bytes 0x00 0x30
        /// 0x39 with code 2 give 12345 / 100 = 123.45, printed "123.45".
        /// </summary>
        public static string returnDataBy4bytes(byte[] bb, double Multiple = 1.0)
        {
            // Both marker checks run before the scale byte is read, so they win whatever bb[3]
            // holds.
            if (bb[0] == 254 && bb[1] == 238 && bb[2] == 238)
            {
                return "- - -";
            }

            if (bb[0] == 240 && bb[1] == 0 && bb[2] == 0)
            {
                return "";
            }

            // Bytes are unsigned, so this magnitude is never negative; a minus sign comes only
            // from the negative divisors of codes 129 to 131 or from a negative Multiple.
            int num = ((bb[0] & 0xFF) << 16) | ((bb[1] & 0xFF) << 8) | (bb[2] & 0xFF);
            int num2 = 0xFF & bb[3];
            double num3 = 1.0;
            switch (num2)
            {
                // A zero magnitude returns fixed text with the code's decimal count and skips the
                // multiply, so Multiple has no effect on zero.
                case 0:
                    if (num == 0)
                    {
                        return "0";
                    }

                    break;
                case 1:
                    num3 = 10.0;
                    if (num == 0)
                    {
                        return "0.0";
                    }

                    break;
                case 2:
                    num3 = 100.0;
                    if (num == 0)
                    {
                        return "0.00";
                    }

                    break;
                case 3:
                    num3 = 1000.0;
                    if (num == 0)
                    {
                        return "0.000";
                    }

                    break;
                // Codes 18 and 34 divide by 100, and formatByScale prints them with three
                // decimals, so 12345 becomes "123.450".
                case 18:
                    num3 = 100.0;
                    if (num == 0)
                    {
                        return "0.00";
                    }

                    break;
                case 34:
                    num3 = 100.0;
                    if (num == 0)
                    {
                        return "0.00";
                    }

                    break;
                // Negative divisors flip the sign: 12345 with code 130 gives -123.45, printed
                // "-123.45".
                case 129:
                    num3 = -10.0;
                    if (num == 0)
                    {
                        return "-0.0";
                    }

                    break;
                case 130:
                    num3 = -100.0;
                    if (num == 0)
                    {
                        return "-0.00";
                    }

                    break;
                case 131:
                    num3 = -1000.0;
                    if (num == 0)
                    {
                        return "-0.000";
                    }

                    break;
            }

            // Scale codes outside the switch keep divisor 1 and then get an empty string from
            // formatByScale.
            double value = (double)num * Multiple / num3;
            string result = formatByScale(num2, value);
            return result;
        }

        /// <summary>
        /// The decimal count follows the code, not the value: codes 0 to 3 give F0 to F3, 18, 34
        /// and 131 give F3, 129 gives F1 and 130 F2, rounding with the current culture's separator.
        /// Any other code leaves the result empty.
        /// </summary>
        public static string formatByScale(int nums, double value)
        {
            string result = "";
            switch (nums)
            {
                case 0:
                    result = value.ToString("F0");
                    break;
                case 1:
                    result = value.ToString("F1");
                    break;
                case 2:
                    result = value.ToString("F2");
                    break;
                case 3:
                    result = value.ToString("F3");
                    break;
                case 18:
                    result = value.ToString("F3");
                    break;
                case 34:
                    result = value.ToString("F3");
                    break;
                case 129:
                    result = value.ToString("F1");
                    break;
                case 130:
                    result = value.ToString("F2");
                    break;
                case 131:
                    result = value.ToString("F3");
                    break;
            }

            return result;
        }

        /// <summary>
        /// Maps a code to a label, used by the decoder for row names. Unlisted codes, such as 0,
        /// 15, 46, 47 and 90 to 95, return an empty string, and so does code 62.
        /// </summary>
        public static string NewFucName(byte bb)
        {
            int num = 0xFF & bb;
            string result = "";
            switch (num)
            {
                case 1:
                    return "KVAfund";
                case 2:
                    return "Kwh";
                case 3:
                    return "KvAh";
                case 4:
                    return "Kvarh";
                case 5:
                    return "Kwh forw";
                case 6:
                    return "Kwh rev";
                case 7:
                    return "VRMS";
                case 8:
                    return "ARMS";
                case 9:
                    return "COSø";
                case 10:
                    return "PLK";
                case 11:
                    return "W Found";
                case 12:
                    return "kVA Unb";
                case 13:
                    return "K-factor";
                case 14:
                    return "Ad";
                case 16:
                    return "KW";
                case 17:
                    return "KVA";
                case 18:
                    return "Kvar";
                case 19:
                    return "PF";
                case 20:
                    return "KVAunb";
                case 21:
                    return "Unbal(%)";
                case 22:
                    return "Vfund";
                case 23:
                    return "ØV(°)";
                case 24:
                    return "Afund";
                case 25:
                    return "ØA(°)";
                case 26:
                    return "KWout----";
                case 27:
                    return "Δ";
                case 28:
                    return "Aout";
                case 29:
                    return "Sig 1%";
                case 30:
                    return "V3s 1";
                case 31:
                    return "Sig 2%";
                case 32:
                    return "VRMS1/2";
                case 33:
                    return "30WYE(Y)";
                case 34:
                    return "KW fund";
                case 35:
                    return "KVA fund";
                // Codes 17 and 36 both give "KVA", 32 and 43 both "VRMS1/2", 48 and 79 both "Kwh
                // harm", so a label does not identify a single code.
                case 36:
                    return "KVA";
                case 37:
                    return "KVA Harm";
                case 38:
                    return "KVA forw";
                case 39:
                    return "ØW(°)";
                case 40:
                    return "Vd";
                case 41:
                    return "Ufund";
                case 42:
                    return "ØU(°)";
                case 43:
                    return "VRMS1/2";
                case 44:
                    return "V3S2";
                case 45:
                    return "Ø";
                case 48:
                    return "Kwh harm";
                case 49:
                    return "Pinst";
                case 50:
                    return "Pst(1min)";
                case 51:
                    return "Pst";
                case 52:
                    return "Plt";
                case 53:
                    return "ARMS1/2";
                case 54:
                    return "RMS";
                case 55:
                    return "Peak+";
                case 56:
                    return "Peak-";
                case 57:
                    return "MAX";
                case 58:
                    return "Kwh An";
                case 59:
                    return "Kwh tot";
                case 60:
                    return "Hz";
                case 61:
                    return "Y";
                case 62:
                    return "";
                case 63:
                    return "THD%f";
                case 64:
                    return "MIN";
                case 65:
                    return "CF";
                case 66:
                    return "FHL";
                case 67:
                    return "FK";
                case 68:
                    return "THD%r";
                case 69:
                    return "DC";
                case 70:
                    return "Kw An";
                case 71:
                    return "Kw tot";
                case 72:
                    return "Kwh R";
                case 73:
                    return "Kwh var";
                case 74:
                    return "Vmod";
                case 75:
                    return "KW A";
                case 76:
                    return "Kw var";
                case 77:
                    return "Kw unb";
                case 78:
                    return "Kw harm";
                case 79:
                    return "Kwh harm";
                // Harmonic labels come in runs of ten that start every 16 codes: 80 to 89 give H1
                // to H10, 96 to 105 H11 to H20, and so on up to 144 to 153 for H41 to H50; codes
                // between the runs return empty.
                case 80:
                    return "H1%f";
                case 81:
                    return "H2%f";
                case 82:
                    return "H3%f";
                case 83:
                    return "H4%f";
                case 84:
                    return "H5%f";
                case 85:
                    return "H6%f";
                case 86:
                    return "H7%f";
                case 87:
                    return "H8%f";
                case 88:
                    return "H9%f";
                case 89:
                    return "H10%f";
                case 96:
                    return "H11%f";
                case 97:
                    return "H12%f";
                case 98:
                    return "H13%f";
                case 99:
                    return "H14%f";
                case 100:
                    return "H15%f";
                case 101:
                    return "H16%f";
                case 102:
                    return "H17%f";
                case 103:
                    return "H18%f";
                case 104:
                    return "H19%f";
                case 105:
                    return "H20%f";
                case 112:
                    return "H21%f";
                case 113:
                    return "H22%f";
                case 114:
                    return "H23%f";
                case 115:
                    return "H24%f";
                case 116:
                    return "H25%f";
                case 117:
                    return "H26%f";
                case 118:
                    return "H27%f";
                case 119:
                    return "H28%f";
                case 120:
                    return "H29%f";
                case 121:
                    return "H30%f";
                case 128:
                    return "H31%f";
                case 129:
                    return "H32%f";
                case 130:
                    return "H33%f";
                case 131:
                    return "H34%f";
                case 132:
                    return "H35%f";
                case 133:
                    return "H36%f";
                case 134:
                    return "H37%f";
                case 135:
                    return "H38%f";
                case 136:
                    return "H39%f";
                case 137:
                    return "H40%f";
                case 144:
                    return "H41%f";
                case 145:
                    return "H42%f";
                case 146:
                    return "H43%f";
                case 147:
                    return "H44%f";
                case 148:
                    return "H45%f";
                case 149:
                    return "H46%f";
                case 150:
                    return "H47%f";
                case 151:
                    return "H48%f";
                case 152:
                    return "H49%f";
                case 153:
                    return "H50%f";
            }

            return result;
        }

        /// <summary>
        /// Returns a new list each call. Codes 3 and 19, 4 and 20, 5 and 21, 6 and 22, 7 and 23
        /// share a list, and any other code, e.g. 8, gives an empty list. Lengths are 15 for 0, 4
        /// for 1, 1 for 2, 54 for 3 and 4, 5 for 5, 9 for 6 and 6 for 7.
        /// </summary>
        public static List<string> getEBLineName(byte bytes)
        {
            List<string> list = new List<string>();
            switch (bytes)
            {
                case 0:
                    list.Add("Urms");
                    list.Add("Udc");
                    list.Add("Upeak+");
                    list.Add("Upeak-");
                    list.Add("Vrms");
                    list.Add("Vdc");
                    list.Add("Vpeak+");
                    list.Add("Vpeak-");
                    list.Add("Arms");
                    list.Add("Adc");
                    list.Add("Apeak+");
                    list.Add("Apeak-");
                    list.Add("Ucf");
                    list.Add("Vcf");
                    list.Add("Acf");
                    break;
                case 1:
                    list.Add("Pst(1min)");
                    list.Add("Pst");
                    list.Add("Plt");
                    list.Add("Pinst");
                    break;
                case 2:
                    list.Add("Hz");
                    break;
                case 3:
                case 19:
                    list.Add("Vfund");
                    list.Add("THD%f");
                    list.Add("THD%r");
                    list.Add("Volt DC");
                    // j runs 1 to 50, so this appends H1 to H50 after the four leading labels.
                    for (int j = 1; j < 51; j++)
                    {
                        string item2 = "H" + j;
                        list.Add(item2);
                    }

                    break;
                case 4:
                case 20:
                    list.Add("Afund");
                    list.Add("THD%f");
                    list.Add("THD%r");
                    list.Add("Amp DC");
                    for (int i = 1; i < 51; i++)
                    {
                        string item = "H" + i;
                        list.Add(item);
                    }

                    break;
                case 5:
                case 21:
                    list.Add("Unbal(%)");
                    list.Add("Vneg");
                    list.Add("Vzero");
                    list.Add("Aneg");
                    list.Add("Azero");
                    break;
                case 6:
                case 22:
                    list.Add("Kw");
                    list.Add("Kva unb");
                    list.Add("Kva");
                    list.Add("Kw fund");
                    list.Add("Kvar");
                    list.Add("Kva fund");
                    list.Add("Kva harm");
                    list.Add("PF");
                    list.Add("Cos");
                    break;
                case 7:
                case 23:
                    list.Add("Kvah");
                    list.Add("Kvarh");
                    list.Add("Kva");
                    list.Add("Kwh forw");
                    list.Add("Kwh rev");
                    list.Add("Kwh");
                    break;
            }

            return list;
        }

        /// <summary>
        /// Returns 1000 for the 28 listed codes and 1 for every other; for example code 16,
        /// labelled "KW" by NewFucName, gives 1000, while code 60, labelled "Hz", gives 1.
        /// </summary>
        public static double GetMultiple(byte flag)
        {
            double result = 1.0;
            switch (flag)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 12:
                case 16:
                case 17:
                case 18:
                case 20:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 48:
                case 58:
                case 59:
                case 70:
                case 71:
                case 72:
                case 73:
                case 75:
                case 76:
                case 77:
                case 78:
                case 79:
                    result = 1000.0;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Matches exact, case-sensitive strings: every label in getEBLineName's lists for codes 6
        /// and 7 except "PF" and "Cos". A label with different casing, such as NewFucName's "KW",
        /// and a null string fall to the default of 1, while NewFucName labels that match exactly,
        /// such as "Kwh forw", give 1000.
        /// </summary>
        public static double GetMultiple(string flag)
        {
            double result = 1.0;
            switch (flag)
            {
                case "Kw":
                case "Kva unb":
                case "Kva":
                case "Kw fund":
                case "Kvar":
                case "Kva fund":
                case "Kva harm":
                case "Kvah":
                case "Kvarh":
                case "Kwh forw":
                case "Kwh rev":
                case "Kwh":
                    result = 1000.0;
                    break;
            }

            return result;
        }
    }
}
