EXEC [dbo].[sp_UpdateExpenseTransaction]
		@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@RequestingUser				= @RequestingUser
		,@Identifier					= @Identifier
		,@Description					= @Description
		,@AccountCode					= @AccountCode
		,@Quantity						= @Quantity
		,@Cost							= @Cost
		,@Price							= @Price
		,@ApproverNote					= @ApproverNote
		,@PayCode						= @PayCode
		,@TransactionReference			= @TransactionReference
		,@BaseCreditsAmount				= @BaseCreditsAmount;
