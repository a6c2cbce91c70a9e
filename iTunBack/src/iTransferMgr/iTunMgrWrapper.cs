/*
 * Declares the managed binding to an unmanaged COM component whose methods read and change a
 * connected device's media, playlists, photos, artwork and backups, and work with the iTunes
 * library on the PC. It also declares a status enum and a notification delegate type. Callers get
 * an object that implements iTransfer through the runtime's COM interop and call its methods
 * directly. Nearly every method uses PreserveSig, so native results arrive unchanged as bool or
 * int values instead of being turned into exceptions. Data crosses the boundary as plain values,
 * wide strings, caller-sized StringBuilder buffers, structs passed by ref, out or value, and raw
 * IntPtr pointers and callbacks whose lifetime the caller manages.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Drawing;

namespace iTunBack.iTransferMgr
{
	/// <summary>
	/// The interface derives only from IUnknown, so the runtime calls each method by its position
	/// in the native vtable, not by its name. Declaration order must therefore match the native
	/// object exactly: inserting, removing or reordering a member shifts every later slot, and
	/// calls then land on the wrong native function. The Guid is the interface ID requested through
	/// QueryInterface when a COM object is cast to this type.
	/// </summary>
	[ComImport,
	 Guid("C18B41CA-2A28-4293-B717-4915A7589585"),
	 InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface iTransfer
	{
		/// <summary>
		/// With PreserveSig, a false result is only a value the caller must check, and no exception
		/// is raised. A bool return is marshaled by default as a 4-byte Win32 BOOL.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetDeviceInfo(out DeviceInfo info);
		
		/// <summary>
		/// The marshaler gives native code a buffer as large as the builder's capacity and copies
		/// back what was written there. The StringBuilder must therefore be created with at least
		/// nlen characters of capacity, and nlen must not exceed it.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetIpodName(
			[Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder iPod_Name,
			int nlen);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIEjectiPhone();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UISetBackupDir(
			[MarshalAs(UnmanagedType.LPWStr)]string pcDir,
			int emBackupType);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UISetMemo(
			[MarshalAs(UnmanagedType.LPWStr)]string pStrMemo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveBackup(
			[MarshalAs(UnmanagedType.LPWStr)]string pStrMemo);

		/// <summary>
		/// This member has no PreserveSig, so the native method is treated as returning an HRESULT.
		/// The managed signature drops that HRESULT, and a failure code is thrown as an exception.
		/// Callers of UIRestoreFile and UIStopThread must expect exceptions rather than a status
		/// value.
		/// </summary>
		void UIRestoreFile(int iWhich);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetBackupCount();

		/// <summary>
		/// The result is a raw native pointer that the marshaler neither interprets nor frees. The
		/// caller must read the data behind it itself, for example with the Marshal class.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		IntPtr UIGetBacupList();

		void UIStopThread();

		/// <summary>
		/// Enumeration pairs this count call with UIgetMediaIDbyIndex, which takes the same unType
		/// code and an index, and yields one media ID per index.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetMediaNumber(uint unType);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint UIgetMediaIDbyIndex(uint index, uint unType);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetMediaInfoByID(int AMediaId, out DeviceFileInfo AMediaInfo);

		/// <summary>
		/// The callback parameters here and further down are raw function pointers. If one comes
		/// from Marshal.GetFunctionPointerForDelegate, the delegate must stay referenced for as
		/// long as native code may call it, or the garbage collector can reclaim it. The info
		/// struct goes by ref, so any native changes to it are visible to the caller after the
		/// call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UISendMediaToiPhone(
			ref DeviceFileInfo pMediaInfo,
			[MarshalAs(UnmanagedType.LPWStr)]string mediaPath,
			[MarshalAs(UnmanagedType.LPWStr)]string mediaType,
			IntPtr callback);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetMediaFromiPhone(
			[MarshalAs(UnmanagedType.LPWStr)]string savePath,
			ref DeviceFileInfo pMediaInfo,
			IntPtr callBack);

		/// <summary>
		/// Unlike the neighbouring calls, taskInfo is passed by value, so native code works on a
		/// copy and nothing it writes comes back to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIDeleteMediaFromiPhone(uint ulID, [MarshalAs(UnmanagedType.Struct)]DeviceFileInfo taskInfo);

		/// <summary>
		/// Both totals are ref parameters, so the caller passes initialized variables and reads the
		/// results from them afterwards. The method returns no status.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIGetMediaSize(ref ulong pnMusicSize, ref ulong pnMovieSize);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint UIGetPlaylistCount();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetPlaylistInfoByIndex(uint pos, [Out] out DeviceFileAlbumInfo pinfo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetPlaylistInfoByID(ulong playlistID, ref DeviceFileAlbumInfo pInfo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		uint UIGetPlaylistSongID(uint playlist_index, uint song_index);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIAddPlaylist([MarshalAs(UnmanagedType.Struct)]ref DeviceFileAlbumInfo pInfo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIAddSongToPlaylist(uint playlist_index, uint songID);

		/// <summary>
		/// A ref ushort gives native code only the address of one 16-bit value. To pass a name
		/// longer than one character, the caller has to reference the first element of its storage,
		/// for example ref name[0] of a ushort array.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIRenamePlaylistByindex(uint pos, ref ushort name);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIDeleteSongFromPlaylist(uint playlist_index, uint song_index);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIDeleteSongFromPlaylistByID(uint playlist_index, uint id);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIDeletePlaylist(uint pos);

		/// <summary>
		/// createDefaultPlaylist is marshaled as a 4-byte Win32 BOOL, which is the default for bool
		/// parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIClearPlaylists(bool createDefaultPlaylist);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIUptoiTunes(ref DeviceFileInfo pMediaInfo, [MarshalAs(UnmanagedType.LPWStr)]string pPcFileName, IntPtr callback);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIRefresh();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UISync();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIModifyMediaInfo(uint uIId, [MarshalAs(UnmanagedType.Struct)]ref DeviceFileInfo pMediaInfo);

		/// <summary>
		/// Returns a 64-bit count straight from native code, with no separate success flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		long UIGetFreeBytes();

		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UISyncEx(IntPtr callback);

		/// <summary>
		/// pOutFileName has no MarshalAs, and a string in a COM interface is marshaled as a BSTR by
		/// default, while most other path parameters here go as LPWStr. The same applies to
		/// UISaveAllToPcDir, UISaveImage and UISaveSmallImage. The image width and height come back
		/// through the two ref ints.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveOutArtworkImageByImageID(
			string pOutFileName,
			int iImageID,
			int iImageFormat,
			ref int pOutW,
			ref int pOutH );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveOutArtworkImageBySongID(
			string pOutFileName,
			ulong uiSongID,
			int iImageFormat,
			ref int pOutW,
			ref int pOutH );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIAddArtworkAndCreateSongID(
			[MarshalAs(UnmanagedType.LPWStr)]string pImagePath,
			uint uIId,
			[MarshalAs(UnmanagedType.Struct)]ref DeviceFileInfo pMediaInfo);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIAddArtworkUseSongID(
			[MarshalAs(UnmanagedType.LPWStr)]string pImagePath,
			ulong uiSongID,
			uint uIId,
			[MarshalAs(UnmanagedType.Struct)]ref DeviceFileInfo pMediaInfo );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIDeleteArtworkPhotoBySongID(
			ulong uiSongID,
			uint uIId,
			[MarshalAs(UnmanagedType.Struct)]ref DeviceFileInfo pMediaInfo );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIDeleteArtworkPhotoByImageID(
			int iImageID,
			ulong uIId,
			[MarshalAs(UnmanagedType.Struct)]ref DeviceFileInfo pMediaInfo );

		/// <summary>
		/// Both arguments are raw pointers, and the managed side does not track them. Whatever they
		/// point to must stay valid for as long as native code may use them.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UISetCallback(IntPtr pCallback, IntPtr pCurSender);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetArtwork([MarshalAs(UnmanagedType.LPWStr)]string lpArtworkPcDir);
		/// <summary>
		/// The database name goes as a raw pointer here, unlike UIPhotoWrite, which takes an LPWStr
		/// string. The caller allocates the native string, for example with
		/// Marshal.StringToHGlobalUni, and frees it after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIPhotoRead(IntPtr lpszPhotoDBName);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIPhotoWrite([MarshalAs(UnmanagedType.LPWStr)]string lpszPhotoDBName);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIAddPhoto([MarshalAs(UnmanagedType.LPWStr)]string szFileName, uint ulAlbumId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIMoveToAlbum(uint ulPhotoId, uint ulFromAlbumId, uint ulToAlbumId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UICopyToAlbum(uint ulFromAlbum, uint ulFromWhich, uint ulToAlbum);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIDeleteAlbum(uint ulAlbumId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIDeleteAlbumAndPhoto(uint ulAlbumId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIDeletePhoto();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UICreateMhif(int iMhifCount);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIIniMhif(int index, uint CorrID, uint ImageSize);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetCountFileList();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetCountAlbum();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UICreateAlbum([MarshalAs(UnmanagedType.LPWStr)]string pAlbumName);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIRenameAlbum(uint ulAlbumId, [MarshalAs(UnmanagedType.LPWStr)]string pAlbumName);
		/// <summary>
		/// No buffer length is passed, so native code cannot know the builder's size. The builder
		/// must be created with enough capacity for the longest name that can be written. The same
		/// holds for UIGetiTunesMusicFolder, UIGetVideoNameByIndex and UIGetPhotoNameByIndex.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetAlbumName(uint ulAlbumId, 
							[Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder pAlbumName);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetCountPhotoInAlbum(uint ulAlbumId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetImageIdInAlbum(uint ulAlbumId, uint ulIdImage);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPhotoNumber();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPhotoIDbyIndex(uint index);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPhotoInfoByIndex(uint index, [MarshalAs(UnmanagedType.Struct)] ref PhotoInfo pInfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPhotoInfoByID(uint ulID, [MarshalAs(UnmanagedType.Struct)] ref PhotoInfo pInfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIClearPhoto();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIDeletePhotoByID(uint ulID);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIDeletePhotoByIndex(uint index);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPhotoSize(ref UInt64 pnPhotoSize);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveImageByIndex([MarshalAs(UnmanagedType.LPWStr)]string lpszName, uint index, int format);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveImageByID([MarshalAs(UnmanagedType.LPWStr)]string lpszName, uint id, int format);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveAllToPcDir(string pFolder);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIRotateLeft90([MarshalAs(UnmanagedType.LPWStr)]string pRotateFile, int iAngle);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIRotateRight90([MarshalAs(UnmanagedType.LPWStr)]string pRotateFile, int iAngle);
		/// <summary>
		/// The Rectangle is passed by value as its four int fields, and hModule is handed over as a
		/// raw handle.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UISetWatermarkSrcID(IntPtr hModule, [MarshalAs(UnmanagedType.LPWStr)]string pID,
			[MarshalAs(UnmanagedType.LPWStr)]string pFileName, System.Drawing.Rectangle pRect, int nOpacity);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIRePhotoRead();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UIAddDeletePhotoList(uint ulAlbumId, uint ulPhotoId);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UISaveImage(string lpDir, uint iAlbum, uint iFromIndex, int iCount, int iFormat);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		void UISaveSmallImage(string lpDir, uint iAlbum, uint iFromIndex, int iCount, int iFormat);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UISaveSmallImageByID([MarshalAs(UnmanagedType.LPWStr)]string lpszName, uint id, int format);

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIInitItunesList();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetAudioCount();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetVideoCount();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetAllCount();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetAudioByIndex(int iIndex, [MarshalAs(UnmanagedType.Struct)] ref DeviceFileInfo pMediaInfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetAudioByFileName([MarshalAs(UnmanagedType.LPWStr)]string pFileName, ref DeviceFileInfo pMediaInfo );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetVideoByIndex(int iIndex, [MarshalAs(UnmanagedType.Struct)] ref DeviceFileInfo pMediaInfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetVideoByFileName([MarshalAs(UnmanagedType.LPWStr)]string pFileName, ref DeviceFileInfo pMediaInfo);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetiTunesMusicFolder(
			[Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder pMusicFolder );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UICreatePlaylisttoiTunes( [MarshalAs(UnmanagedType.LPWStr)]string pListName );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPCPlayListCount();
		/// <summary>
		/// On success pOutItem receives a native pointer. UIFindPlaylistItme takes that pointer as
		/// pInItem, so this find call must come first.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIFindPlaylist([MarshalAs(UnmanagedType.LPWStr)]string pInName, ref IntPtr pOutItem );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIFindPlaylistItme(IntPtr pInItem, uint dwItemID );
		/// <summary>
		/// Native code fills pOutSmart through the ref int, marshaled as I4, and writes the name
		/// into the preallocated builder.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetPlayListItem([Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder pOutName, int iInIndex, [MarshalAs(UnmanagedType.I4)] ref int pOutSmart );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIUptoiTunesLibByID([MarshalAs(UnmanagedType.LPWStr)]string pcFilePath, int lInPlaylistID );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIUptoiTunesLibByName([MarshalAs(UnmanagedType.LPWStr)]string pcFilePath, [MarshalAs(UnmanagedType.LPWStr)]string pInPlaylistName );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIInitVideoAndPhoto();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetVideoorPhotoCount(int iType);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetVideoNameByIndex(int index, [Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder pVideoName);
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetPhotoNameByIndex(int index, 
			[Out, MarshalAs(UnmanagedType.LPWStr)]StringBuilder pPhotoName );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetVideoOrPhoto(
			[MarshalAs(UnmanagedType.LPWStr)]string pSourceName,
			[MarshalAs(UnmanagedType.LPWStr)]string pDestPathName );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIDeleteVideoOrPhoto([MarshalAs(UnmanagedType.LPWStr)]string pSourceName );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIInitTrackList();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIFindTrack(ref DeviceFileInfo taskInfo );

		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UICancelAddPhoto();
		[MethodImpl(MethodImplOptions.PreserveSig)]
		int UIGetItunesVersion(StringBuilder lpVersion );
		[MethodImpl(MethodImplOptions.PreserveSig)]
		bool UIGetIsCheckManuallyManage();
	}

	/// <summary>
	/// The values are implicit and numbered from 0 in declaration order, so isiTunesOK is 0 and
	/// isiTunesVersionHigher is 6. Inserting a member renumbers every value after it, which changes
	/// any stored or compared codes.
	/// </summary>
	public enum iTunesState
	{
		isiTunesOK,
		isNOiTunes,//没有iTunes安装
		isiTunesLock,//iTunes Sync 锁定，有可能是 itunes 插入了设备，也有可能是现在自动同步
		isiTunesNoService,//AppleMobileDeviceService无法连接
		isQuickTimeError,
		isiTunesVersionLower,
		isiTunesVersionHigher,
	}

	/// <summary>
	/// Each call carries a single int code. If an instance is converted to a function pointer for
	/// native code, it must stay referenced while native code can call it.
	/// </summary>
	public delegate void iTunesModalDialogEvent(int NotifiCode);
}
