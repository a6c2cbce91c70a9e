using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using iTunBack.iTransferMgr;

namespace iTunBack.Common.UtilityTools
{
    /// <summary>
    /// 客户调查附带的反馈信息
    /// Saved with XmlHelper and uploaded after a submitted survey: the system, the program and the
    /// current device (left empty when no device is connected).
    /// </summary>
    public class CustomerSurveyInfo
    {
        [XmlIgnore]
        public Transfer Transfer { get; set; }

        public string OSVersion { get; set; }
        public string ProductVersion { get; set; }
        public string DeviceName { get; set; }
        public string DeviceType { get; set; }
        public string DeviceVersion { get; set; }

        public void GetFileInfo()
        {
            OSVersion = Environment.OSVersion.ToString();
            ProductVersion = Application.ProductVersion;
            AppleDevice device = (Transfer != null && Transfer.DeviceManager != null) ? Transfer.DeviceManager.DefaultDevice : null;
            if (device != null)
            {
                DeviceName = device.Info.DeviceName;
                DeviceType = device.Info.TypeName;
                DeviceVersion = device.Info.Version;
            }
        }
    }
}
