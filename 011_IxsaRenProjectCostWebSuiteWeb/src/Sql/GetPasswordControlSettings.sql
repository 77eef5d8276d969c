EXEC [dbo].[sp_GetPasswordControlSettings];
