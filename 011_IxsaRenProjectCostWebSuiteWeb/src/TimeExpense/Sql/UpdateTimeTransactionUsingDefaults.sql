EXEC [dbo].[sp_UpdateTimeTransactionUsingDefaults]
		@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@RequestingUser				= @RequestingUser
		,@Identifier					= @Identifier
		,@TransactionDate				= @TransactionDate
		,@PayCode						= @PayCode
		,@Quantity						= @Quantity
		,@ApproverNote					= @ApproverNote
		,@Description					= @Description
		,@BaseCreditsAmount				= @BaseCreditsAmount;
