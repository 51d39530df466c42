// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.IO): written from the callers in src/, members only where the Interaction Manager uses them.
namespace Cynorix.Dtm.IO
{
    public interface IProcessData
    {
    }
}
