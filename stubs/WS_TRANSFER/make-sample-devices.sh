#!/bin/bash
# Makes two sample devices for the device stand-in (WS_TRANSFER.cpp) under the given folder, the one
# that ITUNBACK_DEVICES names: an iPhone 4 and an iPod touch 4, with small generated files in every
# category, a playlist, a cover picture for one song, and one song that the iTunes library
# ($HOME/Music/iTunes) already holds.
# Usage: make-sample-devices.sh <devices folder>
set -e
[ -n "$1" ] || { echo "usage: $0 <devices folder>" >&2; exit 1; }
root=$1

# blob <file> <KB>: a file of random bytes
blob() { mkdir -p "$(dirname "$1")"; head -c $(($2 * 1024)) /dev/urandom > "$1"; }

# le32 <n>...: each n as 4 little-endian bytes, as printf escapes
le32() { local n o; for n; do printf -v o '\\%o\\%o\\%o\\%o' $((n & 255)) $((n >> 8 & 255)) $((n >> 16 & 255)) $((n >> 24 & 255)); bmp+=$o; done; }

# picture <file> <red> <green> <blue>: a 16x16 BMP shading from black to the given colour
picture() {
    local bmp='BM' o x y s
    le32 822 0 54 40 16 16
    bmp+='\001\000\030\000'
    le32 0 768 2835 2835 0 0
    for y in {0..15}; do
        for x in {0..15}; do
            s=$((x + y))
            printf -v o '\\%o\\%o\\%o' $(($4 * s / 30)) $(($3 * s / 30)) $(($2 * s / 30))
            bmp+=$o
        done
    done
    mkdir -p "$(dirname "$1")"
    printf "$bmp" > "$1"
}

# device <folder> <name> <model> <version>: the media; device.txt last, so it connects complete
device() {
    local d=$root/$1
    rm -rf "$d"
    blob "$d/Music/Morning Walk.mp3" 6
    blob "$d/Music/City Lights.mp3" 5
    blob "$d/Music/Blue Sky.m4a" 4
    blob "$d/Movies/Holiday Trip.m4v" 8
    blob "$d/TV Shows/Pilot Episode.m4v" 7
    blob "$d/Podcasts/Tech Talk 01.mp3" 3
    blob "$d/iTunes U/Lecture 1.m4v" 5
    blob "$d/Voice Memos/Memo 1.m4a" 2
    blob "$d/Audiobooks/Long Story.m4b" 9
    blob "$d/ePub/Garden Guide.epub" 3
    blob "$d/PDF/User Manual.pdf" 2
    blob "$d/Ringtones/Bell.m4r" 1
    picture "$d/Music/Morning Walk.bmp" 255 160 0
    picture "$d/Photos/IMG_0001.bmp" 0 128 255
    picture "$d/Photos/Holidays/IMG_0002.bmp" 0 200 80
    picture "$d/DCIM/IMG_0003.bmp" 200 0 200
    blob "$d/DCIM/VID_0004.mov" 4
    mkdir -p "$d/Playlists"
    printf 'Morning Walk.mp3\nMusic/Blue Sky.m4a\n' > "$d/Playlists/Favourites.txt"
    printf 'Name=%s\nModel=%s\nVersion=%s\n' "$2" "$3" "$4" > "$d/device.txt"
}

mkdir -p "$root"
device iPhone "John's iPhone" "iPhone 4" 4.3.3
device iPod "John's iPod" "iPod touch 4" 4.2.1

# "City Lights" of the iPhone is already in iTunes: its file in the media folder and a track in the
# library (written when absent, else inserted before the end of its Tracks dict).
itunes=$HOME/Music/iTunes
lib=$itunes/iTunes\ Music\ Library.xml
song=$itunes/iTunes\ Media/Music/City\ Lights.mp3
mkdir -p "$(dirname "$song")"
cp "$root/iPhone/Music/City Lights.mp3" "$song"
if [ -f "$lib" ] && grep -q '<string>City Lights</string>' "$lib"; then
    exit 0
fi
id=$( (grep -o '<key>\(Track\|Playlist\) ID</key><integer>[0-9]*' "$lib" 2>/dev/null || true) | sed 's/.*>//' | sort -n | tail -1)
id=$((${id:-99} + 1))
track="		<key>$id</key>
		<dict>
			<key>Track ID</key><integer>$id</integer>
			<key>Name</key><string>City Lights</string>
			<key>Kind</key><string>MPEG audio file</string>
			<key>Size</key><integer>$(stat -c %s "$song")</integer>
			<key>Total Time</key><integer>0</integer>
			<key>Location</key><string>file://localhost$(echo "$song" | sed 's/ /%20/g')</string>
		</dict>"
if [ -f "$lib" ]; then
    TRACK=$track awk '/<key>Playlists<\/key>/ && !done { sub(/\n\t<\/dict>$/, "\n" ENVIRON["TRACK"] "\n\t</dict>", buf); done = 1 }
        { buf = NR > 1 ? buf "\n" $0 : $0 } END { print buf }' "$lib" > "$lib.tmp" && mv "$lib.tmp" "$lib"
else
    cat > "$lib" <<EOF
<?xml version="1.0" encoding="UTF-8"?>
<!DOCTYPE plist PUBLIC "-//Apple Computer//DTD PLIST 1.0//EN" "http://www.apple.com/DTDs/PropertyList-1.0.dtd">
<plist version="1.0">
<dict>
	<key>Tracks</key>
	<dict>
$track
	</dict>
	<key>Playlists</key>
	<array>
		<dict>
			<key>Name</key><string>Library</string>
			<key>Master</key><true/>
			<key>Playlist ID</key><integer>$((id + 1))</integer>
			<key>Playlist Items</key>
			<array>
				<dict>
					<key>Track ID</key><integer>$id</integer>
				</dict>
			</array>
		</dict>
	</array>
</dict>
</plist>
EOF
fi
