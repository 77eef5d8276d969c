/*
 * Declares two pivot grid designer services: one returns a preview ImageSource, the other
 * synchronizes grids.
 */
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    public interface IPivotGridPreviewService {
        ImageSource CreatePreviewImage();
    }

    public interface IPivotGridEditService {
        void SyncGrids();
    }
}
