EXECUTE [dbo].[sp_ConvertXmlToStatementTransactions]
		@ImportedStatementTransactions  = @ImportedStatementTransactions
		,@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
;
