-- Marks every system user (de00400) to change the password at the next sign-in ('Password.MustChange' row of de00490).
delete from [dbo].[de00490] where zUserDefaultType = 'Password.MustChange';
insert [dbo].[de00490] (zUserID, zUserDefaultType, zUserDefaultValue) select zUserID, 'Password.MustChange', '1' from [dbo].[de00400];
