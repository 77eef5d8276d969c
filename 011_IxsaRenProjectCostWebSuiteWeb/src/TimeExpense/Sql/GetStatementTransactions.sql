EXEC [dbo].[sp_GetStatementTransactions]
	@RequestedTime					= @RequestedTime
	,@RequestingUser				= @RequestingUser
	,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	,@StartingDate					= @StartingDate
	,@EndingDate					= @EndingDate
	;
