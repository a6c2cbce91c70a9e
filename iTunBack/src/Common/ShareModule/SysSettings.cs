/*
 * Exposes stored social-network tokens and an album id as static properties. Each get and set goes
 * straight to SysUtil's encrypted read or write under the "Tokens" section, and nothing is held in
 * memory between calls.
 */
using iTunBack.Common.Config;

namespace iTunBack.Common.ShareModule
{
    public static class SysSettings
    {

        #region token

        public static string FacebookAccessToken
        {
            get
            {
                return SysUtil.ReadSystemEncryptStr2("Tokens", "FacebookAccessToken");
            }
            set
            {
                SysUtil.WriteSystemEncryptStr2("Tokens", "FacebookAccessToken", value);
            }
        }

        /// <summary>
        /// The stored key is "WallPhotosAlbumId", without the Facebook prefix, and renaming it
        /// would stop values already saved from being found.
        /// </summary>
        public static string FacebookWallPhotosAlbumId
        {
            get
            {
                return SysUtil.ReadSystemEncryptStr2("Tokens", "WallPhotosAlbumId");
            }
            set
            {
                SysUtil.WriteSystemEncryptStr2("Tokens", "WallPhotosAlbumId", value);
            }
        }

        public static string TwitterToken
        {
            get
            {
                return SysUtil.ReadSystemEncryptStr2("Tokens", "TwitterToken");
            }
            set
            {
                SysUtil.WriteSystemEncryptStr2("Tokens", "TwitterToken", value);
            }
        }

        /// <summary>
        /// The value is stored under "TwitterSecret", not under the property's name.
        /// </summary>
        public static string TwitterTokenSecret
        {
            get
            {
                return SysUtil.ReadSystemEncryptStr2("Tokens", "TwitterSecret");
            }
            set
            {
                SysUtil.WriteSystemEncryptStr2("Tokens", "TwitterSecret", value);
            }
        }
        #endregion token
    }
}
