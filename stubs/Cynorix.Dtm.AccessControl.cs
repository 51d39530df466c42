// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.AccessControl): written from the callers in src/, members only where the Interaction Manager uses them.
namespace Cynorix.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration
    {
    }

    public interface IInstanceCustomConfiguration
    {
    }
}
