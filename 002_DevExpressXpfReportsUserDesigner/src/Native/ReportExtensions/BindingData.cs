/*
 * A value pair of a data source and a member that names what a control property is bound to. It
 * has value equality, so two instances with the same source and member are equal. GetXRBinding
 * turns the pair into an XRBinding.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public class BindingData
    {
        readonly object source;
        readonly string member;

        public object Source => this.source;
        public string Member => this.member;

        public BindingData(object source, string member)
        {
            // The member is required, while the source may be null.
            Guard.ArgumentNotNull(member, "member");
            this.member = member;
            this.source = source;
        }

        public XRBinding GetXRBinding(string propertyName, string formatString)
        {
            // For a ParametersDataSource, the member is looked up as a parameter name and the
            // binding targets that Parameter. Any other source is bound by source and member.
            var parameters = this.source as ParametersDataSource;
            return parameters != null
                ? new XRBinding((Parameter)ParameterHelper.GetByName(parameters.Parameters, member), propertyName, formatString)
                : new XRBinding(propertyName, this.source, this.member, formatString);
        }

        public override string ToString()
        {
            return Member;
        }

        public override int GetHashCode() =>
            (this.source ?? 0).GetHashCode() ^ this.member.GetHashCode();

        public static bool operator ==(BindingData a, BindingData b)
        {
            var aIsNull = (object)a == null;
            var bIsNull = (object)b == null;
            if (aIsNull && bIsNull)
                return true;
            if (aIsNull || bIsNull)
                return false;

            // Sources are compared with object.Equals, so two null sources match. Members are
            // compared ordinally, so case matters.
            return object.Equals(a.Source, b.Source)
                   && string.Equals(a.Member, b.Member, StringComparison.Ordinal);
        }

        public static bool operator !=(BindingData a, BindingData b) => !(a == b);
        /// <summary>
        /// Any object that is not a BindingData becomes null here and so compares unequal.
        /// </summary>
        public override bool Equals(object obj) => this == obj as BindingData;
    }
}
