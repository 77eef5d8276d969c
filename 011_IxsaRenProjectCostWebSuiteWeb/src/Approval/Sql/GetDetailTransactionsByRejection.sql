EXEC [dbo].[sp_GetDetailTransactionsByRejection]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumbers					= @UserNumbers
		,@StartDate						= @StartDate
		,@EndDate						= @EndDate
	;
