select rtrim(zUserDefaultValue) from [dbo].[de00490] where zUserID = @UserID and zUserDefaultType = @DefaultType;
