/*
 * Report is a LINQ to SQL entity mapped to table de00901. It holds one stored report layout with
 * its name, description, type, owner, audit fields and web flag. The parameterless constructor
 * gives every member a default, and Report(string) chains to it before setting the id. Equality
 * and hashing go by Id alone.
 */
namespace IxsaRen.ReportIntegration.DxReporting.Models
{
    using System;
    using System.Data.Linq.Mapping;
    using IxsaRen.ReportIntegration.DexAssembly;

    [Table(Name = "de00901")]
    public class Report
    {
        #region fields/props
        #region Localized Fields
        /// <summary>
        /// These are backing fields for five of the mapped properties; the constructor writes them
        /// directly rather than through the properties.
        /// </summary>
        private string reportDescription;
        private ReportOwner reportOwner;
        private DateTime dateCreated;
        private string lastModifiedBy;
        private WebEnabled isWebEnabled;
        #endregion
        #region  Table/Class Properties Mapping
        [Column(IsPrimaryKey = true, Storage = "id")]
        public string Id { get; set; }
        [Column(Storage = "reportName")]
        public string ReportName { get; set; }
        [Column(Storage = "reportDecription")]
        public string ReportDescription
        {
            get { return this.reportDescription; }
            set { this.reportDescription = value; }
        }
        [Column(Storage = "reportType")]
        public ReportType ReportType { get; set; }
        [Column(Storage = "reportOwner")]
        public ReportOwner Owner
        {
            get { return this.reportOwner; }
            set { this.reportOwner = value; }
        }
        [Column(Storage = "origId")]
        public string OrigId { get; set; }
        [Column(Storage = "dateCreated")]
        public DateTime DateCreated
        {
            get { return this.dateCreated; }
            set { this.dateCreated = value; }
        }
        [Column(Storage = "dateModified")]
        public DateTime DateModified { get; set; }
        [Column(Storage = "lastModifiedBy")]
        public string LastModifiedBy
        {
            get { return this.lastModifiedBy; }
            set { this.lastModifiedBy = value; }
        }
        /// <summary>
        /// Holds the serialized layout bytes and stays null until a layout is assigned.
        /// </summary>
        [Column(Storage = "reportContent")]
        public byte[] ReportContent { get; set; }
        [Column(Storage = "isWebEnabled")]
        public WebEnabled IsWebEnabled
        {
            get { return this.isWebEnabled; }
            set { this.isWebEnabled = value; }
        }
        #endregion
        #endregion
        #region constructors
        /// <summary>
        /// Text members start as empty strings, ReportType as New, Owner as Company and
        /// IsWebEnabled as False. Both dates take the local clock at construction, and
        /// LastModifiedBy takes Dex.UserId. Id and OrigId start empty here.
        /// </summary>
        public Report()
        {
            // don't override values passed in
            if (this.Id == null)
            {
                this.Id = string.Empty;
                this.OrigId = string.Empty;
            }

            this.ReportName = string.Empty;
            this.reportDescription = string.Empty;
            this.ReportType = ReportType.New;
            this.reportOwner = ReportOwner.Company;
            this.dateCreated = DateTime.Now;
            this.DateModified = DateTime.Now;
            this.lastModifiedBy = Dex.UserId;
            this.ReportContent = null;
            this.isWebEnabled = WebEnabled.False;
        }

        /// <summary>
        /// The chained parameterless constructor runs first, so the given id replaces its empty Id
        /// and OrigId. Later writes to Id leave OrigId unchanged.
        /// </summary>
        public Report(string id) : this()
        {
            this.Id = id;
            this.OrigId = id;
        }

        #endregion

        #region methods
        #region override operators
        /// <summary>
        /// Two Reports are equal when their Id strings match by ordinal comparison, whatever their
        /// other fields hold; null or a non-Report argument gives false. Id must not be null, as
        /// both this method and GetHashCode call into it, and that keeps the two consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            var e = obj as Report;

            if (e == null)
            {
                return false;
            }
            else
            {
                return this.Id.Equals(e.Id);
            }
        }
        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }

        #endregion
        #endregion
    }

}
