exec [dbo].[pcwebGetSubCostCategories] @CostCategory;
