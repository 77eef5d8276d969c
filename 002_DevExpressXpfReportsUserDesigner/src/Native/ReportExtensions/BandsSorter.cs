/*
 * Finds the position a new band should take among existing bands. Each band is rebuilt as a bare
 * band of the same kind and level inside a throwaway XtraReport. The index that the report's band
 * collection returns when the new band is added is used as the answer.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions
{
    public static class BandsSorter
    {
        public static int GetBandInsertIndex(IList<Band> bands, Band newBand)
        {
            var report = new XtraReport();
            foreach (var band in bands)
                report.Bands.Add(CreateBandFetch(band));

            var newBandFetch = CreateBandFetch(newBand);

            return report.Bands.Add(newBandFetch);
        }

        static Band CreateBandFetch(Band band)
        {
            var bandFetch = XtraReportBase.CreateBand(band.BandKind);
            // The level is copied because bands of the same kind can differ only by level.
            bandFetch.LevelInternal = band.LevelInternal;
            return bandFetch;
        }
    }
}
