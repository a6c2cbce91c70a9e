using System;
using System.Collections.Generic;
using System.Threading;
using iTunBack.Common.UtilityTools;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 苹果设备管理：接收底层的设备连接/断开通知，维护设备列表和当前设备
    /// Native notifications (1 = connected, 2 = disconnected, sender = the device pointer) are handed to
    /// a worker thread of its own, where the AppleDevice is built and the events are raised in order:
    /// Connection(Connect) after the device is in DeviceList, then DefaultDeviceChange(Changed) when it
    /// becomes the default; on a disconnect the device leaves DeviceList before Connection(Eject).
    /// </summary>
    public class AppleDeviceManager : IDisposable
    {
        private const int NotifyConnect = 1;
        private const int NotifyDisconnect = 2;

        private ComBaseiPodBLL comBaseiPodBLL;
        private ComConnectNotifyHandler connectNotifyHandler;
        private Synchronizer worker;
        private bool subscribed = false;

        // DeviceList is replaced, never changed in place, so a caller enumerating it is not disturbed.
        private List<AppleDevice> deviceList = new List<AppleDevice>();
        private List<AppleDevice> ejectedDevices = new List<AppleDevice>();
        private AppleDevice defaultDevice = null;

        private event ConnectionHandler connection;
        public event ConnectionHandler DefaultDeviceChange;

        public AppleDeviceManager()
        {
            comBaseiPodBLL = new ComBaseiPodBLL();
            worker = new Synchronizer(ApartmentState.MTA);
            connectNotifyHandler = new ComConnectNotifyHandler(OnConnectNotify);
        }

        /// <summary>
        /// 设备连接、断开事件；第一个订阅者加入时开始接收底层通知，所以不会有通知在无人订阅时丢失
        /// </summary>
        public event ConnectionHandler Connection
        {
            add
            {
                connection += value;
                if (!subscribed)
                {
                    subscribed = true;
                    comBaseiPodBLL.ConnectNotifyEvent = connectNotifyHandler;
                }
            }
            remove { connection -= value; }
        }

        /// <summary>
        /// Called on the native thread; the work goes to the worker thread at once.
        /// </summary>
        private void OnConnectNotify(IntPtr sender, IntPtr receiver, int NotifiCode, int NotifiParam)
        {
            DebugLog.WriteString("iTunBack AppleDeviceManager OnConnectNotify: code = " + NotifiCode);
            if (NotifiCode == NotifyConnect)
            {
                worker.BeginInvoke(new VoidReturnHandler(delegate() { DeviceConnected(sender); }), null);
            }
            else if (NotifiCode == NotifyDisconnect)
            {
                worker.BeginInvoke(new VoidReturnHandler(delegate() { DeviceDisconnected(sender); }), null);
            }
        }

        private void DeviceConnected(IntPtr pDevice)
        {
            try
            {
                AppleDevice device = new AppleDevice(pDevice);
                List<AppleDevice> list = new List<AppleDevice>(deviceList);
                list.Add(device);
                deviceList = list;
                OnConnection(new ConnectionEventArgs(device, ConnectionState.Connect));
                if (defaultDevice == null)
                {
                    ChangeDefaultDevice(device);
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteString("iTunBack AppleDeviceManager DeviceConnected: Exception");
                DebugLog.WriteException(e);
            }
        }

        /// <summary>
        /// The ejected device is disposed only with the manager, since a running backup may still call
        /// into it.
        /// </summary>
        private void DeviceDisconnected(IntPtr pDevice)
        {
            AppleDevice device = deviceList.Find(delegate(AppleDevice d) { return d.handle == pDevice; });
            if (device == null) return;
            List<AppleDevice> list = new List<AppleDevice>(deviceList);
            list.Remove(device);
            deviceList = list;
            ejectedDevices.Add(device);
            OnConnection(new ConnectionEventArgs(device, ConnectionState.Eject));
            if (device == defaultDevice)
            {
                defaultDevice = null;
                if (list.Count > 0)
                {
                    ChangeDefaultDevice(list[0]);
                }
            }
        }

        private void ChangeDefaultDevice(AppleDevice device)
        {
            defaultDevice = device;
            if (DefaultDeviceChange != null)
            {
                DefaultDeviceChange(this, new ConnectionEventArgs(device, ConnectionState.Changed));
            }
        }

        protected virtual void OnConnection(ConnectionEventArgs e)
        {
            if (connection != null)
            {
                connection(this, e);
            }
        }

        /// <summary>
        /// 已连接的设备
        /// </summary>
        public List<AppleDevice> DeviceList
        {
            get { return deviceList; }
        }

        /// <summary>
        /// 当前设备，没有设备时为 null
        /// </summary>
        public AppleDevice DefaultDevice
        {
            get { return defaultDevice; }
        }

        /// <summary>
        /// 当前设备在 DeviceList 中的位置；设置为另一台设备时引发 DefaultDeviceChange
        /// </summary>
        public int SelectedIndex
        {
            get { return deviceList.IndexOf(defaultDevice); }
            set
            {
                if (value != SelectedIndex && value >= 0 && value < deviceList.Count)
                {
                    ChangeDefaultDevice(deviceList[value]);
                }
            }
        }

        public ComBaseiPodBLL ComBaseiPodBLL
        {
            get { return comBaseiPodBLL; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            worker.Dispose();
            foreach (AppleDevice device in deviceList)
            {
                device.Dispose();
            }
            foreach (AppleDevice device in ejectedDevices)
            {
                device.Dispose();
            }
            comBaseiPodBLL.Dispose();
        }
        #endregion
    }
}
