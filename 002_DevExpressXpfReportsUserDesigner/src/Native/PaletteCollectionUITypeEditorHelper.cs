/*
 * Makes undoable edits to chart palettes and builds preview view models for a palette list. Each
 * edit runs as a step through ITransaction.Execute, with a forward function and an inverse
 * function. Each step function takes a state object and returns the opposite state, which records
 * what is needed to reverse it. Steps find the chart again through a finder each time they run.
 * They reach the palette repository through an accessor that picks either the chart's main
 * repository or its indicators repository. A rename is split into three steps that share one
 * thread-static palette field, so those steps must run in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;
using Res = DevExpress.Xpf.Reports.UserDesigner.Localization.StringId;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class PaletteCollectionUITypeEditorHelper {
		/// <summary>
		/// PaletteViewModel uses this as its color cap when it gets no positive maxColors.
		/// </summary>
		public const int MaxVisibleColors = 12;

		/// <summary>
		/// Holds the palette being renamed, from SetChangePaletteNamePalette until
		/// ResetChangePaletteNamePalette sets it back to null. ChangePaletteName dereferences the
		/// field, so it may only run between those two steps.
		/// </summary>
		[ThreadStatic]
		static Palette ChangePaletteNamePalette;

		public static IEnumerable<PaletteViewModel> GetPaletteViewModels(PaletteRepository repository) {
			return repository.PaletteNames.Select(x => new PaletteViewModel(x, repository[x]));
		}
		/// <summary>
		/// The repository is cloned as a SortedList keyed by palette name, so the real repository
		/// is left unchanged. The palette is added to the clone to find where it falls in name
		/// order. Example: with keys "A" and "C", a palette named "B" gets index 1. SortedList.Add
		/// throws if that name is already a key.
		/// </summary>
		public static int GetInsertIndex(this PaletteRepository paletteRepository, Palette palette) {
			var sortedList = (SortedList) ((SortedList) paletteRepository).Clone();
			sortedList.Add(palette.Name, palette);
			return sortedList.IndexOfValue(palette);
		}

		public static void InsertPaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index, PaletteEntry paletteEnity) {
			var paletteRepositoryAccessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// This first insert passes false for NeedRemoveDefaultColor. The inverse removes the
			// entry again.
			transaction.Execute(
				new InsertPaletteEntryState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor, paletteName, index, () => paletteEnity, false),
				s => InsertPaletteEntry(s),
				s => RemovePaletteEntry(s)
			);

		}
		public static void RemovePaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index) {
			var paletteRepositoryAccessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// The inverse inserts a copy of the entry, which is stored when the removal runs.
			transaction.Execute(
				new RemovePaletteEntryState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor, paletteName, index),
				s => RemovePaletteEntry(s),
				s => InsertPaletteEntry(s)
			);
		}
		public static void ClearPaletteEntries(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName) {
			var paletteRepositoryAccessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// The entry at index 0 is removed once for each entry the palette holds at the start.
			// Each removal is its own undoable step, so undo puts the entries back one by one in
			// reverse order.
			var entryCount = paletteRepository[paletteName].Count;
			for(int i = 0; i < entryCount; i++) {
				transaction.Execute(
					new RemovePaletteEntryState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor, paletteName, 0),
					s => RemovePaletteEntry(s),
					s => InsertPaletteEntry(s)
				);
			}
		}

		public static void ChangePaletteEntry(ITransaction transaction, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, int index, PaletteEntry paletteEntry) {
			var paletteRepositoryAccessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);
			// One function serves both directions, because each run returns a state that holds the
			// entry it just replaced.
			transaction.Execute(
				new ChangePaletteEntryState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor, paletteName, index, () => paletteEntry),
				s => ChangePaletteEntry(s),
				s => ChangePaletteEntry(s)
			);
		}

		/// <summary>
		/// Works in this order: capture the palette, remove it from the editor list at its old
		/// position, rename it, reinsert it at its new name-ordered position, then release the
		/// capture. Editor positions are offset by PredefinedCount, because the editor list holds
		/// that many items ahead of the repository's palettes.
		/// </summary>
		public static void ChangePaletteName(ICollectionEditorController controller, XRChartDiagramItem chartDiagramItem, PaletteRepository paletteRepository, string paletteName, string newPaletteName) {
			var transaction = controller.GetEditorTransaction();
			var paletteRepositoryAccessor = GetPaletteRepositoryAccessor(chartDiagramItem.XRObject, paletteRepository);

			IPaletteRepository notPredefinedPaletteRepository = paletteRepository;
			transaction.Execute(
				new SetChangePaletteNamePaletteState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor, paletteName),
				s => SetChangePaletteNamePalette(s),
				s => ResetChangePaletteNamePalette(s)
			);
			// This is computed from the old name, before the rename. Example: with 5 predefined
			// palettes and the palette at key index 2, the editor index is 7.
			var oldIndex = paletteRepository.IndexOfKey(paletteName) + notPredefinedPaletteRepository.PredefinedCount;
			controller.RemoveAt(oldIndex);

			// The rename step returns the old name, so its inverse renames the palette back.
			transaction.Execute(
				new ChangePaletteNameState(newPaletteName),
				s => ChangePaletteName(s),
				s => ChangePaletteName(s)
			);
			// This uses the new name, which ChangePaletteName has just set on the captured
			// palette.
			var newIndex = GetInsertIndex(paletteRepository, ChangePaletteNamePalette) + notPredefinedPaletteRepository.PredefinedCount;
			controller.Insert(newIndex, ChangePaletteNamePalette);

			// The inverse records the palette's name at this point, which is the new name. Undo
			// then recaptures the palette by that name before the rename is reversed.
			transaction.Execute(
				new ResetChangePaletteNamePaletteState(chartDiagramItem.GetFinder(), paletteRepositoryAccessor),
				s => ResetChangePaletteNamePalette(s),
				s => SetChangePaletteNamePalette(s)
			);
		}
		/// <summary>
		/// Any repository other than the chart's PaletteRepository is treated as its
		/// IndicatorsPaletteRepository. A function of the chart is returned instead of the
		/// repository itself, so each step resolves it from the chart it finds at run time.
		/// </summary>
		static System.Func<XRChart, PaletteRepository> GetPaletteRepositoryAccessor(XRChart chart, PaletteRepository actualPaletteRepository) {
			return chart.PaletteRepository != actualPaletteRepository ? (System.Func<XRChart, PaletteRepository>)(x => x.IndicatorsPaletteRepository) : x => x.PaletteRepository;
		}

		/// <summary>
		/// Each state class holds the inputs for one step kind. The step's function returns the
		/// state for the opposite step.
		/// </summary>
		sealed class InsertPaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly System.Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;
			/// <summary>
			/// This is evaluated when the insert runs. After a removal, it is the result of
			/// StoreValue on the removed entry.
			/// </summary>
			public readonly System.Func<PaletteEntry> PaletteEntry;
			/// <summary>
			/// This is true when the removal that produced this state emptied the palette and
			/// AddDefaultColorIfEmpty ran. The insert then first drops that entry at index 0.
			/// </summary>
			public readonly bool NeedRemoveDefaultColor;

			public InsertPaletteEntryState(DiagramItemFinder chartFinder, System.Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex, System.Func<PaletteEntry> paletteEntry, bool needRemoveDefaultColor) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
				PaletteEntry = paletteEntry;
				NeedRemoveDefaultColor = needRemoveDefaultColor;
			}
		}
		sealed class RemovePaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly System.Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;

			public RemovePaletteEntryState(DiagramItemFinder chartFinder, System.Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
			}
		}
		sealed class ChangePaletteEntryState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly System.Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;
			public readonly int PaletteEntryIndex;
			public readonly System.Func<PaletteEntry> PaletteEntry;

			public ChangePaletteEntryState(DiagramItemFinder chartFinder, System.Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName, int paletteEntryIndex, System.Func<PaletteEntry> paletteEntry) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
				PaletteEntryIndex = paletteEntryIndex;
				PaletteEntry = paletteEntry;
			}
		}
		sealed class SetChangePaletteNamePaletteState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly System.Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;
			public readonly string PaletteName;

			public SetChangePaletteNamePaletteState(DiagramItemFinder chartFinder, System.Func<XRChart, PaletteRepository> paletteRepositoryAccessor, string paletteName) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
				PaletteName = paletteName;
			}
		}
		sealed class ResetChangePaletteNamePaletteState {
			public readonly DiagramItemFinder ChartFinder;
			public readonly System.Func<XRChart, PaletteRepository> PaletteRepositoryAccessor;

			public ResetChangePaletteNamePaletteState(DiagramItemFinder chartFinder, System.Func<XRChart, PaletteRepository> paletteRepositoryAccessor) {
				ChartFinder = chartFinder;
				PaletteRepositoryAccessor = paletteRepositoryAccessor;
			}
		}
		sealed class ChangePaletteNameState {
			public readonly string PaletteName;

			public ChangePaletteNameState(string paletteName) {
				PaletteName = paletteName;
			}
		}


		/// <summary>
		/// Example: palette [X]. Removing index 0 empties it, a default color is added, and the
		/// undo state has NeedRemoveDefaultColor true. Undo removes the default and inserts X at 0,
		/// giving [X] again.
		/// </summary>
		static RemovePaletteEntryState InsertPaletteEntry(InsertPaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			if(state.NeedRemoveDefaultColor)
				palette.RemoveAt(0);
			((IList)palette).Insert(state.PaletteEntryIndex, state.PaletteEntry());

			return new RemovePaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex);
		}

		static InsertPaletteEntryState RemovePaletteEntry(RemovePaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			// The entry is stored before RemoveAt, so the inverse insert can restore it.
			var entry = palette[state.PaletteEntryIndex].StoreValue();
			palette.RemoveAt(state.PaletteEntryIndex);

			// The flag records whether the default color was added, so the matching insert knows
			// whether to remove it.
			var needAddDefaultColor = palette.Count == 0;
			if(needAddDefaultColor)
				((IPalette)palette).AddDefaultColorIfEmpty();

			return new InsertPaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex, entry, needAddDefaultColor);
		}
		static ChangePaletteEntryState ChangePaletteEntry(ChangePaletteEntryState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			var palette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			// The old entry is kept so the returned state can swap it back.
			var entry = palette[state.PaletteEntryIndex].StoreValue();

			// The entry is replaced by removing and then inserting at the same index.
			palette.RemoveAt(state.PaletteEntryIndex);
			((IList)palette).Insert(state.PaletteEntryIndex, state.PaletteEntry());

			return new ChangePaletteEntryState(chart.GetFinder(), state.PaletteRepositoryAccessor, palette.Name, state.PaletteEntryIndex, entry);
		}

		static ResetChangePaletteNamePaletteState SetChangePaletteNamePalette(SetChangePaletteNamePaletteState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			ChangePaletteNamePalette = state.PaletteRepositoryAccessor(chart.XRObject)[state.PaletteName];
			return new ResetChangePaletteNamePaletteState(chart.GetFinder(), state.PaletteRepositoryAccessor);
		}
		static SetChangePaletteNamePaletteState ResetChangePaletteNamePalette(ResetChangePaletteNamePaletteState state) {
			var chart = (XRChartDiagramItem)state.ChartFinder.FindItem();
			// The name is read before the field is cleared, so the inverse step can look the
			// palette up again.
			var paletteName = ChangePaletteNamePalette.Name;
			ChangePaletteNamePalette = null;
			return new SetChangePaletteNamePaletteState(chart.GetFinder(), state.PaletteRepositoryAccessor, paletteName);
		}
		/// <summary>
		/// The captured palette gets the state's name, and the step returns its previous name.
		/// Running the step twice therefore restores the original name.
		/// </summary>
		static ChangePaletteNameState ChangePaletteName(ChangePaletteNameState state) {
			var oldName = ChangePaletteNamePalette.Name;
			((IPalette)ChangePaletteNamePalette).SetName(state.PaletteName);
			return new ChangePaletteNameState(oldName);
		}

		/// <summary>
		/// Immutable preview of one palette. The colors are copied with ToArray, so later edits to
		/// the palette do not change the preview.
		/// </summary>
		public class PaletteViewModel : ImmutableObject {
			readonly string name;
			readonly IEnumerable<System.Drawing.Color> colors;

			public PaletteViewModel(string name, Palette palette, int maxColors = -1) {
				// A maxColors of zero or less means MaxVisibleColors. Example: a palette of 20
				// entries shows its first 12 colors.
				maxColors = maxColors > 0 ? maxColors : MaxVisibleColors;
				this.name = name;
				Palette = palette;
				colors = palette.Cast<PaletteEntry>().Select(x => x.Color).Take(maxColors).ToArray();
			}
			public string Name {
				get { return name; }
			}
			internal Palette Palette { get; private set; }
			public IEnumerable<System.Drawing.Color> Colors {
				get { return colors; }
			}
		}
	}
}
