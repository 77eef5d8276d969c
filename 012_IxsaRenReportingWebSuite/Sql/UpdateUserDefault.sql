delete from [dbo].[de00490] where zUserID = @UserID and zUserDefaultType = @DefaultType;
insert [dbo].[de00490] (zUserID, zUserDefaultType, zUserDefaultValue) values (@UserID, @DefaultType, @DefaultValue);
