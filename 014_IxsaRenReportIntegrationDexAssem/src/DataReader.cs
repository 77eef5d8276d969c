/*
 * Base for typed readers over a SqlDataReader. Create attaches the reader before calling the
 * subclass's Initialize, so Initialize can already use it.
 */
using System;
using System.Data.SqlClient;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    internal abstract class DataReader : IDisposable
    {
        protected abstract void Initialize();

        protected SqlDataReader SqlDataReader { get; private set; }

        public static T Create<T>(SqlDataReader sqlDataReader) where T : DataReader, new()
        {
            var dataReader = new T();
            dataReader.SqlDataReader = sqlDataReader;
            dataReader.Initialize();
            return dataReader;
        }

        public void Dispose()
        {
            SqlDataReader?.Dispose();
        }

        public bool Read()
        {
            // Equals(true, …) turns a null reader into false, so Read also stops loops when no
            // reader was supplied.
            return Equals(true, SqlDataReader?.Read());
        }
    }
}
