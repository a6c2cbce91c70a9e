using System;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 设备与 iTunes 的总入口：设备管理和 iTunes 操作
    /// </summary>
    public class Transfer : IDisposable
    {
        private AppleDeviceManager deviceManager;
        private ITunes iTunes;

        public Transfer()
        {
            // The manager comes first: ITunes reads DeviceManager.DefaultDevice whenever it is used.
            deviceManager = new AppleDeviceManager();
            iTunes = new ITunes(this);
        }

        public AppleDeviceManager DeviceManager
        {
            get { return deviceManager; }
        }

        public ITunes ITunes
        {
            get { return iTunes; }
        }

        public void Dispose()
        {
            iTunes.Dispose();
            deviceManager.Dispose();
        }
    }
}
