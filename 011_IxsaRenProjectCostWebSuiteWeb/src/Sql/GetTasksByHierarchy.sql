EXEC [dbo].[sp_GetTasksByHierarchy]
		 @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@UserNumber					= @UserNumber
		,@WildcardTaskId				= @WildcardTaskId
;
