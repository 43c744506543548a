// Stand-in for Unity IAP's UnityEngine.Purchasing namespace: src/ imports it but uses nothing from it.
namespace UnityEngine.Purchasing
{
    internal class NamespaceHolder
    {
    }
}
