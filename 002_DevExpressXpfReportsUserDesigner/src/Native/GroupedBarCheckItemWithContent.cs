/*
 * Ribbon check item whose links, when placed in a button group, keep the item's own RibbonStyle
 * instead of the calculated one. The static constructor registers a private link type and its
 * control strategy with the shared creators before any instance is used.
 */
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GroupedBarCheckItemWithContent : BarCheckItem {
		static GroupedBarCheckItemWithContent() {
			BarItemLinkCreator.Default.RegisterObject(
				typeof(GroupedBarCheckItemWithContent),
				typeof(GroupedBarCheckItemLinkWithText), a => new GroupedBarCheckItemLinkWithText());
			BarItemLinkControlStrategyCreator.Default.RegisterObject<GroupedBarCheckItemLinkWithText, BarCheckItemLinkControl, GroupedBarCheckItemLinkControlStrategy>(x => new GroupedBarCheckItemLinkControlStrategy(x));
		}
		class GroupedBarCheckItemLinkWithText : BarCheckItemLink {
		}
		class GroupedBarCheckItemLinkControlStrategy : BarCheckItemLinkControlStrategy {
			public GroupedBarCheckItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
			protected override RibbonItemStyles CalcRibbonStyleInButtonGroup() {
				return Item.RibbonStyle;
			}
		}
	}
}
