/*
 * Holds the application's shared constants: file-dialog filter strings, temp folder and executable
 * names, configuration section and key names, item-type and device names, UI message templates,
 * and a table that maps each device name to a small and a large skin name. Nearly every member is
 * a const, which C# copies into each caller when the caller is compiled, so changing a value means
 * rebuilding the callers. The only runtime state is the static skin table, filled once by the
 * static constructor, and the localized music-video filter. Both are set up on the first use of a
 * non-const static member. GetDeviceLargeSkinName and GetDeviceSmallSkinName read that table and
 * fall back to the iPhone 4 skins for any name it lacks.
 */
using System;
using iTunBack.Common.UtilityTools;
using WUL.Localization;

namespace iTunBack.Common.Config
{
    /// <summary>
    /// Every member is static or const, so the class is used through its type name. Reading a const
    /// field never triggers the static constructor, but touching deviceSkinNames,
    /// StrMusicVideoFilter or either Get method does.
    /// </summary>
    public class PrjConst
    {

        #region filter
        /// <summary>
        /// Each filter is a run of description|pattern pairs, the layout FileDialog.Filter takes.
        /// The odd pieces are the text shown and the even pieces are semicolon-separated wildcards,
        /// so the number of |-separated pieces must stay even or the dialog rejects the string. The
        /// first pair gathers every format into one entry and the last pair falls back to *.*.
        /// Adding a format therefore means adding it both to the first pattern list and as its own
        /// pair.
        /// </summary>
        public const string StrAllFilter = "All supported formats|*.avi; *.mp4; *.mpg; *.mka; *.mpeg; *.vob; *.3gp; *.wmv; *.asf; *.rm; *.rmvb;*.dpg;*.dat; *.mov; *.flv; *.f4v; *.m4v; *.dvr-ms; *.mp3; *.wav; *.m4v; *.mkv; *.mod; *.tod; *.m4a; *.wma; *.mts; *.m2ts; *.tp; *.trp; *.ts; *.gif; *.aac; *.ac3; *.ap3; *.ogg; *.aif; *.aiff; *.mpa; *.flac; *.au; *.cue; *.dv; *.nut; *.nsv; *.ra; *.ram; *.h.264|MOD File(*.mod)|*.mod|TOD File(*.tod)|*.tod|High-definition files (*.mts; *.ts; *.m2ts; *.tp; *.trp)|*.mts; *.ts; *.m2ts; *.tp; *.trp|AVI Video files (*.avi)|*.avi|MPEG4 files (*.mp4; *.m4v)|*.mp4;*.m4v|MPEG files (*.mpg; *.mpeg)|*.mpg; *.mpeg|3GP files (*.3gp; *.3g2)|*.3gp; *.3g2|Windows Media Video (*.wmv; *.asf)|*.wmv; *.asf|Real Media files (*.rm, *.rmvb)|*.rm; *.rmvb|Video CD files (*.dat)|*.dat|Quick Time files (*.mov)|*.mov|Flash Video files (*.flv; *.f4v)|*.flv; *.f4v|MKV files(*.mkv)|*.mkv|Digital Video Files(*.dv)|*.dv|Microsoft Digital Video Recorder(*.dvr-ms)|*.dvr-ms|NUT Files(*.nut)|*.nut|Raw h.264 Video Files(*.h.264)|*.h.264|Nullsoft Stream Video(*.nsv)|*.nsv|Unprotected VOB File(*.vob)|*.vob|Gif File(*.gif)|*.gif|MPEG Audio Files(*.mp3; *.m4a; *.mp2; *.mpa)|*.mp3; *.m4a; *.mp2; *.mpa|Windows Media Audio File(*.wma)|*.wma|Advanced Audio Coding File(*.aac)|*.aac|Audio Code 3 File(*.ac3)|*.ac3|Matroska Audio File(*.mka)|*.mka|OGG Vorbis Audio File(*.ogg)|*.ogg|Audio Interleave File Formats(*.aif; *.aiff)|*.aif; *.aiff|Real Audio Files(*.ra;*.ram)|*.ra;*.ram|Lossless Audio Files(*.wav; *.ape; *.flac)|*.wav; *.ape; *.flac|All files (*.*)|*.*";
        /// <summary>
        /// Same layout as StrAllFilter, limited to video patterns. Its per-format pairs repeat text
        /// found in StrAllFilter, so an edit to one video entry has to be made in both strings.
        /// </summary>
        public const string StrVideoFilter = "All supported Video formats|*.avi; *.mp4; *.mpg; *.mpeg; *.vob; *.3gp; *.wmv; *.asf; *.rm; *.rmvb; *.dpg; *.dat; *.mov; *.flv; *.f4v; *.dvr-ms; *.m4v; *.mkv; *.mod; *.tod; *.mts; *.m2ts; *.tp; *.trp; *.ts; *.dv; *.nut; *.nsv; *.h.264|MOD File(*.mod)|*.mod|TOD File(*.tod)|*.tod|High-definition files (*.mts; *.ts; *.m2ts; *.tp; *.trp)|*.mts; *.ts; *.m2ts; *.tp; *.trp|AVI Video files (*.avi)|*.avi|MPEG4 files (*.mp4; *.m4v)|*.mp4;*.m4v|MPEG files (*.mpg; *.mpeg)|*.mpg; *.mpeg|3GP files (*.3gp; *.3g2)|*.3gp; *.3g2|Windows Media Video (*.wmv; *.asf)|*.wmv; *.asf|Real Media files (*.rm, *.rmvb)|*.rm; *.rmvb|Video CD files (*.dat)|*.dat|Quick Time files (*.mov)|*.mov|Flash Video files (*.flv; *.f4v)|*.flv; *.f4v|MKV files(*.mkv)|*.mkv|Digital Video Files(*.dv)|*.dv|Microsoft Digital Video Recorder(*.dvr-ms)|*.dvr-ms|NUT Files(*.nut)|*.nut|Raw h.264 Video Files(*.h.264)|*.h.264|Nullsoft Stream Video(*.nsv)|*.nsv|Unprotected VOB File(*.vob)|*.vob|All files (*.*)|*.*";
        /// <summary>
        /// Only the first pattern list decides what the combined audio entry shows. The
        /// single-format pairs after it are separate choices and do not feed into that list.
        /// </summary>
        public const string StrAudioFilter = "All supported Audio formats|*.mp3; *.wav; *.m4a; *.mka; *.wma; *.aac; *.ac3; *.ape; *.ogg; *aiff|MP3 files (*.mp3)|*.mp3|WAV files (*.wav)|*.wav|WMA files (*.wma)|*.wma|M4A files (*.m4a)|*.m4a|MKA files (*.mka)|*.mka|AAC files (*.aac)|*.aac|AC3 files (*.ac3)|*.ac3|APE files (*.ape)|*.ape|OGG files (*.ogg)|*.ogg|Audio Interleave File Formats(*.aiff)|*.aiff|All files (*.*)|*.*";
        /// <summary>
        /// Four image patterns, with the combined entry first and *.* last, as in the other
        /// filters.
        /// </summary>
        public const string StrImageFilter = "All Supported Image Formats|*.jpg;*.png;*.bmp;*.gif|Jpg Files(*.jpg)|*.jpg|Png Files(*.png)|*.png|Bmp Files(*.bmp)|*.bmp|Gif Files(*.gif)|*.gif|All files (*.*)|*.*";
        /// <summary>
        /// Has no *.* pair, so a dialog using this filter can show only .srt, .ass and .ssa files.
        /// </summary>
        public const string StrSubPicFilter = "All supported SubTitle File|*.srt;*.ass;*.ssa|srt SubTitle files (*.srt)|*.srt|ass SubTitle files (*.ass)|*.ass|ssa SubTitle files (*.ssa)|*.ssa";
        /// <summary>
        /// A single pair, so the dialog offers one combined entry with no per-format choice and no
        /// *.* choice.
        /// </summary>
        public const string StrBooksFilter = "All supported Files|*.epub;*.pdf";
        /// <summary>
        /// This is static rather than const because its value comes from ML.GetText at run time.
        /// The initializer runs once when the type initializes, before the static constructor body.
        /// The text is therefore in whatever language was active at that moment, and a later
        /// language switch leaves it unchanged.
        /// </summary>
        public static string StrMusicVideoFilter = ML.GetText("VF_VideoFilter");

        #endregion

        #region 临时目录
        /// <summary>
        /// Relative folder names. The three image folders below are nested under StrTempFileDirName
        /// through a hard-coded backslash, so renaming Temp means editing all four strings.
        /// </summary>
        public const string StrTempFileDirName = "Temp";
        public const string StrTempSmallImageFileDirName = "Temp\\Small";
        public const string StrTempLargeImageFileDirName = "Temp\\Lager";
        public const string StrTempArtworkFileDirName = "Temp\\Artwork";

        /// <summary>
        /// Bare file names with no folder part; a caller has to join them to a directory before
        /// using them as paths.
        /// </summary>
        public const string ProfileItemsFileName = "format.dat";
        public const string SiPodTransferexe = "iMate.exe";
        public const string SPSPManagerexe = "PSPManager.exe";

        #endregion

        #region Others

        public const string SFormatFilterStr = "SPF";

        public const int MaxAudioLenLimit = 10;//IPOD音频最大时长为
        /// <summary>
        /// Uses C-style %d markers, not {0}/{1}. String.Format leaves %d untouched, so a caller
        /// must substitute the two numbers itself. For example, replacing each %d in turn with 3
        /// and 10 gives (3/10).
        /// </summary>
        public const string SDisplayPro = "(%d/%d)";
        /// <summary>
        /// These process names keep their .exe suffix. Process.GetProcessesByName takes names
        /// without an extension, so a caller using that API has to strip the suffix first.
        /// </summary>
        public const string SAppleProcess = "AppleMobileDeviceService.exe";
        public const string ProtectedCmdConvertorProcess = "ProtectCmdConverter.exe";

        public const int ProtectedCmdConvertorProcessInterval = 5000;

        #endregion

        #region 开关
        public const string ContactUsURL = "http://www.vendor-support.example/support.html";
        public const string ITunesDownLoadURL = "http://www.apple.com/itunes/download/";
        #endregion

        #region 配置文件相关

        #region section定义
        ///<summary>
        ///Section name
        ///</summary>
        public const string StrOutputSec = "Output";
        /// <summary>
        /// Section and key names for the configuration store. The string values are the text
        /// written and read, so changing a value leaves settings saved under the old text
        /// unreachable. StrOutputSec above and StrDefaultOutputDir both hold Output but are
        /// separate constants, so changing one leaves the other as it was.
        /// </summary>
        public const string StrSystemSec = "System";
        public const string StrHttpSec = "HTTP";
        public const string StrProfileSec = "Profile";
        public const string StrFaceBookhasShare = "FaceBookhasShare";
        public const string StrTwitterHasShare = "TwitterHasShare";
        public const string StrHasSurvery = "HasSurvery";
        public const string StriTunesMediaDir = "iTunesMediaDir";
        public const string StrUpdateTimes = "UpdateTimes";
        public const string StrRuniTunesWhen = "RuniTunesWhen";
        public const string StrCheckManuallyManage = "CheckManuallyManage";
        /// <summary>
        /// Default folder, skin and snapshot names. StrDefaultSnapshotFormat is an extension
        /// without a leading dot, so a caller adds the dot when it builds a file name.
        /// </summary>
        public const string StrDefaultOutputDir = "Output";
        public const string StrDefaultSkinDir = "Skin";
        public const string StrDefaultLanguageDir = "Languages";
        public const string StrDefaultSkinName = "Default";
        public const string StrDefaultSnapshotDir = "Snapshot";
        public const string StrDefaultSnapshotFormat = "jpg";
        /// <summary>
        /// 帮助文件
        /// </summary>
        public const string StrDefaultHelpFile = "User Guide.chm";
        public const string StrDefaultLanguageId = "ENU";
        public const string StrCodeKey2Ident = "CodeKey2";
        public const string StrProfileRecentIdent = "Recent";
        public const string SRecentFormatId = "RecentFormatId";
        public const string StrMediaOutDir = "MediaOutDir";
        public const string StrShareFaceBook = "ShareFaceBook";
        public const string StrShareTwitter = "ShareTwitter";
        public const string StrProductPage = "ProductPage";
        public const string StriMateOnFaceBook = "OnFaceBookPage";
        public const string StrSupportCenter = "SupportPage";
        public const string StrFAQPage = "FAQPage";
        public const string StrTutorials = "TutorialsPage";
        public const string StrOrderURL = "OrderURL";
        public const string StrHelpPage = "HelpPage";
        #endregion

        #region Enviroment变量键名
        public const string StrRegKeyN = "2411263061";
        public const string StrRegKeyD = "242603723";
        public const string StrRegGuid = "{70843EA4-70A6-4DB4-97C5-35804015856B}";
        #endregion

        #endregion

        #region    其他

        #region 闪烁
        public const int splash_Timer_Id = 1000;
        #endregion

        #region 获取Flash版本使用的相关变量
        /// <summary>
        /// A verbatim string, so the backslash is a literal separator and not an escape sequence.
        /// </summary>
        public const string FlashKey = @"CLSID\{D27CDB6E-AE6D-11cf-96B8-444553540000}";
        #endregion

        #region 默认信息
        /// <summary>
        /// 52428800 equals 50 × 1024 × 1024; its unit is not stated in this class.
        /// </summary>
        public const long DefaultMediaSize = 52428800;
        #endregion

        #region Common const

        /// <summary>
        /// Single-character strings for wrapping a piece of text in parentheses, so "(" + x + ")"
        /// can be built from these constants.
        /// </summary>
        public const string SLeftBracket = "(";
        public const string SRightBracket = ")";
        #endregion

        #region ItemType
        /// <summary>
        /// Item-type names compared as literal text. StrSound is all lowercase, StrPlaylists is
        /// singular and StrTVShowsType contains a space, so comparisons should use these constants
        /// rather than retyped text.
        /// </summary>
        public const string StrMusicType = "Music";
        public const string StrMoviesType = "Movie";
        public const string StrTVShowsType = "TV Show";
        public const string StrPodcastType = "Podcast";
        public const string StriTunesType = "iTunes";
        public const string StrCameraType = "Camera";
        public const string StrPhotoLibrary = "Photo Library";
        public const string StrPlaylists = "Playlist";
        public const string StrSound = "voice memos";
        public const string StrPdfType = "PDF";
        public const string StrEpubType = "Epub";
        public const string StrAudioBookType = "AudioBook";
        public const string StrEbook = "iBooks";
        public const string StrRingtoneType = "Ringtones";
        #endregion
        #region deviceSkinNames
        /// <summary>
        /// Device names that become deviceSkinNames keys after ToLower. StriPodShuffleType holds
        /// just Shuffle, so the names Shuffle and iPod Shuffle reach different table entries.
        /// </summary>
        public const string StriPod = "iPod";
        public const string StriPodPhoto = "iPod photo";
        public const string StriPodNano = "iPod Nano";
        public const string StriPodShuffle = "iPod Shuffle";
        public const string StriPodShuffleType = "Shuffle";
        public const string StriPodShuffle3 = "iPod Shuffle 3";
        public const string StriPodVideo = "iPod Video";
        public const string StriPodMini = "iPod Mini";
        public const string StriPodClassic = "iPod Classic";
        public const string StriPodTouch = "iPod touch";
        public const string StriPhone = "iPhone";
        public const string StriiPhone3G = "iPhone 3G";
        public const string StriPodtouch3 = "iPod touch 3";
        public const string StriPodtouch4 = "iPod touch 4";
        public const string StriiPhone3GS = "iPhone 3GS";
        public const string StriPodnano5thgeneration = "iPod nano 5th generation";
        public const string StriPodnano6thgeneration = "iPod nano 6th generation";
        public const string StriPodnano3thgeneration = "iPod nano 3th generation";
        public const string StriPodnano4thgeneration = "iPod nano 4th generation";
        public const string StriPad = "iPad";
        public const string StriPad2 = "iPad2";
        public const string StriPhone4G = "iPhone 4";

        /// <summary>
        /// Large skin names. Several devices share one value; for example, iPod, iPod photo and
        /// iPod Classic all hold IpodClassicLarge, so changing a shared skin name affects every
        /// device that maps to it.
        /// </summary>
        public const string StriPodLargeSkinName = "IpodClassicLarge";
        public const string StriPodPhotoLargeSkinName = "IpodClassicLarge";
        public const string StriPodNanoLargeSkinName = "IpodNanoFifthGenLarge";
        public const string StriPodShuffleLargeSkinName = "iPodShuffleLarge";
        public const string StrShuffleLargeSkinName = "ShuffleLarge";
        public const string StriPodShuffle3LargeSkinName = "iPodShuffle3Large";
        public const string StriPodVideoLargeSkinName = "IpodVideoLarge";
        public const string StriPodMiniLargeSkinName = "iPodShuffleLarge";
        public const string StriPodClassicLargeSkinName = "IpodClassicLarge";
        public const string StriPodTouchLargeSkinName = "IpodTouchLarge";
        public const string StriPhoneLargeSkinName = "iPhoneLarge";
        public const string StriiPhone3GLargeSkinName = "IPhone3GLarge";
        public const string StriPodtouch4LargeSkinName = "IpodTouch4Large";
        public const string StriiPhone3GSLargeSkinName = "IPhone3GSLarge";
        public const string StriPodnano5thgenerationLargeSkinName = "IpodNanoFifthGenLarge";
        public const string StriPodnano3thgenerationLargeSkinName = "IpodNano3GenLarge";
        public const string StriPodnano6thgenerationLargeSkinName = "IpodNanoSixthGenLarge";
        public const string StriPadLargeSkinName = "IPadLarge";
        public const string StriPad2LargeSkinName = "IPad2Large";
        public const string StriPhone4GLargeSkinName = "IPhone4Large";

        /// <summary>
        /// Small counterparts of the large names above; the static constructor pairs each one with
        /// a large name in a DeviceSkinNames.
        /// </summary>
        public const string StriPodSmallSkinName = "IpodClassicSmall";
        public const string StriPodPhotoSmallSkinName = "IpodClassicSmall";
        public const string StriPodNanoSmallSkinName = "IpodNanoFifthGenSmall";
        public const string StriPodShuffleSmallSkinName = "ipodShuffleSmall";
        public const string StrShuffleSmallSkinName = "ShuffleSmall";
        public const string StriPodShuffle3SmallSkinName = "ipodShuffl3eSmall";
        public const string StriPodVideoSmallSkinName = "IpodVideoSmall";
        public const string StriPodMiniSmallSkinName = "ipodShuffleSmall";
        public const string StriPodClassicSmallSkinName = "IpodClassicSmall";
        public const string StriPodTouchSmallSkinName = "IpodTouchSmall";
        public const string StriPhoneSmallSkinName = "iPhoneSmall";
        public const string StriiPhone3GSmallSkinName = "IPhone3GSmall";
        public const string StriPodtouch4SmallSkinName = "IpodTouch4Small";
        public const string StriiPhone3GSSmallSkinName = "IPhone3GSSmall";
        public const string StriPodnano5thgenerationSmallSkinName = "IpodNanoFifthGenSmall";
        public const string StriPodnano3thgenerationSmallSkinName = "IpodNano3GenSmall";
        public const string StriPodnano6thgenerationSmallSkinName = "IpodNanoSixthGenSmall";
        public const string StriPadSmallSkinName = "IPadSmall";
        public const string StriPad2SmallSkinName = "IPad2Small";
        public const string StriPhone4GSmallSkinName = "IPhone4Small";
       
        /// <summary>
        /// Maps a lowercased device name to its DeviceSkinNames pair. It is filled only by the
        /// static constructor and read only by the two Get methods, and no shown code removes or
        /// replaces an entry afterwards.
        /// </summary>
        private static MultiSubItemList<string, DeviceSkinNames> deviceSkinNames = new MultiSubItemList<string, DeviceSkinNames>();
        
        /// <summary>
        /// Runs once and adds 22 entries, each under a distinct lowercased key. Some devices reuse
        /// another device's pair: iPod Mini gets the shuffle skins, iPod touch 3 the iPod touch
        /// skins, and iPod nano 4th generation the nano 5th generation skins. The two shuffle keys
        /// differ: iPod Shuffle gets ShuffleSmall/ShuffleLarge, while Shuffle gets
        /// ipodShuffleSmall/iPodShuffleLarge.
        /// </summary>
        static PrjConst()
        {
            #region deviceSkinNames
            deviceSkinNames.Add(PrjConst.StriPod.ToLower(), new DeviceSkinNames(StriPodSmallSkinName, StriPodLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodPhoto.ToLower(), new DeviceSkinNames(StriPodPhotoSmallSkinName, StriPodPhotoLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodNano.ToLower(), new DeviceSkinNames(StriPodNanoSmallSkinName, StriPodNanoLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodShuffle.ToLower(), new DeviceSkinNames(StrShuffleSmallSkinName, StrShuffleLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodShuffleType.ToLower(), new DeviceSkinNames(StriPodShuffleSmallSkinName, StriPodShuffleLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodShuffle3.ToLower(), new DeviceSkinNames(StriPodShuffle3SmallSkinName, StriPodShuffle3LargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodVideo.ToLower(), new DeviceSkinNames(StriPodVideoSmallSkinName, StriPodVideoLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodMini.ToLower(), new DeviceSkinNames(StriPodShuffleSmallSkinName, StriPodShuffleLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodClassic.ToLower(), new DeviceSkinNames(StriPodClassicSmallSkinName, StriPodClassicLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodTouch.ToLower(), new DeviceSkinNames(StriPodTouchSmallSkinName, StriPodTouchLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPhone.ToLower(), new DeviceSkinNames(StriPhoneSmallSkinName, StriPhoneLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriiPhone3G.ToLower(), new DeviceSkinNames(StriiPhone3GSmallSkinName, StriiPhone3GLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodtouch3.ToLower(), new DeviceSkinNames(StriPodTouchSmallSkinName, StriPodTouchLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodtouch4.ToLower(), new DeviceSkinNames(StriPodtouch4SmallSkinName, StriPodtouch4LargeSkinName));
            deviceSkinNames.Add(PrjConst.StriiPhone3GS.ToLower(), new DeviceSkinNames(StriiPhone3GSSmallSkinName, StriiPhone3GSLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodnano5thgeneration.ToLower(), new DeviceSkinNames(StriPodnano5thgenerationSmallSkinName, StriPodnano5thgenerationLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodnano6thgeneration.ToLower(), new DeviceSkinNames(StriPodnano6thgenerationSmallSkinName, StriPodnano6thgenerationLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodnano3thgeneration.ToLower(), new DeviceSkinNames(StriPodnano3thgenerationSmallSkinName, StriPodnano3thgenerationLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPodnano4thgeneration.ToLower(), new DeviceSkinNames(StriPodnano5thgenerationSmallSkinName, StriPodnano5thgenerationLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPad.ToLower(), new DeviceSkinNames(StriPadSmallSkinName, StriPadLargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPad2.ToLower(), new DeviceSkinNames(StriPad2SmallSkinName, StriPad2LargeSkinName));
            deviceSkinNames.Add(PrjConst.StriPhone4G.ToLower(), new DeviceSkinNames(StriPhone4GSmallSkinName, StriPhone4GLargeSkinName));
            #endregion    
        }

        public static string GetDeviceLargeSkinName(string name)
        {
            // The key is lowercased the same way as at insertion, so iPod Nano, IPOD NANO and ipod
            // nano all produce the same lookup. A null name throws NullReferenceException from
            // ToLower before the table is searched.
            int index = deviceSkinNames.FindIndex(name.ToLower());
            // FindIndex returns -1 when no key matches, and the method then returns the iPhone 4
            // large skin instead of failing. For example, iPod Nano becomes ipod nano, which
            // matches and gives IpodNanoFifthGenLarge, while an unlisted name gives IPhone4Large.
            return index == -1 ? PrjConst.StriPhone4GLargeSkinName : deviceSkinNames[index].DataDomain.LargeSkinName;
        }

        public static string GetDeviceSmallSkinName(string name)
        {
            int index = deviceSkinNames.FindIndex(name.ToLower());
            // Same lookup as GetDeviceLargeSkinName, reading SmallSkinName instead. For example,
            // iPad2 becomes ipad2 and gives IPad2Small, and an unlisted name gives IPhone4Small.
            return index == -1 ? PrjConst.StriPhone4GSmallSkinName : deviceSkinNames[index].DataDomain.SmallSkinName;
        }

        #endregion

        #region 视频泛型
        public const string StrAll = "All";
        #endregion

        #region 安卷比优化
        public const string ImageHelpSkinName = "ImgHelp";
        #endregion
        #region Ctrl Constan Text
        /// <summary>
        /// Composite format strings for String.Format. If a call passes fewer arguments than the
        /// highest {n} index plus one, String.Format throws FormatException. strformat ends with a
        /// space so that a remaining-time value can be appended after the formatted text.
        /// </summary>
        public const string strformat = "Coping {0} of {1}. Estimated time remaining ";
        public const string initText = "Starting task ...";
        public const string canceltext = "{0} items are not copied,are you sure give up these items?";
        public const string cancelFormtitle = "Are you sure to cancel";
        /// <summary>
        /// These texts each take one argument, a count placed at {0}.
        /// </summary>
        public const string backupSucceedtext = "{0} songs have been copied to iTunes Library.";
        public const string backupFailedtext = "{0} item failed to copy.";
        public const string backupCancelText = "{0} files not copy";
        public const string lbStatus = "Status";
        public const string lbType = "Type";
        public const string lbSuccessed = "Success";
        public const string lbFailed = "Failed";
        public const string iTunesModaldialogWinClassType = "iTunesCustomModalDialog";     
        public const string DiscModeURL = "http://support.apple.com/kb/HT1783";
        #endregion
        #region AboutDlg
        public const string StrGetMorefile = "Copy more songs for free";
        public const string Strregister = "register";
        /// <summary>
        /// Needs two arguments, {0} and {1}, so a call with one argument throws FormatException.
        /// The leading spaces are part of the text and pad it on the left wherever it is drawn.
        /// </summary>
        public const string unRegtext = "                     {0} items( {1}) on your iPhone are not copied. iTunes may ERASE those items on your iPhone after next sync. Copy more songs for free or register now.";
        public const string backupfinishtext = "Finished!{0} items have been copied to iTunes. ";
        public const string devicetip = "Copy from {0}";
        /// <summary>
        /// finishingtext, finishingtext1 and finishingtext2 differ only in ending with three, one
        /// and two dots, as do the three scanning texts below. A caller can step through them in
        /// turn to show that work is ongoing.
        /// </summary>
        public const string finishingtext = "Finishing task ...";
        public const string finishingtext1 = "Finishing task .";
        public const string finishingtext2 = "Finishing task ..";
        public const string scanningtext = "Scanning and comparing items with iTunes ...";
        public const string scanningtext1 = "Scanning and comparing items with iTunes .";
        public const string scanningtext2 = "Scanning and comparing items with iTunes ..";
        public const string StrImageHelptips = "Playlists recognized by iTunes.";
        /// <summary>
        /// {0} is placed between Copy and to iTunes, so the argument should read as the name of
        /// what is copied.
        /// </summary>
        public const string StrAlbumTips = "Copy {0} to iTunes.";
        public const string StrUnregText = "Register iTunBack to copy unlimited music,videos,books,ringtones and more.";
        public const string StrRegText = "Thank you for buying iTunBack. This copy of iTunBack is licensed to:";
        public const string StrUnregister = "(UnRegistered)";
        public const string STR_INVALIDEMAIL = "Invalid licensed e-mail";
        public const string STR_REGSUCCESS = "Register successfully!";
        public const string STR_REGFAILED = "Sorry, the email address or the registration code is not Valid.Please make sure you enter the requested information exactly as it was sent to you and then try again.";
        public const string Strcontactus = "contact us";
        public const string StrLogfile = "log files";
        public const string StriTunesversion = "iTunes 10 or later";
        public const string StrMyComputer = "My Computer";
        public const string StrDiskMode = "Enabled Disk Mode";
        public const string StrTipsTitle = "Syromex iTunBack";
        public const string StrRegistered = "registered";
        /// <summary>
        /// StrTotalSize reads items and StrTotalSize1 reads item, so a caller picks one by the
        /// count it passes as {0}. Both also need a second argument for {1}.
        /// </summary>
        public const string StrTotalSize = "Total:{0} items selected, {1}";
        public const string StrTotalSize1 = "Total:{0} item selected, {1}";
        /// <summary>
        /// Takes one argument, the count placed between the first sentence and the word songs.
        /// </summary>
        public const string StrRegisterSuceess = "Thank you for registering Syromex iTunBack.{0} songs have been copied to iTunes,you can now choose more files to copy to iTunes.";
        public const string StriTunesModalDialogTips = "Please close the popup window of iTunes to continue.";
        public const string StrRegMenuText = "Register info";
        public const string StrUnRegMenuText = "Register";
        public const string StrSafe = "safe";
        public const string StrOK = "OK";
        public const string StrVersion = "Version:";
        /// <summary>
        /// StrDetectDevice through StrDetectDevice3 end with zero to three dots, like the finishing
        /// and scanning texts above.
        /// </summary>
        public const string StrDetectDevice = "Detecting device";
        public const string StrDetectDevice1 = "Detecting device.";
        public const string StrDetectDevice2 = "Detecting device..";
        public const string StrDetectDevice3 = "Detecting device...";
        /// <summary>
        /// {0} sits directly before the period that ends the first sentence, so the argument is the
        /// disk identifier with nothing after it.
        /// </summary>
        public const string StrNotSpace = "There is not enough free space on Disk {0}.iTunBack will copy as many files as possible.";
        public const string StrPrice = "unlimited";

        /// <summary>
        /// Skin names for the three message images, looked up by name in the same way as the other
        /// skin names in this class.
        /// </summary>
        public const string infoSkinName = "ImgWarning";
        public const string ErrorSkinName = "ErrorImage";
        public const string QuestionSkinName = "QuestionImage";
        #endregion 

        #region Test String
        public const string iTunesDownURL = "http://www.apple.com/itunes/download";
        /// <summary>
        /// Numbers kept as text, so callers compare or show them as strings and must parse them
        /// before doing arithmetic.
        /// </summary>
        public const string Str500 = "500";
        public const string Str300 = "300";
        public const string Str200 = "200";
        #endregion
    


        #region FeedBack Data
        public const string FtpUserName = "feedback";
        public const string FtpPath = "ftp://203.0.113.10/itunback_feedback";
        public const bool isTest = true;
        #endregion

        #endregion
    }

}
