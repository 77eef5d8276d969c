/*
 * Describes a database object by name, type, database and dependency level. IsSystemDatabase is
 * true only when Database is ObjectDatabase.System.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;

    public class SqlObject
    {
        /// <summary>
        /// Values are stored unchecked and stay settable afterwards.
        /// </summary>
        public SqlObject(String name, ObjectType type, ObjectDatabase database, Int16 dependencyLevel)
        {
            this.Name = name;
            this.Type = type;
            this.Database = database;
            this.DependencyLevel = dependencyLevel;
        }
        
        public String Name { get; set; }
        public ObjectType Type { get; set; }
        public ObjectDatabase Database { get; set; }
        public Int16 DependencyLevel { get; set; }
        public Boolean IsSystemDatabase { get { return this.Database == ObjectDatabase.System; } }
    }
}
