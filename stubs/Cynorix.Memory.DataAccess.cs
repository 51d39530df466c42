// Stand-in for the CYNORIX standard (namespace Cynorix.Memory.DataAccess): written from the callers in src/, members only where the Interaction Manager uses them.
namespace Cynorix.Memory.DataAccess
{
    public class DataAccessBase
    {
    }
}
