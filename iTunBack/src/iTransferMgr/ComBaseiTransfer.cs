/*
 * Wraps a COM object reached through a raw IUnknown pointer so that it is created and called only
 * on one dedicated STA thread owned by a Synchronizer. The constructor builds the runtime callable
 * wrapper inside runner.Invoke. Each public wrapper method then packs its COM call into a small
 * delegate, runs it the same way and waits for the result, which comes back as an object and is
 * unboxed. Out and ref values cross the thread boundary in one of two ways: through captured
 * locals copied back after the call, or through an args array that Invoke updates in place.
 * Callbacks become native function pointers before the call, and Dispose releases the COM object
 * and then the thread.
 */
namespace iTunBack.iTransferMgr
{
    using System;
    using System.Runtime.InteropServices;
    using System.IO;

    /// <summary>
    /// 在单独的STA线程上封装iTransfer com对象调用的类
    /// </summary>
    public class ComBaseiTransfer : IDisposable
    {
        //Synchronizer 中为了解决绑定到STA线程的com组件的跨线程调用的问题，而单独开的线程
        private Synchronizer runner;

        //baseiTransfer 为com对象指针
        iTransfer baseiTransfer;

        /// <summary>
        /// bundle com对象的构造函数
        /// </summary>
        /// <param name="pDevice">设备指针</param>
        public ComBaseiTransfer(IntPtr pDevice)
        {
            // The Enter and Out log lines bracket the COM binding, so a hang or exception inside
            // it shows in the debug log as an Enter with no matching Out.
            iTunBack.Common.UtilityTools.DebugLog.WriteString("iTransferLib ComBaseiTransfer :Enter ");

            // The field stays null until the delegate below has run on the STA thread.
            // ReleaseComObject throws on null, and the catch in Dispose(bool) covers the case
            // where the field was never set.
            baseiTransfer = null;
            // The Synchronizer has to exist before anything else, because every later call, the
            // COM binding included, goes through runner.Invoke.
            runner = new Synchronizer(System.Threading.ApartmentState.STA); //解决com调用中跨线程调用的问题
            // GetObjectForIUnknown runs on the STA thread, so the wrapper it returns belongs to
            // that apartment. The cast to iTransfer queries the pointer for that interface and
            // throws InvalidCastException if the object does not support it. The null second
            // argument matches a delegate that takes no parameters.
            runner.Invoke(
                (VoidReturnHandler)delegate()
                {
                    //将baseiTransfer对象初始化为iTransfer 对应的指针
                    baseiTransfer = (iTransfer)Marshal.GetObjectForIUnknown(pDevice);
                }, null);

            iTunBack.Common.UtilityTools.DebugLog.WriteString("iTransferLib ComBaseiTransfer :Out ");

        }

        /// <summary>
        /// bundle com对象的析构函数
        /// </summary>
        ~ComBaseiTransfer()
        {
            // Dispose(bool) acts only when its argument is true, so this call does nothing. The
            // COM object and the STA thread are freed only by an explicit call to Dispose().
            Dispose(false);
        }


        /// <summary>
        /// 获取设备信息
        /// </summary>
        /// <returns></returns>
        public bool GetDeviceInfo(out DeviceInfo deviceInfo)
        {
            bool bResult;
            // Anonymous methods cannot capture out or ref parameters, so the COM call writes into
            // this local, which the delegate can capture. The local is copied to the out parameter
            // after Invoke returns.
            DeviceInfo deviceInfoTemp = new DeviceInfo();

            // Invoke hands back the delegate's result as object, and the cast unboxes it. The
            // unbox must name the exact type the handler returns, or it throws
            // InvalidCastException.
            bResult = (bool)runner.Invoke((BoolReturnHandler)delegate()
                {
                    return baseiTransfer.UIGetDeviceInfo(out deviceInfoTemp);

                }, null);
            // deviceInfo is assigned even when bResult is false, and then holds whatever the COM
            // call left in the temporary.
            deviceInfo = deviceInfoTemp;

            return bResult;
        }

        /// <summary>
        /// 关闭与ipone 相连，关闭的线程
        /// </summary>
        /// <returns></returns>
        public bool StopThread()
        {
            // The result is always true, whatever UIStopThread did.
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
                {
                    baseiTransfer.UIStopThread();
                    // The sleep holds the STA thread for 10 ms after UIStopThread returns. Because
                    // the caller waits for Invoke's result, it is held for the same time.
                    System.Threading.Thread.Sleep(10);
                    return true;
                }, null);
        }

        /// <summary>
        /// 安全退出与电脑相连的iphone
        /// </summary>
        /// <returns></returns>
        public bool EjectiPhone()
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // The COM method's bool is returned unchanged.
                return baseiTransfer.UIEjectiPhone();
            }, null);
        }


        /// <summary>
        /// 初始化与PC端itunes 资料库对应的对象List，并获取itunes 资料库中的对应内容
        /// </summary>
        /// <returns></returns>
        public int InitTrackList()
        {
            return (int)runner.Invoke((IntReturnHandler)delegate()
            {
                // The int from the COM side is passed through without interpretation.
                return baseiTransfer.UIInitTrackList();
            }, null);
        }
        /// <summary>
        /// This uses the named method FindTrackOnRunner wrapped in FindBookTrackEventHandle rather
        /// than an anonymous delegate, so the ref value is a real delegate parameter that Invoke
        /// can fill from the args array.
        /// </summary>
        public int FindTrack(ref DeviceFileInfo taskInfo)
        {
            // The delegate writes its ref argument into the array, which is copied back to the caller.
            object[] args = new object[] { taskInfo };
            int result = (int)runner.Invoke(new FindBookTrackEventHandle(this.FindTrackOnRunner), args);
            // The unbox reads whatever Invoke left in args[0]. If the COM call changed nothing,
            // the caller gets back the value it passed in.
            taskInfo = (DeviceFileInfo)args[0];
            return result;
        }


        /// <summary>
        /// 获取将要同步音乐
        /// </summary>
        /// <returns>返回手动管理itunes 可用时返回true，否则返回false</returns>
        public bool GetIsCheckManuallyManage()
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return baseiTransfer.UIGetIsCheckManuallyManage();
            }, null);
        }


        /// <summary>
        /// 刷新加载的资料库
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return baseiTransfer.UIRefresh();
            }, null);
        }



        /// <summary>
        /// 获取相片大小
        /// </summary>
        /// <param name="pnPhotoSize">输出参数,类型ulong</param>
        /// <returns></returns>
        public int GetPhotoSize(ref UInt64 pnPhotoSize)
        {
            int returnvalue;
            // The local starts at 0, so the COM method never sees the value the caller passed in
            // pnPhotoSize. A ref parameter cannot be captured by the delegate, hence the copy.
            UInt64 photoSize = 0;
            returnvalue = (int)runner.Invoke((IntReturnHandler)delegate()
                {
                    return baseiTransfer.UIGetPhotoSize(ref photoSize);
                }, null);
            // The size is copied back whatever the int status says, so on failure the caller may
            // receive 0.
            pnPhotoSize = photoSize;
            return returnvalue;
        }

        /// <summary>
        /// 获取对应类型媒体文件的个数
        /// </summary>
        /// <param name="type">需要获取的媒体类型。1表示audio,2表示video</param>
        /// <returns></returns>
        public uint GetMediaNumber(uint type)
        {
            return (uint)runner.Invoke((UintReturnHandler)delegate()
            {
                // The inner cast converts the COM result to uint before the handler returns it.
                // The boxed value is then a uint, and the outer unbox succeeds.
                return (uint)baseiTransfer.UIGetMediaNumber(type);
            }, null);
        }


        /// <summary>
        /// 删除指定ID对应的媒体文件
        /// </summary>
        /// <param name="ID">需要删除的文件ID</param>
        /// <param name="taskInfo">需要删除的媒体文件信息</param>
        /// <returns></returns>
        public bool DeleteMediaFromiPhone(UInt32 ID, DeviceFileInfo taskInfo)
        {
            return (bool)runner.Invoke((DeleteMediaFromiPhoneHandle)delegate()
            {
                // ID and taskInfo are captured by the delegate and passed as they are, and nothing
                // is copied back to the caller afterward.
                return baseiTransfer.UIDeleteMediaFromiPhone(ID, taskInfo);
            }, null);
        }

        /// <summary>
        /// 获得指定类型媒体文件中，指定位置文件的ID
        /// </summary>
        /// <param name="index">需要获取的媒体文件ID在顺序中的index</param>
        /// <param name="type">需要获取的媒体类型。1表示audio,2表示video</param>
        /// <returns></returns>
        public uint GetMediaIDbyIndex(uint index, uint type)
        {
            return (uint)runner.Invoke((UintReturnHandler)delegate()
            {
                // The ID is returned as the COM side gives it; this method adds no check of its
                // own for an index out of range.
                return baseiTransfer.UIgetMediaIDbyIndex(index, type);
            }, null);
        }


        /// <summary>
        /// 获取指定ID对应的媒体文件的信息
        /// </summary>
        /// <param name="mediaId">需要获取的媒体文件ID</param>
        /// <param name="mediaInfo">输出指定ID文件的信息</param>
        /// <returns></returns>
        public bool GetMediaInfoByID(int mediaId, out DeviceFileInfo mediaInfo)
        {
            bool bResult;
            // This uses the same captured-local pattern as GetDeviceInfo, because the out
            // parameter mediaInfo cannot be used inside the anonymous method.
            DeviceFileInfo mediaTemp = new DeviceFileInfo();
            bResult = (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return baseiTransfer.UIGetMediaInfoByID(mediaId, out mediaTemp);
            }, null);
            // mediaInfo is assigned even when the lookup returns false.
            mediaInfo = mediaTemp;
            return bResult;
        }


        /// <summary>
        /// 将ipod中的文件存储到指定位置的savePath 的文件中
        /// </summary>
        /// <param name="savePath">将要存储文件的目录</param>
        /// <param name="mediaInfo">输入参数mediaInfo 为需要转移的文件信息，输出参数mediaInfo 为转移后媒体文件的信息</param>
        /// <param name="callBack">回调函数</param>
        /// <returns></returns>
        public bool GetMediaFromiPhone(string savePath, ref DeviceFileInfo mediaInfo, ComSyncEvent callBack)
        {
            // The path goes through CheckFilePath.CheckFilePathWithStandard before use, and the
            // returned string is what the COM method receives.
            savePath = CheckFilePath.CheckFilePathWithStandard(savePath);
            IntPtr callBackPointer;
            // GetFunctionPointerForDelegate does not accept null, so a null callback is sent as
            // IntPtr.Zero. The pointer does not keep the delegate alive, so the caller must hold a
            // reference to callBack for as long as native code may call it.
            if (null == callBack)
            {
                callBackPointer = System.IntPtr.Zero;
            }
            else
            {
                // The function pointer is created on the calling thread, before the call moves to
                // the STA thread.
                callBackPointer = Marshal.GetFunctionPointerForDelegate(callBack);
            }

            // mediaInfo goes into a one-element array. The delegate type declares a ref parameter,
            // so Invoke can pass args[0] in by ref and store the updated value back.
            object[] args = new object[] { mediaInfo };
            // savePath and callBackPointer reach the STA thread as captured variables. deviceInfox
            // is the ref slot that Invoke fills from args[0].
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo deviceInfox)
                {
                    return baseiTransfer.UIGetMediaFromiPhone(savePath, ref deviceInfox, callBackPointer);
                }, args);
            // The value the COM call wrote is read back from the array and returned through the
            // ref parameter, whether or not result is true.
            mediaInfo = (DeviceFileInfo)args[0];
            return result;
        }


        /// <summary>
        /// 将本机上文件传到iphone 中
        /// </summary>
        /// <param name="taskInfo">输入参数，文件的信息结点，包含目标路径，源文件名</param>
        /// <param name="filePath">需要传输文件的目录</param>
        /// <param name="callBack">回调函数</param>
        /// <returns></returns>
        public bool SendMediaToiPhone(ref DeviceFileInfo taskInfo, string filePath, ComSyncEvent callBack)
        {

            // The extension passed below is taken from this checked path, not from the original
            // argument.
            filePath = CheckFilePath.CheckFilePathWithStandard(filePath);
            IntPtr callBackPointer;
            if (null == callBack)
            {
                callBackPointer = System.IntPtr.Zero;
            }
            else
            {
                callBackPointer = Marshal.GetFunctionPointerForDelegate(callBack);
            }
            object[] args = new object[] { taskInfo };
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo deviceInfox)
                {
                    // Path.GetExtension includes the leading dot, so "song.mp3" yields ".mp3". A
                    // path with no extension yields an empty string.
                    return baseiTransfer.UISendMediaToiPhone(ref deviceInfox, filePath, Path.GetExtension(filePath), callBackPointer);
                }, args);
            // taskInfo receives any changes the COM side made to the record during the transfer.
            taskInfo = (DeviceFileInfo)args[0];
            return result;
        }


        /// <summary>
        /// 获取媒体文件的大小
        /// </summary>
        /// <param name="pnMusicSize">输出参数，audio 文件大小</param>
        /// <param name="pnMovieSize">输出参数，video 文件大小</param>
        public void GetMediaSize(ref UInt64 pnMusicSize, ref UInt64 pnMovieSize)
        {
            // Both sizes start at 0 and the caller's incoming values are ignored. If the COM call
            // writes nothing, the caller receives 0 for music and 0 for movies.
            UInt64 musicSize = 0, movieSize = 0;

            // Invoke's return value is discarded, because VoidReturnHandler produces none and the
            // COM method's outcome is not reported.
            runner.Invoke((VoidReturnHandler)delegate()
                {
                    baseiTransfer.UIGetMediaSize(ref musicSize, ref movieSize);
                }, null);

            pnMusicSize = musicSize;
            pnMovieSize = movieSize;

        }

        /// <summary>
        /// 获取播放列表个数
        /// </summary>
        /// <returns>返回播放列表个数</returns>
        public int GetPlaylistCount()
        {
            return (int)runner.Invoke((IntReturnHandler)delegate()
            {
                // The COM count is converted to int inside the delegate so that the outer unbox to
                // int matches.
                return (int)baseiTransfer.UIGetPlaylistCount();
            }, null);
        }

        /// <summary>
        /// 根据流水获取指定位置列表信息
        /// </summary>
        /// <param name="pos">列表流水号</param>
        /// <param name="info">获取的列表详细信息</param>
        /// <returns>true成功，false失败</returns>
        public bool GetPlaylistInfoByIndex(uint pos, out DeviceFileAlbumInfo info)
        {
            bool returnValue;
            // This is the captured-local pattern again, since info is an out parameter. info is
            // assigned even when the lookup fails.
            DeviceFileAlbumInfo playlistInfo = new DeviceFileAlbumInfo();
            returnValue = (bool)runner.Invoke((BoolReturnHandler)delegate()
                {
                    return baseiTransfer.UIGetPlaylistInfoByIndex(pos, out playlistInfo);
                }, null);
            info = playlistInfo;
            return returnValue;
        }


        /// <summary>
        /// 获取指定列表中指定的歌曲ID
        /// </summary>
        /// <param name="playlist_index">列表流水号</param>
        /// <param name="song_index">列表中每首歌的位置</param>
        /// <returns> 求返回ID 值</returns>
        public UInt32 GetPlaylistSongID(UInt32 playlist_index, UInt32 song_index)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // Both indexes are captured and forwarded unchanged, and the ID comes back as the
                // COM side returns it.
                return baseiTransfer.UIGetPlaylistSongID(playlist_index, song_index);
            }, null);
        }


        /// <summary>
        /// 创建播放列表
        /// </summary>
        /// <param name="pListName">播放列表名</param>
        /// <returns></returns>
        public bool CreatePlaylisttoiTunes(string pListName)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // The playlist name is forwarded without any path check, since it is a name rather
                // than a file path.
                return baseiTransfer.UICreatePlaylisttoiTunes(pListName);
            }, null);
        }


        /// <summary>
        /// 查找播放列表
        /// </summary>
        /// <param name="pInName">播放列表名称</param>
        /// <param name="pOutItem">输出参数传出播放列表的默认</param>
        /// <returns>成功返回1，失败返回0</returns>
        public int FindPlaylist(string pInName, ref IntPtr pOutItem)
        {
            // The IntPtr is boxed into the array. IntReturnIntptrHandler takes it by ref, so the
            // COM method can write the found item's pointer back.
            object[] args = new object[] { pOutItem };
            int result = (int)runner.Invoke((IntReturnIntptrHandler)delegate(ref IntPtr outItem)
            {
                return baseiTransfer.UIFindPlaylist(pInName, ref outItem);
            }, args);
            // The unbox back to IntPtr yields the pointer the COM side stored, or the caller's
            // original value if it stored none.
            pOutItem = (IntPtr)args[0];
            return result;
        }


        /// <summary>
        /// 更新资料库指定指定播放列表
        /// </summary>
        /// <param name="pcFilePath">媒体文件完整路径不得为空，可文件间用"\t"分隔</param>
        /// <param name="lInPlaylistID">播放列表ID</param>
        /// <returns>成功返回1，失败返回0</returns>
        public bool UptoiTunesLibByID(string pcFilePath, int lInPlaylistID)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // pcFilePath is forwarded unchanged here; UptoiTunesLibByName sends its path
                // through CheckFilePath first.
                return baseiTransfer.UIUptoiTunesLibByID(pcFilePath, lInPlaylistID);
            }, null);
        }

        /// <summary>
        /// 更新资料库媒体文件
        /// </summary>
        /// <param name="pcFilePath">媒体文件完整路径</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool UptoiTunes(string pcFilePath)
        {
            
            // This convenience overload supplies an empty DeviceFileInfo and a null callback, so
            // the COM side receives IntPtr.Zero as the callback pointer.
            return UptoiTunes(new DeviceFileInfo(), pcFilePath, null);
        }

        /// <summary>
        /// 更新资料库媒体文件
        /// </summary>
        /// <param name="filePath">媒体文件完整路径</param>
        /// <returns>成功返回true，失败返回false</returns>
        public bool UptoiTunes(DeviceFileInfo taskInfo, string filePath, ComSyncEvent callback)
        {
            // The path is checked before the callback pointer is built, and both values are then
            // captured by the delegate.
            filePath = CheckFilePath.CheckFilePathWithStandard(filePath);

            IntPtr callBackPointer;
            if (null == callback)
            {
                callBackPointer = System.IntPtr.Zero;
            }
            else
            {
                callBackPointer = Marshal.GetFunctionPointerForDelegate(callback);
            }

            return (bool)runner.Invoke((BoolReturnHandler)delegate()
                {
                    // taskInfo here is this method's by-value parameter, captured by the closure
                    // and passed by ref. What the COM call writes into it stays inside this method
                    // and is not returned to the caller.
                    return baseiTransfer.UIUptoiTunes(ref taskInfo, filePath, callBackPointer);
                }, null);
        }

        /// <summary>
        /// 更新资料库指定播放列表
        /// </summary>
        /// <param name="pcFilePath">媒体文件完整路径不得为空，可文件间用"\t"分隔</param>
        /// <param name="pInPlaylistName">播放列表名</param>
        /// <returns>成功返回1，失败返回0</returns>
        public bool UptoiTunesLibByName(string pcFilePath, string pInPlaylistName)
        {
            // Only the path is passed through CheckFilePath; the playlist name is forwarded as
            // given.
            pcFilePath = CheckFilePath.CheckFilePathWithStandard(pcFilePath);
           
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return baseiTransfer.UIUptoiTunesLibByName(pcFilePath, pInPlaylistName);
            }, null);
        }


        /// <summary>
        /// 根据送进来的音频文件名在iphone中搜索这个媒体文件的信息
        /// </summary>
        /// <param name="pFileName">需要查找的音频文件名</param>
        /// <param name="pMediaInfo">输出参数，媒体文件的的信息(type bookmark isPodcast seasonNumber	season name, episodeNumber 	episode name)</param>
        /// <returns></returns>
        public bool GetAudioByFileName(string pFileName, ref DeviceFileInfo pMediaInfo)
        {
            // The file name is checked before being sent, and the checked string is what the COM
            // search receives.
            pFileName = CheckFilePath.CheckFilePathWithStandard(pFileName);
            object[] args = new object[] { pMediaInfo };
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo taskinfo)
            {
                // Only an exact 1 from the COM side counts as found; 0, -1 or any other value
                // gives false.
                if (baseiTransfer.UIGetAudioByFileName(pFileName, ref taskinfo) == 1)
                {
                    return true;
                }
                return false;
            }, args);
            // pMediaInfo is replaced with whatever the COM call left in the array, even when the
            // result is false.
            pMediaInfo = (DeviceFileInfo)args[0];
            return result;

        }


        /// <summary>
        /// 根据输入的文件索引值获取记录在iphone 资料库文件中的文件信息
        /// </summary>
        /// <param name="iIndex">要查找的文件的index</param>
        /// <param name="pMediaInfo">输出参数，媒体文件的的信息(type bookmark isPodcast seasonNumber	season name, episodeNumber 	episode name)</param>
        /// <returns></returns>
        public bool GetAudioByIndex(int iIndex, ref DeviceFileInfo pMediaInfo)
        {
            object[] args = new object[] { pMediaInfo };
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo taskinfo)
            {
                // This follows the same 1-means-true mapping as the file-name lookup, with the
                // index captured and forwarded unchanged.
                if (baseiTransfer.UIGetAudioByIndex(iIndex, ref taskinfo) == 1)
                {
                    return true;
                }
                return false;
            }, args);
            pMediaInfo = (DeviceFileInfo)args[0];
            return result;
        }


        /// <summary>
        /// 根据送进来的视频文件名在iphone中搜索这个媒体文件的信息
        /// </summary>
        /// <param name="pFileName">需要查找的视频文件名</param>
        /// <param name="pMediaInfo">输出参数，媒体文件的的信息(type bookmark isPodcast seasonNumber	season name, episodeNumber 	episode name)</param>
        /// <returns></returns>
        public bool GetVideoByFileName(string pFileName, ref DeviceFileInfo pMediaInfo)
        {
            pFileName = CheckFilePath.CheckFilePathWithStandard(pFileName);
            object[] args = new object[] { pMediaInfo };
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo taskinfo)
            {
                // Only an exact return of 1 counts as found, as in the audio lookup.
                if (baseiTransfer.UIGetVideoByFileName(pFileName, ref taskinfo) == 1)
                {
                    return true;
                }
                return false;
            }, args);
            // The record from args[0] is copied back regardless of the outcome.
            pMediaInfo = (DeviceFileInfo)args[0];
            return result;

        }


        /// <summary>
        /// 根据输入的文件索引值获取记录在iphone 资料库文件中的文件信息
        /// </summary>
        /// <param name="iIndex">要查找的文件的index</param>
        /// <param name="pMediaInfo">输出参数，媒体文件的的信息(type bookmark isPodcast seasonNumber	season name, episodeNumber 	episode name)</param>
        /// <returns></returns>
        public bool GetVideoByIndex(int iIndex, ref DeviceFileInfo pMediaInfo)
        {
            object[] args = new object[] { pMediaInfo };
            bool result = (bool)runner.Invoke((TransferMediaToiPhoneHandler)delegate(ref DeviceFileInfo taskinfo)
            {
                // Only an exact 1 maps to true; any other return value is false.
                if (baseiTransfer.UIGetVideoByIndex(iIndex, ref taskinfo) == 1)
                {
                    return true;
                }
                return false;
            }, args);
            pMediaInfo = (DeviceFileInfo)args[0];
            return result;
        }

        /// <summary>
        /// 向iphone 中同步播放列表信息
        /// </summary>
        /// <param name="callBack">回调函数</param>
        /// <returns></returns>
        public bool SyncEX(ComSyncEvent callBack)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // Unlike the other callback users, this method builds the function pointer inside
                // the delegate, on the STA thread. A null callback still becomes IntPtr.Zero.
                IntPtr callBackPointer;
                if (null == callBack)
                {
                    callBackPointer = System.IntPtr.Zero;
                }
                else
                {
                    callBackPointer = Marshal.GetFunctionPointerForDelegate(callBack);
                }

                // UISyncEx's bool is returned as the result of the whole sync call.
                return baseiTransfer.UISyncEx(callBackPointer);
            }, null);
        }


        /// <summary>
        /// 初始化itunes 音乐库
        /// </summary>
        /// <returns>1成功，0 失败</returns>
        public uint InitItunesList()
        {
            return (uint)runner.Invoke((UintReturnHandler)delegate()
            {
                // The COM result is converted to uint so that the outer unbox matches.
                return (uint)baseiTransfer.UIInitItunesList();
            }, null);
        }

        /// <summary>
        /// 获取itunes 资料库的存储目录
        /// </summary>
        /// <param name="musicFolder">输出参数，存储的目录文件</param>
        /// <returns></returns>
        public UInt32 GetiTunesMusicFolder(System.Text.StringBuilder musicFolder)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // The caller's StringBuilder is handed straight to the COM method, which writes
                // the folder text into it. The caller reads the same object afterward, so no
                // copy-back step is needed.
                return (UInt32)baseiTransfer.UIGetiTunesMusicFolder(musicFolder);
            }, null);
        }

        /// <summary>
        ///  将图片数据导出图片文件
        /// </summary>
        /// <param name="outFileName">需要导出的图片路径</param>
        /// <param name="imageID">图片ID</param>
        /// <param name="imageFormat">图片格式</param>
        /// <param name="outWidth">图片宽度</param>
        /// <param name="outHeight">图片高度</param>
        /// <returns>1成功，0 失败</returns>
        public UInt32 SaveOutArtworkImageByImageID
            (string outFileName, Int32 imageID, Int32 imageFormat,
            ref Int32 outWidth, ref Int32 outHeight)
        {
            outFileName = CheckFilePath.CheckFilePathWithStandard(outFileName);
            // Width and height travel in a two-element array, in that order. Invoke maps args[0]
            // and args[1] onto the delegate's two ref parameters.
            object[] args = new object[] { outWidth, outHeight };
            UInt32 result = (UInt32)runner.Invoke(new SaveOutArtworkImageByImageIDHandler
                (delegate(ref Int32 outW, ref Int32 outH)
            {
                return (UInt32)baseiTransfer.UISaveOutArtworkImageByImageID
                    (outFileName, imageID, imageFormat, ref outW, ref outH);
            }), args);
            // The values are read back in the same order. Unlike GetPhotoSize, the caller's
            // incoming width and height are passed to the COM side rather than replaced with 0.
            outWidth = (Int32)args[0];
            outHeight = (Int32)args[1];
            return result;
        }


        /// <summary>
        ///  将歌曲ID对应的封面文件导出到指定路径
        /// </summary>
        /// <param name="outFileName">需要导出的图片路径</param>
        /// <param name="SongID">歌曲ID</param>
        /// <param name="imageFormat">图片格式</param>
        /// <param name="outWidth">图片宽度</param>
        /// <param name="outHeight">图片高度</param>
        /// <returns>1成功，0 失败</returns>
        public UInt32 SaveOutArtworkImageBySongID
            (string outFileName, UInt64 SongID, Int32 imageFormat,
            ref Int32 outWidth, ref Int32 outHeight)
        {
            outFileName = CheckFilePath.CheckFilePathWithStandard(outFileName);
            object[] args = new object[] { outWidth, outHeight };
            // The image-ID handler type is used again because this delegate has the same shape:
            // two ref Int32 parameters and a UInt32 result. SongID is a captured UInt64.
            UInt32 result = (UInt32)runner.Invoke(new SaveOutArtworkImageByImageIDHandler
                (delegate(ref Int32 outW, ref Int32 outH)
                {
                    return (UInt32)baseiTransfer.UISaveOutArtworkImageBySongID
                        (outFileName, SongID, imageFormat, ref outW, ref outH);
                }), args);
            outWidth = (Int32)args[0];
            outHeight = (Int32)args[1];
            return result;
         }

        /// <summary>
        /// 读取相机，视频数据到iphone资料库
        /// </summary>
        /// <returns></returns>
        public bool PhotoRead()
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // The COM method receives IntPtr.Zero as its only argument, and only a return of
                // exactly 1 counts as success.
                return (baseiTransfer.UIPhotoRead(IntPtr.Zero) == 1);
            }, null); 
        }


        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="albumName">文件夹名称</param>
        /// <returns>1成功，0 失败</returns>
        public UInt32 CreateAlbum(string albumName)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // The album name is forwarded without a path check, and the COM result is
                // converted to UInt32 before unboxing.
                return (UInt32)baseiTransfer.UICreateAlbum(albumName);
            }, null);
        }

        /// <summary>
        /// 重命名文件夹
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <param name="albumName">目标名称</param>
        /// <returns></returns>
        public void RenameAlbum(UInt32 albumId, string albumName)
        {
            runner.Invoke((VoidReturnHandler)delegate()
            {
                // No status comes back, so a failed rename is not visible to the caller.
                baseiTransfer.UIRenameAlbum(albumId, albumName);
            }, null);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <returns></returns>
        public void DeleteAlbum(UInt32 albumId)
        {
            runner.Invoke((VoidReturnHandler)delegate()
            {
                // As with the rename, the call's outcome is discarded.
                baseiTransfer.UIDeleteAlbum(albumId);
            }, null);
        }


        /// <summary>
        /// 获取文件夹个数
        /// </summary>
        /// <returns></returns>
        public UInt32 GetCountAlbum()
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                return (UInt32)baseiTransfer.UIGetCountAlbum();
            }, null);
        }

        /// <summary>
        /// 获取文件夹名称
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <param name="albumName">输出参数，文件夹名称</param>
        /// <returns></returns>
        public UInt32 GetAlbumName(UInt32 albumId, System.Text.StringBuilder albumName)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // The COM method writes the album name into the caller's StringBuilder and returns
                // a UInt32 status.
                return (UInt32)baseiTransfer.UIGetAlbumName(albumId, albumName);
            }, null);
        }

        /// <summary>
        /// 获取文件夹中照片个数
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <returns></returns>
        public UInt32 GetCountPhotoInAlbum(UInt32 albumId)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // The count is converted to UInt32 inside the delegate so that it matches the
                // outer unbox.
                return (UInt32)baseiTransfer.UIGetCountPhotoInAlbum(albumId);
            }, null);
        }


        /// <summary>
        /// 获取文件夹中照片/视频的ID;
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <param name="idImage">照片的ID</param>
        /// <returns></returns>
        public UInt32 GetImageIdInAlbum(UInt32 albumId, UInt32 idImage)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // Both IDs are forwarded unchanged, and the returned UInt32 is passed through.
                return (UInt32)baseiTransfer.UIGetImageIdInAlbum(albumId, idImage);
            }, null);
        }


        /// <summary>
        /// 保存缩略图
        /// </summary>
        /// <param name="name">输出参数，本地保存路径</param>
        /// <param name="id">照片或视频的id</param>
        /// <param name="format">图片格式</param>
        /// <returns></returns>
        public UInt32 SaveSmallImageByID(string name, UInt32 id, Int32 format)
        {
            // The local save path is checked before the call, and id and format are captured as
            // given.
            name = CheckFilePath.CheckFilePathWithStandard(name);
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                return (UInt32)baseiTransfer.UISaveSmallImageByID(name, id, format);
            }, null);
        }

        /// <summary>
        /// 保存个图
        /// </summary>
        /// <param name="name">输出参数，本地保存路径</param>
        /// <param name="id">照片或视频的id</param>
        /// <param name="format">图片格式</param>
        /// <returns></returns>

        public UInt32 SaveImageByID(string name, UInt32 id, Int32 format)
        {
            name = CheckFilePath.CheckFilePathWithStandard(name);
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // This has the same shape as SaveSmallImageByID but calls the full-size COM save.
                return (UInt32)baseiTransfer.UISaveImageByID(name, id, format);
            }, null);
        }

        /// <summary>
        /// 初始化视频和照片信息
        /// </summary>
        /// <returns>1成功，0 失败</returns>
        public UInt32 InitVideoAndPhoto()
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // The UInt32 status from the COM initialisation is returned unchanged.
                return (UInt32)baseiTransfer.UIInitVideoAndPhoto();
            }, null);
        }


        /// <summary>
        /// 获取视频或照片的个数
        /// </summary>
        /// <param name="type">0为照片，1为视频</param>
        /// <returns></returns>
        public UInt32 GetVideoorPhotoCount(Int32 type)
        {
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                // type is captured and forwarded, and the count is converted to UInt32 for the
                // unbox.
                return (UInt32)baseiTransfer.UIGetVideoorPhotoCount(type);
            }, null);
        }

        /// <summary>
        /// 获取照片的名称
        /// </summary>
        /// <param name="index">照片索引</param>
        /// <param name="photoName">输出参数，照片名称</param>
        /// <returns></returns>
        public bool GetPhotoNameByIndex(Int32 index, System.Text.StringBuilder photoName)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // The COM method's bool is returned directly, and the name is written into the
                // caller's StringBuilder.
                return (baseiTransfer.UIGetPhotoNameByIndex(index, photoName));
            }, null);
        }

        /// <summary>
        /// 获取视频的名称
        /// </summary>
        /// <param name="index">视频索引</param>
        /// <param name="videoName">输出参数，视频名称</param>
        /// <returns></returns>
       public bool GetVideoNameByIndex(Int32 index, System.Text.StringBuilder videoName)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return (baseiTransfer.UIGetVideoNameByIndex(index, videoName));
            }, null);
        }


        /// <summary>
        /// 获取照片/视频文件
        /// </summary>
        /// <param name="sourceName">ipod中的文件名</param>
        /// <param name="destPathName">本地保存文件名</param>
        /// <returns></returns>
        public bool GetVideoOrPhoto(string sourceName, string destPathName)
        {
            // Only the local destination goes through CheckFilePath; sourceName is passed as
            // given.
            destPathName = CheckFilePath.CheckFilePathWithStandard(destPathName);
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                return (baseiTransfer.UIGetVideoOrPhoto(sourceName, destPathName));
            }, null);
        }


        /// <summary>
        /// 删除照片/视频文件
        /// </summary>
        /// <param name="sourceName">ipod中的文件名</param>
        /// <returns></returns>
        public bool DeleteVideoOrPhoto(string sourceName)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // sourceName is forwarded without any path check.
                return (baseiTransfer.UIDeleteVideoOrPhoto(sourceName));
            }, null);
        }

        /// <summary>
        /// 添加照片
        /// </summary>
        /// <param name="photoPath">照片路径</param>
        /// <param name="albumId">文件夹ID</param>
        /// <returns></returns>
        public UInt32 AddPhoto(string photoPath, UInt32 albumId)
        {
            // The local photo path is checked before being handed to the COM side together with
            // the album ID.
            photoPath = CheckFilePath.CheckFilePathWithStandard(photoPath);
            return (UInt32)runner.Invoke((UintReturnHandler)delegate()
            {
                return (UInt32)baseiTransfer.UIAddPhoto(photoPath, albumId);
            }, null);
        }

        /// <summary>
        /// 添加需要删除的照片到缓存
        /// </summary>
        /// <param name="albumId">文件夹ID</param>
        /// <param name="photoId">照片或视频ID</param>
        /// <returns></returns>
        public void AddDeletePhotoList(UInt32 albumId, UInt32 photoId)
        {
            runner.Invoke((VoidReturnHandler)delegate()
                {
                    baseiTransfer.UIAddDeletePhotoList(albumId, photoId);
                }, null);
        }


        /// <summary>
        /// 设置回调函数和相关的参数
        /// </summary>
        /// <param name="handle">主窗口的句柄</param>
        public void SetCallback(ComSyncEvent callBack, IntPtr handle)
        {
            // Same null-to-IntPtr.Zero mapping as the transfer methods. The caller must keep
            // callBack referenced while native code may use the pointer.
            IntPtr callBackPointer;
            if (null == callBack)
            {
                callBackPointer = System.IntPtr.Zero;
            }
            else
            {
                callBackPointer = Marshal.GetFunctionPointerForDelegate(callBack);
            }

            runner.Invoke((VoidReturnHandler)delegate()
            {
                // The window handle is forwarded unchanged alongside the callback pointer.
                baseiTransfer.UISetCallback(callBackPointer, handle);
            }, null);
        }


        /// <summary>
        /// 链接文件从一个p c端目录到另一个pc端目录
        /// </summary>
        /// <param name="fromAlbum">源文件夹ID</param>
        /// <param name="fromWhich">源文件ID</param>
        /// <param name="toAlbum">目标文件夹ID</param>
        /// <returns></returns>
        public void CopyToAlbum(UInt32 fromAlbum, UInt32 fromWhich, UInt32 toAlbum)
        {
            runner.Invoke((VoidReturnHandler)delegate()
                {
                    // The arguments reach the COM method in the same order as this method's
                    // parameters, and no status is returned.
                    baseiTransfer.UICopyToAlbum(fromAlbum, fromWhich, toAlbum);
                }, null);
           
        }
        /// <summary>
        /// 将文件从一个pc端目录移动到另一个pc端目录
        /// </summary>
        /// <param name="fromAlbum">源文件夹ID</param>
        /// <param name="fromWhich">源文件ID</param>
        /// <param name="toAlbum">目标文件夹ID</param>
        /// <returns></returns>
        public void MoveToAlbum(UInt32 fromAlbum, UInt32 fromWhich, UInt32 toAlbum)
        {
            runner.Invoke((VoidReturnHandler)delegate()
                {
                    baseiTransfer.UIMoveToAlbum(fromWhich, fromAlbum, toAlbum);
                }, null);
        }

        /// <summary>
        /// 将iPhone/iPad/iPodtouch上的全部的媒体库文件写到电脑上的媒体库对应的数据库文件(MediaLabel, AlbumInfo, ImageInfo, FriendInfo, PlaylistInfo)中
        /// </summary>
        /// <param name="dbName">媒体库文件名</param>
        /// <returns></returns>
        public bool PhotoWrite(string dbName)
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // Any nonzero return counts as success, unlike PhotoRead, which requires exactly
                // 1.
                return (baseiTransfer.UIPhotoWrite(dbName) != 0);
            }, null);
            
        }
        /// <summary>
        /// 获取版本的包含的文件信息
        /// </summary>
        /// <param name="lpVersion">输出参数，返回版本的包含的文件信息的信息</param>
        /// <returns>成功返回1，如果lpVersion为空返回1， 失败返回0</returns>
        public int GetItunesVersion(System.Text.StringBuilder lpVersion)
        {
            return (int)runner.Invoke((IntReturnHandler)delegate()
            {
                // The int is returned as the COM side gives it, and the version text is written
                // into the caller's StringBuilder.
                return (baseiTransfer.UIGetItunesVersion(lpVersion));
            }, null);
        }

        /// <summary>
        /// 取消添加照片
        /// </summary>
        /// <returns></returns>
        public bool CancelAddPhoto()
        {
            return (bool)runner.Invoke((BoolReturnHandler)delegate()
            {
                // Any nonzero return from the COM side maps to true.
                return (baseiTransfer.UICancelAddPhoto() != 0);
            }, null);
        }

        /// <summary>
        /// 释放占用的内存
        /// </summary>
        public void Dispose()
        {
            // This runs the full release path: the COM object first, then the STA thread.
            Dispose(true);
        }

        /// <summary>
        /// 释放非托管资源
        /// </summary>
        /// <param name="dispose">是否释放com 对象</param>
        protected virtual void Dispose(bool dispose)
        {
            // Both steps run only on explicit disposal. The finalizer passes false and skips them.
            if (dispose)
            {
                try
                {
                    // ReleaseComObject runs on the calling thread, not through runner. Any
                    // exception, such as the one raised when baseiTransfer was never set, is
                    // logged and swallowed, so the runner is still disposed.
                    Marshal.ReleaseComObject(baseiTransfer);
                }
                catch (Exception e)
                {
                    iTunBack.Common.UtilityTools.DebugLog.WriteException(e);
                }
                // The Synchronizer is disposed after the COM object is released, so its thread
                // outlives the object it served.
                runner.Dispose();
            }
        }

        /// <summary>
        /// 在com线程上查找指定的曲目
        /// </summary>
        /// <param name="taskinfo">需要查找的曲目信息</param>
        /// <returns></returns>
        private int FindTrackOnRunner(ref DeviceFileInfo taskinfo)
        {
            // This runs on the STA thread through FindTrack's Invoke call. taskinfo is the ref
            // slot Invoke fills from args[0] and writes back after the COM call returns.
            return baseiTransfer.UIFindTrack(ref taskinfo);
        }
    }
}
