EXEC [dbo].[sp_SaveExpenseTransaction]
	@RequestedTime					= @RequestedTime
	,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	,@RequestingUser				= @RequestingUser
	,@Identifier					= @Identifier
	,@TransactionDate				= @TransactionDate
	,@Description					= @Description
	,@AccountCode					= @AccountCode
	,@Quantity						= @Quantity
	,@Cost							= @Cost
	,@Price							= @Price
	,@ApproverNote					= @ApproverNote
	,@PayCode						= @PayCode
	,@TransactionReference			= @TransactionReference
	,@BaseCreditsAmount				= @BaseCreditsAmount;
