EXEC [dbo].[sp_GetPurchaseTaxDetail];
