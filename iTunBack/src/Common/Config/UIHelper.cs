/*
 * Static helpers for a Windows Forms UI: formatting seconds and byte counts for display, picking a
 * non-clashing "(n)" file name, building letterboxed or shrunk thumbnails with GDI+, cleaning
 * strings for use as file names or titles, deleting a directory tree, opening a URL through the
 * shell, and converting between half-width and full-width characters. Most methods stand alone;
 * ThumbnailImageLoadFromPicture loads a copy through ImageLoadFromPicture, passes it to
 * MakeThumbnail and then disposes that intermediate copy itself. No static state is written, so
 * the methods work only on their arguments and the file system.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace iTunBack.Common.Config
{
    public class UIHelper
    {
        private static UserControl windows = new UserControl();

        public const int MINIHEIGHT = 180;

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Splits a second count into hours, minutes and seconds, truncating fractions. For
        /// example, 3725.9 gives hour 1, then 125.9 / 60 gives minute 2, and 125.9 % 60 gives
        /// second 5, so the result is "01:02:05". Hours above 99 print more than two digits.
        /// </summary>
        public static string GetDisplayTimeString(double second)
        {
            int hour = (int)(second / 60.0 / 60.0);
            int min = (int)((second % 3600) / 60.0);
            int sec = (int)((second % 3600) % 60.0);

            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }

        /// <summary>
        /// Divides by powers of 1024 and picks the largest unit the value strictly exceeds, using
        /// fewer decimals for smaller units. For example, 3,145,728 is above 1024², so it prints
        /// "3.0MB", while exactly 1024 stays "1024B".
        /// </summary>
        public static string GetOutPutSizeString(double len)
        {
            string size;
            if (len < double.MinValue) {
                size = "0";
            } else if (len > 1024.0 * 1024.0 * 1024.0 * 1024.0) {
                size = string.Format("{0:f3}TB", len / 1024.0 / 1024.0 / 1024.0 / 1024.0);
            } else if (len > 1024.0 * 1024.0 * 1024.0) {
                size = string.Format("{0:f2}GB", len / 1024.0 / 1024.0 / 1024.0);
            } else if (len > 1024.0 * 1024.0) {
                size = string.Format("{0:f1}MB", len / 1024.0 / 1024.0);
            } else if (len > 1024.0) {
                size = string.Format("{0:f0}KB", len / 1024.0);
            } else {
                size = string.Format("{0:f0}B", len);
            }
            return size;
        }

        /// <summary>
        /// Returns fileName's file name, or a "(n)" variant one above the highest n when fileDirs
        /// already holds the same base name, ignoring extensions. E.g. "a.mp3" against "a.jpg" and
        /// "a(2).mp3" gives "a(3).mp3"; against "a.mp3" alone it gives "a(1).mp3".
        /// </summary>
        public static string GenerateUnitName(string fileName, List<string> fileDirs)
        {
            string unitName;
            string noExName = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            // The group is optional and anchored at the end, so every name matches, and "index"
            // captures only a trailing "(digits)".
            string pattern = @"(\((?<index>\d+?)\))?$";
            Regex reg = new Regex(pattern);
            int maxIndex = 0;

            bool hasBeenAdd = false;
            foreach (string item in fileDirs) {
                string itemNoExName = Path.GetFileNameWithoutExtension(item);
                if (reg.IsMatch(itemNoExName)) {
                    Match mat = reg.Match(itemNoExName);
                    Group group = mat.Groups["index"];
                    // Strips the digits plus the two parentheses to get the base name. For
                    // example, "a(12)" has a 2-character group, so 4 characters go and "a"
                    // remains; when there is no group, nothing is stripped.
                    string baseName = itemNoExName.Substring(0, itemNoExName.Length - (group.Length > 0 ? group.Length + 2 : 0));
                    // string.Equals compares ordinally, so "A" and "a" do not clash. A bare match
                    // without a number still sets the flag, which is why a lone "a" leads to index
                    // 1.
                    if (baseName.Equals(noExName)) {
                        hasBeenAdd = true;
                        string indexstr = group.Value;
                        if (indexstr.Length > 0) {
                            int index = int.Parse(indexstr);
                            if (index > maxIndex) {
                                maxIndex = index;
                            }
                        }
                    }
                }
            }
            if (hasBeenAdd) {
                maxIndex += 1;
                unitName = string.Format("{0}({1}){2}", noExName, maxIndex.ToString(), extension);
            } else {
                // With no clash, the original name is kept with its extension but without any
                // directory part.
                unitName = Path.GetFileName(fileName);
            }
            return unitName;
        }

        /// <summary>
        /// 根据目标大小图片计算图片大小（目标大小仅作为参考之用，保证宽或高之一以此为依据，而另一个大小则根据原图比例来决定）
        /// </summary>
        /// <param name="srcImage"></param>
        /// <param name="thumbnailWidth"></param>
        /// <param name="thumbnailHeight"></param>
        /// <returns></returns>
        public static Image MakeThumbnail(Image srcImage, int thumbnailWidth, int thumbnailHeight)
        {
            // The target size goes to the source's longer side and the other side follows the
            // source ratio. For example, a 400×200 source into 108×108 becomes 108×54.
            int newWidth = thumbnailWidth;
            int newHeight = thumbnailHeight;
            //判断图片长宽比
            if (srcImage.Width >= srcImage.Height)
                newHeight = (int)(newWidth * ((float)srcImage.Height / (float)srcImage.Width));
            else
                newWidth = (int)(newHeight * ((float)srcImage.Width / (float)srcImage.Height));

            //生成缩略图
            Image smallimg = srcImage.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);

            // The canvas always has the full requested size, and whatever the scaled image does
            // not cover stays transparent.
            Image bitmap = new Bitmap(thumbnailWidth, thumbnailHeight);// 画布
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.Transparent);

            // Centres the scaled image, so 108×54 on a 108×108 canvas is drawn at (0, 27).
            Rectangle position = new Rectangle((thumbnailWidth - newWidth) / 2, (thumbnailHeight - newHeight) / 2, newWidth, newHeight);
            g.DrawImage(smallimg, position);
            // The graphics and the intermediate thumbnail are released here, and only the returned
            // canvas belongs to the caller.
            g.Dispose();
            g = null;
            smallimg.Dispose();
            smallimg = null;

            return bitmap;
        }

        /// <summary>
        /// Returns an in-memory copy of the picture, or null when the path is not an existing file.
        /// </summary>
        public static Image ImageLoadFromPicture(string filePath)
        {
            if (File.Exists(filePath))
            {
                // Read through a file stream, which takes the same path forms as File.Exists above;
                // Image.FromFile hands the path to the imaging library as it is. The stream stays
                // open until the copy below is made.
                FileStream stream = File.OpenRead(filePath);
                Image srcImage = Image.FromStream(stream);
                // The Bitmap copy does not depend on the stream, which GDI+ otherwise needs kept
                // open for the life of an image made by FromStream. This lets both the source
                // image and the stream be released.
                Image image = new Bitmap(srcImage);
                srcImage.Dispose();
                srcImage = null;
                stream.Dispose();
                return image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// True when no invalid file-name character occurs, because Split then returns a single
        /// piece. An empty name also passes.
        /// </summary>
        public static bool CheckFileName(string name)
        {
            return name.Split(Path.GetInvalidFileNameChars()).Length <= 1;
        }

        /// <summary>
        /// Replaces each invalid file-name character with "_" and keeps the length, so "a:b?"
        /// becomes "a_b_". A name with nothing to replace is returned as the same instance.
        /// </summary>
        public static string CheckFileNameEx(string name)
        {
            string str = String.Empty;
            //替换非法字符  
            if (name.Split(Path.GetInvalidFileNameChars()).Length > 1) {
                char[] arrChar = Path.GetInvalidFileNameChars();
                for (int i = 0; i < name.Length; i++) {
                    char ch = name[i];
                    bool bIsInvalid = false;
                    for (int j = 0; j < arrChar.Length; j++) {
                        if (ch == arrChar[j]) {
                            bIsInvalid = true;
                            break;
                        }
                    }
                    if (!bIsInvalid)
                        str = str + name[i];
                    else {
                        str += "_";
                    }
                }
                return str;
            }
            return name;
        }

        /// <summary>
        /// Clears the read-only flag and deletes each file, since File.Delete refuses read-only
        /// files. Any other entry is treated as a subdirectory and recursed into before the
        /// directory itself is removed. A missing directory is ignored.
        /// </summary>
        public static void DeleteDir(string dir)
        {
            if (Directory.Exists(dir)) {
                string[] files = Directory.GetFileSystemEntries(dir);
                foreach (string item in files) {
                    if (File.Exists(item)) {
                        FileInfo fileInfo = new FileInfo(item);
                        if (fileInfo.IsReadOnly) {
                            fileInfo.IsReadOnly = false;
                        }
                        File.Delete(item);
                    } else {
                        DeleteDir(item);
                    }
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Hands the URL to the shell through Process.Start so the system's default handler opens
        /// it. Null or empty input does nothing, and any exception is swallowed, so the caller
        /// never learns of a failure.
        /// </summary>
        public static void OpenBrowser(string url)
        {
            if (url != null && url != "")
            {
                try
                {
                    System.Diagnostics.Process.Start(url);
                }

                catch (System.ComponentModel.Win32Exception)
                {
                }
                catch (Exception)
                {
                }
            }
        }

        //过滤媒体标题的不合法字符
        public static string CheckMediaTitle(string ATitle)
        {
            // Drops, rather than replaces, path-reserved characters, CR, LF, tab, U+0001 and
            // square brackets. For example, "a/b [1]" becomes "ab 1".
            string sMediaTitle = "";
            for (int i = 0; i < ATitle.Length; i++)
            {
                if ((ATitle[i] == '/') || (ATitle[i] == '\\') || (ATitle[i] == ':') ||
                    (ATitle[i] == '*') || (ATitle[i] == '"') || (ATitle[i] == '<') ||
                    (ATitle[i] == '>') || (ATitle[i] == '|') || (ATitle[i] == '?') ||
                    (ATitle[i] == '\r') || (ATitle[i] == '\n') || (ATitle[i] == ']') ||
                    (ATitle[i] == '[') || (ATitle[i] == '\t') || (ATitle[i] == '\x0001'))
                    continue;
                sMediaTitle += ATitle[i];
            }
            return sMediaTitle;
        }
        //过滤书籍标题的不合法字符
        public static string CheckBookTitle(string ATitle)
        {
            // Uses the same filter as CheckMediaTitle, except that square brackets are kept.
            string sBookTitle = "";
            for (int i = 0; i < ATitle.Length; i++)
            {
                if ((ATitle[i] == '/') || (ATitle[i] == '\\') || (ATitle[i] == ':') ||
                    (ATitle[i] == '*') || (ATitle[i] == '"') || (ATitle[i] == '<') ||
                    (ATitle[i] == '>') || (ATitle[i] == '|') || (ATitle[i] == '?') ||
                    (ATitle[i] == '\r') || (ATitle[i] == '\n') || (ATitle[i] == '\t') ||
                    (ATitle[i] == '\x0001'))
                    continue;
                sBookTitle += ATitle[i];
            }
            return sBookTitle;
        }

        //按大小比例创建图片
        public static Image ThumbnailImageLoadFromPicture(string filePath)
        {
            // MakeThumbnail draws the loaded copy onto a new 108×108 canvas, so the finally block
            // can dispose the copy after the return value has been built.
            Image image = ImageLoadFromPicture(filePath);
            if (null != image)
            {
                try
                {
                    return MakeThumbnail(image, 108, 108);
                }
                finally
                {
                    image.Dispose();
                    image = null;
                }
            }
            return null;
        }

        /// <summary>
        /// Only shrinks: the longer side is capped at its limit and the other side is scaled with
        /// integer arithmetic, while images already within bounds keep their size. For example,
        /// 800×600 with limits 200×200 gives 200×150. Squares take the height branch. The output is
        /// saved as JPEG at the scaled size, with no padding.
        /// </summary>
        public static void GetThumbnailImage(string SourceFile, string strSavePathFile, int ThumbWidth, int ThumbHeight, string BgColor)
        {
            Image img = Image.FromFile(SourceFile);
            int iNewW, iNewH;
            if (img.Width > img.Height)
            {
                if (img.Width > ThumbWidth)
                {
                    iNewW = ThumbWidth;
                    iNewH = ((img.Height * ThumbWidth) / img.Width);
                }
                else
                {
                    iNewW = img.Width;
                    iNewH = img.Height;
                }
            }
            else
            {
                if (img.Height > ThumbHeight)
                {
                    iNewW = ((img.Width * ThumbHeight) / img.Height);
                    iNewH = ThumbHeight;
                }
                else
                {
                    iNewW = img.Width;
                    iNewH = img.Height;
                }
            }

            Bitmap ReImg = new Bitmap(iNewW, iNewH);
            Graphics g = Graphics.FromImage(ReImg);

            System.Drawing.Color bgColor;
            // A null colour name falls back to white, and any other name is resolved by
            // Color.FromName.
            if (BgColor == null) bgColor = System.Drawing.Color.FromName("white"); else bgColor = System.Drawing.Color.FromName(BgColor);
            g.Clear(bgColor);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(img, new Rectangle(0, 0, iNewW, iNewH), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            try
            {
                ReImg.Save(strSavePathFile, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            finally
            {
                g.Dispose();
                ReImg.Dispose();
                img.Dispose();
                img = null;
            }
        }

        /// <summary>
        /// The full-width forms mirror printable ASCII 33–126 at a fixed offset: 65281 − 33 =
        /// 65248.
        /// </summary>
        private const int DBCMin = 33;	    //半角!
        private const int DBCMax = 126;	    //半角~
        private const int SBCMin = 65281;	//全角！
        private const int SBCMax = 65374;	//全角～
        /// <summary>
        /// Space is mapped on its own because 32 + 65248 does not give the ideographic space 12288.
        /// </summary>
        private const int DBCSpace = 32;	//半角<空格>
        private const int SBCSpace = 12288;	//全角<空格>
        private const int DSBC = 65248;	//全角半角偏移量

        /// <summary>
        /// 半角转全角
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string DBCToSBC(string str)
        {
            //半角转全角：
            char[] c = str.ToCharArray();
            // For example, "A 1" becomes U+FF21, U+3000, U+FF11. Characters outside 32–126 are
            // left as they are.
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == DBCSpace) { c[i] = (char)SBCSpace; }
                else if (c[i] >= DBCMin && c[i] <= DBCMax) { c[i] = (char)(c[i] + DSBC); }
            }
            return new string(c);
        }
        /// <summary>
        /// 全角转半角的函数
        /// </summary>
        /// <param name="input">任意字符串</param>
        /// <returns>半角字符串</returns>
        public static string SBCToDBC(string input)
        {
            //全角转半角：
            char[] c = input.ToCharArray();
            // Reverses DBCToSBC. Characters outside 65281–65374, other than the ideographic space,
            // pass through unchanged.
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == SBCSpace) { c[i] = (char)DBCSpace; }
                else if (c[i] >= SBCMin && c[i] <= SBCMax) { c[i] = (char)(c[i] - DSBC); }
            }
            return new string(c);
        }
    }
}
