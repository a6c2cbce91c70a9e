// Namespaces that the files import without using a type from them.
namespace iTunBack.Settings { }
namespace iTunBack.SyncResult { }
namespace iTunBack.iDeviceExplorer { }
namespace iTunBack.DevExten { }
namespace iTunBack.iTransfer { }
namespace iTunBack.Common.Logical { }
namespace iTunBack.Common.Language { }
namespace COMBaseiPodLib { }
namespace COMBaseiPodDLLBase { }
namespace COMBaseiPodBLLBase { }
