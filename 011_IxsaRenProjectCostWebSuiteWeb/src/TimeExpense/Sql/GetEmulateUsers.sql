EXEC [dbo].[sp_GetEmulateUsers]
	   @RequestedTime			= @RequestedTime
	   ,@RequestingUser			= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		;
