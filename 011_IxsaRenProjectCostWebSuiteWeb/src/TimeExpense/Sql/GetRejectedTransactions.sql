EXEC [dbo].[sp_GetRejectedTransactions]
		@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@StatementTransactions			= @StatementTransactions;
