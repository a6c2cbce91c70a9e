/*
 * Holds two skin names for a device, a small one and a large one, set once in the constructor and
 * only read afterwards through the two properties.
 */
namespace iTunBack.Common.Config
{
    /// <summary>
    /// 设备的小图和大图皮肤名
    /// </summary>
    public class DeviceSkinNames
    {
        private string smallSkinName;
        private string largeSkinName;

        public DeviceSkinNames(string smallSkinName, string largeSkinName)
        {
            this.smallSkinName = smallSkinName;
            this.largeSkinName = largeSkinName;
        }

        public string SmallSkinName { get { return smallSkinName; } }

        public string LargeSkinName { get { return largeSkinName; } }
    }
}
