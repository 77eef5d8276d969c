EXEC [dbo].[sp_UpdateTimeTransaction]
		@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@RequestingUser				= @RequestingUser
		,@Identifier					= @Identifier
		,@Description					= @Description
		,@ProjectNumber					= @ProjectNumber
		,@CustomerNumber				= @CustomerNumber
		,@TaskNumber					= @TaskNumber
		,@Quantity						= @Quantity
		,@TimeIn1						= @TimeIn1
		,@TimeOut1						= @TimeOut1
		,@TimeIn2						= @TimeIn2
		,@TimeOut2						= @TimeOut2
		,@ApproverNote					= @ApproverNote
		,@PayCode						= @PayCode
		,@TransactionReference			= @TransactionReference
		,@BaseCreditsAmount				= @BaseCreditsAmount;
