/* 2019-04-03 */
-- Renames a system user in the user map (de00400), and the user defaults (de00490).
create procedure [dbo].[deRenameUser] @OldUserID char(15), @NewUserID char(15), @Success bit out
/* with encryption */
as
begin
    set nocount on;
    set @Success = 0;
    if exists (select * from [dbo].[de00400] where zUserID = @NewUserID) return;
    begin transaction;
    update [dbo].[de00400] set zUserID = @NewUserID where zUserID = @OldUserID;
    update [dbo].[de00490] set zUserID = @NewUserID where zUserID = @OldUserID;
    commit transaction;
    set @Success = 1;
end
