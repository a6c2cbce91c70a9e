/*
 * Media file entry whose kind is worked out from the MediaType code in its file info, not from the
 * type passed to the base constructor. Codes outside the listed groups fall back to dfitCustom,
 * and the presence of artwork comes from the ucHasArtwork flag.
 */
using System;
using iTunBack.DevExten;
using System.Windows.Forms;

namespace iTunBack.iTransferMgr
{
    public class MediaItem : DeviceFileItem
    {
        public MediaItem(MediaAlbumItem owner, int id, string title)
            : this(owner, id, title, new DeviceFileInfo())
        {            
        }

        /// <summary>
        /// dfitCustom is passed to the base, but the Type override below decides the kind that is
        /// reported.
        /// </summary>
        public MediaItem(MediaAlbumItem owner, int id, string title, DeviceFileInfo info) :
            base(owner, DeviceFileItemType.dfitCustom, id, title, info)
        {
           
        }

        public override DeviceFileItemType Type
        {
            get
            {
                // Reads the info field directly; for example, MediaType 4 or 8198 gives
                // dfitPodcast, and 0 gives dfitCustom.
                switch (info.MediaType)
                {
                    case 2:
                        {
                            return DeviceFileItemType.dfitVideo;
                        }
                    case 4:
                    case 6:
                    case 8196:
                    case 8198:
                        {
                            return DeviceFileItemType.dfitPodcast;
                        }
                    case 1:
                    case 32:
                        {
                            return DeviceFileItemType.dfitAudio;
                        }
                    case 8:
                    case 4194304:
                        {
                            return DeviceFileItemType.dfitAudioBook;
                        }
                    case 1048577:
                        {
                            return DeviceFileItemType.dfitSound;
                        }
                    case 64:
                    case 96:
                        {
                            return DeviceFileItemType.dfitTVShow;
                        }
                    case 2097153:
                    case 2097154:
                    case 2105345:
                    case 2105346:
                        {
                            return DeviceFileItemType.dfitiTunesU;
                        }
                    default:
                        return DeviceFileItemType.dfitCustom;
                }
            }
        }

        public override bool HasArtwork
        {
            get
            {
                // Uses the Info property, so a subclass that overrides Info changes what is
                // checked here; any value other than 1 means no artwork.
                return Info.ucHasArtwork == 1;
            }
        }

    }
}
