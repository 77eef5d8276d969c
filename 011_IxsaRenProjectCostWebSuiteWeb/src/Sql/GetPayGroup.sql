EXEC [dbo].[sp_GetPayGroup] @PayGroupID = @PayGroupID, @PayPeriodReturnDays = @PayPeriodReturnDays;
