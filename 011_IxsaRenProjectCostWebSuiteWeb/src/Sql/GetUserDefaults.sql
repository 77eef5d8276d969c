EXEC [dbo].[sp_GetUserDefaults]
	   @OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
	   ,@SystemSettingId = @SystemSettingId;
