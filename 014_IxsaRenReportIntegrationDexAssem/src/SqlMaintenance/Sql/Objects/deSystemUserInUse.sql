/* 2019-04-03 */
-- Whether a system user id is taken in the user map (de00400).
create procedure [dbo].[deSystemUserInUse] @UserID char(15), @InUse bit out
/* with encryption */
as
begin
    set nocount on;
    set @InUse = case when exists (select * from [dbo].[de00400] where zUserID = @UserID) then 1 else 0 end;
end
