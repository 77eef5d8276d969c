/*
 * Extends the WPF ListView with click-to-sort column headers, sort arrows on those headers, and
 * item-level mouse and key events. A click on a header whose column is a GridViewColumn2 rewrites
 * Items.SortDescriptions. A plain click replaces all sorting with that column; Shift+click adds
 * the column to a multi-column sort or toggles its direction there. After every change to
 * SortDescriptions, all SortAdorners are removed and one is added for each description that
 * matches a column's SortMemberPath. The three item events pass the content of the ListViewItem
 * under the event source as sender, before the base handler runs.
 */
using IxsaRen.ReportIntegration.DexAssembly.Extensions;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Controls = System.Windows.Controls;

namespace IxsaRen.ReportIntegration.DexAssembly.Controls
{
    public class ListView2 : Controls::ListView
    {
        #region Public Constructors

        public ListView2()
        {
            // ButtonBase.ClickEvent bubbles up from each GridViewColumnHeader, so one handler on
            // the list serves every header; the handler ignores any other button.
            AddHandler(Controls::Primitives.ButtonBase.ClickEvent, new RoutedEventHandler(GridViewColumnHeader_Click));

            if (Items.SortDescriptions is INotifyCollectionChanged incc)
            {
                incc.CollectionChanged += SortDescriptionsCollection_CollectionChanged;
            }
        }

        #endregion Public Constructors

        #region Public Events

        public event EventHandler<MouseButtonEventArgs> ItemMouseDoubleClick;

        public event EventHandler<KeyEventArgs> ItemPreviewKeyDown;

        public event EventHandler<KeyEventArgs> ItemPreviewKeyUp;

        #endregion Public Events

        #region Protected Methods

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            if (e.OriginalSource is Visual visual)
            {
                // The event is raised only when a ListViewItem is found from the source, so
                // double-clicks on headers or empty space go straight to the base handler.
                if (visual.FindParentByType<ListViewItem>(true) is ListViewItem item)
                {
                    ItemMouseDoubleClick?.Invoke(item.Content, e);
                }
            }

            base.OnMouseDoubleClick(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.OriginalSource is Visual visual)
            {
                if (visual.FindParentByType<ListViewItem>(true) is ListViewItem item)
                {
                    ItemPreviewKeyDown?.Invoke(item.Content, e);
                }
            }

            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            if (e.OriginalSource is Visual visual)
            {
                if (visual.FindParentByType<ListViewItem>(true) is ListViewItem item)
                {
                    ItemPreviewKeyUp?.Invoke(item.Content, e);
                }
            }

            base.OnPreviewKeyUp(e);
        }

        #endregion Protected Methods

        #region Private Methods

        void SortDescriptionsCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Headers whose Column is null are left out, so only headers tied to a real column are
            // cleared or searched.
            var headers = this.GetChildrenByType<GridViewColumnHeader>(h => h.Column != null);

            foreach (var header in headers)
            {
                var adornerLayer = AdornerLayer.GetAdornerLayer(header);

                // GetAdorners returns null for an element that has no adorners, hence the empty
                // fallback.
                foreach (var oldAdorner in adornerLayer.GetAdorners(header)?.OfType<SortAdorner>() ?? Enumerable.Empty<SortAdorner>())
                {
                    adornerLayer.Remove(oldAdorner);
                }
            }

            // The arrows are rebuilt from the whole collection rather than from the items in e, so
            // every kind of change, including Reset, leaves the headers in step.
            foreach (var sortDesc in Items.SortDescriptions)
            {
                var header = headers.FirstOrDefault(h => h.Column is GridViewColumn2 column && column.SortMemberPath == sortDesc.PropertyName);

                if (header != null)
                {
                    AdornerLayer.GetAdornerLayer(header).Add(new SortAdorner(header, sortDesc.Direction));
                }
            }
        }

        void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is GridViewColumnHeader header && header.Column is GridViewColumn2 column)
            {
                var modifyList = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);

                // Finds this column's existing description together with its index, which is
                // needed to replace it in place.
                var currentSortDesc = Items.SortDescriptions.Select((s, i) => new
                {
                    s.PropertyName,
                    s.Direction,
                    Index = i
                }).Where(s => s.PropertyName == column.SortMemberPath).FirstOrDefault();

                // A new description starts Ascending. An existing Ascending description flips to
                // Descending, and an existing Descending one goes back to Ascending.
                var newSortDesc = new SortDescription(column.SortMemberPath, ListSortDirection.Ascending);

                if (currentSortDesc != null)
                {
                    if (currentSortDesc.Direction == ListSortDirection.Ascending)
                    {
                        newSortDesc.Direction = ListSortDirection.Descending;
                    }

                    if (modifyList)
                    {
                        // Shift with an existing entry replaces it at the same index, so the
                        // column keeps its priority; for example, sorting by Name asc then Date
                        // asc, a Shift+click on Name gives Name desc then Date asc.
                        Items.SortDescriptions[currentSortDesc.Index] = newSortDesc;
                    }
                    else
                    {
                        Items.SortDescriptions.Clear();
                        Items.SortDescriptions.Add(newSortDesc);
                    }
                }
                else
                {
                    // Without Shift, any other sort is dropped first; with Shift, the new column
                    // is appended as the lowest-priority key.
                    if (!modifyList)
                    {
                        Items.SortDescriptions.Clear();
                    }

                    Items.SortDescriptions.Add(newSortDesc);
                }
            }
        }

        #endregion Private Methods
    }
}
