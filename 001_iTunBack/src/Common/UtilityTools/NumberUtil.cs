namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 数字处理工具
    /// </summary>
    public class NumberUtil
    {

        /// <summary>
        /// Gives 11, 12 and 13 "th" through the last two digits, so "112" gives "112th" and "22"
        /// gives "22nd". The text is not checked to be a number, and null or empty input returns
        /// null.
        /// </summary>
        public static string NumToOrdinal(string number)
        {

            if (string.IsNullOrEmpty(number))
                return null;
            string or;
            string hun;
            if (number.Length > 1)
            {
                hun = number.Substring(number.Length - 2, 2);
                if (hun == "11" || hun == "12" || hun == "13")
                {
                    or = "th";
                }
                else
                {
                    hun = number.Substring(number.Length - 1, 1);
                    switch (hun)
                    {
                        case "1":
                            or = "st";
                            break;
                        case "2":
                            or = "nd";
                            break;
                        case "3":
                            or = "rd";
                            break;
                        default:
                            or = "th";
                            break;
                    }
                }
            }
            else
            {
                switch (number)
                {
                    case "1":
                        or = "st";
                        break;
                    case "2":
                        or = "nd";
                        break;
                    case "3":
                        or = "rd";
                        break;
                    default:
                        or = "th";
                        break;
                }
            }
            return number + or;
        }
    }
}
