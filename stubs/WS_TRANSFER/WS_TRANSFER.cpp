/*
 * Stand-in for WS_TRANSFER.dll, the maker's native access to Apple devices (iPhone, iPod, iPad) and
 * to the iTunes library. It is built as libWS_TRANSFER.so and exports GetiPodBLLMgr, which hands out
 * the IBaseiPodBLL object; every connected device is an iTransfer object. Both are IUnknown vtables
 * in the order of the C# declarations (IBaseiPodBLL.cs, iTunMgrWrapper.cs). 64-bit only (no stdcall).
 *
 * Devices: every folder under $ITUNBACK_DEVICES that holds a device.txt is a connected device.
 *   device.txt      lines Key=Value: Name=..., Model=iPhone 4, Version=4.3.3, ManuallyManage=1 (optional)
 *   Music, Movies, "TV Shows", Podcasts, "iTunes U", "Voice Memos", Audiobooks, ePub, PDF, Ringtones
 *                   media files; the folder gives the media type, the file name the title
 *   X.jpg|X.png|X.bmp beside a media file X.ext is its cover art
 *   Playlists/<name>.txt   a playlist: one file per line, as "Music/X.mp3" or just "X.mp3"
 *   Photos          the photo library; each sub-folder Photos/<album> is a photo album
 *   DCIM            the camera roll (pictures and videos)
 *   Playlist 0 is the device's library; the user playlists follow, then the system playlists
 *   "Podcasts", "iTunes U" and "Voice Memos" when the device has such items.
 *   A device.txt appearing is a connect (notification 1), its folder vanishing or UIEjectiPhone a
 *   disconnect (2); the folder is polled every 500 ms. An ejected folder must vanish before it
 *   connects again.
 * iTunes: $HOME/Music/iTunes/iTunes Music Library.xml (a plist, created when absent) and the media
 *   folder $HOME/Music/iTunes/iTunes Media. A file "iTunes Modal Dialog" in $HOME/Music/iTunes stands
 *   for an iTunes modal dialog: its appearing sends code 6, its going code 7.
 * A copy is cancelled by the marker %TEMP%\WSStop.ws (TEMP unset: /WSStop.ws), CancelOperator or
 * UIStopThread.
 */
#include <atomic>
#include <chrono>
#include <cstddef>
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <algorithm>
#include <map>
#include <mutex>
#include <set>
#include <string>
#include <thread>
#include <vector>
#include <dirent.h>
#include <sys/stat.h>
#include <unistd.h>

typedef int32_t BOOL;
typedef int32_t HRESULT;
struct GUID { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; };
static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_IBaseiPodBLL = {0x5E0A7C1B, 0x3D64, 0x4F8E, {0x9A, 0x21, 0xB7, 0xC4, 0xD9, 0xE6, 0xF0, 0x31}};
static const GUID IID_iTransfer = {0xC18B41CA, 0x2A28, 0x4293, {0xB7, 0x17, 0x49, 0x15, 0xA7, 0x58, 0x95, 0x85}};

// Layouts of DeviceFileInfo.cs, DeviceInfo.cs and DeviceFileAlbumInfo.cs.
struct DeviceFileInfo {
    uint64_t dbid; uint32_t MediaType, size, length, dwTrackID, ulArtworkID; uint8_t ucHasArtwork;
    char16_t Title[256], Artist[256], Album[256], Genre[128], pfiletype[64], Location[260];
};
struct DeviceInfo { char16_t DeviceName[256], TypeName[64], Version[32]; };
struct DeviceFileAlbumInfo { char16_t Title[256]; BOOL SmartPalylist; uint32_t SongCount; };
static_assert(sizeof(DeviceFileInfo) == 2472 && offsetof(DeviceFileInfo, Title) == 30, "Marshal.SizeOf/OffsetOf on the C# side");
static_assert(sizeof(DeviceInfo) == 704 && sizeof(DeviceFileAlbumInfo) == 520, "Marshal.SizeOf on the C# side");

typedef void (*ConnectNotify)(void* sender, void* receiver, int code, int param);
typedef void (*SyncEvent)(void* sender, const char* fileName, int code, int param);
enum { CODE_CONNECT = 1, CODE_DISCONNECT = 2, CODE_DONE = 1, CODE_FAILED = 2, CODE_DIALOG_SHOWN = 6,
       CODE_DIALOG_GONE = 7, THE_NOTIFY_TRANSFER_FILE_WRITE = 1001 };

// ---- strings and files ----
static std::string U8(const char16_t* s)
{
    std::string r;
    for (; s && *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) r += char(c);
        else if (c < 0x800) { r += char(0xC0 | c >> 6); r += char(0x80 | (c & 63)); }
        else if (c < 0x10000) { r += char(0xE0 | c >> 12); r += char(0x80 | ((c >> 6) & 63)); r += char(0x80 | (c & 63)); }
        else { r += char(0xF0 | c >> 18); r += char(0x80 | ((c >> 12) & 63)); r += char(0x80 | ((c >> 6) & 63)); r += char(0x80 | (c & 63)); }
    }
    return r;
}

// Writes s as UTF-16 into d, at most cap - 1 units plus the terminating zero.
static void Put16(char16_t* d, size_t cap, const std::string& s)
{
    size_t n = 0;
    for (size_t i = 0; i < s.size() && n + 1 < cap;) {
        uint32_t c = (unsigned char)s[i++];
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more ? (0x3F >> more) : 0x7F;
        while (more-- && i < s.size()) c = (c << 6) | (s[i++] & 63);
        if (c >= 0x10000) {
            if (n + 2 >= cap) break;
            d[n++] = char16_t(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        d[n++] = char16_t(c);
    }
    d[n] = 0;
}

// The C# side turns every '/' into '\' before a path crosses (CheckFilePath.cs).
static std::string UnixPath(const char16_t* p)
{
    std::string s = U8(p);
    std::replace(s.begin(), s.end(), '\\', '/');
    return s;
}

static std::string Lower(std::string s) { for (char& c : s) c = (char)tolower((unsigned char)c); return s; }
static std::string BaseName(const std::string& p) { size_t i = p.rfind('/'); return i == std::string::npos ? p : p.substr(i + 1); }
static std::string Stem(const std::string& n) { size_t i = n.rfind('.'); return i == std::string::npos || i == 0 ? n : n.substr(0, i); }
static std::string Ext(const std::string& n) { size_t i = n.rfind('.'); return i == std::string::npos ? "" : Lower(n.substr(i + 1)); }
static bool IsFile(const std::string& p) { struct stat st; return stat(p.c_str(), &st) == 0 && S_ISREG(st.st_mode); }
static bool IsDir(const std::string& p) { struct stat st; return stat(p.c_str(), &st) == 0 && S_ISDIR(st.st_mode); }
static uint64_t FileSize(const std::string& p) { struct stat st; return stat(p.c_str(), &st) == 0 ? (uint64_t)st.st_size : 0; }
static bool IsImage(const std::string& n) { std::string e = Ext(n); return e == "jpg" || e == "jpeg" || e == "png" || e == "bmp" || e == "gif"; }
static bool IsVideo(const std::string& n) { std::string e = Ext(n); return e == "mov" || e == "mp4" || e == "m4v" || e == "3gp"; }

static void MakeDirs(const std::string& dir)
{
    for (size_t i = 1; i <= dir.size(); i++)
        if (i == dir.size() || dir[i] == '/') mkdir(dir.substr(0, i).c_str(), 0755);
}

// Sorted names of the visible entries of dir that are files (or folders).
static std::vector<std::string> List(const std::string& dir, bool folders)
{
    std::vector<std::string> r;
    if (DIR* d = opendir(dir.c_str())) {
        while (dirent* e = readdir(d))
            if (e->d_name[0] != '.' && (folders ? IsDir(dir + "/" + e->d_name) : IsFile(dir + "/" + e->d_name))) r.push_back(e->d_name);
        closedir(d);
    }
    std::sort(r.begin(), r.end());
    return r;
}

static bool ReadText(const std::string& path, std::string& text)
{
    FILE* f = fopen(path.c_str(), "rb");
    if (!f) return false;
    char buf[65536];
    size_t n;
    text.clear();
    while ((n = fread(buf, 1, sizeof buf, f)) > 0) text.append(buf, n);
    fclose(f);
    return true;
}

static std::vector<std::string> Lines(const std::string& text)
{
    std::vector<std::string> r;
    size_t b = 0;
    while (b < text.size()) {
        size_t e = text.find('\n', b);
        if (e == std::string::npos) e = text.size();
        std::string l = text.substr(b, e - b);
        while (!l.empty() && (l.back() == '\r' || l.back() == ' ' || l.back() == '\t')) l.pop_back();
        if (!l.empty()) r.push_back(l);
        b = e + 1;
    }
    return r;
}

// Copies src to dst, creating dst's folder. A failed or cancelled copy leaves no dst behind.
template <class Cancelled> static bool CopyFile(const std::string& src, const std::string& dst, Cancelled cancelled)
{
    FILE* in = fopen(src.c_str(), "rb");
    if (!in) return false;
    MakeDirs(dst.substr(0, dst.rfind('/')));
    FILE* out = fopen(dst.c_str(), "wb");
    if (!out) { fclose(in); return false; }
    char buf[65536];
    size_t n;
    bool ok = true;
    while (ok && (n = fread(buf, 1, sizeof buf, in)) > 0) ok = !cancelled() && fwrite(buf, 1, n, out) == n;
    ok = ok && !ferror(in);
    fclose(in);
    ok = fclose(out) == 0 && ok;
    if (!ok) unlink(dst.c_str());
    return ok;
}
static bool CopyFile(const std::string& src, const std::string& dst) { return CopyFile(src, dst, [] { return false; }); }

// ---- iTunes library ----
struct LTrack { uint32_t id = 0, time = 0; uint64_t size = 0; std::string name, kind, artist, album, genre, location; };
struct LList { uint32_t id = 0; bool master = false; std::string name; std::vector<uint32_t> items; };
struct Library { std::vector<LTrack> tracks; std::vector<LList> lists; uint32_t nextId = 100; bool ok = true; };

static std::mutex libLock;
static std::string Home() { const char* h = getenv("HOME"); return h ? h : ""; }
static std::string iTunesDir() { return Home() + "/Music/iTunes"; }
static std::string LibraryFile() { return iTunesDir() + "/iTunes Music Library.xml"; }
static std::string MediaDir() { return iTunesDir() + "/iTunes Media"; }
static const char* kVersion = "10.7.0.21";

// A plist node: dict (keys[i] names kids[i]), array, or a leaf with its text.
struct PNode { std::string tag, text; std::vector<std::string> keys; std::vector<PNode> kids; };

static std::string Unescape(const std::string& s)
{
    std::string r;
    for (size_t i = 0; i < s.size(); i++) {
        size_t e = s[i] == '&' ? s.find(';', i) : std::string::npos;
        if (e == std::string::npos) { r += s[i]; continue; }
        std::string n = s.substr(i + 1, e - i - 1);
        if (n == "amp") r += '&'; else if (n == "lt") r += '<'; else if (n == "gt") r += '>';
        else if (n == "quot") r += '"'; else if (n == "apos") r += '\'';
        else if (!n.empty() && n[0] == '#') {
            char16_t u[2] = {(char16_t)strtoul(n.c_str() + (n[1] == 'x' ? 2 : 1), nullptr, n[1] == 'x' ? 16 : 10), 0};
            r += U8(u);
        }
        i = e;
    }
    return r;
}

static std::string Escape(const std::string& s)
{
    std::string r;
    for (char c : s) {
        if (c == '&') r += "&amp;"; else if (c == '<') r += "&lt;"; else if (c == '>') r += "&gt;";
        else if (c == '"') r += "&quot;"; else r += c;
    }
    return r;
}

// Reads the element at x[p]; skips declarations, comments and the DOCTYPE before it.
static bool ParseNode(const std::string& x, size_t& p, PNode& n)
{
    for (;;) {
        p = x.find('<', p);
        if (p == std::string::npos) return false;
        if (x.compare(p, 4, "<!--") == 0) p = x.find("-->", p);
        else if (x[p + 1] == '?' || x[p + 1] == '!') p = x.find('>', p);
        else break;
        if (p == std::string::npos) return false;
    }
    size_t e = x.find('>', p);
    if (e == std::string::npos || x[p + 1] == '/') return false;
    bool empty = x[e - 1] == '/';
    n.tag = x.substr(p + 1, x.find_first_of(" />", p + 1) - p - 1);
    p = e + 1;
    if (empty) return true;
    if (n.tag == "dict" || n.tag == "array" || n.tag == "plist") {
        for (;;) {
            size_t q = x.find('<', p);
            if (q == std::string::npos) return false;
            if (x[q + 1] == '/') { p = x.find('>', q) + 1; return true; }
            PNode k;
            if (!ParseNode(x, p, k)) return false;
            if (n.tag == "dict" && k.tag == "key") {
                PNode v;
                if (!ParseNode(x, p, v)) return false;
                n.keys.push_back(k.text);
                n.kids.push_back(v);
            } else {
                n.keys.push_back("");
                n.kids.push_back(k);
            }
        }
    }
    size_t c = x.find("</" + n.tag, p);
    if (c == std::string::npos) return false;
    n.text = Unescape(x.substr(p, c - p));
    p = x.find('>', c) + 1;
    return true;
}

static const PNode* Get(const PNode& dict, const std::string& key)
{
    for (size_t i = 0; i < dict.keys.size(); i++)
        if (dict.keys[i] == key) return &dict.kids[i];
    return nullptr;
}
static std::string Str(const PNode& d, const char* k) { const PNode* v = Get(d, k); return v ? v->text : ""; }
static uint64_t Num(const PNode& d, const char* k) { return strtoull(Str(d, k).c_str(), nullptr, 10); }

static std::string FileUrl(const std::string& path)
{
    std::string r = "file://localhost";
    for (unsigned char c : path) {
        char h[4];
        if (isalnum(c) || strchr("/-._~", c)) r += (char)c;
        else { snprintf(h, sizeof h, "%%%02X", c); r += h; }
    }
    return r;
}

static void SaveLib(const Library& L)
{
    if (!L.ok) return;   // never overwrite a library that could not be read
    std::string x = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
        "<!DOCTYPE plist PUBLIC \"-//Apple Computer//DTD PLIST 1.0//EN\" \"http://www.apple.com/DTDs/PropertyList-1.0.dtd\">\n"
        "<plist version=\"1.0\">\n<dict>\n\t<key>Major Version</key><integer>1</integer>\n\t<key>Minor Version</key><integer>1</integer>\n"
        "\t<key>Application Version</key><string>" + std::string(kVersion) + "</string>\n"
        "\t<key>Music Folder</key><string>" + Escape(FileUrl(MediaDir() + "/")) + "</string>\n\t<key>Tracks</key>\n\t<dict>\n";
    for (const LTrack& t : L.tracks) {
        std::string id = std::to_string(t.id);
        x += "\t\t<key>" + id + "</key>\n\t\t<dict>\n\t\t\t<key>Track ID</key><integer>" + id + "</integer>\n"
            "\t\t\t<key>Name</key><string>" + Escape(t.name) + "</string>\n";
        if (!t.artist.empty()) x += "\t\t\t<key>Artist</key><string>" + Escape(t.artist) + "</string>\n";
        if (!t.album.empty()) x += "\t\t\t<key>Album</key><string>" + Escape(t.album) + "</string>\n";
        if (!t.genre.empty()) x += "\t\t\t<key>Genre</key><string>" + Escape(t.genre) + "</string>\n";
        x += "\t\t\t<key>Kind</key><string>" + Escape(t.kind) + "</string>\n"
            "\t\t\t<key>Size</key><integer>" + std::to_string(t.size) + "</integer>\n"
            "\t\t\t<key>Total Time</key><integer>" + std::to_string(t.time) + "</integer>\n"
            "\t\t\t<key>Track Type</key><string>File</string>\n"
            "\t\t\t<key>Location</key><string>" + Escape(t.location) + "</string>\n\t\t</dict>\n";
    }
    x += "\t</dict>\n\t<key>Playlists</key>\n\t<array>\n";
    for (const LList& l : L.lists) {
        x += "\t\t<dict>\n\t\t\t<key>Name</key><string>" + Escape(l.name) + "</string>\n";
        if (l.master) x += "\t\t\t<key>Master</key><true/>\n\t\t\t<key>Visible</key><false/>\n";
        x += "\t\t\t<key>Playlist ID</key><integer>" + std::to_string(l.id) + "</integer>\n\t\t\t<key>All Items</key><true/>\n"
            "\t\t\t<key>Playlist Items</key>\n\t\t\t<array>\n";
        for (uint32_t id : l.items) x += "\t\t\t\t<dict>\n\t\t\t\t\t<key>Track ID</key><integer>" + std::to_string(id) + "</integer>\n\t\t\t\t</dict>\n";
        x += "\t\t\t</array>\n\t\t</dict>\n";
    }
    x += "\t</array>\n</dict>\n</plist>\n";
    // Written beside and renamed, so a reader never sees half a file.
    std::string tmp = LibraryFile() + ".tmp";
    if (FILE* f = fopen(tmp.c_str(), "wb")) {
        bool ok = fwrite(x.data(), 1, x.size(), f) == x.size();
        if (fclose(f) == 0 && ok) rename(tmp.c_str(), LibraryFile().c_str());
    }
}

// Reads the library (libLock held); creates it, with its media folder, when absent.
static Library LoadLib()
{
    Library L;
    std::string x;
    MakeDirs(MediaDir());
    if (!ReadText(LibraryFile(), x)) {
        LList master;
        master.id = L.nextId++;
        master.master = true;
        master.name = "Library";
        L.lists.push_back(master);
        SaveLib(L);
        return L;
    }
    PNode plist, root;
    size_t p = 0;
    if (!ParseNode(x, p, plist) || plist.kids.empty()) { L.ok = false; return L; }
    root = plist.kids[0];
    if (const PNode* tracks = Get(root, "Tracks"))
        for (const PNode& d : tracks->kids) {
            LTrack t;
            t.id = (uint32_t)Num(d, "Track ID");
            t.time = (uint32_t)Num(d, "Total Time");
            t.size = Num(d, "Size");
            t.name = Str(d, "Name"); t.kind = Str(d, "Kind"); t.artist = Str(d, "Artist");
            t.album = Str(d, "Album"); t.genre = Str(d, "Genre"); t.location = Str(d, "Location");
            L.tracks.push_back(t);
            L.nextId = std::max(L.nextId, t.id + 1);
        }
    if (const PNode* lists = Get(root, "Playlists"))
        for (const PNode& d : lists->kids) {
            LList l;
            l.id = (uint32_t)Num(d, "Playlist ID");
            l.name = Str(d, "Name");
            const PNode* m = Get(d, "Master");
            l.master = m && m->tag == "true";
            if (const PNode* items = Get(d, "Playlist Items"))
                for (const PNode& i : items->kids) l.items.push_back((uint32_t)Num(i, "Track ID"));
            L.lists.push_back(l);
            L.nextId = std::max(L.nextId, l.id + 1);
        }
    return L;
}

static LList* FindList(Library& L, const std::string& name)
{
    for (LList& l : L.lists)
        if (l.name == name) return &l;
    return nullptr;
}

static std::string Kind(const std::string& ext)
{
    static const char* kinds[][2] = {{"mp3", "MPEG audio file"}, {"m4a", "AAC audio file"}, {"m4b", "AAC audio book file"},
        {"m4r", "Ringtone"}, {"wav", "WAV audio file"}, {"m4v", "MPEG-4 video file"}, {"mp4", "MPEG-4 video file"},
        {"mov", "QuickTime movie file"}, {"epub", "Book"}, {"pdf", "PDF document"}};
    for (auto& k : kinds)
        if (ext == k[0]) return k[1];
    std::string e = ext;
    for (char& c : e) c = (char)toupper((unsigned char)c);
    return e + " file";
}

// The id of the library track for the file at path, adding the track when iTunes lacks it.
static uint32_t AddTrack(Library& L, const std::string& path, const DeviceFileInfo* info)
{
    std::string url = FileUrl(path);
    for (const LTrack& t : L.tracks)
        if (t.location == url) return t.id;
    LTrack t;
    t.id = L.nextId++;
    t.location = url;
    t.size = FileSize(path);
    t.kind = Kind(Ext(path));
    t.name = info ? U8(info->Title) : "";
    if (t.name.empty()) t.name = Stem(BaseName(path));
    if (info) { t.time = info->length; t.artist = U8(info->Artist); t.album = U8(info->Album); t.genre = U8(info->Genre); }
    L.tracks.push_back(t);
    for (LList& l : L.lists)
        if (l.master) l.items.push_back(t.id);
    return t.id;
}

// The title the way UIHelper.CheckMediaTitle cleans it.
static std::string CleanTitle(const std::string& s)
{
    std::string r;
    for (char c : s)
        if (!strchr("/\\:*\"<>|?\r\n[]\t\x01", c)) r += c;
    return r;
}

// ---- devices ----
struct Track { uint32_t id, type; uint64_t size; std::string rel, art; };
struct Playlist { std::string name; std::vector<uint32_t> ids; };
struct Photo { uint32_t id; std::string rel; };

static const struct { const char* dir; uint32_t type; } kCategories[] = {
    {"Music", 1}, {"Movies", 2}, {"TV Shows", 64}, {"Podcasts", 4}, {"iTunes U", 2097153}, {"Voice Memos", 1048577},
    {"Audiobooks", 8}, {"ePub", 0x400000}, {"PDF", 0x800000}, {"Ringtones", 0x4000}};
static const struct { const char* name; uint32_t type; } kSystemPlaylists[] = {
    {"Podcasts", 4}, {"iTunes U", 2097153}, {"Voice Memos", 1048577}};

static std::atomic<int> cancelCount{0};   // CancelOperator calls

struct Device {
    void** vtbl;
    std::atomic<long> refs{1};
    std::string dir, name, model, version;
    bool manual = false;
    std::atomic<bool> gone{false}, eject{false};
    std::atomic<int> stops{0};
    std::vector<Track> tracks;
    std::vector<Playlist> lists;
    std::vector<std::string> albums;
    std::vector<std::vector<Photo>> photos;   // per album; album 0 is the photo library
    std::vector<std::string> camPhotos, camVideos;

    // Reads device.txt and the media; ids come from the paths, so they stay the same across scans.
    void Scan()
    {
        std::string text;
        name = BaseName(dir); model = "iPhone 4"; version = "4.3.3"; manual = false;
        ReadText(dir + "/device.txt", text);
        for (const std::string& l : Lines(text)) {
            size_t eq = l.find('=');
            std::string k = l.substr(0, eq), v = eq == std::string::npos ? "" : l.substr(eq + 1);
            if (k == "Name") name = v; else if (k == "Model") model = v; else if (k == "Version") version = v;
            else if (k == "ManuallyManage") manual = v == "1";
        }
        std::set<uint32_t> used;
        auto id = [&](const std::string& key) {
            uint32_t h = 2166136261u;
            for (unsigned char c : key) h = (h ^ c) * 16777619u;
            uint32_t i = h % 0x3FFFFF00u + 16;
            while (!used.insert(i).second) i++;
            return i;
        };
        tracks.clear(); lists.clear(); albums.clear(); photos.clear();
        for (auto& c : kCategories) {
            std::vector<std::string> files = List(dir + "/" + c.dir, false);
            for (const std::string& f : files) {
                if (IsImage(f) || Ext(f).empty()) continue;   // the C# side takes the extension from Location
                Track t{0, c.type, FileSize(dir + "/" + c.dir + "/" + f), std::string(c.dir) + "/" + f, ""};
                t.id = id(t.rel);
                for (const std::string& a : files)
                    if (IsImage(a) && Stem(a) == Stem(f) && t.art.empty()) t.art = std::string(c.dir) + "/" + a;
                tracks.push_back(t);
            }
        }
        Playlist all{name, {}};
        for (const Track& t : tracks) all.ids.push_back(t.id);
        lists.push_back(all);
        for (const std::string& f : List(dir + "/Playlists", false)) {
            if (Ext(f) != "txt") continue;
            Playlist p{Stem(f), {}};
            ReadText(dir + "/Playlists/" + f, text);
            for (std::string l : Lines(text)) {
                std::replace(l.begin(), l.end(), '\\', '/');
                for (const Track& t : tracks)
                    if (t.rel == l || BaseName(t.rel) == l) { p.ids.push_back(t.id); break; }
            }
            lists.push_back(p);
        }
        for (auto& s : kSystemPlaylists) {
            Playlist p{s.name, {}};
            for (const Track& t : tracks)
                if (t.type == s.type) p.ids.push_back(t.id);
            if (!p.ids.empty()) lists.push_back(p);
        }
        albums.push_back("Photo Library");
        photos.resize(1);
        for (const std::string& f : List(dir + "/Photos", false))
            if (IsImage(f)) photos[0].push_back({id("Photos/" + f), "Photos/" + f});
        for (const std::string& a : List(dir + "/Photos", true)) {
            albums.push_back(a);
            photos.push_back({});
            for (const std::string& f : List(dir + "/Photos/" + a, false))
                if (IsImage(f)) {
                    std::string rel = "Photos/" + a + "/" + f;
                    photos.back().push_back({id(rel), rel});
                    photos[0].push_back(photos.back().back());
                }
        }
        camPhotos.clear(); camVideos.clear();
        for (const std::string& f : List(dir + "/DCIM", false))
            if (IsImage(f)) camPhotos.push_back(f); else if (IsVideo(f)) camVideos.push_back(f);
    }

    std::vector<const Track*> Filter(uint32_t type)
    {
        std::vector<const Track*> r;
        if (!gone)
            for (const Track& t : tracks)
                if (type == 0 || t.type == type) r.push_back(&t);
        return r;
    }
    const Track* ById(uint64_t id)
    {
        for (const Track& t : tracks)
            if (t.id == id) return &t;
        return nullptr;
    }
};

// ---- notifications ----
static std::mutex watchLock;
static ConnectNotify notifyCb, dialogCb;
static void* notifyReceiver;
static int subscription;                       // counts NotificationSubscribe calls
static std::map<std::string, Device*> connected;   // device folder -> its iTransfer object
static std::set<std::string> ejected;          // ejected folders that have not vanished yet
static bool watching;
static long Release(Device* d);
static Device* NewDevice(const std::string& dir);

static void Watch()
{
    int seen = 0, tick = 0;
    bool dialog = false;
    // Objects the watcher no longer holds are released 30 s (60 ticks) later, so a handler that is
    // still about to wrap the pointer finds it alive.
    std::vector<std::pair<Device*, int>> retired;
    std::this_thread::sleep_for(std::chrono::milliseconds(200));
    for (;;) {
        struct Event { ConnectNotify cb; Device* dev; void* receiver; int code; };
        std::vector<Event> events;
        {
            std::lock_guard<std::mutex> g(watchLock);
            const char* root = getenv("ITUNBACK_DEVICES");
            std::set<std::string> present;
            if (root && notifyCb)
                for (const std::string& f : List(root, true))
                    if (IsFile(std::string(root) + "/" + f + "/device.txt")) present.insert(std::string(root) + "/" + f);
            for (auto i = ejected.begin(); i != ejected.end();) i = present.count(*i) ? std::next(i) : ejected.erase(i);
            // A new subscriber is told about every device, each with a fresh object.
            if (seen != subscription) {
                seen = subscription;
                for (auto& c : connected) retired.push_back({c.second, tick + 60});
                connected.clear();
            }
            for (auto i = connected.begin(); i != connected.end();) {
                Device* d = i->second;
                if (present.count(i->first) && !d->eject) { ++i; continue; }
                if (d->eject) ejected.insert(i->first);
                d->gone = true;
                events.push_back({notifyCb, d, notifyReceiver, CODE_DISCONNECT});
                i = connected.erase(i);
            }
            for (const std::string& f : present)
                if (!connected.count(f) && !ejected.count(f)) {
                    Device* d = NewDevice(f);
                    connected[f] = d;
                    events.push_back({notifyCb, d, notifyReceiver, CODE_CONNECT});
                }
            bool shown = IsFile(iTunesDir() + "/iTunes Modal Dialog");
            if (dialogCb && shown != dialog) events.push_back({dialogCb, nullptr, nullptr, shown ? CODE_DIALOG_SHOWN : CODE_DIALOG_GONE});
            dialog = dialogCb ? shown : false;
        }
        // Called without the lock, so a handler may call back into this library, and from a thread
        // that ends: Mono waits at exit for a native thread that has once called into it.
        if (!events.empty())
            std::thread([&] { for (Event& e : events) e.cb(e.dev, e.receiver, e.code, 0); }).join();
        for (Event& e : events)
            if (e.code == CODE_DISCONNECT) retired.push_back({e.dev, tick + 60});
        for (auto i = retired.begin(); i != retired.end();)
            if (i->second <= tick) { Release(i->first); i = retired.erase(i); } else ++i;
        tick++;
        std::this_thread::sleep_for(std::chrono::milliseconds(500));
    }
}

static void StartWatching()
{
    if (!watching) {
        watching = true;
        std::thread(Watch).detach();
    }
}

// ---- iTransfer (one per device) ----
static HRESULT QueryInterface(void* self, const GUID* iid, void** out, const GUID& own);
static long AddRef(void* self) { return ++((Device*)self)->refs; }
static long Release(Device* d)
{
    long n = --d->refs;
    if (n == 0) delete d;
    return n;
}
static long D_Release(void* self) { return Release((Device*)self); }
static HRESULT D_QueryInterface(void* self, const GUID* iid, void** out) { return QueryInterface(self, iid, out, IID_iTransfer); }
static long Zero() { return 0; }   // every slot no caller reaches; also S_OK for UIRestoreFile

static BOOL UIGetDeviceInfo(Device* d, DeviceInfo* info)
{
    memset(info, 0, sizeof *info);
    Put16(info->DeviceName, 256, d->name);
    Put16(info->TypeName, 64, d->model);
    Put16(info->Version, 32, d->version);
    return 1;
}

// The disconnect is sent from the watcher thread.
static BOOL UIEjectiPhone(Device* d)
{
    if (d->gone) return 0;
    d->eject = true;
    return 1;
}

static HRESULT UIStopThread(Device* d) { d->stops++; return 0; }
static int UIGetMediaNumber(Device* d, uint32_t type) { return (int)d->Filter(type).size(); }

static uint32_t UIgetMediaIDbyIndex(Device* d, uint32_t index, uint32_t type)
{
    std::vector<const Track*> t = d->Filter(type);
    return index < t.size() ? t[index]->id : 0;
}

static BOOL UIGetMediaInfoByID(Device* d, int id, DeviceFileInfo* info)
{
    memset(info, 0, sizeof *info);
    const Track* t = d->ById((uint32_t)id);
    if (!t) return 0;
    std::string file = BaseName(t->rel), rel = t->rel;
    std::replace(rel.begin(), rel.end(), '/', '\\');
    info->dbid = t->id;
    info->MediaType = t->type;
    info->size = (uint32_t)t->size;
    info->ulArtworkID = t->art.empty() ? 0 : t->id;
    info->ucHasArtwork = t->art.empty() ? 0 : 1;
    Put16(info->Title, 256, Stem(file));
    Put16(info->pfiletype, 64, Kind(Ext(file)));
    Put16(info->Location, 260, rel);
    return 1;
}

static std::string MarkerFile()
{
    const char* t = getenv("TEMP");
    std::string m = std::string(t ? t : "") + "/WSStop.ws";
    std::replace(m.begin(), m.end(), '\\', '/');
    return m;
}

// Copies the track named by info (dbid, else Location) to savePath, then calls back once: 1 done, 2 failed.
static BOOL UIGetMediaFromiPhone(Device* d, const char16_t* savePath, DeviceFileInfo* info, SyncEvent cb)
{
    const Track* t = d->ById(info->dbid);
    std::string location = U8(info->Location);
    std::replace(location.begin(), location.end(), '\\', '/');
    for (const Track& k : d->tracks)
        if (!t && k.rel == location) t = &k;
    std::string dst = UnixPath(savePath), marker = MarkerFile();
    int stops = d->stops, cancels = cancelCount;
    auto cancelled = [&] { return d->gone || d->stops != stops || cancelCount != cancels || IsFile(marker); };
    bool ok = t && !cancelled() && CopyFile(d->dir + "/" + t->rel, dst, cancelled);
    if (cb) cb(d, ok ? dst.c_str() : nullptr, ok ? CODE_DONE : CODE_FAILED, THE_NOTIFY_TRANSFER_FILE_WRITE);
    return ok;
}

static uint32_t UIGetPlaylistCount(Device* d) { return d->gone ? 0 : (uint32_t)d->lists.size(); }

static BOOL UIGetPlaylistInfoByIndex(Device* d, uint32_t pos, DeviceFileAlbumInfo* info)
{
    memset(info, 0, sizeof *info);
    if (d->gone || pos >= d->lists.size()) return 0;
    Put16(info->Title, 256, d->lists[pos].name);
    info->SongCount = (uint32_t)d->lists[pos].ids.size();
    return 1;
}

static uint32_t UIGetPlaylistSongID(Device* d, uint32_t list, uint32_t song)
{
    return list < d->lists.size() && song < d->lists[list].ids.size() ? d->lists[list].ids[song] : 0;
}

static BOOL UIRefresh(Device* d)
{
    if (d->gone) return 0;
    d->Scan();
    return 1;
}

static int SaveArtwork(Device* d, const Track* t, const char16_t* outFile)
{
    return t && !t->art.empty() && !d->gone && CopyFile(d->dir + "/" + t->art, UnixPath(outFile)) ? 1 : 0;
}
static int UISaveOutArtworkImageByImageID(Device* d, const char16_t* out, int imageId, int, int*, int*) { return SaveArtwork(d, d->ById((uint32_t)imageId), out); }
static int UISaveOutArtworkImageBySongID(Device* d, const char16_t* out, uint64_t songId, int, int*, int*) { return SaveArtwork(d, d->ById(songId), out); }

static int UIPhotoRead(Device* d, void*) { return d->gone ? 0 : 1; }
static int UIGetCountAlbum(Device* d) { return d->gone ? 0 : (int)d->albums.size(); }

static int UIGetAlbumName(Device* d, uint32_t album, char16_t* name)
{
    Put16(name, 256, album < d->albums.size() ? d->albums[album] : "");
    return album < d->albums.size();
}

static int UIGetCountPhotoInAlbum(Device* d, uint32_t album) { return album < d->photos.size() && !d->gone ? (int)d->photos[album].size() : 0; }
static int UIGetImageIdInAlbum(Device* d, uint32_t album, uint32_t i) { return album < d->photos.size() && i < d->photos[album].size() ? (int)d->photos[album][i].id : 0; }

static int UIGetPhotoSize(Device* d, uint64_t* size)
{
    *size = 0;
    for (const Photo& p : d->photos.empty() ? std::vector<Photo>() : d->photos[0]) *size += FileSize(d->dir + "/" + p.rel);
    return 1;
}

static bool SavePhoto(Device* d, uint32_t id, const char16_t* path)
{
    if (d->gone || d->photos.empty()) return false;
    for (const Photo& p : d->photos[0])
        if (p.id == id) return CopyFile(d->dir + "/" + p.rel, UnixPath(path));
    return false;
}
static int UISaveImageByID(Device* d, const char16_t* path, uint32_t id, int) { return SavePhoto(d, id, path) ? 1 : 0; }
// 0 means success here (PhotoMgr.cs); the thumbnail is the picture itself.
static int UISaveSmallImageByID(Device* d, const char16_t* path, uint32_t id, int) { return SavePhoto(d, id, path) ? 0 : 1; }

static int UIInitVideoAndPhoto(Device* d) { return d->gone ? 0 : 1; }
static int UIGetVideoorPhotoCount(Device* d, int video) { return d->gone ? 0 : (int)(video ? d->camVideos : d->camPhotos).size(); }

static BOOL CameraName(const std::vector<std::string>& names, int i, char16_t* out)
{
    Put16(out, 256, i >= 0 && i < (int)names.size() ? names[i] : "");
    return i >= 0 && i < (int)names.size();
}
static BOOL UIGetVideoNameByIndex(Device* d, int i, char16_t* name) { return CameraName(d->camVideos, i, name); }
static BOOL UIGetPhotoNameByIndex(Device* d, int i, char16_t* name) { return CameraName(d->camPhotos, i, name); }

static BOOL UIGetVideoOrPhoto(Device* d, const char16_t* source, const char16_t* dest)
{
    std::string s = U8(source);
    bool known = std::count(d->camPhotos.begin(), d->camPhotos.end(), s) || std::count(d->camVideos.begin(), d->camVideos.end(), s);
    return known && !d->gone && CopyFile(d->dir + "/DCIM/" + s, UnixPath(dest));
}

static BOOL UIGetIsCheckManuallyManage(Device* d) { return d->manual; }

// The iTunes side of iTransfer.
static int UIInitItunesList(Device*) { std::lock_guard<std::mutex> g(libLock); LoadLib(); return 1; }
static int UIInitTrackList(Device* d) { return UIInitItunesList(d); }

static int UIGetiTunesMusicFolder(Device*, char16_t* folder)
{
    Put16(folder, 256, MediaDir());
    return 1;
}

static BOOL UICreatePlaylisttoiTunes(Device*, const char16_t* name)
{
    std::lock_guard<std::mutex> g(libLock);
    Library L = LoadLib();
    if (!FindList(L, U8(name))) {
        LList l;
        l.id = L.nextId++;
        l.name = U8(name);
        L.lists.push_back(l);
        SaveLib(L);
    }
    return 1;
}

static int UIFindPlaylist(Device*, const char16_t* name, void** item)
{
    std::lock_guard<std::mutex> g(libLock);
    Library L = LoadLib();
    LList* l = FindList(L, U8(name));
    if (l) *item = (void*)(uintptr_t)l->id;
    return l ? 1 : 0;
}

// Adds the files (separated by tabs) to the named playlist, and to the library when absent.
static BOOL UIUptoiTunesLibByName(Device*, const char16_t* paths, const char16_t* name)
{
    std::lock_guard<std::mutex> g(libLock);
    Library L = LoadLib();
    bool ok = true;
    std::string all = UnixPath(paths) + "\t";
    for (size_t b = 0, e; (e = all.find('\t', b)) != std::string::npos; b = e + 1) {
        std::string path = all.substr(b, e - b);
        if (path.empty()) continue;
        if (!IsFile(path)) { ok = false; continue; }
        uint32_t id = AddTrack(L, path, nullptr);
        LList* l = FindList(L, U8(name));
        if (!l) {
            LList n;
            n.id = L.nextId++;
            n.name = U8(name);
            L.lists.push_back(n);
            l = &L.lists.back();
        }
        if (std::find(l->items.begin(), l->items.end(), id) == l->items.end()) l->items.push_back(id);
    }
    SaveLib(L);
    return ok;
}

// 1 when iTunes holds a track of the same title whose size is within 512 KB, else -1.
static int UIFindTrack(Device*, DeviceFileInfo* info)
{
    std::lock_guard<std::mutex> g(libLock);
    Library L = LoadLib();
    std::string title = CleanTitle(U8(info->Title));
    for (const LTrack& t : L.tracks)
        if (CleanTitle(t.name) == title && (t.size > info->size ? t.size - info->size : info->size - t.size) <= 512 * 1024) {
            info->dwTrackID = t.id;
            return 1;
        }
    return -1;
}

// Slot numbers of iTunMgrWrapper.cs, declaration order after the three IUnknown slots.
enum {
    UIGetDeviceInfo_ = 3, UIGetIpodName_, UIEjectiPhone_, UISetBackupDir_, UISetMemo_, UISaveBackup_, UIRestoreFile_,
    UIGetBackupCount_, UIGetBacupList_, UIStopThread_, UIGetMediaNumber_, UIgetMediaIDbyIndex_, UIGetMediaInfoByID_,
    UISendMediaToiPhone_, UIGetMediaFromiPhone_, UIDeleteMediaFromiPhone_, UIGetMediaSize_, UIGetPlaylistCount_,
    UIGetPlaylistInfoByIndex_, UIGetPlaylistInfoByID_, UIGetPlaylistSongID_, UIAddPlaylist_, UIAddSongToPlaylist_,
    UIRenamePlaylistByindex_, UIDeleteSongFromPlaylist_, UIDeleteSongFromPlaylistByID_, UIDeletePlaylist_,
    UIClearPlaylists_, UIUptoiTunes_, UIRefresh_, UISync_, UIModifyMediaInfo_, UIGetFreeBytes_, UISyncEx_,
    UISaveOutArtworkImageByImageID_, UISaveOutArtworkImageBySongID_, UIAddArtworkAndCreateSongID_,
    UIAddArtworkUseSongID_, UIDeleteArtworkPhotoBySongID_, UIDeleteArtworkPhotoByImageID_, UISetCallback_,
    UIGetArtwork_, UIPhotoRead_, UIPhotoWrite_, UIAddPhoto_, UIMoveToAlbum_, UICopyToAlbum_, UIDeleteAlbum_,
    UIDeleteAlbumAndPhoto_, UIDeletePhoto_, UICreateMhif_, UIIniMhif_, UIGetCountFileList_, UIGetCountAlbum_,
    UICreateAlbum_, UIRenameAlbum_, UIGetAlbumName_, UIGetCountPhotoInAlbum_, UIGetImageIdInAlbum_,
    UIGetPhotoNumber_, UIGetPhotoIDbyIndex_, UIGetPhotoInfoByIndex_, UIGetPhotoInfoByID_, UIClearPhoto_,
    UIDeletePhotoByID_, UIDeletePhotoByIndex_, UIGetPhotoSize_, UISaveImageByIndex_, UISaveImageByID_,
    UISaveAllToPcDir_, UIRotateLeft90_, UIRotateRight90_, UISetWatermarkSrcID_, UIRePhotoRead_,
    UIAddDeletePhotoList_, UISaveImage_, UISaveSmallImage_, UISaveSmallImageByID_, UIInitItunesList_,
    UIGetAudioCount_, UIGetVideoCount_, UIGetAllCount_, UIGetAudioByIndex_, UIGetAudioByFileName_,
    UIGetVideoByIndex_, UIGetVideoByFileName_, UIGetiTunesMusicFolder_, UICreatePlaylisttoiTunes_,
    UIGetPCPlayListCount_, UIFindPlaylist_, UIFindPlaylistItme_, UIGetPlayListItem_, UIUptoiTunesLibByID_,
    UIUptoiTunesLibByName_, UIInitVideoAndPhoto_, UIGetVideoorPhotoCount_, UIGetVideoNameByIndex_,
    UIGetPhotoNameByIndex_, UIGetVideoOrPhoto_, UIDeleteVideoOrPhoto_, UIInitTrackList_, UIFindTrack_,
    UICancelAddPhoto_, UIGetItunesVersion_, UIGetIsCheckManuallyManage_, iTransferSlots
};
static_assert(UIGetIsCheckManuallyManage_ == 107, "iTransfer has 105 methods after IUnknown");

static void** DeviceVtbl()
{
    static void* v[iTransferSlots];
    if (!v[0]) {
        for (void*& s : v) s = (void*)Zero;
        v[1] = (void*)AddRef; v[2] = (void*)D_Release;
        v[UIGetDeviceInfo_] = (void*)UIGetDeviceInfo; v[UIEjectiPhone_] = (void*)UIEjectiPhone;
        v[UIStopThread_] = (void*)UIStopThread; v[UIGetMediaNumber_] = (void*)UIGetMediaNumber;
        v[UIgetMediaIDbyIndex_] = (void*)UIgetMediaIDbyIndex; v[UIGetMediaInfoByID_] = (void*)UIGetMediaInfoByID;
        v[UIGetMediaFromiPhone_] = (void*)UIGetMediaFromiPhone; v[UIGetPlaylistCount_] = (void*)UIGetPlaylistCount;
        v[UIGetPlaylistInfoByIndex_] = (void*)UIGetPlaylistInfoByIndex; v[UIGetPlaylistSongID_] = (void*)UIGetPlaylistSongID;
        v[UIRefresh_] = (void*)UIRefresh;
        v[UISaveOutArtworkImageByImageID_] = (void*)UISaveOutArtworkImageByImageID;
        v[UISaveOutArtworkImageBySongID_] = (void*)UISaveOutArtworkImageBySongID;
        v[UIPhotoRead_] = (void*)UIPhotoRead; v[UIGetCountAlbum_] = (void*)UIGetCountAlbum;
        v[UIGetAlbumName_] = (void*)UIGetAlbumName; v[UIGetCountPhotoInAlbum_] = (void*)UIGetCountPhotoInAlbum;
        v[UIGetImageIdInAlbum_] = (void*)UIGetImageIdInAlbum; v[UIGetPhotoSize_] = (void*)UIGetPhotoSize;
        v[UISaveImageByID_] = (void*)UISaveImageByID; v[UISaveSmallImageByID_] = (void*)UISaveSmallImageByID;
        v[UIInitItunesList_] = (void*)UIInitItunesList; v[UIGetiTunesMusicFolder_] = (void*)UIGetiTunesMusicFolder;
        v[UICreatePlaylisttoiTunes_] = (void*)UICreatePlaylisttoiTunes; v[UIFindPlaylist_] = (void*)UIFindPlaylist;
        v[UIUptoiTunesLibByName_] = (void*)UIUptoiTunesLibByName; v[UIInitVideoAndPhoto_] = (void*)UIInitVideoAndPhoto;
        v[UIGetVideoorPhotoCount_] = (void*)UIGetVideoorPhotoCount; v[UIGetVideoNameByIndex_] = (void*)UIGetVideoNameByIndex;
        v[UIGetPhotoNameByIndex_] = (void*)UIGetPhotoNameByIndex; v[UIGetVideoOrPhoto_] = (void*)UIGetVideoOrPhoto;
        v[UIInitTrackList_] = (void*)UIInitTrackList; v[UIFindTrack_] = (void*)UIFindTrack;
        v[UIGetIsCheckManuallyManage_] = (void*)UIGetIsCheckManuallyManage;
        v[0] = (void*)D_QueryInterface;
    }
    return v;
}

static Device* NewDevice(const std::string& dir)
{
    Device* d = new Device();
    d->vtbl = DeviceVtbl();
    d->dir = dir;
    d->Scan();
    return d;
}

// ---- IBaseiPodBLL (the manager) ----
struct Manager { void** vtbl; std::atomic<long> refs{0}; };
static Manager manager;

static HRESULT QueryInterface(void* self, const GUID* iid, void** out, const GUID& own)
{
    if (!memcmp(iid, &IID_IUnknown, sizeof(GUID)) || !memcmp(iid, &own, sizeof(GUID))) {
        *out = self;
        ((long (*)(void*))(*(void***)self)[1])(self);
        return 0;
    }
    *out = nullptr;
    return (HRESULT)0x80004002;   // E_NOINTERFACE
}
static HRESULT M_QueryInterface(void* self, const GUID* iid, void** out) { return QueryInterface(self, iid, out, IID_IBaseiPodBLL); }
static long M_AddRef(Manager* m) { return ++m->refs; }
static long M_Release(Manager* m) { return --m->refs; }   // static object, never freed

static int NotificationSubscribe(Manager*, ConnectNotify cb, void* receiver)
{
    std::lock_guard<std::mutex> g(watchLock);
    notifyCb = cb;
    notifyReceiver = receiver;
    subscription++;
    StartWatching();
    return 1;
}

static int SetCallbackiTunesModalDialog(Manager*, ConnectNotify cb)
{
    std::lock_guard<std::mutex> g(watchLock);
    dialogCb = cb;
    StartWatching();
    return 1;
}

static int CancelOperator(Manager*) { cancelCount++; return 1; }

// Adds the file to the iTunes library under info's title, artist, album and genre.
static BOOL AddMusicToiTunesLib(Manager* m, const DeviceFileInfo* info, const char16_t* filePath, SyncEvent cb)
{
    std::string path = UnixPath(filePath);
    bool ok = IsFile(path);
    if (ok) {
        std::lock_guard<std::mutex> g(libLock);
        Library L = LoadLib();
        AddTrack(L, path, info);
        SaveLib(L);
    }
    if (cb) cb(m, path.c_str(), ok ? CODE_DONE : CODE_FAILED, 0);
    return ok;
}

static int GetiTunesVerWithoutRuniTunes(Manager*, char16_t* version)
{
    Put16(version, 10, kVersion);
    return 1;
}

static void* managerVtbl[] = {
    (void*)M_QueryInterface, (void*)M_AddRef, (void*)M_Release, (void*)NotificationSubscribe,
    (void*)SetCallbackiTunesModalDialog, (void*)CancelOperator, (void*)Zero /* GetMediaId3Info */,
    (void*)AddMusicToiTunesLib, (void*)Zero /* GetEpubOrPdfInfo */, (void*)Zero /* FreeiTunes */,
    (void*)Zero /* UIRunItunes */, (void*)GetiTunesVerWithoutRuniTunes, (void*)Zero /* IsNeedSetupiTunes: 0 = ok */};

extern "C" __attribute__((visibility("default"))) int GetiPodBLLMgr(void** mgr)
{
    manager.vtbl = managerVtbl;
    M_AddRef(&manager);
    *mgr = &manager;
    return 1;
}
