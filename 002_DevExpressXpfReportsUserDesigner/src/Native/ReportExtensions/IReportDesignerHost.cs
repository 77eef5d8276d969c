/*
 * Extends the standard designer host, which already brings IServiceContainer and IServiceProvider,
 * so listing them again adds nothing. It adds a component change service, name validation and
 * generation by component or by type, and an event that carries
 * ComponentCollectionChangedEventArgs.
 */
using System.ComponentModel;
using System;
using System.ComponentModel.Design;
using DevExpress.Xpf.Reports.UserDesigner.Native.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.Utils.Design;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
    public interface IReportDesignerHost : IDesignerHost, IServiceContainer, IServiceProvider {
        IReportDesignerComponentChangeService ChangeService { get; }
        void ValidateName(string name);
        bool IsValidName(IComponent component, string name);
        string CreateValidName(IComponent component);
        string CreateValidName(Type type);
        event EventHandler<ComponentCollectionChangedEventArgs> ComponentsCollectionChanged;
    }
}
