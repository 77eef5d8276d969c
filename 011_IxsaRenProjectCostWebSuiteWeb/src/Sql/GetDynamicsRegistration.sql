EXEC [dbo].[sp_GetDynamicsRegistration]
	   @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier;
