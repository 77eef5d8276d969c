EXEC [dbo].[sp_GetSubmissionTransactions]
	@RequestedTime					= @RequestedTime
	,@RequestingUser				= @RequestingUser
	,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	,@RecordIdentifier				= @RecordIdentifier
	;
