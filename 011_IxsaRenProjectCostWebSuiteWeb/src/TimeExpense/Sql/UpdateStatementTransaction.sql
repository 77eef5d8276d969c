EXEC [dbo].[sp_UpdateStatementTransaction]
		@RequestedTime					= @RequestedTime
		,@RequestingUser				= @RequestingUser
		,@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
		,@StatementTransaction			= @StatementTransaction;
