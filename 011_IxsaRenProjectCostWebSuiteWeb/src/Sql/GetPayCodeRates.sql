EXEC [dbo].[sp_GetPayCodeRates]
		@SystemSettingId				= @SystemSettingId
		,@UserId						= @UserId
		,@Date							= @Date;
