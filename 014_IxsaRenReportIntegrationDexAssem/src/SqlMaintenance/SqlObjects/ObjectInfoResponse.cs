/*
 * Carries the result of looking up a database object: on success the existence flag, a version and
 * three dates; on failure a message or an exception handed to the Response base.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    using System;

    public class ObjectInfoResponse : Response
    {
        /// <summary>
        /// Only this constructor fills the five properties. After the message or exception
        /// constructors, Exists stays false, CreatedByVersion stays null and the three dates stay
        /// DateTime.MinValue.
        /// </summary>
        public ObjectInfoResponse(Boolean exists, Version createdByVersion, DateTime definitionDate, DateTime createdDate, DateTime modifiedDate)
        {
            this.CreatedByVersion = createdByVersion;
            this.CreatedDate = createdDate;
            this.DefinitionDate = definitionDate;
            this.Exists = exists;
            this.ModifiedDate = modifiedDate;
        }

        public ObjectInfoResponse(String message)
            : base(message)
        {

        }

        /// <summary>
        /// Every exception is reported to the base under the fixed text "Unexpected Exception".
        /// </summary>
        public ObjectInfoResponse(Exception exception)
            : base("Unexpected Exception", exception)
        {

        }

        public Version CreatedByVersion
        {
            get;
            private set;
        }

        public DateTime CreatedDate
        {
            get;
            private set;
        }

        public DateTime DefinitionDate
        {
            get;
            private set;
        }

        public Boolean Exists
        {
            get;
            private set;
        }

        public DateTime ModifiedDate
        {
            get;
            private set;
        }
    }
}
