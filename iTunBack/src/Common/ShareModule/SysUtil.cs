/*
 * Stores application settings in an INI store with both key names and values scrambled by a
 * reversible, key-driven character transform, and exposes Facebook and Twitter sharing switches on
 * top of it. The read and write paths first fetch a plain code key from the System section;
 * without that key, reads give an empty string and writes do nothing. EncryStr XORs the text with
 * the key and a length trailer, reverses key-sized runs, and emits hex, and DecryStr undoes these
 * steps in reverse order. Because encryption is deterministic, encrypting an ident name again on
 * read finds the entry written earlier. A separate helper opens a URL in the registered default
 * browser.
 */
using System;
using System.Text;
using WUL.Core;
using WUL.Core.Net;
using System.Security.Cryptography;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using MiroLio;

namespace iTunBack.Common.ShareModule
{
    /// <summary>
    /// Flags, so All combines both bits and GetShareType can clear each bit on its own.
    /// </summary>
    [Flags]
    public enum ShareType
    {
        None = 0,
        FaceBook = 1,
        Twitter = 2,
        All = FaceBook | Twitter
    }

   #region SysUtil

	public static class SysUtil
    {
        #region consts
        /// <summary>
        /// StrSystemSec together with StrCodeKey2Ident locates the plain code key, and the share
        /// switches are stored encrypted under this same section.
        /// </summary>
        public const string StrSystemSec = "System";
        public const string StrCodeKey2Ident = "CodeKey2";
        public const string StrTokens = "Tokens";
        public const string StrFacebookAccessToken = "FacebookAccessToken";
        public const string StrFacebookWallPhotosAlbumId = "WallPhotosAlbumId";
        public const string StrTwitterToken = "TwitterToken";
        public const string StrTwitterSecret = "TwitterSecret";
        public const string StrShareFaceBook = "ShareFaceBook";
        public const string StrShareTwitter = "ShareTwitter";
        /// <summary>
        /// TrialNumber is the modulus for run lengths in the scramble, so each reversed run spans 0
        /// to 9 characters.
        /// </summary>
        public const int TrialNumber = 10;
        public const int AddedNumber = 5;
        #endregion consts

        /// <summary>
        /// One shared store handles every read and write in this class, including the plain code
        /// key lookup.
        /// </summary>
        public static IniConfig iniConfig = new IniConfig();

        public static byte Ord(char c)
        {
            // Convert.ToByte throws OverflowException for characters above 255, so any text or key
            // passed through the cipher must stay in that range.
            return Convert.ToByte(c);
        }

        public static char Chr(byte b)
        {
            return Convert.ToChar(b);
        }

        /// <summary>
        /// An absent entry reads as "", and DecryStr turns that back into "".
        /// </summary>
        public static string ReadSystemEncryptStr2(string sectionName, string identName)
        {
            string codeKey = GetAppCodeKey();
            if (codeKey != null)
            {
                // EncryStr is deterministic, so encrypting the ident name with the same key
                // reproduces the INI key that WriteSystemEncryptStr2 stored.
                string sIdentName = EncryStr(identName, codeKey);
                return DecryStr(iniConfig.ReadString(sectionName, sIdentName, ""), codeKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// When no code key is stored, the value is dropped without any signal to the caller.
        /// </summary>
        public static void WriteSystemEncryptStr2(string sectionName, string identName, string val)
        {
            string codeKey = GetAppCodeKey();
            if (codeKey != null)
            {
                string strident = EncryStr(identName, codeKey);
                string stridentval = EncryStr(val, codeKey);

                iniConfig.WriteString(sectionName, strident, stridentval);
            }
        }

        #region Private Functions

        private static string GetAppCodeKey()
        {
            // The null default lets the callers tell a missing key apart from an empty one.
            return iniConfig.ReadString(StrSystemSec, StrCodeKey2Ident, null);
        }

        /// <summary>
        /// Reverses the first nSize characters in place; for example, "abcd" with nSize 3 becomes
        /// "cbad". Lengths below 2 leave the text unchanged, which covers the zero-length runs the
        /// cipher can produce.
        /// </summary>
        private static void ExchangeStr(ref StringBuilder source, int nSize)
        {
            if (nSize < 2) return;
            char t;
            for (int i = 0; i <= nSize / 2 - 1; i++)
            {
                t = source[i];
                source[i] = source[nSize - 1 - i];
                source[nSize - 1 - i] = t;
            }
        }

        private static char[] HEX_CHARS = 
            new char[]	{'0', '1', '2', '3', '4', '5', '6', '7',
						'8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };

        /// <summary>
        /// Emits two uppercase hex digits per byte from first to last inclusive, and puts the
        /// separator before every byte whose index is above zero.
        /// </summary>
        private static string ByteToHex(byte[] buf, int first, int last, object separator)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = first; i <= last; i++)
            {
                if (i > 0 && separator != null)
                    sb.Append(separator);
                sb.Append(HEX_CHARS[buf[i] >> 4])
                   .Append(HEX_CHARS[buf[i] & 0x0F]);
            }
            return sb.ToString();
        }

        private static string ByteToHex(byte[] buf)
        {
            return ByteToHex(buf, 0, buf.Length - 1, null);
        }

        private static string ByteToHex(byte b)
        {
            return string.Format("{0}{1}", HEX_CHARS[b >> 4], HEX_CHARS[b & 0x0F]);
        }

        /// <summary>
        /// Reverses the hex encoding: each digit pair becomes one char with a code from 0 to 255.
        /// An odd trailing digit is ignored because the length is halved with integer division.
        /// </summary>
        private static string StringToHexByte(string srcString)
        {
            int size = srcString.Length / 2;
            StringBuilder sb = new StringBuilder(size);
            sb.Length = size;

            for (int i = 0; i < sb.Length; ++i)
            {
                string bytestring = srcString.Substring(i * 2, 2);
                sb[i] = Convert.ToChar(Convert.ToByte(bytestring, 16));
            }

            return sb.ToString();
        }

        /// <summary>
        /// The output covers max(source, key) + 1 bytes: data bytes that cycle through the source,
        /// then a trailer that holds the length difference. For a 2-char source and a 3-char key, j
        /// is 4, the three data bytes carry a, b, a, and the trailer starts as 255, which is −1
        /// wrapped.
        /// </summary>
        private static string EncryStr(string source, string key)
        {
            if (source == "")
                return "";

            int srLength = source.Length;
            int kyLength = key.Length;
            int allLength;
            if (srLength > kyLength)
                allLength = 2 * (srLength + 1) + 1;
            else
                allLength = 2 * (kyLength + 1) + 1;

            StringBuilder result = new StringBuilder(allLength);
            int j = allLength / 2;
            StringBuilder bLeft = new StringBuilder(j);
            StringBuilder bTemp = new StringBuilder(j);
            bLeft.Length = j;
            bTemp.Length = j;
            result.Length = allLength;

            // A negative difference wraps into a byte by adding 256, so DecryStr can recover it as
            // a signed value.
            if (srLength - kyLength >= 0)
                bLeft[j - 1] = Convert.ToChar(srLength - kyLength);
            else
                bLeft[j - 1] = Chr(Convert.ToByte(srLength - kyLength + 256));

            int i;
            // XORing the trailer with every key char makes it depend on the whole key, and it is
            // then mixed into each data byte below.
            for (i = 0; i <= kyLength - 1; i++)
            {
                bLeft[j - 1] = Chr(Convert.ToByte(Ord(bLeft[j - 1]) ^ Ord(key[i])));
            }

            for (i = 0; i <= j - 2; i++) /* Write bytes */
            {
                bLeft[i] = Chr(Convert.ToByte(Ord(source[i % srLength])
                                              ^ Ord(key[i % kyLength])
                                              ^ Ord(bLeft[j - 1])));
            }

            int currentLength = 0;
            int keyIndex = 0;
            // Splits the data bytes, but not the trailer, into runs whose lengths come from
            // successive key chars mod TrialNumber, and reverses each run; the last run is clipped
            // to the bytes that remain. DecryStr repeats the same split, so a second reversal
            // restores the order.
            while (currentLength < j - 1)
            {
                int l = Ord(key[keyIndex % kyLength]) % TrialNumber;
                if (currentLength + l > j - 1)
                    l = j - 1 - currentLength;
                bTemp = new StringBuilder(bLeft.ToString().Substring(currentLength, l));
                ExchangeStr(ref bTemp, l);
                for (int k = 0; k <= l - 1; k++) bLeft[currentLength + k] = bTemp[k];
                currentLength = currentLength + l;
                keyIndex++;
            }

            // Each byte becomes two hex digits; result was sized 2j+1, so only its first 2j
            // positions are written here.
            for (i = 0; i <= j - 1; i++)
            {
                bTemp = new StringBuilder(ByteToHex(Ord(bLeft[i])));
                result[2 * i] = bTemp[0];
                result[2 * i + 1] = bTemp[1];
            }

            return result.ToString();
        }

        /// <summary>
        /// Expects the hex that EncryStr produced with the same key; an empty or single-digit input
        /// returns "" before the key is touched.
        /// </summary>
        private static string DecryStr(string source, string key)
        {
            int srLength = source.Length;
            int kyLength = key.Length;
            int srvLength = srLength / 2;
            StringBuilder bSour = new StringBuilder(StringToHexByte(source));
            StringBuilder bTemp = new StringBuilder(srvLength);

            bTemp.Length = srvLength;
            if (srvLength <= 0)
            {
                return "";
            }

            int currentLength = 0;
            int keyIndex = 0;
            int l, i;
            // Walks the same run lengths as EncryStr, so each reversal undoes its counterpart,
            // while the trailer at srvLength − 1 stays in place.
            while (currentLength < srvLength - 1)
            {
                l = Ord(key[keyIndex % kyLength]) % TrialNumber;
                if (currentLength + l > srvLength - 1)
                {
                    l = srvLength - currentLength - 1;
                    bTemp = new StringBuilder(bSour.ToString().Substring(currentLength, l));
                    ExchangeStr(ref bTemp, l);
                    for (i = 0; i <= l - 1; i++) bSour[currentLength + i] = bTemp[i];
                }
                else
                {
                    bTemp = new StringBuilder(bSour.ToString().Substring(currentLength, l));
                    ExchangeStr(ref bTemp, l);
                    for (i = 0; i <= l - 1; i++) bSour[currentLength + i] = bTemp[i];
                }
                currentLength = currentLength + l;
                keyIndex++;
            }

            // Removing the key from the trailer gives the stored length difference. The sbyte cast
            // turns 255 back into −1, and adding the key length gives the source length, which is
            // 2 in the EncryStr example.
            int LL = Ord(bSour[srvLength - 1]);
            for (i = 0; i <= kyLength - 1; i++)
                LL = LL ^ Ord(key[i]);
            LL = (sbyte)LL + kyLength;

            int allLength;
            // The buffer must hold the srvLength − 1 decoded bytes before it is cut down to the
            // source length.
            if (srvLength > LL)
                allLength = srvLength;
            else
                allLength = LL;

            StringBuilder result = new StringBuilder(allLength);
            result.Length = allLength;
            for (i = 0; i <= srvLength - 2; i++)
                result[i] = Chr(Convert.ToByte(Ord(bSour[i])
                                               ^ Ord(key[i % kyLength])
                                               ^ Ord(bSour[srvLength - 1])));

            // Truncating drops the repeated source chars that padded the data up to the key
            // length.
            result.Length = LL;

            return result.ToString();
        }
        #endregion Private Functions
		
		#region Share

		/// <summary>
		/// Starts from All and clears a network only when its stored value is present and is not
		/// "true" in any letter case, so a missing entry keeps sharing on.
		/// </summary>
		public static ShareType GetShareType()
		{
			ShareType type = ShareType.All;
			string share = ReadSystemEncryptStr2(StrSystemSec, StrShareFaceBook);
			if (share != "" && share.ToLower() != "true")
			{
				type = type & ~ShareType.FaceBook;
			}
			share = ReadSystemEncryptStr2(StrSystemSec, StrShareTwitter);
			if (share != "" && share.ToLower() != "true")
			{
				type = type & ~ShareType.Twitter;
			}
			return type;
		}

		public static void SetShare(ShareType shareType, bool share)
		{
			// Only FaceBook, Twitter and All are handled; None or any other combination writes
			// nothing.
			switch (shareType)
			{
				case ShareType.FaceBook:
					if (share)
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareFaceBook, "true");
					}
					else
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareFaceBook, "false");
					}
					break;
				case ShareType.Twitter:
					if (share)
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareTwitter, "true");
					}
					else
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareTwitter, "false");
					}
					break;
				case ShareType.All:
					if (share)
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareFaceBook, "true");
						WriteSystemEncryptStr2(StrSystemSec, StrShareTwitter, "true");
					}
					else
					{
						WriteSystemEncryptStr2(StrSystemSec, StrShareFaceBook, "false");
						WriteSystemEncryptStr2(StrSystemSec, StrShareTwitter, "false");
					}
					break;
			}

		}
		#endregion Share
		/// <summary>
		///  在默认浏览器中打开链接
		///  如果需要打开一个HTML文件还是调用Process.Start方法吧
		/// </summary>
		/// <param name="url">连接地址</param>
		/// <param name="openInNewWindow">是否新开一个浏览器窗口</param>
		public static Boolean OpenUrl(String url, Boolean openInNewWindow)
		{
			try
			{
				//从注册表中读出默认浏览器的可执行文件路径  
				string KeyPath = @"http\shell\open\command";
				string defaultBrowser;
				using (RegistryKey browserKey = Registry.ClassesRoot.OpenSubKey(KeyPath, false))
					defaultBrowser = ((string)browserKey.GetValue(null, null)).Split('"')[1];
				// Both branches start the same executable with the URL as its argument; the first
				// uses an explicit Process object and disposes it after the start.
				if (openInNewWindow)
				{
					using (System.Diagnostics.Process proc = new System.Diagnostics.Process())
					{
						proc.StartInfo.FileName = defaultBrowser;
						proc.StartInfo.Arguments = url;
						proc.Start();
					}
				}
				else
				{
					System.Diagnostics.Process.Start(defaultBrowser, url);
				}

			}
			catch
			{
				//处理文件名为无效的URL异常,试着用Process直接打开  
				try
				{
					// Passing the URL alone leaves the choice of handler to the shell; the method
					// returns true unless both attempts throw.
					System.Diagnostics.Process.Start(url);
				}
				catch
				{
					return false;
				}
			}
			return true;
		}

    }

	#endregion
}
