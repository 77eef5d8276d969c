/* 2019-04-03 */
-- Whether an ERP user is already mapped to a system user (de00400), other than the given one.
create procedure [dbo].[deUserInUse] @GPUserID char(15), @UserID char(15), @InUse bit out
/* with encryption */
as
begin
    set nocount on;
    set @InUse = case when exists (select * from [dbo].[de00400] where zGPUserID = @GPUserID and zUserID <> @UserID) then 1 else 0 end;
end
