EXEC [dbo].[sp_GetUserCreditCards]
		 @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier;
