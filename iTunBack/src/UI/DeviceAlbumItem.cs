/*
 * Shows one album row in the device tree, with a check box, an icon, a name and a file count. When
 * it is given a copy limit, it also shows a row of trial-limit labels placed after the count.
 * Every change of the check state goes through the Checked setter, whether it comes from a click
 * or from code. The setter stores the state, syncs the box and calls CheckBoxClick. CheckBoxClick
 * pushes the state onto the album object held in Tag and its items, then raises the playlist event
 * (playlist albums only) and then the general event. ReSetLayout fixes the layout, and
 * CanCopyCount and ImageHelpSkinName recompute it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WUL.Ctrls;
using iTunBack.Common;
using iTunBack.Common.Forms;
using iTunBack.iTransferMgr;
using iTunBack.Common.UtilityTools;
namespace iTunBack.UI
{
    /// <summary>
    /// Raised after any check change, once the album and its items hold the new state.
    /// </summary>
    public delegate void CheckBoxValueChangedEvent();
    /// <summary>
    /// Raised only for playlist albums, with the new state, before the general change event.
    /// </summary>
    public delegate void PlaylistCheckBoxValueChangedEvent(bool isChecked);

    [ToolboxItem(true)]
    public partial class DeviceAlbumItem : GUserControl
    {
        public DeviceAlbumItem()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Backing state for Checked; the box shows it and CheckBoxClick copies it to the album
        /// data.
        /// </summary>
        private bool ischecked = false;
        

        private CheckBoxValueChangedEvent checkboxValuechangedEvent;

        private PlaylistCheckBoxValueChangedEvent playListcheckboxValuechangedEvent;

        private delegate void CheckBoxClickDelegate(bool bchecked);

        /// <summary>
        /// Requires Tag to hold a DeviceFileAlbumItem; with a null or other Tag, the cast or the
        /// next line throws. Album types not listed in the switch, such as photo albums, only get
        /// the album flag set before the general event fires.
        /// </summary>
        private void CheckBoxClick(bool isChecked)
        {
            DebugLog.WriteString("iTunBack UI DeviceAlbumItem CheckBoxClick : Enter");
            DeviceFileAlbumItem fileAlbumItem = (DeviceFileAlbumItem)this.Tag;
            fileAlbumItem.Checked = ischecked;
            // Each group casts to the concrete album class whose CheckItems applies the state to
            // the album's items, so a check on the row reaches the files that will be backed up.
            switch (fileAlbumItem.Type)
            {
                case DeviceFileAlbumItemType.dfaitVideo:
                case DeviceFileAlbumItemType.dfaitAudio:
                case DeviceFileAlbumItemType.dfaitPodcast:
                case DeviceFileAlbumItemType.dfaitTVShow:
                case DeviceFileAlbumItemType.dfaitiTunesU:
                case DeviceFileAlbumItemType.dfaitSound:
                    {
                        MediaAlbumItem mediaAlbumItem = (MediaAlbumItem)fileAlbumItem;
                        mediaAlbumItem.CheckItems(ischecked);
                    }
                    break;
                case DeviceFileAlbumItemType.dfaitPlaylist:
                    {
                        MediaAlbumItem mediaAlbumItem = (MediaAlbumItem)fileAlbumItem;
                        mediaAlbumItem.CheckItems(ischecked);
                        // Fires before the general event below, so a playlist listener sees the
                        // change first.
                        if (this.playListcheckboxValuechangedEvent != null)
                        { this.playListcheckboxValuechangedEvent(isChecked); }
                        break;

                    }

                case DeviceFileAlbumItemType.dfaitAudioBook:
                case DeviceFileAlbumItemType.dfaitPDF:
                case DeviceFileAlbumItemType.dfaitEpub:
                case DeviceFileAlbumItemType.dfaitEbook:
                    BookAlbumItem bookAlbumItem = (BookAlbumItem)fileAlbumItem;
                    bookAlbumItem.CheckItems(ischecked);
                    break;
                case DeviceFileAlbumItemType.dfaitRingtone:
                    RingtoneAlbumItem ringtoneAlbumItem = (RingtoneAlbumItem)fileAlbumItem;
                    ringtoneAlbumItem.CheckItems(ischecked);
                    break;
            }
            if (this.checkboxValuechangedEvent != null)
            {
                this.checkboxValuechangedEvent();

            }
            DebugLog.WriteString("iTunBack UI DeviceAlbumItem CheckBoxClick : Out");
        }

        /// <summary>
        /// Sends a user click through the Checked setter, so clicks and code reach the album data
        /// and events the same way.
        /// </summary>
        private void CheckBox_Click(object sender, EventArgs e)
        {
            this.Checked = this.CheckBox.Checked;
        }

        /// <summary>
        /// Puts controls back at their designer positions after CanCopyCount or ImageHelpSkinName
        /// moved them; the width becomes 190, one less than the designer's 191.
        /// </summary>
        public void ReSetLayout()
        {
            Size = new Size(190, 26);
            this.CheckBox.Location = new Point(8, 6);
            this.AlbumImge.Location = new Point(32, 5);
            this.lbAlbumNane.Location = new Point(54, 6);
            this.Imghelp.Location = new Point(113, 5);
            this.lbFileCount.Location = new Point(135, 6);
        }

        /// <summary>
        /// Setting always reapplies the state to the album data and raises the events, even when
        /// the value is unchanged.
        /// </summary>
        public bool Checked
        {
            set
            {
                ischecked = value;
                this.CheckBox.Checked = ischecked;
                CheckBoxClick(ischecked);
            }
            get
            {
                return ischecked;
            }
        }

        public string AlbumName
        {
            set { this.lbAlbumNane.Text = value; }
        }

        public string FileCount
        {
            set { this.lbFileCount.Text = value; }
            get { return this.lbFileCount.Text; }
        }

        public event CheckBoxValueChangedEvent OnCheckBoxValueChangedEvent
        {
            add
            {
                checkboxValuechangedEvent += value;

            }
            remove
            {
                checkboxValuechangedEvent -= value;
            }
        }

        public event PlaylistCheckBoxValueChangedEvent OnPlaylistCheckBoxValueChangedEvent
        {
            add
            {
                this.playListcheckboxValuechangedEvent += value;
            }
            remove
            {
                playListcheckboxValuechangedEvent -= value;
            }
        }
        
        /// <summary>
        /// The value must parse as an integer, or Convert.ToInt32 throws. Zero or more shows the
        /// trial text and lays labels out left to right with a gap of -2, so each one overlaps its
        /// neighbour by two pixels. With the designer widths: image at 8+20+3=31, name at
        /// 31+16+10=57, count at 57+81-2=136, "(" at 136+52-2=186, "Trial Version:" at
        /// 186+12-2-3=193. A negative value hides the labels and resets the size without moving the
        /// other controls back.
        /// </summary>
        public string CanCopyCount
        {
            set
            {
                if(Convert.ToInt32(value)>=0)
                {
                    this.labelLefts.Text = value;
                    this.labelEx.Visible = true;
                    this.labelEx1.Visible = true;
                    this.labelEx2.Visible = true;
                    this.labelEx3.Visible = true;
                    this.labelLefts.Visible = true;
                    this.labelEx4.Visible = true;
                    int padding=-2;
                    this.AlbumImge.Left = CheckBox.Left + CheckBox.Width + 3;
                    this.lbAlbumNane.Left = AlbumImge.Left + AlbumImge.Width + 10;
                    this.lbFileCount.Left = lbAlbumNane.Left + lbAlbumNane.Width + padding;
                    this.labelEx.Left = lbFileCount.Left + lbFileCount.Width + padding;
                    this.labelEx1.Left = labelEx.Left + labelEx.Width + padding-3;
                    this.labelEx2.Left = labelEx1.Left + labelEx1.Width + padding;
                    this.labelLefts.Left = labelEx2.Left + labelEx2.Width + padding;
                    this.labelEx3.Left = labelLefts.Left + labelLefts.Width + padding;
                    this.labelEx4.Left = labelEx3.Left + labelEx3.Width + padding;
                }
                else
                {
                    this.labelEx.Visible = false;
                    this.labelEx1.Visible = false;
                    this.labelEx2.Visible = false;
                    this.labelEx3.Visible = false;
                    this.labelLefts.Visible = false;
                    this.labelEx4.Visible = false;
                    this.Size = new Size(190, 26);
                }
                this.Update();
            }
        }

        public string ImageSkinName
        {
            set { this.AlbumImge.SkinName = value; }
        }

        /// <summary>
        /// Setting a skin also shows the button and places it at the name label's right edge, using
        /// whatever width that label has at that moment.
        /// </summary>
        public string ImageHelpSkinName
        {
            set {
                this.Imghelp.Visible = true;
                this.Imghelp.BackgroundSkin = value;
                this.Imghelp.Left = this.lbAlbumNane.Left + this.lbAlbumNane.Width; 
            }
        }
        public string ImageHelpTip
        {
            set
            {
                this.Imghelp.ToolTip = value;
            }
        }
        /// <summary>
        /// Shows the same tip over the name and the check box.
        /// </summary>
        public string ToolTips
        {
            set {
                this.lbAlbumNane.ToolTip = value;
                this.CheckBox.ToolTip = value;
            }
        }
        public Color AlbumNameColor
        {
            set { this.lbAlbumNane.ForeColor = value; }
        }

        public Color FileCountColor
        {
            set { this.lbFileCount.ForeColor = value; }
        }


    }
}
