EXEC [dbo].[sp_ImportStatementTransaction]
		@RequestingUser					= @RequestingUser
		,@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@StatementTransactions			= @StatementTransactions;
