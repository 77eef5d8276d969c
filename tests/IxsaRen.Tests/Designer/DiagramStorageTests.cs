using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using Xunit;

namespace IxsaRen.Tests.Designer
{
    // The design surface's item lists mirror the report's own lists (controls, bands, series):
    // every edit of the mirror lands at the same index of the report's list, and a reset rebuilds
    // the mirror from the report's list without rewriting it.
    public class DiagramStorageTests
    {
        [Fact]
        public void EditsReachTheStorageAtTheSameIndexAndResetRebuildsFromIt()
        {
            var storage = new List<int> { 1, 2, 3 };
            var items = new CollectionWithStorage<string, int>(storage, int.Parse, x => x.ToString());
            Assert.Equal(new[] { "1", "2", "3" }, items);

            items.Add("4");
            items[0] = "9";
            items.Move(0, 3);
            items.RemoveAt(0);
            Assert.Equal(new[] { 3, 4, 9 }, storage);
            Assert.Equal(new[] { "3", "4", "9" }, items);

            storage.Add(5);
            var events = new List<NotifyCollectionChangedAction>();
            items.CollectionChanged += (s, e) => events.Add(e.Action);
            ((ICollectionWithStorage)items).Reset();
            Assert.Equal(new[] { "3", "4", "9", "5" }, items);
            Assert.Equal(new[] { 3, 4, 9, 5 }, storage);
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(events));

            items.Clear();
            Assert.Empty(storage);
        }
    }
}
