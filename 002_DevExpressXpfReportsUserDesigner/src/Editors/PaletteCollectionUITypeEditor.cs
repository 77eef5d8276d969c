/*
 * Provides a report-designer editor for a chart's palette collection: users can add, copy, rename,
 * load, save and remove palettes, and edit the colors of the selected palette. Palette changes go
 * through PaletteCollectionUITypeEditorHelper with the controller's editor transaction and the
 * owning chart diagram item. The editor then rebuilds PaletteColors from CurrentPalette. Editor
 * items list the repository's predefined palettes first, so every repository index is shifted by
 * PredefinedCount before it is used on the item list. Selecting a palette triggers
 * OnSelectedItemChanged, which refills the color list that the color commands and SelectedColor
 * work on.
 */
using DevExpress.Xpf.Diagram.Native;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class PaletteCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        public static readonly DependencyProperty PaletteRepositoryProperty;
        public static readonly DependencyProperty SelectedColorProperty;
        /// <summary>
        /// Each RegisterServiceTemplateProperty call produces both a DataTemplate property and an
        /// accessor delegate, which the matching DoWith method calls with a callback that receives
        /// the dialog service.
        /// </summary>
        static PaletteCollectionUITypeEditor() {
            DependencyPropertyRegistrator<PaletteCollectionUITypeEditor>.New()
                .Register(d => d.PaletteRepository, out PaletteRepositoryProperty, default(PaletteRepository))
                .Register(d => d.SelectedColor, out SelectedColorProperty, default(ColorViewModel))
                .RegisterServiceTemplateProperty(d => d.OpenFileDialogServiceTemplate, out OpenFileDialogServiceTemplateProperty, out openFileDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.SaveFileDialogServiceTemplate, out SaveFileDialogServiceTemplateProperty, out saveFileDialogServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.ColorDialogServiceTemplate, out ColorDialogServiceTemplateProperty, out colorDialogServiceAccessor)
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// These static fields have no initializers because the static constructor assigns them
        /// through its out arguments.
        /// </summary>
        public static readonly DependencyProperty OpenFileDialogServiceTemplateProperty;
        private static readonly Action<PaletteCollectionUITypeEditor, Action<IOpenFileDialogService>> openFileDialogServiceAccessor;
        public static readonly DependencyProperty SaveFileDialogServiceTemplateProperty;
        private static readonly Action<PaletteCollectionUITypeEditor, Action<ISaveFileDialogService>> saveFileDialogServiceAccessor;
        public static readonly DependencyProperty ColorDialogServiceTemplateProperty;
        private static readonly Action<PaletteCollectionUITypeEditor, Action<ICustomDialogService>> colorDialogServiceAccessor;
        /// <summary>
        /// Each command's CanExecute predicate, where one is given, decides whether the command is
        /// enabled.
        /// </summary>
        private readonly ICommand setNameCommand;
        private readonly ICommand loadPaletteCommand;
        private readonly ICommand savePaletteCommand;
        private readonly ICommand copyPaletteCommand;
        private readonly ICommand addColorCommand;
        private readonly ICommand removeColorCommand;
        private readonly ICommand clearColorsCommand;
        private readonly ICommand openColorDialogCommand;
        /// <summary>
        /// Rebuilt by UpdatePaletteColors, so each ColorViewModel's Index equals the position of
        /// its entry in CurrentPalette.
        /// </summary>
        private readonly ObservableCollection<ColorViewModel> paletteColors;
        public PaletteCollectionUITypeEditor() {
            paletteColors = new ObservableCollection<ColorViewModel>();
            // SetName takes the new name as the command parameter; the other commands act on
            // CurrentPalette and SelectedColor.
            setNameCommand = DelegateCommandFactory.Create<string>(SetName);
            loadPaletteCommand = DelegateCommandFactory.Create(LoadPalette);
            savePaletteCommand = DelegateCommandFactory.Create(SavePalette, CanSavePalette);
            copyPaletteCommand = DelegateCommandFactory.Create(CopyPalette, CanCopyPalette);
            addColorCommand = DelegateCommandFactory.Create(AddColor, CanAddColor);
            removeColorCommand = DelegateCommandFactory.Create(RemoveColor, CanRemoveColor);
            clearColorsCommand = DelegateCommandFactory.Create(ClearColors, CanClearColors);
            openColorDialogCommand = DelegateCommandFactory.Create(OpenColorDialog);
        }
        public ICommand SetNameCommand { get { return setNameCommand; } }
        public ICommand LoadPaletteCommand { get { return loadPaletteCommand; } }
        public ICommand SavePaletteCommand { get { return savePaletteCommand; } }
        public ICommand CopyPaletteCommand { get { return copyPaletteCommand; } }
        public ICommand AddColorCommand { get { return addColorCommand; } }
        public ICommand RemoveColorCommand { get { return removeColorCommand; } }
        public ICommand ClearColorsCommand { get { return clearColorsCommand; } }
        public ICommand OpenColorDialogCommand { get { return openColorDialogCommand; } }
        public ObservableCollection<ColorViewModel> PaletteColors { get { return paletteColors; } }
        public Palette CurrentPalette {
            // Unwraps the selected diagram item to its Palette and yields null when nothing is
            // selected, which the Can predicates test for.
            get { return SelectedItem.With(x => SelectionModelHelper<IDiagramItem, Palette>.GetUnderlyingItem(x)); }
        }
        public PaletteRepository PaletteRepository {
            get { return (PaletteRepository)GetValue(PaletteRepositoryProperty); }
            set { SetValue(PaletteRepositoryProperty, value); }
        }
        public ColorViewModel SelectedColor {
            get { return (ColorViewModel)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
        protected void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) {
            openFileDialogServiceAccessor(this, action);
        }
        public DataTemplate OpenFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(OpenFileDialogServiceTemplateProperty); }
            set { SetValue(OpenFileDialogServiceTemplateProperty, value); }
        }
        protected void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) {
            saveFileDialogServiceAccessor(this, action);
        }
        public DataTemplate SaveFileDialogServiceTemplate {
            get { return (DataTemplate)GetValue(SaveFileDialogServiceTemplateProperty); }
            set { SetValue(SaveFileDialogServiceTemplateProperty, value); }
        }
        protected void DoWithColorDialogService(Action<ICustomDialogService> action) {
            colorDialogServiceAccessor(this, action);
        }
        public DataTemplate ColorDialogServiceTemplate {
            get { return (DataTemplate)GetValue(ColorDialogServiceTemplateProperty); }
            set { SetValue(ColorDialogServiceTemplateProperty, value); }
        }
        void SetName(string name) {
            // An empty or already used name is rejected, and Name change notification is raised on
            // the selection model so bindings re-read the unchanged name.
            if(string.IsNullOrEmpty(name) || PaletteRepository.ContainsKey(name)) {
                (SelectedItem as SelectionModel<Palette>).Do(model => { model.RaisePropertyChanged(ExpressionHelper.GetPropertyName<Palette, string>(x => x.Name)); });
                return;
            }
            var chartDiagramItem = controller.GetCollectionOwner().GetChartDiagramItem();
            PaletteCollectionUITypeEditorHelper.ChangePaletteName(controller, chartDiagramItem, PaletteRepository, CurrentPalette.Name, name);
            // The renamed palette's key index is shifted past the predefined palettes, so with 3
            // predefined palettes and new key index 1 the editor item at position 4 is selected.
            var modelIndex = PaletteRepository.IndexOfKey(name) + ((IPaletteRepository)PaletteRepository).PredefinedCount;
            SetSelected(controller.GetCollectionEditorItems().ToArray()[modelIndex]);
        }
        void LoadPalette() {
            DoWithOpenFileDialogService(dialog => {
                dialog.Filter = "XtraCharts Palette (*.xcp)|*.xcp|All Files (*.*)|*.*";
                if(dialog.ShowDialog()) {
                    using(Stream stream = dialog.File.OpenRead()) {
                        Palette palette = PaletteSerializer.LoadFromStream(null, stream);
                        if(palette != null) {
                            // A loaded palette whose name collides with an existing one gets a
                            // unique name generated from that name before it is added.
                            if(PaletteRepository.PaletteNames.Any(x => x == palette.Name))
                                PaletteSerializer.SetPaletteName(palette, NameGenerator.UniqueName(palette.Name, PaletteRepository.PaletteNames, true));
                            ((IPalette)palette).AddDefaultColorIfEmpty();
                            AddItem(palette);
                        }
                    }
                }
            });
        }
        void SavePalette() {
            DoWithSaveFileDialogService(dialog => {
                dialog.Filter = "XtraCharts Palette (*.xcp)|*.xcp|All Files (*.*)|*.*";
                dialog.DefaultFileName = CurrentPalette.Name;
                if(dialog.ShowDialog()) {
                    // OpenWrite does not truncate an existing file, so the stream is emptied
                    // before the palette is written.
                    using(Stream stream = dialog.File.OpenWrite()) {
                        stream.SetLength(0);
                        PaletteSerializer.SaveToStream(CurrentPalette, stream);
                    }
                }
            });
        }
        /// <summary>
        /// Saving, copying and the color commands all need a selected palette, because they
        /// dereference CurrentPalette.
        /// </summary>
        bool CanSavePalette() { return SelectedItem != null; }
        void CopyPalette() {
            var copiedPalette = (Palette)CurrentPalette.Clone();
            var copiedPaletteInterface = (IPalette)copiedPalette;
            // Both GeneratePaletteName calls run before the copy is inserted, so they check the
            // same set of palette names.
            copiedPaletteInterface.SetName(GeneratePaletteName());
            copiedPaletteInterface.SetDisplayName(GeneratePaletteName());
            AddItem(copiedPalette);
        }
        bool CanCopyPalette() { return SelectedItem != null; }
        /// <summary>
        /// The base insert is replaced so that the new palette lands at its ordered place in the
        /// repository instead of at the end of the list.
        /// </summary>
        protected override void AddItem(object item) {
            var model = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, PaletteCollection, Palette>)EditableCollectionModel;
            // A null item means the add-item command itself is asking, so a fresh palette with a
            // generated name is created.
            var palette = (Palette)(item ?? CreateItem());
            int index = PaletteCollectionUITypeEditorHelper.GetInsertIndex(PaletteRepository, palette);
            // Example: with 2 predefined palettes and GetInsertIndex returning 3, the palette is
            // inserted at model position 5, and editor item 5 is then selected.
            model.Insert(index + ((IPaletteRepository)PaletteRepository).PredefinedCount, palette);
            SetSelected(controller.GetCollectionEditorItems().ToArray()[index + ((IPaletteRepository)PaletteRepository).PredefinedCount]);
        }
        void AddColor() {
            // Passing CurrentPalette.Count as the position appends the new entry, with the empty
            // palette color, after the last existing one.
            PaletteCollectionUITypeEditorHelper.InsertPaletteEntry(controller.GetEditorTransaction(), controller.GetCollectionOwner().GetChartDiagramItem(), PaletteRepository, CurrentPalette.Name, CurrentPalette.Count, new PaletteEntry(Palette.EmptyPaletteColor));
            UpdatePaletteColors();
        }
        /// <summary>
        /// Predefined palettes are read-only here, so the add, remove, clear and color-dialog
        /// actions all refuse them.
        /// </summary>
        bool CanAddColor() { return CurrentPalette != null && !CurrentPalette.Predefined; }
        void RemoveColor() {
            // A palette can have entries while no color row is selected, so removing needs this
            // check.
            if(SelectedColor == null)
                return;
            PaletteCollectionUITypeEditorHelper.RemovePaletteEntry(controller.GetEditorTransaction(), controller.GetCollectionOwner().GetChartDiagramItem(), PaletteRepository, CurrentPalette.Name, SelectedColor.Index);
            UpdatePaletteColors();
        }
        bool CanRemoveColor() { return CurrentPalette != null && !CurrentPalette.Predefined && !CurrentPalette.IsEmpty; }
        void ClearColors() {
            PaletteCollectionUITypeEditorHelper.ClearPaletteEntries(controller.GetEditorTransaction(), controller.GetCollectionOwner().GetChartDiagramItem(), PaletteRepository, CurrentPalette.Name);
            UpdatePaletteColors();
        }
        bool CanClearColors() { return CurrentPalette != null && !CurrentPalette.Predefined && !CurrentPalette.IsEmpty; }
        void UpdatePaletteColors() {
            // Remembers the selected row index, or 0 when there is none, so that a nearby row can
            // be selected again after the list is rebuilt.
            var selectedIndex = SelectedColor.Return(x => x.Index, () => 0);
            var index = 0;
            paletteColors.Clear();
            foreach(PaletteEntry item in CurrentPalette)
                paletteColors.Add(new ColorViewModel(index++, item.Color));
            SetSelectedColor(selectedIndex);
        }
        /// <summary>
        /// Picks the row to select after a rebuild: an index past the end falls back to the last
        /// row. Example: removing row 4 of 5 leaves 4 rows, so oldIndex 4 selects row 3. A valid
        /// positive index is kept, and anything else selects the first row, or null when the list
        /// is empty.
        /// </summary>
        void SetSelectedColor(int oldIndex) {
            if(oldIndex >= paletteColors.Count) {
                SelectedColor = paletteColors.LastOrDefault();
                return;
            }
            if(oldIndex > 0 && oldIndex < paletteColors.Count) {
                SelectedColor = paletteColors.ElementAt(oldIndex);
                return;
            }
            SelectedColor = paletteColors.FirstOrDefault();
        }
        string GeneratePaletteName() { return NameGenerator.UniqueName(ChartLocalizer.GetString(ChartStringId.PalettePrefix), PaletteRepository.PaletteNames, true); }
        Palette CreatePalette(string name) {
            IPalette palette = new Palette(name);
            palette.AddDefaultColorIfEmpty();
            return (Palette)palette;
        }
        void OpenColorDialog() {
            // Predefined palettes are not edited, so no dialog is shown for them.
            if(CurrentPalette.Predefined)
                return;
            DoWithColorDialogService(dialog => {
                // On confirmation, the dialog's SelectedColor is written back to the palette entry
                // at that color's index, and the list is rebuilt to show the result.
                if(dialog.ShowDialog("Color", SelectedColor)) {
                    PaletteCollectionUITypeEditorHelper.ChangePaletteEntry(controller.GetEditorTransaction(), controller.GetCollectionOwner().GetChartDiagramItem(), PaletteRepository, CurrentPalette.Name, SelectedColor.Index, new PaletteEntry(SelectedColor.Color));
                    UpdatePaletteColors();
                }
            });
        }
        protected override void OnSelectedItemChanged() {
            base.OnSelectedItemChanged();
            // With no palette selected the old color list is left as it was, because
            // UpdatePaletteColors would enumerate a null CurrentPalette.
            if(SelectedItem == null)
                return;
            UpdatePaletteColors();
        }
        public override object CreateItem() { return CreatePalette(GeneratePaletteName()); }
        protected override bool CanExecuteRemoveItemCommand() {
            // Removal is allowed only when the base allows it and a palette is selected that is
            // not predefined; a null palette gives false.
            return base.CanExecuteRemoveItemCommand() ? CurrentPalette.Return(x => !x.Predefined, () => false) : false;
        }
    }
}
