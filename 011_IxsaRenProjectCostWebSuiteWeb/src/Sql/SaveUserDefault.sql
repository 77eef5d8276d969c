EXEC [dbo].[sp_SaveUserDefault]
	   @OlympicRegistrationIdentifier		    = @OlympicRegistrationIdentifier
	   ,@Version							    = @Version
	   ,@AccountCode                            = @AccountCode
	   ,@ApplicationName						= @ApplicationName
	   ,@TransactionIdentifier					= @TransactionIdentifier
	   ,@RequestedTime						    = @RequestedTime
	   ,@RequestingUser						    = @RequestingUser
;
