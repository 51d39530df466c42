// Stand-in for the CYNORIX standard (namespace Cynorix.Dtm.Comparison): written from the callers in src/, members only where the Interaction Manager uses them.
namespace Cynorix.Dtm.Comparison
{
    public enum ComparisonResult
    {
    }
}
