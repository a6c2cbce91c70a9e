/*
 * Appends an English ordinal suffix ("st", "nd", "rd" or "th") to a whole number given as text.
 */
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
            string suffix;
            string lastDigits;
            // Single-character input takes the else branch, because reading the last two
            // characters needs at least two.
            if (number.Length > 1)
            {
                lastDigits = number.Substring(number.Length - 2, 2);
                if (lastDigits == "11" || lastDigits == "12" || lastDigits == "13")
                {
                    suffix = "th";
                }
                else
                {
                    // When the last two characters are not 11, 12 or 13, only the last digit
                    // decides: "21" gives "21st" and "103" gives "103rd".
                    lastDigits = number.Substring(number.Length - 1, 1);
                    switch (lastDigits)
                    {
                        case "1":
                            suffix = "st";
                            break;
                        case "2":
                            suffix = "nd";
                            break;
                        case "3":
                            suffix = "rd";
                            break;
                        default:
                            suffix = "th";
                            break;
                    }
                }
            }
            else
            {
                // "0" and "4" through "9" fall to the default and get "th", as in "0th".
                switch (number)
                {
                    case "1":
                        suffix = "st";
                        break;
                    case "2":
                        suffix = "nd";
                        break;
                    case "3":
                        suffix = "rd";
                        break;
                    default:
                        suffix = "th";
                        break;
                }
            }
            return number + suffix;
        }
    }
}
