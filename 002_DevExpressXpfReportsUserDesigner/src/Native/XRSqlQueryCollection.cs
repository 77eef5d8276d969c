/*
 * Exposes an SqlDataSource's query list as an IList<SqlQuery>, passing every call to that list.
 * Remove and RemoveAt also call RemoveResultSchemaPart with the removed query's name. The indexer
 * setter, Insert, Add and Clear leave the result schema as it is.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRSqlQueryCollection : IList<SqlQuery> {
        private readonly SqlDataSource sqlDataSource;
        /// <summary>
        /// The source's Queries list is read once in the constructor and used for every later call.
        /// </summary>
        private readonly IList<SqlQuery> queryCollection;

        public XRSqlQueryCollection(SqlDataSource sqlDataSource) {
            Guard.ArgumentNotNull(sqlDataSource, nameof(sqlDataSource));
            this.sqlDataSource = sqlDataSource;
            this.queryCollection = sqlDataSource.Queries;
        }

        public SqlQuery this[int index] {
            get { return queryCollection[index]; }
            set { queryCollection[index] = value; }
        }

        public int Count { get { return queryCollection.Count; } }
        public bool IsReadOnly { get { return queryCollection.IsReadOnly; } }

        public void Add(SqlQuery item) { queryCollection.Add(item); }
        public void Clear() { queryCollection.Clear(); }
        public bool Contains(SqlQuery item) { return queryCollection.Contains(item); }
        public void CopyTo(SqlQuery[] array, int arrayIndex) { queryCollection.CopyTo(array, arrayIndex); }

        public IEnumerator<SqlQuery> GetEnumerator() {
            return queryCollection.GetEnumerator();
        }

        public int IndexOf(SqlQuery item) { return queryCollection.IndexOf(item); }
        public void Insert(int index, SqlQuery item) { queryCollection.Insert(index, item); }
        public bool Remove(SqlQuery item) {
            bool result = queryCollection.Remove(item);
            // Called with the query's name whatever Remove returned.
            sqlDataSource.RemoveResultSchemaPart(item.Name);
            return result;
        }
        public void RemoveAt(int index) {
            // The query is read before removal, since afterwards the index refers to the next
            // query.
            SqlQuery item = queryCollection[index];
            queryCollection.RemoveAt(index);
            sqlDataSource.RemoveResultSchemaPart(item.Name);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return queryCollection.GetEnumerator();
        }
    }
}
