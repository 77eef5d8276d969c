EXEC [dbo].[sp_GetMonthlySummary]
		 @RequestingUser				= @RequestingUser
		,@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@StartingDate					= @StartingDate
		,@EndingDate					= @EndingDate;
