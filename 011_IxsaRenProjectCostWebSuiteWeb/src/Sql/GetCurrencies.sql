exec [dbo].[pcwebGetCurrencySetup];
