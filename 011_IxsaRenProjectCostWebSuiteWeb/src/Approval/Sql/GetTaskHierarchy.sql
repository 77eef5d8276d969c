EXEC [dbo].[sp_GetTaskHierarchy]
		@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
		,@ProjectNumber                = @ProjectNumber
		,@TaskNumber                    = @TaskNumber
		,@SecurityGroupId				= @SecurityGroupId
;
