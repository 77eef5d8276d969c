/*
 * Ribbon edit item whose links, when placed in a button group, keep the item's own RibbonStyle
 * instead of the calculated one. The static constructor registers a private link type and its
 * control strategy with the shared creators before any instance is used.
 */
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GroupedBarEditItemWithContent : BarEditItem {
		static GroupedBarEditItemWithContent() {
			BarItemLinkCreator.Default.RegisterObject(
				typeof(GroupedBarEditItemWithContent),
				typeof(GroupedBarEditItemLinkWithContent), a => new GroupedBarEditItemLinkWithContent());
			BarItemLinkControlStrategyCreator.Default.RegisterObject<GroupedBarEditItemLinkWithContent, BarCheckItemLinkControl, GroupedBarEditItemLinkControlStrategy>(x => new GroupedBarEditItemLinkControlStrategy(x));
		}
		class GroupedBarEditItemLinkWithContent : BarEditItemLink {
		}
		class GroupedBarEditItemLinkControlStrategy : BarEditItemLinkControlStrategy {
			public GroupedBarEditItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
			protected override RibbonItemStyles CalcRibbonStyleInButtonGroup() {
				return Item.RibbonStyle;
			}
		}
	}
}
