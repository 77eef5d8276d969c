/*
 * Storage contract for reports: import, update, delete, fetch by string id or by name, list all as
 * an observable collection, and read a report's raw bytes; DeleteReport returns a string.
 */
namespace ReportManager.Providers
{
    using IxsaRen.ReportIntegration.DxReporting.Models;
    using IxsaRen.ReportIntegration.DxReporting.Services;
    using System.Collections.ObjectModel;


    public interface IReportRepository
    {
        Report ImportReport(Report report);
        Report UpdateReport(Report report);
        string DeleteReport(string id);
        Report GetReport(string id);
        Report GetReportByName(string name);
        ObservableCollection<Report> GetReportList();
        byte[] GetReportBytes(string id);
    }
}
