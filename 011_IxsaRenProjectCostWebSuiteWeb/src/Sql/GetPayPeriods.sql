EXEC [dbo].[sp_GetPayPeriods]
		@SystemSettingId				= @SystemSettingId
		,@FirstPayDate					= @FirstPayDate
		,@PayPeriodType					= @PayPeriodType;
