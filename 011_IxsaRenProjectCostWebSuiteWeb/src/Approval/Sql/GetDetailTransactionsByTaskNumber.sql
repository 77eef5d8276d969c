EXEC [dbo].[sp_GetDetailTransactionsByTaskNumber]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumbers					= @UserNumbers
		,@TaskNumber					= @TaskNumber
		,@StartDate						= @StartDate
		,@EndDate						= @EndDate
	;
