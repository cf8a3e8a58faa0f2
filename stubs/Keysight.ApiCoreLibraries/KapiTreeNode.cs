// Replacement for Keysight's API core library: the base class of every node of the API tree.
namespace Keysight.ApiCoreLibraries
{
    public class KapiTreeNode
    {
        protected object _cppApiObject;

        protected KapiTreeNode(string name, KapiTreeNode parent, object cppApiObject)
        {
            _cppApiObject = cppApiObject;
        }
    }
}
