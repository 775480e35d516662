namespace XERP
{
    /// <summary>
    /// Conversions for the compact date digits (yyyyMMddHHmmss) that the date pickers keep.
    /// </summary>
    public static class CFL
    {
        public enum DCType { New_Format, D_HHMM, D_HHMMSS, FULL }

        /// <summary>
        /// The number the digits give, or 0 for text that is no number.
        /// </summary>
        public static int Toi(string strValue)
        {
            int nValue;
            return int.TryParse(strValue, out nValue) ? nValue : 0;
        }

        /// <summary>
        /// Compact digits to the display form: "yyyy/MM/dd", then " HH:mm" and ":ss" as the type
        /// asks. Anything shorter than a date is returned unchanged.
        /// </summary>
        public static string DateConvert(string strDate, DCType type)
        {
            if (strDate.Length < 8)
                return strDate;
            string strResult = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2);
            if (type == DCType.New_Format)
                return strResult;
            strResult += " " + strDate.Substring(8, 2) + ":" + strDate.Substring(10, 2);
            if (type == DCType.D_HHMM)
                return strResult;
            return strResult + ":" + strDate.Substring(12, 2);
        }
    }
}
