/*
 * Holds a list of customer projects, each with an include flag, and filters transactions by those
 * flags while exposing a tri-state header checkbox value. The constructor subscribes to collection
 * changes, so added projects get a PropertyChanged handler and removed ones lose it. Any change on
 * a listed project then re-raises HeaderIsChecked.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;

namespace IxsaRen.ProjectCost.WebSuite.Client.Approval
{
    public class ProjectFilter : Observable
    {
        public ProjectFilter()
        {
            Projects = new ObservableCollection<CustomerProject>();
            Projects.CollectionChanged += new NotifyCollectionChangedEventHandler(Projects_CollectionChanged);
        }

        /// <summary>
        /// True when every project is included (also for an empty list, since All is true on
        /// empty), null when only some are, false when none are.
        /// </summary>
        public bool? HeaderIsChecked 
        { 
            get 
            {
                if (Projects.All(p => p.Include))
                    return true;
                if (Projects.Any(p => p.Include))
                    return null;
                return false;
            }
            set 
            {
                // Assigning null or false clears every flag; only true sets them.
                foreach (var item in Projects)
                    item.Include = value == true;

                OnPropertyChanged("HeaderIsChecked", true);
            }
        }

        bool initializedField;
        public bool Initialized
        {
            get { return initializedField; }
            set
            {
                if (value != Initialized)
                {
                    initializedField = value;
                    OnPropertyChanged("Initialized");
                }
            }
        }

        public ObservableCollection<CustomerProject> Projects
        {
            get; private set;
        }

        public bool Include(Transaction transaction)
        {
            // Project ids are compared ignoring case; a transaction whose project is not listed is
            // excluded.
            return Projects.Any(p => p.ProjectId.Equals(transaction.ProjectId, StringComparison.OrdinalIgnoreCase) && p.Include);
        }

        private void Project_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("HeaderIsChecked");
        }

        private void Projects_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Replace event carries both old and new items, so both branches can run for one
            // change.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                    ((CustomerProject)item).PropertyChanged -= new PropertyChangedEventHandler(Project_PropertyChanged);
            }

            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                    ((CustomerProject)item).PropertyChanged += new PropertyChangedEventHandler(Project_PropertyChanged);
            }
        }
    }
}
