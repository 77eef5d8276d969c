// Stand-in for System.Windows.Data.PagedCollectionView (Silverlight SDK): a sortable, filterable view over
// a collection; here WPF's ListCollectionView over the source list.
using System.Collections;
using System.Linq;

namespace System.Windows.Data
{
    public class PagedCollectionView : ListCollectionView
    {
        public PagedCollectionView(IEnumerable source)
            : base(source as IList ?? source.Cast<object>().ToList())
        {
        }
    }
}
