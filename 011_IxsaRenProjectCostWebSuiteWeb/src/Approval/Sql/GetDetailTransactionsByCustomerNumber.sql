EXEC [dbo].[sp_GetDetailTransactionsByCustomerNumber]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumbers					= @UserNumbers
		,@CustomerNumber				= @CustomerNumber
		,@StartDate						= @StartDate
		,@EndDate						= @EndDate
	;
