EXEC [dbo].[sp_GetSummaryTransactions]
		@OlympicRegistrationIdentifier  = @OlympicRegistrationIdentifier
		,@Approvers                     = @Approvers
		,@StartDate                     = @StartDate
		,@EndDate                       = @EndDate
	;
