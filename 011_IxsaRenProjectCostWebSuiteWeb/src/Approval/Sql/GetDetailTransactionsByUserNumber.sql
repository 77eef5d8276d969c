EXEC [dbo].[sp_GetDetailTransactionsByUserNumber]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumbers					= @UserNumbers
		,@StartDate						= @StartDate
		,@EndDate						= @EndDate
;
