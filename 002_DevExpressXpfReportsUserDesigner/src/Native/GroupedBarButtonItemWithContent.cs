/*
 * Ribbon button item whose links, when placed in a button group, keep the item's own RibbonStyle
 * instead of the style the base strategy calculates. The static constructor registers a private
 * link type and its control strategy with the shared creators before any instance is used.
 */
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class GroupedBarButtonItemWithContent : BarButtonItem {
		static GroupedBarButtonItemWithContent() {
			BarItemLinkCreator.Default.RegisterObject(
				typeof(GroupedBarButtonItemWithContent),
				typeof(GroupedBarButtonItemLinkWithContent), a => new GroupedBarButtonItemLinkWithContent());
			BarItemLinkControlStrategyCreator.Default.RegisterObject<GroupedBarButtonItemLinkWithContent, BarCheckItemLinkControl, GroupedBarButtonItemLinkControlStrategy>(x => new GroupedBarButtonItemLinkControlStrategy(x));
		}
		class GroupedBarButtonItemLinkWithContent : BarButtonItemLink { }
		class GroupedBarButtonItemLinkControlStrategy : BarButtonItemLinkControlStrategy {
			public GroupedBarButtonItemLinkControlStrategy(IBarItemLinkControl instance) : base(instance) { }
			protected override RibbonItemStyles CalcRibbonStyleInButtonGroup() {
				return Item.RibbonStyle;
			}
		}
	}
}
