/*
 * Lets a report designer edit a report's grouping and sorting and undo or redo each edit. The
 * operations add and remove sort fields, add and remove group headers, reorder groups and sort
 * fields, and show or hide group headers and footers. Each public operation records finders for
 * the bands it touches before it starts. It then runs one diagram transaction made of redo/undo
 * steps, and each step looks its bands up again through those finders. The code treats the last
 * entry of a group band's SortFieldsInternal as the band's own grouping field and the entries
 * before it as sort fields. Every edit ends with the caller's update action.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native
{
	/// <summary>
	/// Works on one report diagram model and one active report, which may be a nested detail report
	/// inside that model; the same instance can be reused for any number of operations.
	/// </summary>
	public class GroupSortModifyStrategy
	{
		/// <summary>
		/// Root diagram item; its Factory maps report controls to diagram items, and its Diagram
		/// runs the transactions.
		/// </summary>
		readonly XtraReportDiagramItem reportModel;
		/// <summary>
		/// Report whose bands and groups are edited; GetReportContainer compares it with the root
		/// model's object.
		/// </summary>
		readonly XtraReportBase activeReport;
		protected XtraReportDiagramItem ReportModel { get { return reportModel; } }
		protected XRDiagramControl Diagram { get { return ReportModel.Diagram; } }
		protected XtraReportBase ActiveReport { get { return activeReport; } }

		public GroupSortModifyStrategy(XtraReportDiagramItem reportModel, XtraReportBase activeReport)
		{
			this.reportModel = reportModel;
			this.activeReport = activeReport;
		}
		/// <summary>
		/// Default target band when no next group exists; falls back to the DetailReport band when
		/// the report has no Detail band.
		/// </summary>
		Band GetDetailBand()
		{
			return ActiveReport.Bands[BandKind.Detail] ?? ActiveReport.Bands[BandKind.DetailReport];
		}
		/// <summary>
		/// Creates a group header on fieldName and places it in the diagram. All sort fields of the
		/// detail band then move into the new header ahead of its own field. Example: detail sorts
		/// [A, B] and a new group on C give header fields [A, B, C]. The detail band is left with
		/// no sort fields.
		/// </summary>
		public void AddGroup(string fieldName, Action updateAction)
		{
			GuardHelper.ArgumentNotNull(fieldName, "fieldName");
			// Fails early with InvalidOperationException when the active report has been disposed.
			if(ActiveReport.IsDisposed) throw new InvalidOperationException();
			var groupHeaderBand = CreateGroupHeader(fieldName);
			// The ordered index is computed while the header still has level -1 from
			// CreateGroupHeader; the level is set to 0 only afterwards.
			var index = BandsOrderingHelper.GetOrderedBandIndex(ActiveReport, groupHeaderBand, true);
			groupHeaderBand.Level = 0;
			ReportModel.Factory.MarkAsNew(groupHeaderBand);
			var groupHeaderItem = ReportModel.Factory.GetModel(groupHeaderBand);
			Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
			{
				// The redo of this leading step does nothing. Its undo calls the update action, so
				// the caller is also refreshed when the whole addition is undone.
				transaction.Execute(
					new { UpdateAction = updateAction },
					redo => new { redo.UpdateAction },
					undo => { undo.UpdateAction(); return new { undo.UpdateAction }; });
				reportModel.Diagram.DrawBandItem(groupHeaderItem as BandDiagramItemBase, GetReportContainer(), index, transaction);
				var groupHeaderItemFinder = Utils.GetDiagramItemFinder(groupHeaderBand, ReportModel);
				var detailBandItemFinder = Utils.GetDiagramItemFinder(GetDetailBand(), ReportModel);
				// The detail band's fields are inserted at positions 0..n-1, so they keep their
				// order and the header's own field ends up last. The undo step puts the saved
				// array back on the detail band.
				transaction.Execute(new { DetailBandFinder = detailBandItemFinder, GroupHeaderFinder = groupHeaderItemFinder, UpdateAction = updateAction },
					redo =>
					{
						var detailBand = Utils.GetControlFromFinder<IDetailBand>(redo.DetailBandFinder);
						var groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(redo.GroupHeaderFinder);
						var result = new { DetailBandFinder = redo.DetailBandFinder, GroupHeaderFinder = redo.GroupHeaderFinder, SortFields = detailBand.SortFields.ToArray(), UpdateAction = redo.UpdateAction };
						for(var i = 0; i < result.SortFields.Length; i++)
						{
							groupBand.GroupFields.Insert(i, result.SortFields[i]);
						}
						groupBand.Level = 0;
						redo.UpdateAction();
						return result;
					},
					undo =>
					{
						var detailBand = Utils.GetControlFromFinder<IDetailBand>(undo.DetailBandFinder);
						detailBand.SortFields.AddRange(undo.SortFields);
						return new { undo.DetailBandFinder, undo.GroupHeaderFinder, UpdateAction = updateAction };
					});
			},
				item => item != groupHeaderItem);
		}
		/// <summary>
		/// Builds a header that groups only on fieldName, with level -1 set through SetLevelCore.
		/// </summary>
		XtraReports.UI.GroupHeaderBand CreateGroupHeader(string fieldName)
		{
			var groupHeader = new XtraReports.UI.GroupHeaderBand();
			groupHeader.GroupFields.Add(new GroupField(fieldName));
			groupHeader.SetLevelCore(-1);
			return groupHeader;
		}
		/// <summary>
		/// Appends a new sort field to the detail band. The redo step returns the field's index,
		/// and the undo step removes the field at that index. Redo always builds a fresh GroupField
		/// from the captured fieldName, so repeated redo/undo cycles never reuse a removed object.
		/// </summary>
		public void AddSort(string fieldName, Action updateAction)
		{
			GuardHelper.ArgumentNotNull(fieldName, "bindingData");
			if(ActiveReport.IsDisposed) throw new InvalidOperationException();
			var detailBandFinder = Utils.GetDiagramItemFinder(GetDetailBand(), ReportModel);
			var redoState = new
			{
				DetailBandFinder = detailBandFinder,
				FieldName = fieldName,
				Update = updateAction
			};
			SelectionActions.Execute(Diagram, transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					var detailBand = Utils.GetControlFromFinder<Band>(redo.DetailBandFinder);
					var field = new GroupField(fieldName); ;
					detailBand.SortFieldsInternal.Add(field);
					redo.Update();
					return new
					{
						DetailBandFinder = redo.DetailBandFinder,
						Index = detailBand.SortFieldsInternal.IndexOf(field),
						Update = redo.Update
					};
				}, undo =>
				{
					var detailBand = Utils.GetControlFromFinder<Band>(undo.DetailBandFinder);
					var field = detailBand.SortFieldsInternal[undo.Index];
					detailBand.SortFieldsInternal.Remove(field);
					undo.Update();
					return new
					{
						DetailBandFinder = undo.DetailBandFinder,
						FieldName = field.FieldName,
						Update = undo.Update
					};
				});
			});
		}
		/// <summary>
		/// Sets FieldName as one undoable property change. The finder is built from the field
		/// object itself.
		/// </summary>
		public void ChangeField(GroupField field, String fieldName)
		{
			Diagram.UndoManager.Execute(transaction =>
			{
				transaction.SetProperty(fieldName, field, PropertyDescriptorHelper.GetProperty<GroupField, String>(x => x.FieldName), x => new FakeFinder<GroupField>(x));
				return;

			});
		}
		/// <summary>
		/// Sets SortOrder the same way ChangeField sets FieldName: one undoable property change on
		/// the field object.
		/// </summary>
		public void ChangeSortOrder(GroupField field, XRColumnSortOrder sortOrder)
		{
			Diagram.UndoManager.Execute(transaction =>
			{
				transaction.SetProperty(sortOrder, field, PropertyDescriptorHelper.GetProperty<GroupField, XRColumnSortOrder>(x => x.SortOrder), x => new FakeFinder<GroupField>(x));
				return;

			});
		}
		/// <summary>
		/// Moving an item up is done by moving its parent down. Exactly one item must have Id equal
		/// to item.ParentId, otherwise Single throws.
		/// </summary>
		public void MoveUp(GroupSortItem item, ICollection<GroupSortItem> items, Action update)
		{
			var previos = items.Single(x => x.Id == item.ParentId);
			MoveDown(previos, items, update);
		}
		/// <summary>
		/// Swaps item with the entry whose ParentId is item.Id; that entry must exist. The method
		/// picked depends on whether each of the two entries is a group (ShowHeader) or a plain
		/// sort field.
		/// </summary>
		public void MoveDown(GroupSortItem item, ICollection<GroupSortItem> items, Action updateAction)
		{
			var grops = items.FirstOrDefault(x => x.ParentId == item.Id);
			if(item.ShowHeader && grops.ShowHeader)
				ReplaceGroups(item, grops, updateAction);
			else if(item.ShowHeader && !grops.ShowHeader)
				ReplaceGroupAndSort(item.GroupField.Band, grops.GroupField, updateAction);
			else if(!item.ShowHeader && grops.ShowHeader)
				ReplaceSortAndGroup(GetNextBand(grops, items), item.GroupField, updateAction);
			else if(!item.ShowHeader && !grops.ShowHeader)
				ReplaceSorts(item.GroupField, updateAction);
		}
		/// <summary>
		/// Swaps a sort field with the one after it in the same band. Example: [A, B, C] with A at
		/// index 0 becomes [B, A, C], and the stored index becomes 1. Undo moves index 1 back to 0.
		/// </summary>
		void ReplaceSorts(GroupField currentSortField, Action update)
		{
			var sortBand = currentSortField.Band;
			var redoState = new
			{
				BandFinder = Utils.GetDiagramItemFinder(currentSortField.Band, ReportModel),
				Index = sortBand.SortFieldsInternal.IndexOf(currentSortField),
				Update = update
			};
			
			// If the field is already last in its band, there is nothing below it to swap with,
			// and no transaction is run.
			if(redoState.Index + 1 < sortBand.SortFieldsInternal.Count)
				SelectionActions.Execute(Diagram, transaction =>
				{
						transaction.Execute(redoState, redo =>
						{
							var detailBand = Utils.GetControlFromFinder<Band>(redo.BandFinder);
							var fieldToDetail = detailBand.SortFieldsInternal[redo.Index];
							detailBand.SortFieldsInternal.RemoveAt(redo.Index);
							detailBand.SortFieldsInternal.Insert(redo.Index + 1, fieldToDetail);
							redo.Update();
							return new
							{
								BandFinder = redo.BandFinder,
								Index = redo.Index + 1,
								Update = redo.Update,
							};
						}, undo =>
						{
							var detailBand = Utils.GetControlFromFinder<Band>(undo.BandFinder);
							var fieldToDetail = detailBand.SortFieldsInternal[undo.Index];
							detailBand.SortFieldsInternal.RemoveAt(undo.Index);
							detailBand.SortFieldsInternal.Insert(undo.Index - 1, fieldToDetail);
							undo.Update();
							return new
							{
								BandFinder = undo.BandFinder,
								Index = undo.Index - 1,
								Update = undo.Update,
							};
						});
					});
			
		}
		/// <summary>
		/// Moves the first entry of the sort band into the destination group band, just in front of
		/// that band's own last field.
		/// </summary>
		void ReplaceGroupAndSort(Band destinationBand, GroupField field, Action update)
		{
			var sortBand = field.Band;
			var redoState = new
			{
				GroupBandFinder = Utils.GetDiagramItemFinder(destinationBand, ReportModel),
				SortBandFinder = Utils.GetDiagramItemFinder(sortBand, ReportModel),
				Update = update
			};
			SelectionActions.Execute(Diagram, transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					var groupBand = Utils.GetControlFromFinder<Band>(redo.GroupBandFinder);
					var sortbBand = Utils.GetControlFromFinder<Band>(redo.SortBandFinder);
					// Example: group band [X, G] and sort band [S, T] become [X, S, G]; the entry
					// at Count - 1 stays last.
					groupBand.SortFieldsInternal.Insert(groupBand.SortFieldsInternal.Count - 1, sortbBand.SortFieldsInternal[0]);
					redo.Update();
					return new
					{
						GroupBandFinder = redo.GroupBandFinder,
						SortBandFinder = redo.SortBandFinder,
						Update = redo.Update,
					};
				}, undo =>
				{
					var groupBand = Utils.GetControlFromFinder<Band>(undo.GroupBandFinder);
					var sortbBand = Utils.GetControlFromFinder<Band>(undo.SortBandFinder);
					// Undo takes the entry at Count - 2, where redo placed it, and returns it to
					// position 0 of the sort band.
					sortbBand.SortFieldsInternal.Insert(0, groupBand.SortFieldsInternal[groupBand.SortFieldsInternal.Count - 2]);
					undo.Update();
					return new
					{
						GroupBandFinder = undo.GroupBandFinder,
						SortBandFinder = undo.SortBandFinder,
						Update = undo.Update,
					};
				});
			});
		}
		/// <summary>
		/// Moves the entry just before the last one in the sort field's band to the front of
		/// nextBand. That band must hold at least two entries, or Last on the empty sequence
		/// throws.
		/// </summary>
		void ReplaceSortAndGroup(Band nextBand, GroupField currentSortField, Action update)
		{
			var sortBand = currentSortField.Band;
			var redoState = new
			{
				NextBandFinder = Utils.GetDiagramItemFinder(nextBand, ReportModel),
				SortBandFinder = Utils.GetDiagramItemFinder(sortBand, ReportModel),
				Update = update
			};
			SelectionActions.Execute(Diagram, transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					var nextGroupBand = Utils.GetControlFromFinder<Band>(redo.NextBandFinder);
					var detailGroupBand = Utils.GetControlFromFinder<Band>(redo.SortBandFinder);
					nextGroupBand.SortFieldsInternal.Insert(0, detailGroupBand.SortFieldsInternal.Take(detailGroupBand.SortFieldsInternal.Count - 1).Last());
					redo.Update();
					// The returned state renames the finders, so undo reads them in reversed
					// roles. Undo then swaps the names back for the next redo.
					return new
					{
						PreviosBandFinder = redo.SortBandFinder,
						SortBandFinder = redo.NextBandFinder,
						Update = redo.Update,
					};
				}, undo =>
				{
					var previosBand = Utils.GetControlFromFinder<Band>(undo.PreviosBandFinder);
					var detailBand = Utils.GetControlFromFinder<Band>(undo.SortBandFinder);
					// Undo puts nextBand's first entry back just in front of the last entry of the
					// original band.
					previosBand.SortFieldsInternal.Insert(previosBand.SortFieldsInternal.Count - 1, detailBand.SortFieldsInternal[0]);
					undo.Update();
					return new
					{
						NextBandFinder = undo.SortBandFinder,
						SortBandFinder = undo.PreviosBandFinder,
						Update = undo.Update,
					};
				});
			});
		}
		/// <summary>
		/// Swaps two adjacent group headers. The first header's sort fields pass to the second
		/// header, and the second header's diagram item is re-added at the first header's position.
		/// </summary>
		void ReplaceGroups(GroupSortItem group, GroupSortItem nextGroup, Action updateAction)
		{
			var container = GetReportContainer();
			var model = ReportModel.Factory.GetModel(group.GroupField.Band);
			// The position is captured before the transaction, so the re-added item takes the slot
			// the first header had.
			var insertIndex = container.NestedItems.IndexOf(model);
			var nextBandItem = ReportModel.Factory.GetModel(nextGroup.GroupField.Band);
			var redoState = new
			{
				FirstGroupFinder = Utils.GetDiagramItemFinder(group.GroupField.Band, ReportModel),
				SecondGroupFinder = Utils.GetDiagramItemFinder(nextGroup.GroupField.Band, reportModel),
				Update = updateAction
			};
			Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					ReplaceGroupsCore(redo.FirstGroupFinder, redo.SecondGroupFinder);
					// Swapping the finders in the returned state makes undo call ReplaceGroupsCore
					// with the bands reversed and with levels copied.
					return new
					{
						FirstGroupFinder = redo.SecondGroupFinder,
						SecondGroupFinder = redo.FirstGroupFinder,
						Update = redo.Update,
					};
				}, undo =>
				{
					ReplaceGroupsCore(undo.FirstGroupFinder, undo.SecondGroupFinder, true);
					undo.Update();
					return new
					{
						FirstGroupFinder = undo.SecondGroupFinder,
						SecondGroupFinder = undo.FirstGroupFinder,
						Update = undo.Update,
					};
				});
				// Removing the item and adding it again at insertIndex moves the second header in
				// front of the first inside the container.
				DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.RemoveItem(transaction, nextBandItem);
				DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.AddItems(transaction, Diagram, new ItemAddInfo(nextBandItem, container, insertIndex).Yield());
				// The update runs on redo from this final step and on undo from the first step's
				// undo.
				transaction.Execute(new { UpdateAction = updateAction },
					redo =>
					{
						redo.UpdateAction();

						return new { redo.UpdateAction };
					},
					undo =>
					{
						return new { undo.UpdateAction };
					});
			});
		}
		/// <summary>
		/// Copies every entry of first except its last one to the front of second, in the same
		/// order. Example: first [A, B, G1] inserts A at 0 and B at 1 into second. With
		/// replaceLevels, first also takes second's level.
		/// </summary>
		void ReplaceGroupsCore(IItemFinder<IDiagramItem> first, IItemFinder<IDiagramItem> second, bool replaceLevels = false)
		{
			var firstBand = Utils.GetControlFromFinder<Band>(first);
			var secondBand = Utils.GetControlFromFinder<Band>(second);
			var result = firstBand.SortFieldsInternal.Take(firstBand.SortFieldsInternal.Count - 1).ToArray();
			for(var i = 0; i < result.Length; i++)
			{
				secondBand.SortFieldsInternal.Insert(i, result[i]);
			}
			if(replaceLevels)
				firstBand.LevelInternal = secondBand.LevelInternal;
		}
		/// <summary>
		/// Returns the first band after item's band in the list, or the detail band when item's
		/// band is the last one.
		/// </summary>
		Band GetNextBand(GroupSortItem item, ICollection<GroupSortItem> items)
		{
			var next = GetNextBandCore(item, items);
			return next ?? GetDetailBand();
		}
		/// <summary>
		/// Walks the items by consecutive Id and returns the first band that differs from item's
		/// band. Example: Ids 3 and 4 on header H1 and Id 5 on H2 return H2 when called for Id 3. A
		/// gap in the Ids ends the walk with null.
		/// </summary>
		Band GetNextBandCore(GroupSortItem item, ICollection<GroupSortItem> items)
		{
			var group = items.FirstOrDefault(x => x.Id == item.Id + 1);
			if(group != null)
			{
				if(item.GroupField.Band != group.GroupField.Band)
					return group.GroupField.Band;
				return GetNextBandCore(group, items);
			}
			return null;
		}
		/// <summary>
		/// Returns false only when the group's header or footer holds controls and the user answers
		/// anything but Yes. The answer reaches the caller only if the callback runs the given
		/// action before returning.
		/// </summary>
		public bool CanRemove(GroupSortItem item, Action<Action<IMessageBoxService>> doWithMessageBoxService)
		{
			var canRemove = true;
			var group = GetGroup(ActiveReport, item.GroupField);
			if(group != null)
			{
				if(BandContainsControls(group.Header) || BandContainsControls(group.Footer))
				{
					doWithMessageBoxService(message =>
					{
						canRemove = ShowRemoveWarning(message) == MessageResult.Yes;
					});
				}
			}
			return canRemove;
		}
		/// <summary>
		/// Removes a group header and its footer. The group's sort entries, except its own field,
		/// move to the front of the next group's band, or of the detail band when nextGroupField is
		/// null.
		/// </summary>
		public void RemoveGroup(GroupField field, GroupField nextGroupField, Action updateAction)
		{
			var container = GetReportContainer();
			var fieldGroup = GetGroup(field.Band.Report, field);
			// FooterBandFinder is null when the group has no footer, and the undo step then skips
			// the footer.
			var redoState = new
			{
				BandFinder = Utils.GetDiagramItemFinder(field.Band, ReportModel),
				FooterBandFinder = fieldGroup.Footer.With(x => Utils.GetDiagramItemFinder(x, ReportModel)),
				BandLevel = field.Band.LevelInternal,
				NextBandFinder = Utils.GetDiagramItemFinder(nextGroupField.Return(x => x.Band, () => GetDetailBand()), ReportModel),
				GroupIndex = field.Band.Report.Groups.IndexOf(fieldGroup),
				Update = updateAction
			};
			SelectionActions.Execute(Diagram, transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					var nextBand = Utils.GetControlFromFinder<Band>(redo.NextBandFinder);
					var fields = nextBand.Report.Groups[redo.GroupIndex].GroupFields.ToArray();
					// Stops one short of the end, so the group's own field, which is last, is not
					// carried over.
					for(var i = 0; i < fields.Length - 1; i++)
					{
						nextBand.SortFieldsInternal.Insert(i, fields[i]);
					}
					return new
					{
						BandFinder = redo.BandFinder,
						FooterBandFinder = redo.FooterBandFinder,
						BandLevel = redo.BandLevel,
						NextBandFinder = redo.NextBandFinder,
						FieldsCount = fields.Length - 1,
						Update = redo.Update,
					};
				}, undo =>
				{
					var band = Utils.GetControlFromFinder<Band>(undo.BandFinder);
					var footer = undo.FooterBandFinder.With(x => Utils.GetControlFromFinder<Band>(x));
					var nextBand = Utils.GetControlFromFinder<Band>(undo.NextBandFinder);
					// Takes the moved entries back from the front of nextBand. Inserting them at 0
					// in reverse order restores their original order.
					var fields = nextBand.SortFieldsInternal.Take(undo.FieldsCount).Reverse().ToArray();
					fields.ForEach(x => band.SortFieldsInternal.Insert(0, x));
					band.LevelInternal = undo.BandLevel;
					footer.Do(x => x.LevelInternal = undo.BandLevel);
					undo.Update();
					return new
					{
						BandFinder = undo.BandFinder,
						FooterBandFinder = undo.FooterBandFinder,
						BandLevel = band.LevelInternal,
						NextBandFinder = undo.NextBandFinder,
						GroupIndex = 0,
						Update = undo.Update,
					};
				});
				// The header's diagram item is removed first, then the footer's item when the
				// group has one.
				DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(field.Band));
				fieldGroup.Footer.Do(x =>
				{
					DevExpress.Diagram.Core.Native.AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(x));
				});
				transaction.Execute(new { UpdateAction = updateAction },
					redo =>
					{
						redo.UpdateAction();
						return new { redo.UpdateAction };
					},
					undo =>
					{
						return new { undo.UpdateAction };
					});
			},
			restoreSelectionInfo: RestoreSelectionInfo.RestoreSpecificItems(container.YieldToArray<IDiagramItem>()));
		}
		/// <summary>
		/// Removes a sort field by its index in its band. Undo inserts a new GroupField with the
		/// saved name and sort order at the same index, so redo after undo always works on that new
		/// object.
		/// </summary>
		public void RemoveSort(GroupField field, Action updateAction)
		{
			SelectionActions.Execute(Diagram, transaction =>
			{
				var redoState = new
				{
					BandFinder = Utils.GetDiagramItemFinder(field.Band, ReportModel),
					FieldIndex = field.Band.SortFieldsInternal.IndexOf(field),
					Update = updateAction
				};
				transaction.Execute(redoState, redo =>
				{
					var detailBand = Utils.GetControlFromFinder<Band>(redo.BandFinder);
					var sortField = detailBand.SortFieldsInternal[redo.FieldIndex];
					detailBand.SortFieldsInternal.Remove(sortField);
					redo.Update();
					return new
					{
						BandFinder = redo.BandFinder,
						FieldIndex = redo.FieldIndex,
						FieldName = sortField.FieldName,
						Sort = sortField.SortOrder,
						Update = redo.Update,
					};
				}, undo =>
				{
					var detailBand = Utils.GetControlFromFinder<Band>(undo.BandFinder);
					var sortField = new GroupField(undo.FieldName, undo.Sort);
					detailBand.SortFieldsInternal.Insert(undo.FieldIndex, sortField);
					undo.Update();
					return new
					{
						BandFinder = undo.BandFinder,
						FieldIndex = undo.FieldIndex,
						Update = undo.Update
					};
				});
			});
		}
		/// <summary>
		/// Turns a sort field into a group header. The new header gets the field and every entry
		/// before it in its band. Example: band entries [A, B, C] with field B at Index 1 give
		/// FieldsCount 2 and header fields [A, B].
		/// </summary>
		public void ShowHeader(GroupField field, Action update)
		{
			var groupHeader = new XtraReports.UI.GroupHeaderBand();
			var fieldBand = field.Band;
			ReportModel.Factory.MarkAsNew(groupHeader);
			var groupHeaderItem = ReportModel.Factory.GetModel(groupHeader);
			Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
			{
				transaction.Execute(new { Update = update },
					redo => new { redo.Update },
					undo => { undo.Update(); return new { undo.Update }; });
				// The header item goes into the container at the position of field.Band in the
				// active report's ordered bands, and its level is one above that band's level.
				AddRemoveDiagramItemActions.AddItems(transaction, Diagram,
						new ItemAddInfo(groupHeaderItem, GetReportContainer(), ((Band)ActiveReport).OrderedBands.IndexOf(field.Band)).Yield());
				var groupHeaderProperty = PropertyDescriptorHelper.GetProperty<GroupHeaderBand, int>(x => x.Level);
				transaction.SetProperty(field.Band.LevelInternal + 1, groupHeader, groupHeaderProperty, x => new FakeFinder<GroupHeaderBand>(x));
				var groupFinder = new DiagramItemFinder(groupHeaderItem);
				var groupBandFinder = Utils.GetDiagramItemFinder(fieldBand, ReportModel);
				transaction.Execute(new
				{
					GroupFinder = groupFinder,
					CurrentBandFinder = groupBandFinder,
					FieldsCount = field.Index + 1,
					Update = update
				},
				redo =>
				{
					var currentBand = Utils.GetControlFromFinder<Band>(redo.CurrentBandFinder);
					var groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(redo.GroupFinder);
					// Reversing and inserting each entry at 0 keeps the original order inside the
					// header.
					currentBand.SortFieldsInternal.Take(redo.FieldsCount).Reverse().ForEach(x => groupBand.GroupFields.Insert(0, x));
					redo.Update();
					return new { GroupFinder = redo.GroupFinder, CurrentBandFinder = redo.CurrentBandFinder, Update = redo.Update };
				},
				undo =>
				{
					var currentBand = Utils.GetControlFromFinder<Band>(undo.CurrentBandFinder);
					var groupBand = Utils.GetControlFromFinder<GroupHeaderBand>(undo.GroupFinder);
					// FieldsCount for a later redo is read from the header before the fields
					// return to the band.
					var redoState = new
					{
						GroupFinder = undo.GroupFinder,
						CurrentBandFinder = undo.CurrentBandFinder,
						FieldsCount = groupBand.GroupFields.Count,
						Update = undo.Update
					};
					groupBand.GroupFields.Reverse().ForEach(x =>
					{
						currentBand.SortFieldsInternal.Insert(0, x);
					});
					return redoState;
				});
			},
			null);
		}
		/// <summary>
		/// Turns a group header back into sort fields. If the header holds controls and the user
		/// declines, only the update runs. groupField.Band must be a group band of the active
		/// report, because GetGroup's result is dereferenced directly.
		/// </summary>
		public void HideHeader(GroupField groupField, GroupField nextGroupField, Action<Action<IMessageBoxService>> doWithMessageBoxService, Action update)
		{
			var headerGroupBand = groupField.Band;
			var footerBand = GetGroup(ActiveReport, groupField).Footer;
			if(!CanHideBand(groupField.Band as GroupHeaderBand, doWithMessageBoxService))
			{
				update();
				return;
			}
			var redoState = new
			{
				GroupFinder = Utils.GetDiagramItemFinder(groupField.Band, ReportModel),
				NextBandFinder = Utils.GetDiagramItemFinder(nextGroupField.With(x => x.Band) ?? GetDetailBand(), ReportModel),
				BandLevel = groupField.Band.LevelInternal,
				Update = update
			};
			Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
			{
				transaction.Execute(redoState, redo =>
				{
					var currentBand = Utils.GetControlFromFinder<Band>(redo.GroupFinder);
					var fieldsCount = currentBand.SortFieldsInternal.Count;
					var nextBand = Utils.GetControlFromFinder<Band>(redo.NextBandFinder);
					// Every entry of the header, including its own field, moves to the front of
					// the next band. Example: header [A, G] and detail [D] become detail [A, G,
					// D].
					currentBand.SortFieldsInternal.Reverse().ForEach(x => nextBand.SortFieldsInternal.Insert(0, x));
					return new
					{
						GroupFinder = redo.GroupFinder,
						NextBandFinder = redo.NextBandFinder,
						FieldsCount = fieldsCount,
						BandLevel = redo.BandLevel,
						Update = redo.Update,
					};
				},
				undo =>
				{
					var currentBand = Utils.GetControlFromFinder<Band>(undo.GroupFinder);
					var nextBand = Utils.GetControlFromFinder<Band>(undo.NextBandFinder);
					// Undo moves the first FieldsCount entries back to the header and restores the
					// header's saved level.
					nextBand.SortFieldsInternal.Take(undo.FieldsCount).Reverse().ForEach(x => currentBand.SortFieldsInternal.Insert(0, x));
					currentBand.LevelInternal = undo.BandLevel;
					undo.Update();
					return new
					{
						GroupFinder = undo.GroupFinder,
						NextBandFinder = undo.NextBandFinder,
						BandLevel = undo.BandLevel,
						Update = undo.Update,
					};
				});
				AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(headerGroupBand));
				footerBand.Do(x =>
				{
					AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(x));
				});
				transaction.Execute(new { UpdateAction = update },
					redo =>
					{
						redo.UpdateAction();
						return new { redo.UpdateAction };
					},
					undo =>
					{
						return new { undo.UpdateAction };
					});
			}, null);
		}
		/// <summary>
		/// Adds a footer for the field's group at the level of the group's header. When the band
		/// belongs to no group, only the update runs.
		/// </summary>
		public void ShowFooter(GroupField field, Action update)
		{
			var group = GetGroup(ActiveReport, field);
			if(group == null)
			{
				update();
				return;
			}
			var groupFooter = new GroupFooterBand();
			// The level is set before the ordered insert index is computed. The later step sets it
			// again on the band that was added to the diagram.
			groupFooter.LevelInternal = field.Band.LevelInternal;
			var insertIndex = BandsOrderingHelper.GetOrderedBandIndex(ActiveReport, groupFooter, true);
			ReportModel.Factory.MarkAsNew(groupFooter);
			var diagramItem = ReportModel.Factory.GetModel(groupFooter);
			Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
			{
				transaction.Execute(new { Update = update },
					redo => new { redo.Update },
					undo => { undo.Update(); return new { undo.Update }; });

				AddRemoveDiagramItemActions.AddItems(transaction, Diagram,
					new ItemAddInfo(diagramItem, GetReportContainer(), insertIndex).Yield());
				transaction.Execute(new
				{
					BandFinder = Utils.GetDiagramItemFinder(groupFooter, ReportModel),
					Level = field.Band.LevelInternal,
					Update = update,
				}, redo =>
				{
					var band = Utils.GetControlFromFinder<Band>(redo.BandFinder);
					band.LevelInternal = redo.Level;
					redo.Update();
					return new
					{
						BandFinder = redo.BandFinder,
						Level = redo.Level,
						Update = redo.Update,
					};

				}, undo =>
				{
					return new
					{
						BandFinder = undo.BandFinder,
						Level = undo.Level,
						Update = undo.Update,
					};
				});
			},
			null);
		}
		/// <summary>
		/// Removes the group's footer after confirmation when the footer holds controls. In every
		/// case that does no removal, only the update runs.
		/// </summary>
		public void HideFooter(GroupField field, Action<Action<IMessageBoxService>> doWithMessageBoxService, Action update)
		{
			var group = GetGroup(ActiveReport, field);
			if(group == null)
			{
				update();
				return;
			}
			if(CanHideBand(group.Footer, doWithMessageBoxService))
			{
				var redoState = new
				{
					Finder = Utils.GetDiagramItemFinder(group.Footer, ReportModel),
					Level = group.Footer.Level,
					Update = update
				};
				Diagram.ExecuteWithUpdateBandLevelsAndSelectionRestore(transaction =>
				{
					// Redo does nothing here; the footer is removed by the RemoveItem step. Undo
					// restores the footer's saved level and refreshes the caller.
					transaction.Execute(redoState, redo =>
					{
						return new
						{
							Finder = redo.Finder,
							Level = redo.Level,
							Update = redo.Update,
						};

					}, undo =>
					{
						var band = Utils.GetControlFromFinder<Band>(undo.Finder);
						band.LevelInternal = undo.Level;
						undo.Update();
						return new
						{
							Finder = undo.Finder,
							Level = undo.Level,
							Update = undo.Update,
						};
					});
					AddRemoveDiagramItemActions.RemoveItem(transaction, ReportModel.Factory.GetModel(group.Footer));
				}, null);
			}
			else
			{
				update();
			}
		}
		/// <summary>
		/// Returns true without asking when the band is null or has no controls.
		/// </summary>
		bool CanHideBand(GroupBand band, Action<Action<IMessageBoxService>> doWithMessageBoxService)
		{
			var canRemove = true;
			if(BandContainsControls(band))
			{
				doWithMessageBoxService(message =>
				{
					canRemove = ShowRemoveWarning(message) == MessageResult.Yes;
				});
			}
			return canRemove;
		}
		/// <summary>
		/// Strips the data source member and one separator character from bindingMember. Example:
		/// "Orders" and "Orders.Price" give "Price". Equal inputs give null, and a binding without
		/// that prefix is returned unchanged.
		/// </summary>
		internal static string GetValidFieldName(string dataSourceMember, string bindingMember)
		{
			if(!string.IsNullOrEmpty(dataSourceMember) && bindingMember.StartsWith(dataSourceMember) && bindingMember.Length > dataSourceMember.Length)
			{
				return bindingMember.Substring(dataSourceMember.Length + 1);
			}
			if(dataSourceMember != bindingMember) return bindingMember;
			return null;
		}
		/// <summary>
		/// Converts between report controls and diagram item finders. Steps store finders and
		/// resolve them each time they run instead of keeping the controls.
		/// </summary>
		static class Utils
		{
			public static IItemFinder<IDiagramItem> GetDiagramItemFinder<T>(T item, XtraReportDiagramItem reportModel) where T : XRControl
			{
				return new DiagramItemFinder(reportModel.Factory.GetModel(item));
			}
			public static T GetControlFromFinder<T>(IItemFinder<IDiagramItem> finder)
			{
				return finder.FindItem().GetXRObject<T>();
			}
		}
		/// <summary>
		/// Returns null when the field's band is not a GroupBand. Otherwise it returns the active
		/// report's group found for that band.
		/// </summary>
		public static XRGroup GetGroup(XtraReportBase activeReport, GroupField field)
		{
			return (field.Band as GroupBand).Return(activeReport.Groups.FindGroupByBand, () => null);
		}
		/// <summary>
		/// When a nested report is active, its own diagram item is the container for new bands;
		/// otherwise the root model is.
		/// </summary>
		protected IXRDiagramContainer GetReportContainer()
		{
			if(ActiveReport != ReportModel.XRObject)
				return (IXRDiagramContainer)ReportModel.Factory.GetModel(ActiveReport);
			return ReportModel;
		}
		/// <summary>
		/// A null band counts as empty, so a missing footer never triggers the warning.
		/// </summary>
		protected static bool BandContainsControls(Band band)
		{
			return band != null && band.Controls != null && band.Controls.Count > 0;
		}
		/// <summary>
		/// Shows a localized Yes/No warning that the group contains controls and returns the user's
		/// answer.
		/// </summary>
		protected static MessageResult ShowRemoveWarning(IMessageBoxService message)
		{
			return message.ShowMessage(ReportLocalizer.GetString(ReportStringId.Msg_GroupContainsControlsQuestion),
				ReportLocalizer.GetString(ReportStringId.Msg_GroupContainsControlsTitle), MessageButton.YesNo, MessageIcon.Warning);
		}
	}
}
