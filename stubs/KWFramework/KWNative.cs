// Stand-in for the KWFramework native plug-in: CKDebug imports its namespace and uses nothing from it.
namespace KWFramework.KWNative { }
