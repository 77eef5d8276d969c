/* 2019-04-03 */
-- Grants or removes a system user's access to one database (see deSystemUserMaster_FillCompanyAccess).
create procedure [dbo].[deSystemUserMaster_SaveCompanyAccess] @UserID char(15), @DatabaseName char(128), @HasAccess bit
/* with encryption */
as
begin
    set nocount on;
    delete from [dbo].[de00490] where zUserID = @UserID and zUserDefaultType = 'CompanyAccess.' + rtrim(@DatabaseName);
    if @HasAccess = 1
        insert [dbo].[de00490] (zUserID, zUserDefaultType, zUserDefaultValue) values (@UserID, 'CompanyAccess.' + rtrim(@DatabaseName), '1');
end
