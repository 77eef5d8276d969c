EXEC [dbo].[sp_GetTasks]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumber					= @UserNumber
		,@ProjectNumber					= @ProjectNumber
		,@WildcardTaskId				= @WildcardTaskId
;
