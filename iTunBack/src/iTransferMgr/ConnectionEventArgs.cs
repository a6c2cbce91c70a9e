/*
 * Carries a device and what happened to it to ConnectionHandler subscribers. Both values are set
 * only in the constructor and are read-only afterwards.
 */
using System;

namespace iTunBack.iTransferMgr
{
    /// <summary>
    /// 设备连接状态
    /// </summary>
    public enum ConnectionState
    {
        /// <summary>
        /// None is the enum's default value, 0.
        /// </summary>
        None,
        Connect,
        Eject,
        Paired,
        /// <summary>
        /// Changed marks a switch of the current device, not a physical connect or eject.
        /// </summary>
        Changed
    }

    public delegate void ConnectionHandler(object sender, ConnectionEventArgs e);

    /// <summary>
    /// 设备连接、断开或切换的事件参数
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        private AppleDevice appleDevice;
        private ConnectionState connectState;

        public ConnectionEventArgs(AppleDevice appleDevice, ConnectionState connectState)
        {
            this.appleDevice = appleDevice;
            this.connectState = connectState;
        }

        public AppleDevice AppleDevice
        {
            get { return appleDevice; }
        }

        public ConnectionState ConnectState
        {
            get { return connectState; }
        }
    }
}
