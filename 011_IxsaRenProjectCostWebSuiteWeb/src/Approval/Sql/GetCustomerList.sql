EXEC [dbo].[sp_GetCustomerList]
		@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumbers					= @UserNumbers
		,@StartDate						= @StartDate
		,@EndDate						= @EndDate
	;
